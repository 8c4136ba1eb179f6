/*
 * Shows one big class's image news as a single row of linked images. On the first request,
 * getAparams reads the settings by position from itemParameters, and GetCssName picks the CSS
 * class. init loads one page of image news and prepares each row: it may swap in the subheading,
 * build the image tag, fill the "about" text, wrap the image in a link to newsInfo.aspx and
 * shorten the title. It then binds every row into a single row of columns and shows the "more"
 * link when a full page came back.
 */
namespace web.Module
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;
	using ConvertString = webBase.ConvertString;

	/// <summary>
	///		scrollPicNews 的摘要说明。
	/// </summary>
	public class scrollPicNews : ModuleBase
	{
		public string titlePic;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;
		public int Width;
		public int bigClassPkId;
		public int num;
		public string flagPic;											//大图像文件名
		public string BgPic;											
		public int CurrentPage;
		public int Department;											//部门
		public int PageSize;
		public int layoutTemplateId;
		protected string topMoreInfoImageVar;
		protected string scrollPicNewsCss;
		protected System.Web.UI.WebControls.DataList newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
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

            // Column 7 of the first big class row, read by position; if the row is missing, this
            // throws.
            scrollPicNewsCss = bigClassName.Tables[0].Rows[0][7].ToString();

            if (scrollPicNewsCss.Trim() == string.Empty || scrollPicNewsCss.Trim() == null)
            {
                scrollPicNewsCss = "news";
            }
        }

		private void init()
		{
			//flagPic
			titlePic=flagPic;

			DataAccess.GetData	getData=new DataAccess.GetData();
			DataSet	ds=new DataSet();
			int	PageSizeVar;
			int	NUM;
			// A PageSize of 0 means the module capacity num is used as the page size.
			if(PageSize==0)
			{
				PageSizeVar=num;
			}
			else
			{
				PageSizeVar=PageSize;
			}
			ds=getData.NewsByBigClassIdAndisImageNewsAndPassed(GradeId,-1	,bigClassPkId,CurrentPage,PageSizeVar,1);
			DataView				dataView=new DataView();
			dataView.Table=ds.Tables["table"];
		
			int	widthCount=0;
			int	width=0;
			foreach(DataRowView rowView in dataView) 
			{
				// A useSubHeading value of "1" replaces the title with the subheading before it is
				// used for the link title and for shortening.
				if(rowView["useSubHeading"].ToString()=="1")
				{
					rowView["intactTitle"]=rowView["subheading"].ToString();
				}
				string	imageNameString="";
				// When IsOuterLink returns true, the image URL goes straight into an IMG tag that
				// shrinks itself to the screen width minus 333 pixels. Otherwise htmlString builds
				// the tag under the upload folder.
				if(IsOuterLink(rowView["imageName"].ToString()))
				{
					imageNameString="<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='"+HttpUtility.HtmlAttributeEncode(rowView["imageName"].ToString())+"' height="+ Convert.ToInt32(rowView["height"].ToString()) + " width=" + Convert.ToInt32(rowView["width"].ToString()) + " border=0>";
				}
				else
				{
					imageNameString=ConvertString.htmlString(PathPrefix,rowView["imageName"].ToString(),Convert.ToInt32(rowView["height"].ToString()),Convert.ToInt32(rowView["width"].ToString()),Config.uploadUploadFiles);
				}
			
				//判断是否显示详细信息
				if(webBase.Config.IsShowinfo)
				{
					rowView["about"] = "发表时间：" + rowView["updateTime"].ToString() + "  作者：" + rowView["Author"].ToString() + "  访问次数：" + rowView["click"].ToString();
				}
				else
				{
					rowView["about"] = rowView["intactTitle"].ToString();
				}

				// The link is added only when an image name exists; rows without one keep an empty
				// imageName.
				if(rowView["imageName"].ToString()!="")
				{
					rowView["imageName"]="<a target=_blank href="
											+PathPrefix+"newsInfo.aspx?pkId="+ rowView["pkId"].ToString() +" title=\""
											+ HttpUtility.HtmlAttributeEncode(rowView["intactTitle"].ToString())  
											+ "\" >"+imageNameString
											+"</a>";
				}
				// Shortening runs after the link's title attribute was built, so the tooltip keeps
				// the full title.
				rowView["intactTitle"]=GetSubString(rowView["intactTitle"].ToString(),Convert.ToInt32(rowView["width"].ToString()));
			
				widthCount++;
				width=width+Convert.ToInt32(rowView["width"].ToString());
			}
			if (widthCount!=0)
			{
				NUM=(Width*widthCount/(width + widthCount*10));
			}
			// One column per returned row puts every item in a single row.
			newsGrid.RepeatColumns = ds.Tables[0].Rows.Count;
			newsGrid.DataSource=dataView;
			// Binds the whole control, so newsGrid and any binding expressions in the markup are
			// filled here.
			this.DataBind();

			int countForDataView=dataView.Count;
			// Same rule as in GamePicList: "more" appears only for a full page with paging off, a
			// layout template set and an image name given. The folder path here has no trailing
			// slash.
			if (countForDataView == num&&PageSize==0&&layoutTemplateId!=0&&topMoreInfoImageVar!="")
			{
				more.Visible = true;
				more.Text = ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage");
				more.NavigateUrl ="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
			}
		} //end Function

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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		/// <summary>
		/// Positional "name=value@..." format; position 14 is read, so fewer than 15 pairs throws.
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
			Department=Convert.ToInt32(substr1[8]);
			topMoreInfoImageVar=substr1[14];
		}
	}
}
