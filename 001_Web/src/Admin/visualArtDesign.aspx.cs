/*
 * Builds an admin page for designing the look of one menu's content block. It stacks hidden,
 * draggable floating panels into a placeholder, one per image slot plus four for border, text and
 * date settings, and loads the menu's saved design into two hidden fields. Query-string values
 * picked by position give the menu id, width, name and parent, and itemNum sizes the save-target
 * list. On first load initSaveMode fills that list, then init hides the save controls for menu id
 * 0 and calls showPanel and initArtDesign. Each image panel is assembled as text in msg through
 * show, wrapped by xWin, and added to the placeholder through showHtml.
 */
namespace web.Admin
{
	using System;
	using System.Data;
	using System.Drawing;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.Text.RegularExpressions;
    using System.IO;
    using webBase;
	/// <summary>
	///		visualArtDesign 的摘要说明。
	/// </summary>
	public class visualArtDesign : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm system;
		/// <summary>
		/// Stacking order for the next floating panel. xWin decrements it after each one, so panels
		/// created earlier sit above later ones.
		/// </summary>
		protected int zIndex = 10000;
		/// <summary>
		/// Colour used for each panel's border, title bar and background in xWin.
		/// </summary>
		string normal = "slategray";
		/// <summary>
		/// Image slot names. Each one gives a panel id (name + "Layer") and a picture folder (name
		/// + "Image"), and is paired by index with a title in allPlain.
		/// </summary>
		protected string allDir = "leftTopFront,centerTopFront,centerTopBack,rightTopFront,leftMiddleFront,leftMiddleBack,item,centerMiddleBack,rightMiddleFront,rightMiddleBack,leftBottomFront,centerBottomFront,centerBottomBack,rightBottomFront,new,hot,top,topMoreInfo,bottomMoreInfo";
		protected string allPlain = "左上角前景图,上行中间前景图,上行中间背景图,右上角前景图,左边中行前景图（广告图）,左边中行背景图,项目图标（修饰记录用）,中行中间背景图,右边中行前景图（广告图）,右边中行背景图,左下角前景图,下行中间前景图,下行中间背景图,右下角前景图,最新发布信息图,热门信息图,固顶图,更多,更多,名称";
		/// <summary>
		/// Each name plus "ImageVar" is a column of the design row, and initArtDesign turns these
		/// into image paths in this order.
		/// </summary>
		protected string imageVar = "leftTopFront,centerTopFront,centerTopBack,rightTopFront,leftMiddleFront,leftMiddleBack,item,centerMiddleBack,rightMiddleFront,rightMiddleBack,leftBottomFront,centerBottomFront,centerBottomBack,rightBottomFront,new,hot,top,topMoreInfo,bottomMoreInfo";
		/// <summary>
		/// Columns of the design row, copied as raw values in this order into initData1. A name's
		/// position here is its slot in the joined string, so reordering changes what each slot
		/// holds.
		/// </summary>
		protected string var = "centerTopFrontWidth,centerTopFrontHeight,centerTopFrontLink,leftVert,leftMiddleFrontWidth,leftMiddleFrontHeight,leftMiddleFrontLink,rightVert,rightMiddleFrontWidth,rightMiddleFrontHeight,rightMiddleFrontLink,fontPosition,color,size,space,font,bold,italic,topColor,middleColor,bottomColor,border,cellPad,cellSpace,brdrColor,centerTopBackHeight,middleTableBorderColor,middleTableBorderShow,releaseDateVar,releaseDepartmentVar,click,showTopMoreInfo,showBottomMoreInfo,name";
		protected System.Web.UI.WebControls.PlaceHolder picShow;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
		protected System.Web.UI.HtmlControls.HtmlTable outTable;
		protected System.Web.UI.HtmlControls.HtmlTable topTable;
		protected System.Web.UI.HtmlControls.HtmlTableRow topColorId;
		protected System.Web.UI.HtmlControls.HtmlTableCell leftTop;
		protected System.Web.UI.HtmlControls.HtmlGenericControl leftTopFrontImage;
		protected System.Web.UI.HtmlControls.HtmlTableCell centerTopBack;
		protected System.Web.UI.HtmlControls.HtmlGenericControl centerTopFont;
		protected System.Web.UI.HtmlControls.HtmlGenericControl topMoreInfoImage;
		protected System.Web.UI.HtmlControls.HtmlTableCell rightTop;
		protected System.Web.UI.HtmlControls.HtmlGenericControl rightTopFrontImage;
		protected System.Web.UI.HtmlControls.HtmlTable middleTableBorder;
		protected System.Web.UI.HtmlControls.HtmlTable middleTable;
		protected System.Web.UI.HtmlControls.HtmlTableRow middleColorId;
		protected System.Web.UI.HtmlControls.HtmlTableCell leftMiddleBack;
		protected System.Web.UI.HtmlControls.HtmlTableCell centerMiddleBack1;
		protected System.Web.UI.HtmlControls.HtmlTableCell centerMiddleBack;
		protected System.Web.UI.HtmlControls.HtmlGenericControl clickData;
		protected System.Web.UI.HtmlControls.HtmlGenericControl releaseDepartment;
		protected System.Web.UI.HtmlControls.HtmlGenericControl releaseDate;
		protected System.Web.UI.HtmlControls.HtmlGenericControl bottomMoreInfoImage;
		protected System.Web.UI.HtmlControls.HtmlTableCell centerMiddleBack2;
		protected System.Web.UI.HtmlControls.HtmlTableCell rightMiddleBack;
		protected System.Web.UI.HtmlControls.HtmlTable bottomTable;
		protected System.Web.UI.HtmlControls.HtmlTableRow bottomColorId;
		protected System.Web.UI.HtmlControls.HtmlTableCell leftBottom;
		protected System.Web.UI.HtmlControls.HtmlGenericControl leftBottomFrontImage;
		protected System.Web.UI.HtmlControls.HtmlTableCell centerBottomBack;
		protected System.Web.UI.HtmlControls.HtmlTableCell rightBottom;
		protected System.Web.UI.HtmlControls.HtmlGenericControl rightBottomFrontImage;
		protected System.Web.UI.HtmlControls.HtmlInputButton button;
		protected System.Web.UI.WebControls.DropDownList saveMode;
		protected System.Web.UI.HtmlControls.HtmlGenericControl previewImage;


