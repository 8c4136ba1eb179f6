<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.visualArtDesign" %>
<html>
<head><title></title>
<script type="text/javascript">
// The frame's values stand in the page's hidden fields and the panels' inputs, each named as itemSave.aspx
// names it; initData/initData1 fill them, the panels set them, the button hands them to itemSave.aspx.
var images = '<%= imageVar %>'.split(','), vars = '<%= this.var %>'.split(','), uploadName;
function $(id) { return document.getElementById(id); }
function val(id, value) { if (!$(id)) return ''; if (value != null) $(id).value = value; return $(id).value; }
function file(path) { return path.substring(path.lastIndexOf('/') + 1); }
window.onload = function () {
    var data = val('initData').split(','), data1 = val('initData1').split(','), divs = document.getElementsByTagName('div');
    for (var i = 0; i < images.length; i++) { if (data[i]) val(images[i] + 'ImageVar', file(data[i])); }
    for (var i = 0; i < vars.length; i++) { if (data1[i]) val(vars[i], data1[i]); }
    val('CellPad', val('cellPad')); val('CellSpace', val('cellSpace'));
    // the panels stand one below another in the page
    for (var i = 0; i < divs.length; i++) {
        if (/Layer$/.test(divs[i].id)) { divs[i].style.visibility = 'visible'; divs[i].style.position = 'static'; divs[i].style.height = divs[i].lastChild.style.height = 'auto'; }
    }
};
// a picture of a panel chosen by a click
document.onclick = function (e) {
    var img = e.target, panel = img;
    while (panel && !/Layer$/.test(panel.id || '')) panel = panel.parentNode;
    if (panel && img.tagName == 'IMG' && img.getAttribute('src').indexOf('/subject/') >= 0) val(panel.id.replace(/Layer$/, '') + 'ImageVar', decodeURIComponent(file(img.getAttribute('src'))));
};
function clearSelect(name) { val(name + 'ImageVar', ''); }
// a picture of one's own, uploaded into the panel's folder; Upload.aspx hands its name to UploadSaved
function openwin(name) {
    var frame = document.createElement('iframe');
    uploadName = name;
    frame.src = 'Upload.aspx?type=image&directory=subject/' + name + 'Image&position=&uploadType=&fileId=0';
    $(name + 'Layer').lastChild.appendChild(frame);
}
function UploadSaved(fileName) { val(uploadName + 'ImageVar', fileName); }
function doLink(name) { var link = prompt('链接', val(name + 'Link')); if (link != null) val(name + 'Link', link); }
function place(name, value) { val(name == 'leftMiddleFront' ? 'leftVert' : 'rightVert', value); }
function setBrdrColor() { var color = prompt('BrdrColor', val('brdrColor')); if (color != null) val('brdrColor', color); }
function setMiddleTableBrdrColor() { var color = prompt('BrdrColor', val('middleTableBorderColor')); if (color != null) val('middleTableBorderColor', color); }
function cellPadTable() { val('cellPad', val('CellPad')); }
function cellSpaceTable() { val('cellSpace', val('CellSpace')); }
function dateChange(text, value) { val('releaseDateVar', value); }
function departmentChange(value) { val('releaseDepartmentVar', value); }
function clickChange(value) { val('click', value); }
// these inputs are their own slots (width, height, border...); the panels need no dragging
function effect(name, value) { }
function effectBackHeight() { }
function borderTable() { }
function middleTableBorder2() { }
function getFocus(panel) { }
function startDrag(bar) { }
function drag(bar) { }
function stopDrag(bar) { }
function min(button) { var body = button.parentNode.nextSibling; body.style.display = body.style.display == 'none' ? '' : 'none'; }
function cls(button) { button.parentNode.parentNode.style.display = 'none'; }
function save() {
    var data = [], data1 = [];
    for (var i = 0; i < images.length; i++) data.push(val(images[i] + 'ImageVar'));
    for (var i = 0; i < vars.length; i++) data1.push(val(vars[i]));
    window.open('itemSave.aspx?menuId=' + val('menuId') + '&saveMode=' + val('saveMode') + '&parentId=' + val('parentIda')
        + '&data=' + encodeURIComponent(data.join(',')) + '&data1=' + encodeURIComponent(data1.join(',')));
}
</script>
</head>
<body>
<form id="system" runat="server">
<asp:PlaceHolder ID="picShow" runat="server" />
<table id="TABLE2" runat="server"><tr><td></td></tr></table>
<table id="outTable" runat="server"><tr><td></td></tr></table>
<table id="topTable" runat="server"><tr><td></td></tr></table>
<table><tr id="topColorId" runat="server"><td></td></tr></table>
<table><tr><td id="leftTop" runat="server"></td></tr></table>
<span id="leftTopFrontImage" runat="server"></span>
<table><tr><td id="centerTopBack" runat="server"></td></tr></table>
<span id="centerTopFont" runat="server"></span>
<span id="topMoreInfoImage" runat="server"></span>
<table><tr><td id="rightTop" runat="server"></td></tr></table>
<span id="rightTopFrontImage" runat="server"></span>
<table id="middleTableBorder" runat="server"><tr><td></td></tr></table>
<table id="middleTable" runat="server"><tr><td></td></tr></table>
<table><tr id="middleColorId" runat="server"><td></td></tr></table>
<table><tr><td id="leftMiddleBack" runat="server"></td></tr></table>
<table><tr><td id="centerMiddleBack1" runat="server"></td></tr></table>
<table><tr><td id="centerMiddleBack" runat="server"></td></tr></table>
<span id="clickData" runat="server"></span>
<span id="releaseDepartment" runat="server"></span>
<span id="releaseDate" runat="server"></span>
<span id="bottomMoreInfoImage" runat="server"></span>
<table><tr><td id="centerMiddleBack2" runat="server"></td></tr></table>
<table><tr><td id="rightMiddleBack" runat="server"></td></tr></table>
<table id="bottomTable" runat="server"><tr><td></td></tr></table>
<table><tr id="bottomColorId" runat="server"><td></td></tr></table>
<table><tr><td id="leftBottom" runat="server"></td></tr></table>
<span id="leftBottomFrontImage" runat="server"></span>
<table><tr><td id="centerBottomBack" runat="server"></td></tr></table>
<table><tr><td id="rightBottom" runat="server"></td></tr></table>
<span id="rightBottomFrontImage" runat="server"></span>
<input type="button" id="button" runat="server" value="保存" onclick="save()" />
<asp:DropDownList ID="saveMode" runat="server" />
<span id="previewImage" runat="server"></span>
<input type="hidden" id="initData" runat="server" />
<input type="hidden" id="initData1" runat="server" />
<input type="hidden" id="parentIda" runat="server" />
<input type="hidden" id="menuId" runat="server" />
<input type="hidden" id="middleTableBorderColor" runat="server" />
<input type="hidden" id="topColor" runat="server" />
<input type="hidden" id="middleColor" runat="server" />
<input type="hidden" id="bottomColor" runat="server" />
<input type="hidden" id="bold" runat="server" />
<input type="hidden" id="italic" runat="server" />
<input type="hidden" id="fontPosition" runat="server" />
<input type="hidden" id="color" runat="server" />
<input type="hidden" id="size" runat="server" />
<input type="hidden" id="font" runat="server" />
<input type="hidden" id="space" runat="server" />
<input type="hidden" id="name" runat="server" />
<input type="hidden" id="brdrColor" runat="server" />
<input type="hidden" id="cellPad" runat="server" />
<input type="hidden" id="cellSpace" runat="server" />
<input type="hidden" id="leftTopFrontImageVar" runat="server" />
<input type="hidden" id="centerTopFrontImageVar" runat="server" />
<input type="hidden" id="centerTopBackImageVar" runat="server" />
<input type="hidden" id="centerTopFrontLink" runat="server" />
<input type="hidden" id="rightTopFrontImageVar" runat="server" />
<input type="hidden" id="leftMiddleFrontImageVar" runat="server" />
<input type="hidden" id="leftMiddleBackImageVar" runat="server" />
<input type="hidden" id="leftVert" runat="server" />
<input type="hidden" id="leftMiddleFrontLink" runat="server" />
<input type="hidden" id="centerMiddleBackImageVar" runat="server" />
<input type="hidden" id="itemImageVar" runat="server" />
<input type="hidden" id="releaseDateVar" runat="server" />
<input type="hidden" id="releaseDepartmentVar" runat="server" />
<input type="hidden" id="click" runat="server" />
<input type="hidden" id="newImageVar" runat="server" />
<input type="hidden" id="hotImageVar" runat="server" />
<input type="hidden" id="topImageVar" runat="server" />
<input type="hidden" id="rightMiddleFrontImageVar" runat="server" />
<input type="hidden" id="rightMiddleBackImageVar" runat="server" />
<input type="hidden" id="rightVert" runat="server" />
<input type="hidden" id="rightMiddleFrontLink" runat="server" />
<input type="hidden" id="leftBottomFrontImageVar" runat="server" />
<input type="text" id="centerBottomFrontImageVar" runat="server" />
<input type="hidden" id="centerBottomBackImageVar" runat="server" />
<input type="hidden" id="rightBottomFrontImageVar" runat="server" />
<input type="hidden" id="showTopMoreInfo" runat="server" />
<input type="hidden" id="topMoreInfoImageVar" runat="server" />
<input type="hidden" id="showBottomMoreInfo" runat="server" />
<input type="hidden" id="bottomMoreInfoImageVar" runat="server" />
<input type="text" id="Text1" runat="server" />
</form>
</body>
</html>
