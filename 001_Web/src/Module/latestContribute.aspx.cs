/*
 * Renders a short list of approved contributions as a grid module, with its layout driven by one
 * packed parameter string. On the first request, Page_Load runs getAparams to unpack that string
 * into the fields, then GetCssName to choose the module's style class, then init to fetch rows and
 * decorate each grid item. init treats the Width field as a running pixel budget: each extra
 * column shown reduces it, and the remainder decides how far titles are cut. showFlag appends
 * markup for a new or pinned icon. getAparams has to run first because the other two read the
 * fields it sets.
 */
namespace web.Module
{
	using System;
	using System.Data;
	using System.Text.RegularExpressions;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;

	public class latestContribute : ModuleBase
	{
		#region 声明
		
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		
        public string titlePic;             //标题前置图标
		public int Width = 0;               //栏目宽度
		public int num = 0;                 //显示的条数
        public string flagPic;              //标题前置图表路径
        public string BgPic;                //背景图标
        public int CurrentPage = 0;         //翻页标记，0不允许翻页，1允许翻页；
        public int PageSize = 0;            //翻页默认条数，0表示以num为默认条数
        public int layoutTemplateId = 0;
        public int bigClassPkId = 0;
		protected int releaseDateVar = 0;         //发布时间的展现样式
        protected int releaseDepartmentVar = 0;   //是否写入发布单位
        protected int click = 0;                  //是否显示点击量
		protected string newImageVar;             //新图标
		protected System.Web.UI.WebControls.Image Image1;
		
		protected string topImageVar;             //置顶图标
		protected string topMoreInfoImageVar;      //“更多...”图标

		protected string latestContributeCss;

        #endregion


        #region 页面载入
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Postbacks skip all three steps, so parameters, style and rows are loaded only on the
			// first request.
			if(!this.IsPostBack)
			{
                // The order matters: GetCssName needs bigClassPkId and init needs every layout
                // field, and both are set here.
                getAparams(); 
                GetCssName();         
                this.init();
            }
		}

		/// <summary>
		/// 获取模块的样式表
		/// </summary>
		private void GetCssName()   
		{
			DataAccess.GetData gd = new DataAccess.GetData();
			DataSet ds = gd.BigClassByPkId(this.bigClassPkId);

            // The class name comes from column index 7 of the first row returned for bigClassPkId;
            // an empty result makes Rows[0] throw, and a blank value falls back to "news".
            latestContributeCss = ds.Tables[0].Rows[0][7].ToString();
            if(latestContributeCss.Trim()==string.Empty || latestContributeCss.Trim()==null)
            {
                latestContributeCss = "news";
            }
        }

