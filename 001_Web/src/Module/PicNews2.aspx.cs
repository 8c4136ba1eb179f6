/*
 * Renders one page of image news for a single big class as a DataList, with each title and
 * description cut to fit the module width. Page_Load works only on the first request and calls
 * three steps in a fixed order. getAparams fills the public and protected fields from the
 * '@'-separated text in itemParameters. GetCssName and init both need bigClassPkId from that step,
 * so it must run first. init changes the fetched rows before binding, then goes over the bound
 * items to measure, shorten and label them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.Module
{
	/// <summary>
	/// #13.PicNews2 的摘要说明。图片新闻模块2
	/// </summary>
	public class PicNews2 : ModuleBase
	{
		/// <summary>
		/// Copied from flagPic in init; when empty, each item's "pic" image is hidden, and
		/// otherwise 30 px of title width is kept for it.
		/// </summary>
		public string titlePic;
		public int Width;
		public int bigClassPkId;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		/// <summary>
		/// Zero means "no explicit page size", and init then uses num instead.
		/// </summary>
		public int PageSize;
		public int layoutTemplateId;
		protected string topMoreInfoImageVar;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		
		protected string PicNews2Css;
	
		protected System.Web.UI.WebControls.DataList newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;

		/// <summary>
		/// On postbacks none of the three steps runs, so the fields parsed from itemParameters keep
		/// their defaults.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				getAparams();
				this.GetCssName();
				this.init();
			}
		}

		/// <summary>
		/// 取得cssName
		/// </summary>
		private void GetCssName()
		{
			GetData dataObject=new GetData();
			DataSet ds = dataObject.BigClassByPkId(bigClassPkId);

			// Column 7 of the first big-class row is taken as the CSS class name, and a blank
			// value falls back to "news".
			this.PicNews2Css=ds.Tables[0].Rows[0][7].ToString();
			if(this.PicNews2Css.Trim() == string.Empty || this.PicNews2Css.Trim() == null)
			{
				this.PicNews2Css = "news";
			}
		}


		private void init()
		{
			titlePic=flagPic;
			
			int num1;
			GetData getDataObject=new GetData();
			DataSet ds=new DataSet();
			int PageSizeValue;
			if(PageSize==0)
			{
				PageSizeValue=num;
			}
			else PageSizeValue=PageSize;
			ds=getDataObject.NewsByBigClassIdAndisImageNewsAndPassed(GradeId,-1,bigClassPkId,CurrentPage,PageSizeValue,1);
			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];
			int newsCount=0,countWidth=0;
			foreach(DataRowView dr in dv)
			{
				// When useSubHeading is "1", the subheading overwrites intactTitle, so the link
				// tooltip, "about" and the trimmed title all show it.
				if(dr["useSubHeading"].ToString()=="1")//2006.2.8
					dr["intactTitle"]=dr["subheading"].ToString();
				String pic="";
				// An outer-link image gets a raw IMG tag whose onload shrinks it to screen width
				// minus 333 when it is wider. Any other image is built by ConvertString.htmlString
				// from PathPrefix and the upload folder.
				if(IsOuterLink(dr["imageName"].ToString()))

				{
					pic="<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='"+dr["imageName"].ToString()+"' height="+Convert.ToInt32(dr["height"].ToString())+" width="+Convert.ToInt32(dr["width"].ToString())+" border=0>";
				}
				else
				{
					pic=ConvertString.htmlString(this.PathPrefix,dr["imageName"].ToString(),
						Convert.ToInt32(dr["height"].ToString()),Convert.ToInt32(dr["width"].ToString()),Config.uploadUploadFiles);

				}
			
					dr["about"] = dr["intactTitle"].ToString();

				// Only rows with a non-empty imageName are wrapped in a link to newsInfo.aspx,
				// with the HTML-encoded title as tooltip.
				if(dr["imageName"].ToString()!="")
					dr["imageName"]="<a target=_blank href="+PathPrefix+"newsInfo.aspx?pkId="+dr["pkId"].ToString()+" title=\"" +HttpUtility.HtmlEncode(dr["intactTitle"].ToString())+ "\" >"+pic+"</a>" ;


                newsCount ++;
                countWidth = countWidth +  Convert.ToInt32(dr["width"].ToString()) + 170;

			}

			// count moves in step with the DataList items, so the tooltip for item n reads row n
			// of the fetched table.
			int count=0,y_size=0;
			newsGrid.DataSource=dv;
			newsGrid.RepeatDirection=RepeatDirection.Vertical ;
			DataBind();
			num1=dv.Count;

			// The "more" link shows only when a full page came back with no explicit page size, a
			// layout template and a more-image name. For example, num=5 with 5 rows shows it, but
			// 4 rows does not.
			if(num1==num && PageSize==0 && layoutTemplateId!=0 && topMoreInfoImageVar!="")
			{
				more.Visible=true;
				more.Text=ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
				more.NavigateUrl="../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
			}


			foreach(DataListItem foo1 in newsGrid.Items)
			{
				int x_size=0,y_line=0;
				String title="", title1="",des="";
				int param1=0,param2=0;
				title=((HyperLink)foo1.FindControl("intactTitle")).Text.Trim();
				x_size=Convert.ToInt32(((Label)foo1.FindControl("WidthLabel")).Text.Trim());
				y_size=Convert.ToInt32(((Label)foo1.FindControl("HeightLabel")).Text.Trim());
				des=((HyperLink)foo1.FindControl("descript")).Text.Trim();
				
				int newsClick = Convert.ToInt32(((Label)foo1.FindControl("ClickLabel")).Text.Trim());

				// param1 is the room beside the picture for the description. param2 starts at the
				// same value and loses the space kept for the flag (30), department (40), date
				// (60) and click count (30), with a floor of 30. Example: Width=400 and a 150 px
				// picture give param1=250, and with flag, date and clicks param2 = 250-30-60-30 =
				// 130.
				param1=Width-x_size;
				param2=Width-x_size;
				
				if(titlePic=="")
					((System.Web.UI.WebControls.Image)foo1.FindControl("pic")).Visible=false;
				else
					param2=param2-30;
				if(releaseDepartmentVar==1)
				{
					((Label)foo1.FindControl("depart")).Visible=true;
					param2=param2-40;
				}
				if(releaseDateVar==0)
					((Label)foo1.FindControl("time")).Visible=false;
				else
				{
					((Label)foo1.FindControl("time")).Text=ConvertDate(((Label)foo1.FindControl("time")).Text,releaseDateVar);
					param2=param2-60;
				}

				if(click==1)
					param2=param2-30;
				if(param2<30)
					param2=30;
				// This assumes about 12 px per character and 24 px per line, all in integer
				// division. With param1=250, a 100-char text gives (1200/250-1)*24 = 72, which
				// fits a 100 px picture. A 300-char text gives 13*24 = 312, so it is cut to
				// (80*250)/13/25 = 61 chars. A y_size of 20 or less keeps 0 chars before "...".
				if(param1!=0 && ((des.Length*12/param1)-1)*24>y_size)
				{
					des=des.Substring(0,(y_size<=20?0:y_size-20)*param1/13/25)+"...";
				}
				
				// The title is cut when its length times 13 is more than param2, keeping param2/15
				// chars. With param2=130, a 20-char title keeps 8 chars plus "...".
				if(title.Length*13>param2)
				{
					title1=title.Substring(0,param2/15)+"...";
				}
				else
					title1=title;
				// The click count is added after trimming, so it is never cut off.
				if(click==1)
					title1=title1+" <font color='#cc0000'>"+newsClick+"</font>";
				((HyperLink)foo1.FindControl("intactTitle")).Text=title1;
				des="&nbsp;&nbsp;&nbsp;&nbsp;"+des;
				// A picture wider than Width makes param1 negative, so it is clamped to 0 before
				// being used as a control width.
				if(param1<0) 
					param1=0;
				((HyperLink)foo1.FindControl("descript")).Text=des;
				((HyperLink)foo1.FindControl("descript")).Width=param1;
				// With Config.IsShowinfo, the tooltip shows update time, author and clicks from
				// the matching row; otherwise it shows the full, untrimmed title.
				if(Config.IsShowinfo)
				{
					((HyperLink)foo1.FindControl("intactTitle")).ToolTip="发表时间："+ds.Tables["table"].Rows[count]["updateTime"].ToString()+"  作者："+ds.Tables["table"].Rows[count]["Author"].ToString()+"  访问次数："+ds.Tables["table"].Rows[count]["click"].ToString();
				}
				else
				{
					((HyperLink)foo1.FindControl("intactTitle")).ToolTip=title;
				}

				count ++;
			}

		}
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
		/// <summary>
		/// Each '@' piece is split on '=' and only the value part is used, by position: 0 Width, 1
		/// big class, 2 num, and on through 10 click, plus 14 the more-image. A piece without '=',
		/// or fewer than 15 pieces, throws out of Page_Load.
		/// </summary>
		private void getAparams()
		{
			string srcString;
			srcString=itemParameters.Text.Trim();
			string[] substr=srcString.Split('@');

			int i;
			int p=substr.Length;
			string[] substr1=new string[p] ;
			string[] substr2=new string[p] ;
			for(i=0;i<substr.Length;i++)
			{
				string subcharstr=substr[i];
				string[] leftstr=subcharstr.Split(new char[]{'='});
				substr1[i]=leftstr[0];
				substr2[i]=leftstr[1];
			}
			Width=Convert.ToInt32(substr2[0]);
			bigClassPkId=Convert.ToInt32(substr2[1]);
			num = Convert.ToInt32(substr2[2]);
			layoutTemplateId = Convert.ToInt32(substr2[3]);
			flagPic = substr2[4];
			BgPic = substr2[5];
			CurrentPage = Convert.ToInt32(substr2[6]);
			PageSize=Convert.ToInt32(substr2[7]);
			releaseDateVar = Convert.ToInt32(substr2[8]);
			releaseDepartmentVar = Convert.ToInt32(substr2[9]);
			click = Convert.ToInt32(substr2[10]);
			this.topMoreInfoImageVar = substr2[14];
		}

	}
}
