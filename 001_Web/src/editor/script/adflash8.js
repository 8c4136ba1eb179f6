<!-- 对联广告（右） -->
<div id="@divx" style="position:fixed;right:@leftpx;top:@toppx;z-index:100"><embed src="@insertimg" width="@width" height="@height" type="application/x-shockwave-flash" /></div>