		/// <summary>
		/// 是由用户发布新闻
		/// </summary>
		private void init()
		{
			// A non-empty flag icon turns on grid column 0 and reserves 30 pixels for it, before
			// the per-row budget is captured further down.
			titlePic = flagPic;
			newsGrid.Width = Width;
			if (titlePic != "")
			{
				newsGrid.Columns[0].Visible = true;
				Width -= 30;
			}

			DataAccess.GetData gd = new DataAccess.GetData();
			DataSet ds = new DataSet();
			int num1;

			// A PageSize of 0 makes the request size follow num; otherwise PageSize rows are
			// requested for CurrentPage.
			if (PageSize == 0)
			{
				num1 = num;
			}
			else
			{
				num1 = PageSize;
			}

			int pages = 0;

			// pages is filled by reference. The rows come back in a table named "table", which the
			// loop also reads by row index j.
			ds = gd.GetContributesByPassed(this.CurrentPage, num1, this.GradeId, this.GateId, ref pages);
			DataView myDataView = new DataView();
			myDataView.Table = ds.Tables["table"];
			newsGrid.DataSource = myDataView;
			newsGrid.DataBind();

			int j = 0;
			int count = myDataView.Count;
			// The "more" link appears only when the unpaged list came back full, a layout template
			// is set and a "more" image is configured; for example, num 8 with 8 rows shows it,
			// and 7 rows hides it.
			if (count == this.num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
			{
				more.Visible = true;
				more.Text = webBase.ConvertString.htmlString(this.PathPrefix, this.topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
				more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
			}
			
			string newsName, newsTockenName, dateStr;
            // Width is reset from oriWidth for every item so one row's deductions never carry into
            // the next; for example, 400 with a flag icon gives 370, and showing department (-40),
            // date (-60) and clicks (-30) leaves 240 for that row.
            int oriWidth = Width;
			foreach (DataGridItem dgi in newsGrid.Items)
			{
				Width = oriWidth;

				if (titlePic == "")
				{
					Image image = ((Image) (dgi.FindControl("pic")));
					image.Visible = false;
				}
                
				//显示标题
				if (dgi.Cells[9].Text.Trim() == "1")
					newsTockenName = ds.Tables["table"].Rows[j]["subheading"].ToString();
				else
					newsTockenName = ds.Tables["table"].Rows[j]["intactTitle"].ToString();
                // newsTockenName has just been taken from subheading when cell 9 is "1", otherwise
                // from the full title, while listTitle is kept as raw HTML for custom-link items.
                // Table row j must match the j-th grid item, which holds because the grid is bound
                // to the same table in order.
                newsName = ds.Tables["table"].Rows[j]["listTitle"].ToString();


                if (this.releaseDepartmentVar == 1)
                {
                    //如果写入发布单位
                    ((Label)dgi.FindControl("depart")).Visible = true;
					Width -= 40;
                }
		
				// A releaseDateVar of 0 hides the time label; any other value is passed to
				// ConvertDate as the display style and costs 60 pixels.
				if (this.releaseDateVar == 0)
				{
                    //如果不显示发布时间
					((Label)dgi.FindControl("time")).Visible = false;
				}
				else
				{
                    //显示发布时间
					((Label)dgi.FindControl("time")).Text = ConvertDate(((Label)dgi.FindControl("time")).Text, releaseDateVar);
					Width -= 60;
				}

				// A cell 6 of "1" marks a custom link: listTitle is shown as HTML without
				// truncation, and the link's own URL is cleared so that the title markup carries
				// its anchors.
				if (dgi.Cells[6].Text.Trim() == "1")
				{
                    //如果标题超链接是自定义超链接
					int i1 = -1;
					//  如果新闻标题为滚动标题(以<marquee开头)，则不显示图标
					i1 = newsName.ToLower().IndexOf("<marquee", 0);
					// Titles containing a marquee tag get neither the icon image nor a new or
					// pinned flag.
					if (i1 != -1)
					{
						((Image) (dgi.FindControl("pic"))).Visible = false;
					}
					else
					{
						// Cells 4 and 5 hold the pinned flag and the release time; Convert throws
						// if either is not a number or a date.
						string sh = showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()), Convert.ToDateTime(dgi.Cells[5].Text.Trim()));
						newsName += sh;
					}
                    //显示点击量
					if (click == 1)
					{
                        Width -= 30;
						newsName += " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
					}

					newsName = Regex.Replace(newsName,"http://currenturl/",PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
					newsName = Regex.Replace(newsName,"http://currenturl",PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
					newsName = Regex.Replace(newsName,"currenturl",PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
					((HyperLink)dgi.FindControl("intactTitle")).NavigateUrl = "";
					((HyperLink)dgi.FindControl("intactTitle")).Text = newsName;

					if (Width < 30)
					{
						Width = 30;
					}
				}
				else
				{
                	if (click == 1)
					{
                        Width -= 30;
					}

					// Each character of the class-name label is counted as 12 pixels, and the
					// budget is then floored at 30.
					Width = Width - ((Label)dgi.FindControl("BigClassNameLabel")).Text.Length * 12;
					if (Width < 30)
					{
						Width = 30;
					}
					// A title is cut when its length at 12 pixels a character exceeds the budget,
					// and Width/15 characters are kept; for example, with Width 240 a 25-character
					// title (300 > 240) keeps 16 characters plus "...". Because Width/15 is below
					// Width/12, the cut never runs past the title's length.
					if (newsTockenName.Length * 12 > Width)
					{
						newsTockenName = newsTockenName.Substring(0, Width / 15) + "...";
					}

					//显示点击量
					if (click == 1)
					{
                        newsTockenName = newsTockenName + " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
					}

					dateStr = showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()), Convert.ToDateTime(dgi.Cells[5].Text.Trim()));

					((HyperLink) dgi.FindControl("intactTitle")).ToolTip = ((HyperLink) dgi.FindControl("intactTitle")).Text;
					newsTockenName = newsTockenName + dateStr;
					((HyperLink) dgi.FindControl("intactTitle")).Text = newsTockenName;

				}					
                
                //标题超链接打开方式
				if (webBase.Config.newsOpenMode == 1)
				{
					((HyperLink) dgi.FindControl("intactTitle")).Target = "_blank";
				}
				else
				{
					((HyperLink) dgi.FindControl("intactTitle")).Target = "_self";
				}

                //记录同一列 的标题序号
				j = j + 1;

			}

		}

		/// <summary>
		/// 显示新闻标题的前置标记类型（新闻、置顶有效期内的新闻）
		/// </summary>
		/// <param name="isTop">是否置顶：1是；0否</param>
		/// <param name="date">发稿日期</param>
		/// <returns></returns>
		private string showFlag(int isTop, DateTime date)
		{
			string flag = "";
			
            //判断是否显示新闻图标
            TimeSpan ts = System.DateTime.Now - date;
			// Only items released within the last 24 hours get the new icon, and a future release
			// time gives a negative span and no icon. When both apply, the new icon takes
			// precedence over the pinned icon.
			if (ts.TotalHours > 0 && ts.TotalHours <= 24)
			{
				flag = newImageVar;
				if (flag != "")
				{
					// An empty icon file name leaves the result as an empty string instead of an
					// img tag.
					flag = @"<img src="+ this.PathPrefix+"images/subject/newImage/"+ flag +" border=0>";
				}
			}
            //判断是否显示置顶图标
			else if (isTop == 1)
			{
				flag = topImageVar;
				if (flag != "")
				{
					flag = @"<img src="+ this.PathPrefix+"images/subject/topImage/"+ flag +" border=0>";
				}
			}                
			
            return flag;

		}

		#endregion

		#region Web Form 设计器生成的代码
		override protected void OnInit(EventArgs e)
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
        /// 获取各个公共参数
        /// </summary>
        private void getAparams()
        {
            //提供给外界控制显示效果的文字
            string itemParam = itemParameters.Text.Trim();

            //解析传入的文字，取出对应的参数
            string[] param1 = itemParam.Split('@');
            // itemParameters holds '@'-separated key=value pairs, and only their positions matter
            // because the keys collected in table are never read. A segment without '=' makes
            // param2[1] throw, and at least 15 segments are needed because value[14] is read.
            int allcount = param1.Length;
            string[] table = new string[allcount];
            string[] value = new string[allcount];
            for (int d = 0; d < param1.Length; d++)
            {
                string tmp = param1[d];
                string[] param2 = tmp.Split('=');
                table[d] = param2[0];
                value[d] = param2[1];
            }

            //对所有变量赋值
            this.Width = Convert.ToInt32(value[0]);
            this.bigClassPkId = Convert.ToInt32(value[1]);
            this.num = Convert.ToInt32(value[2]);
            this.layoutTemplateId = Convert.ToInt32(value[3]);
			this.flagPic = value[4];
            this.BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + value[5];
            CurrentPage = Convert.ToInt32(value[6]);
            PageSize = Convert.ToInt32(value[7]);
			releaseDateVar = Convert.ToInt32(value[8]);
            this.releaseDepartmentVar = Convert.ToInt32(value[9]);
            click = Convert.ToInt32(value[10]);
			newImageVar = value[11].ToString();
			topImageVar = value[12].ToString();
			topMoreInfoImageVar = value[14].ToString();

        }
	}
}
