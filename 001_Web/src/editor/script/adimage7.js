<!-- 对联广告（左） -->
<div id="@divx" style="position:fixed;left:@leftpx;top:@toppx;z-index:100"><a href="@inserturl" target="_blank"><img src="@insertimg" width="@width" height="@height" border="0" alt="@title" /></a></div>
