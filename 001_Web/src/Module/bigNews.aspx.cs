/*
 * Builds a left-scrolling marquee of linked news headlines for one big class. On the first request
 * Page_Load parses the '@'-separated parameters, resolves the CSS class and then calls init. For
 * each fetched row, init joins an optional flag image, the title or subheading, the department,
 * the date, the click count and the icons from showFlag. SetUrl wraps each headline in a link
 * carrying that CSS class, and all links go into ContentLabel inside one marquee.
 */
using System;
using System.Data;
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
	/// #8.bigNews 的摘要说明。大标题新闻模块
	/// </summary>
	public class bigNews : ModuleBase
	{
		public string titlePic;
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;
		protected int  releaseDateVar;
		protected int  releaseDepartmentVar;
		protected int  click;
		protected string newImageVar;
		protected string topImageVar;
		protected string hotImageVar;
		protected string topMoreInfoImageVar;
	
		protected System.Web.UI.WebControls.DataList newsGrid;
		protected string bigNewsCss;
		protected System.Web.UI.WebControls.Label ContentLabel;
		protected System.Web.UI.WebControls.TextBox itemParameters;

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
			GetData dataObject = new GetData();
			DataSet ds = new DataSet();
			ds = dataObject.BigClassByPkId(this.bigClassPkId);
			// With no big-class row the class falls back to "news"; a row whose column 7 is blank
			// leaves the class blank.
			if(ds.Tables[0].Rows.Count != 0)
			{
				this.bigNewsCss = ds.Tables[0].Rows[0][7].ToString();
			}
			else
				this.bigNewsCss = "news";
			

		}
		private void init()
		{
			titlePic=flagPic;
			
			GetData getDataObject=new GetData();
			DataSet ds=new DataSet();
			string openStyle="_blank";
			// Config.newsOpenMode 0 opens headline links in the same window, and any other value
			// opens a new one.
			if(Config.newsOpenMode==0)
			{
				openStyle="_self";
			}
			//获取需要的数据
			ds=getDataObject.NewsByBigClassIdAndpassed(GradeId,-1,bigClassPkId,CurrentPage,num,1);
			string str1="";
			foreach(DataRow dr in ds.Tables[0].Rows)
			{
				string str="";
				if(titlePic!="")
					str="<img src=\"" + titlePic +  "\" border=\"0\">"+str;

				try
				{
					// The cast throws when the column is missing or its value is not a boxed int,
					// such as DBNull. The catch then uses intactTitle instead.
					if((int)(dr["useSubHeading"])==1)
					{
						string subHeading = dr["subheading"].ToString();
						str += subHeading;
					}
					else
					{						
						str+= dr["intactTitle"].ToString();
					}
				}
				catch //如果没有useSubHeading这个字段（旧模块)则显示标题字段。
				{
					str+= dr["intactTitle"].ToString();
				}
				
				if(releaseDepartmentVar==1)
					str=str+" "+dr["department"].ToString();
				if(releaseDateVar!=0)
				{
					str=str+" "+ConvertDate(dr["updateTime"].ToString(),releaseDateVar);
				}
				if(click==1)
				{
					str=str+" <font color='#cc0000'>"+dr["click"].ToString()+"</font>";
				}

				// isTop is cast straight to int, while updateTime and click are parsed from their
				// text.
				string flag = this.showFlag((int)dr["isTop"],Convert.ToDateTime(dr["updateTime"].ToString()),Convert.ToInt32(dr["click"].ToString()));
				str += flag;

				// Two non-breaking spaces keep neighbouring headlines apart inside the marquee.
				str1 += this.SetUrl(dr["pkId"].ToString(),str,openStyle)+"&nbsp;&nbsp;";
			}
			
			// The marquee is 10 px narrower than the module, so Width=300 gives 290, and it pauses
			// while the mouse is over it.
			ContentLabel.Text="<marquee onMouseOut=this.start() onMouseOver=this.stop() direction=left  scrollamount=2 scrolldelay=60 width="+( Width - 10)+" height=24> "+str1+"</marquee>";
		}

		/// <summary>
		/// 设置url
		/// </summary>
		/// <param name="id"></param>
		/// <param name="title"></param>
		/// <param name="openType"></param>
		/// <returns></returns>
		private string SetUrl(string id,string title,string openType)
		{
			return "<a class=\"" + this.bigNewsCss + "\" href=\"./newsInfo.aspx?pkId="+id+"\" target=\"" + openType +"\">"+title+ "</a> " ;
		}

		/// <summary>
		/// Adds up to three icons in the order new, top, hot, each only when its image name is
		/// non-empty. "New" needs an age above 0 and up to Config.showNewHours, so future-dated
		/// rows get none. With a 24-hour limit, a 30-hour-old item gets none. "Hot" needs click at
		/// or above Config.showHotClick.
		/// </summary>
		private string showFlag(int isTop,DateTime date,int click)
		{
			string str = string.Empty;
			TimeSpan ts = DateTime.Now - date;
			if(ts.TotalHours > 0 && ts.TotalHours <= Convert.ToDouble(Config.showNewHours) && this.newImageVar != "") 
			{
				str = "<img src=" + PathPrefix + "images/subject/newImage/"+ this.newImageVar + " border=0>";
			}
			if(isTop == 1 && this.topImageVar != "")
			{
				str = str + "<img src=" + PathPrefix + "images/subject/topImage/" + this.topImageVar + " border=0>";
			}

			if(click >= Config.showHotClick && this.hotImageVar != "")
			{
				str = str + "<img src=" + PathPrefix + "images/subject/hotImage/"+ this.hotImageVar + " border=0>";
			}

			return str;
		}
	    
        

		/// <summary>
		/// Uses the same position layout as the other modules, but BgPic gets the background-image
		/// folder as a prefix. Positions 11, 12 and 15 hold the new, top and hot icon names, so at
		/// least 16 pieces are needed.
		/// </summary>
		private void getAparams()
		{
			string srcString;
			srcString=this.itemParameters.Text.Trim();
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
			this.Width=Convert.ToInt32(substr2[0]);
			this.bigClassPkId=Convert.ToInt32(substr2[1]);
			this.num = Convert.ToInt32(substr2[2]);
			this.layoutTemplateId = Convert.ToInt32(substr2[3]);			
			this.flagPic = substr2[4];
			this.BgPic = this.PathPrefix + "images/subject/centerMiddleBackImage/" + substr2[5];
			this.CurrentPage=Convert.ToInt32(substr2[6]);
			this.PageSize=Convert.ToInt32(substr2[7]);
			
			this.releaseDateVar=Convert.ToInt32(substr2[8]);
			this.releaseDepartmentVar=Convert.ToInt32(substr2[9]);
			this.click=Convert.ToInt32(substr2[10]);
			this.newImageVar=substr2[11];
			this.topImageVar=substr2[12];
			this.topMoreInfoImageVar = substr2[14];
			this.hotImageVar = substr2[15];
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion

	}
}
