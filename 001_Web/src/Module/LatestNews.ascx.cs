/*
 * Renders a list of recent news items in a DataGrid whose titles are cut to fit a pixel budget. On
 * the first request, Page_Load calls three methods in turn. getAparams unpacks the '@'-separated
 * name=value settings from the itemParameters text box by position. GetCssName looks up the
 * class-name prefix for bigClassPkId. init fetches rows through LatestNewsByPassed, binds them and
 * rewrites each row's link. Inside init, the shared Width field is reset for each row and then
 * reduced by the widths of the department, date, click count, category label and flag images, and
 * the title gets what remains.
 */
namespace web.Module
{
	using System;
	using System.Data;
	using System.Web; 
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using System.Drawing;

	/// <summary>
	///继承类
	/// </summary>
	public class LatestNews:ModuleBase
	{
		#region 申明变量 
		/// <summary>标题图片,如果有图片,Width变为  Width-图片Width-6 </summary>
		public string titlePic ;
		/// <summary>图文模块的宽度 </summary>
		public int Width ;
		/// <summary>返回记录数 </summary>
		public int num ;
		///<summary> 旗帜图片</summary>
		public string flagPic;
		/// <summary>背景图片(好像没有起作用)</summary>
		public string BgPic ;
		/// <summary> 当前页</summary>
		public int CurrentPage ;
		/// <summary>每页的记录数 </summary>
		public int PageSize;
		/// <summary>布局模板id号</summary>
		public int layoutTemplateId;
		/// <summary>模板Id号 相对于顶层栏目 如新闻全集,体育,娱乐等,</summary>
		public int bigClassPkId;
		/// <summary>日期索引 0为不显示 其它为显示格式</summary>
		protected int releaseDateVar;
		/// <summary>部门索引 1显示 0不显示 </summary>
		protected int releaseDepartmentVar;
		/// <summary>点击次数索引 1显示 0不显示 </summary>
		protected int click;
		/// <summary>新发布图片索引</summary>
		protected string newImageVar ;
		/// <summary> 更多图片控件</summary>
		protected System.Web.UI.WebControls.Image Image1;
		/// <summary>头图片索引 </summary>
		protected string topImageVar;
		/// <summary> 是否显示 头题图片</summary>
		protected string topMoreInfoImageVar ;
		/// <summary>热点图片索引</summary>
		protected string hotImageVar ;
		/// <summary>是否使用自定义截取 1为使用</summary>
		protected int userIntercept;
		/// <summary>截取数字</summary>
		protected int interceptNums;
		
		#endregion

		#region  模板设计器控件
		///<summary>
		///DataGrid1 控件。
		///</summary>
		///<remarks>
		/// 自动生成的字段。
		/// 关于修改，请将其从设计器类文件移动到代码隐藏类文件.
		///</remarks>
		protected System.Web.UI.WebControls.DataGrid newsGrid;

		///<summary>
		///More 控件。
		///</summary>
		///<remarks>
		/// 自动生成的字段。
		/// 关于修改，请将其从设计器类文件移动到代码隐藏类文件。
		///</remarks>
		protected System.Web.UI.WebControls.HyperLink more;

		///<summary>
		///itemParameters控件。
		///</summary>
		///<remarks>
		/// 自动生成的字段。
		/// 关于修改，请将其从设计器类文件移动到代码隐藏类文件。
		///</remarks>
		protected System.Web.UI.WebControls.TextBox itemParameters;

		///<summary>
		///样式名称前缀
		///</summary>
		protected string latestNewsCss ;

