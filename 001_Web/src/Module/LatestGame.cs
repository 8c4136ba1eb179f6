/*
 * Renders the rows from LatestGameByPassed as a DataList module, configured by a positional
 * '@'-separated parameter string in itemParameters. On first load, getAparams fills the fields,
 * GetCssName picks the style from the category row, and init merges two result tables, rewrites
 * image markup, binds the list, then trims and flags each title. Width, the flag images and the
 * display switches all come from getAparams, so it must run first.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using webBase;

namespace web.Module
{
	/// <summary>
	/// 学生端 学校主页页面  模块   图片简约
	/// </summary>
	public class LatestGame : ModuleBase
	{
		protected System.Web.UI.WebControls.DataList newsGrid;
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

		protected string latestGameCss;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Everything runs only on the first request; on postback nothing here fills the fields
			// or rebuilds the list.
			if (!IsPostBack)
			{
				getAparams();
				GetCssName();
				init();
			}
		}

		private void GetCssName()
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=gd.BigClassByPkId(bigClassPkId);

			// Assumes the category lookup returns at least one row; column 7 of that row holds the
			// style name, and a blank value falls back to "news".
			latestGameCss=ds.Tables[0].Rows[0][7].ToString();
			if (latestGameCss.Trim()==string.Empty || latestGameCss.Trim()==null)
			{
				latestGameCss="news";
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
				// The icon's width plus a 6-pixel gap is taken off, e.g. Width 300 with a 16-pixel
				// icon leaves 278 for the content.
				Width=Width-imageSize.Width-6;
			}

			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();

			int id;
			// A PageSize of 0 falls back to num, so one of the two parameters decides how many
			// rows are requested.
			if (PageSize==0)
			{
				id=num;
			}
			else
			{
				id=PageSize;
			}

			ds=gd.LatestGameByPassed(GradeId,GateId,CurrentPage,id,1);

			DataTable tablenet=new DataTable();
			DataTable tablenet2=new DataTable();
			tablenet=ds.Tables[0];
			// Rows of the first result table are appended to the second by position through
			// ItemArray, so both need the same column order, and the second table's rows come
			// first.
			tablenet2=ds.Tables[1];
			
			int ii;
			for(ii=0;ii<tablenet.Rows.Count;ii++)
			{
				tablenet2.Rows.Add(tablenet.Rows[ii].ItemArray);
			}

			DataView dv=new DataView();
			dv.Table=tablenet2;
			
			int j=0;
			int width=0;

			foreach(DataRowView drv in dv)
			{
				// Only image news rows are rewritten: about takes the full title, and a non-empty
				// imageName becomes a link to newsInfo.aspx wrapping the image markup.
				if (drv["isImageNews"].ToString()=="1")
				{
					drv["about"]=drv["intactTitle"].ToString();
					if (drv["imageName"].ToString()!="")
					{
						// The image width is half the narrowed Width less 10, e.g. 278 gives 129;
						// pkId and the title are encoded before entering the link.
						drv["imageName"]="<a target=_blank href="+PathPrefix+"newsInfo.aspx?pkId="+HttpUtility.UrlEncode(drv["pkId"].ToString())+" title=\""+HttpUtility.HtmlAttributeEncode(drv["intactTitle"].ToString())+"\" >"+
							ConvertString.htmlString(PathPrefix,drv["imageName"].ToString(),Convert.ToInt32(drv["height"].ToString()),Width/2-10,Config.uploadUploadFiles)+
							"</a>";
					}
					j++;
					width=width + Convert.ToInt32(drv["width"].ToString());
				}
			}

			newsGrid.DataSource=dv;
			newsGrid.DataBind();

			int i=0;
			int count=dv.Count;

			foreach (DataListItem dgi in newsGrid.Items)
			{
				string subHeading;
				string listTitle;
				int titleWidth=Width;

				if (titlePic=="")	// 没有新闻图标，
				{
					( (System.Web.UI.WebControls.Image) dgi.FindControl("pic")).Visible=false;
				}

				//**********************************************
				// 加载主题加载模式
				//**********************************************
				if (((Label) dgi.FindControl("useSubHeadingLabel")).Text.Trim()=="1")
				{	// listTitle标题摘要；subheading副标题
					// Index i pairs the nth list item with the nth row of tablenet2, which holds
					// because the view over it is neither sorted nor filtered.
					subHeading=tablenet2.Rows[i]["subheading"].ToString();
				}
				else
				{
					subHeading=tablenet2.Rows[i]["intactTitle"].ToString();
				}
				listTitle=tablenet2.Rows[i]["listTitle"].ToString();

				//********************************************************
				// 调整标题长度
				//********************************************************
				if (releaseDepartmentVar==1)
				{
					((Label) dgi.FindControl("depart")).Visible=true;
					// titleWidth starts from Width for each item, so these reductions apply to
					// this row only.
					titleWidth=titleWidth-GetPixelOfString(((Label)dgi.FindControl("depart")).Text)-6;
				}

				// A releaseDateVar of 0 hides the date; any other value is passed to ConvertDate
				// as the format choice, and the width of the formatted text plus 6 is taken off.
				if (releaseDateVar==0)
				{
					((Label) dgi.FindControl("time")).Visible=false;
				}
				else
				{
					((Label) dgi.FindControl("time")).Text=ConvertDate(((Label) dgi.FindControl("time")).Text,releaseDateVar);

					titleWidth=titleWidth-GetPixelOfString(((Label)dgi.FindControl("time")).Text)-6;
				}

				if (userIntercept==1)
				{
					if (subHeading.Length>interceptNums)
					{
						// For example, with interceptNums 10 a 15-character title keeps its first
						// 10 characters followed by "...".
						subHeading=subHeading.Substring(0,interceptNums) + "...";
					}
				}
				else
				{
					// Width-based cut: a titleWidth of 278 with a date label that GetPixelOfString
					// reports as 60 becomes 212, and 212/2-20 gives 86 for GetSubString.
					subHeading=GetSubString(subHeading,titleWidth/2-20);
				}

				((HyperLink) dgi.FindControl("intactTitle")).ToolTip = ((HyperLink) dgi.FindControl("intactTitle")).Text;

				int beautifyWidth=0;
				// The tooltip set above keeps the bound text, since Text is replaced only after
				// the flags are appended; the isTop, update time and click labels must parse or
				// this throws.
				string flagPicString=showFlag(Convert.ToInt32(((Label) dgi.FindControl("isTopLabel")).Text.Trim()),Convert.ToDateTime(((Label) dgi.FindControl("updateTimeLabel")).Text.Trim()),Convert.ToInt32(((Label) dgi.FindControl("clickLabel")).Text.Trim()), ref beautifyWidth);	
				subHeading=subHeading+flagPicString;
					

				((HyperLink) dgi.FindControl("intactTitle")).Text=subHeading;
				// A newsOpenMode of 1 opens the article in a new window; any other value opens it
				// in the same frame.
				if (Config.newsOpenMode == 1)
				{
					((HyperLink) dgi.FindControl("intactTitle")).Target = "_blank";
				}
				else
				{
					((HyperLink) dgi.FindControl("intactTitle")).Target = "_self";
				}

				i++;
			}
		}
		


		/// <summary>
		/// Builds the image tags for the new, top and hot flags in that order, and reports their
		/// total width through beautifyWidth as each image's width plus a 6-pixel gap.
		/// </summary>
		private string showFlag(int isTop,DateTime date,int click,ref int beautifyWidth)
		{
			string flagPicString=string.Empty;

			TimeSpan timeSpan=DateTime.Now - date;
			// New means an age above 0 hours and at most showNewHours, e.g. with 24 an item 5
			// hours old qualifies while one dated in the future does not.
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
			
			// The hot flag appears once the click count reaches showHotClick; an empty image name
			// suppresses any of the three flags.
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
		
		private string showFlag(int isTop,DateTime date,int click)
		{
			string flagPicString=string.Empty;

			TimeSpan timeSpan=DateTime.Now - date;
			if ( timeSpan.TotalHours > 0 && timeSpan.TotalHours <= Convert.ToDouble(webBase.Config.showNewHours ) )
			{	// new信息
				if(newImageVar!="")
				{
					flagPicString="<img src="+PathPrefix+"images/subject/newImage/"+newImageVar+" border=0>";
				}
			}

			if (isTop==1)
			{
				if (topImageVar!="")
				{
					flagPicString=flagPicString+"<img src="+PathPrefix+"images/subject/topImage/"+topImageVar+" border=0>";
				}
			}
			
			if (click>=Config.showHotClick)
			{
				if (hotImageVar!="")
				{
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
		/// Parses itemParameters as "key=value" segments joined by "@" and assigns values by
		/// position; keys are ignored, so order alone decides meaning.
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
				// Each segment must contain "=" or indexing ss[1] throws, and at least 18 segments
				// are needed; a value containing "=" keeps only the text before it.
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

		/// <summary>
		/// Text news hides the image label and aligns left, while image news gets a line break
		/// after its image, is centred and hides the pic icon.
		/// </summary>
		protected void newsGrid_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			if (((Label) e.Item.FindControl("isImageNewsLabel")).Text=="0")
			{
				((Label) e.Item.FindControl("image")).Visible=false;
				((TableCell) e.Item.FindControl("myCell")).HorizontalAlign=System.Web.UI.WebControls.HorizontalAlign.Left;
			}
			else
			{
				((Label) e.Item.FindControl("image")).Text=((Label) e.Item.FindControl("image")).Text+"<br>";
				((TableCell) e.Item.FindControl("myCell")).HorizontalAlign=System.Web.UI.WebControls.HorizontalAlign.Center;
				((System.Web.UI.WebControls.Image) e.Item.FindControl("pic")).Visible=false;
			}
		}

	}
}
