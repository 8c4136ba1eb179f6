/*
 * Renders a date-filtered list of picture news for one category. Every request first parses the
 * positional settings string in itemParameters into fields. init then loads the rows, turns each
 * image into a link to newsInfo.aspx, binds the DataList and shortens the bound titles. The
 * category's CSS class is looked up only on the first request, before init.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;

namespace web.Module
{
	public class TodayInHistoryPic:ModuleBase
	{
		protected string topMoreInfoImageVar;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;

		protected string happenDate;
		protected string gamePicListCss;

		protected System.Web.UI.WebControls.DataList newsGrid;///新闻标题列表
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;///参数		
		public string titlePic;//标题栏的图片名称
		public int Width;//宽度
		public int bigClassPkId;
		public int num;//显示条数
		public string flagPic;//分隔标记
		public string BgPic;
		public int CurrentPage;//每页显示第几编号起始
		public int Department;//栏目所属部门
		public int PageSize;
		public int layoutTemplateId;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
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
			GetData GetData=new GetData();
			DataSet DataSet;
			DataSet=GetData.BigClassByPkId(bigClassPkId);
			// Column 7 of the category row holds the list CSS class, and a blank value falls back
			// to "news"; indexing throws if bigClassPkId matches no row.
			this.gamePicListCss=DataSet.Tables[0].Rows[0][7].ToString();			
			if(gamePicListCss.Trim()==string.Empty||gamePicListCss.Trim()==null)
			{
				gamePicListCss="news";
			}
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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		private void init()
		{		
			titlePic = flagPic;
			
			///设置整个表格宽度
			newsGrid.Width = Width;

			int countNum;

			GetData newsGetData = new GetData();
			DataSet newsDataSet = new DataSet();
			int PageS;
			// A PageSize of 0 means no paging is set, so the display count is used instead; e.g.
			// num=4 and PageSize=0 request 4 rows.
			if (PageSize == 0)
			{
				PageS = num;
			}
			else
			{
				PageS = PageSize;
			}
			newsDataSet = newsGetData.TodayInHistoryByBigClassIdAndisImageNewsAndPassed( GradeId,GateId,CurrentPage,PageS,1, happenDate);
			DataView newsDataView = new DataView();
			newsDataView.Table = newsDataSet.Tables["table"];


			int count=0;
			int widthValue=0;
			foreach(DataRowView drv in newsDataView)
			{		
				
				// The about column copies the full title, and a non-empty imageName is replaced in
				// place by anchor markup so the template can emit it as is; the title attribute is
				// HTML-encoded, and height and width must hold integer text or Convert throws.
				drv["about"]=drv["intactTitle"].ToString();
				
				if(drv["imageName"].ToString()!="")
				{
					
					drv["imageName"]="<a target=_blank href="+PathPrefix+"newsInfo.aspx?pkId="+drv["pkId"].ToString()+" title=\""+HttpUtility.HtmlEncode(drv["intactTitle"].ToString())+"\" >"+ConvertString.htmlString(PathPrefix,drv["imageName"].ToString(),Convert.ToInt32(drv["height"].ToString()),Convert.ToInt32(drv["width"].ToString()),webBase.Config.uploadUploadFiles)+"</a>";
				}

				count++;

				widthValue=widthValue+Convert.ToInt32(drv["width"].ToString());
			}	

			newsGrid.DataSource = newsDataView;
			newsGrid.DataBind();	
			
			countNum=newsDataView.Count;
			//显示更多..
			if(countNum==num&&PageSize==0&&layoutTemplateId!=0 && topMoreInfoImageVar!="")
			{
				more.Visible=true;

				more.Text=ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
				more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId+"&happenDate="+happenDate;
			}
						
			int len;
			int Title_width;
			string temp;
			string temp1;
			int width;
			foreach(DataListItem di in newsGrid.Items)
			{
				len = 0;
				temp = "";
				temp1 = "";
				width = 0;
				temp = ((HyperLink)di.FindControl("intactTitle")).Text.Trim();
			
				Title_width = Convert.ToInt32(((Label)di.FindControl("WidthLabel")).Text.Trim());
				int Height=Convert.ToInt32(((Label)di.FindControl("HeightLabel")).Text.Trim());
				int Click=Convert.ToInt32(((Label)di.FindControl("ClickLabel")).Text.Trim());
				if(titlePic=="")
				{
					((Image)di.FindControl("pic")).Visible=false;
					
				}

				// Titles are estimated at 13 pixels per character, and a title that is too long is
				// cut to Title_width/15 characters plus "..."; e.g. 20 characters in width 200
				// gives 260>200, so 13 characters are kept. Because length*13 exceeds the width,
				// width/15 stays below the length and Substring stays in range. The full title
				// stays as the tooltip.
				if (temp.Length * 13 > Title_width)
				{
					temp1 = temp.Substring (0,Title_width / 15)+ "...";
				}
				else
				{
					temp1 =temp;
				}

				((HyperLink)di.FindControl("intactTitle")).Text=temp1;
				if(width<0)
				{
					width=0;
				}

				((HyperLink)di.FindControl("intactTitle")).ToolTip=temp;				
			}
		}

		private void getAparams()
		{
			string s=itemParameters.Text.Trim();	
			// Settings arrive as name=value pairs joined by '@'. Names are ignored and values are
			// taken by position: 0 width, 1 category, 2 count, 3 layout template, 4 happen date, 5
			// flag picture, 6 background, 7 start, 8 page size, 9 to 11 the release and click
			// fields, 15 more-image. Every pair needs an '=', and at least 16 pairs must be
			// present, or indexing throws.
			string [] sArry =s.Split('@');
			int i2=sArry.Length;
			string[] paramsArry=new string[i2];
			string[] valueArry=new string[i2];
			for(int i=0;i<sArry.Length;i++)
			{
				string str=sArry[i];
				string [] dArry;
				dArry=str.Split('=');
				paramsArry[i]=dArry[0];
				valueArry[i]=dArry[1];
			}
			Width=Convert.ToInt32(valueArry[0]);
			bigClassPkId=Convert.ToInt32(valueArry[1]);
			num=Convert.ToInt32(valueArry[2]);
			layoutTemplateId=Convert.ToInt32(valueArry[3]);
			flagPic=valueArry[5];
			BgPic=valueArry[6];
			CurrentPage=Convert.ToInt32(valueArry[7]);
			PageSize=Convert.ToInt32(valueArry[8]);
			releaseDateVar=Convert.ToInt32(valueArry[9]);
			releaseDepartmentVar=Convert.ToInt32(valueArry[10]);
			click=Convert.ToInt32(valueArry[11]);
			topMoreInfoImageVar=valueArry[15];

			happenDate=valueArry[4];

		}

	
	}
}
