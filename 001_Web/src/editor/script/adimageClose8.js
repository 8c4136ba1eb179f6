<!-- 对联广告（右，可关闭） -->
<div id="@divx" style="position:fixed;right:@leftpx;top:@toppx;z-index:100"><a href="@inserturl" target="_blank"><img src="@insertimg" width="@width" height="@height" border="0" alt="@title" /></a><br /><a href="javascript:void(0)" onclick="document.getElementById('@divx').style.display='none'">关闭</a></div>
