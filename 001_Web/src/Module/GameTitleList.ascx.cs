/*
 * Renders one big class's news titles as a list inside a user control. On the first request it
 * parses a positional parameter string from a hidden text box, reads the class's CSS name, then
 * loads one page of approved news and binds it to a DataList. It then walks the bound items in
 * step with the source rows and rewrites each title. A title is either an HTML short title with
 * its placeholder links filled in, or a heading cut to fit the column width, followed by flag
 * images. Calls run in the order getAparams, GetCssName, init, because the later two read fields
 * the parser sets.
 */
namespace web.Module
{
    using DataAccess;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using webBase;


    /// <summary>
    ///GameTitleList 的摘要说明
    /// </summary>
    public class GameTitleList : ModuleBase
    {
        protected System.Web.UI.WebControls.DataList gameTitleListGrid;
        protected System.Web.UI.WebControls.HyperLink more;
        /// <summary>
        /// Hidden box holding the control's settings as name=value pairs joined by '@'; only each
        /// value's position matters.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox itemParameters;        
        public string titlePic;				//标题头图片
        public int Width = 0;						//该模块栏总宽度
        public int num = 0;							//List每次显示的行数（num条新闻）
        public string flagPic;					//列表栏右边的图片
        public string BgPic;						//内容栏的背景图片
        public int CurrentPage = 0;					//更多中 该模块List分页时当前页码
        public int PageSize = 0;						//更多中 该模块List分页时每页显示的记录数（新闻条数）
        /// <summary>
        /// Must be nonzero for the "more" link to show; it is also passed in that link's query
        /// string.
        /// </summary>
        public int layoutTemplateId = 0;
        public int bigClassPkId = 0;
        protected int releaseDateVar;
        protected int releaseDepartmentVar;
        protected int click;
        protected string newImageVar;
        protected System.Web.UI.WebControls.Image Image1;
        protected string topImageVar;
        protected string topMoreInfoImageVar;
        protected string hotImageVar;
        /// <summary>
        /// A value of 1 cuts titles to interceptNums characters; any other value cuts by the pixel
        /// width instead.
        /// </summary>
        protected int userIntercept;
        protected int interceptNums;
        /// <summary>
        /// CSS class name taken from column 7 of the big class row; it becomes "news" when that
        /// column is blank.
        /// </summary>
        protected string gameTitleListCss;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Settings are parsed and the list is bound only on the first load; postbacks rely on
            // the control's saved state.
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }
        }

        private void GetCssName()
        {
            GetData getData = new GetData();
            System.Data.DataSet ds = getData.BigClassByPkId(bigClassPkId);
            // Needs at least one row for bigClassPkId, or Rows[0] throws; a DBNull value becomes
            // an empty string here and falls back to "news".
            gameTitleListCss = ds.Tables[0].Rows[0][7].ToString();
            if (gameTitleListCss.Trim() == string.Empty || gameTitleListCss.Trim() == null)
            {
                gameTitleListCss = "news";
            }
        }
        private void init()
        {
            titlePic = flagPic;
            gameTitleListGrid.Width = Unit.Pixel(Width);
            GetData getData = new GetData();
            System.Data.DataSet ds = new DataSet();
            int num1;
            // A nonzero PageSize means the paged "more" view, so it sets the row count; otherwise
            // the plain list count num is used.
            if (PageSize == 0)
            {
                num1 = num;
            }
            else
            {
                num1 = PageSize;
            }
            ds = getData.NewsByBigClassIdAndpassed(GradeId, GateId, bigClassPkId, CurrentPage, num1, 1);
            System.Data.DataView dv = new System.Data.DataView();
            dv.Table = ds.Tables["table"];
            gameTitleListGrid.DataSource = dv;
            gameTitleListGrid.DataBind();

            // A case-sensitive match anywhere in the URL switches to a four-column grid, each cell
            // 25% wide, with no separators.
            if (System.Text.RegularExpressions.Regex.IsMatch(Request.Url.ToString(), "more"))
            {
                gameTitleListGrid.RepeatLayout = RepeatLayout.Table;
                gameTitleListGrid.RepeatColumns = 4;
                gameTitleListGrid.ItemStyle.Width = Unit.Percentage(25);
                gameTitleListGrid.SeparatorTemplate = null;
            }

            int count = dv.Count;
            // A full list (count equal to num) on the unpaged view suggests more rows exist, so
            // only then is the link shown.
            if (count == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
            {
                more.Visible = true;
                more.Text = ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
            }

            int i = 0;
            // Width is reused as a per-item working width and is restored from this copy at the
            // start of each item.
            int intactTitleWidth = Width;

            string listTitle, subHeading;
            // Items are matched to rows by the counter i, so this relies on the DataList keeping
            // the DataView's row order.
            foreach (DataListItem item in gameTitleListGrid.Items)
            {
                Width = intactTitleWidth;
                if (titlePic != "")
                {
                    Size size = GetPictureSize(titlePic);
                    System.Web.UI.WebControls.Image gameTitlePic = (System.Web.UI.WebControls.Image)item.FindControl("gameTitlePic");
                    gameTitlePic.Visible = true;
                    // Leaves room for the title image plus a 6 px gap; for example, 300 minus a 40
                    // px image gives 254.
                    Width = Width - size.Width - 6;
                }

                if (((Label)item.FindControl("useSubHeading")).Text.Trim() == "1") //使用副标题
                {
                    subHeading = ds.Tables["table"].Rows[i]["subheading"].ToString();
                }
                else
                {
                    subHeading = ds.Tables["table"].Rows[i]["intactTitle"].ToString();
                }

                
                listTitle = ds.Tables["table"].Rows[i]["listTitle"].ToString();
                int beautifyWidth = 0;
                // Short titles are stored as HTML and shown as they are, without any cut to width.
                if (((Label)item.FindControl("useListTitle")).Text == "1") //使用短标题
                {

                    int mq = -1;
                    mq = listTitle.ToLower().IndexOf("<marquee", 0);
                    // A scrolling title hides the title image and gets no flag images.
                    if (mq != -1)
                    {
                        System.Web.UI.WebControls.Image gameTitlePic = (System.Web.UI.WebControls.Image)item.FindControl("gameTitlePic");
                        gameTitlePic.Visible = false;
                    }
                    else
                    {
                        string flag = showFlag(Convert.ToInt32(((Label)item.FindControl("isTop")).Text.Trim()),
                                                   Convert.ToDateTime(
                                                       ((Label)item.FindControl("updateTime")).Text.Trim()),
                                                   Convert.ToInt32(((Label)item.FindControl("click")).Text.Trim()),
                                                   ref beautifyWidth);
                        listTitle = listTitle + flag;
                    }

                    listTitle = System.Text.RegularExpressions.Regex.Replace(listTitle, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + ((Label)item.FindControl("pkId")).Text.Trim(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    listTitle = System.Text.RegularExpressions.Regex.Replace(listTitle, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + ((Label)item.FindControl("pkId")).Text.Trim(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    listTitle = System.Text.RegularExpressions.Regex.Replace(listTitle, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + ((Label)item.FindControl("pkId")).Text.Trim(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    ((HyperLink)item.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)item.FindControl("intactTitle")).Text = listTitle;


                    if (Width < 30)
                    {
                        Width = 30;
                    }
                }
                else
                {                    
                    string iisTop = showFlag(Convert.ToInt32(((Label)item.FindControl("isTop")).Text.Trim()),
                                                  Convert.ToDateTime(
                                                      ((Label)item.FindControl("updateTime")).Text.Trim()),
                                                  Convert.ToInt32(((Label)item.FindControl("click")).Text.Trim()),
                                                  ref beautifyWidth);
                    // Subtracts the flag images' total width, so the text shrinks to keep the
                    // flags on the same line.
                    Width = Width - beautifyWidth;
                    if (Width < 30)
                    {
                        Width = 30;
                    }

                    if (userIntercept == 1)
                    {
                        if (subHeading.Length > interceptNums)
                        {
                            subHeading = subHeading.Substring(0, interceptNums) + "...";
                        }
                    }
                    else
                    {
                        // Passes a length derived from pixels, about 5 px per unit; for example,
                        // Width 254 with no flags gives 254/5 - 9 = 41 under integer division.
                        subHeading = GetSubString(subHeading, Width/5 - 9);
                    }
                    ((HyperLink)item.FindControl("intactTitle")).ToolTip = ((HyperLink)item.FindControl("intactTitle")).Text;
                    // Flags are appended after the cut, so their HTML is never truncated.
                    subHeading += iisTop;
                    ((HyperLink)item.FindControl("intactTitle")).Text = subHeading;
                    // A config value of 1 opens news in a new window; any other value opens it in
                    // the same frame.
                    if (webBase.Config.newsOpenMode == 1)
                    {
                        ((HyperLink)item.FindControl("intactTitle")).Target = "_blank";
                    }
                    else
                    {
                        ((HyperLink)item.FindControl("intactTitle")).Target = "_self";
                    }
                }
                i += 1;
            }
        }

        /// <summary>
        /// Builds the new, top and hot flag image tags in that order. It adds each image's width
        /// plus 6 px to beautifyWidth, which is passed by reference and starts at 0 in the caller.
        /// For example, a 20 px new image and a 30 px top image add 26 + 36 = 62.
        /// </summary>
        private string showFlag(int isTop, System.DateTime date, int click, ref int beautifyWidth)
        {
            string s = string.Empty;

            System.TimeSpan time = DateTime.Now - date;
            // The age must be positive, so an update time in the future never counts as new; the
            // upper limit comes from the configured hour count.
            if (time.TotalHours > 0 && time.TotalHours <= Convert.ToDouble(webBase.Config.showNewHours))
            {
                if (newImageVar != "")
                {
                    s = s + "<img src=" + PathPrefix + "images/subject/newImage/" + newImageVar + " border=0>";
                    beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix + "images/subject/newImage/" + newImageVar).Width + 6;
                }
            }
            if (isTop == 1 && topImageVar != "")
            {
                beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix + "images/subject/topImage/" + topImageVar).Width + 6;
                s = s + "<img src=" + PathPrefix + "images/subject/topImage/" + topImageVar + " border=0>";
            }
            // The hot flag appears once the click count reaches the configured threshold, counting
            // equality as reached.
            if (click >= webBase.Config.showHotClick && hotImageVar != "")
            {
                beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix + "images/subject/hotImage/" + hotImageVar).Width + 6;
                s = s + "<img src=" + PathPrefix + "images/subject/hotImage/" + hotImageVar + " border=0>";
            }
            return s;
        }


        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Designer set-up runs before the base OnInit, so fields are ready before the Load
            // event reaches Page_Load.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }

        private void getAparams()
        {

            string aparams = itemParameters.Text.Trim();
            // Every segment must contain '='; a segment without one throws when vss[1] is read.
            string[] aps = aparams.Split('@');
            int len = aps.Length;
            string[] ps = new string[len];
            string[] vs = new string[len];
            for (int i = 0; i < aps.Length; i++)
            {
                string s = aps[i];
                string[] vss = s.Split('=');
                ps[i] = vss[0];
                vs[i] = vss[1];
            }
            // Values are read by position, so the string needs at least 18 pairs. Index 13 is read
            // by no line here, and each numeric slot must parse as an integer or Convert throws.
            Width = Convert.ToInt32(vs[0]);
            bigClassPkId = Convert.ToInt32(vs[1]);
            num = Convert.ToInt32(vs[2]);
            layoutTemplateId = Convert.ToInt32(vs[3]);
            flagPic = vs[4];
            // The background image name is stored as a full path under PathPrefix; the other image
            // names stay bare and get their folder added where they are used.
            BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + vs[5];
            CurrentPage = Convert.ToInt32(vs[6]);
            PageSize = Convert.ToInt32(vs[7]);
            releaseDateVar = Convert.ToInt32(vs[8]);
            releaseDepartmentVar = Convert.ToInt32(vs[9]);
            click = Convert.ToInt32(vs[10]);
            newImageVar = vs[11];
            topImageVar = vs[12];
            topMoreInfoImageVar = vs[14];
            hotImageVar = vs[15];
            userIntercept = Convert.ToInt32(vs[16]);
            interceptNums = Convert.ToInt32(vs[17]);
        }
    }
}
