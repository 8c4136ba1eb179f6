/*
 * Shows one page of approved image news for a column as a horizontal DataList. Each item is an
 * image linked to its news page, with a caption line and a title cut to the image width. On first
 * load Page_Load calls getAparams, then GetCssName, then init, in that order, because each later
 * step reads fields the earlier ones set. init rewrites the fetched rows in place before binding
 * and derives the column count from the control width and the image widths.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using COM;
using webBase;

namespace web.Module
{
	/// <summary>
	///		picnews 的摘要说明。
	/// </summary>
	public class picnews : ModuleBase
	{
		
		public string titlePic;
		public int Width;
		public int bigClassPkId;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		public int PageSize;
		public int layoutTemplateId;
		protected string topMoreInfoImageVar;
		protected string picNewsCss;
		protected System.Web.UI.WebControls.DataList newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{   
				getAparams();
				GetCssName();
				init();
			}
		}

		private void GetCssName()
		{
			DataAccess.GetData gt = new DataAccess.GetData();
			DataSet ds = gt.BigClassByPkId(bigClassPkId);
			// Column 7 of the class record gives the style name, with "news" used when it is
			// empty.
			picNewsCss = ds.Tables[0].Rows[0][7].ToString();
			if (picNewsCss.Trim()==string.Empty || picNewsCss.Trim()==null)
			{
				picNewsCss = "news";
			}
		}

		private void init()
		{	  
			titlePic = flagPic;
			int rowCount;		
			DataAccess.GetData gt=new DataAccess.GetData();
			DataSet ds=new DataSet();

			int pagesize;
			if (PageSize == 0)
			{
				pagesize = num;
			}
			else
			{
				pagesize = PageSize;
			}
			ds=gt.NewsByBigClassIdAndisImageNewsAndPassed(GradeId,-1,bigClassPkId,CurrentPage,pagesize,1);
			DataView myDataView=new DataView();			
			myDataView.Table=ds.Tables["table"];			
			int width=0;
			int totalWidth=0;

			//绑定数据
			foreach(DataRowView drv in myDataView)
			{
				// Edits made through the DataRowView write into the fetched table, so the list
				// later binds the rewritten values.
				if(drv["useSubHeading"].ToString()=="1")
				{
					drv["intactTitle"]=drv["subheading"].ToString();
				}
				
				//图片宽度判断
				string tempString="";
				// Outer image links get a raw img tag whose onload shrinks the image to the screen
				// width less 333 pixels. Local images go through ConvertString.htmlString with the
				// upload folder.
				if(IsOuterLink(drv["imageName"].ToString()))
				{
					tempString="<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='"+drv["imageName"].ToString()+"' height="+Convert.ToInt32(drv["height"].ToString())+" width="+Convert.ToInt32(drv["width"].ToString())+" border=0>";
				}				
				else
				{
					tempString=ConvertString.htmlString(PathPrefix,drv["imageName"].ToString(),Convert.ToInt32(drv["height"].ToString()),Convert.ToInt32(drv["width"].ToString()),Config.uploadUploadFiles);
				}

				//显示发表时间、作者、访问次数
				if(Config.IsShowinfo)
				{
					// The caption shows release time, author and visit count when
					// Config.IsShowinfo is on; otherwise it repeats the title.
					drv["about"]="发表时间："+drv["updateTime"].ToString()+"  作者："+drv["Author"].ToString()+"  访问次数："+drv["click"].ToString();
				}
				else
				{
					drv["about"]=drv["intactTitle"].ToString();
				}					
				
				if(drv["imageName"].ToString()!="")
				{
					// The anchor's title attribute uses the full, HTML-encoded title, because the
					// title is shortened only after this step.
					drv["imageName"]="<a target=_blank href="+PathPrefix+"newsInfo.aspx?pkId="+drv["pkId"].ToString()+" title=\""+HttpUtility.HtmlEncode(drv["intactTitle"].ToString())+"\" >"+tempString+"</a>";
				}

				//缩略标题
				drv["intactTitle"]=GetSubString(drv["intactTitle"].ToString(),Convert.ToInt32(drv["width"].ToString()));
				
				// width counts the items and totalWidth sums their image widths for the column
				// count.
				width++;
                totalWidth += Convert.ToInt32(drv["width"].ToString());
			}

			//设置列数
			int calculateColumns=0;
			if(width!=0)
			{
				// Columns = Width / (average image width + 10), in integer math. For example,
				// Width 600 and three 140-pixel images give 1800 / 450 = 4. With no rows the
				// division is skipped and the count stays 0.
				calculateColumns=(Width*width)/(totalWidth+width*10);
			}

			newsGrid.RepeatColumns=calculateColumns;
			newsGrid.DataSource=myDataView;
			newsGrid.RepeatDirection=System.Web.UI.WebControls.RepeatDirection.Horizontal;
			
			// this.DataBind binds the whole control, and newsGrid gets its data through this call.
			this.DataBind();

			rowCount=myDataView.Count;
		
			// The more link follows the same rule as the list modules: a full page, no paging, a
			// layout template and a "more" image.
			if(rowCount==num)
			{
				if(PageSize==0 && layoutTemplateId!=0 && topMoreInfoImageVar!="")
				{				
					more.Visible=true;				
					more.Text=ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
					more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&"+"bigClassPkId="+bigClassPkId;
				}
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
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		private void InitializeComponent()
		{    
		}
		#endregion


		/// <summary>
		/// Same positional parsing as the other modules. Only indexes 0 to 8 and 14 are read, so at
		/// least 15 entries are needed, and index 5 is kept as given.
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
			BgPic=values[5];
			CurrentPage=Convert.ToInt32(values[6]);
			PageSize=Convert.ToInt32(values[7]);
			Department=Convert.ToInt32(values[8]);
			topMoreInfoImageVar=values[14];
		}
	}
}
