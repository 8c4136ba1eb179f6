<%@ Page Language="C#" AutoEventWireup="true" Inherits="web.Admin.visualArtDesign" %>
<html>
<head><title></title></head>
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
<input type="button" id="button" runat="server" />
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
