/*
 * Builds a scrolling news list for one big class. The order is getAparams, then GetCssName, then
 * init: getAparams parses sixteen positional parameters, GetCssName reads the CSS prefix for that
 * class, and init binds the news grid and reworks each row. For normal rows, Width acts as a
 * shared running pixel budget: the picture, department, date, hit count and flag images are
 * subtracted from it, and the title is cut to what remains. Rows marked as plain URL instead show
 * listTitle with its currenturl placeholders pointed at newsinfo.aspx.
 */
namespace web.Module 
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using webBase;

	/// <summary>
	///		scrollUpNews 的摘要说明。
	/// </summary>
    public partial class scrollUpNews : ModuleBase
	{
          /// <summary>
          /// Copied from flagPic in init. A non-empty value shows grid column 0 and reserves that
          /// picture's width plus 6.
          /// </summary>
          public String titlePic;   // $titlePic$    --> <img src='$module.path$blueTop2.gif'  >
          /// <summary>
          /// Starts as the configured width. init overwrites it with each row's remaining title
          /// budget, while Width1 keeps the original.
          /// </summary>
          public int Width;  //$Width$  --> width = '$Width$'  
          /// <summary>
          /// Set in init to 12 pixels per configured row and written into the demoUpNews style.
          /// </summary>
          public int Height;  //$Height$  --> height = '$Height$'  
          public int Width1; 

          public int num; 
          public string flagPic; 
          public string BgPic;   // ...Bg.gif 
          public int CurrentPage; 
          public int PageSize; 
          public int layoutTemplateId ;
          public int bigClassPkId ;
 	
        // 以下的定制行用于控件装入 
        protected int  releaseDateVar ;
        protected int  releaseDepartmentVar;
        protected int  click;   // 0 表示不需要访问量       1 表示要访问量
        /* 增加的程序代码 */
        protected string   newImageVar ;
        protected string   topImageVar;
        protected string   topMoreInfoImageVar;
        protected string   hotImageVar; 
        /// <summary>
        /// Prefix that GetCss combines with a number.
        /// </summary>
        protected string scrollUpNewsCss;
          
        /* 增加的程序代码 */
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // GetCssName needs bigClassPkId and init needs the parsed flags, so this order is
                // required.
                getAparams();
                GetCssName();
                init();
            }
        }

        private void GetCssName()
        {
            DataAccess.GetData da = new DataAccess.GetData();
            DataSet ds = da.BigClassByPkId(bigClassPkId);
            // Uses column 7 of the class's first row; an empty result throws at Rows[0].
            scrollUpNewsCss = ds.Tables[0].Rows[0][7].ToString();
            // A blank or whitespace-only value falls back to "news".
            if (scrollUpNewsCss.Trim() == string.Empty || scrollUpNewsCss.Trim() == null)
            {
                scrollUpNewsCss = "news";
            }
        }

        private void init () 
        {            
            // 标题
            titlePic = flagPic;
            // The grid gets the full width before any reservation.
            newsGrid.Width=Width;
            Width1=Width;
            Size size;
            // Width 300 with a 20-pixel title picture leaves 274 for each row.
            if(titlePic!="")
            {
                size=GetPictureSize(titlePic);
                newsGrid.Columns[0].Visible=true;
                Width =Width-size.Width-6; 
            }

			DataAccess.GetData GetData=new DataAccess.GetData();
			DataSet ds=new DataSet();
            int pageS;
            // A PageSize of 0 fetches num rows; otherwise PageSize rows are fetched.
            if(PageSize==0) // 表示当前页面
                pageS=num;
            else
                pageS=PageSize;
            ds = GetData.NewsByBigClassIdAndpassed (GradeId,-1 ,bigClassPkId,1,pageS,1);  // 1 为可以显示 2 不显示 3 已经被刷掉
            	
			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];

            newsGrid.DataSource=dv;
            newsGrid.DataBind();
            
            int provide=0;  // 因为有空的行
            int allNums = dv.Count;

            // 强行弄个栏目更多的链接
			if (allNums == num && PageSize == 0 && layoutTemplateId!=0)
			{
				if (topMoreInfoImageVar!="")
				{
					more.Visible=true;
					more.Text=webBase.ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
					more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
				}
			}
			// Depends on num, not on the rows returned: num 8 gives 96.
			Height=num*12;
            int currentWidth;
            string title;
            string listTitle;
            string newImage;
            int newsWidth;
            // i walks dv.Table.Rows in step with the grid items, which assumes both keep the same
            // order.
            int i=0;

            // Each row restarts from this value, so deductions never carry over between rows.
            currentWidth = Width;
            foreach(DataGridItem di in newsGrid.Items)
            {
                Width = currentWidth;
                if (titlePic == "")
                {
                    ((System.Web.UI.WebControls.Image)di.FindControl("pic")).Visible = false; 
                }

                // 如果副标题不为空
                if (di.Cells[9].Text.Trim() == "1")
                {
                    provide = 1;
                }
                else
                {
                    provide=0;
                }
                // 得到标题
                if(provide==1)
                    title = dv.Table.Rows[i]["subheading"].ToString();
                else
                    title = dv.Table.Rows[i]["intactTitle"].ToString();
                
			    listTitle=dv.Table.Rows[i]["listTitle"].ToString();
                // 发布部门
                if(releaseDepartmentVar==1)
				{
                    ((Label)di.FindControl("depart")).Visible=true;
                    // The department label's pixel width plus 6 is taken from the budget.
                    Width=Width-GetPixelOfString(((Label)di.FindControl("depart")).Text)-6;  // 减去边界宽度
				}
				
                // 发布时间      

				if(releaseDateVar==0)
					((Label)di.FindControl("time")).Visible=false;
				else 
				{
                    ((Label)di.FindControl("time")).Text=ConvertDate(((Label)di.FindControl("time")).Text,releaseDateVar);
                    Width=Width-GetPixelOfString(((Label)di.FindControl("time")).Text)-6;  // 减去边界宽度
				}

                newsWidth = 0;
                int isMarquee = 0;   // 判断是不是滚动条                    
                
                if(di.Cells[6].Text.Trim()=="1")   // 判断是不是纯 url
                {
                    isMarquee = -1;
                    // A listTitle containing "<marquee" (any case) hides the picture and gets no
                    // flag. Otherwise the two-argument showFlag appends a new or top image.
                    isMarquee = listTitle.ToLower().IndexOf("<marquee",0);
                    if (isMarquee != -1)
                    {
                        ((System.Web.UI.WebControls.Image)di.FindControl("pic")).Visible = false; 
                    }
                    else
                    {
                        newImage = showFlag(Convert.ToInt32(di.Cells[4].Text.Trim()), Convert.ToDateTime(di.Cells[5].Text.Trim()));
                        listTitle += newImage;
                    }
                    if(click==1)
                    {
                        // The hit count from cell 2 is deducted and appended in red.
                        Width=Width-GetPixelOfString(di.Cells[2].Text)-6;
                        listTitle = listTitle +" <font color='#cc0000'>"+di.Cells[2].Text+"</font>";
                    }
                     
                    listTitle = Regex.Replace(listTitle, "http://currenturl/" , PathPrefix+"newsinfo.aspx?pkId="+di.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
					listTitle = Regex.Replace(listTitle, "http://currenturl" , PathPrefix+"newsinfo.aspx?pkId="+di.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
					listTitle = Regex.Replace(listTitle, "currenturl" , PathPrefix+"newsinfo.aspx?pkId="+di.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
							
                    ((HyperLink)di.FindControl("intactTitle")).NavigateUrl="";
                    ((HyperLink)di.FindControl("intactTitle")).Text=listTitle;
                    if(Width<30)
                        Width=30;
                }
                else
                {
                    if(click==1)
                    {
                       Width=Width-GetPixelOfString(di.Cells[2].Text)-6;
                    }
                    // Returns every applicable flag image and adds their widths into newsWidth,
                    // which starts at 0 for each row.
                    newImage=showFlag(Convert.ToInt32(di.Cells[4].Text.Trim()),Convert.ToDateTime(di.Cells[5].Text.Trim()),Convert.ToInt32(di.Cells[2].Text.Trim()),ref newsWidth);
                    
                    Width=Width-newsWidth;
                    
                    // Example: a budget of 274, minus a 60-pixel date plus 6, minus 26 for flags,
                    // leaves 182, so the title is cut to 176. The floor of 30 keeps at least 24
                    // for the title.
                    if(Width<30)
                        Width=30;
                     
                    title=GetSubString(title,Width-6);
                    
                    if(click==1)
                    {                        title = title +" <font color='#cc0000'>"+di.Cells[2].Text+"</font>";
                    }

                    // Otherwise the tooltip copies the link text as bound, before the truncated
                    // title replaces it below.
                    if(Config.IsShowinfo)
                    {
                        ((HyperLink)di.FindControl("intactTitle")).ToolTip="发表时间：" + di.Cells[5].Text.Trim()+ "  作者："+dv.Table.Rows[i]["Author"] + "  访问次数：" +di.Cells[2].Text.Trim();
                    }
                    else
                    {
                        ((HyperLink)di.FindControl("intactTitle")).ToolTip =((HyperLink)di.FindControl("intactTitle")).Text;
                    }
                    title+=newImage;

                    ((HyperLink)di.FindControl("intactTitle")).Text=title;
                }

                // A newsOpenMode of 1 opens titles in a new window; any other value opens them in
                // the same frame.
                if(webBase.Config.newsOpenMode==1)
                {
                    ((HyperLink)di.FindControl("intactTitle")).Target="_blank";
                }
				else
				{
					((HyperLink)di.FindControl("intactTitle")).Target="_self";
				}                 
				
				i++;
			}


            demoUpNews.Style.Add("height",Height.ToString());
        }


        /// <summary>
        /// Age counts as new only when strictly positive and within showNewHours, so future dates
        /// never qualify. The new image assigns beautifyWidth and the top and hot images add to it:
        /// a 20-pixel new image plus a 16-pixel top image gives 26 + 22 = 48.
        /// </summary>
        private string showFlag(int isTop, DateTime date,int click,ref int beautifyWidth)
		{
            string img = string.Empty;
			TimeSpan dd=DateTime.Now-date;
			if(dd.TotalHours>0 && dd.TotalHours<=Convert.ToDouble(Config.showNewHours) && newImageVar!="")
			{
				img="<img src="+PathPrefix+"images/subject/newImage/"+newImageVar+" border=0>";
                beautifyWidth = GetPictureSize(PathPrefix + "images/subject/newImage/" + newImageVar).Width + 6;
			}
			if(isTop==1 && topImageVar!="")
			{
                beautifyWidth +=  GetPictureSize(PathPrefix + "images/subject/topImage/" + topImageVar).Width + 6;
                img = img + "<img src=" + PathPrefix + "images/subject/topImage/" + topImageVar + " border=0>";
			}
            
			if(click>=Config.showHotClick && hotImageVar!="")
			{
                beautifyWidth += GetPictureSize(PathPrefix + "images/subject/hotImage/" + hotImageVar).Width + 6;			
                img = img + "<img src=" + PathPrefix + "images/subject/hotImage/" + hotImageVar + " border=0>";
			}
			return img;
		}

        /// <summary>
        /// New and top are exclusive, with new taking priority. Inside the new window, an empty
        /// newImageVar returns "" without checking top, and no hot image is considered.
        /// </summary>
        private string showFlag(int isTop, DateTime date) 
        {
            string img="";		
            TimeSpan dd=DateTime.Now-date;
            if(dd.TotalHours>0 && dd.TotalHours<=Convert.ToDouble(Config.showNewHours))
            {					
                img=newImageVar;
                if(img!="")
                {
                    img="<img src="+PathPrefix+"images/subject/newImage/"+img+" border=0>";
                }
            }
            else if(isTop==1)
            {
                img=topImageVar;
                if(img!="")
                {
                    img="<img src="+PathPrefix+"images/subject/topImage/"+img+" border=0>";	   
                }		
            }	
            return img;
        }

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

        /// <summary>
        /// Needs at least sixteen segments. Positions 8–10 must be numeric, position 13 is skipped,
        /// and BgPic gets the center background folder prepended.
        /// </summary>
        private void getAparams()
        {
            string itemParametersValue = itemParameters.Text.Trim();

            string[] params1 = itemParametersValue.Split('@');
            int it = params1.Length;

            string[] paramsName = new String[it];
            string[] paramsValue = new String[it];

            for (int i = 0; i < params1.Length; i++)
            {
                string itemValue = params1[i];

                string[] paramName = itemValue.Split('=');
                paramsName[i] = paramName[0];
                paramsValue[i] = paramName[1];
            }
            Width = Convert.ToInt32(paramsValue[0]);
            bigClassPkId = Convert.ToInt32(paramsValue[1]);
            num = Convert.ToInt32(paramsValue[2]);
            layoutTemplateId = Convert.ToInt32(paramsValue[3]);
            flagPic = paramsValue[4];
            BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + paramsValue[5];

            CurrentPage = Convert.ToInt32(paramsValue[6]);
            PageSize = Convert.ToInt32(paramsValue[7]);
            releaseDateVar = Convert.ToInt32(paramsValue[8]);
            releaseDepartmentVar = Convert.ToInt32(paramsValue[9]);
            click = Convert.ToInt32(paramsValue[10]);
            newImageVar = paramsValue[11];
            topImageVar = paramsValue[12];
            topMoreInfoImageVar = paramsValue[14];
            hotImageVar = paramsValue[15];

        }
        /// <summary>
        /// With scrollUpNewsCss "news" and num 2, this returns " news_2"; the leading space
        /// separates it from any class text before it.
        /// </summary>
        protected string GetCss(int num)
        {
            string cssName = " " + scrollUpNewsCss + "_" + num.ToString();
            return cssName;
        }
	}
}
