/*
 * Shows num news items fetched through NewsByClick in a DataGrid, using the same parameter string
 * and class-prefix lookup as the latest-news control. On the first request, Page_Load calls
 * getAparams, GetCssName and init in that order. init chooses which columns are visible from the
 * configured width and binds the rows. For each row it subtracts the widths of the click count,
 * department and date from a shared budget and shortens the title link to fit.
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
	///继承web.Module.ModuleBase 基类
	/// </summary>
	public class newsTop:ModuleBase
	{
		#region  参数申明
		/// <summary>标题图片,如果有图片,Width变为  Width-图片Width-6 </summary>
		public string titlePic;
		/// <summary>图文模块的宽度 </summary>
		public int Width;
		/// <summary>部门名称索引 1显示 0隐藏 </summary>
		public int Department;
		/// <summary>返回记录数 </summary>
		public int num;
		///<summary> 旗帜图片</summary>
		public string flagPic;
		/// <summary>背景图片(好像没有起作用)</summary>
		public string BgPic;
		/// <summary> 当前页</summary>
		public int CurrentPage;
		/// <summary>部门索引 1显示 0隐藏 </summary>
		public int department;
		/// <summary>每页的记录数 </summary>
		public int PageSize;
		/// <summary>布局模板id号</summary>
		public int layoutTemplateId;
		/// <summary>模板Id号 相对于顶层栏目 如新闻全集,体育,娱乐等,</summary>
		public int bigClassPkId;
		/// <summary>热点图标</summary>
		protected string hotImageVar;
		/// <summary>是否使用自定义截取 1为使用</summary>
		protected int userIntercept;
		/// <summary>截取数字</summary>
		protected int interceptNums;
		
		#endregion
		#region  设计器变量
		///<summary>
		///DataGrid1 控件。
		///</summary>
		///<remarks>
		/// 自动生成的字段。
		/// 关于修改，请将其从设计器类文件移动到代码隐藏类文件。
		///</remarks>
		protected System.Web.UI.WebControls.DataGrid newsGrid;

		///<summary>
		///itemParameters控件。
		///</summary>
		///<remarks>
		/// 自动生成的字段。
		/// 关于修改，请将其从设计器类文件移动到代码隐藏类文件。
		///</remarks>
		protected System.Web.UI.WebControls.TextBox itemParameters;
		/// <summary>样式名称前缀</summary>
		protected string newsTopCss ;
		/// <summary>部门ID</summary>
		private int menuId;
		#endregion
		#region   Page_Load
		/// <summary>
		/// 显示最新新闻
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// The order matters: GetCssName needs bigClassPkId, and init needs all the parsed
			// settings.
			if(!IsPostBack)
			{
				 getAparams();
				GetCssName();
				init();
			}
		}
		#endregion
		#region 显示样式头题前提
		private  void GetCssName()
		{
			DataAccess.GetData gD = new DataAccess.GetData ();
			DataSet BigClassDS = gD.BigClassByPkId(bigClassPkId);
			this.newsTopCss=BigClassDS.Tables[0].Rows[0][7].ToString() ;
			if(this.newsTopCss.Trim()== string.Empty || this.newsTopCss.Trim()==null)
			{
				this.newsTopCss="news";
			}
			
		}
		#endregion

	
		#region   初始化
		/// <summary>
		/// 初始化
		/// </summary>
		private  void init()
		{
			bool releaseDateDisplay=false;
			bool departDisplay=false;
			titlePic=flagPic;
			newsGrid.Width=Width;
			// Visibility uses the configured width before the flag picture is deducted. The
			// department column needs at least 310 px and department set to 1; the date column
			// needs 250 px.
			if(Width>=310&&department==1)
			{
				departDisplay=true;
				newsGrid.Columns[3].Visible=true;
			}
			if(Width>=250)
			{
				releaseDateDisplay=true;
				newsGrid.Columns[4].Visible=true;
			}
			if(titlePic!="")
			{
				Size picSize=GetPictureSize(titlePic);
				newsGrid.Columns[0].Visible=true;
				Width=Width-picSize.Width-6;
			}

			DataAccess.GetData getData=new DataAccess.GetData();
			
			DataSet ds=new DataSet();
			// num sets the row count, and there is no paging here.
			ds=getData.NewsByClick(GradeId,GateId,num,menuId);
			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];
			//修改控件的数据源
			newsGrid.DataSource=dv;
			
			//绑定DataGrid控件
			newsGrid.DataBind();

			//修改控件的模板
			int pos=0;
            string title ;
			// Width is restored at the start of each row, and pos tracks the table row that
			// matches each grid item.
			int CurrentWidth=Width ;
			//修改控件的数据的模板
			foreach( DataGridItem Item in newsGrid.Items )
			{    Width= CurrentWidth;
				// A value of 1 in cell 5 selects the subheading. The chosen text is used only by
				// the fixed-length cut below.
				if(Item.Cells[5].Text.Trim()=="1")
				{
					title=ds.Tables["table"].Rows[pos]["subheading"].ToString();
				}
				else
				{
					title=ds.Tables["table"].Rows[pos]["intactTitle"].ToString();
				}				

				if(webBase.Config.showClick==1)
				{
					// Each extra counted here costs its estimated text width plus 6 px.
					Width-=GetPixelOfString(Item .Cells[2].Text)+6;
				}
				if(departDisplay)
				{
					Width-=GetPixelOfString(((Label)Item.FindControl("depart")).Text)+6; 
				}
				if(releaseDateDisplay)
				{
                    Width-=GetPixelOfString(((Label)Item.FindControl("time")).Text)+6;
				}
				if(webBase.Config.IsShowinfo)
				{
					((HyperLink)Item.FindControl("title")).ToolTip="发表时间："+ds.Tables["table"].Rows[pos]["updateTime"].ToString()
						+"  作者："+ds.Tables["table"].Rows[pos]["Author"].ToString()+
						"  访问次数："+ds.Tables["table"].Rows[pos]["click"].ToString();
				}
				else
				{
					((HyperLink)Item.FindControl("title")).ToolTip=((HyperLink)Item.FindControl("title")).Text;
				}
				// 是否有最大显示数
				if(this.userIntercept==1)
				{
					// A title within interceptNums characters leaves the bound link text as it is.
					// A longer title is cut, given "...", and HTML-encoded.
					if(title.Length >this.interceptNums)
					{
						((HyperLink)Item.FindControl("title")).Text=Server.HtmlEncode(title.Substring(0,interceptNums)+"...");
					}
				}
				else
				{
					//自动截取
					((HyperLink)Item.FindControl("title")).Text=GetSubString(((HyperLink)Item.FindControl("title")).Text,Width-6);
				}
				// The time label's visibility follows showClick, even though its width was already
				// counted above from releaseDateDisplay.
				if(webBase.Config.showClick==1)
				{
				  ((Label)Item.FindControl("time")).Visible = true;
				}
				else
				{
				  ((Label)Item.FindControl("time")).Visible = false;
				}
				// title is reused for the department text so the depart label can be sized to its
				// pixel width plus 6.
				title=ds.Tables["table"].Rows[pos]["department"].ToString();
				((Label)Item.FindControl("depart")).Width=Unit.Pixel(GetPixelOfString(title)+6);
				if(webBase.Config.newsOpenMode==1)
				{
					((HyperLink)Item.FindControl("title")).Target="_blank";
				}
				else
				{
					((HyperLink)Item.FindControl("title")).Target="_self";
				}
				
				
				pos++;
			}
			

		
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
			base.OnInit(e);
		}
		
		/// <summary>
		/// InitializeComponent
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

	
		#region  字符处理
		/// <summary>
		/// 字符处理
		/// </summary>
		private  void getAparams()
		{
			#region 分别得到每个物件的参数
			// Uses the same '@' and '=' format as the latest-news control. Only positions 0 to 8,
			// 15 to 17 and 19 are read, but at least 20 items are required.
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
			this.Width=Convert . ToInt32  (s_Value[0])  ;
			this.bigClassPkId=Convert . ToInt32  (s_Value[1])  ;
			this.num=Convert . ToInt32  (s_Value[2])  ;
			this.layoutTemplateId=Convert . ToInt32  (s_Value[3])  ;
			this.flagPic=s_Value [4];
			// The background name is kept as given, with no URL prefix.
			this.BgPic=s_Value[5] ;
			this.CurrentPage=Convert . ToInt32  (s_Value[6])  ;
			this.PageSize=Convert . ToInt32  (s_Value[7])  ;
			this.department=Convert . ToInt32 (s_Value[8])  ;
			this.hotImageVar =s_Value[15];
			this.userIntercept = Convert . ToInt32 (s_Value[16])  ;
			this.interceptNums = Convert . ToInt32  (s_Value[17])  ;
			this.menuId = Convert . ToInt32 (s_Value[19])  ;
			#endregion
		}
		#endregion
		#region 显示头题图片
		protected  string GetCss(int num)
		{
			
			// Prefix news with num 3 gives " news_3", leading space included.
			string cssString = " "+this.newsTopCss+"_"+num.ToString() ;
			return cssString ;
		}
		#endregion
	}
}
