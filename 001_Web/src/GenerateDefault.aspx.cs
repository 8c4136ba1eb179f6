/*
 * Builds a page at request time from a stored layout template and can save the rendered markup as
 * a static file. Page_Load checks the authorization result, turns on public output caching for
 * allowed users, opens configured pop-up windows on first load, and then calls init. init reads
 * the current menu row and its template, then splits the template into literal HTML fragments and
 * item codes. layout interleaves the two, writing each fragment into the left placeholder and
 * loading a user control or a row of configured lists between fragments. Button1_Click wraps the
 * markup posted in a hidden field with header and footer text and writes it as an .htm file under
 * the site root.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using webBase;
using DataAccess;
using SystemFramework;
using Common;

namespace web
{
    /// <summary>
    /// pkId, GradeId, GateId, PathPrefix, parent and the module-state fields are not declared here,
    /// so they come from ArtDesign. The fields below hold the page title, the art-design flag, the
    /// background path and controls declared in the markup.
    /// </summary>
    public class GenerateDefault : ArtDesign
    {
        public string site;
        /// <summary>
        /// init sets this from the template, and getIsArtDesign overwrites it for each row of
        /// lists; BuildModuleList reads it to choose between outTable and loadMoudle.
        /// </summary>
        protected int isArtDesign;
        protected string bgpic;
        protected HtmlForm privilio;
        protected HtmlInputHidden GaldazaHidden;
        protected Button Button1;
        protected PlaceHolder left;
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Only results 0 and 1 get the public cache. Any other result writes a redirect
                // script, but processing continues, so popwindow and init still run.
                int i = authorizationCommonUser();
                if (i == 0 || i == 1)
                {
                    Response.Cache.SetExpires(DateTime.Now.AddSeconds(Config.outputCacheTime));
                    Response.Cache.SetCacheability(HttpCacheability.Public);
                    Response.Cache.SetValidUntilExpires(true);
                    // With "*", each distinct combination of request parameters is cached as a
                    // separate response.
                    Response.Cache.VaryByParams["*"] = true;
                }
                else
                {
                    Response.Write("<script>location='ErrorInfo.aspx'</script>");
                }

                // Pop-ups open only on the first request, not on postbacks.
                if (!IsPostBack)
                {
                    popwindow();
                }
                // Runs on postbacks too, because controls added dynamically are not kept between
                // requests and must be rebuilt each time.
                init();

            }
            catch
            {
            }
        }

        #region 信息窗口弹出

        //信息窗口弹出
         private void popwindow()
        {
            //每天会第一次加载页面时调用
            if (Application["day"].ToString() != DateTime.Now.Day.ToString())
            {
                // Application state is shared by all requests, so the write of the new day number
                // is done under the lock.
                Application.Lock();
                Application["day"] = DateTime.Now.Day;
                Application.UnLock();
                // Daily maintenance runs after the new day is recorded, so later requests on the
                // same day skip it.
                Utility.oneDay();

                //信息自动有效性验证
                Utility.InfoValidUpdate();
            }

            //弹出对应窗口
            if (Request.QueryString.Count == 0)
            {
                // Pop-ups are opened only when the request has no query string. Each returned row
                // becomes one window.open script, with its columns read by position: 0 is the key,
                // 7 the width and 8 the height.
                GetData gd = new GetData();
                DataSet ds = new DataSet();
                ds = gd.PopWindowByPassed(GradeId,GateId);
                DataView dv = new DataView();
                dv.Table = ds.Tables["table"];
                foreach (DataRowView drv in dv)
                {
                    string url = "popwindow.aspx?pkId=" + drv[0].ToString();
                    string mouldname = drv[1].ToString();
                    // For example, a width of 400 and a height of 300 produce
                    // "width=400,height=300" in the window features.
                    int windowwidth = Convert.ToInt32(drv[7].ToString());
                    int windowheight = Convert.ToInt32(drv[8].ToString());

                    string js;
                    js = "<script>window.open (\"" + url + "\",\"\",\"toolbar=no,menubar=no,scrollbars=yes,resizable=yes,location=no,status=no,width=" +
                        windowwidth + ",height=" + windowheight + "\");</script>";
                    Response.Write(js);
                }

            }

        }

        #endregion

        #region 初始化装载自定义模块
        /// <summary>
        /// layoutItems holds literal fragments and itemNames holds item codes. Fragment i is
        /// written before item i, and the fragment after the last item is written at the end, so
        /// layoutItems is expected to have one more entry than itemNames.
        /// </summary>
        private void layout(string[] itemNames, string[] layoutItems, int itemNum)
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.ShowItem(pkId,GradeId,GateId);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.Sort = "ordering DESC";
            // LoadModule adds its controls to parent, so pointing parent at left keeps modules in
            // order with the fragments written by show.
            parent = left;
            int j = 0;
            //取得同一排的宽度及配置项ID
            string[] itemWidths = new string[itemNum];
            // The ref argument receives the width of each list row; both arrays are sized to
            // itemNum.
            string[] itemIds = GetItemIds(itemNames, itemNum, ref itemWidths);
            for (int i = 0; i < itemNames.Length; i++)
            {
                string layoutItem = layoutItems[i];
                show(layoutItem);

                string itemName = itemNames[i];
                // For example, "300?isArtDesign=1@a=2" gives the code "300" and the parameters
                // "isArtDesign=1@a=2". A code with no '?' goes to LoadModuleNoParams.
                string[] params1 = itemName.Split('?');
                string itemNameNum = params1[0];
                if (params1.Length == 1)
                {
                    LoadModuleNoParams(itemNames[i]);//装载没有参数的模块配置项
                }
                else if (itemNameNum == "300")
                {
                    //加载一排列表子项
                    dv.RowFilter = "itemId='" + itemIds[j] + "'";
                    //获得isArtDesign
                    getIsArtDesign(params1[1]);
                    // j advances only on "300" items, so the j-th such item uses itemIds[j] for
                    // its row filter and itemWidths[j] for its width. Each list in that row starts
                    // from the parameter string "width=..." alone.
                    BuildModuleList(dv, "width=" + itemWidths[j]);
                    j++;
                }
                else
                {
                    LoadModule(itemNameNum, params1[1]);
                }
            }
            try
            {
                // If there is no trailing fragment, the index is out of range and the catch skips
                // it.
                show(layoutItems[itemNames.Length]);
            }
            catch { }
        }


        /// <summary>
        /// Sets isArtDesign to 1 only when "isArtDesign=1@" is present, and to 0 otherwise, then
        /// strips the marker. For example, "isArtDesign=1@a=2" gives 1 and returns "a=2".
        /// </summary>
        private string getIsArtDesign(string aParams)
        {
            int isArtDesign1 = aParams.IndexOf("isArtDesign=1@", 0);
            if (isArtDesign1 == -1)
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
        /// 同一排有多个列表
        /// </summary>
        private void BuildModuleList(DataView dv, string aParams)
        {
            string itemParams;
            foreach (DataRowView drv in dv)
            {
                // Resetting the string for each row keeps one row's appended values out of the
                // next.
                itemParams = aParams;
                name = drv["name"].ToString();
                menuname = name;
                int pkId = Convert.ToInt32(drv["pkId"].ToString());
                item = drv["code"].ToString();
                // For example, width=200 becomes
                // "width=200@bigClassId=5@recorderNum=10@layoutTemplateId=3".
                itemParams = itemParams + "@bigClassId=" + drv["bigClassId"].ToString() + "@recorderNum=" + drv["recorderNum"].ToString()
                    + "@layoutTemplateId=" + drv["layoutTemplateId"].ToString();  //加入排版模版id号              

                // History-type items also get the date key, for example "@happenDate=0315".
                if (item.Trim().ToLower() == "todayinhistory" || item.Trim().ToLower() == "todayinhistorypic" || item.Trim().ToLower() == "searchtodayinhistory")
                {
                    itemParams = itemParams + "@happenDate=" + happenDate;
                }

                // The string is copied to the field because artDesign, outTable and loadMoudle
                // take no parameter string.
                this.itemParams = itemParams;
                artDesign(pkId, false);//获得艺术化信息


                //装载模块
                u = Convert.ToInt32(drv["layoutTemplateId"].ToString());
                bigClassPkId = Convert.ToInt32(drv["bigClassId"].ToString());

                // A missing or non-numeric column falls back to 0 for both intercept values and to
                // 1 for the column count.
                try
                {
                    this.userIntercept = Convert.ToInt32(drv["userIntercept"].ToString());
                }
                catch
                {
                    this.userIntercept = 0;
                }
                try
                {
                    this.interceptNums = Convert.ToInt32(drv["interceptNums"].ToString());
                }
                catch
                {
                    this.interceptNums = 0;
                }
                try
                {
                    this.columnNum = Convert.ToInt32(drv["columnNum"].ToString());
                }
                catch
                {
                    this.columnNum = 1;
                }
                // In art-design mode, every code except news, picnews and people clears
                // topMoreInfoImageVar before outTable runs.
                if (isArtDesign == 1 && item != "ad")
                {
                    string code = drv["code"].ToString().ToLower();
                    switch (code) 
                    { 
                        case "news":case "picnews":case "people":break;
                        default: topMoreInfoImageVar = "";break;
                    }
                    this.outTable();
                }
                else
                {
                    loadMoudle();
                }
            }
        }


        /// <summary>
        /// Codes 101 to 104, and any other code, add nothing.
        /// </summary>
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
            }
        }


        /// <summary>
        /// Maps an item code to a user control in ./Module. Codes with no module, including 100,
        /// 105 to 108, 200, 201 and unknown codes, return without adding anything.
        /// </summary>
        private void LoadModule(string itemName, string aParams)
        {
            string module="";
            switch (itemName)
            {
                case "000": module = "stat"; break;
                case "001": module = "banner"; break;
                case "002": module = "menuLayout"; break;
                case "003": module = "library"; break;
                case "004": module = "AddToFavorite"; break;
                case "005": module = "CurrentDate"; break;
                case "006": module = "CurrentFlow"; break;
                case "007": module = "SetHomePage"; break;
                case "100": case "105": case "106": case "107": case "108": case "200": case "201": break;

            }
            if (module == "")
            {
                return;
            }
            string userControlName = "./Module/" + module + ".ascx";
            Control ctrl = this.Page.LoadControl(userControlName);
            // The control is added before its ClientID is read, because the ID depends on where
            // the control sits in the control tree.
            parent.Controls.Add(ctrl);
            string clientID = ctrl.ClientID.ToString();//获得模块服务器端真正的ID值
            // For example, "a=1" becomes "a=1@id=" followed by the control's ClientID.
            aParams = aParams + "@id=" + clientID;
            // The control is expected to contain a TextBox with the ID itemParameters, through
            // which it receives the "@"-separated parameters.
            TextBox tbParams = (TextBox)ctrl.FindControl("itemParameters");
            tbParams.Text = aParams;
        }
        #endregion


        #region 动态页面


        //动态页面初始化

        private void init()
        {
            // With pkId 0 the method returns, and the placeholder stays empty.
            if (0 == pkId)//如果单位没有栏目
            {
                return;
            }

            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.MenuByPkId(pkId,1000000);
            // Only the first row is used; an empty result throws, and Page_Load's catch absorbs
            // it.
            DataRow dr = ds.Tables["table"].Rows[0];

            int layoutTemplateId = Convert.ToInt32(dr["layoutTemplateId"]);
            this.site = ApplicationConfiguration.CompanyName + "－" + dr["name"].ToString();
            //获得模版内容
            dr = GetLayoutTemplate(layoutTemplateId);

            string content = dr["template"].ToString();
            // Links inside the template are expanded using PathPrefix before the template is
            // split, so every fragment carries the expanded links.
            content = ConvertString.contentToFullUrl(content, PathPrefix);
            FilterTabButton(ref content);
            string[] itemNames = splitNames(dr["itemName"].ToString());
            int itemNum = Convert.ToInt32(dr["itemNum"].ToString());
            string[] layoutItems = splitItem(content);
            // This is the template-wide default, which later "300" items may override.
            this.isArtDesign = Convert.ToInt32(dr["isArtDesign"].ToString());
            this.bgpic = this.PathPrefix + "images/background/" + dr["bgpic"].ToString();
            layout(itemNames, layoutItems, itemNum);

        }


        /// <summary>
        /// Returns the first row for the template key, with the same empty-result behaviour as
        /// init.
        /// </summary>
        private DataRow GetLayoutTemplate(int layoutTemplateId)
        {
            DataSet ds = new DataSet();
            GetData gd = new GetData();
            ds = gd.LayoutTemplateByPkId(layoutTemplateId);
            DataRow dr = ds.Tables["table"].Rows[0];
            return dr;
        }


        /// <summary>
        /// Adds raw HTML as a literal, so the order of calls decides the order of the page.
        /// </summary>
        protected void show(string code)
        {
            LiteralControl li = new LiteralControl(code);
            left.Controls.Add(li);//动态添加控件
        }

        /// <summary>
        /// Uses the posted date when it is non-empty; otherwise it returns today as month and day,
        /// for example "0315" for March 15.
        /// </summary>
        protected string happenDate
        {
            get
            {
                if (Request.Form["happenDate"] != null && Request.Form["happenDate"] != "")
                {
                    return Request.Form["happenDate"];
                }
                return DateTime.Now.ToString("MMdd");
            }
        }
        #endregion

        #region Web Form 设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // Designer setup runs before base initialisation.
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
        /// Only a session whose admin name is "admin", or whose IsEqualAdmin flag is "1", may write
        /// a file.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            //只有 Admin/generate.aspx 放行的管理员（admin 或具有 admin 权限的用户）才能生成
            if (Convert.ToString(Session["AdminName"]).ToLower().Trim() != "admin" && Convert.ToString(Session["IsEqualAdmin"]) != "1")
            {
                return;
            }
            //生成静态页面
            CsFile f = new CsFile(Server.MapPath("~/generate/generatehead.txt"));
            f.OpenForRead();
            string head = f.readAll();
            f.close();
            //页面头部
            f = new CsFile(Server.MapPath("~/generate/generatebottom.txt"));
            f.OpenForRead();
            string bottom = f.readAll();
            f.close();
            //页面尾部

            string center = GaldazaHidden.Value;
            //位置主体
            center = center.Replace("name=\"Button1\"", "name=\"Button1\" style=\"display:none\"");
            string file = head + center + bottom;
            string news;
            try
            {
                // When filename is missing, ToString on null throws, and the catch falls back to
                // "default".
                news = Request.QueryString["filename"].ToString();
            }
            catch
            {
                news = "default";
            }
            // Swaps reversed "\n\r" pairs to "\r\n".
            file = new Regex(@"\n\r").Replace(file, "\r\n");
            // Turns the literal text backslash-r-backslash-n into real line breaks.
            file = new Regex(@"\\r\\n").Replace(file, "\r\n");
            string root = System.IO.Path.GetFullPath(Server.MapPath("~"));
            // The trailing separator stops a sibling folder whose name merely starts with the root
            // name from passing the prefix check below.
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            string target = System.IO.Path.GetFullPath(Server.MapPath("~/" + news + ".htm"));
            // When the resolved path falls outside the site root, for example with "../x", the
            // method returns without writing.
            if (!target.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            f = new CsFile();
            f.OpenForWrite(target);
            f.write(file);
            f.close();

        }

    }
}
