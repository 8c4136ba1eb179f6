<!-- 定时关闭的广告 -->
<div id="@divx" style="position:absolute;left:@leftpx;top:@toppx;z-index:100"><embed src="@insertimg" width="@width" height="@height" type="application/x-shockwave-flash" /></div>
<script type="text/javascript">setTimeout(function () { document.getElementById('@divx').style.display = 'none'; }, @timing * 1000);</script>