		#region 全局变量集中定义
		/// <summary>
		/// initData receives the comma-joined image paths and initData1 receives the comma-joined
		/// setting values, both built by initArtDesign.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden initData;
		protected System.Web.UI.HtmlControls.HtmlInputHidden initData1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden parentIda;
		protected System.Web.UI.HtmlControls.HtmlInputHidden menuId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden middleTableBorderColor;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topColor;
		protected System.Web.UI.HtmlControls.HtmlInputHidden middleColor;
		protected System.Web.UI.HtmlControls.HtmlInputHidden bottomColor;
		protected System.Web.UI.HtmlControls.HtmlInputHidden bold;
		protected System.Web.UI.HtmlControls.HtmlInputHidden italic;
		protected System.Web.UI.HtmlControls.HtmlInputHidden fontPosition;
		protected System.Web.UI.HtmlControls.HtmlInputHidden color;
		protected System.Web.UI.HtmlControls.HtmlInputHidden size;
		protected System.Web.UI.HtmlControls.HtmlInputHidden font;
		protected System.Web.UI.HtmlControls.HtmlInputHidden space;
		protected System.Web.UI.HtmlControls.HtmlInputHidden name;
		protected System.Web.UI.HtmlControls.HtmlInputHidden brdrColor;
		protected System.Web.UI.HtmlControls.HtmlInputHidden cellPad;
		protected System.Web.UI.HtmlControls.HtmlInputHidden cellSpace;
		protected System.Web.UI.HtmlControls.HtmlInputHidden leftTopFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden centerTopFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden centerTopBackImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden centerTopFrontLink;
		protected System.Web.UI.HtmlControls.HtmlInputHidden rightTopFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden leftMiddleFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden leftMiddleBackImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden leftVert;
		protected System.Web.UI.HtmlControls.HtmlInputHidden leftMiddleFrontLink;
		protected System.Web.UI.HtmlControls.HtmlInputHidden centerMiddleBackImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden itemImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden releaseDateVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden releaseDepartmentVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden click;
		protected System.Web.UI.HtmlControls.HtmlInputHidden newImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hotImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden rightMiddleFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden rightMiddleBackImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden rightVert;
		protected System.Web.UI.HtmlControls.HtmlInputHidden rightMiddleFrontLink;
		protected System.Web.UI.HtmlControls.HtmlInputHidden leftBottomFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputText centerBottomFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden centerBottomBackImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden rightBottomFrontImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden showTopMoreInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden topMoreInfoImageVar;
		protected System.Web.UI.HtmlControls.HtmlInputHidden showBottomMoreInfo;
		protected System.Web.UI.HtmlControls.HtmlInputHidden bottomMoreInfoImageVar;
		#endregion

