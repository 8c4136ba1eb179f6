/*
 * Builds one article detail page by walking a layout template whose markup fragments alternate
 * with numbered module slots. Page_Load checks read rights and sets public output caching, then
 * GetNewsRow loads the record according to the "template" query value: a shared article from a web
 * service, search parameters from cookies, a task, a survey, or a local article with an optional
 * posted preview. GetNewsRow also sets newsType, newsRow and a first layoutTemplateId, and refuses
 * unapproved items to anyone but their publisher or an auditor of their class. Only when it
 * returns true does init settle the final layout id and hand the split template to layout. Layout
 * emits each fragment into the "left" placeholder, then LoadModule renders the slot as a user
 * control, styled text, or inline HTML, using those shared fields to hide or swap blocks.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Web.Configuration;
using System.Data.SqlClient;
using webBase;
using Common;
using DataAccess;
namespace web
{
    /// <summary>
    /// newsInfo 的摘要说明。
    /// </summary>
    public class newsInfo : ArtDesign
    {
        protected ScriptManager ScriptManager1;
        /// <summary>
        /// Container that receives every fragment and module; show writes into it directly, and
        /// layout also assigns it to the base field parent, which showItem adds controls to.
        /// </summary>
        protected PlaceHolder left;

        /// <summary>
        /// Set by the title block (code 101) to the article's intactTitle, or for a survey to its
        /// questionnaireSpecialName.
        /// </summary>
        protected string site = "";

        /// <summary>
        /// Starts as "news" and is replaced by "WebResear" for surveys, or by the Code column of
        /// the row TemplateBypkId returns for newsId; LoadModule compares it to "discuss" and
        /// "WebResear" to hide or swap blocks.
        /// </summary>
        protected string newsType = "news";
        /// <summary>
        /// First read from the layout template row in init, then overwritten by the first parameter
        /// of each beautify block in beautifyItem.
        /// </summary>
        protected int isArtDesign;
        /// <summary>
        /// Background image path: PathPrefix, then "images/background/", then the layout row's
        /// bgpic column.
        /// </summary>
        protected string bgpic;
        /// <summary>
        /// Written in several places in order: GetNewsRow sets it from Config (shared news), the
        /// survey ItemType, the article itemType or the search cookie; init may then replace it by
        /// a host-domain match or by the fixed fallback id.
        /// </summary>
        protected int layoutTemplateId;

        /// <summary>
        /// First row of the "table" result for the current article; it stays unset for the
        /// "infosearch" and "tasks" templates and for surveys, so LoadModule reads it only behind
        /// template/newsType checks or inside try/catch blocks.
        /// </summary>
        protected DataRow newsRow;

        /// <summary>
        /// Lower-cased, trimmed "template" query value captured at load time; empty when the
        /// parameter is absent.
        /// </summary>
        protected string template;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Caching is turned on only for results 0 and 1 of the base authorization call; any
            // other value writes a client-side script that sends the browser to ErrorInfo.aspx.
            int isreadtype = authorizationCommonUser();
            template = Template;
            if (isreadtype == 0 || isreadtype == 1)
            {
                // Public output cache lasting Config.outputCacheTime seconds; VaryByParams["*"]
                // keeps a separate copy for every distinct parameter set, and
                // SetValidUntilExpires(true) stops client cache-control headers from invalidating
                // it early. GetNewsRow may later override this with NoCache or an immediate
                // expiry.
                Response.Cache.SetExpires(DateTime.Now.AddSeconds(Config.outputCacheTime));
                Response.Cache.SetCacheability(HttpCacheability.Public);
                Response.Cache.SetValidUntilExpires(true);
                Response.Cache.VaryByParams["*"] = true;
            }
            else
            {
                Response.Write("<script>location='ErrorInfo.aspx'</script>");
            }
            // GetNewsRow must run before init because it fills newsRow, newsType and
            // layoutTemplateId that init and LoadModule read; a false result skips rendering, and
            // any exception from either step is shown through alert with its message.
            try
            {
                if (GetNewsRow())
                {
                    init();
                }
            }
            catch (Exception ee)
            {
                alert(ee.Message);
            }
            //禁用鼠标右键单击菜单
            InitStopContextMenu();
        }

        private void init()
        {
            DataSet ds = new DataSet();
            GetData gtd = new GetData();
            // Application-state DataSet mapping host names to layout template ids; the first row
            // whose domain equals the request host overrides the id chosen in GetNewsRow, and with
            // no match that id is kept.
            DataSet dsdomin = (DataSet)Application["DomainToLayout"];
            if (dsdomin.Tables.Count > 0 && dsdomin.Tables[0].Rows.Count > 0)
            {
                // Compared by exact string equality against Url.Host, which carries no port or
                // scheme.
                string domain = System.Web.HttpContext.Current.Request.Url.Host.ToString();
                for (int i = 0; i < dsdomin.Tables[0].Rows.Count; i++)
                {
                    if (dsdomin.Tables[0].Rows[i]["domain"].ToString() == domain)
                    {
                        layoutTemplateId = Convert.ToInt32(dsdomin.Tables[0].Rows[i]["layoutTemplateId"]);
                        break;
                    }
                }
            }
            // If the chosen id has no layout row, the fixed fallback id is loaded instead; its
            // result is used without a further check.
            ds = gtd.LayoutTemplateByPkId(layoutTemplateId);
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                layoutTemplateId = 136;
                GetData gtd1 = new GetData();
                ds = gtd1.LayoutTemplateByPkId(layoutTemplateId);
            }
            // GetData results are read from the table named "table"; the first row supplies the
            // template markup, item names, art-design flag and background image.
            DataRow ltRow = ds.Tables["table"].Rows[0];
            string layoutItems = ltRow["template"].ToString();

            // The template markup passes through ConvertString.contentToFullUrl with PathPrefix
            // before splitting, so every emitted fragment is in that converted form.
            layoutItems = ConvertString.contentToFullUrl(layoutItems, PathPrefix);

            // layout indexes fragments up to itemNames.Length, so the fragment list must hold one
            // more entry than the name list: a fragment before each item plus a trailing one.
            string[] itemNames = splitNames(ltRow["itemName"].ToString());
            string[] lItems = splitItem(layoutItems);
            isArtDesign = Convert.ToInt32(ltRow["isArtDesign"].ToString());
            bgpic = PathPrefix + "images/background/" + ltRow["bgpic"].ToString();

            layout(itemNames, lItems);
        }
        /// <summary>
        /// 获取信息
        /// </summary>
        /// <returns></returns>
        protected bool GetNewsRow()
        {
            // Stays an empty DataSet for "tasks" and "infosearch", which never read it afterwards.
            DataSet ds = new DataSet();
            GetData gtd = new GetData();
            if (IsWebResear)
            {
                newsType = "WebResear";
            }
            else
            {
                DataSet ds1 = new DataSet();
                GetData gtd1 = new GetData();
                // The row looked up for newsId supplies newsType through its Code column; with no
                // row newsType keeps "news".
                ds1 = gtd1.TemplateBypkId(newsId);
                if (ds1.Tables[0].Rows.Count > 0)
                    newsType = ds1.Tables[0].Rows[0]["Code"].ToString();
            }
            // Each branch prepares a different data source; "tasks" and "infosearch" leave ds
            // empty and skip the row and permission block below.
            switch (template)
            {
                // No row is loaded; the task body comes later from the TaskDetail module in
                // content block 105.
                case "tasks":
                    break;
                case "sharenews":
                    try
                    {
                        // The shared article is fetched through PageBase.InvokeWebservice and cast
                        // to a DataSet; its layout id comes from Config, not from the row's
                        // itemType.
                        ds = (DataSet)PageBase.InvokeWebservice(Config.shareNewsUrlAddress, "WebApp", "shareNews", "GetShareNewsByPkID", new object[] { newsId });
                        layoutTemplateId = Config.shareNewsLayoutTemplateID;
                    }
                    catch (Exception e)
                    {
                        // On any failure the message is shown together with a hint to check the
                        // configured shared-news address and template, and false stops init from
                        // running.
                        alert(e.Message + "\\r\\n提示：请检查在使用教育局信息共享过程中,获取远程信息的网址“" + Config.shareNewsUrl + "”是否正确，网页模板是否正确，\\r\\n如果设置不正确请管理员在网站基本属性中进行设置！");
                        return false;
                    }
                    break;
                case "infosearch":
                    //刷新上一层面时不要求刷新本层面
                    Response.Cache.SetExpires(DateTime.MinValue);
                    // Reads menuname and layoutTemplateId from cookies; the expiry set just before
                    // keeps search pages out of the output cache.
                    GetInfoSearchParams();
                    break;
                default:
                    // Surveys take their layout id from the survey row's ItemType and return at
                    // once, so newsRow stays unset and the approval check below is skipped.
                    if (IsWebResear)
                    {
                        //如果是专题调查显示调查专题
                        DataSet ds1 = new DataSet();
                        GetData gtd1 = new GetData();
                        ds1 = gtd1.WebResearListByPkId(newsId);
                        layoutTemplateId = Convert.ToInt32(ds1.Tables["table"].Rows[0]["ItemType"].ToString());
                        return true;
                    }
                    // Loads the local article for newsId with the current GradeId.
                    ds = gtd.NewsByPkIdAndClick(newsId, GradeId, -1);
                    // A posted preview appends a synthetic row (pkId 0, passed 1, owned by the
                    // current user) built from the sTitle, sContent and sItemType form fields;
                    // since newsRow later takes Rows[0], this row is the one shown only when the
                    // lookup returned no row.
                    if (IsPreview == 1)
                    {
                        DataRow menuRow = ds.Tables["table"].NewRow();
                        menuRow["pkId"] = 0;
                        menuRow["itemType"] = SItemType;
                        menuRow["passed"] = 1;
                        menuRow["intactTitle"] = STitle;
                        menuRow["content"] = SContent;
                        menuRow["usersId"] = PurviewSet.UserId;
                        menuRow["pageType"] = 0;
                        menuRow["updateTime"] = System.DateTime.Now;
                        menuRow["MenuId"] = 0;
                        ds.Tables["table"].Rows.Add(menuRow);
                    }
                    break;
            } // switch end.
            // Only paths that loaded a row reach the row and permission handling.
            if (template != "infosearch" && template != "tasks")
            {
                // An empty result makes Rows[0] throw, and Page_Load's catch reports it through
                // alert.
                newsRow = ds.Tables["table"].Rows[0];
                // Shared news keeps the layout id taken from Config.
                if (template != "sharenews")
                    layoutTemplateId = Convert.ToInt32(newsRow["itemType"].ToString());

                //--------------------- 检查访问权限 ----------------
                int passed = 0;
                // TryParse leaves 0 for an empty or non-numeric value, so such rows count as not
                // approved.
                int.TryParse(newsRow["passed"].ToString(), out passed);
                bool right = true;
                if (passed != 1)
                {
                    // Unapproved items are marked NoCache so a copy rendered for a permitted user
                    // is not served from the public cache to others.
                    Response.Cache.SetCacheability(HttpCacheability.NoCache);
                    right = false;
                    int tBigClassId = 0;
                    int.TryParse(newsRow["bigClassId"].ToString(), out tBigClassId);
                    // The publisher may always see their own unapproved item.
                    if (Convert.ToInt32(newsRow["usersId"]) == PurviewSet.UserId)// 发布者
                        right = true;
                    else
                    {
                        // Otherwise access is granted when any entry in the user's audit list has
                        // a BigClassID equal to the article's bigClassId.
                        PurviewUtility purview = this.PurviewSet;
                        List<PurviewData> auditList = purview.AuditList;
                        foreach (PurviewData item in auditList) // 终审人
                        {
                            if (item.BigClassID == tBigClassId)
                            {
                                right = true;
                                break;
                            }
                        }
                    }
                }
                // A refusal shows the message and returns false, so nothing from the layout is
                // rendered.
                if (!right)
                {
                    alert("对不起,你无权访问相关信息!");
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// 根绝布局，布局信息
        /// </summary>
        /// <param name="itemNames"></param>
        /// <param name="layoutItems"></param>
        private void layout(string[] itemNames, string[] layoutItems)
        {
            // showItem adds controls to the base field parent, so it is pointed at the same
            // placeholder show writes to.
            parent = left;
            // Fragments and modules alternate: with fragments [A, B, C] and names ["001?x",
            // "105?y"], the output is A, banner(x), B, content(y), C.
            for (int i = 0; i < itemNames.Length; i++)
            {
                string layoutItem = layoutItems[i];
                show(layoutItem);

                string it = itemNames[i];
                // The text before the first '?' is the item code and the text after it the module
                // parameters; a name without '?' renders only its fragment, and any segment after
                // a second '?' is ignored.
                string[] itArr = it.Split(new char[] { '?' });
                string itemName = itArr[0];
                if (itArr.Length != 1)
                {
                    LoadModule(itemName, itArr[1]);
                }
            }
            show(layoutItems[itemNames.Length]);
        }
        /// <summary>
        /// 加载信息模块
        /// </summary>
        /// <param name="itemName"></param>
        /// <param name="aParams"></param>
        private void LoadModule(string itemName, string aParams)
        {
            string item = "";
            #region 模版分块
            // Codes 000–007 and 112–116 map directly to user controls under ./Module; the others
            // build markup here and check template and newsType to skip blocks that have no data
            // on that page.
            switch (itemName)
            {
                case "000": //日历
                    {
                        item = "stat";
                        showItem(item, aParams);
                        break;
                    }
                case "001":  //标题1
                    {
                        item = "banner";
                        showItem(item, aParams);
                        break;
                    }
                case "002":  //菜单
                    {
                        item = "menuLayout";
                        showItem(item, aParams);
                        break;
                    }
                case "003":  //文件库
                    {
                        item = "library";
                        showItem(item, aParams);
                        break;
                    }
                case "004":  //加入收藏
                    {
                        item = "AddToFavorite";
                        showItem(item, aParams);
                        break;
                    }
                case "005":  //当前日期
                    {
                        item = "CurrentDate";
                        showItem(item, aParams);
                        break;
                    }
                case "006":  //当前导航
                    {
                        item = "CurrentFlow";
                        showItem(item, aParams);
                        break;
                    }
                case "007":  //设为首页
                    {
                        item = "SetHomePage";
                        showItem(item, aParams);
                        break;
                    }
                case "100":  //栏目导航
                    {

                        try
                        {
                            item = "itemNav";
                            GetData gtd = new GetData();
                            // Looks up the menu for the article's bigClassId with navigate flag 1,
                            // falls back to flag 0 when none exists, and appends "@menuId=" with
                            // the first row's pkid; any failure, including an unset newsRow, is
                            // swallowed and renders nothing.
                            DataSet ds = gtd.GetMenuByBigClassidAndNavigate(Convert.ToInt32(newsRow["bigClassId"].ToString()), 1);         //跳转到菜单权限类别的模版上
                            int menuId = Convert.ToInt32(newsRow["bigClassId"].ToString());
                            if (ds.Tables[0].Rows.Count == 0) // 栏目下无导航时
                            {
                                GetData gtd1 = new GetData();
                                DataSet ds1 = gtd1.GetMenuByBigClassidAndNavigate(Convert.ToInt32(newsRow["bigClassId"].ToString()), 0);
                                aParams = aParams + "@menuId=" + ds1.Tables[0].Rows[0]["pkid"].ToString();
                            }
                            else
                            {
                                aParams = aParams + "@menuId=" + ds.Tables[0].Rows[0]["pkid"].ToString();
                            }
                            showItem(item, aParams);
                        }
                        catch { }
                        break;
                    }
                case "109":  //副标题
                    {
                        // The subtitle is hidden on search, task, discussion and survey pages.
                        if (template != "infosearch" && newsType != "discuss" && template != "tasks" && newsType != "WebResear")
                            showTitle(newsRow["subheading"].ToString(), aParams);
                        break;
                    }
                case "101":  //标题块
                    {
                        // Task pages get no title; search pages show the menu name read from the
                        // cookie; otherwise the article title is drawn unless it is a discussion
                        // or survey, and site is filled.
                        if (template != "tasks")
                        {
                            if (template != "infosearch")
                            {
                                if (newsType != "discuss" && newsType != "WebResear")
                                    showTitle(newsRow["intactTitle"].ToString(), aParams);
                                if (IsWebResear)
                                {
                                    //如果是专题调查
                                    DataSet ds1 = new DataSet();
                                    GetData gtd1 = new GetData();
                                    ds1 = gtd1.WebResearListByPkId(newsId);
                                    site = ds1.Tables["table"].Rows[0]["questionnaireSpecialName"].ToString();
                                }
                                else
                                    site = newsRow["intactTitle"].ToString();
                            }
                            else
                                showTitle(menuname, aParams);
                        }
                        break;
                    }
                case "111":  //操作块
                    {
                        if (template != "infosearch" && template != "tasks" && newsType != "WebResear")
                            showLockStep(aParams);
                        break;
                    }
                case "102":  //发布者
                    {
                        if (template != "infosearch" && template != "tasks" && newsType != "WebResear")
                        {
                            // An empty author suppresses the block; an author mail wraps the name
                            // in a mailto link before the label is prefixed.
                            string Author = newsRow["Author"].ToString().Trim();

                            if (Author == "")
                                break;
                            string AuthorMail = newsRow["AuthorMail"].ToString().Trim();
                            if (AuthorMail != "")
                                Author = "<a href=\"mailto:" + AuthorMail + "\">" + Author + "</a>";

                            Author = "作者：" + Author;
                            showFont(Author, aParams);
                        }
                        break;
                    }
                case "103":  //发布时间
                    {
                        if (template != "infosearch" && template != "tasks" && newsType != "WebResear")
                            showFont("发表时间：" + newsRow["updateTime"].ToString(), aParams);
                        break;
                    }
                case "104":  //访问次数
                    {
                        // Visit count is also hidden for shared news.
                        if (template != "sharenews" && template != "infosearch" && template != "tasks" && newsType != "WebResear")
                            showFont("访问次数：" + newsRow["click"].ToString(), aParams);
                        break;
                    }
                case "110":  //来自
                    {
                        if (template != "infosearch" && template != "tasks" && newsType != "WebResear")
                        {
                            int unitId = 0;
                            string uCopyFrom = newsRow["CopyFrom"].ToString().Trim();
                            string copyFromLink = newsRow["copyFromLink"].ToString().Trim();
                            // When Config.IsShowSource is on and CopyFrom is a positive integer it
                            // is replaced by BrineRia.GetUnitName, so "12" becomes the name
                            // returned for unit 12; "0" or plain text is shown as stored. A
                            // non-empty copyFromLink then wraps the label in a link.
                            bool isNum = int.TryParse(uCopyFrom, out unitId);
                            if (Config.IsShowSource && isNum != false && unitId > 0)
                                //来源编号转化为名称
                                uCopyFrom = "来源：" + BrineRia.GetUnitName(unitId.ToString(), "");
                            else
                                uCopyFrom = "来源：" + uCopyFrom;
                            if (copyFromLink != "")
                                uCopyFrom = "<a href=\"" + copyFromLink + "\">" + uCopyFrom + "</a>";
                            showFont(uCopyFrom, aParams);

                        }
                        break;
                    }
                case "105":  //文章内容
                    {
                        // Search pages load the search-result control; task pages load TaskDetail
                        // with only "tid=" plus newsId, dropping the slot parameters; otherwise
                        // discussions get the review control, surveys get the survey control with
                        // bigClassId, ResearId and ShowedInNewsInfo=1, and everything else goes
                        // through showContent.
                        switch (template)
                        {
                            case "infosearch":
                                {
                                    ShowInfoSearchResult();
                                    break;
                                }
                            case "tasks":
                                {
                                    showItem("TaskDetail", "tid=" + newsId);
                                    break;
                                }
                            default:
                                {
                                    switch (newsType)
                                    {
                                        case "discuss":
                                            {
                                                item = "discussreview";
                                                aParams += "@newsId=" + newsRow["pkId"].ToString();
                                                showItem(item, aParams);
                                                break;
                                            }
                                        case "WebResear":
                                            {
                                                //专题调查
                                                item = "WebResear";
                                                aParams = aParams + "@bigClassId=" + WebResearBigClass + "@ResearId=" + newsId + "@ShowedInNewsInfo=" + 1;
                                                showItem(item, aParams);
                                                break;
                                            }
                                        default:
                                            {
                                                showContent(aParams);
                                                break;
                                            }
                                    }
                                    break;
                                }
                        }
                        break;
                    }
                case "106":  //评论
                    {
                        // Reviews are never shown in preview mode, nor on shared, search,
                        // discussion, task or survey pages.
                        if (IsPreview != 1)
                            if (template != "sharenews" && template != "infosearch" && newsType != "discuss" && template != "tasks" && newsType != "WebResear")
                            {
                                item = "itemReview";
                                aParams += "@newsId=" + newsRow["pkId"].ToString();
                                showItem(item, aParams);
                            }
                        break;
                    }
                case "107":  //相关链接
                    {
                        if (template != "infosearch" && template != "tasks" && newsType != "WebResear")
                        {
                            item = "correlation";
                            // The related-links control receives the article pkId and its trimmed
                            // "about" value.
                            aParams = aParams + "@newsId=" + newsRow["pkId"].ToString() + "@about=" + newsRow["about"].ToString().Trim();
                            showItem(item, aParams);
                        }
                        break;
                    }
                // Codes 108 and 200 share the same beautify handling.
                case "108":  //美化块
                case "200":  //DIV美化块
                    {
                        beautifyItem(aParams);
                        break;
                    }
                // Code 201 renders nothing.
                case "201":
                    {
                        break;
                    }
                case "112":  //设置字体
                    {
                        item = "set_font";
                        showItem(item, aParams);
                        break;
                    }
                case "113":  //打印
                    {
                        item = "set_print";
                        showItem(item, aParams);
                        break;
                    }
                case "114":
                    {
                        item = "set_close";
                        showItem(item, aParams);
                        break;
                    }
                case "115":  //自动翻页
                    {
                        item = "set_scroll";
                        showItem(item, aParams);
                        break;
                    }
                case "116":  //放大缩小
                    {
                        item = "set_zoom";
                        showItem(item, aParams);
                        break;
                    }
                case "117": //显示审核人
                    {
                        try
                        {
                            // A positive AuditUserID is resolved to the user's fullName; any
                            // conversion or lookup error is swallowed and the block is left empty.
                            int intAuditUserId = Convert.ToInt32(newsRow["AuditUserID"]);
                            if (intAuditUserId > 0)
                            {
                                GetData gtd = new GetData();
                                DataSet ds = gtd.UsersByPkId(intAuditUserId);
                                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                    showFont(ds.Tables[0].Rows[0]["fullName"].ToString(), aParams);
                            }
                        }
                        catch { }
                        break;
                    }
            }// switch
            #endregion

        }
        /// <summary>
        /// 上下条显示
        /// </summary>
        /// <param name="itemParameters"></param>
        private void showLockStep(string itemParameters)
        {
            // Shared articles have no previous/next navigation.
            if (template == "sharenews")
                return;
            itemParameters = itemParameters.Trim();
            // Parameters are "@"-separated key=value pairs used only by position: color, font
            // face, font size, show type, e.g. "c=red@f=Arial@s=3@t=1"; a pair without '=' or
            // fewer than four pairs throws.
            string[] propertyArr = itemParameters.Split('@');
            int num = propertyArr.Length;
            string[] tmp1 = new string[num];
            string[] tmp2 = new string[num];
            for (int i = 0; i < propertyArr.Length; i++)
            {
                string[] ss = propertyArr[i].Split('=');
                tmp1[i] = ss[0];
                tmp2[i] = ss[1];
            }
            string color = tmp2[0];
            string fontFamily = tmp2[1];
            string fontSize = tmp2[2];
            string showType = tmp2[3];

            GetData gtd = new GetData();
            // Neighbouring articles are looked up by newsId within the current GradeId and GateId.
            DataSet ds1 = gtd.NewsByBeforePkId(newsId, GradeId, GateId);
            GetData gtd1 = new GetData();
            DataSet ds2 = gtd1.NewsByAfterPkId(newsId, GradeId, GateId);
            // str holds [previous label, previous title, previous url, next label, next title,
            // next url], with empty strings for a missing side.
            string[] str = SetLockStepNews(ds1, ds2);
            string var = string.Empty;
            // Only a next article exists; types 0, 1 and the default all print the label as a link
            // with the title as tooltip, while type 2 prints the label followed by the title as
            // the link.
            if ((str[0].Trim() == string.Empty) && (str[3].Trim() != string.Empty))
            {
                switch (showType)
                {
                    case "0":
                        var = "<a href=\"" + str[5] + "\" target=\"_self\" title=\"" + str[4] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "</font></a>";
                        break;
                    case "1":
                        var = "<a href=\"" + str[5] + "\" target=\"_self\" title=\"" + str[4] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "</font></a>";
                        break;
                    case "2":
                        var = "<font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "：</font>" + "<a href=\"" + str[5] +
                                     "\"target=\"_self\" title=\"" + str[4] + "\" ><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[4] + "</font></a>";
                        break;
                    default:
                        var = "<a href=\"" + str[5] + "\" target=\"_self\" title=\"" + str[4] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "</font></a>";
                        break;
                }
            }
            else if ((str[3].Trim() == string.Empty) && (str[0].Trim() != string.Empty))
            {
                // Only a previous article exists; the show types render as in the next-only case.
                switch (showType)
                {
                    case "0":
                        var = "<a href=\"" + str[2] + "\" target=\"_self\" title=\"" + str[1] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "</font></a>";
                        break;
                    case "1":
                        var = "<a href=\"" + str[2] + "\" target=\"_self\" title=\"" + str[1] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "</font></a>";
                        break;
                    case "2":
                        var = "<font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "：</font>" + "<a href=\"" + str[2] +
                                     "\"target=\"_self\" title=\"" + str[1] + "\" ><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[1] + "</font></a>";
                        break;
                    default:
                        var = "<a href=\"" + str[2] + "\" target=\"_self\" title=\"" + str[1] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "</font></a>";
                        break;
                }
            }
            else if ((str[0].Trim() != string.Empty) && (str[3].Trim() != string.Empty))
            {
                // Both neighbours exist: types 0 and default put two links side by side, while
                // types 1 and 2 stack them in a two-row table.
                switch (showType)
                {
                    case "0":
                        var = "<a href=\"" + str[2] + "\" target=\"_self\" title=\"" + str[1] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "</font></a>&nbsp;&nbsp;" +
                              "<a href=\"" + str[5] + "\" target=\"_self\" title=\"" + str[4] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "</font></a>";
                        break;
                    case "1":
                        // Cell padding grows with font size as 4 × size − 8, so size 3 gives 4 and
                        // size 2 gives 0; the size value must be numeric here.
                        var = "<TABLE cellSpacing=0 cellPadding=" + (4 * Convert.ToInt32(fontSize) - 8).ToString() + " border=0><tr><td align=\"left\"><a href=\"" + str[2] + "\" target=\"_self\" title=\"" + str[1] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "</font></a></td></tr>" +
                          "<tr><td><a href=\"" + str[5] + "\" target=\"_self\" title=\"" + str[4] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "</font></a></td></tr></table>";
                        break;
                    case "2":
                        var = "<TABLE cellSpacing=0 cellPadding=" + (4 * Convert.ToInt32(fontSize) - 8).ToString() + " border=0><tr><td align=\"left\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "：</font><a href=\"" + str[2] +
                                     "\"target=\"_self\" title=\"" + str[1] + "\" ><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[1] + "</font></a></td></tr>" +
                                     "<tr><td><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "：</font><a href=\"" + str[5] +
                                     "\"target=\"_self\" title=\"" + str[4] + "\" ><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[4] + "</font></a></td></tr></table>";
                        break;
                    default:
                        var = "<a href=\"" + str[2] + "\" target=\"_self\" title=\"" + str[1] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[0] + "</font></a>&nbsp;&nbsp;" +
                              "<a href=\"" + str[5] + "\" target=\"_self\" title=\"" + str[4] + "\"><font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str[3] + "</font></a>";
                        break;
                }
            }
            else { var = string.Empty; }
            // With neither neighbour an empty literal is added.
            show(var);

        }
        /// <summary>
        /// 上下条信息处理
        /// </summary>
        /// <param name="dsBefore"></param>
        /// <param name="dsAfter"></param>
        /// <returns></returns>
        private string[] SetLockStepNews(DataSet dsBefore, DataSet dsAfter)
        {
            // Each side contributes a label, the first row's intactTitle and a
            // "newsInfo.aspx?pkId=" link built from its pkId; only the first row of each result is
            // used.
            string[] tmpLock = new string[6] { "", "", "", "", "", "" };
            if (dsBefore.Tables[0].Rows.Count == 0)
            {
                if (dsAfter.Tables[0].Rows.Count == 0)
                {
                    tmpLock[0] = string.Empty;
                    tmpLock[1] = string.Empty;
                    tmpLock[2] = string.Empty;
                    tmpLock[3] = string.Empty;
                    tmpLock[4] = string.Empty;
                    tmpLock[5] = string.Empty;
                }
                else
                {
                    tmpLock[0] = string.Empty;
                    tmpLock[1] = "";
                    tmpLock[2] = "";
                    tmpLock[3] = "下一条";
                    tmpLock[4] = dsAfter.Tables[0].Rows[0]["intactTitle"].ToString();
                    tmpLock[5] = "newsInfo.aspx?pkId=" + dsAfter.Tables[0].Rows[0]["pkId"].ToString();
                }
            }
            else
            {
                if (dsAfter.Tables[0].Rows.Count == 0)
                {
                    tmpLock[0] = "上一条";
                    tmpLock[1] = dsBefore.Tables[0].Rows[0]["intactTitle"].ToString();
                    tmpLock[2] = "newsInfo.aspx?pkId=" + dsBefore.Tables[0].Rows[0]["pkId"].ToString();
                    tmpLock[3] = string.Empty;
                    tmpLock[4] = string.Empty;
                    tmpLock[5] = string.Empty;
                }
                else
                {
                    tmpLock[0] = "上一条";
                    tmpLock[1] = dsBefore.Tables[0].Rows[0]["intactTitle"].ToString();
                    tmpLock[2] = "newsInfo.aspx?pkId=" + dsBefore.Tables[0].Rows[0]["pkId"].ToString();
                    tmpLock[3] = "下一条";
                    tmpLock[4] = dsAfter.Tables[0].Rows[0]["intactTitle"].ToString();
                    tmpLock[5] = "newsInfo.aspx?pkId=" + dsAfter.Tables[0].Rows[0]["pkId"].ToString();
                }
            }
            return tmpLock;
        }
        /// <summary>
        /// 显示信息模块
        /// </summary>
        /// <param name="item"></param>
        /// <param name="aParams"></param>
        private void showItem(string item, string aParams)
        {
            // The control file is ./Module/ plus the item name plus ".ascx"; it must contain a
            // TextBox with id "itemParameters", or the assignment below throws.
            string controlFile = "./Module/" + item + ".ascx";
            Control control = Page.LoadControl(controlFile);
            // The control is added before ClientID is read so that the id reflects its place in
            // the page's naming hierarchy, which is then passed to the module as "@id=".
            parent.Controls.Add(control);
            string id = control.ClientID.ToString();
            aParams = aParams + "@id=" + id;
            TextBox IP = (TextBox)control.FindControl("itemParameters");
            IP.Text = aParams;
        }
        /// <summary>
        /// 显示信息内容
        /// </summary>
        /// <param name="aParam"></param>
        private void showContent(string aParam)
        {
            // aParam is inserted as raw attributes of the table tag.
            show("<TABLE cellSpacing=0 cellPadding=0 border=0  " +
                                    aParam +
                                    " > <TBODY> <TR><TD class=\"newsDefaultContent newsContent\" id=\"__content\">");
            // When GateId equals the row's gate, a notice replaces the content: "1" gives the
            // internal-network-only notice, "2" the external-network-only notice, and any other
            // equal value leaves the cell empty.
            if (GateId.ToString() == newsRow["gate"].ToString())
            {
                if (newsRow["gate"].ToString() == "1")
                    show("当前信息只能内网用户访问！");
                else if (newsRow["gate"].ToString() == "2")
                    show("当前信息只能外网用户访问！");
            }
            else if (template == "sharenews")
                show(ConvertString.contentToFullUrl(newsRow["content"].ToString(), Config.shareNewsUrl + "/"));
            else
                show(manualPaging(newsRow["pageType"].ToString(), newsRow["content"].ToString()));
            show("</TD></TR></TBODY></TABLE>");
        }
        /// <summary>
        /// 分页
        /// </summary>
        /// <param name="pageType"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        private string manualPaging(string pageType, string content)
        {
            // Page markers are BUTTON elements carrying id=ZDSOFTPAGINGTAG; without Singleline
            // mode the pattern matches only markers that sit on one line.
            string pageInfo = string.Empty;
            Regex pagingReg = new Regex("<BUTTON.*?id=ZDSOFTPAGINGTAG.*?</BUTTON>");
            // For page type "2" the content is split at markers and the 1-based pageIndex picks
            // the part; with 3 parts and pageIndex 2 the part is followed by a right-aligned "[1]
            // [2] [3]" bar where 2 is red and unlinked. A single part gets an empty bar.
            if (pageType == "2")
            {
                string[] tmpStr = pagingReg.Split(content);
                int PageCount = tmpStr.Length;
                if (PageCount > 1)
                {
                    for (int i = 1; i < pageIndex; i++)
                        pageInfo = pageInfo + " [<a href='newsInfo.aspx?pkId=" + pkId + "&pageIndex=" + i + "'>" + i + "</a>] ";
                    pageInfo = pageInfo + " [<font color='red'><b>" + pageIndex + "</b></font>] ";
                    for (int i = pageIndex + 1; i <= PageCount; i++)
                        pageInfo = pageInfo + " [<a href='newsInfo.aspx?pkId=" + pkId + "&pageIndex=" + i + "'>" + i + "</a>] ";
                    pageInfo += "</p>";
                }
                pageInfo = tmpStr[pageIndex - 1] + "<p align='right'>" + pageInfo;
            }
            // Page type "0" returns the whole content with markers removed; any other type returns
            // an empty string.
            if (pageType == "0")
                pageInfo = pagingReg.Replace(content, string.Empty);
            return pageInfo;
        }
        /// <summary>
        /// 设置字体
        /// </summary>
        /// <param name="str"></param>
        /// <param name="itemParameters"></param>
        private void showFont(string str, string itemParameters)
        {
            // Only the first three values are used, as color, font face and size; the same '@' and
            // '=' format as showLockStep applies.
            itemParameters = itemParameters.Trim();

            string[] propertyArr = itemParameters.Split('@');
            int num = propertyArr.Length;
            string[] tmp1 = new string[num];
            string[] tmp2 = new string[num];
            for (int i = 0; i < propertyArr.Length; i++)
            {
                string[] ss = propertyArr[i].Split('=');
                tmp1[i] = ss[0];
                tmp2[i] = ss[1];
            }
            string color = tmp2[0];
            string fontFamily = tmp2[1];
            string fontSize = tmp2[2];

            show("<font color=" + color + " face=" + fontFamily + " size=" + fontSize + ">" + str.Trim() + "</font>");

        }
        /// <summary>
        /// Values by position are width, color, font face, size and an optional bold flag; a
        /// missing fifth value leaves isbold at "0". The cell height is 100 divided by the size
        /// using integer division, so size 3 gives 33 and size 0 throws.
        /// </summary>
        private void showTitle(string title, string itemParameters)
        {
            itemParameters = itemParameters.Trim();

            string[] propertyArr = itemParameters.Split('@');
            int num = propertyArr.Length;
            string[] tmp1 = new string[num];
            string[] tmp2 = new string[num];
            for (int i = 0; i < propertyArr.Length; i++)
            {
                string[] ss = propertyArr[i].Split('=');
                tmp1[i] = ss[0];
                tmp2[i] = ss[1];
            }
            string width = tmp2[0];
            string color = tmp2[1];
            string fontFamily = tmp2[2];
            string fontSize = tmp2[3];
            string isbold = "0";
            try
            { isbold = tmp2[4]; }
            catch
            { }
            show("<TABLE cellSpacing=0 cellPadding=0 border=0  width=" + width + "> <TBODY> <TR><TD class='title' align=center" +
                                   " style=\"height:" + 100 / Convert.ToInt32(fontSize) + "\">");
            if (isbold == "0")
                show("<font color=" + color + " face=" + fontFamily + " size=" + fontSize + " >" + title.Trim() + "</font>");
            else
                show("<font color=" + color + " face=" + fontFamily + " size=" + fontSize + " ><b>" + title.Trim() + "</b></font>");
            show("</TD></TR></TBODY></TABLE>");
        }
        /// <summary>
        /// Every value must parse as an integer; positions are art-design flag, width, art-design
        /// type, bigClassId and record count. The local layoutTemplateId hides the field of the
        /// same name, and GetTemplateCodeByBigClassId also sets the base field name.
        /// </summary>
        private void beautifyItem(string itemParameters)
        {
            itemParameters = itemParameters.Trim();

            string[] propertyArr = itemParameters.Split('@');
            int num = propertyArr.Length;
            string[] tmp1 = new string[num];
            int[] tmp2 = new int[num];
            for (int i = 0; i < propertyArr.Length; i++)
            {
                string[] ss = propertyArr[i].Split('=');
                tmp1[i] = ss[0];
                tmp2[i] = Convert.ToInt32(ss[1]);
            }
            isArtDesign = tmp2[0];
            int width = tmp2[1];
            int artDesignType = tmp2[2];
            int bigClassId = tmp2[3];
            int recorderNum = tmp2[4];
            int layoutTemplateId = GetLayoutTemplateByBigClassId(bigClassId);

            item = GetTemplateCodeByBigClassId(bigClassId);

            // The rebuilt parameter string is stored in the base field itemParams before artDesign
            // runs, and the isArtDesign value just parsed then chooses outTable or loadMoudle.
            itemParameters = "width=" + width + "@bigClassId=" + bigClassId + "@recorderNum=" + recorderNum + "@layoutTemplateId=" + layoutTemplateId;
            itemParams = itemParameters;

            artDesign(artDesignType, true);

            if (isArtDesign == 1)
            {
                string tmpName = name;
                name = tmpName;
                outTable();
            }
            else
            {
                loadMoudle();
            }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit so any designer wiring exists before the
        /// base initialization proceeds.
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器 
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion //Web 窗体设计器生成的代码

        /// <summary>
        /// 获取对应于指定bigClassId的模版代码
        /// </summary>
        protected string GetTemplateCodeByBigClassId(int id)
        {
            // Besides returning the trimmed code of the big class row, it stores the row's name in
            // the base field name; a missing row makes Rows[0] throw.
            DataSet ds = new DataSet();
            GetData gtd = new GetData();
            ds = gtd.BigClassByPkId(id);
            DataRow dr = ds.Tables["table"].Rows[0];
            name = dr["name"].ToString();
            string code = dr["code"].ToString().Trim();
            return code;
        }
        /// <summary>
        /// Returns the pkId of the first layout template bound to the class, or the fixed fallback
        /// id when none is bound.
        /// </summary>
        protected int GetLayoutTemplateByBigClassId(int pkId)
        {
            DataSet ds = new DataSet();
            GetData gtd = new GetData();
            ds = gtd.LayoutTemplateByBigClassId(pkId);
            if (ds.Tables["table"].Rows.Count != 0)
                return Convert.ToInt32(ds.Tables["table"].Rows[0]["pkId"]);
            else
                return 135;
        }
        /// <summary>
        /// Always appends to left, whatever parent currently points at.
        /// </summary>
        protected void show(string code)
        {
            LiteralControl newLC = new LiteralControl(code);
            left.Controls.Add(newLC);
        }
        #region 属性
        /// <summary>
        /// 新闻pkId
        /// </summary>
        protected int newsId
        {
            get
            {
                try
                {
                    // Reads the first query parameter by position, not by name:
                    // "?pkId=57&template=x" yields 57, while "?template=tasks&pkId=57" fails to
                    // convert and yields 1, as does a missing query string.
                    return Convert.ToInt32(Request.QueryString[0].ToString());
                }
                catch
                {
                    return 1;
                }
            }
        }
        /// <summary>
        /// 模板类型
        /// </summary>
        protected string Template
        {
            get
            {
                try
                {
                    // A missing parameter raises inside the try and comes back as an empty string.
                    return Request.QueryString["template"].ToString().ToLower().Trim();
                }
                catch
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 当前第几页
        /// </summary>
        protected int pageIndex
        {
            get
            {
                try
                {
                    // Request.Params also searches form, cookie and server variables; a missing or
                    // non-numeric value gives page 1.
                    return Convert.ToInt32(Request.Params["pageIndex"].ToString());
                }
                catch
                {
                    return 1;
                }
            }
        }
        private string SContent
        {
            get
            {
                try
                {
                    // The Form indexer gives null for an absent field, so this getter can return
                    // null; STitle and SItemType behave the same way.
                    return Request.Form["sContent"];
                }
                catch
                {
                    return "";
                }
            }
        }
        private string STitle
        {
            get
            {
                try
                {
                    return Request.Form["sTitle"];
                }
                catch
                {
                    return "";
                }
            }
        }
        private string SItemType
        {
            get
            {
                try
                {
                    return Request.Form["sItemType"];
                }
                catch
                {
                    return "";
                }
            }
        }
        private int IsPreview
        {
            get
            {
                try
                {
                    // An absent field converts to 0 and a non-numeric one is caught as 0, so only
                    // a posted "1" turns preview on.
                    return Convert.ToInt32(Request.Form["IsView"]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        #endregion
        /// <summary>
        /// 初始化获取布局搜索参数
        /// </summary>
        protected void GetInfoSearchParams()
        {
            // Both cookie values are trimmed and URL-decoded; TryParse writes 0 to
            // layoutTemplateId when the id text is not numeric.
            menuname = HttpUtility.UrlDecode(Request.Cookies.Get("menuname").Value.Trim());
            int.TryParse(HttpUtility.UrlDecode(Request.Cookies.Get("layouttemplateid").Value.Trim()), out layoutTemplateId);
        }
        /// <summary>
        /// 显示搜索结果，布局搜索
        /// </summary>
        protected void ShowInfoSearchResult()
        {
            // The search-result control is added straight to left and receives no parameters.
            string controlFile = "./Module/infoSearchResult.ascx";
            Control control = Page.LoadControl(controlFile);
            left.Controls.Add(control);
        }
        private void refer()
        {
            string refer = HttpContext.Current.Request.UrlReferrer.ToString();
        }
        /// <summary>
        /// 专题调查
        /// </summary>
        protected bool IsWebResear
        {
            get
            {
                try
                {
                    // Only the value "1", compared after lowering and trimming, enables survey
                    // mode; an absent parameter gives false.
                    if (Request.QueryString["IsWebResear"].ToString().ToLower().Trim() == "1")
                        return true;
                    else
                        return false;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// 专题调查所属菜单分类
        /// </summary>
        protected int WebResearBigClass
        {
            get
            {

                try
                {
                    // Category id passed to the survey control; missing or non-numeric values give
                    // 0.
                    return Convert.ToInt32(Request.QueryString["bigClassId"].ToString().ToLower().Trim());
                }
                catch
                {
                    return 0;
                }

            }
        }
    }
}