		#endregion
		#region   定义变量 (外部无需定义)
		/// <summary>菜单Id号</summary>
		private int menuId;
		#endregion


		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Settings are parsed and the grid bound only on the first request. The order matters:
			// GetCssName needs bigClassPkId, and init needs every value that getAparams parsed.
			if(!IsPostBack)
			{
				getAparams();
				GetCssName();
				init();
			}
		}
		#region 显示样式头题前提
		private  void GetCssName()
		{
			DataAccess.GetData gD = new DataAccess.GetData ();
			DataSet BigClassDS = gD.BigClassByPkId(bigClassPkId);
			// Column index 7 of the first row holds the prefix. An empty result set makes Rows[0]
			// throw, and a blank value falls back to "news".
			this.latestNewsCss=BigClassDS.Tables[0].Rows[0][7].ToString() ;
			if(this.latestNewsCss.Trim()== string.Empty || this.latestNewsCss.Trim()==null)
			{
				this.latestNewsCss="news";
			}
			
		}
		#endregion
		#region   初始化
		/// <summary>
		/// 初始化
		/// </summary>
		private  void init()
		{

			titlePic=flagPic;
			newsGrid.Width=Width;
			// The grid keeps the full Width, while the Width field becomes the title budget. A
			// flag picture shows column 0 and deducts its pixel width plus 6, so a 300 px module
			// with a 20 px flag leaves 274. GetPictureSize returns 0 on failure, which leaves only
			// the 6 px deduction.
			if(titlePic!="")
			{
				Size picSize=GetPictureSize(titlePic);
				newsGrid.Columns[0].Visible=true;
				Width=Width-picSize.Width-6;
			}

			DataAccess.GetData getData=new DataAccess.GetData();
			
			DataSet ds=new DataSet();
			int dataBaseResult ;
			// A PageSize of 0 means no paging, so num supplies the row count.
			if(this.PageSize==0)
			{
				dataBaseResult = num ;
			}
			else
			{
				dataBaseResult = this.PageSize ;
			}
			// The fourth argument is the row count chosen above; the rows are then read from the
			// table named "table".
			ds = getData.LatestNewsByPassed (GradeId,GateId,CurrentPage,dataBaseResult,1,menuId) ;
			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];
			//修改控件的数据源
			newsGrid.DataSource=dv;
			//绑定DataGrid控件
			newsGrid.DataBind();

