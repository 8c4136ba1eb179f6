<div><a id="flashNewsLink" href="#" target="_blank"><img id="flashNewsPic" src="" width="@width" height="@height" border="0" alt="" /></a><div id="flashNewsText" style="height:@t_heightpx"></div></div>
<script type="text/javascript">
(function () {
    var pics = @pics.split('|'), links = @links.split('|'), texts = @texts.split('|'), i = 0;
    function show() {
        if (pics[0] == '') return;
        document.getElementById('flashNewsPic').src = pics[i];
        document.getElementById('flashNewsLink').href = links[i];
        document.getElementById('flashNewsText').innerHTML = texts[i];
        i = (i + 1) % pics.length;
    }
    show();
    setInterval(show, 4000);
})();
</script>
