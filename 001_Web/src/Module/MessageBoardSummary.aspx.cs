/*
 * Renders a message-board summary module from a parameter string. getAparams splits the
 * '@'-separated name=value pairs in itemParameters into width, class id, counts, image names and
 * display flags; GetCssName picks a CSS class from the class row; and init lays out and fills
 * newsGrid. If Width is below the configured ListWidth, init shows a narrow title list; otherwise
 * it shows a table or a question-and-reply view, chosen by ListType kept in Session. Messages are
 * fetched for a list of class ids, passed through FilterJavaScript and bound, and each grid row is
 * then trimmed and shown or hidden by cell position. Permissions and board settings come from
 * properties that query the database each time they are read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace web.Module
{
    public class MessageBoardSummary : ModuleBase
    {
        #region 变量

        protected DataGrid newsGrid;
        protected TextBox itemParameters;
        protected Image Image1;

        /// <summary>
        /// These fields are filled by getAparams. Width is later reduced in init as pictures, times
        /// and counts take space.
        /// </summary>
        public string titlePic;
        public int Width;
        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int PageSize;
        public int layoutTemplateId;
        public int bigClassPkId;
        /// <summary>
        /// releaseDateVar 0 hides the time label; any other value is passed to ConvertDate. click 1
        /// shows the click count beside each title.
        /// </summary>
        protected int releaseDateVar;
        protected int releaseDepartmentVar;
        protected int click;
        protected string newImageVar;
        protected string topImageVar;
        protected string topMoreInfoImageVar;
        private int isView;
        protected string messageBoardCss;

        private string SearchType = "";
        private string SearchKey = "";

        #endregion

        #region 页面加载函数
        protected void Page_Load(object sender, EventArgs e)
        {
            // The raw URL is stored on every request, postbacks included.
            Session["ret"] = Request.RawUrl.ToString();
            // Parameters are parsed only on a first load. The two list-mode handlers call
            // getAparams themselves and then redirect.
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }

        }

        #region 获取栏位的css类名
        /// <summary>
        /// Reads column 7 of the class row. A blank or whitespace-only value falls back to "news".
        /// </summary>
        private void GetCssName()
        {
            DataAccess.GetData accessGetData = new DataAccess.GetData();
            DataSet dsBigClass = accessGetData.BigClassByPkId(bigClassPkId);
            messageBoardCss = dsBigClass.Tables[0].Rows[0][7].ToString();
            if (messageBoardCss.Trim() == string.Empty || messageBoardCss.Trim() == null)
            {
                messageBoardCss = "news";
            }
        }
        #endregion

        #region 添加一些数据对象
        private void init()
        {
            titlePic = flagPic;

            #region 判断是否显示下面的若干栏位

            // Full-width layout. ListType 0 shows columns 1 to 4 and 6, shows 7 and 8 only for
            // reply viewers, managers or viewers, and hides 0, 9 and 10. Any other ListType shows
            // only column 10.
            if (Width >= ListWidth)
            {
                newsGrid.HorizontalAlign = HorizontalAlign.Center;

                DataSet ds = new DataAccess.GetData().MenuByBigClassId(bigClassPkId);
                int mid = Convert.ToInt32(ds.Tables[0].Rows[0]["pkId"]);//为添加加入菜单所需要的菜单标识
                if (ListType == 0)
                {
                    newsGrid.ShowHeader = true;
                    newsGrid.GridLines = GridLines.Both;

                    //按文章标题显示
                    newsGrid.Columns[0].Visible = false;


                    newsGrid.Columns[1].Visible = true;//标题
                    newsGrid.Columns[2].Visible = true;//作者
                    newsGrid.Columns[3].Visible = true;//出生
                    newsGrid.Columns[4].Visible = true;//点击率
                    newsGrid.Columns[6].Visible = true;
                    if (IsShowReply || IsManage || IsViewer)
                    {
                        newsGrid.Columns[7].Visible = true;
                        newsGrid.Columns[8].Visible = true;
                        newsGrid.Columns[9].Visible = false;
                    }
                    else
                    {
                        newsGrid.Columns[7].Visible = false;
                        newsGrid.Columns[8].Visible = false;
                        newsGrid.Columns[9].Visible = false;
                    }
                    newsGrid.Columns[10].Visible = false;
                }
                else
                {
                    newsGrid.ShowHeader = false;
                    newsGrid.GridLines = GridLines.None;

                    //按问题标题显示
                    newsGrid.Columns[0].Visible = false;
                    newsGrid.Columns[1].Visible = false;
                    newsGrid.Columns[2].Visible = false;
                    newsGrid.Columns[3].Visible = false;
                    newsGrid.Columns[4].Visible = false;
                    newsGrid.Columns[5].Visible = false;
                    newsGrid.Columns[6].Visible = false;
                    newsGrid.Columns[7].Visible = false;
                    newsGrid.Columns[8].Visible = false;
                    newsGrid.Columns[9].Visible = false;
                    newsGrid.Columns[10].Visible = true;
                }
            }
            else
            {
                // Narrow layout. A title picture turns on column 0, and its width plus 6 px is
                // taken from Width; for example, Width 300 with a 16-px picture leaves 278.
                if (titlePic != "")
                {
                    System.Drawing.Size titleSize = GetPictureSize(titlePic);

                    newsGrid.Columns[0].Visible = true;
                    Width -= titleSize.Width + 6;
                }
            }
            newsGrid.Width = Unit.Pixel(Width);

            #endregion

            #region 取出留言

            DataAccess.GetData accessGetData = new DataAccess.GetData();

            DataSet ds1 = new DataSet();

            int viewNum;
            // A PageSize of 0 means num sets the row count; for example, num 10 with PageSize 0
            // fetches 10 messages.
            if (PageSize == 0)
            {
                viewNum = num;
            }
            else
            {
                viewNum = PageSize;
            }

            #region 取出栏位的名称

            DataSet ds_name = new DataSet();
            // If the class row cannot be read, ClassName is empty, and so is the id list below.
            try
            {
                ds_name = new DataAccess.GetData().BigClassByPkId(bigClassPkId);
                ClassName = ds_name.Tables[0].Rows[0]["name"].ToString();
            }
            catch (Exception)
            {
                ClassName = "";
            }

            #endregion

            //添加留言板栏位
            string bigClassPkIds = "";
            // Only one class name maps to a fixed '|'-delimited id list, with pipes at both ends.
            // Any other name passes an empty string to MessageBoardByBigClassIds.
            switch (ClassName)
            {
                case "咨询解答栏目":
                    bigClassPkIds = "|266494|266495|266496|266497|266498|266499|266500|266596|";
                    break;
            }


            ds1 = accessGetData.MessageBoardByBigClassIds(bigClassPkIds, viewNum);

            #region 过滤JAVASCRIPT脚本


            DataView dv = new DataView();
            dv.Table = ds1.Tables["table"];
            //过滤JAVASCRIPT脚本
            foreach (DataRowView drv in dv)
            {
                // Every text column is replaced in place before binding, so the grid only sees
                // filtered text.
                drv["title"] = FilterJavaScript(drv["title"].ToString());
                drv["author"] = FilterJavaScript(drv["author"].ToString());
                drv["tel"] = FilterJavaScript(drv["tel"].ToString());
                drv["homePage"] = FilterJavaScript(drv["homePage"].ToString());
                drv["content"] = FilterJavaScript(drv["content"].ToString());
                drv["reContent"] = FilterJavaScript(drv["reContent"].ToString());
                drv["userName"] = FilterJavaScript(drv["userName"].ToString());
            }
            #endregion 

            newsGrid.DataSource = dv;
            newsGrid.DataBind();

            DataBind();


            #region 处理每条留言的显示

            int s;

            // s indexes ds1's rows in step with newsGrid.Items, which relies on the grid items
            // following the table's row order.
            if (dv.Count != 0)
            {
                s = 0;

                //给数据集中每篇文章的文章标题截断，若宽度不足则加入省略号
                int realWidth = Width;
                foreach (DataGridItem Item in newsGrid.Items)
                {
                    // Width is restored for each row because every branch below subtracts from it
                    // or overwrites it.
                    Width = realWidth;
                    DataRow drNews = ds1.Tables["table"].Rows[s];

                    // Narrow list: the formatted time and the click count each take their pixel
                    // width plus 6, with a floor of 30, and the title is cut to Width - 6. For
                    // example, 278 minus a 60-px time (66) minus a 20-px count (26) leaves 186, so
                    // the title is cut to 180.
                    if (Width < ListWidth)
                    {
                        if (titlePic == "")
                        {
                            ((Image)Item.FindControl("PicImage")).Visible = false;
                        }

                        string NewsTitle = drNews["title"].ToString();

                        if (releaseDateVar == 0)
                        {
                            ((Label)Item.FindControl("TimeLabel")).Visible = false;
                        }
                        else
                        {
                            ((Label)Item.FindControl("TimeLabel")).Text = ConvertDate(((Label)Item.FindControl("TimeLabel")).Text, releaseDateVar);
                            Width -= GetPixelOfString(((Label)Item.FindControl("TimeLabel")).Text) + 6;
                        }

                        if (click == 1)
                        {
                            Width -= GetPixelOfString(Item.Cells[4].Text) + 6;
                        }

                        if (Width < 30)
                        {
                            Width = 30;
                        }

                        NewsTitle = GetSubString(NewsTitle, Width - 6);

                        if (click == 1)
                        {
                            // The click count is added after truncation so it is never cut off.
                            NewsTitle = NewsTitle + " <font color='#cc0000'>" + Item.Cells[4].Text + "</font>";
                        }

                        // Cell 5 is the top flag and cell 6 the posting date.
                        string flag = showFlag(Convert.ToInt32(Item.Cells[5].Text.Trim()), Convert.ToDateTime(Item.Cells[6].Text.Trim()));

                        ((HyperLink)Item.FindControl("TitleHyperLink")).ToolTip = Server.HtmlDecode(((HyperLink)Item.FindControl("TitleHyperLink")).Text);

                        NewsTitle += flag;
                        ((HyperLink)Item.FindControl("TitleHyperLink")).Text = NewsTitle;
                    }

                    #region 预览列表模式
                    else if (ListType == 0)
                    {
                        //列表太窄，不能显示那么多栏位 
                        if (((Label)Item.FindControl("ReTimeLabel")).Text.Trim() == string.Empty)
                        {
                            // Cell 7 tells whether a reply exists, judged by whether the
                            // reply-time label is blank. When there is a reply, cell 9's user id
                            // is replaced by the user's name, and the reply time is shortened with
                            // the full value kept as tooltip.
                            Item.Cells[7].Text = "否";
                        }
                        else
                        {
                            Item.Cells[7].Text = "是";

                            Item.Cells[9].Text = ReplyUserName(Item.Cells[9].Text);

                            ((Label)Item.FindControl("ReTimeLabel")).ToolTip = ((Label)Item.FindControl("ReTimeLabel")).Text;
                            ((Label)Item.FindControl("ReTimeLabel")).Text = Convert.ToDateTime(((Label)Item.FindControl("ReTimeLabel")).Text).ToShortDateString();
                        }

                        // The full posting date stays available as the tooltip while the cell
                        // shows the short date.
                        Item.Cells[6].ToolTip = Item.Cells[6].Text;
                        Item.Cells[6].Text = Convert.ToDateTime(Item.Cells[6].Text).ToShortDateString();

                        ((Label)Item.FindControl("TimeLabel")).Visible = false;
                        ((HyperLink)Item.FindControl("TitleHyperLink")).ToolTip = Server.HtmlDecode(((HyperLink)Item.FindControl("TitleHyperLink")).Text);
                        // A width below 350 becomes 400, which leaves a cut length of 50; a width
                        // of 380 leaves only 30.
                        if (Width < 350)
                        {
                            Width = 400;
                        }
                        ((HyperLink)Item.FindControl("TitleHyperLink")).Text = GetSubString(((HyperLink)Item.FindControl("TitleHyperLink")).Text, Width - 350);
                        //列表太窄需要截断
                    } //预览列表模式
                    #endregion
                    #region 问题回复模式
                    else
                    {
                        ((HyperLink)Item.FindControl("PTitleHyperLink")).ToolTip = Server.HtmlDecode(((HyperLink)Item.FindControl("PTitleHyperLink")).Text);
                        // A width below 250 becomes 300, which gives a cut length of 50.
                        if (Width < 250)
                        {
                            Width = 300;
                        }
                        ((HyperLink)Item.FindControl("PTitleHyperLink")).Text = GetSubString(((HyperLink)Item.FindControl("PTitleHyperLink")).Text, Width - 250);

                        // The reply panel appears only when a reply time exists and the user is a
                        // reply viewer, a manager or a viewer.
                        if (drNews["retime"].ToString().Trim() == string.Empty)
                        {
                            ((Panel)Item.FindControl("preply")).Visible = false;
                        }
                        else
                        {
                            if (IsShowReply || IsManage || IsViewer)
                            {
                                ((Panel)Item.FindControl("preply")).Visible = true;
                            }
                            else
                            {
                                ((Panel)Item.FindControl("preply")).Visible = false;
                            }
                        }

                        // Only managers see the reply link.
                        if (!IsManage)
                        {
                            ((LinkButton)Item.FindControl("PReplyLinkButton")).Visible = false;
                        }

                        if (IsShowReply || IsManage || IsViewer)
                        {
                            ((Label)Item.FindControl("PReplyLabel")).Visible = true;
                        }
                        else
                        {
                            ((Label)Item.FindControl("PReplyLabel")).Visible = false;
                        }

                        if (!IsShowIp)
                        {
                            ((Label)Item.FindControl("IpLabel")).Visible = false;
                        }
                        //问题太长需要截断
                    } //问题回复模式
                    #endregion

                    // Keeps the data-row index aligned with the next grid item.
                    s++;
                }

            }//end of if (dv.Count != 0)

            #endregion

            #endregion

        }

        #endregion

        //显示区分标志

        #region 显示区分标志

        private string showFlag(int isTop, DateTime date)
        {
            // The new-image flag takes priority: a message under 24 hours old gets newImageVar.
            // Only older or future-dated messages with isTop 1 get topImageVar, and an empty image
            // name produces no tag. For example, a topped message posted 3 hours ago shows the new
            // image.
            string flag = "";

            TimeSpan tms = DateTime.Now - date;
            if (tms.TotalHours > 0 && tms.TotalHours <= 24)
            {
                flag = newImageVar;
                if (flag != "")
                {
                    flag = "<img src=" + PathPrefix + "images/subject/newImage/" + flag + " border=0>";
                }
            }
            else if (isTop == 1)
            {
                flag = topImageVar;
                if (flag != "")
                {
                    flag = "<img src=" + PathPrefix + "images/subject/topImage/" + flag + " border=0>";
                }
            }
            return flag;
        }

        #endregion

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent hooks newsGrid's ItemCommand before base.OnInit runs.
        /// </summary>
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
            this.newsGrid.ItemCommand += new DataGridCommandEventHandler(this.newsGrid_ItemCommand);
        }
        #endregion

        #region 从参数中获取信息

        /// <summary>
        /// Splits itemParameters on '@', and each part on '='. Only the text between the first and
        /// second '=' is kept as the value, so every part must contain '='.
        /// </summary>
        private void getAparams()
        {
            string SQLString = itemParameters.Text.Trim();  //获得参数字符串
            string[] paramNames;                //存放参数名
            int paramsLen;                          //存放参数个数
            string[] paramValues;               //存放参数值
            string[] paramsStrings;             //用于拆分的临时数组


            paramsStrings = SQLString.Split('@');
            paramsLen = paramsStrings.Length;
            paramNames = new string[paramsLen];
            paramValues = new string[paramsLen];

            for (int i = 0; i < paramsStrings.Length; i++)
            {
                string s = paramsStrings[i];
                string[] tstr = s.Split('=');
                paramNames[i] = tstr[0];
                paramValues[i] = tstr[1];
            }
            // Exactly 21 parts selects the first layout, which reads values by position. Any other
            // count selects the layout that puts search type, isView and search key at positions 4
            // to 6, which moves the later values further along.
            if (paramsStrings.Length == 21)//全局
            {
                Width = Convert.ToInt32(paramValues[0]);
                bigClassPkId = Convert.ToInt32(paramValues[1]);
                num = Convert.ToInt32(paramValues[2]);
                layoutTemplateId = Convert.ToInt32(paramValues[3]);
                flagPic = paramValues[4];
                BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + paramValues[5];

                CurrentPage = Convert.ToInt32(paramValues[6]);
                PageSize = Convert.ToInt32(paramValues[7]);
                releaseDateVar = Convert.ToInt32(paramValues[8]);
                releaseDepartmentVar = Convert.ToInt32(paramValues[9]);
                click = Convert.ToInt32(paramValues[10]);
                newImageVar = paramValues[11];
                topImageVar = paramValues[12];


                topMoreInfoImageVar = paramValues[14];
            }
            else
            {
                Width = Convert.ToInt32(paramValues[0]);
                bigClassPkId = Convert.ToInt32(paramValues[1]);
                num = Convert.ToInt32(paramValues[2]);
                layoutTemplateId = Convert.ToInt32(paramValues[3]);

                SearchType = paramValues[4];
                SearchKey = paramValues[6];
                isView = Convert.ToInt32(paramValues[5]);

                flagPic = paramValues[7];
                BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + paramValues[8];

                CurrentPage = Convert.ToInt32(paramValues[9]);
                PageSize = Convert.ToInt32(paramValues[10]);
                releaseDateVar = Convert.ToInt32(paramValues[11]);
                releaseDepartmentVar = Convert.ToInt32(paramValues[12]);
                click = Convert.ToInt32(paramValues[13]);
                newImageVar = paramValues[14];
                topImageVar = paramValues[15];


                topMoreInfoImageVar = paramValues[16];
            }
        }

        #endregion

        /// <summary>
        /// True when at least one module-assignment row links UserId to this class. The query runs
        /// on every read, including several times for each grid row.
        /// </summary>
        private bool IsManage
        {
            get
            {
                DataAccess.GetData accessGetData = new DataAccess.GetData();
                System.Data.DataSet dsAssign = accessGetData.ModuleAssignByUsersIdAndBigClassId(UserId, bigClassPkId);
                if (dsAssign.Tables["table"].Rows.Count != 0)
                {
                    return true;
                }
                return false;
            }
        }

        //是否显示回复
        private bool IsShowReply
        {
            // 1 in isShowRespondFlag means true. If the setting cannot be read, replies are shown.
            get
            {
                try
                {
                    DataAccess.GetData accessGetData = new DataAccess.GetData();
                    DataSet dsProperty = accessGetData.MessageBoardProperty();

                    return Convert.ToInt32(dsProperty.Tables["table"].Rows[0]["isShowRespondFlag"].ToString()) == 1 ? true : false;
                }
                catch
                {
                    return true;
                }
            }
        }

        private bool IsShowIp
        {
            // As with replies, any failure to read isShowIp means the IP is shown.
            get
            {
                try
                {
                    DataAccess.GetData accessGetData = new DataAccess.GetData();
                    DataSet dsProperty = accessGetData.MessageBoardProperty();

                    return Convert.ToInt32(dsProperty.Tables["table"].Rows[0]["isShowIp"].ToString()) == 1 ? true : false;
                }
                catch
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Unlike the other settings, this read has no fallback; it takes the first settings row.
        /// </summary>
        private int ListWidth
        {
            get
            {
                DataAccess.GetData accessGetData = new DataAccess.GetData();
                DataSet dsProperty = accessGetData.MessageBoardProperty();

                return Convert.ToInt32(dsProperty.Tables["table"].Rows[0]["showParticularListWidth"]);
            }
        }

        /// <summary>
        /// Kept in Session so the choice survives the redirects made by the two list-mode handlers.
        /// A missing or non-numeric value reads as 0.
        /// </summary>
        private int ListType
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Session["ListType"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
            set
            {
                Session["ListType"] = value;
            }
        }

        #region 格式化字符串

        public string FormatString(string str)
        {
            // Spaces are replaced first, so the "&nbsp;" inserted here is not touched by the later
            // replacements. "&" itself is not escaped.
            str = str.Replace(" ", "&nbsp;");
            str = str.Replace("<", "&lt;");
            str = str.Replace(">", "&gt;");
            // Carriage returns become <br>, while line feeds are left as they are.
            str = str.Replace("\r", "<br>");

            return str;
        }

        #endregion

        #region 获取回复人姓名

        //获取回复人姓名
        protected string ReplyUserName(string userId)
        {
            // A non-numeric id, a failed query or anything other than exactly one user row gives
            // an empty name.
            try
            {
                DataAccess.GetData accessGetData = new DataAccess.GetData();
                DataSet dsProperty = accessGetData.UsersByPkId(Convert.ToInt32(userId));

                if (dsProperty.Tables["table"].Rows.Count == 1)
                {
                    return dsProperty.Tables["table"].Rows[0]["fullName"].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            catch
            {
                return string.Empty;
            }
        }
        #endregion

        #region 事件

        #region 文章列表事件
        protected void LBLinkButton_Click(object sender, EventArgs e)
        {
            // The redirect reloads the page as a first request, so init lays out the grid in the
            // newly stored mode.
            ListType = 0;
            getAparams();
            Response.Redirect(Request.RawUrl);
        }

        #endregion

        #region 问题回复列表事件
        protected void PPLinkButton_Click(object sender, EventArgs e)
        {
            ListType = 1;
            getAparams();
            Response.Redirect(Request.RawUrl);
        }
        #endregion

        #region 回复留言
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // This handler reads the key from cell 1, while the edit links in init use other
            // cells.
            int pkId = Convert.ToInt32(e.Item.Cells[1].Text);


            string url;
            switch (e.CommandName)
            {
                case "reply":
                    // The reply page gets the class id and message key, and Session "edit" is set
                    // before redirecting.
                    url = PathPrefix + "user/addMessageBoard.aspx?bigClassId=" + bigClassPkId + "&menuId=&pkId=" + pkId;
                    Session["edit"] = true;
                    break;
                default:
                    url = "";
                    break;
            }

            Response.Redirect(url);
        }
        #endregion 

        #endregion

        #region ProcessSqlStr SQL攻击式注入判断
        // SQL攻击式注入判断
        private bool ProcessSqlStr(String Str, ref string outStr)
        {

            // Returns true when no listed keyword occurs in the URL-decoded input; an empty input
            // also returns true. Keywords are trimmed before the case-sensitive search, so "and"
            // also matches inside "command". The first match is stored in outStr untrimmed, and
            // any exception returns false.
            bool ReturnValue = true;
            try
            {
                if (Str != "")
                {
                    string SqlStr = "'| and |exec |insert |select |delete |update |count | * |chr |mid |master |truncate |char |declare ";

                    String[] anySqlStr = SqlStr.Split('|');

                    foreach (string ss in anySqlStr)
                    {
                        if (HttpUtility.UrlDecode(Str).IndexOf(ss.Trim()) >= 0)
                        {
                            ReturnValue = false;
                            outStr = ss;
                            break;
                        }
                    }
                }
            }
            catch
            {
                ReturnValue = false;
            }
            return ReturnValue;
        }
        #endregion

        private bool IsViewer
        {
            get
            {
                try
                {
                    // A missing key converts to false, and a value that cannot be converted is
                    // caught and read as false.
                    return Convert.ToBoolean(Session["IsViewer"]);
                }
                catch
                {
                    return false;
                }
            }
            set
            {
                Session["IsViewer"] = value;
            }
        }


        #region 属性：留言板栏位的名称

        /// <summary>
        /// Set by init from the class row, or to empty if that read fails, and it selects the id
        /// list used to fetch messages.
        /// </summary>
        protected string _className; //存放留言板栏位的名称

        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }
        #endregion
    }
}