		/// <summary>
		/// Markup of the panel being built. show appends to it, and showPanel clears it before each
		/// image slot.
		/// </summary>
		public string msg;
		#region 初始化获取公共参数
		/// <summary>
		/// Third query-string value by position. When it cannot be read, a fixed default title is
		/// returned instead.
		/// </summary>
		protected string menuName 
		{
			get
			{
				try
				{
					return Request.QueryString[2].ToString();                    
				}
				catch 
				{
					return "ZDSoft网站生成系统";
				}
			}
		}
		/// <summary>
		/// First query-string value by position, or 0 when missing or not a number. A value of 0
		/// means no saved design is loaded and the save controls are hidden.
		/// </summary>
		protected int menuPkId  
		{
			get
			{
				try
				{
					return  Convert.ToInt32(Request.QueryString[0].ToString());
				}
				catch 
				{
					return 0;
				}
			}
		}
        /// <summary>
        /// Second query-string value by position, used as the outer table width. Falls back to 370
        /// when missing or not numeric.
        /// </summary>
        public int outTableWidth
		{
			get
			{
				try
				{
                    return Convert.ToInt32(Request.QueryString[1].ToString());
				}
				catch 
				{
					return 370;
				}

			}
		}
		/// <summary>
		/// Fourth query-string value by position, copied to the parentIda hidden field. Falls back
		/// to 0 on failure.
		/// </summary>
		protected int menuParentId
		{
			get
			{
				try
				{
					return Convert.ToInt32(Request.QueryString[3].ToString());
				}
				catch 
				{
					return 0;
				}			
			}
		}
		/// <summary>
		/// Read by key, unlike the others. It is 0 when absent, which leaves only the whole-page
		/// and whole-site entries in the save-mode list.
		/// </summary>
		protected int itemNum
		{
			get
			{
				try
				{
					return Convert.ToInt32(Request.QueryString["itemNum"].ToString());
				}
				catch 
				{
					return 0;
				}			
			}
		}
		#endregion

		protected System.Web.UI.HtmlControls.HtmlInputText Text1;

		/// <summary>
		/// The menu fields and width are set on every request, postbacks included. The panels and
		/// the save list are built only on first load.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin();
			delRubbishFiles();
            outTable.Width = this.outTableWidth.ToString();
			name.Value = menuName;
			menuId.Value = menuPkId.ToString();
			parentIda.Value = menuParentId.ToString();

