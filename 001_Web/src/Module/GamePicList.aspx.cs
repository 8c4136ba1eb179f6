/*
 * Shows a grid of image news for one big class. On the first request, getAparams reads the module
 * settings by position from itemParameters, and GetCssName picks the CSS class from the big class
 * row. init then loads one page of image news and wraps each image in a link to newsInfo.aspx. It
 * binds the rows to newsGrid, or to newsGrid1 when the URL contains "more". Finally it sets the
 * column count, shows the "more" link when a full page came back, and shortens titles to fit the
 * image width. The gamePicListImageWidth and GamePicListImageHeight query-string values, when
 * positive, override each image's own size.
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
	///		GamePicList 的摘要说明。
	/// </summary>
	public class GamePicList : ModuleBase
	{
		protected System.Web.UI.WebControls.DataList newsGrid;
		protected System.Web.UI.WebControls.DataList newsGrid1;
		protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.WebControls.TextBox itemParameters;
		
		/// <summary>
		/// Copied from flagPic in init; when empty, the "pic" image in each newsGrid item is
		/// hidden.
		/// </summary>
		public string titlePic;
		public int Width;
		public int bigClassPkId;
		/// <summary>
		/// Item capacity taken from position 2; it is used as the page size when PageSize is 0 and
		/// is compared with the row count to decide whether to show "more".
		/// </summary>
		public int num;
		public string flagPic;											//大图像文件名
		public string BgPic;											
		public int CurrentPage;
		public int Department;											//部门
		public int PageSize;
		public int layoutTemplateId;
		protected string topMoreInfoImageVar;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string gamePicListCss;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// All loading and binding happens only on the first request; a postback runs none of
			// it.
			if (!IsPostBack) 
			{
				getAparams();
			    GetCssName();
				init();
			}
		}

        private  void GetCssName()
        {
            DataAccess.GetData getData = new DataAccess.GetData();

            DataSet bigClassName = getData.BigClassByPkId(bigClassPkId);

            // Reads column 7 of the first row by position; if no big class row exists for
            // bigClassPkId, Rows[0] throws.
            gamePicListCss = bigClassName.Tables[0].Rows[0][7].ToString();

            if (gamePicListCss.Trim() == string.Empty || gamePicListCss.Trim() == null)
            {
                // An empty or all-blank value falls back to "news".
                gamePicListCss = "news";
            }
        }

		private void init()
		{
			//flagPic
			titlePic=flagPic;
			newsGrid.Width = Width;
			DataAccess.GetData	getData=new DataAccess.GetData();
			DataSet	ds=new DataSet();
			int	PageSizeVar;
			// A PageSize of 0 means no paging setting, so the module capacity num is used as the
			// page size.
			if(PageSize==0)
			{
				PageSizeVar=num;
			}
			else
			{
				PageSizeVar=PageSize;
			}
			ds=getData.NewsByBigClassIdAndisImageNewsAndPassed(GradeId,GateId,bigClassPkId,CurrentPage,PageSizeVar,1);
			DataView				dataView=new DataView();
			dataView.Table=ds.Tables["table"];
		
			int	widthCount=0;
			int	width=0;
			foreach(DataRowView rowView in dataView) 
			{
                // about is set to the full title.
                rowView["about"] = rowView["intactTitle"].ToString();

				if(rowView["imageName"].ToString()!="")
				{
					// A positive query-string width scales every image to the query-string width
					// and height. Otherwise each row's own height and width columns are used.
					if(GamePicListImageWidth>0)
					{
						// The title attribute is HTML-attribute-encoded; the href value is written
						// without quotes.
						rowView["imageName"]="<a target=_blank href="+PathPrefix+"newsInfo.aspx?pkId="
											+  rowView["pkId"].ToString() +" title=\""+ HttpUtility.HtmlAttributeEncode(rowView["intactTitle"].ToString())  
											+ "\" >"+ webBase.ConvertString.htmlString(PathPrefix,rowView["imageName"].ToString(),GamePicListImageHeight,GamePicListImageWidth,webBase.Config.uploadUploadFiles)
											+"</a>";
					}
					else
					{
						rowView["imageName"]="<a target=_blank href="+PathPrefix+"newsInfo.aspx?pkId="+ rowView["pkId"].ToString() +" title=\""
							+ HttpUtility.HtmlAttributeEncode(rowView["intactTitle"].ToString())  
							+ "\" >"+ webBase.ConvertString.htmlString(PathPrefix,rowView["imageName"].ToString(),Convert.ToInt32(rowView["height"].ToString()),Convert.ToInt32(rowView["width"].ToString()),webBase.Config.uploadUploadFiles)
							+"</a>";
					}
				}
			
				widthCount++;
				// The width column of every row is added here, including rows without an image, to
				// get the average width used below.
				width=width+Convert.ToInt32(rowView["width"].ToString());
			}
			// A case-sensitive match of "more" anywhere in the URL sends the rows to newsGrid1
			// instead of newsGrid.
			if(!System.Text.RegularExpressions.Regex.IsMatch(Request.Url.ToString(),"more"))
			{
				newsGrid.DataSource=dataView;
				newsGrid.DataBind();
			}
			else
			{
				newsGrid1.DataSource =dataView;
				newsGrid1.DataBind();
			}
			if(widthCount >0)
			{
				if(GamePicListImageWidth > 0)
				{
					// Only newsGrid's column count is set, using integer division with 8 pixels
					// added per column. For example, Width 600 and image width 100 gives 600/108 =
					// 5 columns. Without the override, row widths 120 and 80 average to 100, which
					// also gives 5.
					newsGrid.RepeatColumns =Width / (GamePicListImageWidth + 8);
				}
				else
				{
					newsGrid.RepeatColumns =Width / ((width / widthCount) + 8);
				}
			}
			int countForDataView=dataView.Count;
			// "more" appears only when a full page came back with paging off, a layout template
			// set and an image name given. For example, num 8 with 8 rows shows it, while 7 rows
			// does not.
			if (countForDataView == num&&PageSize==0&&layoutTemplateId!=0&&topMoreInfoImageVar!="")
			{
				more.Visible = true;
				more.Text = ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
				more.NavigateUrl ="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
			}
			// Allows about 13 pixels per character. For example, a 12-character title in a
			// 120-pixel image gives 156 > 120, so the title is cut to 120/15 = 8 characters plus
			// "...". The full title goes into the tooltip.
			foreach(DataListItem item in newsGrid.Items)
			{
				int	width_Image=0;
				string	substr="";
				string	substr1="";
				substr=((HyperLink)item.FindControl("intactTitle")).Text.Trim();
				// Convert.ToInt32 throws FormatException if any of these labels renders empty
				// text.
				width_Image = System.Convert.ToInt32(((Label)item.FindControl("WidthLabel")).Text.Trim()) ;
				int	height_Image=Convert.ToInt32(((Label)item.FindControl("HeightLabel")).Text.Trim());
				int	GB_Image=Convert.ToInt32(((Label)item.FindControl("ClickLabel")).Text.Trim());
				if(titlePic=="") 
				{
					((System.Web.UI.WebControls.Image)item.FindControl("pic")).Visible=false;
				}
                if (substr.Length * 13 > width_Image)
                    substr1 = substr.Substring(0, width_Image / 15) + "...";
                else
                    substr1 = substr;
				((HyperLink)item.FindControl("intactTitle")).Text=substr1;
				((HyperLink)item.FindControl("intactTitle")).ToolTip=substr;

			}

			foreach(DataListItem item in newsGrid1.Items)
			{
				int	width_Image=0;
				string	substr="";
				string	substr1="";
				substr=((HyperLink)item.FindControl("intactTitle1")).Text.Trim();
				width_Image=Convert.ToInt32(((Label)item.FindControl("WidthLabel1")).Text.Trim()) ;
				int	height_Image=Convert.ToInt32(((Label)item.FindControl("HeightLabel1")).Text.Trim());
				int	GB_Image=Convert.ToInt32(((Label)item.FindControl("ClickLabel1")).Text.Trim());
                // newsGrid1 allows 10 extra pixels. For example, a 10-character title at width 120
                // gives 130, which is not more than 130, so the title is kept whole.
                if (substr.Length * 13 > (width_Image + 10))
                    substr1 = substr.Substring(0, width_Image / 15) + "...";
                else
                    substr1 = substr;
				((HyperLink)item.FindControl("intactTitle1")).Text=substr1;
				((HyperLink)item.FindControl("intactTitle1")).ToolTip=substr;

			}
		}//end Function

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
		/// Expects "name=value" pairs joined by '@' and uses only the values, by position. It reads
		/// positions 0 to 10 and 14, so fewer than 15 pairs throws. A pair without '=' throws at
		/// sssArray[1].
		/// </summary>
		private void getAparams()
		{
			string	iph=itemParameters.Text.Trim();
			string[]	iphArray=iph.Split(new char[]{'@'});
			int	fd=iphArray.Length;
			string[]	substr=new string [fd];
			string[]	substr1=new string [fd];
			for(int i=0;i<iphArray.Length;i++) 
			{
				string	sss=iphArray[i];
				string[]	sssArray=sss.Split(new char[]{'='});
				substr[i]=sssArray[0];
				substr1[i]=sssArray[1];
			}
			Width=Convert.ToInt32(substr1[0]);
			bigClassPkId=Convert.ToInt32(substr1[1]);
			num=Convert.ToInt32(substr1[2]);
			layoutTemplateId=Convert.ToInt32(substr1[3]);
			flagPic=substr1[4];
			BgPic=substr1[5];
			CurrentPage=Convert.ToInt32(substr1[6]);
			PageSize=Convert.ToInt32(substr1[7]);
			releaseDateVar=Convert.ToInt32(substr1[8]);
			releaseDepartmentVar=Convert.ToInt32(substr1[9]);
			click=Convert.ToInt32(substr1[10]);
			topMoreInfoImageVar=substr1[14];
		}

		private int GamePicListImageWidth
		{
			get
			{
				int returnValue = 0;
				try
				{
					// A missing key makes ToString throw on null, and a non-numeric value makes
					// Convert throw; the catch turns both into 0, which means no override.
					returnValue = Convert.ToInt32(Request.QueryString["gamePicListImageWidth"].ToString().Trim());
				}
				catch
				{
					returnValue = 0;
				}

				return returnValue;
			}
		}

		private int GamePicListImageHeight
		{
			get
			{
				int returnValue = 0;
				try
				{
					// Same fallback to 0 as the width; this height is used only when the width
					// override is positive.
					returnValue = Convert.ToInt32(Request.QueryString["GamePicListImageHeight"].ToString().Trim());
				}
				catch
				{
					returnValue = 0;
				}
				return returnValue;
			}
		}
	}
}
