/*
 * Renders one page of approved news items for a column as a DataGrid list. Each row gets icons,
 * dates, departments and click counts, fitted to a pixel width. On first load Page_Load runs the
 * steps in a fixed order. getAparams parses the settings string from itemParameters into fields,
 * GetCssName needs bigClassPkId to look up the style name, and init needs all of these to fetch,
 * bind and then decorate each grid row. init shares the Width field with its row loop, which
 * shrinks it by the width of each extra shown in a row so the title can be cut to the space left.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using COM;
using System.Web.SessionState;
using webBase;

namespace web.Module
{
	/// <summary>
	///		discuss 的摘要说明。
	/// </summary>
	public class discuss : ModuleBase
	{
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		
		public string titlePic;
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string newImageVar;
		protected System.Web.UI.WebControls.Image Image1;
		protected string topImageVar;
		protected string topMoreInfoImageVar;
        protected string hotImageVar;
		protected int userIntercept;
		protected int interceptNums;
		protected string newsCss;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				getAparams();
				GetCssName();
				init();
			}
		}
		
		/// <summary>
		/// 显示应用样式
		/// </summary>
		private void GetCssName()
		{
			DataAccess.GetData gt = new DataAccess.GetData();
			DataSet ds = gt.BigClassByPkId(bigClassPkId);
			// Column 7 of the first row of the class record holds the style name, and an empty
			// value falls back to "news". A class id with no matching row makes Rows[0] throw.
			newsCss = ds.Tables[0].Rows[0][7].ToString();
			if (newsCss.Trim()==string.Empty || newsCss.Trim()==null)
			{
				newsCss = "news";
			}
		}

		private void init()
		{	        
			titlePic=flagPic;
			newsGrid.Width=Unit.Pixel(Width);			
			
			Size picSize;			
			// A title icon turns on grid column 0 and takes its width plus a 6-pixel gap from
			// Width. For example, Width 300 and a 16-pixel icon leave 278. This cut happens before
			// tempWidth is saved, so it applies to every row.
			if(titlePic!="")
			{
				picSize=GetPictureSize(titlePic);
				newsGrid.Columns[0].Visible=true;
				this.Width=Width-picSize.Width-6;
			}
			
			DataAccess.GetData gt=new DataAccess.GetData();
			DataSet ds=new DataSet();

			int pagesize;
			// PageSize 0 means the list shows the first num items; otherwise PageSize sets the
			// page length.
			if (PageSize == 0)
			{
				pagesize = num;
			}
			else
			{
				pagesize = PageSize;
			}
			ds=gt.NewsByBigClassIdAndpassed(GradeId,GateId,bigClassPkId,CurrentPage,pagesize,1);
			DataView myDataView=new DataView();
			myDataView.Table=ds.Tables["table"];
			
			newsGrid.DataSource=myDataView;
			newsGrid.DataBind();
								
			int rowNum=0;
			int rowCount=myDataView.Count;
			
			// The "more" link appears only when the page came back exactly full (num rows), the
			// control is not paged, a layout template is set and a "more" image is configured.
			if(rowCount==num)
			{
				if(PageSize==0 && layoutTemplateId!=0 && topMoreInfoImageVar!="")
				{				
					more.Visible=true;				
					more.Text=ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
					more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&"+"bigClassPkId="+bigClassPkId;
				}
			}
			
			//世界变量WIDTH的,表示固定列宽，保证列宽一致
			int tempWidth=Width;
		
			// rowNum walks the table rows alongside the grid items. This holds because the
			// DataView has no sort or filter, so grid item n is table row n.
			foreach(DataGridItem dgi in newsGrid.Items)
			{
				//for循环钎，重0位显示Width
				Width=tempWidth;
				
				//无图标则控制图片列不显示
				if(titlePic=="")
				{
					((System.Web.UI.WebControls.Image)dgi.FindControl("pic")).Visible=false;
				}
				
				//第9列为1时显示subheading
				//否则则显示intactTitle
				string myTitle;
				// Cell 9 chooses the shown title field: 1 picks subheading, anything else picks
				// intactTitle. listTitle is read separately for the branch below that renders it
				// as HTML.
				if(dgi.Cells[9].Text.Trim()=="1")
				{
					myTitle=ds.Tables["table"].Rows[rowNum]["subheading"].ToString();
				}
				else
				{
					myTitle=ds.Tables["table"].Rows[rowNum]["intactTitle"].ToString();
				}
				string myTitle1=ds.Tables["table"].Rows[rowNum]["listTitle"].ToString();

				//显示发表单位
				if(releaseDepartmentVar==1)
				{
					((Label)dgi.FindControl("depart")).Visible=true;	
					// Each visible extra costs its text's pixel width plus 6 from the title
					// budget, and the budget is restored from tempWidth at the next row.
					this.Width=this.Width-GetPixelOfString(((Label)dgi.FindControl("depart")).Text)-6;
				}
				
				//显示发表时间
				if(releaseDateVar==0)
				{
					((Label)dgi.FindControl("time")).Visible=false;
				}
				else
				{
					((Label)dgi.FindControl("time")).Text=ConvertDate(((Label)dgi.FindControl("time")).Text,releaseDateVar);
					this.Width=this.Width-GetPixelOfString(((Label)dgi.FindControl("time")).Text)-6;
				}
				
				//图标返回值
				int beautifyWidth=0;
				
				//product值为真，则显示专业性标题
				if(dgi.Cells[6].Text.Trim()=="1")
				{
					int flag=-1;

					// A listTitle containing a marquee tag hides the row icon and gets no flag
					// images.
					flag=myTitle1.ToLower().IndexOf("<marquee",0);
					if(flag!=-1)
					{
						((System.Web.UI.WebControls.Image)dgi.FindControl("pic")).Visible=false;
					}
					else
					{
						// Cells 4, 5 and 2 feed the top flag, the release time and the click
						// count. Convert throws if any of them is empty or not a number or date.
						string pic=showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()),Convert.ToDateTime(dgi.Cells[5].Text.Trim()),Convert.ToInt32(dgi.Cells[2].Text.Trim()),ref beautifyWidth);
						((Label)dgi.FindControl("lbFlag")).Text=pic;
					}

					if(click==1)
					{
						this.Width=this.Width-GetPixelOfString(dgi.Cells[2].Text)-6;
						// The click count from cell 2 is appended in red after the HTML title.
						myTitle1=myTitle1+" <font color='#cc0000'>"+dgi.Cells[2].Text+"</font>";
					}

					//Replace the information
					myTitle1 = System.Text.RegularExpressions.Regex.Replace(myTitle1,"http://currenturl/",PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
					myTitle1 = System.Text.RegularExpressions.Regex.Replace(myTitle1,"http://currenturl",PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
					myTitle1 = System.Text.RegularExpressions.Regex.Replace(myTitle1,"currenturl",PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
					((HyperLink)dgi.FindControl("intactTitle")).NavigateUrl="";
					((HyperLink)dgi.FindControl("intactTitle")).Text=myTitle1;		
					if (Width<30) 
					{
						Width=30;
					}

				}
				else
				{
					//click标示，显示阅读次数
					if(click==1)
					{
						this.Width=this.Width-GetPixelOfString(dgi.Cells[2].Text)-6;
					}
					
					// Unlike the branch above, here the width taken by the flag icons is
					// subtracted before the title is cut.
					string picString=showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()),Convert.ToDateTime(dgi.Cells[5].Text.Trim()),Convert.ToInt32(dgi.Cells[2].Text.Trim()),ref beautifyWidth);						
				
					Width=Width-beautifyWidth;
					
					//对打字符限制
					if(Width<30)
					{
						// Width is kept at 30 or more, so the cut below always leaves some room
						// for the title.
						Width=30;
					}
					
					//用户拦截和显示
					if(userIntercept==1)
					{
                        // With userIntercept 1 the title is cut by character count, whatever the
                        // pixel width. For example, interceptNums 10 and a 14-character title give
                        // its first 10 characters plus "...".
                        if (myTitle.Length > interceptNums)
						{
							myTitle=myTitle.Substring(0,interceptNums)+"...";
						}
					}
					else
					{
						// Otherwise GetSubString cuts the title to the remaining pixel budget less
						// 6.
						myTitle=GetSubString(myTitle,Width-6);
					}

					// The click count is added after cutting, so it is never truncated. The
					// tooltip below takes the link's bound text before the shortened title
					// overwrites it.
					if(click==1)
					{
						myTitle=myTitle+" <font color='#cc0000'>"+dgi.Cells[2].Text+"</font>";
					}
					((HyperLink)dgi.FindControl("intactTitle")).ToolTip=((HyperLink)dgi.FindControl("intactTitle")).Text;
					((Label)dgi.FindControl("lbFlag")).Text=picString;
					((HyperLink)dgi.FindControl("intactTitle")).Text=myTitle;
					// Config.newsOpenMode 1 opens the title link in a new window; any other value
					// opens it in the same one.
					if (webBase.Config.newsOpenMode == 1)
					{
						((HyperLink)dgi.FindControl("intactTitle")).Target = "_blank";
					}
					else
					{
						((HyperLink)dgi.FindControl("intactTitle")).Target = "_self";
					}
				}
				rowNum=rowNum+1;
			}			
		}

		/// <summary>
		/// 显示图片的Falg
		/// </summary>
		private string showFlag(int isTop,DateTime date,int click,ref int beautifyWidth)
		{
			// Builds the flag image HTML and reports its total width through beautifyWidth. There
			// are three possible icons, each shown only if its image name is set: new when the
			// item is more than 0 and at most Config.showNewHours hours old, top when isTop is 1,
			// and hot when clicks reach Config.showHotClick. Each icon adds its width plus 6, so a
			// 20-pixel new and a 24-pixel hot icon give 26 + 30 = 56. Items dated in the future
			// get no new icon.
			string retString=string.Empty;
			TimeSpan ts=DateTime.Now-date;

			if ((ts.TotalHours >0) && (ts.TotalHours <=Convert.ToDouble(Config.showNewHours)) && newImageVar!="")
			{
				retString="<img src="+PathPrefix+"images/subject/newImage/"+newImageVar+" border=0>";
				beautifyWidth=GetPictureSize(PathPrefix+"images/subject/newImage/"+newImageVar).Width+6;
			}
			if (isTop==1 && topImageVar!="")
			{
				beautifyWidth=beautifyWidth+GetPictureSize(PathPrefix+"images/subject/topImage/"+topImageVar).Width+6;
				retString=retString+"<img src="+PathPrefix+"images/subject/topImage/"+topImageVar+" border=0>";
			}
			
			if (click >= Config.showHotClick && hotImageVar!="")
			{
				beautifyWidth=beautifyWidth+GetPictureSize(PathPrefix+"images/subject/hotImage/"+hotImageVar).Width+6;
                retString = retString + "<img src=" + PathPrefix + "images/subject/hotImage/" + hotImageVar + " border=0>";
			}
			return retString;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		private void InitializeComponent()
		{    
		}
		#endregion
		
		/// <summary>
		/// Splits itemParameters into '@'-separated name=value pairs and assigns the values by
		/// position, ignoring the names. At least 18 entries are needed here, and an entry without
		/// '=' makes loc[1] throw. Index 5 is turned into a path under
		/// images/subject/centerMiddleBackImage/.
		/// </summary>
		private void getAparams()
		{
			string itemPara=itemParameters.Text.Trim();
			string[] my=itemPara.Split('@');
			int len=my.Length;
			string[] name=new string[len];
			string[] values=new string[len];
			for(int i=0;i<my.Length;i++)
			{
				string tempString=my[i];
				string[] loc=tempString.Split('=');
				name[i]=loc[0];
				values[i]=loc[1];
			}
			Width=Convert.ToInt32(values[0]);
			bigClassPkId=Convert.ToInt32(values[1]);
			num=Convert.ToInt32(values[2]);
			layoutTemplateId=Convert.ToInt32(values[3]);
			flagPic=values[4];
			values[5] = PathPrefix + "images/subject/centerMiddleBackImage/" + values[5];
			BgPic=values[5];
			CurrentPage=Convert.ToInt32(values[6]);
			PageSize=Convert.ToInt32(values[7]);
			releaseDateVar=Convert.ToInt32(values[8]);
			releaseDepartmentVar=Convert.ToInt32(values[9]);
			click=Convert.ToInt32(values[10]);
			newImageVar=values[11];
			topImageVar=values[12];
			topMoreInfoImageVar=values[14];
			hotImageVar=values[15];
			userIntercept=Convert.ToInt32(values[16]);
			interceptNums=Convert.ToInt32(values[17]);
		}
	}
}
