/*
 * Renders the site menu in two forms: a DataList of root entries and a drop-down menu tree.
 * Page_Load first parses the '@'-separated name=value pairs in itemParameters through getAparams,
 * which sets pkId. It then loads that settings row through getMenuSet. Nearly every later step
 * reads the fields these two fill, so their order cannot change. It then copies colors, images and
 * the effect onto MainMenu. item() binds the displayRoot=1 children of parent 0 to dl, and
 * LoadWebMenuData with AddMenuItems builds the drop-down groups from a parentId-to-pkId relation
 * over the full menu table.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Coalesys.WebMenu;
using DataAccess;

namespace web.Module
{
	/// <summary>
	/// menuLayout 的摘要说明。
	/// </summary>
	public class menuLayout : ModuleBase
	{
		protected global::Coalesys.WebMenu.Group Group;
		protected global::Coalesys.WebMenu.Item Item;
		protected global::Coalesys.WebMenu.Font ItemFont;
		/// <summary>
		/// This default is overwritten by the fourth parsed parameter in getAparams before
		/// getMenuSet uses it to pick the settings row.
		/// </summary>
		protected int pkId=27;
		public string qaz;
		public string menupic;
		protected System.Web.UI.HtmlControls.HtmlTable ba;
		protected string fontWeight="normal";
		public string menubgpic;
		/// <summary>
		/// Set in item() by dividing width among the visible columns; integer division drops any
		/// remainder.
		/// </summary>
		public int singleMenuWidth;
		public Color fontColor;
		public string menuTableHeight;
		protected string subMenuFontSize="";

		#region 各控件变量声明================================================================================

		//getAparams()和getMenuSet()中用到的变量
		protected string dire;
		protected string bgPic;
		protected string backGroundPic;
		protected string effect;
		protected string BackgroundColor;
		protected string SelectedColor;
		protected string OuterHighlightColor;
		protected string InnerShadowColor;
		protected string InnerHighlightColor;
		protected string OuterShadowColor;
		protected string SelectedTextColor;
		protected string fontSize;
		/// <summary>
		/// HTML color string from the settings row; item() also converts it into fontColor and
		/// applies it inline to each DataList link.
		/// </summary>
		protected string fontColor1;
		protected string direction;
		protected string menuHeight;
		protected string menuDirection;
		protected string itemBgPic;
		protected int itemIconWidth;
		protected int itemIconHeight;
		protected int itemIconRightWidth;
		protected int PaddingLeft;
		protected int DividerHeight;
		protected string DividerColor;
		protected string DividerImageAlignment;
		/// <summary>
		/// When 0, AddMenuItems disables menu-mode items that have no children.
		/// </summary>
		protected int MenuShow;

		protected int width;
		protected int height;
		protected string id;
		/// <summary>
		/// Number of DataList columns; stays 0 when the settings row lacks a usable rowNum, and
		/// with RepeatColumns 0 the DataList lays every item out in a single row or column.
		/// </summary>
		protected int rowNum;

		protected System.Web.UI.WebControls.DataList dl;
		protected Coalesys.WebMenu.WebMenu MainMenu;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		#endregion

		protected override void OnInit(EventArgs e)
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
			
		}

		protected void Page_Load(object sender, EventArgs e)
		{

			// getAparams must run first because getMenuSet reads the pkId it parses; later steps
			// depend on the colors, sizes and effect that getMenuSet loads.
			getAparams();//取得传递进来的参数信息
			getMenuSet();//取得菜单设置信息

			// *** Set a few Web Menu properties
			// Set the menu bar display mode
			MainMenu.MenuBar.DisplayMode = DisplayModeConstants.Static;
			// Set the "ZIndex" (The CSS z-index attribute of each of the menu divs)
			MainMenu.ZIndex = 1000;
			// How many milliseconds to wait before hiding the menu
			MainMenu.HideTimer = 450;

			// Set effect of sliding in and out of the menu divs
			MainMenu.Effect = Coalesys.WebMenu.EffectConstants.ScrollEffect;

			// Set sub-menu icons
			MainMenu.PopupIcon = "./images/system/arrow-black.gif";
			// Both icon paths are relative to the current page, not prefixed with PathPrefix.
			MainMenu.SelectedPopupIcon = "./images/system/arrow-white.gif";
			MainMenu.ClearPixelImage = "./images/system/clearpixel.gif";

			// Colors -------------------------------------------------------------------------------------
			// Set the background color for the sub-menu divs
			
			MainMenu.BackgroundColor = BackgroundColor;

			// Color of selected menu items
			MainMenu.SelectedColor = SelectedColor;

			// Set the 4 border / tile colors
			MainMenu.OuterHighlightColor = OuterHighlightColor;
			// Each color string comes straight from the settings row without validation.
			MainMenu.InnerShadowColor = InnerShadowColor;
			MainMenu.InnerHighlightColor = InnerHighlightColor;
			MainMenu.OuterShadowColor = OuterShadowColor;

			// Color of the selected items text
			MainMenu.SelectedTextColor = SelectedTextColor;

			// *** Set the default item font face, size, color
			MainMenu.ItemFont.Family = "Arial, Helvetica, Sans-Serif";
			// Uses the raw settings string as the item font color.
			MainMenu.ItemFont.Color=fontColor1;

			// Replaced at the end of Page_Load by a PathPrefix-based path.
			MainMenu.BackgroundImage = itemBgPic;
			MainMenu.ItemFont.PaddingLeft=PaddingLeft;

			// Fixed value handed to the menu control.
			MainMenu.UserData="aaaaa:aaaaa:1065837980";	//用于获取指定用户对菜单的相关操作配置

			// menupic and menubgpic are public and built from PathPrefix plus Images/menu/ plus
			// the configured file name.
			menupic=PathPrefix+"Images/menu/"+bgPic;

			//设置效果
			switch(effect.ToLower())
			{
				case "scroll":
					MainMenu.Effect = Coalesys.WebMenu.EffectConstants.ScrollEffect;
					break;
				case "fade":
					MainMenu.Effect = Coalesys.WebMenu.EffectConstants.FadeEffect;
					break;
				case "pixelate":
					MainMenu.Effect = Coalesys.WebMenu.EffectConstants.PixelateEffect;
					break;
				case "diagonalwipe":
					MainMenu.Effect = Coalesys.WebMenu.EffectConstants.DiagonalWipeEffect;
					break;
				default:
					MainMenu.Effect = Coalesys.WebMenu.EffectConstants.NoEffect;
					break;
			}
			
			menubgpic=PathPrefix+"Images/menu/"+backGroundPic;

			menuTableHeight=menuHeight;

			// This final image path is PathPrefix, then images/menu/, then itemBgPic.
			MainMenu.BackgroundImage=PathPrefix+"images/menu/"+itemBgPic;
			dl.Width = width;
			// menuHeight comes from the second parameter and must be an integer string, or
			// Convert.ToInt32 throws.
			dl.Height = Convert.ToInt32(menuTableHeight);
			

			// Page-level binding runs before item() assigns dl's data source, so item() binds dl
			// again itself.
			this.DataBind();	//数据绑定
			// item() and LoadWebMenuData each run their own query; the list and the drop-down tree
			// are built independently.
			item();				//菜单项构建
			LoadWebMenuData(MainMenu);
		}

		private void item() 
		{
			// Rows are the children of parent 0 for the current GradeId and GateId.
			fontColor=ColorTranslator.FromHtml(fontColor1);
			DataSet ds=new DataSet();
			GetData query=new GetData();
			ds=query.MenuByParentId(0,GradeId,GateId);
			DataView myRows=new DataView();
			myRows.Table=ds.Tables["table"];
			int i=0;
			// Only rows with displayRoot equal to 1 stay in the view.
			myRows.RowFilter="displayRoot="+1;
			foreach(DataRowView m in myRows)
			{
				// ordering is rewritten to 0, 1, 2 in view order; afterwards i holds the number of
				// visible rows.
				m["ordering"]=i++;
				// IndexOf(...)==0 means the address starts with "index". For example,
				// "index.aspx?id=3" becomes PathPrefix + "index.aspx?id=3", while absolute
				// addresses stay unchanged.
				if(m["address"].ToString().IndexOf("index",0)==0)
				{
				m["address"]=PathPrefix+m["address"].ToString().Trim();
				}
			}
			
			dl.DataSource=myRows;
			dl.RepeatColumns=rowNum;
			
			//获取菜单项与菜单真正的区别
			if(dire=="0")
			{
				if(i>rowNum&&rowNum>0)
					i=rowNum;

				if(i!=0)
				singleMenuWidth=width/i;
				else
					singleMenuWidth=width;
			}
			else
			{
				// Vertical layout divides by rowNum alone, or uses the full width when rowNum is
				// 0.
				if(rowNum==0)
					singleMenuWidth=width;
				else
					singleMenuWidth=width/rowNum;
			}
			
			// dl.Items exists only after binding, so the styling loop below must follow this call.
			dl.DataBind();
			
				// Each item's "aa" hyperlink gets inline size, color and weight marked !important.
				// Its URL is prefixed when it starts with "index" or "content".
				foreach(DataListItem ii in dl.Items)
				{
					((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).Style["font-size"]=fontSize+"!important;";
					((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).Style["color"]=fontColor1+"!important;";
					((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).Style["font-weight"]=fontWeight+"!important;";
					if(((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl.IndexOf("index",0)==0||((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl.IndexOf("content",0)==0)
						((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl=PathPrefix+((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl.ToString();
						
					// Read after the prefixing above so the target checks see the final URL.
					string navUrl=((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl;
					// The marker text "target=_self" is only stripped from the URL.
					// "target=_blank" is stripped as well and also sets the link's Target, so the
					// link opens in a new window.
					if(navUrl.IndexOf("target=_self",0)!=-1)
					{
						navUrl=navUrl.Replace("target=_self","");
						((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl=navUrl.Trim();
					}
					
					if(navUrl.IndexOf("target=_blank",0)!=-1)
					{
						navUrl=navUrl.Replace("target=_blank","");
						((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).NavigateUrl=navUrl.Trim();
						((System.Web.UI.WebControls.HyperLink)ii.FindControl("aa")).Target="_blank";
					}
				}

		}
		///<summary>
		///LoadWebMenuData
		///菜单树处理函数
		///</summary>
		///<param name="csWebMenu">理论上可以传多个菜单进来,但system框架没用到</param>
		public void LoadWebMenuData(Coalesys.WebMenu.WebMenu csWebMenu)
		{
			// A top-level group is created for each root row with parentId 0 that has children and
			// has mode 菜单. Other roots, such as the 快捷 mode mentioned below, appear only in the
			// DataList.
			Coalesys.WebMenu.Group topGroup;
			DataSet ds=new DataSet();
			GetData query=new GetData();
			// Returns the whole menu table for this grade and gate. The relation added next uses
			// createConstraints false, so pkId need not be unique and rows whose parentId matches
			// no pkId do not throw.
			ds=query.Menu(GradeId,GateId);
			
			//将程序改为树形结构	包括菜单顺序
			//该函数返回一个指定 DataRowCollection 中的子级的 DataRow 对象数组，并将这些对象设置为 DataRowState.Unchanged .
			//参数relationName 为 DataRelation 的名称
			//dr	生成的 DataRow 对象
			DataRelation rel=ds.Relations.Add("MenuItemHierarchy",ds.Tables["table"].Columns["pkId"],ds.Tables["table"].Columns["parentId"],false);
			
			DataRow[] rows;

			//dataTable 的 Rows 属性返回属于 DataTable 的 DataRow 对象的集合，传回一个传回 DataRowCollection 的对象
			foreach(DataRow dr in ds.Tables["table"].Rows)
			{
				// The IsNull check runs first because Convert.ToInt32 cannot convert DBNull; rows
				// with a null parentId are skipped.
				if(!dr.IsNull("parentId")&&Convert.ToInt32(dr["parentId"])==0)
				{
					rows=dr.GetChildRows(rel);
					if(rows.Length>0&&dr["mode"].ToString()=="菜单")	//菜单
					{
						topGroup=csWebMenu.Groups.Add();
						topGroup.Caption=dr["name"].ToString();
						// The group ID is the row's pkId as text.
						topGroup.ID=dr["pkId"].ToString();

						//递归函数:传回一个儿有着子项菜单对象，并添加到topGroup.Items底下
						AddMenuItems(dr.GetChildRows(rel),rel,topGroup);
					}
				}
			}
		}
		///<summary>
		///AddMenuItems
		///子菜单树处理函数
		///</summary>
		///<param name="dataRows">DataRow 对象</param>
		///<param name="dataRel">DataRelation对象</param>
		///<param name="webMenuGroup">菜单分组对象</param>
		public void AddMenuItems(DataRow[] dataRows,DataRelation dataRel,Coalesys.WebMenu.Group webMenuGroup)
		{
			//mode	菜单/快捷
			//modeFlag	菜单  快捷 用于排序

			Coalesys.WebMenu.Item webMenuItem;
			Coalesys.WebMenu.Group webMenuGroup1;

			// Each row becomes one item in webMenuGroup, in the order GetChildRows returns. A
			// nested group is added only when the row has children and mode 菜单, so children of
			// other modes are not shown.
			foreach(DataRow dr in dataRows)
			{
				webMenuItem=webMenuGroup.Items.Add();			
				// A trimmed, case-insensitive name of "divider" produces a separator styled from
				// the divider settings; any other name produces a link item.
				if(dr["name"].ToString().ToLower().Trim()!="divider")
				{
					string navUrl=dr["address"].ToString();
					// Both target markers are removed from the URL, but unlike the DataList links,
					// no window target is set here.
					navUrl=navUrl.Replace("target=_self","");
					navUrl=navUrl.Replace("target=_blank","");

					webMenuItem.URL=navUrl.Trim();
					// Sets the class name as a literal string; the subMenuFontSize field's value
					// is not used here.
					webMenuItem.CssClass="subMenuFontSize";
					if(dr["menuPic"].ToString()!="")//有图片时附加图标
					{	
						//带文本的图片菜单字一定要指定高与宽，否则图片会溢出菜单
						webMenuItem.IconImage=PathPrefix+"images/subMenuImage/"+dr["menuPic"].ToString();
						// The icon size and right padding come from the settings row.
						webMenuItem.IconWidth=itemIconWidth;
						webMenuItem.IconHeight=itemIconHeight;
						webMenuItem.IconPaddingRight=itemIconRightWidth;
						// The two leading spaces keep the caption text off the icon.
						webMenuItem.Caption="  "+dr["name"].ToString();
					}
					else
					{
						webMenuItem.Caption=dr["name"].ToString();
					}

				}
				else	
				{
					webMenuItem.Caption="Divider";
					webMenuItem.DividerColor=DividerColor;
					webMenuItem.DividerHeight=DividerHeight;
					webMenuItem.DividerImageAlignment=DividerImageAlignment;
				
					if(dr["menuPic"].ToString()!="")	//有图片时设置分隔线图片
					{
						webMenuItem.DividerImage=PathPrefix+"images/subMenuImage/"+dr["menuPic"].ToString();
					}
					webMenuItem.Style=Coalesys.WebMenu.StyleConstants.Divider;

				}
			
				DataRow[] childRows=dr.GetChildRows(dataRel);	//获取子级的 DataRow 对象
				
				if(childRows.Length>0)
				{
					if(dr["mode"].ToString()=="菜单")//菜单
					{
						webMenuGroup1=webMenuItem.AddGroup();
						AddMenuItems(childRows,dataRel,webMenuGroup1);
					}
				}
				else
				{
					// A menu-mode leaf is shown greyed out only when MenuShow is 0.
					if(dr["mode"].ToString()=="菜单"&&MenuShow==0)      //子菜单底下没有下一级菜单时,把它设成灰色菜单字
					{
						webMenuItem.Enabled=false;
					}
				}

			}
		}

		///<summary>
		///getAparams
		///解析itemParaments里记录的菜单参数
		///</summary>
		private void getAparams()
		{
			// Values are positional and their names are ignored. The expected form is
			// "w=600@h=30@d=0@p=5@x=a@i=b", which gives width 600, menuHeight "30", horizontal
			// layout and pkId 5. Every segment needs an '=' and at least six segments must exist.
			// A value containing '=' is cut at its first '='.
			string aparams=itemParameters.Text.Trim();

			string[] a=aparams.Split('@');	//菜单参数
			int aLength=a.Length;
			string[] aParamsName=new string[aLength];
			string[] aParams=new string[aLength];
			for(int i=0;i<a.Length;i++)
			{
				string[] b=a[i].Split('=');	//菜单参数
				aParamsName[i]=b[0];
				aParams[i]=b[1];
			}

			width=Convert.ToInt32(aParams[0]);
			menuHeight=aParams[1];
			dire=aParams[2];
			pkId=Convert.ToInt32(aParams[3]);
			// dire also sets the DataList flow: "0" is horizontal and anything else is vertical.
			if(dire=="0")
				dl.RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Horizontal;
			else
				dl.RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Vertical;

			// The sixth value goes to id and the fifth to direction.
			id=aParams[5];
			direction=aParams[4];										
		}
		///<summary>
		///getMenuSet
		///获取菜单设置
		///</summary>
		private void getMenuSet()
		{
			// Reads the first row of the settings for pkId, so at least one row must exist.
			// Integer columns pass through ToString, so an empty or NULL value makes
			// Convert.ToInt32 throw.
			GetData query=new GetData();
			DataSet ds=new DataSet();
			ds=query.MenuSetByPkId(pkId);
			DataRow dr=ds.Tables["table"].Rows[0];

			bgPic=dr["BgPic"].ToString();
			backGroundPic=dr["backGroundPic"].ToString();
			effect=dr["Effect"].ToString();
			BackgroundColor=dr["BackgroundColor"].ToString();
			SelectedColor=dr["SelectedColor"].ToString();
			OuterHighlightColor=dr["OuterHighlightColor"].ToString();
			InnerShadowColor=dr["InnerShadowColor"].ToString();
			InnerHighlightColor=dr["InnerHighlightColor"].ToString();
			OuterShadowColor=dr["OuterShadowColor"].ToString();
			SelectedTextColor=dr["SelectedTextColor"].ToString();
			fontSize=dr["fontSize"].ToString();
			fontColor1=dr["fontColor"].ToString();
			itemBgPic=dr["itemBgPic"].ToString();
			itemIconWidth=Convert.ToInt32(dr["itemIconWidth"].ToString());
			itemIconHeight=Convert.ToInt32(dr["itemIconHeight"].ToString());
			itemIconRightWidth=Convert.ToInt32(dr["itemIconRightWidth"].ToString());
			PaddingLeft=Convert.ToInt32(dr["PaddingLeft"].ToString());
			DividerHeight=Convert.ToInt32(dr["DividerHeight"].ToString());
			DividerColor=dr["DividerColor"].ToString();
			DividerImageAlignment=dr["DividerImageAlignment"].ToString();
			MenuShow=Convert.ToInt32(dr["MenuShow"].ToString());
			subMenuFontSize=dr["subMenuFontSize"].ToString();

			// The try lets a missing fontWeight column leave the default; a blank value also falls
			// back to "normal".
			try
			{
				fontWeight=dr["fontWeight"].ToString().Trim();
				if(fontWeight=="")
					fontWeight="normal";
			}
			catch{}
			// If rowNum is missing or not numeric, it stays 0.
			try
			{
				rowNum=Convert.ToInt32(dr["rowNum"].ToString());
			}
			catch
			{

			}

		}
	}
}
