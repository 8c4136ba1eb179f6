/*
 * Renders configurable "art design" content boxes as nested HTML tables and loads a module user
 * control into each box. Styling values come from a design or template row that artDesign copies
 * into fields. The outTable, topTable, middleBorderTable, middleTable and bottomTable methods read
 * those fields and append markup to the parent control through show. loadMoudle passes the box's
 * settings to the module as a single '@'-joined parameter string. Callers must set parent, item,
 * name and width, and normally call artDesign first. previewMenu is a page that loads a menu
 * preview control into a placeholder using query-string and form values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing.Imaging;
using System.Text.RegularExpressions;

using SystemFramework;
using DataAccess;
using webBase;
using web.Admin;
namespace web
{
	public class ArtDesign : web.User.UserPageBase
	{
		/// <summary>
		/// Tries the first query-string value as an integer id. If there is no query string, or
		/// that value doesn't parse (for example "?x=abc"), it falls back to the first channel menu
		/// found by GetPkId, which may be 0.
		/// </summary>
		protected int pkId
		{
			get 
			{
				int id;
				if(Request.QueryString.Count >0)
				{
					try
					{
                        id = Convert.ToInt32(Request.QueryString[0].ToString());
					}
					catch
					{
						id = GetPkId();
					}
				}
				else
				{
					id = GetPkId();
				}
				return id;
			}
		}
		
		protected string leftTableColor="";
		protected int leftWidth;
		protected string middleTableColor="";
		protected int middleWidth;
		protected string rightTableColor="";
		protected int rightWidth;
		protected int leftTableBorder;
		protected int middleTableBorder;
		protected int rightTableBorder;
		//前景、背景的图片路径
		protected string leftTopFrontImage="subject/leftTopFrontImage";
		/// <summary>
		/// These folder paths sit under "images/". Rendering builds each image URL as PathPrefix +
		/// "images/" + folder + "/" + the matching *Var file name.
		/// </summary>
		protected string centerTopFrontImage="subject/centerTopFrontImage";
		protected string centerTopBackImage="subject/centerTopBackImage";
		protected string rightTopFrontImage="subject/rightTopFrontImage";
		
		protected string leftMiddleFrontImage="subject/leftMiddleFrontImage";
		protected string leftMiddleBackImage="subject/leftMiddleBackImage";
		protected string centerMiddleBackImage="subject/centerMiddleBackImage";
		protected string itemImage="subject/itemImage";
		protected string rightMiddleFrontImage="subject/rightMiddleFrontImage";
		protected string rightMiddleBackImage="subject/rightMiddleBackImage";
		
		protected string leftBottomFrontImage="subject/leftBottomFrontImage";
		protected string centerBottomBackImage="subject/centerBottomBackImage";
		protected string rightBottomFrontImage="subject/rightBottomFrontImage";
		
		//前景、背景的图片变量名
		protected string msg;
		/// <summary>
		/// Box title. setFont overwrites it with the title image prefixed, so it must be reset
		/// before the next box is rendered.
		/// </summary>
		protected string name;
		protected string menuname;
		protected string displayRoot;
		protected string leftTopFrontImageVar;
		
		protected string leftMiddleFrontImageVar;
		protected string leftMiddleBackImageVar;
		protected string leftVert;
		protected int leftMiddleFrontWidth;
		protected int leftMiddleFrontHeight;
		protected string leftMiddleFrontLink;

		protected string leftBottomFrontImageVar;

		protected string centerTopFrontImageVar;
		protected string centerTopBackImageVar;
		protected int centerTopFrontWidth;
		protected int centerTopFrontHeight;
		protected string centerTopFrontLink;
		
		protected string centerMiddleBackImageVar;
		protected string itemImageVar;
		
		protected string centerBottomBackImageVar;

		protected string rightTopFrontImageVar;

		protected string rightMiddleFrontImageVar;
		protected string rightMiddleBackImageVar;
		protected string rightVert;
		protected int rightMiddleFrontWidth;
		protected int rightMiddleFrontHeight;
		protected string rightMiddleFrontLink;
	
		protected string rightBottomFrontImageVar;

		protected string fontPosition;
		protected string color;
		protected int size;
		protected int space;	
		protected string font;
		protected int bold;
		protected int italic;	
		
		protected string topColor;
		protected string middleColor;
		protected string bottomColor;
		
		protected int border;
		protected int cellPad;
		protected int cellSpace;
		protected string brdrColor;
		
		protected string firstTableBorderColor="";
		protected string secondTableBorderColor="";
		protected string thirdTableBorderColor="";
	
		protected string centerBottomFrontImageVar;
		protected int centerTopBackHeight;

		protected string middleTableBorderColor;
		protected int middleTableBorderShow ;
		
		protected int defaultFirstItem;
		protected int defaultSecondItem;
		protected int defaultThirdItem;
		
		protected int firstTableBorder;
		protected int secondTableBorder;
		protected int thirdTableBorder;
		protected Control parent;
		/// <summary>
		/// Outer table width in pixels for the current box, and also the value handed to modules
		/// through their "width" label.
		/// </summary>
		protected int width;
		protected int flag;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string newImageVar;
		protected string topImageVar;

		protected string topMoreInfoImageVar;
		protected string bottomMoreInfoImageVar;
		
		protected string item ="";
		/// <summary>
		/// Accumulates '@'-separated name=value pairs for the module. loadMoudle empties it after
		/// each use, so anything set beforehand applies to the next module only.
		/// </summary>
		protected string itemParams;
		protected string bigClassId ="";
		protected string recorderNum ="7";

		protected int pageSize;
		protected int u;
		protected int bigClassPkId;
		protected int userIntercept; //是否拦截连接――1拦截（从目录直接连接会跳转）
		protected int interceptNums; //设置从动态列表调整到详细页面时拦截程序获取的条数（现在几处地方获得能够阅读信息最新七条的功能）
		protected int columnNum;    //设置下拉菜单栏或点击栏栏数
		protected int bigClassMenuId; //大类的菜单ID（用于设定该栏目下的信息进行排序）
		protected int contributeSortType;//采编页面上传类型排序 0-前10篇“新闻最新发布”不设定该类型；1-前两篇设定“精华帖”类型，剩余”动态图片新闻“

		
		protected string flagPic ="";
		protected string bgPic ="";
		protected string department ="0";
		protected int currentPage =1;

		protected string hotImageVar ="";

		/// <summary>
		/// Adds the script include only when copying is disallowed (Config.isAllowCopy == 0). The
		/// fixed key "stopContextMenu" means repeated calls on one page register it once.
		/// </summary>
		protected void InitStopContextMenu()
		{
			if(Config.isAllowCopy==0)
			{
				this.Page.ClientScript.RegisterClientScriptInclude("stopContextMenu",PathPrefix+"css/StopContextMenu.js");
			}
		}

		/// <summary>
		/// Reads entries shaped like "300?itemId=5@width=180" and ignores entries whose part before
		/// '?' is not "300". The caller must size itemWidths and pass itemNum large enough for
		/// every "300" entry, or the indexing throws.
		/// </summary>
		protected string[] GetItemIds(string[] itemNames,int itemNum ,ref string[] itemWidths)
		{
			// Default width for the first slot. A "width=" pair in the first "300" entry
			// overwrites it.
			itemWidths[0] ="200";
			string[] itemIds = new string[itemNum];
			int nItem = 0; //临时用来定位itemId的[];
			for(int i=0;i<itemNames.Length;i++)
			{
				string itemName=itemNames[i];
				string[] tmpNames = itemName.Split('?');
				string item = tmpNames[0];
				// A "300" entry must contain a '?' followed by name=value pairs. Without the '?',
				// tmpNames[1] throws, and a pair without '=' throws at singleName[1].
				if(item=="300")
				{
					string param = tmpNames[1];
					string[] singles =param.Split('@');
					int len=singles.Length;
					string[] pNames= new string[len];
					string[] values = new string[len];
					for(int j=0;j<singles.Length;j++)
					{
						string single = singles[j];
						string[] singleName = single.Split('=');
						pNames[j]= singleName[0];
						values[j]=singleName[1];
						if(pNames[j].ToLower().Trim()=="itemid")
						{
							// Keys are matched case-insensitively after trimming, so "ItemId" and
							// " itemid" both count. If a key repeats within one entry, the last
							// value wins.
							itemIds[nItem]=values[j];
						}
						if(pNames[j].ToLower().Trim()=="width")
						{
							itemWidths[nItem] = values[j];
						}
					}
					// nItem advances once per "300" entry even when it has no itemId. That slot of
					// itemIds then stays null, which keeps ids and widths aligned by position.
					nItem++;
				}
			}
			return itemIds;
		}
		
		
		/// <summary>
		/// Splitting on a plain comma gives the same pieces as string.Split(','). An empty name
		/// yields one empty element, and "a,,b" yields an empty middle element.
		/// </summary>
		protected string[] splitNames(string name)
		{
			Regex r = new Regex(",");
			return r.Split(name);
		}
		
		/// <summary>
		/// Splits the layout template at each DRATAVEL2005 button, so the result holds the text
		/// between the placeholders.
		/// </summary>
		protected string[] splitItem(string layoutTemplate)
		{
			// The pattern is case-sensitive and has no Singleline option, so '.' stops at line
			// breaks. A button whose markup spans lines is not matched and stays in the
			// surrounding text.
			Regex r = new Regex("<BUTTON.*?id=DRATAVEL2005.*?>.*?</BUTTON>");
			string[] items = r.Split(layoutTemplate);
			int len = items.Length;
			return items;
			
		}
		
		/// <summary>
		/// Returns the full markup of each DRATAVEL2005 button, in document order. These are the
		/// pieces that splitItem removes.
		/// </summary>
		protected string[] getItems(string layoutTemplate)
		{
			Regex r = new Regex("<BUTTON.*?id=DRATAVEL2005.*?>.*?</BUTTON>");
			Match mh = r.Match(layoutTemplate);

			string item;
			// The array is sized by the match count. The pattern has no capture groups, so
			// mh.Groups holds only the whole match, and the loop below writes exactly one entry
			// per match.
			int len = r.Matches(layoutTemplate).Count;
			string[] returnStr = new string[len];
          len=0;
			while(mh.Success)
			{
				foreach(Group g in mh.Groups )
				{
					item =g.Value;
					returnStr[len]=item;
					len++;
				}
				mh=mh.NextMatch();
			}
			return returnStr;
		}
		
		/// <summary>
		/// Edits the template in place. It deletes tab buttons, then unwraps any remaining
		/// span-wrapped buttons so only the span is left.
		/// </summary>
		protected void FilterTabButton(ref string layoutTemplate)
		{
			// Removes text from a DRATAVEL_Tab button's start up to the first following </SPAN>,
			// case-insensitively. The lazy match means nested spans cut short at the first closing
			// tag.
			layoutTemplate= Regex.Replace(layoutTemplate,
				"<BUTTON.*?id=DRATAVEL_Tab.*?</SPAN>","",RegexOptions.IgnoreCase
				);
			// Runs after the removal, so only buttons that weren't deleted lose their closing
			// </BUTTON>. This leaves their content ending at </SPAN>.
			layoutTemplate=Regex.Replace(layoutTemplate,
				"</SPAN></BUTTON>","</SPAN>",RegexOptions.IgnoreCase
				);
		}
		
		/// <summary>
		/// Emits one complete box. The header comes from topTable, and the bordered body and footer
		/// come from middleBorderTable, all inside a collapsed table that uses brdrColor,
		/// cellSpace, cellPad, border and width.
		/// </summary>
		protected void outTable()
		{
			show("<table style=\"BORDER-COLLAPSE: collapse\" borderColor="
				+brdrColor
				+" cellSpacing="+cellSpace
				+"  cellPadding="+cellPad
				+" border="+border
				+" width="+width+"><TBODY><tr><td>");
			
			topTable();
			middleBorderTable();
			
			show("</td></tr></TBODY></table>");
		}
		
		/// <summary>
		/// Header row with a left image, a title cell whose background is centerTopBackImageVar, an
		/// optional "more info" link and a right image.
		/// </summary>
		protected void  topTable()
		{
			// The header is skipped entirely when centerTopBackHeight is 0 or negative. artDesign
			// sets 10 when the stored value doesn't parse, so an unparseable value still shows a
			// header.
			if(centerTopBackHeight > 0)
			{
				show("<table style=\"BORDER-COLLAPSE: collapse\" height="+centerTopBackHeight+" cellSpacing=0 cellPadding=0 border=0  width=\"100%\">");
				show("<TBODY><tr bgcolor="+topColor+">");
				show("<td width=0>"
					+ConvertString.htmlString(PathPrefix,leftTopFrontImageVar,leftTopFrontImage)
					+"</td>");
				show("<td width=100% background="+PathPrefix+"images/"+centerTopBackImage
					+"/"+centerTopBackImageVar+"><span class='menuName'>"+setFont()+"</span></td>");
				// topMoreInfoImageVar must not be null here. loadMoudle clears it to "" after a
				// module is loaded, so later boxes rendered without another artDesign call get no
				// link.
				if(topMoreInfoImageVar.Trim() !="")
				{
					// The link passes u and bigClassPkId to moreInfo.aspx as layoutTemplateId and
					// bigClassPkId.
					show("<td ><a href="+PathPrefix+"moreInfo.aspx?layoutTemplateId=" + u + "&bigClassPkId=" + bigClassPkId + " target=_blank>"
						+ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/topMoreInfoImage/")+"</a>&nbsp;</td>");
				}
				show("<td>"
					+ConvertString.htmlString(PathPrefix,rightTopFrontImageVar,rightTopFrontImage)
					+"</td>");
				show("</tr></TBODY>");
				show("</table>");
			}
		}
		
		/// <summary>
		/// Wraps the body and footer in a table with right, left and bottom borders only. The top
		/// edge is left open so the header sits directly above it. The width in pixels is
		/// middleTableBorderShow.
		/// </summary>
		protected void  middleBorderTable()
		{
			show("<table  width=100% cellSpacing=0 cellPadding=0 style=\"BORDER-RIGHT:"+middleTableBorderColor+" "+middleTableBorderShow+"px solid; "
				+"BORDER-LEFT: "+middleTableBorderColor+"  "+middleTableBorderShow+"px solid; "
				+"BORDER-BOTTOM: "+middleTableBorderColor+"  "+middleTableBorderShow+"px solid;border-color:"+middleTableBorderColor+"\"><TBODY>");
			
			show("<tr><td>");
			middleTable();
			bottomTable();			
			show("</td></tr></TBODY></table>");
		}
		
		/// <summary>
		/// Body row: left back image, optional left front image, the module cell, optional right
		/// front image, and right back image.
		/// </summary>
		protected void  middleTable()
		{
			show("<table style=\"BORDER-COLLAPSE: collapse\" cellSpacing=0 cellPadding=0 border=0  width=100%><TBODY>");
			show("<tr bgcolor="+middleColor+">");
			
			// The back image is emitted again inside a hidden div. Hidden elements still take up
			// layout space, so the zero-width cell is stretched to the image's size while only the
			// background shows.
			show("<td width=0 background="
				+PathPrefix
				+"images/"+leftMiddleBackImage
				+"/"+leftMiddleBackImageVar+"><div  style=\"VISIBILITY: hidden\">"
				+ConvertString.htmlString(PathPrefix,leftMiddleBackImageVar,leftMiddleBackImage)+"</div></td>");
			string frontImage;
			frontImage = ConvertString.htmlString(PathPrefix,leftMiddleFrontImageVar,leftMiddleFrontHeight,leftMiddleFrontWidth,leftMiddleFrontImage);
			// An empty result from htmlString means there is no left front image, so its cell is
			// omitted. A non-empty leftMiddleFrontLink wraps the image in a link opening a new
			// window.
			if(frontImage!="")
			{
				if(leftMiddleFrontLink!="")
				{
					show("<td width=0 align="+leftVert
						+"><a href="+leftMiddleFrontLink+" target=_blank>"
						+ConvertString.htmlString(PathPrefix,leftMiddleFrontImageVar,leftMiddleFrontHeight,leftMiddleFrontWidth,leftMiddleFrontImage)
						+"</a></td>");
				}
				else
				{
					show("<td width=0 align="+leftVert+">"
						+ConvertString.htmlString(PathPrefix,leftMiddleFrontImageVar,leftMiddleFrontHeight,leftMiddleFrontWidth,leftMiddleFrontImage)
						+"</td>");
				}
			}
			
			show("<td background="+PathPrefix+"images/"+centerMiddleBackImage+"/"+centerMiddleBackImageVar
				+" width=100% >");
			// flag selects how settings reach the module. With 0, loadMoudle passes the parameter
			// string through an "itemParameters" text box. With any other value, loadMoudle(1)
			// fills individual labels.
			if(flag==0)
			{
				loadMoudle();
			}
			else
			{
				loadMoudle(1);
			}
			show("</td>");
			
			frontImage = ConvertString.htmlString(PathPrefix,rightMiddleFrontImageVar,rightMiddleFrontHeight,rightMiddleFrontWidth,rightMiddleFrontImage);
			if(frontImage!="")
			{
				if(rightMiddleFrontLink!="")
				{
					show("<td width=0 align="+rightVert+"><a href="+rightMiddleFrontLink+" target=_blank>"
						+ConvertString.htmlString(PathPrefix,rightMiddleFrontImageVar,rightMiddleFrontHeight,rightMiddleFrontWidth,rightMiddleFrontImage)
						+"</a></td>");
				}
				else
				{
					show("<td width=0 align="+rightVert+">"
						+ConvertString.htmlString(PathPrefix,rightMiddleFrontImageVar,rightMiddleFrontHeight,rightMiddleFrontWidth,rightMiddleFrontImage)
						+"</td>");
				}
			}
			
			show("<td width=0 background="+PathPrefix+"images/"+rightMiddleBackImage+"/"+rightMiddleBackImageVar+"><div  style=\"VISIBILITY: hidden\">"
				+ConvertString.htmlString(PathPrefix,rightMiddleBackImageVar,rightMiddleBackImage)+"</div></td>");
			
			show("</tr>");
			show("</TBODY></table>");
		}
		
		protected void  bottomTable()
		{
			show("<table style=\"BORDER-COLLAPSE: collapse\" cellSpacing=0 cellPadding=0 border=0  width=100%><TBODY>");
			show("<tr bgcolor="+bottomColor+">");
			
			show("<td width=0>"+ConvertString.htmlString(PathPrefix,leftBottomFrontImageVar,leftBottomFrontImage)+"</td>");
			show("<td width=100% background="+PathPrefix+"images/"+centerBottomBackImage+"/"+centerBottomBackImageVar
				+"><div  style=\"VISIBILITY: hidden\">"
				+ConvertString.htmlString(PathPrefix,centerBottomBackImageVar,centerBottomBackImage)+"</div></td>");
			
			show("<td>"+ConvertString.htmlString(PathPrefix,rightBottomFrontImageVar,rightBottomFrontImage)+"</td>");
			show("</tr>");
			show("</TBODY></table>");
		}
		
		/// <summary>
		/// Builds the title as the optional top front image (linked when centerTopFrontLink is
		/// set), then a full-width space, then the old name. The result is stored back into name,
		/// so calling it twice prefixes the image twice.
		/// </summary>
		protected string setFont()
		{
			string returnStr =ConvertString.htmlString(PathPrefix,centerTopFrontImageVar,centerTopFrontHeight,centerTopFrontWidth,centerTopFrontImage);
			if(returnStr!="" && centerTopFrontLink!="")
			{
				returnStr ="<a href="+centerTopFrontLink+" target=_blank>"+returnStr +"</a>";
			}
			name=returnStr+"　"+name;
			return name;
		}
		
		/// <summary>
		/// Every piece of markup goes through here, so parent must be assigned before any rendering
		/// method runs. Pieces appear in call order.
		/// </summary>
		protected void show(string code)
		{
			parent.Controls.Add(new LiteralControl(code));
		}
		
		protected void loadMoudle()
		{
			string url ="./Module/"+item +".ascx";
			System.Web.UI.Control userControl = Page.LoadControl(url);
			parent.Controls.Add(userControl);
			if(itemImageVar !="")
			{
				flagPic = PathPrefix+"images/"+itemImage+"/"+itemImageVar;
			}
			// flagPic becomes a full item-image URL only when itemImageVar is non-empty. Otherwise
			// it keeps its current value, which is "" after a previous module cleared it.
			this.itemParams = this.itemParams+"@flagPic="+this.flagPic+"@bgPic="+this.centerMiddleBackImageVar;
			this.itemParams = this.itemParams+"@currentPage="+this.currentPage.ToString()+"@pageSize="+this.pageSize
				+"@releaseDateVar="+this.releaseDateVar.ToString()+
				"@releaseDepartmentVar="+this.releaseDepartmentVar.ToString()+
				"@click="+this.click.ToString()+"@newImageVar="+this.newImageVar+"@topImageVar="+
				this.topImageVar;
			// ClientID is read after the control is added to parent, so the id reflects its place
			// in the page's naming containers.
			string id = userControl.ClientID.ToString();
			this.itemParams =itemParams+"@id="+id+"@bottomMoreInfoImageVar="+bottomMoreInfoImageVar;
			this.itemParams = this.itemParams+"@hotImageVar="+this.hotImageVar
							+"@userIntercept="+this.userIntercept
							+"@interceptNums="+this.interceptNums;
			// Only the "infosearch" module, matched case-insensitively, receives menuname and
			// displayRoot.
			if(item.ToLower()=="infosearch")
			{
				this.itemParams = this.itemParams+"@menuname="+this.menuname;
				this.itemParams = this.itemParams+"@displayRoot="+this.displayRoot;
			}
			
			this.itemParams = this.itemParams+"@columnNum="+columnNum;
			this.itemParams = this.itemParams+"@menuId="+bigClassMenuId;
			this.itemParams = this.itemParams+"@contributeSortType="+contributeSortType;
			((TextBox)userControl.FindControl("itemParameters")).Text = itemParams;
			// Resets per-box values so the next box starts clean. The more-info image names are
			// cleared too, which removes header and bottom links from later boxes until artDesign
			// reloads them.
			department = "0";

			itemParams="";
			flagPic="";
			bottomMoreInfoImageVar="";
			topMoreInfoImageVar="";
		}
		
		/// <summary>
		/// Returns the pkId of the first top-level menu (parent 0, for GradeId) whose mode is '频道'.
		/// It returns 0 when there are no top-level menus or none has that mode.
		/// </summary>
		protected int GetPkId()
		{
			int pkId=0;
			DataSet ds =new DataSet();
			GetData gd =new GetData();
			ds = gd.MenuByParentId(0,GradeId);
			if(ds.Tables["table"].Rows.Count==0)
			{
				return 0;
			}
			else
			{
				System.Data.DataView dv=new System.Data.DataView();
				dv.Table = ds.Tables["table"];
				dv.RowFilter="mode='频道'";
				// This checks the unfiltered table. When rows exist but none match the filter, the
				// loop below never runs and pkId stays 0.
				if(dv.Table.Rows.Count==0)
				{
					return 0;
				}
				else
				{
					foreach(System.Data.DataRowView drv in dv)
					{
						pkId = Convert.ToInt32(drv["pkId"]);
						break;
					}
					return pkId;
				}
			}
			
		}
		
		/// <summary>
		/// Assumes the query returns a "table" table with at least one row. Otherwise Rows[0]
		/// throws.
		/// </summary>
		private System.Data.DataRow GetRowArtDesignTemplateByPkId(int item)
		{
			DataSet ds = new DataSet();
			GetData gd =new GetData();
			ds = gd.ArtDesignTemplateByPkId(item);
			DataRow row = ds.Tables["table"].Rows[0];			
			return row;		
		}
		
		private System.Data.DataRow GetRowArtDesignByMenuId(int item)
		{
			DataSet ds = new DataSet();
			GetData gd =new GetData();
			ds = gd.ArtDesignByMenuId(item);
			DataRow row = ds.Tables["table"].Rows[0];			
			return row;		
		}
		
		
		/// <summary>
		/// Copies one stored design into the rendering fields. An item of 0 leaves every field
		/// unchanged. With isTemplate true, the row comes from the template table by pkId and name
		/// is kept. Otherwise it comes from the design for menu id item, and name is taken from
		/// that row.
		/// </summary>
		protected void artDesign(int item,bool isTemplate)
		{
			if(item != 0)
			{
				DataRow row;

				if(isTemplate)
				{
					row = GetRowArtDesignTemplateByPkId(item);
				}
				else
				{
					row = GetRowArtDesignByMenuId(item);
					name = row["name"].ToString();
				}
				//把标题中的日期换成实际的日期
				string reg="[0-9]{4}年[0-9]+月[0-9]+日";
				// Matches four digits, 年, digits, 月, digits, 日. The replacement uses unpadded
				// month and day, so a title containing a date in that form shows today's date,
				// with "03月" becoming "3月" style output.
				string rep ;
				rep = System.DateTime.Now.Year+"年"+System.DateTime.Now.Month+"月"+System.DateTime.Now.Day+"日";
				name = Regex.Replace(name,reg,rep,RegexOptions.IgnoreCase);

				leftTopFrontImageVar = row["leftTopFrontImageVar"].ToString();

				leftMiddleFrontImageVar = row["leftMiddleFrontImageVar"].ToString();
				leftMiddleBackImageVar = row["leftMiddleBackImageVar"].ToString();
				leftVert = row["leftVert"].ToString();
				leftMiddleFrontLink = row["leftMiddleFrontLink"].ToString();

				leftBottomFrontImageVar = row["leftBottomFrontImageVar"].ToString();

				centerTopFrontImageVar = row["centerTopFrontImageVar"].ToString();
				centerTopBackImageVar = row["centerTopBackImageVar"].ToString();
				centerTopFrontLink = row["centerTopFrontLink"].ToString();
	
				centerMiddleBackImageVar = row["centerMiddleBackImageVar"].ToString();
				itemImageVar = row["itemImageVar"].ToString();
	
				centerBottomBackImageVar = row["centerBottomBackImageVar"].ToString();

				rightTopFrontImageVar = row["rightTopFrontImageVar"].ToString();

				rightMiddleFrontImageVar = row["rightMiddleFrontImageVar"].ToString();
				rightMiddleBackImageVar = row["rightMiddleBackImageVar"].ToString();
				rightVert = row["rightVert"].ToString();
				rightMiddleFrontLink = row["rightMiddleFrontLink"].ToString();

				rightBottomFrontImageVar = row["rightBottomFrontImageVar"].ToString();

				fontPosition = row["fontPosition"].ToString();
				color = row["color"].ToString();
				
				font = row["font"].ToString();
				
				topColor = row["topColor"].ToString();
				middleColor = row["middleColor"].ToString();
				bottomColor = row["bottomColor"].ToString();
	
	
				brdrColor = row["brdrColor"].ToString();

				centerBottomFrontImageVar = row["centerBottomFrontImageVar"].ToString();

				middleTableBorderColor = row["middleTableBorderColor"].ToString();
				
				topMoreInfoImageVar = row["topMoreInfoImageVar"].ToString();
				bottomMoreInfoImageVar = row["bottomMoreInfoImageVar"].ToString();
				
				// Each numeric column is parsed from its string form. An empty or DBNull value
				// gives "", which makes Convert.ToInt32 throw and selects the default: 0 for
				// borders, 2 for space and size, and 10 for image sizes and header height.
				try
				{
					border =Convert.ToInt32(row["border"].ToString());
				}
				catch
				{
					border = 0;
				}

				try
				{
					middleTableBorderShow =Convert.ToInt32(row["middleTableBorderShow"].ToString());
				}
				catch
				{
					middleTableBorderShow = 0;
				}

				try
				{
					space =Convert.ToInt32(row["space"].ToString());
				}
				catch
				{
					space = 2;
				}
				try
				{
					size = Convert.ToInt32(row["size"].ToString());
				}
				catch
				{
					size = 2;
				}
				
				try
				{
					leftMiddleFrontWidth = Convert.ToInt32(row["leftMiddleFrontWidth"].ToString());
				}
				catch
				{
					leftMiddleFrontWidth = 10;
				}
				try
				{
					leftMiddleFrontHeight = Convert.ToInt32(row["leftMiddleFrontHeight"].ToString());
				}
				catch
				{
					leftMiddleFrontHeight = 10;
				}
				try
				{
					centerTopFrontWidth = Convert.ToInt32(row["centerTopFrontWidth"].ToString());
				}
				catch
				{
					centerTopFrontWidth = 10;
				}
				try
				{
					centerTopFrontHeight = Convert.ToInt32(row["centerTopFrontHeight"].ToString());
				}
				catch
				{
					centerTopFrontHeight = 10;
				}
				try
				{
					rightMiddleFrontWidth = Convert.ToInt32(row["rightMiddleFrontWidth"].ToString());
				}
				catch
				{
					rightMiddleFrontWidth = 10;
				}
				try
				{
					rightMiddleFrontHeight = Convert.ToInt32(row["rightMiddleFrontHeight"].ToString());
				}
				catch
				{
					rightMiddleFrontHeight = 10;
				}
				try
				{
					centerTopBackHeight = Convert.ToInt32(row["centerTopBackHeight"].ToString());
				}
				catch
				{
					centerTopBackHeight = 10;
				}
				
				try 
				{
					//发布日期
					releaseDateVar=Convert.ToInt32(row["releaseDateVar"].ToString());
				}
				catch
				{
					releaseDateVar = 0;
				}
				try
				{
					//发布部门
					releaseDepartmentVar=Convert.ToInt32(row["releaseDepartmentVar"].ToString());
				}
				catch
				{
					releaseDepartmentVar = 0;
				}
				try
				{
					//点击
					click =Convert.ToInt32(row["click"].ToString());
				}
				catch
				{
					click = 0;
				}
				// Indexing a DataRow by a column the table lacks throws, so these three fall back
				// to "" when the column is absent.
				try
				{
					newImageVar = row["newImageVar"].ToString();
				}
				catch
				{
					newImageVar="";
				}
				try
				{
					topImageVar = row["topImageVar"].ToString();
				}
				catch
				{
					topImageVar="";
				}
			
				try
				{
					hotImageVar=row["hotImageVar"].ToString();
				}
				catch
				{
					hotImageVar="";
				}
			}
		}
		
		/// <summary>
		/// Renders three fixed boxes into moudle at width wi: login, special and search, each with
		/// its own title. Only the first box gets the more-info images, because loadMoudle clears
		/// them after each box.
		/// </summary>
		protected void loadMoreLeftMoudle(Control moudle,int wi)
		{
			this.width = wi;
			this.bgPic = this.centerMiddleBackImageVar;
			parent = moudle;
			
			name ="用户登陆";
			item ="login";
			outTable();
			
			name ="本站专题";
			item ="special";
			outTable();
			name ="本站搜索";
			item ="search";
			outTable();
		}
		
		/// <summary>
		/// Renders two fixed boxes into moudle at width wi: newsTop and fileDownTop, each with its
		/// own title. They use whatever design fields are currently loaded.
		/// </summary>
		protected void loadMoreRightMoudle(Control moudle,int wi)
		{
			this.width = wi;
			this.bgPic = this.centerMiddleBackImageVar;
			parent = moudle;
			
			name ="热点文章排行";
			item ="newsTop";
			outTable();
			
			name ="软件下载排行";
			item ="fileDownTop";
			outTable();
		}
		
		/// <summary>
		/// Label-based variant of loadMoudle. The module must contain Labels with ids currentPage,
		/// bgPic, width, bigClassId, recorderNum, flagPic, pageSize and department. pageSize is
		/// always sent as "1", whatever the field holds.
		/// </summary>
		protected void loadMoudle(int i)
		{
			i=0;
			string url ="./Module/"+item +".ascx";
			System.Web.UI.Control userControl = Page.LoadControl(url);
			((Label)userControl.FindControl("currentPage")).Text = currentPage.ToString();
			// currentPage is written before the control joins parent, and the other labels after
			// it. All are plain Text assignments, so this order does not change their values.
			parent.Controls.Add(userControl);
			
			((Label)userControl.FindControl("bgPic")).Text = bgPic;
			((Label)userControl.FindControl("width")).Text = width.ToString();
			((Label)userControl.FindControl("bigClassId")).Text = bigClassId;
			((Label)userControl.FindControl("recorderNum")).Text = recorderNum;
			((Label)userControl.FindControl("flagPic")).Text = flagPic;
			((Label)userControl.FindControl("pageSize")).Text = "1";
			((Label)userControl.FindControl("department")).Text = department;
		}
		
		/// <summary>
		/// Returns 0 when every check passes, 5 when the first validateCopyright call does not
		/// return -5, and otherwise an error code from the date checks. A client-side redirect
		/// script is written for code 5 and for a failed stand-alone check.
		/// </summary>
		protected int authorizationCommonUser()
		{
    int checkCustomerRs = sbwFunctionControle.validateCopyright(ApplicationConfiguration.SerialNo, ApplicationConfiguration.CompanyName, ApplicationConfiguration.UserName);
    if (checkCustomerRs != -5)
    {
        Response.Write("<script>location='ErrorInfo.aspx?type=5'</script>");
        return 5;
    }

    // A failed stand-alone check only writes a redirect script. Execution continues, so the method
    // can still return 0 and the caller must not rely on the return value alone.
    switch (CheckStandAlone())
    {
        case StatusOfCheckingStandAlone.NotInstallSoftware:
            Response.Write("<script>location='ErrorInfo.aspx?type=3'</script>");
            break;
        case StatusOfCheckingStandAlone.DefferentMachine:
            Response.Write("<script>location='ErrorInfo.aspx?type=2'</script>");
            break;
        case StatusOfCheckingStandAlone.Success:
            break;
    }
    int errNo = 0;
    try
    {
        DateTime dtLogin = sbwFunctionControle.GetSerialTime();
        TimeSpan ts = DateTime.Now - dtLogin;
        int days = ts.Days;
        int checkSystemDate = sbwFunctionControle.validateCopyright();
        // Decision for days under 10: a result of -5 or 1 gives 0, -2 gives 1, and any other value
        // gives 2. For 10 or more days the result is 3 whatever validateCopyright returned; for
        // example days = 12 gives 3.
        if (checkSystemDate != -5 && checkSystemDate != 1
            && days < 10)
        {
            if (checkSystemDate == -2)
            {
                errNo = 1;
            }
            else
            {
                errNo = 2;
            }
        }
        else if (days >= 10)
        {
            errNo = 3;
        }
    }
    catch (Exception)
    {
        errNo = 4;
    }
    return errNo;
		}
	}

	/// <summary>
	/// Preview page that fills the "left" placeholder with the menu preview control.
	/// </summary>
	public class previewMenu:ArtDesign
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
		protected System.Web.UI.WebControls.PlaceHolder left;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			string param =Server.UrlDecode(parms); 
			string menuProp = menuProperty;
			string url ="../Module/menuPreview.ascx";
			System.Web.UI.Control userControl = Page.LoadControl(url);
			parent = left;
			parent.Controls.Add(userControl);
			string id = userControl.ClientID.ToString();

			param =param+"@id="+id+"@flag="+type;
			((TextBox)userControl.FindControl("itemParameters")).Text = param;
			((TextBox)userControl.FindControl("MenuProperty")).Text = menuProp;
		}
		
		/// <summary>
		/// Second query-string value. When there are fewer than two values, indexing throws and the
		/// default menu settings are used: 700 wide, 25 high, direction 0, menuId -1, submenu
		/// below.
		/// </summary>
		private string parms
		{
			get
			{
				try 
				{
					return Request.QueryString[1].ToString();
				}
				catch
				{
					return "width=700@height=25@direction=0@menuId=-1@subMenu=below";
				}	
			}
		}

		/// <summary>
		/// Posted "mProperty" field. When it is absent, calling ToString on null throws and an
		/// empty string is returned.
		/// </summary>
		private string menuProperty
		{
			get
			{
				try 
				{
					Request.Form.ToString();
					return Request.Form["mProperty"].ToString();
				}
				catch
				{
					return string.Empty;
				}	
			}
		}

		/// <summary>
		/// First query-string value as an integer, or 1 when it is missing or doesn't parse.
		/// </summary>
		private int type
		{
			get
			{
				try 
				{
					return Convert.ToInt32(Request.QueryString[0].ToString());
				}
				catch
				{
					return 1;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent runs before base.OnInit, so designer wiring exists before the base
		/// class raises Init.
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
		}
		#endregion
	}
}
