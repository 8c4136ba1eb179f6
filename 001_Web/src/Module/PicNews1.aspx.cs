/*
 * Renders one page of image news for a single big class as a DataList, on the first request only.
 * Page_Load first runs getAparams, which fills the layout fields from the '@'-separated settings
 * in itemParameters. It then runs GetCssName, which reads the class's CSS name, and then init.
 * init fetches the passed news and rewrites each row's title and image into HTML before binding.
 * After binding, it trims and extends each item's title and description to fit the item's width
 * and height.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess;
using webBase;

namespace web.Module
{
	public class PicNews1 : ModuleBase
	{
		
		/// <summary>
		/// Image file for the "more" link, taken from settings position 14; an empty string keeps
		/// the link hidden.
		/// </summary>
		protected string topMoreInfoImageVar;
		public string titlePic;
		/// <summary>
		/// Total pixel width of one item; the description gets Width minus the picture width.
		/// </summary>
		public int Width;
		public int bigClassPkId;
		/// <summary>
		/// Item count used when PageSize is 0; the number of returned rows is also compared with it
		/// to decide whether to show the "more" link.
		/// </summary>
		public int num;
		//传进由频道管理设定的展示图片尺寸及发布日期、部门、点击率
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		//传进由频道管理设定的展示图片尺寸及发布日期、部门、点击率

		//用于 新闻的 类型  是 图片 还是 图文
		//html  或  image 

		public string flagPic;
		public string BgPic;

		//分页参数
		public int CurrentPage;
		//根据用户而得到的业务主管部门
		public int Department;

		public int PageSize;
		
		public int layoutTemplateId;

		protected System.Web.UI.WebControls.Label ClickLabel;
		protected System.Web.UI.WebControls.DataList newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// Must run first, because GetCssName and init both read bigClassPkId and the other
				// fields it sets.
				getAparams();
                GetCssName();

				init();
			}//
		}//Page_Load
        /// <summary>
        /// Takes column 7 of the big class's first row as the CSS name and falls back to "news"
        /// when it is blank; a missing row throws.
        /// </summary>
        private void GetCssName()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = gd.BigClassByPkId(bigClassPkId);
            PicNews1Css = ds.Tables[0].Rows[0][7].ToString();
            if (this.PicNews1Css.Trim() == string.Empty || this.PicNews1Css.Trim() == null)
            {
                PicNews1Css = "news";//default
            }
        }
		private void init()
		{
      titlePic=flagPic;
			int newsCount;


			//分页 各个参数的设定 当前页 每页 大小 等等。。
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			int tmpPageSize;
			// PageSize 0 means unpaged module mode, so num items are fetched; for example PageSize
			// 0 and num 6 gives 6.
			if(PageSize==0)
			{
                tmpPageSize = num;
			}else
			{
				tmpPageSize=PageSize;
			}
            
			ds = gd.NewsByBigClassIdAndisImageNewsAndPassed(
				GradeId, 
				-1, 
				bigClassPkId, 
				CurrentPage, tmpPageSize, 1);
			
			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
          
			
			int looptime = 0;
			int txtWidth = 0;
			foreach (DataRowView rv in dv)
			{
			    // When useSubHeading is "1" the subheading replaces intactTitle, so the link
			    // tooltip, the about text and the item title all show it.
			    if (rv["useSubHeading"].ToString() == "1")
			    {
			        rv["intactTitle"] = rv["subheading"].ToString();
			    }
			    

				string tmpPicture = "";
                // An outside image is written as a raw IMG whose onload shrinks it to the screen
                // width minus 333; local images are built by ConvertString.htmlString from the
                // upload folder.
                if (IsOuterLink(rv["imageName"].ToString()))
                {
                    tmpPicture = "<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='" + rv["imageName"].ToString() + "' height=" + Convert.ToInt32(rv["height"].ToString()) + " width=" + Convert.ToInt32(rv["width"].ToString()) + " border=0>";
                }
                else
                {
                    tmpPicture = ConvertString.htmlString(PathPrefix
                    , rv["imageName"].ToString()
                    , Convert.ToInt32(rv["height"].ToString())
                    , Convert.ToInt32(rv["width"].ToString())
                    , Config.uploadUploadFiles);

                }
				// about keeps the full title, because the bound title link is shortened later.
				rv["about"] = rv["intactTitle"].ToString();

				// Rows without an image stay empty; the others become a link to newsInfo.aspx with
				// the HTML-encoded title as its tooltip.
				if (rv["imageName"].ToString() != "")
				{
				    rv["imageName"] =
				        "<a target=_blank href=" +
				        PathPrefix +
				        "newsInfo.aspx?pkId=" +
				        rv["pkId"].ToString() +
				        " title=\"" +
				        System.Web.HttpUtility.HtmlEncode(rv["intactTitle"].ToString()) +
				        "\" >" + tmpPicture + "</a>";

				}
	
				
				looptime += 1;
				txtWidth += Convert.ToInt32(rv["width"].ToString()) + 170 ;
			}

			


			newsGrid.DataSource = dv;
			newsGrid.RepeatDirection = RepeatDirection.Vertical;

			int num1 = 0;

			// Binds the whole control tree, newsGrid included; the item controls read below only
			// exist after this call.
			this.DataBind();
			newsCount = dv.Count;
			
			// The link shows only for a full unpaged batch with a template id and an image set;
			// for example, with num 6 and 6 rows back, it appears.
			if (newsCount == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "") //add for more
			{
				more.Visible=true;

				more.Text =ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
				
				more.NavigateUrl = @"../moreInfo.aspx?"  + //  更多的链接
                    "layoutTemplateId=" + layoutTemplateId  +
					"&bigClassPkId=" + bigClassPkId;
			} //add for more
     
			// Each item's WidthLabel, HeightLabel and ClickLabel must hold integers, or Convert
			// throws.
			foreach (System.Web.UI.WebControls.DataListItem ww in newsGrid.Items )
			{
				int titleWitdh=0;
				int titleHight=0;
				

				String titleTxt="";
				string title="";
				string descriptTxt="";
				int descriptWidth=0;
				int descriptClicktime=0;

				titleTxt=((HyperLink)ww.FindControl("intactTitle")).Text.Trim();
				titleWitdh=Convert.ToInt32(((Label)ww.FindControl("WidthLabel")).Text.Trim());
				
				titleHight=Convert.ToInt32(((Label)ww.FindControl("HeightLabel")).Text.Trim());
				descriptTxt=((HyperLink)ww.FindControl("descript")).Text.Trim();
				descriptClicktime=Convert.ToInt32(((Label)ww.FindControl("ClickLabel")).Text.Trim());
				
				//计算描述的宽度
				descriptWidth=Width-titleWitdh;

				// This estimates 12 px per character and 24 px per line. With Width 400 and a 150
				// px picture, descriptWidth is 250, and 300 characters give 3600/250=14, times 24
				// is 336. If that exceeds a height of 120, the text is cut to 120*250/13/25=92
				// characters plus "...".
				if(descriptWidth>0 && descriptTxt.Length*12/descriptWidth*24>titleHight)
				{

					descriptTxt=descriptTxt.Substring(0,titleHight*descriptWidth/13/25)+"...";
				}

				// A title wider than the picture at 12 px per character keeps width/15 characters;
				// a 150 px picture keeps 10.
				if(titleTxt.Length*12>titleWitdh)
				{
					title=titleTxt.Substring(0,titleWitdh/15)+"...";
					((HyperLink)ww.FindControl("intactTitle")).Text=title;
				}

				// The indent is added after truncation, so it does not count against the size
				// estimate.
				descriptTxt="&nbsp;&nbsp;&nbsp;&nbsp;"+descriptTxt;

				//判断是否需要显示
				if(click==1)
				{

					descriptTxt=descriptTxt+"&nbsp;<font color='#cc0000'>"+descriptClicktime+"</font>&nbsp;";

				}

				if(releaseDepartmentVar==1)
				{
					descriptTxt=descriptTxt+"<font color='#cc0000'>"+((Label)ww.FindControl("depart")).Text+"</font>&nbsp;";
				}
				
				// The nonzero value also selects the format passed to ConvertDate.
				if(releaseDateVar!=0)
				{
					descriptTxt=descriptTxt+"<font color='#cc0000'>"+ConvertDate(((Label)ww.FindControl("time")).Text,releaseDateVar)+"</font>";
				}


				// A negative width skipped the truncation above and is clamped here, because the
				// control width cannot be negative.
				if(descriptWidth<0)
				{
					descriptWidth=0;
				}
				//判断是否需要显示
				((HyperLink)ww.FindControl("descript")).Text=descriptTxt;
				((HyperLink)ww.FindControl("descript")).Width=descriptWidth;
				
				//判断是否需要显示发布日期等信息
				if(Config.IsShowinfo)
				{				
				((HyperLink)ww.FindControl("intactTitle")).ToolTip="发表时间："+ds.Tables["table"].Rows[num1]["updateTime"].ToString()+"  作者："+ds.Tables["table"].Rows[num1]["Author"].ToString()+"  访问次数："+ds.Tables["table"].Rows[num1]["click"].ToString();
				}
				else
				{
					((HyperLink)ww.FindControl("intactTitle")).ToolTip=titleTxt;
				}
				
				// num1 pairs each DataList item with the table row at the same index, so it relies
				// on items being bound in row order.
				num1++;
			}
		}//init()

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
		/// Splits the settings on '@' and each entry on '='. Values are used by position and their
		/// names are ignored. Positions 0 to 10 and 14 are read, so fewer than 15 entries, or an
		/// entry without '=', throws.
		/// </summary>
		private void getAparams()
		{

			string parameters=itemParameters.Text.Trim();

			string[] tempArray1; //固定的分割
			int num=0;
			string[] tempArray2;
			string[] tempArray3;
			string[] tempArray4;

			tempArray1=parameters.Split('@');
			num=tempArray1.Length;
			tempArray2=new string[num];
			tempArray3=new string[num];


			for(int ii=0;ii<tempArray1.Length; ii++)
			{
				string tmpStr=tempArray1[ii];
				tempArray4=tmpStr.Split('=');
				
				tempArray2[ii]=tempArray4[0];
				tempArray3[ii]=tempArray4[1];
			}//for

			Width=Convert.ToInt32(tempArray3[0]);
			bigClassPkId=Convert.ToInt32(tempArray3[1]);
			// The prefix is needed because the local num shadows the field.
			this.num = Convert.ToInt32(tempArray3[2]);
			layoutTemplateId= Convert.ToInt32(tempArray3[3]);
			flagPic = tempArray3[4];
			BgPic = tempArray3[5];
			CurrentPage = Convert.ToInt32(tempArray3[6]);
			PageSize= Convert.ToInt32(tempArray3[7]);
			releaseDateVar= Convert.ToInt32(tempArray3[8]);
			releaseDepartmentVar= Convert.ToInt32(tempArray3[9]);
			click= Convert.ToInt32(tempArray3[10]);

		    
            topMoreInfoImageVar = tempArray3[14];
		}
        /// <summary>
        /// CSS class name for the module, set by GetCssName.
        /// </summary>
        protected string PicNews1Css;
    
	}
}
