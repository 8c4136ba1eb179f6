<!-- 页内广告 -->
<div id="@divx"><a href="@inserturl" target="_blank"><img src="@insertimg" width="@width" height="@height" border="0" alt="@title" /></a></div>
