<!-- 对联广告（右，可关闭） -->
<div id="@divx" style="position:fixed;right:@leftpx;top:@toppx;z-index:100"><embed src="@insertimg" width="@width" height="@height" type="application/x-shockwave-flash" /><br /><a href="javascript:void(0)" onclick="document.getElementById('@divx').style.display='none'">关闭</a></div>
