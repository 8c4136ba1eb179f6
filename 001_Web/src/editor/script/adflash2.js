<!-- 固定位置广告 -->
<div id="@divx" style="position:absolute;left:@leftpx;top:@toppx;z-index:100"><embed src="@insertimg" width="@width" height="@height" type="application/x-shockwave-flash" /></div>
