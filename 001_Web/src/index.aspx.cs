/*
 * Builds the menu page from a layout template. Page_Load applies public output caching for users
 * of type 0 or 1 and otherwise writes a redirect script. On first load it also runs a once-a-day
 * maintenance check and opens popup windows. init, which runs on every request, loads the menu row
 * for pkId and its layout template. layout then interleaves the template's literal fragments with
 * modules in the left placeholder. Items coded "300" with parameters expand into one module per
 * matching ShowItem row through BuildModuleList. Other coded items load a user control from
 * ./Module and pass it settings through its itemParameters box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Reflection;
namespace web
{
    public partial class index : ArtDesign
    {
        /// <summary>
        /// Page title: company name, "－", then the menu name.
        /// </summary>
        public string site;//标题
        /// <summary>
        /// Set from the layout template in init, then reset by getIsArtDesign before each "300"
        /// item is built.
        /// </summary>
        protected int isArtDesign;
        protected string bgpic;

        /// <summary>
        /// Posted happenDate if present, otherwise today as MMdd, e.g. March 5 gives "0305".
        /// </summary>
        protected string happenDate
        {
            get
            {
                if (Request.Form["happenDate"] != null && Request.Form["happenDate"] != "")
                {
                    return Request.Form["happenDate"];
                }
                else
                {
                    return DateTime.Now.ToString("MMdd");
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // For other user types the redirect script is written, but page building still
            // continues below.
            int user = authorizationCommonUser();
            if (user == 0 || user == 1)
            {
                    
                Response.Cache.SetExpires(DateTime.Now.AddSeconds(webBase.Config.outputCacheTime));
                Response.Cache.SetCacheability(HttpCacheability.Public);

                Response.Cache.SetValidUntilExpires(true);
                // VaryByParams "*" keeps a separate cached copy for each distinct set of
                // parameters.
                Response.Cache.VaryByParams["*"] = true;
            }
            else
            {
                Response.Write("<script>location='ErrorInfo.aspx'</script>");
            }

            if (IsPostBack == false)
            {
                InitStopContextMenu();
                popwindow();
            }
            // init runs on postbacks too, so the dynamic modules are rebuilt on every request.
            init();
        }
        /// <summary>
        /// Compares the stored day of the month with today's; on a change it stores the new day and
        /// runs oneDay and InfoValidUpdate. For example, stored 14 and today 15 triggers the run.
        /// In cluster mode the day lives under the "day" key in memcached; otherwise it lives in
        /// Application["day"], which must already hold a value.
        /// </summary>
        private void popwindow()
        {
            if (webBase.Config.IsCluster)
            {
                if (Common.MemCachedCacheProvider.Instanse().Get("day") == null)
                {
                    Common.MemCachedCacheProvider.Instanse().Set("day", DateTime.Now.Day);
                }
                int day = Common.MemCachedCacheProvider.Instanse().Get<int>("day");
                if (day.ToString() != DateTime.Now.Day.ToString())
                {
                    Common.MemCachedCacheProvider.Instanse().Set("day", DateTime.Now.Day);
                    Common.Utility.oneDay();
                    Common.Utility.InfoValidUpdate();
                }
            }
            else
            {
                if (Application["day"].ToString() != DateTime.Now.Day.ToString())
                {
                    Application.Lock();
                    Application["day"] = DateTime.Now.Day;
                    Application.UnLock();         //网站有效期提前一天
                    Common.Utility.oneDay();
                    Common.Utility.InfoValidUpdate();
                }

            }





            // Popups are opened only when the request has no query string.
            if (Request.QueryString.Count == 0)
            {
                DataAccess.GetData g = new DataAccess.GetData();
                DataSet d = new DataSet();
                d = g.PopWindowByPassed(GradeId,GateId);
                //设置一个dataview的对象
                System.Data.DataView dv = new System.Data.DataView();
                dv.Table = d.Tables["table"];


                foreach (DataRowView dr in dv)
                {
                    // Row columns are read by position: 0 is the id placed in the popup URL, and 7
                    // and 8 are the window width and height.
                    string url = "popwindow.aspx?pkId=" + dr[0].ToString();
                    string title = dr[1].ToString();
                    int width = Convert.ToInt32(dr[7].ToString());
                    int height = Convert.ToInt32(dr[8].ToString());

                    string script = "<script>window.open (\"" + url + "\",\"\",\"toolbar=no,menubar=no,scrollbars=yes,resizable=yes,location=no,status=no,width="
                        + width + ",height=" + height + "\");</script>";
                    // Each popup script is written straight into the response, ahead of the page
                    // markup.
                    Response.Write(script);
                }

            }
        }
        /// <summary>
        /// layoutItems is expected to hold one more fragment than itemNames: fragment i is shown
        /// before item i, and the last one after the loop. The nth "300" item uses the nth entry of
        /// bigItemNames and bigWidths, tracked by bigNumber.
        /// </summary>
        private void layout(string[] itemNames, string[] layoutItems, int itemNum)
        {
            DataAccess.GetData g = new DataAccess.GetData();
            DataSet d = new DataSet();
            d = g.ShowItem(pkId, GradeId,GateId);
            System.Data.DataView dv = new System.Data.DataView();
            dv.Table = d.Tables["table"];

            // Matching rows are built in descending ordering value.
            dv.Sort = "ordering DESC";

            // Loaded modules are added to parent, so pointing it at left makes them follow the
            // literal fragments in order.
            this.parent = this.left;


            //对每一项进行层处理
            int bigNumber = 0;
            //先取得每一个方块的大宽度。2010-10-9
            string[] bigWidths = new string[itemNum];
            //取得每个方块中大部分信息
            string[] bigItemNames = GetItemIds(itemNames, itemNum, ref bigWidths);
            for (int i = 0; i < itemNames.Length; i++)
            {
                string layoutItem = layoutItems[i];
                show(layoutItem);

                string itemName = itemNames[i];
                //如果该栏目中的项目中含有参数，则将参数取出来
                string[] itemSplits = itemName.Split('?');
                string itemCode = itemSplits[0];
                //显示的项目中没有参数
                if (itemSplits.Length == 1)
                {
                    LoadModuleNoParams(itemNames[i]);
                }
                else
                {
                    //如果元素的itemCode==300，表示本项目与信析有关联关系。2010-9-28
                    if (itemCode == "300")
                    {
                        // Narrows the shared view to the rows of the current "300" item; the
                        // filter is replaced at each such item.
                        dv.RowFilter = "itemId='" + bigItemNames[bigNumber] + "'";
                        // Called only for its effect on isArtDesign; BuildModuleList receives just
                        // the width parameter.
                        getIsArtDesign(itemSplits[1]);
                        BuildModuleList(dv, "width=" + bigWidths[bigNumber]);
                        bigNumber++;
                    }
                    else
                    {
                        //前台显示
                        LoadModule(itemCode, itemSplits[1]);
                    }
                }
            }
            //显示最后一项
            try
            {
                // If layoutItems has no trailing fragment, the exception is caught and nothing
                // more is shown.
                show(layoutItems[itemNames.Length]);
            }
            catch
            {

            }
        }
        /// <summary>
        /// Sets isArtDesign to 1 only when "isArtDesign=1@" appears and strips the flag text, e.g.
        /// "isArtDesign=1@width=300" gives 1 and "width=300".
        /// </summary>
        private string getIsArtDesign(string aParams)
        {
            //是否是图文编辑的标志
            int isArticle = aParams.IndexOf("isArtDesign=1@", 0);
            if (isArticle == -1)
            {
                isArtDesign = 0;
                aParams = aParams.Replace("isArtDesign=0@", "");
            }
            else
            {
                isArtDesign = 1;
                aParams = aParams.Replace("isArtDesign=1@", "");
            }
            return aParams;
        }
        /// <summary>
        /// For each filtered row, sets the page fields for that category, then renders it through
        /// outTable or loadMoudle. The assignments come before those calls, and each row overwrites
        /// the previous row's values.
        /// </summary>
        private void BuildModuleList(System.Data.DataView dv, string aParams)
        {
            String itemParams;

            foreach (DataRowView myDataRowView in dv)
            {
                itemParams = aParams;
                //以大分类开始构造栏目和子栏目 2010-9-29
                this.name = myDataRowView["name"].ToString();
                this.menuname = name;//标签串中要用到--%n%
                //至动态加载出目录属性
                this.displayRoot = myDataRowView["displayRoot"].ToString();
                //当前栏目的pkid
                int menuId = Convert.ToInt32(myDataRowView["pkId"].ToString());//这是所有栏目的PkId
                // Holds the same value as menuId.
                this.bigClassMenuId = Convert.ToInt32(myDataRowView["pkId"].ToString());//这是当前大栏目的PkId
                try
                {
                    this.contributeSortType = Convert.ToInt32(myDataRowView["contributeSortType"].ToString());
                }
                catch
                {
                    // A missing, blank or non-numeric value falls back to 0; the other optional
                    // columns below fall back the same way, except columnNum, which falls back to
                    // 1.
                    this.contributeSortType = 0;
                }

                //目前只有news和picNews可以用到5个字段
                //如果外面用的is ArtDesign=1,才赋值
                //加载这几个字段，是说明底下是newspicnews 信析和电子文档等不会出现父相关拦截方式等等这些
                //所以必须要在新闻和图片新闻标签生成之前设值

                this.item = myDataRowView["code"].ToString();
                // For example, "width=300" becomes
                // "width=300@bigClassId=5@recorderNum=10@layoutTemplateId=2".
                itemParams = itemParams + "@bigClassId=" + myDataRowView["bigClassId"].ToString() + "@recorderNum=" + myDataRowView["recorderNum"].ToString() + "@layoutTemplateId=" + myDataRowView["layoutTemplateId"].ToString();
                //实现历史上的今天插入时间
                if (item.Trim().ToLower() == "todayinhistory" || item.Trim().ToLower() == "todayinhistorypic" || item.Trim().ToLower() == "searchtodayinhistory")
                {
                    itemParams += "@happenDate=" + happenDate;
                }
                //下面用到itemParams此变量，因此赋值
                this.itemParams = itemParams;
                //判断是图文编辑还是信息发布，导航用的有可能是信息发布，也有可能是图文编辑
                artDesign(menuId, false);
                //这几项参数为电子文档，图文编辑所使用 2010-9-29
                u = Convert.ToInt32(myDataRowView["layoutTemplateId"].ToString()); //布局子版式id
                this.bigClassPkId = Convert.ToInt32(myDataRowView["bigClassId"].ToString());//默认标签样式布局id
                try
                {
                    this.userIntercept = Convert.ToInt32(myDataRowView["userIntercept"].ToString());
                }
                catch
                {
                    this.userIntercept = 0;//把积分大于指定数量用户所发布的信息"拦截掉"设置 
                }

                try
                {
                    this.interceptNums = Convert.ToInt32(myDataRowView["interceptNums"].ToString());
                }
                catch
                {
                    this.interceptNums = 0;
                }
                try
                {
                    this.columnNum = Convert.ToInt32(myDataRowView["columnNum"].ToString());
                }
                catch
                {
                    this.columnNum = 1;
                }

                // The "ad" check is case-sensitive, while the switch below compares the
                // lower-cased code; topMoreInfoImageVar is cleared for every code except news,
                // picnews and people.
                if (isArtDesign == 1 && item != "ad")
                {
                    string itemCodeLower = myDataRowView["code"].ToString().ToLower();
                    switch (itemCodeLower)
                    {
                        case "news":
                        case "picnews":
                        case "people":
                            break;
                        default:
                            this.topMoreInfoImageVar = "";
                            break;
                    }
                    outTable();
                }
                else
                {
                    loadMoudle();
                }
            }
        }
        private void LoadModuleNoParams(string itemName)
        {
            switch (itemName)
            {
                case "101":

                    break;
                case "102":

                    break;
                case "103":

                    break;
                case "104":

                    break;
                default:


                    break;
            }


        }
        private void LoadModule(string itemName, string aParams)
        {
            string tempStr = "";
            switch (itemName)
            {
                case "000":
                    tempStr = "stat";
                    break;
                case "100":
                    break;
                case "001":
                    tempStr = "banner";
                    break;
                case "002":
                    tempStr = "menuLayout";
                    break;
                case "003":
                    tempStr = "library";
                    break;
                case "004":
                    tempStr = "AddToFavorite";
                    break;
                case "005":
                    tempStr = "CurrentDate";
                    break;
                case "006":
                    tempStr = "CurrentFlow";
                    break;
                case "007":
                    tempStr = "SetHomePage";
                    break;
                case "105":
                    break;
                case "106":
                    break;
                case "107":
                    break;
                case "108":
                    break;
                default:
                    break;
                case"200":
                    break;
                case"201":
                    break;
            }

            if (tempStr == "")
            {
                return;
            }
            tempStr = "./Module/" + tempStr + ".ascx";
            Control myControl = this.Page.LoadControl(tempStr);
            parent.Controls.Add(myControl);

            TextBox a = (TextBox)myControl.FindControl("itemParameters");
            // The client ID is read after the control is added to parent, so it includes the
            // container prefix.
            string myControlClientId = myControl.ClientID.ToString();
            aParams += "@id=" + myControlClientId;
            a.Text = aParams;
        }
        private void init()
        {
            // A pkId of 0 builds no layout at all.
            if (pkId == 0)
            {
                return;
            }

            DataAccess.GetData g = new DataAccess.GetData();
            DataAccess.GetData f = new DataAccess.GetData();
            DataSet d = new DataSet();
            d = f.MenuByPkId(pkId, 1000000);
            // A null set, no tables or no rows all leave the page without modules.
            if (d == null || d.Tables.Count == 0 || d.Tables[0].Rows.Count == 0)
            {
                return;
            }

            DataRow dr = d.Tables["table"].Rows[0];
            int layoutId = Convert.ToInt32(dr["layoutTemplateId"]);
            this.site = SystemFramework.ApplicationConfiguration.CompanyName + "－" + dr["name"].ToString();

            DataRow dr2 = this.GetLayoutTemplate(layoutId);
            string layoutTemplate = dr2["template"].ToString();
            // Content in the template is converted with PathPrefix before it is split into
            // fragments.
            layoutTemplate = webBase.ConvertString.contentToFullUrl(layoutTemplate, this.PathPrefix);
            //这里对tab栏作保护，如果因为权限不能出现某些选项卡，就要将这些选项卡隐藏。
            FilterTabButton(ref layoutTemplate);
            //从数据库直接取出来，用逗号分开
            string[] itemNames = this.splitNames(dr2["itemName"].ToString());
            int itemNum = Convert.ToInt32(dr2["itemNum"].ToString());

            string[] layoutItems = this.splitItem(layoutTemplate);

            // Sets the page-wide flag that layout later resets for each "300" item.
            isArtDesign = Convert.ToInt32(dr2["isArtDesign"].ToString());
            this.bgpic = PathPrefix + "images/background/" + dr2["bgpic"].ToString();
            this.layout(itemNames, layoutItems, itemNum);

        }



        #region 取得布局结果
        /// <summary>
        /// Returns the first row of the "table" table; a template id with no row makes Rows[0]
        /// throw.
        /// </summary>
        private DataRow GetLayoutTemplate(int layoutTemplateId)
        {
            DataSet d = new DataSet();
            DataAccess.GetData g = new DataAccess.GetData();
            d = g.LayoutTemplateByPkId(layoutTemplateId);
            DataRow dr = d.Tables["table"].Rows[0];
            return dr;
        }

        #endregion 

        /// <summary>
        /// Literal fragments are added as they are, without HTML encoding.
        /// </summary>
        protected void show(string code)
        {
            System.Web.UI.LiteralControl a = new LiteralControl(code);
            left.Controls.Add(a);
        }

        /// <summary>
        /// InitializeComponent is called before base.OnInit, the usual order for designer-wired
        /// handlers.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
        }
    }

}
