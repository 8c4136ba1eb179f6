<!-- 页内广告 -->
<div id="@divx"><embed src="@insertimg" width="@width" height="@height" type="application/x-shockwave-flash" /></div>
