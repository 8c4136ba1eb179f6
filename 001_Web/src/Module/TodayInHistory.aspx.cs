/*
 * Renders a dated "today in history" list module from TodayInHistoryByBigClassIdAndpassed into
 * newsGrid, configured by positional '@'-separated name=value pairs in itemParameters. Every
 * request runs getAparams and init, and only the first one runs GetCssName. init picks the page
 * size, shows a "more" link under set conditions, and binds the grid. Each row then either becomes
 * editable HTML, with flag images and "currenturl" replaced by the item's link, or a plain title
 * trimmed to the pixel width left after date, department, click count and flag images. showFlag
 * builds the new/top/hot image markup and reports through beautifyWidth the pixels it takes, which
 * init subtracts from the row budget.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using web.Module;
using DataAccess;
using webBase;
using Image = System.Web.UI.WebControls.Image;

namespace web.Module
{
    /// <summary>
    /// TodayInHistory 摘要说明。
    /// </summary>
    public class TodayInHistory : ModuleBase
    {
        public string titlePic;         //标题图片
        public int Width;               //模块宽
        public int num;                 //记录数目
        public string flagPic;          //边框图片
        public string BgPic;            //背景图片
        public int CurrentPage;
        public int PageSize;            //每页显示的最大记录数
        public int layoutTemplateId;    //版式ID，0 表示无版式
        public int bigClassPkId;        //所选大类ID
        /// <summary>
        /// 0 hides the date label; any other value is passed to ConvertDate with the date text.
        /// </summary>
        protected int releaseDateVar;
        /// <summary>
        /// 1 shows the department label and reserves its width.
        /// </summary>
        protected int releaseDepartmentVar;
        /// <summary>
        /// 1 shows the click count in red after the title and reserves its width.
        /// </summary>
        protected int click;
        /// <summary>
        /// Image file names under images/subject/newImage, topImage and hotImage; an empty name
        /// turns that flag off in showFlag.
        /// </summary>
        protected string newImageVar;
        protected System.Web.UI.WebControls.Image Image1;
        protected string topImageVar;
        /// <summary>
        /// An empty value keeps the "more" link hidden.
        /// </summary>
        protected string topMoreInfoImageVar;  //更多信息
        protected string hotImageVar;
        protected int userIntercept;
        protected int interceptNums;
        /// <summary>
        /// Filled from parameter index 4, passed to the query and appended as-is to the "more"
        /// link.
        /// </summary>
        protected string happenDate;    //日期范围
        protected string newsCss;
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.WebControls.TextBox itemParameters;      //试题参数

        #region Page_Load
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Both branches parse the parameters and rebuild the grid, so the rows are bound again
            // on postback; only the first load looks up the CSS name.
            if (!IsPostBack)
            {
                //数据处理
                getAparams();
                GetCssName();
                init();
            }
            else
            {
                //数据处理
                getAparams();
                init();
            }
        }
        #endregion

        private void GetCssName()
        {
            GetData gotoAction = new GetData();
            DataSet ds = gotoAction.BigClassByPkId(bigClassPkId);
            // Column 7 of the first big class row supplies the CSS name, so the lookup must return
            // a row; a blank value becomes "news".
            newsCss = ds.Tables[0].Rows[0][7].ToString();
            if (newsCss.Trim() == string.Empty || newsCss.Trim() == null)
            {
                newsCss = "news";
            }

        }

        #region 初始化
        private void init()
        {
            titlePic = flagPic;
            //宽度设为caculateWidht
            newsGrid.Width = Width;
            Size titleSize;
            // With a title picture, column 0 is shown and its width plus 6 px is removed from the
            // budget; 300 with a 40 px picture leaves 254.
            if (titlePic != "")
            {
                titleSize = GetPictureSize(titlePic);
                newsGrid.Columns[0].Visible = true;
                Width = Width - titleSize.Width - 6;
            }

            GetData gotoAction = new GetData();
            DataSet thisDataSet = new DataSet();
            int PageSizeVar;
            // A PageSize of 0 turns paging off and asks for num rows, so num 8 gives 8 rows, while
            // PageSize 20 asks for 20 rows of CurrentPage.
            if (PageSize == 0)
                PageSizeVar = num;
            else
                PageSizeVar = PageSize;
            thisDataSet = gotoAction.TodayInHistoryByBigClassIdAndpassed(this.GradeId, GateId, bigClassPkId, CurrentPage, PageSizeVar, 1, happenDate);

            DataView myDataView = new DataView();//要改变这个DataView必须参考这个类的属性介绍：属性名，属性值。
            myDataView.Table = thisDataSet.Tables["table"];           
            newsGrid.DataSource = myDataView;             
            newsGrid.DataBind();

            int i = 0;
            int rows = myDataView.Count;
            // The link appears only when exactly num rows came back, paging is off, a layout
            // template is set and a "more" image is given; num 8 with 5 rows returned hides it.
            if (rows == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")  //显示前num条记录,是最后一个模块，layoutTemplateId不等于0时才显示
            {
                more.Visible = true;
                more.Text = ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                // The target page receives the layout, big class and happenDate values, so it can
                // show the same selection in full.
                more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId.ToString() + "&bigClassPkId=" + bigClassPkId.ToString()+"&happenDate="+happenDate;
            }
            else
                more.Visible = false;

            //根据isTop, date, click, newImage的值来生成对应的图片链接字符串
            string flag, subheading;
            // Saved budget; Width is reset to it at the start of each row.
            int width = Width;
            int beautifyWidth;
            foreach (DataGridItem drv in newsGrid.Items)
            {
                Width = width;
                // Without a title picture, each row's pic image is hidden too.
                if (titlePic == "")
                    ((Image)drv.FindControl("pic")).Visible = false;
                // Cell 9 holds the subheading flag: "1" takes the subheading column, anything else
                // takes intactTitle.
                if (drv.Cells[9].Text.Trim() == "1")//是否显示副题,1为是
                    subheading = thisDataSet.Tables["table"].Rows[i]["subheading"].ToString();
                else
                    subheading = thisDataSet.Tables["table"].Rows[i]["intactTitle"].ToString();

                // listTitle is the raw HTML used by editable rows.
                string title = thisDataSet.Tables["table"].Rows[i]["listTitle"].ToString();
                if (releaseDepartmentVar == 1)
                {
                    ((Label)drv.FindControl("depart")).Visible = true;
                    Width = Width - GetPixelOfString(((Label)drv.FindControl("depart")).Text) - 6;
                } 
                // A shown date is first converted by ConvertDate and then measured, so the width
                // taken matches the text actually shown.
                if (releaseDateVar == 0)//不显示日期
                    ((Label)drv.FindControl("time")).Visible = false;
                else
                {
                    ((Label)drv.FindControl("time")).Text = ConvertDate(((Label)drv.FindControl("time")).Text, releaseDateVar);
                    Width = Width - GetPixelOfString(((Label)drv.FindControl("time")).Text) - 6;
                }

                beautifyWidth = 0;
                // Cell 6 "1" marks an editable row whose title is HTML as stored; it is never cut,
                // only decorated and given its link.
                if (drv.Cells[6].Text.Trim() == "1") //允许编辑,认为是自定义图片，此时不调美化，也不截字 
                {
                    int lastIndex = -1;
                    // A title holding "<marquee" in any case hides the row image and gets no flag
                    // images.
                    lastIndex = title.ToLower().IndexOf("<marquee", 0);
                    if (lastIndex != -1)//存在滚动字幕这样，那么不取图片
                        ((Image)drv.FindControl("pic")).Visible = false;
                    else
                    {
                        // Cell 4 is the top flag, cell 5 the release date and cell 2 the click
                        // count; each must parse, or Convert throws.
                        flag = showFlag(Convert.ToInt32(drv.Cells[4].Text.Trim()), Convert.ToDateTime(drv.Cells[5].Text.Trim()), Convert.ToInt32(drv.Cells[2].Text.Trim()), out beautifyWidth);
                        title = title + flag;
                    }
                    if (click == 1)
                    {
                        Width = Width - GetPixelOfString(drv.Cells[2].Text) - 6;
                        title = title + " <font color='#cc0000'>" + drv.Cells[2].Text + "</font>";
                    }

                    //替换相应的URL
                    title = Regex.Replace(title, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + drv.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    title = Regex.Replace(title, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + drv.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    title = Regex.Replace(title, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + drv.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);

                    ((HyperLink)drv.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)drv.FindControl("intactTitle")).Text = title;
                    // Width is kept at 30 or more.
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                }
                else
                {
                    if (click == 1)
                    {
                        Width = Width - GetPixelOfString(drv.Cells[2].Text) - 6;
                    }
                    flag = showFlag(Convert.ToInt32(drv.Cells[4].Text.Trim()), Convert.ToDateTime(drv.Cells[5].Text.Trim()), Convert.ToInt32(drv.Cells[2].Text.Trim()), out beautifyWidth);
                    // Flag images take their pixels from the budget. For example, 254 minus a 60
                    // px department (66) and a 70 px date (76) gives 112, and a 20 px new image
                    // (26) leaves 86.
                    Width = Width - beautifyWidth;
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                    // With intercept on, the text is cut by character count; otherwise
                    // GetSubString trims it to Width - 50 pixels, so the 86 above becomes 36.
                    if (userIntercept == 1)
                    {
                        if (subheading.Length > interceptNums)
                            subheading = subheading.Substring(0, interceptNums) + "...";
                    }
                    else
                        subheading = GetSubString(subheading, Width - 50);
                    if (click == 1)
                    {
                        // The click count is added after trimming, so it is never cut off.
                        subheading = subheading + " <font color='#cc0000'>" + drv.Cells[2].Text + "</font>";
                    }
                    ((HyperLink)drv.FindControl("intactTitle")).ToolTip = ((HyperLink)drv.FindControl("intactTitle")).Text;
                    // Flag images come last, after the trimmed text and the count.
                    subheading = subheading + flag;
                    ((HyperLink)drv.FindControl("intactTitle")).Text = subheading;
                    if (Config.newsOpenMode == 1)//在新窗口中打开
                        ((HyperLink)drv.FindControl("intactTitle")).Target = "_blank";
                    else
                        ((HyperLink)drv.FindControl("intactTitle")).Target = "_self";
                }
                i++;
            }
        }

        /// <summary>
        /// 根据是否置顶，时间，点击数，把相应的图片分别赋值给对应的Label
        /// </summary>
        /// <param name="isTop"></param>
        /// <param name="date"></param>
        /// <param name="click"></param>
        /// <returns></returns>
        private string showFlag(int isTop, DateTime date, int click, out int beautifyWidth)
        {
            // The new flag needs a past date no more than Config.showNewHours hours ago, so a
            // future date shows none. The top flag needs isTop 1, and the hot flag needs click to
            // reach Config.showHotClick. Each flag also needs a non-empty image name and adds that
            // image's width plus 6 to beautifyWidth, so a 20 px new and a 24 px hot image give 26
            // + 30 = 56.
            string flag = string.Empty;
            TimeSpan ts = DateTime.Now - date;
            if (ts.TotalHours > 0 && ts.TotalHours <= Convert.ToDouble(Config.showNewHours) && newImageVar != "")
            {
                flag = "<img src=" + PathPrefix + "images/subject/newImage/" + newImageVar + " border=0>";
                beautifyWidth = GetPictureSize(PathPrefix + "images/subject/newImage/" + newImageVar).Width + 6;
            }
            else
            {
                beautifyWidth = 0;
            }
            if (isTop == 1 && topImageVar != "")
            {
                beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix + "images/subject/topImage/" + topImageVar).Width + 6;
                flag = flag + "<img src=" + PathPrefix + "images/subject/topImage/" + topImageVar + " border=0>";
            }
            if (click >= Config.showHotClick && hotImageVar != "")
            {
                beautifyWidth = beautifyWidth + GetPictureSize(PathPrefix + "images/subject/hotImage/" + hotImageVar).Width + 6;
                flag = flag + "<img src=" + PathPrefix + "images/subject/hotImage/" + hotImageVar + " border=0>";
            }
            return flag;
        }
        #endregion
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

        //数据处理
        private void getAparams()
        {
            //URL参数解析
            //
            //ary store the @ of Aparams and ary2 store the = of every param@.
            string[] ary;
            int aryLength;
            string[] paramAry = null;
            string[] valueAry = null;
            // The value format is the same as in GameTop: split on '@', then on '=', with only the
            // values used, by position. Every item needs an '='.
            string itemParam = itemParameters.Text.Trim();
            string[] ary2;

            //URL截取
            ary = itemParam.Split('@');
            aryLength = ary.Length;
            paramAry = new string[aryLength];
            valueAry = new string[aryLength];

            //URL参数分离
            for (int i = 0; i < ary.Length; i++)
            {
                string item = ary[i];
                ary2 = item.Split('=');
                paramAry[i] = ary2[0];
                valueAry[i] = ary2[1];
            }
            //参数取值
            Width = Convert.ToInt32(valueAry[0]);
            bigClassPkId = Convert.ToInt32(valueAry[1]);
            num = Convert.ToInt32(valueAry[2]);
            layoutTemplateId = Convert.ToInt32(valueAry[3]);
            flagPic = valueAry[5];
            // Unlike flagPic, the background value is stored with its full images path prefixed.
            BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + valueAry[6];
            CurrentPage = Convert.ToInt32(valueAry[7]);
            PageSize = Convert.ToInt32(valueAry[8]);
            releaseDateVar = Convert.ToInt32(valueAry[9]);
            releaseDepartmentVar = Convert.ToInt32(valueAry[10]);
            click = Convert.ToInt32(valueAry[11]);
            newImageVar = valueAry[12];
            topImageVar = valueAry[13];
            topMoreInfoImageVar = valueAry[15];
            hotImageVar = valueAry[16];
            userIntercept = Convert.ToInt32(valueAry[17]);
            interceptNums = Convert.ToInt32(valueAry[18]);
            happenDate = valueAry[4];
        }
    }
}
