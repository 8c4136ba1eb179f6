<!-- 对联广告（左） -->
<div id="@divx" style="position:fixed;left:@leftpx;top:@toppx;z-index:100"><embed src="@insertimg" width="@width" height="@height" type="application/x-shockwave-flash" /></div>
