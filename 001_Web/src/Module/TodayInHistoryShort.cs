/*
 * Renders, as a DataGrid module, the rows that TodayInHistoryShortByPassed returns for today's
 * month and day, configured by the same positional '@'-separated parameter string as the other
 * modules. getAparams fills the fields, GetCssName picks the style, and init binds the grid, then
 * builds each title either from listTitle markup or from a trimmed subheading. Grid cells are read
 * by fixed index: 9 chooses subheading over full title, 6 chooses the listTitle path, 4, 5 and 2
 * feed the flags, and 7 supplies the pkId for links.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using webBase;

namespace web.Module
{
	/// <summary>
	/// 学生端 学校主页页面  模块   简约本
	/// </summary>
	public class TodayInHistoryShort : ModuleBase
	{
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		public		string		titlePic;
		public		int			Width;
		public		int			num;
		public		string		flagPic;
		public		string		BgPic;
		public		int			CurrentPage;
		public		int			PageSize;
		public		int			layoutTemplateId;
		public		int			bigClassPkId;

		//**************************************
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

		
		

		//********************************************
		// 装入页面时执行
		//********************************************
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Unlike GetCssName, parsing and rebuilding run on postback too, so newsCss is set
			// only on the first request.
			if (!IsPostBack)
			{
				getAparams();
				GetCssName();
				init();
			}
			else
			{
				getAparams();
				init();
			}
		}

		private void GetCssName()
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=gd.BigClassByPkId(bigClassPkId);

			newsCss=ds.Tables[0].Rows[0][7].ToString();
			if (newsCss.Trim()==string.Empty || newsCss.Trim()==null)
			{
				newsCss="news";
			}
		}
		//********************************************
		// 装入数据后显示
		//********************************************
		private void init()
		{
			titlePic=flagPic;
			newsGrid.Width=Width;
			Size imageSize;
			if(titlePic != "")
			{
				imageSize=GetPictureSize(titlePic);
				// Column 0 is shown only when a title icon is set, and the icon width plus 6
				// pixels comes off Width.
				newsGrid.Columns[0].Visible=true;
				Width=Width-imageSize.Width-6;
			}

			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();

			int id;
			if (PageSize==0)
			{
				id=num;
			}
			else
			{
				id=PageSize;
			}
			// Today's date is passed as month and day, e.g. "0305" on 5 March.
			ds=gd.TodayInHistoryShortByPassed(GradeId,GateId,CurrentPage,id,1,DateTime.Now.ToString("MMdd"));

			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];			
			newsGrid.DataSource=dv;
			newsGrid.DataBind();
			
			int i=0;
			int count=dv.Count;
			int originalWidth=Width;

			foreach (DataGridItem dgi in newsGrid.Items)
			{
				int beautifyWidth;
				string subHeading;
				string listTitle;
				string releaseDateString;

				// Width is narrowed per row below, so it is reset from originalWidth at the top of
				// each iteration.
				Width=originalWidth;

				if (titlePic=="")	// 没有新闻图标，
				{
					( (System.Web.UI.WebControls.Image) dgi.FindControl("pic")).Visible=false;
				}

				//**********************************************
				// 加载主题加载模式 listTitle标题摘要；subheading副标题
				//**********************************************
				if (dgi.Cells[9].Text.Trim()=="1")
				{
					// Index i pairs the nth grid item with the nth row of the table the view
					// wraps, which holds because the view is unsorted.
					subHeading=ds.Tables["table"].Rows[i]["subheading"].ToString();
				}
				else
				{
					subHeading=ds.Tables["table"].Rows[i]["intactTitle"].ToString();
				}
				listTitle=ds.Tables["table"].Rows[i]["listTitle"].ToString();
				

				//********************************************************
				// 加载标题前的部门和日期
				//********************************************************
				if (releaseDepartmentVar==1)
				{
					((Label) dgi.FindControl("depart")).Visible=true;

					Width=Width-GetPixelOfString(((Label)dgi.FindControl("depart")).Text)-6;
				}
				
				if (releaseDateVar==0)
				{
					((Label) dgi.FindControl("time")).Visible=false;
				}
				else
				{
					((Label) dgi.FindControl("time")).Text=ConvertDate(((Label) dgi.FindControl("time")).Text,releaseDateVar);

					Width=Width-GetPixelOfString(((Label)dgi.FindControl("time")).Text)-6;
				}
				

				//********************************************************
				// 加载标题是否含有点击数
				//********************************************************
				beautifyWidth=0;
				// Cell 6 equal to "1" shows listTitle as stored markup; other values show a cut
				// subheading.
				if (dgi.Cells[6].Text.Trim()=="1")  
				{
					int wide;
					#region "是否有滚动像素"
					wide=-1;
					wide=listTitle.ToLower().IndexOf("<marquee",0);
					// A listTitle containing a marquee tag, matched case-insensitively, hides the
					// icon and gets no flag images.
					if (wide!=-1)
					{
						((System.Web.UI.WebControls.Image) dgi.FindControl("pic")).Visible=false;
					}
					else
					{
						releaseDateString=showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()),Convert.ToDateTime(dgi.Cells[5].Text.Trim()),Convert.ToInt32(dgi.Cells[2].Text.Trim()), ref beautifyWidth);	
						listTitle=listTitle+releaseDateString;
					}
					#endregion

	
					// With click set to 1, the click count is appended in red and its width taken
					// off.
					if (click==1)
					{
						Width=Width-GetPixelOfString(dgi.Cells[2].Text)-6;

						listTitle=listTitle + " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
					}
					listTitle = Regex.Replace(listTitle, "http://currenturl/", PathPrefix+"newsinfo.aspx?pkId="+dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    listTitle = Regex.Replace(listTitle, "http://currenturl", PathPrefix+"newsinfo.aspx?pkId="+dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    listTitle = Regex.Replace(listTitle, "currenturl", PathPrefix+"newsinfo.aspx?pkId="+dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);

					((HyperLink) dgi.FindControl("intactTitle")).NavigateUrl = "";
					((HyperLink) dgi.FindControl("intactTitle")).Text=listTitle;

					if (Width<30)
					{
      					Width=30;
					}

				}
				else
				{
					if (click==1)
					{
						Width=Width-GetPixelOfString(dgi.Cells[2].Text)-6;
					}

					// Flags are built before cutting so that their width, returned in
					// beautifyWidth, can be taken off the space left for text.
					releaseDateString=showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()),Convert.ToDateTime(dgi.Cells[5].Text.Trim()),Convert.ToInt32(dgi.Cells[2].Text.Trim()),ref beautifyWidth);
					
					Width-=beautifyWidth;

					// A floor of 30 pixels keeps heavy labels and flags from shrinking the text
					// space to zero or below.
					if (Width<30)
					{
						Width=30;
					}

					if (userIntercept==1)
					{
						if (subHeading.Length>interceptNums)
						{
							subHeading=subHeading.Substring(0,interceptNums) + "...";
						}
					}
					else
					{
						// Example: from 300, a 60-pixel date leaves 234, a 14-pixel click count
						// leaves 214, and 22 pixels of flags leave 192; GetSubString then gets
						// 192-48=144.
						subHeading=GetSubString(subHeading,Width-Width/4);
					}
					if (click==1)
					{
						subHeading=subHeading + " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
					}
					
					((HyperLink) dgi.FindControl("intactTitle")).ToolTip = ((HyperLink) dgi.FindControl("intactTitle")).Text;
					// Flags are appended after the cut so their tags are never truncated; the
					// tooltip set above still holds the bound text.
					subHeading += releaseDateString;
					((HyperLink) dgi.FindControl("intactTitle")).Text=subHeading;
					if (Config.newsOpenMode == 1)
					{
						((HyperLink) dgi.FindControl("intactTitle")).Target = "_blank";
					}
					else
					{
						((HyperLink) dgi.FindControl("intactTitle")).Target = "_self";
					}
				}
				
				
				i++;
			}


		}



		private string showFlag(int isTop,DateTime date,int click,ref int beautifyWidth)
		{
			string flagPicString=string.Empty;

			TimeSpan timeSpan=DateTime.Now - date;
			// New means an age above 0 hours and at most showNewHours; the new flag assigns
			// beautifyWidth, while top and hot add to it, each as image width plus 6.
			if ( timeSpan.TotalHours > 0 && timeSpan.TotalHours <= Convert.ToDouble(webBase.Config.showNewHours ) )
			{	// new信息
				if(newImageVar!="")
				{
					flagPicString="<img src="+PathPrefix+"images/subject/newImage/"+newImageVar+" border=0>";
					beautifyWidth=GetPictureSize(PathPrefix+"images/subject/newImage/"+newImageVar).Width + 6;
				}
			}

			if (isTop==1)
			{
				if (topImageVar!="")
				{
				
				beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix+"images/subject/topImage/"+topImageVar).Width + 6;
					flagPicString=flagPicString+"<img src="+PathPrefix+"images/subject/topImage/"+topImageVar+" border=0>";
				}
			}
			
			// The hot flag needs the click count to reach showHotClick and a non-empty image name.
			if (click>=Config.showHotClick)
			{
				if (hotImageVar!="")
				{
					beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix+"images/subject/hotImage/"+hotImageVar).Width + 6;
					flagPicString=flagPicString+"<img src="+PathPrefix+"images/subject/hotImage/"+hotImageVar+" border=0>";
				}
			}

			return flagPicString;
		}
		
		#region 代码自动生成
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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
		#endregion

		/// <summary>
		/// Same positional format as the other modules: each "@"-separated segment needs a "=",
		/// keys are ignored, and position 13 is not read.
		/// </summary>
		private void getAparams()
		{
			string aparams=itemParameters.Text.Trim();

			string[] arrParam=aparams.Split('@');
			int count=arrParam.Length;
			string[] key=new string[count]; 	
			string[] vals=new string[count];
      	
			for(int i=0;i<arrParam.Length;i++)
			{
				string str=arrParam[i];
				string[] ss=str.Split('=');
				key[i]=ss[0];
				vals[i]=ss[1];			
			}

			this.Width=Convert.ToInt32(vals[0]);
			this.bigClassPkId=Convert.ToInt32(vals[1]);
			this.num=Convert.ToInt32(vals[2]);
			this.layoutTemplateId=Convert.ToInt32(vals[3]);
			this.flagPic=vals[4];
			this.BgPic=PathPrefix+"images/subject/centerMiddleBackImage/"+vals[5];
			this.CurrentPage=Convert.ToInt32(vals[6]);
			this.PageSize=Convert.ToInt32(vals[7]);

			this.releaseDateVar=Convert.ToInt32(vals[8]);
			this.releaseDepartmentVar=Convert.ToInt32(vals[9]);
			this.click=Convert.ToInt32(vals[10]);
			this.newImageVar=vals[11];
			this.topImageVar=vals[12];
			this.topMoreInfoImageVar=vals[14];
			this.hotImageVar=vals[15];

			this.userIntercept=Convert.ToInt32(vals[16]);
			this.interceptNums=Convert.ToInt32(vals[17]);
		}
		

	}
}