			//修改控件的模板
			int position=0;
			int recordCount =dv.Count ; 
			// CurrentWidth keeps the starting budget because the loop mutates Width. position
			// walks the table rows in step with the grid items, on the assumption that item n was
			// bound from row n.
			int CurrentWidth=Width ;
			//修改控件的数据的模板
			foreach( DataGridItem Item in newsGrid.Items )
			{    
				String title ;
				Width=CurrentWidth;
				//如果没有图片
				if(titlePic=="")
				{
					((System.Web.UI.WebControls.Image)Item.FindControl("pic")).Visible= false;
				}

				// A value of 1 in cell 9 selects the subheading as the title text; any other value
				// uses intactTitle.
				if(Item.Cells[9].Text.Trim()=="1")
				{
					title=ds.Tables["table"].Rows[position]["subheading"].ToString();
				}
				else
				{
					title=ds.Tables["table"].Rows[position]["intactTitle"].ToString();
				}
				String listTitle = ds.Tables["table"].Rows[position]["listTitle"].ToString();
				//部门显示			
				if(releaseDepartmentVar==1)
				{
					((Label)Item.FindControl("depart")).Visible= true;
					// Each shown extra subtracts its estimated text width plus a 6 px gap. The
					// click count in cell 2 is subtracted without the gap.
					Width-=GetPixelOfString(((Label)Item.FindControl("depart")).Text)+6;
				}
				//日期转换
				if(releaseDateVar==0)
				{
					((Label)Item.FindControl("time")).Visible= false;
				}
				else
				{
					((Label)Item.FindControl("time")).Text=ConvertDate(((Label)Item.FindControl("time")).Text,releaseDateVar);
					Width-=GetPixelOfString(((Label)Item.FindControl("time")).Text)+6;
				}
				//显示点击
				if(click==1)
				{
					Width-=GetPixelOfString(Item .Cells[2].Text);
				}
				// The category label's width is always deducted, whether or not the label is
				// shown.
				Width-=GetPixelOfString(((Label)Item.FindControl("BigClassNameLabel")).Text)+6;

                // beautifyWidth must start at 0, because showFlag assigns the new-image width
                // rather than adding it.
                int beautifyWidth=0;
				string showF=showFlag(Convert.ToInt32(Item.Cells[4].Text.Trim()),Convert.ToDateTime(Item.Cells[5].Text.Trim()),Convert.ToInt32(Item.Cells[2].Text.Trim()),ref beautifyWidth) ;
				Width-=beautifyWidth;
				//避免width小于30
				if(Width<30)
				{
					Width = 30;
				}
				//内容截断
				if(this.userIntercept==1)
				{
					//截断的方式为
					//1.当用户选择使用自动截断时使用系统默认的截断方式(需自动配置参数。)  
					//2.当用户选择使用自定义截断时使用用户定义的参数
					if(title.Length >this.interceptNums)
					{
					   // The custom cut counts characters, not pixels: with interceptNums 10, a
					   // 14-character title keeps 10 characters plus "...".
					   title=title.Substring(0,interceptNums)+"...";
					}
				}
				else
				{
					//当无参数时进行自动判断截断
					//自动截断
					title=GetSubString(title,Width-6);
				}
				// Encoding comes after truncation, so the cut cannot split an entity. It comes
				// before the click count and flag images are appended, so their markup stays live.
				title=Server.HtmlEncode(title);
				//点击数
				if(click==1)
				{
					title=title+" <font color='#cc0000'>"+Item.Cells[2].Text+"</font>";
				}
				// The plain tooltip copies the link's bound Text, which is read here before the
				// text is replaced below.
				if(webBase.Config.IsShowinfo)
				{
					((HyperLink)Item.FindControl("intactTitle")).ToolTip="发表时间："+Item.Cells[5].Text.Trim()
						+"  作者："+ds.Tables["table"].Rows[position]["Author"].ToString()+
						"  访问次数："+ Item.Cells[2].Text.Trim() ;
				}
				else
				{
					((HyperLink)Item.FindControl("intactTitle")).ToolTip=((HyperLink)Item.FindControl("intactTitle")).Text;
				}
				title=title+showF;
				((HyperLink)Item.FindControl("intactTitle")).Text=title ;
				// A newsOpenMode of 1 opens the item in a new window; any other value opens it in
				// the same window.
				if(webBase.Config.newsOpenMode==1)
				{
					((HyperLink)Item.FindControl("intactTitle")).Target="_blank";
				}
				else
				{
					((HyperLink)Item.FindControl("intactTitle")).Target="_self";
				}
				position++;
			}
		}
		
		#endregion	
        #region 显示所有标题前(图片)
		/// <summary>
		/// Returns the flag image markup and reports the pixel space it takes through
		/// beautifyWidth, with each shown image adding its file width plus 6. The new image needs
		/// an age between 0 and showNewHours hours, so future-dated items get none. The top image
		/// needs isTop 1, and the hot image needs click at or above showHotClick. Each image also
		/// needs a non-empty image name.
		/// </summary>
		private  string showFlag(int isTop,DateTime date,int click, ref int beautifyWidth)
		{
			string flag = string.Empty;
			TimeSpan span = DateTime.Now - date;
			//新发布
			if(span.TotalHours>0&&span.TotalHours<=Convert.ToDouble(webBase.Config.showNewHours)&&newImageVar!="")
			{
				flag="<img src="+PathPrefix+"images/subject/newImage/"+newImageVar+" border=0>"; 
				//记录宽度 +6为了美观
				beautifyWidth=GetPictureSize(this.PathPrefix+"images/subject/newImage/"+this.newImageVar).Width+6;
			}
			//top
			if(isTop==1&&topImageVar!="")
			{
				beautifyWidth+=GetPictureSize(this.PathPrefix+"images/subject/topImage/"+this.topImageVar).Width+6;
				flag=flag+"<img src="+PathPrefix+"images/subject/topImage/"+topImageVar+" border=0>";
				
				
			}
			//热点图片
			if(click>=webBase.Config.showHotClick&&hotImageVar!="")
			{
				beautifyWidth+=GetPictureSize(this.PathPrefix+"images/subject/hotImage/"+this.hotImageVar).Width+6;
				flag=flag+"<img src="+PathPrefix+"images/subject/hotImage/"+this.hotImageVar+" border=0>";
			}
			return flag;
		}
		/// <summary>
		/// 旧调用方法
		/// </summary>
		/// <param name="isTop"></param>
		/// <param name="date"></param>
		/// <param name="click"></param>
		/// <returns></returns>
		private  string showFlag(int isTop,DateTime date,int click)
		{
			// Uses the same tests and markup as the overload above, but without width accounting.
			string flag = string.Empty;
			TimeSpan span = DateTime.Now - date;
			//新发布
			if(span.TotalHours>0&&span.TotalHours<=Convert.ToDouble(webBase.Config.showNewHours)&&newImageVar!="")
			{
				flag="<img src="+PathPrefix+"images/subject/newImage/"+newImageVar+" border=0>"; 
			}
			//top
			if(isTop==1&&topImageVar!="")
			{
				flag=flag+"<img src="+PathPrefix+"images/subject/topImage/"+topImageVar+" border=0>";
			}
			//热点图片
			if(click>=webBase.Config.showHotClick&&hotImageVar!="")
			{
				flag=flag+"<img src="+PathPrefix+"images/subject/hotImage/"+this.hotImageVar+" border=0>";
			}
			return flag;
		}
		#endregion

		#region 显示头题图片
		protected  string GetCss(int num)
		{
			
			// The leading space lets the result follow another class name; prefix news and num 2
			// give " news_2".
			string cssString = " "+this.latestNewsCss+"_"+num.ToString() ;
			return cssString ;
		}
		#endregion
		#region   Web  窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET 双析器设计器所必需的
			//
			InitializeComponent();
			// InitializeComponent runs before the base OnInit raises the Init event.
			base.OnInit(e);
		}
		
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion 
		#region 字符处理
		/// <summary>
		/// 字符处理
		/// </summary>
		private  void getAparams()
		{
			#region 分别得到每个物件的参数
			// Expects items separated by '@', each in name=value form. Only the value is kept, and
			// its position decides its meaning. An item without '=' fails at s[1], and any text
			// after a second '=' is dropped.
			string str=itemParameters.Text.Trim();
						
			string[] itemStr=str.Split('@');
			
			int itemStrCount=itemStr.Length;
			string []s_Name=new string[itemStrCount];
			string []s_Value=new string[itemStrCount];
			for(int i=0;i<itemStr.Length;i++)
			{
				string itemStr1=itemStr[i] ;
				string[] s=itemStr1.Split('=');
				s_Name[i]=s[0];
				s_Value[i]=s[1] ;
			}
			
			#endregion
			#region 得到每个精灵的参数
			// Indexes 13 and 18 are never read. The string still needs at least 20 items, or the
			// read at index 19 throws. Numeric items that are not integers throw FormatException.
			this.Width=Convert . ToInt32  (s_Value[0])  ;
			this.bigClassPkId=Convert . ToInt32  (s_Value[1])  ;
			this.num=Convert . ToInt32  (s_Value[2])  ;
			this.layoutTemplateId=Convert . ToInt32  (s_Value[3])  ;
			this.flagPic=s_Value [4];
			// Only the background name is turned into a full URL here.
			this.BgPic=this.PathPrefix + "images/subject/centerMiddleBackImage/" + s_Value[5] ;
			this.CurrentPage=Convert . ToInt32  (s_Value[6])  ;
			this.PageSize=Convert . ToInt32  (s_Value[7])  ;
			this.releaseDateVar =Convert . ToInt32 (s_Value[8])  ;
			this.releaseDepartmentVar =Convert . ToInt32  (s_Value[9])  ;
			this.click =Convert . ToInt32 (s_Value[10])  ;
			this.newImageVar =s_Value[11];
			this.topImageVar =s_Value[12];
			this.topMoreInfoImageVar =s_Value[14];
			this.hotImageVar =s_Value[15];
			this.userIntercept = Convert . ToInt32 (s_Value[16])  ;
			this.interceptNums = Convert . ToInt32  (s_Value[17])  ;
			this.menuId = Convert . ToInt32  (s_Value[19])  ;
			#endregion
		}
		#endregion
	}
}
