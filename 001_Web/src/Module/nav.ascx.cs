/*
 * Renders a recommended-news box for one big class. On the first request only, Page_Load parses
 * the '@'-separated parameters, reads the CSS name, and merges ordinary and image news into a
 * single view sorted image-first. The top image row becomes a headline picture and title, and the
 * non-image rows are bound to the grid. Width acts as a running pixel budget. The flag picture,
 * the headline image and each row's badges are subtracted from it, and what remains decides how
 * far titles are shortened.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess;
using System.Drawing;
using System.Web.UI.WebControls;
using webBase;

namespace web.Module
{
	/// <summary>
	/// nav 的摘要说明。
	/// </summary>
	public class nav : ModuleBase
	{
		public string titlePic;
		/// <summary>
		/// Available pixel width, reduced step by step in newsBind and clamped at 0 before the grid
		/// uses it.
		/// </summary>
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		public int PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;
		protected string hotImageVar;
		/// <summary>
		/// 1 cuts titles to interceptNums characters plus "..."; any other value cuts them by
		/// width.
		/// </summary>
		protected int userIntercept;
		protected int interceptNums;
		protected string newImageVar;
		protected string topImageVar;
		protected string navCss;
		protected HyperLink image;
		protected DataGrid newsGrid;
		protected HyperLink title;
		protected TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)    
		{
			if(!IsPostBack)
			{
				getAparams();
				GetCssName();
				this.init();
			}
		}

		private void init()
		{
			newsBind();
		}

		private void GetCssName() 
		{
			GetData getData = new GetData();
			DataSet ds=getData.BigClassByPkId(this.bigClassPkId);

			// Column 7 of the class's first row, which must exist. Blank values fall back to
			// "news".
			navCss = ds.Tables[0].Rows[0][7].ToString();
			if ( navCss.Trim() == string.Empty || navCss.Trim() == null ) 
			{
				navCss = "news";
			}
		}

		private void newsBind()
		{
			titlePic = flagPic;
		
			GetData gd=new GetData();
			DataSet dsOrdinaryNews = new DataSet();
			DataSet dsImageNews = new DataSet();
			// Both queries take the same num, GradeId and GateId, and Merge puts their rows
			// together in the "table" table.
			dsOrdinaryNews = gd.NewsByRecommand(this.num,GradeId,GateId);
			dsImageNews=new GetData().ImageNewsByRecommand(this.num,GradeId,GateId);
			
			dsOrdinaryNews.Merge(dsImageNews);
			
			DataView myView=new DataView();
			myView.Table=dsOrdinaryNews.Tables["table"];
			// Sorting descending puts rows with IsImageNews 1 first, so myView[0] is an image item
			// whenever any exists.
			myView.Sort="IsImageNews desc";

			if(titlePic!="" && titlePic!=null)
			{
				Size picSize=GetPictureSize(titlePic);
				this.newsGrid.Columns[0].Visible=true;
				Width=Width-picSize.Width;
			}

			// These defaults remain only if reading the row's width or height fails.
			int height=100;
			int width=100;
			if(myView.Count!=0)
			{
				DataRowView rowView = myView[0];
									
				// With Width 500 and an image 120 wide, 380 is left for the grid.
				if(rowView["isImageNews"].ToString().Trim()=="1")
				{
					this.title.Text=rowView["intactTitle"].ToString();
					title.NavigateUrl = "../newsInfo.aspx?pkId="+rowView["pkId"].ToString();
					bool isParaExpFlag = false;
					// Any failure while reading the sizes or building the image shows an alert. If
					// it happens before the subtraction, Width keeps its earlier value.
					try 
					{
						width=Convert.ToInt32(rowView["width"].ToString());
						title.Width=width;
						height=Convert.ToInt32(rowView["height"].ToString());
						this.image.Text="<a target=_blank href=./newsInfo.aspx?pkId="+rowView["pkId"].ToString()+" >"+ConvertString.htmlString(this.PathPrefix,rowView["imageName"].ToString(),height,width,Config.uploadUploadFiles)+"</a>";
						Width = Width - width;
					} 
					catch 
					{
						isParaExpFlag = true;
					}
					if ( isParaExpFlag ) 
					{
						alert("高度宽度参数错误！");
					}
				}
				else
				{
					this.image.Visible=false;
				}
			}
			else
			{				
				this.title.Visible=false;
				this.image.Visible=false;
				// With no rows at all, a fixed 100 is taken off the budget.
				Width=Width-100;
			}
			// The grid receives only non-image rows; the image rows, the headline included, are
			// left out.
			myView.RowFilter="isImageNews=0";

			this.newsGrid.DataSource=myView;
			this.newsGrid.DataBind();
			if ( Width < 0 ) 
			{
				Width = 0;
			}
			this.newsGrid.Width=this.Width;
			try
			{
				// Each row starts again from newsWidth, so badge widths from earlier rows do not
				// add up. For example, newsWidth 380 and a new badge 30 wide (36 with spacing)
				// leave 344, and the title is cut with GetSubString(text, 338).
				int newsWidth=this.Width;
				foreach(DataGridItem myItem in this.newsGrid.Items)
				{
					Width = newsWidth;
					((HyperLink)myItem.FindControl("newsTitle")).ToolTip=((HyperLink)myItem.FindControl("newsTitle")).Text;
					int subject=0;
					try
					{
						// Cell 2 holds the click count, and a non-numeric value counts as 0. Cells
						// 3 and 4 hold the top flag and the date.
						subject=Convert.ToInt32(myItem.Cells[2].Text.Trim());
					}
					catch
					{}
					int flagWidth=0;
					// The outer catch means a failure in one row leaves that row and every later
					// row unchanged.
					string isTop=showFlag(Convert.ToInt32(myItem.Cells[3].Text.Trim()),Convert.ToDateTime(myItem.Cells[4].Text.Trim()),subject, ref flagWidth);
					Width = Width - flagWidth;
					if(this.userIntercept==1)
					{
						if(((HyperLink)myItem.FindControl("newsTitle")).Text.Trim().Length>this.interceptNums)
						{
							string s1=((HyperLink)myItem.FindControl("newsTitle")).Text.Trim();
							((HyperLink)myItem.FindControl("newsTitle")).Text=s1.Substring(0,this.interceptNums)+"...";
						}					
					}
					else
					{
						((HyperLink)myItem.FindControl("newsTitle")).Text = GetSubString(((HyperLink)myItem.FindControl("newsTitle")).Text, Width - 6);
					}
					((HyperLink)myItem.FindControl("newsTitle")).Text=((HyperLink)myItem.FindControl("newsTitle")).Text+isTop;
				}
			}
			catch
			{}
		}

		/// <summary>
		/// The new, top and hot badges can all appear together. beautifyWidth is assigned by the
		/// new badge but added to by the others, each adding the picture width plus 6. The caller
		/// therefore passes 0. A date in the future gives a negative span and no new badge.
		/// </summary>
		private string showFlag(int isTop, DateTime date, int click, ref int beautifyWidth)
		{
			string flag = string.Empty;
			TimeSpan timeSpan = System.DateTime.Now - date;
			if(timeSpan.TotalHours > 0 && timeSpan.TotalHours <= Convert.ToDouble(Config.showNewHours) && this.newImageVar!="")
			{
				flag = "<img src=" + this.PathPrefix + "images/subject/newImage/" + this.newImageVar + " border=0>";
				Size picSize = GetPictureSize(this.PathPrefix + "images/subject/newImage/" + this.newImageVar);
				beautifyWidth= picSize.Width + 6;
			}
			if(isTop==1 && this.topImageVar!="")
			{
				beautifyWidth += GetPictureSize(this.PathPrefix + "images/subject/topImage/" + this.topImageVar).Width + 6;
				flag = flag + "<img src=" + this.PathPrefix + "images/subject/topImage/" + this.topImageVar + " border=0>";
			}
			if(click>=Config.showHotClick && this.hotImageVar!="")
			{
				beautifyWidth += GetPictureSize(this.PathPrefix + "images/subject/hotImage/" + this.hotImageVar).Width + 6;
				flag = flag + "<img src=" + this.PathPrefix + "images/subject/hotImage/" + this.hotImageVar + " border=0>";
			}
			return flag;
		}

		/// <summary>
		/// In this variant the new and top badges exclude each other, with new taking precedence. A
		/// hot badge is appended after either.
		/// </summary>
		private string showFlag(int isTop,DateTime date,int click)
		{
			string flag="";
			TimeSpan timeSpan=System.DateTime.Now-date;
			if(timeSpan.TotalHours>0 && timeSpan.TotalHours<=Convert.ToDouble(Config.showNewHours))
			{
				flag=this.newImageVar;
				if(flag!="")
				{
					flag="<img src="+this.PathPrefix+"images/subject/newImage/"+flag+" border=0>";
				}
			}
			else if(isTop==1)
			{
				flag=this.topImageVar;
				if(flag!="")
				{
					flag="<img src="+this.PathPrefix+"images/subject/topImage/"+flag+" border=0>";
				}
			}
			if(click>=Config.showHotClick && hotImageVar!="")
			{
				if(flag=="")
				{
					flag="<img src="+this.PathPrefix+"images/subject/hotImage/"+hotImageVar+" border=0>";
				}
				else
				{
					flag=flag+"<img src="+this.PathPrefix+"images/subject/hotImage/"+hotImageVar+" border=0>";
				}
			}
			return flag;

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
	
		/// <summary>
		/// Uses values at positions 0 to 8, 11, 12 and 15 to 17, and ignores the rest. At least 18
		/// pairs, each containing '=', are needed, and names play no part.
		/// </summary>
		private void getAparams()
		{	
			string myValue=itemParameters.Text.Trim();
			string []name;			
			string []value;	
			string []newValue;//判断参数是否有‘’的传来参数
			string []newsParaName;
			int length;

			name=myValue.Split('@');
			length=name.Length;
			value=new string[length];
			newsParaName=new string[length];
			for(int i=0;i<name.Length;i++)
			{
				string st=name[i];
				newValue=st.Split(new char[]{'='});
				newsParaName[i]=newValue[0];
				value[i]=newValue[1];
			}
			
			this.Width=Convert.ToInt32(value[0]);
			this.bigClassPkId= Convert.ToInt32(value[1]);
			this.num=Convert.ToInt32(value[2]);
			this.layoutTemplateId= Convert.ToInt32(value[3]);
			this.flagPic=value[4];
			this.BgPic=value[5];
			this.CurrentPage=Convert.ToInt32(value[6]);
			this.PageSize=Convert.ToInt32(value[7]);
			this.Department=Convert.ToInt32(value[8]);
			this.newImageVar=value[11];
			this.topImageVar=value[12];
			this.hotImageVar=value[15];
			this.userIntercept=Convert.ToInt32(value[16]);
			this.interceptNums=Convert.ToInt32(value[17]);
		}

		public nav()
		{}
	}
}
