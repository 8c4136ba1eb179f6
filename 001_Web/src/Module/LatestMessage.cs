/*
 * Renders a grid of the newest passed message-board entries as a configurable page module. Its
 * settings arrive as an '@'-separated list of name=value pairs in a text box and are read by
 * position. The CSS name comes from the big class record, and rows are fetched a page at a time,
 * with script filtered out of every text column before binding. After binding, each title is cut
 * to the pixel width left after the flag picture, date, click count and class name, then given a
 * "new" or "top" image. On first load getAparams must run before GetCssName and init, because both
 * read the fields it sets.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using SystemFramework;

namespace web.Module
{
	
	public class LatestMessage : ModuleBase
	{
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		public string titlePic ;
		/// <summary>
		/// Pixel width budget; init narrows it per row and restores it from a saved copy before
		/// each item.
		/// </summary>
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		/// <summary>
		/// PageSize 0 makes init fall back to num as the row count.
		/// </summary>
		public int CurrentPage,PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;	
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string newImageVar;
		protected System.Web.UI.WebControls.Image Image1;
		protected string topImageVar;
		protected string topMoreInfoImageVar;

		protected string latestMessageCss;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Settings are parsed and the grid is bound only on the initial request, not on
			// postbacks.
			if(!IsPostBack)
			{
				getAparams();
				GetCssName();
				this.init();
			}

		}

		private void GetCssName()
		{
			GetData fs=new GetData();

			DataSet ds=fs.BigClassByPkId(bigClassPkId);
			// Reads column 7 of the first row of the big class record and falls back to
			// "latestMessage" when it is blank; a missing row throws.
			latestMessageCss=ds.Tables[0].Rows[0][7].ToString();
			if(latestMessageCss.Trim()==string.Empty || latestMessageCss.Trim()==null)
			{
				latestMessageCss="latestMessage";
			}
		}
			
		private void init()
		{
			titlePic=flagPic;
			newsGrid.Width=Unit.Pixel(Width);
			Size FlagSize;
			// With a flag picture, column 0 is shown and its width plus 6 px is subtracted, e.g.
			// Width 300 with a 10 px flag leaves 284.
			if(titlePic!="")
			{
				FlagSize = GetPictureSize(titlePic);
				newsGrid.Columns[0].Visible=true;
				this.Width=this.Width-FlagSize.Width-6;
			}
			
			GetData fs=new GetData();
			DataSet ds=new DataSet();
			int size;
			if(PageSize==0)
			{
				size=this.num;
			}
			else
			{
				size=PageSize;
			}

			ds=fs.LatestMessageBoardByPassed(GradeId,GateId,CurrentPage,size,1);
			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];
			// The filtered values are written back into the table, so both the grid and the later
			// title lookup by row index see them.
			foreach(DataRowView dr in dv)
			{
				dr["title"]=this.FilterJavaScript(dr["title"].ToString());
				dr["author"]=this.FilterJavaScript(dr["author"].ToString());
				dr["tel"]=this.FilterJavaScript(dr["tel"].ToString());
				dr["homePage"]=this.FilterJavaScript(dr["homePage"].ToString());
				dr["content"]=this.FilterJavaScript(dr["content"].ToString());
				dr["reContent"]=this.FilterJavaScript(dr["reContent"].ToString());
				dr["userName"]=this.FilterJavaScript(dr["userName"].ToString());
			}
			newsGrid.DataSource=dv;
			newsGrid.DataBind();
			string intactTitle;
			int i=0;
			// Keeps the width left after the flag deduction so every row starts from the same
			// budget.
			int tempWidth=Width;
			string showFlagPic;
			foreach(DataGridItem item in newsGrid.Items)
			{	
				Width=tempWidth;
					if(titlePic=="")
					{
						((System.Web.UI.WebControls.Image)item.FindControl("pic")).Visible=false;
					}
					// Row i of the table lines up with grid item i because the view has no sort or
					// filter; decoding first makes truncation count characters rather than
					// entities.
					intactTitle=HttpUtility.HtmlDecode(ds.Tables["table"].Rows[i]["title"].ToString());
					if(releaseDateVar==0)
					{
						((Label)item.FindControl("time")).Visible=false;
					}
					else
					{
						((Label)item.FindControl("time")).Text=this.ConvertDate(((Label)item.FindControl("time")).Text,releaseDateVar);
						// The formatted date and a 6 px gap come off the title width, e.g. 284 -
						// 70 - 6 = 208.
						Width=Width-this.GetPixelOfString(((Label)item.FindControl("time")).Text)-6;
					}
					if(click==1)
					{
						// Cells[2] holds the click count text, which is also appended in red
						// below.
						Width-=GetPixelOfString(item.Cells[2].Text);
					}
					Width=Width-this.GetPixelOfString(((Label)item.FindControl("BigClassNameLabel")).Text)-6; 
					// Keeps at least 30 px so a long date or class name cannot leave a zero or
					// negative width.
					if(Width<30)
						Width=30;
					intactTitle=HttpUtility.HtmlEncode(GetSubString(intactTitle,Width-6));
					if(click==1)
					{
						intactTitle=intactTitle+" <font color='#cc0000'>" + item.Cells[2].Text + "</font>";
					}
					// Cells[3] must parse as the top marker and Cells[4] as a date, or Convert
					// throws.
					showFlagPic=this.showFlag(Convert.ToInt32(item.Cells[3].Text.Trim()),Convert.ToDateTime(item.Cells[4].Text.Trim()));
					((HyperLink)item.FindControl("intactTitle")).ToolTip=HttpUtility.HtmlDecode(((HyperLink)item.FindControl("intactTitle")).Text);
					intactTitle=intactTitle+showFlagPic;
					((HyperLink)item.FindControl("intactTitle")).Text=intactTitle;
					i++;
			}
		}

		/// <summary>
		/// Entries dated within the last 24 hours get the "new" image, which wins over the "top"
		/// image; future dates count as neither, and an empty image name yields no tag.
		/// </summary>
		private string showFlag(int isTop,DateTime date)
		{
			string flagPic="";
			TimeSpan time =DateTime.Now-date;
			if(time.TotalHours>0 && time.TotalHours <=24)
			{
				flagPic=this.newImageVar;
				if(flagPic!="")
				{
					flagPic="<img src="+this.PathPrefix+"images/subject/newImage/"+flagPic+" border=0>";
				}
			}
			else if(isTop==1)
			{
				flagPic=this.topImageVar;
				if(flagPic!="")
				{
					flagPic="<img src="+this.PathPrefix+"images/subject/topImage/"+flagPic+" border=0>";
				}
			}
		
			return flagPic;
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

/// <summary>
/// Only the position of each pair matters; names are ignored, an item without '=' throws, and at
/// least 15 items are needed because index 14 is read.
/// </summary>
private void getAparams()
		{
			string[] param1,param3;
			int i,t;

			param1=itemParameters.Text.Trim().Split(new char[]{'@'});
			t=param1.Length;
			string[] paramName=new string[t];
			string[] paramSql=new string[t];
			for(i=0;i<param1.Length;i++)
			{
				string param2=param1[i];
				param3=param2.Split(new char[]{'='});
				paramName[i]=param3[0];
				paramSql[i]=param3[1];

			}

			Width=Convert.ToInt32(paramSql[0]);
			this.bigClassPkId=Convert.ToInt32(paramSql[1]);
			num=Convert.ToInt32(paramSql[2]);
			this.layoutTemplateId=Convert.ToInt32(paramSql[3]);
			flagPic=paramSql[4];
			this.BgPic=PathPrefix+"images/subject/centerMiddleBackImage/"+paramSql[5];
			this.CurrentPage=Convert.ToInt32(paramSql[6]);
			this.PageSize=Convert.ToInt32(paramSql[7]);
			this.releaseDateVar=Convert.ToInt32(paramSql[8]);
			this.releaseDepartmentVar=Convert.ToInt32(paramSql[9]);
			click=Convert.ToInt32(paramSql[10]);
			this.newImageVar=paramSql[11];
			this.topImageVar=paramSql[12];
			this.topMoreInfoImageVar=paramSql[14];

		}
	}
}
