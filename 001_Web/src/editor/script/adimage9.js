<!-- 定时关闭的广告 -->
<div id="@divx" style="position:absolute;left:@leftpx;top:@toppx;z-index:100"><a href="@inserturl" target="_blank"><img src="@insertimg" width="@width" height="@height" border="0" alt="@title" /></a></div>
<script type="text/javascript">setTimeout(function () { document.getElementById('@divx').style.display = 'none'; }, @timing * 1000);</script>
