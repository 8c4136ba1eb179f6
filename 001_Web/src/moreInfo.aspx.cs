/*
 * Builds the "more" listing page from a stored layout template. After an authorization check it
 * enables public output caching and loads the template row. It splits the row into literal HTML
 * fragments and item names and writes them alternately into the left placeholder. Items carrying
 * parameters load a module: codes 000–007 and 202 load a fixed user control, 108/200 render one
 * big-class block, and 201 renders the big class's full list plus a pager. The inherited fields
 * item, name, pageSize, currentPage and itemParams are shared state: beautifyItem and addAparams
 * set item, and the record-count switch, the pager URL and the page title then read it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using Common;
namespace web
{
    public class moreInfo : ArtDesign
    {
        protected ScriptManager ScriptManager1;
        protected PlaceHolder left;
        /// <summary>
        /// Page title text, set only by module code 201 from the big class name with any leading
        /// &lt;img&gt; tag removed.
        /// </summary>
        protected string site = "";
        /// <summary>
        /// Starts as the layout row's isArtDesign flag; beautifyItem overwrites it with the first
        /// value of each item's parameters, and that later value decides between outTable and
        /// loadMoudle.
        /// </summary>
        protected int isArtDesign = 0;
        protected string bgpic;
        /// <summary>
        /// Template code of the big class as returned by GetTemplateCodeByBigClassId, before
        /// addAparams may rename item to a result control; case 201 uses it to decide on paging and
        /// on reading the count from Session.
        /// </summary>
        protected string basicItem;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the online and user authorization results render the page; any other value
            // writes a script redirect to ErrorInfo.aspx and returns before any module is built.
            int i = authorizationCommonUser();
            if (i == (int)authorizationType.online || i == (int)authorizationType.user)
            {
                // Caches the page publicly for outputCacheTime seconds. SetValidUntilExpires(true)
                // makes the server cache ignore client no-cache headers. VaryByParams "*" keeps a
                // separate copy per query string, which matters because every listing, page index
                // and search comes from the URL.
                Response.Cache.SetExpires(DateTime.Now.AddSeconds(Convert.ToDouble(webBase.Config.outputCacheTime)));
                Response.Cache.SetCacheability(HttpCacheability.Public);
                Response.Cache.SetValidUntilExpires(true);
                Response.Cache.VaryByParams["*"] = true;
            }
            else
            {
                Response.Write("<script>location='ErrorInfo.aspx'</script>");
                return;
            }
            try
            {
                init();
            }

            catch (Exception ex)
            {
                // Any exception from building the page is swallowed; a message naming the
                // share-news URL is shown only when the template query value is exactly
                // "sharenews" (this comparison is case-sensitive).
                if (template == "sharenews") alert(ex.Message + "\\r\\n" + "提示：请检查在使用教育局信息共享过程中,获取远程信息的网址" + "“" + webBase.Config.shareNewsUrl + "”" + "是否正确，网页模板是否正确，\\r\\n" + "如果设置不正确请管理员在网站基本属性中进行设置！");
            }
            InitStopContextMenu();
        }
        private void init()
        {
            DataSet ds = new DataSet();
            GetData index = new GetData();
            // layoutTemplateId is the first query-string value by position, whatever its key.
            ds = index.LayoutTemplateByPkId(this.layoutTemplateId);
            DataRow dr = ds.Tables["table"].Rows[0];
            string layoutTemplate = dr["template"].ToString();
            // Rewrites the content in the template to full URLs based on PathPrefix before it is
            // split into fragments.
            layoutTemplate = webBase.ConvertString.contentToFullUrl(layoutTemplate, this.PathPrefix);
            string[] itemNames = splitNames(dr["itemName"].ToString());
            string[] layouteItems = splitItem(layoutTemplate);
            isArtDesign = Convert.ToInt32(dr["isArtDesign"].ToString());
            // Background image path is relative to PathPrefix under images/background.
            bgpic = PathPrefix + "images/background/" + dr["bgpic"].ToString();

            layout(itemNames, layouteItems);
        }
        private void layout(string[] itemNames, string[] layoutItems)
        {
            // parent is the container that showItem and the inherited rendering methods add
            // controls to; pointing it at left keeps modules in the same placeholder as the
            // literal fragments that show writes.
            parent = left;
            #region
            //加标签一
            for (int i = 0; i < itemNames.Length; i++)
            {
                // layoutItems must hold itemNames.Length + 1 entries: fragment i is written before
                // item i, and the extra final fragment is written after the loop; a shorter array
                // throws IndexOutOfRangeException.
                string itemCode = layoutItems[i];
                show(itemCode);
                string itemName = itemNames[i];
                // Only names of the form code?parameters load a module; a name without '?'
                // contributes no control, and text after a second '?' is ignored.
                if (itemName.Split('?').Length != 1)
                {
                    string[] names = itemName.Split('?');
                    itemName = names[0];
                    LoadModule(itemName, names[1]);
                }
            }
            //加最后一个标记
            show(layoutItems[itemNames.Length]);
            #endregion
        }
        private void LoadModule(string itemName,string aParams)
        {
            // Maps the module code to a user control or a list block; codes not listed here, and
            // 100 and 105–107, render nothing.
            switch (itemName)
            {
                case "000":
                    item = "stat";
                    showItem(item, aParams);
                    break;
                case "001":
                    item = "banner";
                    showItem(item, aParams);
                    break;
                case "002":
                    item = "menuLayout";
                    showItem(item, aParams);
                    break;
                case "003":
                    item = "library";
                    showItem(item, aParams);
                    break;
                case "004":
                    item = "AddToFavorite";
                    showItem(item, aParams);
                    break;
                case "005":
                    item = "CurrentDate";
                    showItem(item, aParams);
                    break;
                case "006":
                    item = "CurrentFlow";
                    showItem(item, aParams);
                    break;
                case "007":
                    item = "SetHomePage";
                    showItem(item, aParams);
                    break;
                case "100":
                    break;
                case "105":
                case "106":
                case "107":
                    break;
                case "108":
                case "200"://更多数据
                    {
                        // A single block with paging turned off: the first page, and pageSize 0,
                        // so beautifyItem is called with isMore false and no pager is built.
                        currentPage = 1;
                        pageSize = 0;
                        beautifyItem(aParams, false);
                        break;
                    }
                case "202":
                    try
                    {
                        // Uses the big class's first navigation menu (navigate flag 1) and, if
                        // there is none, the first menu tied to this layout template. Either way
                        // its pkid is appended as @menuId. Any failure, including an empty
                        // fallback table, is swallowed and no control is added.
                        item = "itemNav";
                        GetData menuData = new GetData();
                        DataSet menus = menuData.GetMenuByBigClassidAndNavigate(this.bigclassId, 1);
                        if (menus.Tables[0].Rows.Count == 0)
                        {
                            GetData layoutMenuData = new GetData();
                            DataSet layoutMenus = layoutMenuData.GetMenuByBigClassidAndLayouttemplateid(this.bigclassId, this.layoutTemplateId);
                            aParams = aParams + "@menuId=" + layoutMenus.Tables[0].Rows[0]["pkid"].ToString();
                        }
                        else
                        {
                            aParams = aParams + "@menuId=" + menus.Tables[0].Rows[0]["pkid"].ToString();
                        }
                        showItem(item, aParams);
                    }
                    catch
                    {
                    }
                    break;
                case "201":
                    {
                        // aParams from the template must carry exactly three name=value pairs
                        // before these two are appended, because beautifyItem reads values by
                        // position, with bigClassId at index 3 and recordNum at index 4.
                        aParams = aParams + "@bigClassId=" + this.bigclassId;
                        DataSet ds = new DataSet();
                        GetData index = new GetData();
                        ds = index.BigClassByPkId(this.bigclassId);
                        // The big class's morePageSize sets the page size; 0 falls back to the
                        // configured default pageSize.
                        pageSize = Convert.ToInt32(ds.Tables[0].Rows[0]["morePageSize"].ToString());
                        if (pageSize == 0)
                            pageSize = webBase.Config.pageSize;
                        currentPage = currentPageIndex;
                        beautifyItem(aParams + "@recordNum=" + pageSize, true);
                        // A pager is built only if addAparams left item unchanged or turned it
                        // into one of the two search-result controls; other renamed items such as
                        // specialNews or contributorArticles get no pager.
                        if (basicItem == item || item == "newsSearchResult" || item == "newsSearchResultCalendar")
                        {
                            #region
                            // Empty label that turnOverPage fills with the paging links.
                            Label pageCount = new Label();                           
                            int count = 0;
                            // For the share-news template the total comes from the remote web
                            // service, not the local database.
                            if (template.ToLower() == "sharenews")
                                count = (int)webBase.PageBase.InvokeWebservice(webBase.Config.shareNewsUrlAddress, "WebApp", "shareNews", "GetRecordCount", new object[] { });
                            else
                            {
                                // Message board, askAnswer and webresear lists read their total
                                // from Session["recordCount"]; every other item counts its records
                                // here.
                                int sessionCount = this.MoreRecordCount;
                                //消息列表需要读session显示列表
                                if (basicItem.ToLower() != "messageboard" && basicItem.ToLower() != "askanswer" && basicItem.ToLower() != "webresear")
                                {
                                    try
                                    {
                                        //日期检索功能 用count计算
                                        //日期检索要想获取记录总数，在查询结束后设置两个参数 开始时间 结束时间
                                        System.DateTime datetimeFrom = new System.DateTime();
                                        System.DateTime datetimeTo = new System.DateTime();
                                        switch (SearchTimeType)
                                        {
                                            // Range for one day: from SearchTime up to the same
                                            // time on the next day.
                                            case "day":
                                                //一日记录
                                                datetimeFrom = SearchTime;
                                                datetimeTo = SearchTime.AddDays(1);
                                                break;
                                            // DayOfWeek counts Sunday as 0, so a Wednesday (3)
                                            // gives the Sunday three days earlier through the
                                            // following Sunday, keeping SearchTime's time of day.
                                            case "week":
                                                //一周记录
                                                datetimeFrom = SearchTime.AddDays(-Convert.ToInt16(SearchTime.DayOfWeek));
                                                datetimeTo = SearchTime.AddDays(7 - Convert.ToInt16(SearchTime.DayOfWeek));
                                                break;
                                            // AddDays(1 - Day) moves to the 1st of the month, so a
                                            // 17th gives the 1st through the 1st of the next
                                            // month.
                                            case "month":
                                                //一月记录
                                                datetimeFrom = SearchTime.AddDays(1 - SearchTime.Day);
                                                datetimeTo = SearchTime.AddDays(1 - SearchTime.Day).AddMonths(1);
                                                break;
                                            // With no search type, both ends are the current
                                            // moment.
                                            default:
                                                datetimeFrom = DateTime.Now;
                                                datetimeTo = DateTime.Now;
                                                break;
                                        }
                                        // Chooses the count query by the item as possibly renamed
                                        // by addAparams; the date range above is used only by the
                                        // calendar search.
                                        switch (item)
                                        {
                                            case "latestContribute":
                                                GetData getdata = new GetData();
                                                getdata.GetContributesByPassed(Convert.ToInt32(Status.Valid), Convert.ToInt32(IsMedia.IsMedia), GradeId, GateId, ref count);
                                                break;
                                            case "newsSearchResult":
                                                new GetData().NewsSearchCount(GradeId, GateId, SearchStr, SearchType, NewsType, bigclassId, ref count);
                                                break;
                                            case "newsSearchResultCalendar":
                                                new GetData().NewsCalendarSearchCount(GradeId, GateId, datetimeFrom, datetimeTo, NewsType, bigclassId, ref count);
                                                break;
                                            case "todayInHistory":
                                                count = (int)DataAccess.ModifyData.todayInHistoryBigClassIdCount(this.bigclassId, GradeId, GateId, this.happenDate, Convert.ToInt32(Status.Valid));
                                                break;
                                            case "Tasks":
                                                // Counts tasks whose status is either of two Status
                                                // values, through the TasksCount stored procedure
                                                // with the condition passed as a Char(500)
                                                // parameter.
                                                string condition = "    [Status] = " + Convert.ToInt32(Status.已完成) + " OR [Status] = " + Convert.ToInt32(Status.正在执行);
                                                SqlParameter[] pc = new SqlParameter[] { DataAccess.Database.MakeInParam("@Condition", SqlDbType.Char, 500, condition) };
                                                // If the scalar result does not parse, TryParse
                                                // leaves count at 0.
                                                int.TryParse(DataAccess.Database.ExecuteScalarToStr(CommandType.StoredProcedure, "TasksCount", pc), out count); break;
                                            case "CymeVo":
                                                int pages = 0;
                                                // Requests page 1 with size 1 only to receive the
                                                // total record count through the out parameter.
                                                DataAccess.Model.CymeVo.Gets(1, 1, "", "", "", out count, out pages);
                                                break;
                                            default:
                                                //调用方法生成分页
                                                count = (int)DataAccess.ModifyData.newsBigClassIdCount(this.bigclassId, GradeId, GateId, GetTemplateCodeByBigClassId(this.bigclassId, true), Convert.ToInt32(Status.Valid));
                                                break;
                                        }
                                    }
                                    catch
                                    {
                                        // Any failure in the local count falls back to the
                                        // share-news web service; an exception there reaches the
                                        // catch in Page_Load.
                                        count = (int)webBase.PageBase.InvokeWebservice(webBase.Config.shareNewsUrlAddress, "WebApp", "shareNews", "GetRecordCount", new object[] { });
                                    }
                                }
                                else
                                {
                                    count = sessionCount;
                                }
                            }                            
                            // gamePicList pages by 8, matching the record count beautifyItem
                            // forces for it; currentUrl also depends on the current item.
                            turnOverPage(currentPageIndex, count, item == "gamePicList" ? 8 : pageSize, currentUrl, pageCount);
                            // The pager is skipped only for a message board page that carries a
                            // search string.
                            if (basicItem.ToLower() != "messageboard" || MessageSearch == "")                          
                                parent.Controls.Add(pageCount);
                            pageSize = 0;
                            #endregion
                        }
                        // name was last set by GetTemplateCodeByBigClassId, or by addAparams for
                        // specials.
                        site = SetTitle(name);
                        break;
                    }
            }
        }
        string SetTitle(string name)
        {
            // Drops a leading image tag, case-insensitively: "<img src=a.gif>News" gives "News";
            // names that do not start with <img are returned unchanged.
            if(name.IndexOf(">")!=-1 && name.ToLower().StartsWith("<img"))
                return name.Substring(name.IndexOf(">") + 1);
            else
                return name;
        }
        private void showItem(string item, string aParams)
        {
            // Loads ./Module/{item}.ascx and adds it to parent before reading ClientID, since the
            // client ID depends on the naming container the control sits in.
            string path = "./Module/" + item + ".ascx";
            Control ctrl1 = Page.LoadControl(path);
            parent.Controls.Add(ctrl1);
            string id = ctrl1.ClientID.ToString();
            aParams = aParams + "@id=" + id;
            // Each module must contain a TextBox named itemParameters; its parameters are the
            // passed string plus @id=<client id>. A module without that TextBox throws
            // NullReferenceException on the next line.
            TextBox tb = (TextBox)ctrl1.FindControl("itemParameters");
            tb.Text = aParams;
        }
        private void beautifyItem(string itemParameters, bool isMore)
        {
            itemParameters = itemParameters.Trim();
            // Parameters are read by position and their names are ignored:
            // "a=1@w=300@t=5@bigClassId=12@recordNum=20" gives isArtDesign 1, width 300, art
            // template 5, big class 12 and 20 records. Every value must convert to an int and
            // there must be at least five pairs, or this throws.
            string[] strs = itemParameters.Split('@');
            int num = strs.Length;
            string[] paras = new string[num];
            int[] values = new int[num];
            for (int i = 0; i < strs.Length; i++)
            {
                string str = strs[i];
                string[] ss = str.Split('=');
                paras[i] = ss[0];
                values[i] = Convert.ToInt32(ss[1]);
            }
            this.isArtDesign = values[0];
            int width = values[1];
            int artTemplateId = values[2];
            int bigClassId = values[3];
            int recorderNum = values[4];
            // Resolves the list control from the big class code, with "more" variants mapped to
            // their base list when isMore; basicItem keeps this code before addAparams may rename
            // item.
            item = GetTemplateCodeByBigClassId(bigClassId, isMore);
            basicItem = item;
            // gamePicList always shows 8 records and pages by 8, whatever the template asked for.
            if (item == "gamePicList") { recorderNum = 8; pageSize = 8; }
            // Rebuilds the parameters passed on to the module; layoutTemplateId here is the page's
            // own query value, not one from the template.
            itemParameters = "width=" + width + "@bigClassId=" + bigClassId + "@recorderNum=" + recorderNum + "@layoutTemplateId=" + layoutTemplateId;
            if (item.Trim().ToLower() == "todayinhistory" || item.Trim().ToLower() == "todayinhistorypic" || item.Trim().ToLower() == "searchtodayinhistory")
            {
                itemParameters = itemParameters + "@happenDate=" + happenDate;
            }
            //添加更多的后缀
            if (isMore)
                itemParameters = addAparams(itemParameters);
            // Hands the final parameter string to the inherited rendering through itemParams
            // before artDesign, outTable or loadMoudle run.
            itemParams = itemParameters;
            artDesign(artTemplateId, true);
            // A value of 1 in the first template parameter renders through outTable; any other
            // value uses loadMoudle.
            if (isArtDesign == 1)
            {
                string temp = name;
                name = temp;
                outTable();
            }
            else
            {
                loadMoudle();
            }
        }
        /// <summary>
        /// 为链接字符串添加参数
        /// </summary>
        /// <param name="aparams"></param>
        /// <returns></returns>
        private string addAparams(string aparams)
        {
            // Appends the search or special parameters that only a "more" page carries and may
            // rename item to the control that displays results; case 201 later uses that name for
            // counting, paging and the pager URL.
            switch (item)
            {
                case "SearchHorizontal":
                case "search":
                    // The search controls switch to the result list only when the URL has a search
                    // value; without one they render as themselves.
                    if (search != "")
                    {
                        aparams = aparams + search;
                        item = "newsSearchResult";
                    }
                    break;
                case "newsCalendar":
                    if (search != "")
                    {
                        aparams = aparams + search;
                        item = "newsSearchResultCalendar";
                    }
                    break;
                case "special":
                    if (special != "")
                    {
                        aparams = aparams + special;
                        // The special's title from the URL replaces the big class name used for
                        // the page title.
                        name = specialName;
                        item = "specialNews";
                    }
                    break;
                case "messageBoard":
                    // MessageSearch reads the same search query key as search.
                    if(MessageSearch!=string.Empty)
                        aparams = aparams + MessageSearch;
                    break;
                case "contributeStat":
                    item = "contributorArticles";
                    // Reading unitId also stores the URL's unit in Session when none is stored
                    // yet.
                    int currentUnitId = this.unitId;
                    break;
                case "contributeTop":
                    // unitId is -1 when the URL has no usable unitId, which selects the overall
                    // list instead of one unit's articles.
                    if (unitId == -1) item = "contributeMore";
                    else item = "contributorArticles";
                    break;
                case "askAnswer":
                    aparams += "@Ismore=1";
                    break;
            }
            return aparams;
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

        protected string GetTemplateCodeByBigClassId(int id, bool isMore)
        {
            DataSet ds = new DataSet();
            GetData index = new GetData();
            ds = index.BigClassByPkId(id);
            DataRow dr = ds.Tables["table"].Rows[0];
            // Also sets the inherited name field as a side effect, which SetTitle and the page
            // title use later.
            this.name = dr["name"].ToString();
            string code = dr["code"].ToString().Trim();
            if (isMore)
            {
                // Codes compare case-insensitively, but the returned codes keep the fixed casing
                // shown, since they become module file names.
                if (code.ToLower() == "scrollupnews" || code.ToLower() == "medianews" || code.ToLower() == "discuss")
                    code = "news";
                if (code.ToLower() == "scrollpicnews" || code.ToLower() == "scrollflashnews")
                    code = "picnews";
                if (code.ToLower() == "searchtodayinhistory")
                    code = "todayInHistory";
            }
            return code;
        }
        /// <summary>
        /// 从Url获取页面模板pkid
        /// </summary>
        protected int layoutTemplateId
        {
            get
            {
                // Reads by position, so the URL must put the layout template id first, as
                // currentUrl builds it; a missing or non-numeric value throws.
                return Convert.ToInt32(Request.QueryString[0].ToString());
            }
        }
        /// <summary>
        /// 从Url获取大分类pkid
        /// </summary>
        protected int bigclassId
        {
            get
            {
                // Second query-string value by position; currentUrl places bigClassId second so
                // pager links keep this order.
                return Convert.ToInt32(Request.QueryString[1].ToString());
            }
        }
        /// <summary>
        /// 从Url获取记录pkid
        /// </summary>
        protected int pkId
        {
            get
            {
                // Third query-string value by position.
                return Convert.ToInt32(Request.QueryString[2].ToString());
            }
        }
        /// <summary>
        /// 从URL中获取投稿人单位Id
        /// </summary>
        protected int unitId
        {
            get
            {
                try
                {
                    // A missing unitId makes ToString throw, which lands in the catch.
                    int id = Convert.ToInt32(Request.QueryString["unitId"].ToString());
                    // The session value is set from the URL only when empty or -1; after that the
                    // session keeps the first unit seen while the return value follows the URL.
                    if (Convert.ToString(Session["unitId"]).Trim() == string.Empty || Convert.ToString(Session["unitId"]).Trim() == "-1") Session["unitId"] = Request.QueryString["unitId"].ToString();
                    return id;
                }
                catch
                {
                    // A missing or non-numeric unitId stores -1 in Session and returns -1.
                    Session["unitId"] = -1;
                    return -1;
                }
            }
        }
        /// <summary>
        /// Session中获取分页数量
        /// </summary>
        protected int MoreRecordCount
        {
            get
            {
                try
                {
                    int count = 0;
                    // A missing session entry converts to 0; a value that does not convert is
                    // caught and also returns 0.
                    count =Convert.ToInt32( Session["recordCount"]);
                    return count;
                }
                catch{return 0;}
            }
        }
        /// <summary>
        /// 从url中获取当前页
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                }
                catch
                {
                    // Missing or non-numeric currentPageIndex means page 1.
                    return 1;    //返回第一页
                }
            }
        }
        protected void show(string code)
        {
            // Always writes into left directly, not into parent.
            LiteralControl content = new LiteralControl(code);
            left.Controls.Add(content);
        }
        private string currentUrl
        {
            get
            {
                // Base URL for the pager links: search results carry the search string and history
                // lists carry happenDate, so later pages repeat the same query.
                if (item == "newsSearchResult" || item == "newsSearchResultCalendar")
                    return PathPrefix + "moreinfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassId=" + bigclassId + "&search=" + search;
                else if (item.Trim().ToLower() == "todayinhistory" || item.Trim().ToLower() == "todayinhistorypic" || item.Trim().ToLower() == "searchtodayinhistory")
                    return PathPrefix + "moreinfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassId=" + bigclassId + "&happenDate=" + happenDate;
                else
                    return PathPrefix + "moreinfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassId=" + bigclassId;
            }
        }
        protected  string MessageSearch
        {
            get
            {
                try
                {
                    return Request.QueryString["search"].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// 从URL中获取搜索项
        /// </summary>
        protected string search
        {
            get
            {
                try
                {
                    // Returns "" when the URL has no search key, because ToString on the null
                    // value throws and is caught.
                    return Request.QueryString["search"].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// 从URL中获取当前专辑Id
        /// </summary>
        protected string special
        {
            get
            {
                try
                {
                    return Request.QueryString["special"].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        /// <summary>
        /// 从URL中获取当前专辑名称
        /// </summary>
        protected string specialName
        {
            get
            {
                try
                {
                    return Request.QueryString["specialName"].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        protected string template
        {
            get
            {
                try
                {
                    return Request.QueryString["template"].ToString();
                }
                catch
                {
                    return "";
                }
            }
        }
        private string[] SearchString
        {
            get
            {
                try
                {
                    // The search value is split on '@' and its parts are used by position:
                    // "@t=2@n=1@k=abc" gives SearchType 2, NewsType 1 and SearchStr "abc", since
                    // part 0 is the empty text before the first '@'.
                    return search.Split('@');
                }
                catch
                {
                    return new string[0];
                }
            }
        }
        private int SearchType
        {
            get
            {
                try
                {
                    // Missing parts or a non-numeric value give 0.
                    return Convert.ToInt32(SearchString[1].Split('=')[1]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        private int NewsType
        {
            get
            {
                try
                {
                    return Convert.ToInt32(SearchString[2].Split('=')[1]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        private string SearchStr
        {
            get
            {
                try
                {                    
                    // The keyword goes through Common.DataSecurity.FilterBadChar before it is
                    // passed to the search count.
                    return Common.DataSecurity.FilterBadChar(SearchString[3].Split('=')[1]);
                }
                catch
                {
                    return string.Empty;
                }
            }
        }
        protected string happenDate
        {
            get
            {
                // Without a happenDate in the URL this is today's month and day as "MMdd", for
                // example "0315" for March 15.
                if (Request.QueryString["happenDate"] != null)
                    return Request.QueryString["happenDate"];
                else
                    return System.DateTime.Now.ToString("MMdd");
            }
        }
        //日期检索增加 SearchTime 和时间的下拉选择类型
        /// <summary>
        /// 日期检索日期
        /// </summary>
        private System.DateTime SearchTime
        {
            get
            {
                try
                {
                    // For calendar searches part 3 has the form key=<date>*key=<type>: the text
                    // before '*' holds the date, and an unparseable or missing date falls back to
                    // now.
                    return System.Convert.ToDateTime(SearchString[3].Split('*')[0].Split('=')[1]);
                }
                catch
                {
                    return System.DateTime.Now;
                }
            }
        }
        private string SearchTimeType
        {
            get
            {
                try
                {
                    // The text after '*' selects the range, day, week or month; anything else, or
                    // nothing, gives "", which makes both ends of the range the current moment.
                    return SearchString[3].Split('*')[1].Split('=')[1];
                }
                catch
                {
                    return "";
                }
            }
        }  
    }
}