			if(!IsPostBack)
			{
				initSaveMode();
				init();
			}
            
		}
        #region 整体初始化

		private void init()
		{
			// With no menu id there is nothing to save to, so the save button and target list are
			// hidden, but the panels are still built.
			if(menuPkId ==0)
			{
				button.Visible = false;
				saveMode.Visible = false;
			}
			showPanel();
			initArtDesign();
		}
		#endregion

		#region 初始化美工设计
		/// <summary>
		/// Flattens the saved design into two comma-joined strings for the hidden fields. Example:
		/// if leftTopFrontImageVar holds "a.gif" and the next slot is empty, condition1 starts with
		/// PathPrefix + "images/subject/leftTopFrontImage/a.gif,". The empty slot adds only its
		/// comma, so the 19 slots always give 18 commas.
		/// </summary>
		private void initArtDesign()
		{
			// Menu id 0 has no saved design, so both hidden fields are left untouched.
			if(menuPkId == 0)
				return;
			DataRow row = GetRow(menuPkId);
			Regex r = new Regex(",");
			string[] images = r.Split(imageVar);
			string[] vars = r.Split(var);
			string condition1 = "";
			string condition2 = "";
			string baseDir = PathPrefix + "images/subject/";

			for(int i=0;i<images.Length ;i++)
			{
				// The first slot starts the string, and each later slot adds a leading comma so
				// empty slots still keep their position.
				if(i == 0)
				{
					if(row[images[i]+"ImageVar"].ToString()!="")
						condition1 = baseDir  + images[i]+"Image/" +  row[images[i]+"ImageVar"].ToString();
					else
						condition1 = "";
				}
				else
				{
					if(row[images[i]+"ImageVar"].ToString()!="")
						condition1 = condition1+","+baseDir  + images[i]+"Image/" + row[images[i]+"ImageVar"].ToString();
					else
						condition1 = condition1+",";
				}
			}	
		
			// Setting values are joined exactly as they come from the row, in the order of var.
			for(int i=0;i<vars.Length;i++)
			{
				if(i == 0)
					condition2 = row[vars[i]].ToString();
				else
					condition2 =condition2 + "," + row[vars[i]].ToString() ;
			}
			initData.Value = condition1;
			initData1.Value = condition2;
		}
		#endregion

		#region 取DataSet
		/// <summary>
		/// Loads the design rows for a menu through GetData and returns one row. Id 0 gets a new,
		/// empty row built from the table's schema. Any other id takes the first row, so that
		/// result must contain at least one row.
		/// </summary>
		protected DataRow GetRow(int pkId )
		{
			DataSet ds = new DataSet(); 
			DataAccess.GetData getData = new DataAccess.GetData();
			ds = getData.ArtDesignByMenuId(pkId); 

			DataRow dr;
			//根据是修改还是新增来存储在不同的table里.
			if(pkId == 0 )
				dr = ds.Tables["table"].NewRow();
			else
				dr = ds.Tables["table"].Rows[0];
			return dr;
		}
		#endregion

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent only sends a no-store cache header, so browsers and proxies keep no
		/// copy of this page.
		/// </summary>
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Response.Cache.SetNoStore();
		}
		#endregion
		#region 生成美工面板
		#region 显示所有的面板
		/// <summary>
		/// Creates the floating panels. Arguments follow xWin's order (id, width, height, left,
		/// top), so each panel is 425 wide (550 for the text panel) and 55 high, placed at left 55,
		/// top 255. The local names height and width here are only position values.
		/// </summary>
		void showPanel()
		{
			const int height = 55;
			const int width = 255;
			Regex r = new Regex(",");
			string[] allDircell = r.Split(allDir); 
			string[] allPlaincell  = r.Split(this.allPlain); 
			int cellNumAll = allDircell.Length;
            string f = "<font face=黑体 size=1 >";
			string l = "设置面板</font>";

			xWin("borderPanelLayer",425,height,height,width,f+"栏目表格边框"+l,frameTable);
			xWin("fontPanelLayer",550,height,height,width,f+"文字"+l,fontPanel);
			xWin("middleTableBorderLayer",425,height,height,width,f+"内表格边框"+l,middleTableBorder3);
			xWin("releaseDatePanelLayer",425,height,height,width,f+"发布日期"+l,releaseDatePanel);
			// For each image slot, path is set first because singleTdPic reads it from ViewState.
			// msg is emptied so each panel holds only its own toolbar and pictures.
			for(int i=0;i<cellNumAll;i++)
			{
				path = allDircell[i] + "Image";
				msg = "";
				Layer(allDircell[i]);
				xWin(allDircell[i]+"Layer",425,height,height,width,f+allPlaincell[i]+l,msg);
			}
			//为避末尾缺少"}"而设,不要删除
			xWin("11",10,10,10,10,"","");
		}
		#endregion
		#region 创建单个层面板
			#region 统一
		/// <summary>
		/// Fills msg with a slot's toolbar followed by the grid of pictures found in its folder.
		/// </summary>
		private void Layer(string layerName)
		{
			tool(layerName);
			showDirPic(layerName+"Image");
		}
		/// <summary>
		/// Every toolbar gets clear and custom-image buttons that call client functions with the
		/// slot name, and four slots get extra inputs. Those input ids are the slot name plus Width
		/// or Height, e.g. centerTopFrontWidth, matching names in var. They start at 16 for
		/// centerTopFront, 5 for the centerTopBack height and 50 for the two middle front images.
		/// </summary>
		private void tool(string layerName)
		{
			show("<Table><tr><td>清除:<img src=../editor/buttonimage/delete.gif alt=\"清除现有选项！\" onclick=\"clearSelect('"+layerName+"')\"></td>");
			show("<td>自定义:<img src=../editor/buttonimage/img.gif alt=\"自定义美工图片！\" onclick=\"openwin('"+layerName+"')\"></td>");
			switch(layerName)
			{
				case "centerTopFront":
					show("<td>链接:<img src=../editor/buttonimage/CreateLink.gif alt=\"插入链接！\" onclick=\"doLink('"+layerName+"')\">宽度<INPUT  onchange=\"effect('"+layerName+"',this.value)\" id=\""+layerName+"Width\" value=16\ttype=\"text\" size=\"4\"></td><td>高度<INPUT  onchange=\"effect('"+layerName+"',this.value)\" id=\""+layerName+"Height\" value=16\ttype=\"text\" size=\"4\"></td>");
					break;
				case "centerTopBack":
					show("<td>背景图高度<INPUT  onchange=\"effectBackHeight()\" id=\""+layerName+"Height\" value=5\ttype=\"text\" size=\"4\"></td>");
					break;
				case "leftMiddleFront":
					show("<td>链接:<img src=../editor/buttonimage/CreateLink.gif alt=\"插入链接！\" onclick=\"doLink('"+layerName+"')\">宽度<INPUT  onchange=\"effect('"+layerName+"',this.value)\" id=\""+layerName+"Width\" value=50\ttype=\"text\" size=\"4\"></td><td>高度<INPUT  onchange=\"effect('"+layerName+"',this.value)\" id=\""+layerName+"Height\" value=50\ttype=\"text\" size=\"4\">");
					// The position list uses the slot name itself as its id and starts on middle.
					show("位置<select name=\"select\" id=\""+layerName+"\" onchange=\"place('"+layerName+"',this.value)\"><option value=\"top\">上</option><option value=\"middle\" selected>中</option><option value=\"bottom\">下</option></select></td>");
					break;
				case "rightMiddleFront":
					show("<td>链接:<img src=../editor/buttonimage/CreateLink.gif alt=\"插入链接！\" onclick=\"doLink('"+layerName+"')\">宽度<INPUT  onchange=\"effect('"+layerName+"',this.value)\" id=\""+layerName+"Width\" value=50\ttype=\"text\" size=\"4\"></td><td>高度<INPUT  onchange=\"effect('"+layerName+"',this.value)\" id=\""+layerName+"Height\" value=50\ttype=\"text\" size=\"4\">");
					show("位置<select name=\"select\" id=\""+layerName+"\" onchange=place('"+layerName+"',this.value)><option value=\"top\" >上</option><option value=\"middle\" selected>中</option><option value=\"bottom\">下</option></select></td>");
					break;
			}
			show("</tr></table>");
		}
			#endregion

		#region 获取自定义图片并显示
		/// <summary>
		/// Maps the slot's picture folder one level above this page's folder. A folder that does
		/// not exist is created, and the panel gets no picture grid on this request. Any error
		/// while listing files is swallowed, so the panel then shows only its toolbar.
		/// </summary>
		private void showDirPic(string dir)
		{
			string fullDir = this.Server.MapPath("..\\Images\\subject\\"+dir);
			if(Directory.Exists(fullDir) == false)
			{
				Directory.CreateDirectory(fullDir);
				return;
			}
			//定义数组.
			try
			{
				FileInfo[] listFile;

				DirectoryInfo dirInfo = new DirectoryInfo(fullDir);
				listFile=dirInfo.GetFiles();
				tablePic(listFile,tdNum);

			}
			catch 
			{
			}	
        
		}
		#endregion
		#region 表格以及tr td
		/// <summary>
		/// Lays out files in rows of td cells, and the row loop runs from 0 to trNum inclusive.
		/// Examples with td 10: 23 files give b 3, trNum 2 and three rows whose last seven cells
		/// are placeholders. 20 files also give three rows, the last one all placeholders. No files
		/// give one row of placeholders.
		/// </summary>
		private void tablePic(FileInfo[] listFile,int td)
		{
			int allNum = listFile.Length;
			int b;
			int trNum;
			b = allNum % td;
			trNum = (allNum - b) / td;
			show("<table>");
			for(int i = 0; i <= trNum;i++)
			{
				singleTrPic(listFile,i,td);
			}
			show("</table><p></p><p></p>");
		}
		/// <summary>
		/// An index tr*td+i past the end of the array throws, and the catch turns that cell into
		/// the placeholder image from the editor button folder.
		/// </summary>
		private void singleTrPic(FileInfo[] listFile,int tr,int td)
		{
			show("<tr>");
			for(int i=0;i<td;i++)
			{
				try
				{
					singleTdPic(listFile[tr*td + i].Name);
				}
				catch 
				{
					singleTdPic("noimage.jpg","../editor/buttonimage");
				}
			}
			show("</tr>");
		}
		/// <summary>
		/// Builds a cell for a file in the current slot's folder, using the 35 by 35 size and the
		/// path stored in ViewState. The string returned by ConvertString.htmlString is written
		/// inside the cell.
		/// </summary>
		private void singleTdPic(string fileName)
		{
            fileName = ConvertString.htmlString(PathPrefix,fileName,heightPic,widthPic,path,"//subject//");

			show("<td>");
			show(fileName);
			show("</td>");

		}
		/// <summary>
		/// Same as above but for a file in an explicit folder, which is how the placeholder image
		/// is shown.
		/// </summary>
		private void singleTdPic(string fileName,string pa)
		{
            fileName = ConvertString.htmlString(PathPrefix,fileName,heightPic,widthPic,pa);

			show("<td>");
			show(fileName);
			show("</td>");

		}
		#endregion
		#region 文件操作

		/// <summary>
		/// Collects panel markup in msg instead of writing it out; showPanel hands the result to
		/// xWin.
		/// </summary>
		void show(string code)
		{
			msg = msg+code;
		}
		/// <summary>
		/// Adds finished markup to the picShow placeholder, where every panel ends up.
		/// </summary>
		void showHtml(string code)
		{
			picShow.Controls.Add(new LiteralControl(code));
		}
		#endregion
        /// <summary>
        /// Slot folder name for picture cells, kept in ViewState. showPanel sets it before each
        /// Layer call, which the getter depends on because it calls ToString on the stored value.
        /// </summary>
        private string path
        {
            get
            {
                return (this.ViewState["path"]).ToString();
            }
            set
            {
                this.ViewState["path"] = value;
            }
        }
		/// <summary>
		/// Number of pictures per row in a panel's grid.
		/// </summary>
		private int tdNum
		{
			get
			{
				
					return 10;
				
			}
		}
		/// <summary>
		/// Thumbnail width and height passed to ConvertString.htmlString.
		/// </summary>
		private int widthPic
		{
			get
			{
				
					return 35;
				
			}
		}
		private int heightPic
		{
			get
			{
				
					return 35;
				
			}
		}

		#endregion
		#region 设置面板中的表格
        /// <summary>
        /// Markup of the outer border panel. Its border, CellPad and CellSpace inputs start at 0
        /// and call client functions on change.
        /// </summary>
        private string frameTable
        {
            get
            {
                return "<TABLE id=\"frameTable\"  width=\"368\" border=\"0\"><TR><TD ><FONT id=\"Font1\" face=\"宋体\">Border</FONT></TD>" + 
                    "<TD><input  id=\"border\" type=\"text\" style=\"WIDTH: 32px; HEIGHT: 22px\" onchange=\"borderTable()\" size=\"1\" value=\"0\" /></TD>" +
                    "<TD ><FONT face=\"宋体\">CellPad</FONT></TD><TD ><input name=\"CellPad\" id=\"CellPad\" type=\"text\" style=\"WIDTH: 32px; HEIGHT: 22px\" onchange=\"cellPadTable()\" size=\"1\" value=\"0\" /></TD>" + 
                    "<TD ><FONT face=\"宋体\">CellSpace</FONT></TD><TD><input name=\"CellSpace\" id=\"CellSpace\" type=\"text\" style=\"WIDTH: 32px; HEIGHT: 22px\" onchange=\"cellSpaceTable()\" size=\"1\" value=\"0\" /></TD>" +
                    "<TD ><FONT face=\"宋体\">BrdrColor<IMG id=\"brdrColorImg\" onclick=\"setBrdrColor()\" src=\"../editor/buttonimage/palette.gif\"></FONT></TD></TR></TABLE>";
            }
        }
		/// <summary>
		/// Markup of the inner table border panel. The middleTableBorderShow input shares its name
		/// with a column listed in var.
		/// </summary>
		private string middleTableBorder3
		{
			get
			{
				return "<TABLE id=\"middleTableBorder5\"  width=\"368\" border=\"0\"><TR><TD ><FONT id=\"Font1\" face=\"宋体\">Border</FONT></TD><TD><input  id=\"middleTableBorderShow\" type=\"text\" style=\"WIDTH: 32px; HEIGHT: 22px\" onchange=\"middleTableBorder2()\" size=\"1\" value=\"0\" /></TD><TD ><FONT face=\"宋体\">BrdrColor<IMG id=\"brdrColorImg\" onclick=\"setMiddleTableBrdrColor()\" src=\"../editor/buttonimage/palette.gif\"></FONT></TD></TR></TABLE>";
			}
		}
		/// <summary>
		/// Text panel hosting an editor page in an iframe whose height starts at 0.
		/// </summary>
		private string fontPanel
		{
			get
			{
				return "<TABLE id=\"fontTable\" style=\"WIDTH: 530; HEIGHT: 100px\" cellSpacing=\"0\" cellPadding=\"0\"border=\"0\"><TR><TD align=top><iframe id=eWebEditor1 src='./visualartdesigneditor/eweb.htm?id=aa&style=standard' frameBorder=0 width=530 scrolling=no height=0 ></IFRAME></TD></TR></TABLE>";
			}
		}
		/// <summary>
		/// Release panel with three lists. In each, -1 is the caption entry and 0 hides the item;
		/// in the date list, 1 to 15 pick a date format. Each change passes the value to a client
		/// function.
		/// </summary>
		private string releaseDatePanel
		{
			get
			{
				return "<TABLE id=\"dateTable\" style=\"WIDTH: 368px; HEIGHT: 68px\" cellSpacing=\"0\" cellPadding=\"0\"border=\"0\"><TR><TD><TABLE id=\"Table7\" style=\"WIDTH: 368px; HEIGHT: 28px\" cellSpacing=\"0\" cellPadding=\"3\" border=\"0\">" + 
					"<TR><TD style=\"HEIGHT: 29px\"><SELECT id=\"selectReleaseDate\" style=\"WIDTH: 100px; HEIGHT: 20px\" onchange=\"dateChange(this.options[selectedIndex].text,this.value)\"size=\"1\" name=\"selectReleaseDate\"><OPTION selected value=\"-1\">(日期)<OPTION  value=\"0\">不显示<OPTION value=\"1\">年月日<OPTION value=\"2\">年月<OPTION value=\"3\">月日<OPTION value=\"4\">年月日时分秒<OPTION value=\"5\">月日时分秒<OPTION value=\"6\">年-月-日<OPTION value=\"7\">年-月<OPTION value=\"8\">月-日<OPTION value=\"9\">年-月-日 时:分:秒<OPTION value=\"10\">月-日 时:分:秒<OPTION value=\"11\">年/月/日<OPTION value=\"12\">年/月<OPTION value=\"13\">月/日<OPTION value=\"14\">年/月/日 时:分:秒<OPTION value=\"15\">月/日 时:分:秒</OPTION></SELECT></TD>" +
					"<TD style=\"HEIGHT: 29px\"><SELECT id=\"selectReleaseDepartemnt\" style=\"WIDTH: 100px; HEIGHT: 20px\" onchange=\"departmentChange(this.value)\"size=\"1\" name=\"selectReleaseDepartemnt\"><OPTION selected value=\"-1\">(发布部门)<OPTION  value=\"0\">不显示<OPTION value=\"1\">显示</OPTION></SELECT></TD>" + 
					"<TD style=\"HEIGHT: 29px\"><SELECT id=\"selectClick\" style=\"WIDTH: 100px; HEIGHT: 20px\" onchange=\"clickChange(this.value)\"size=\"1\" name=\"selectClick\"><OPTION selected value=\"-1\">(点击数)<OPTION  value=\"0\">不显示<OPTION value=\"1\">显示</OPTION></SELECT></TD></TR></TABLE></TD></TR></TABLE>";
			}
		}
		#endregion
		#region Win
		/// <summary>
		/// Wraps content in a hidden, absolutely positioned panel with a draggable title bar and
		/// two buttons. Inner sizes subtract the 2-wide border on both sides, the 24 taken by the
		/// two buttons, and the 20-high bar. For width 425 and height 55, the bar is 421 wide, its
		/// title span 397, and the body 31 high.
		/// </summary>
		void xWin(string id,int width,int height,int left,int top,string title,string message)
		{
			string div;
			div = "<div id="+id+" style='visibility:hidden; z-index:"+zIndex+";width:"+width+";height:"+height+";left:"+left+";top:"+top+";background-color:"+normal+";color:"+normal+";font-size:10px;font-family:Verdana;position:absolute;cursor:default;border:2px solid "+normal+";' onmousedown='getFocus(this)'><div style='background-color:"+normal+";width:"+(width-4)+";height:20;color:white;' onmousedown='startDrag(this)' onmouseup='stopDrag(this)' onmousemove='drag(this)' ><span style='width:"+(width-24-4)+";padding-left:3px;'>"+title+"</span><span style='width:12;border-width:0px;color:white;font-family:webdings;' onclick='min(this)'>0</span><span style='width:12;border-width:0px;color:white;font-family:webdings;' onclick='cls(this)'>r</span></div><div style='width:100%;height:"+(height-20-4)+";background-color:white;line-height:14px;word-break:break-all;padding:3px;'>"+message+"</div></div>";
			showHtml(div);
			// Each later panel gets a lower stacking order than the previous one.
			zIndex --;
		}
		#endregion
        #endregion
        #region 保存网站数据目标初始化
        /// <summary>
        /// Fills the save-target list. With itemNum 3 the values are 1, 2, 3 for the page columns,
        /// -1 for the whole page, 2, 4, 6 for the site columns and -2 for the whole site. The
        /// current-column entry, value 0, is then put first and selected.
        /// </summary>
        protected void initSaveMode()
        {
            //创建Table
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add(new DataColumn("ItemField",typeof(string)));
            dataTable.Columns.Add(new DataColumn("NumField",typeof(int)));

            int num = 0;
            //初始本网页第几栏
            for(int i=0;i<itemNum;i++)
            {
                num = i+1;
                CreateRow("本网页第"+num.ToString()+"栏",num,dataTable);
            }
            //本网页全部栏
            CreateRow("本网页全部栏",-1,dataTable);
            //初始本网站第几栏
            for(int i=0;i<itemNum;i++)
            {
                num = i+1;
                CreateRow("本网站第"+num.ToString()+"栏",num*2,dataTable);
            }
            //本网站全部栏
            CreateRow("本网站全部栏",-2,dataTable);
            
            //生成DataView
            DataView dataView = new DataView(dataTable);
            saveMode.DataSource = dataView;
            saveMode.DataTextField = "ItemField";
            saveMode.DataValueField = "NumField";
            saveMode.DataBind();

            ListItem currItem = new ListItem();
            currItem.Text = "当前栏";
            currItem.Value = "0";
            currItem.Selected = true;

            // Inserted after DataBind, because binding replaces the item list and would drop it.
            saveMode.Items.Insert(0,currItem);
        }

        /// <summary>
        /// Adds one list entry: column 0 holds the display text and column 1 the value.
        /// </summary>
        private void CreateRow(string Text,int Value,DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr[0] = Text;
            dr[1] = Value;
            dt.Rows.Add(dr);
        }
        #endregion
    }
}
