/*
 * Builds a column page for the menu item named by pkId from a stored layout template. Page_Load
 * checks the common-user authorization, turns on public output caching for results 0 and 1, runs
 * popwindow on the first request and then calls init. init reads the menu row and its layout
 * template and splits the template into literal pieces and item codes. layout then interleaves
 * them: each literal goes into the left placeholder through show, followed by the module for that
 * item. Module settings pass through base-class fields such as parent, item and itemParams, which
 * BuildModuleList sets for each menu row before handing over to artDesign, outTable or loadMoudle.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Caching;
using System.Web.UI;

namespace web
{
    /// <summary>
    /// DomainIndex 的摘要说明。
    /// </summary>
    public class DomainIndex : ArtDesign
    {
        public string site;
        /// <summary>
        /// Set from the template row in init, reset by getIsArtDesign for each menu item, and read
        /// by BuildModuleList.
        /// </summary>
        protected int isArtDesign;
        protected string bgpic;
        protected HtmlForm privilio;
        protected PlaceHolder left;


        protected void Page_Load(object sender, EventArgs e)
        {
            // Any exception is swallowed, so the page shows whatever had been added to the
            // placeholder before it.
            try
            {
                int temp = authorizationCommonUser();
                if (temp == 0 || temp == 1)
                {
                    // Cached copies expire after outputCacheTime seconds, and VaryByParams "*"
                    // keeps a separate copy for each set of parameters.
                    Response.Cache.SetExpires(DateTime.Now.AddSeconds(webBase.Config.outputCacheTime));
                    Response.Cache.SetCacheability(System.Web.HttpCacheability.Public);
                    Response.Cache.SetValidUntilExpires(true);
                    Response.Cache.VaryByParams["*"] = true;
                }
                else
                {
                    // Only a client-side redirect is written here; execution carries on to
                    // popwindow and init.
                    Response.Write("<script>location='ErrorInfo.aspx'</script>");
                }
                if (!IsPostBack) { popwindow(); }
                init();
            }
            catch 
            {
            }
           
        }
        protected string happenDate
        {
            get
            {
                // A posted non-empty happenDate is used first; otherwise today's date in MMdd form
                // is returned, so 7 March gives "0307".
                if (Request.Form["happenDate"] != null && Request.Form["happenDate"] != "")
                    return Request.Form["happenDate"];
                else
                    return System.DateTime.Now.ToString("MMdd");
            }

        }
        /// <summary>
        /// 自动弹出窗口
        /// </summary>
        private void popwindow()
        {
            // Application["day"] holds the day of the month of the last maintenance run and must
            // already be set. The first request on a new day stores today's day and runs oneDay
            // and InfoValidUpdate.
            if (Application["day"].ToString() != System.DateTime.Now.Day.ToString())
            {
                Application.Lock();
                Application["day"] = System.DateTime.Now.Day;
                Application.UnLock();
                Common.Utility.oneDay();
                Common.Utility.InfoValidUpdate();
            }

            // Popups open only on a request without query parameters. Each row uses column 0 as
            // pkId and columns 7 and 8 as the size, so pkId 3 with 400 and 300 opens
            // popwindow.aspx?pkId=3 at width=400,height=300.
            if (Request.QueryString.Count == 0)
            {
                DataAccess.GetData getData = new DataAccess.GetData();
                DataSet ds = new DataSet();
                ds = getData.PopWindowByPassed(GradeId, GateId);
                DataView dv = new DataView();
                dv.Table = ds.Tables["table"];
                foreach (DataRowView dr in dv)
                {
                    string openUrl = "popwindow.aspx?pkId=" + dr[0].ToString();
                    string title = dr[1].ToString();
                    int width = Convert.ToInt32(dr[7].ToString());
                    int height = Convert.ToInt32(dr[8].ToString());
                    string js = "<script>window.open (\"" + openUrl + "\",\"\",\"toolbar=no,menubar=no,scrollbars=yes,resizable=yes,location=no,status=no,width=" + width + ",height=" + height + "\");</script>";
                    Response.Write(js);
                }
            }
        }

        /// <summary>
        /// layoutItems holds the template text around the items: piece i is written before item i,
        /// and the piece after the last item is written at the end if it exists. Menu rows are
        /// sorted by ordering, descending, and p counts the "300" items so that each one takes the
        /// next entry of itemids and menun.
        /// </summary>
        private void layout(string[] itemNames, string[] layoutItems, int itemNum)
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = getData.ShowItem(pkId, GradeId, GateId);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.Sort = "ordering DESC";

            // Modules loaded by LoadModule are added to parent, which is the left placeholder
            // here.
            parent = left;
            int p = 0;
            string[] menun = new string[itemNum];
            string[] itemids = GetItemIds(itemNames, itemNum, ref menun);
            for (int i = 0; i < itemNames.Length; i++)
            {
                string layoutnema = layoutItems[i];

                show(layoutnema);
                string item = itemNames[i];
                string[] itemnema = item.Split('?');
                string itemName = itemnema[0];
                // An item without '?' goes to LoadModuleNoParams, which renders nothing. "300"
                // builds menu lists, and any other code loads a user control with the text after
                // '?' as its settings.
                if (itemnema.Length == 1)
                {
                    LoadModuleNoParams(itemNames[i]);
                }
                /**菜单输出***/
                else if (itemName == "300")
                {

                    dv.RowFilter = "itemId='" + itemids[p] + "'";
                    // Only its effect on isArtDesign is used; the returned string is discarded.
                    getIsArtDesign(itemnema[1]);
                    BuildModuleList(dv, "width=" + menun[p]);
                    p = p + 1;

                }
                else
                {
                    LoadModule(itemName, itemnema[1]);
                }
            }

            try
            {
                // The catch covers templates that have no piece after the last item.
                show(layoutItems[itemNames.Length]);
            }
            catch { }

        }


        /// <summary>
        /// An "isArtDesign=1@" token anywhere sets the flag to 1 and is removed; otherwise the flag
        /// is 0 and any "isArtDesign=0@" is removed. For example, "isArtDesign=1@x=2" gives 1 and
        /// returns "x=2".
        /// </summary>
        private string getIsArtDesign(string aParams)
        {
            int pos = aParams.IndexOf("isArtDesign=1@", 0);
            if (pos == -1)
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
        /// 菜单输出
        /// </summary>
        /// <param name="dv"></param>
        /// <param name="aParams"></param>
        private void BuildModuleList(DataView dv, string aParams)
        {
            foreach (DataRowView dr in dv)
            {
                string itemParams = aParams;
                name = dr["name"].ToString();
                menuname = name;
                displayRoot = dr["displayRoot"].ToString();
                int menuPkId = Convert.ToInt32(dr["pkId"].ToString());
                item = dr["code"].ToString();
                // Appends the row's settings, so "width=120" becomes
                // "width=120@bigClassId=5@recorderNum=10@layoutTemplateId=2" for those column
                // values.
                itemParams = itemParams + "@bigClassId=" + dr["bigClassId"].ToString() + "@recorderNum=" + dr["recorderNum"].ToString() + "@layoutTemplateId=" + dr["layoutTemplateId"].ToString();

                // The three history codes also receive happenDate as a parameter.
                if (item.Trim().ToLower() == "todayinhistory" || item.Trim().ToLower() == "todayinhistorypic" || item.Trim().ToLower() == "searchtodayinhistory")
                {
                    itemParams = itemParams + "@happenDate=" + happenDate;
                }


                this.itemParams = itemParams;
                artDesign(menuPkId, false);
                u = Convert.ToInt32(dr["layoutTemplateId"].ToString());
                bigClassPkId = Convert.ToInt32(dr["bigClassId"].ToString());
                // Missing or unparsable values fall back to 0 for the intercept settings and to 1
                // for columnNum.
                try { userIntercept = Convert.ToInt32(dr["userIntercept"].ToString()); } catch { userIntercept = 0; }
                try { interceptNums = Convert.ToInt32(dr["interceptNums"].ToString()); }
                catch { interceptNums = 0; }
                try { columnNum = Convert.ToInt32(dr["columnNum"].ToString()); }
                catch { columnNum = 1; }

                // Art-design rows other than "ad" go through outTable, with topMoreInfoImageVar
                // cleared unless the code is news, picnews or people; all other rows go through
                // loadMoudle.
                if (isArtDesign == 1 && item != "ad")
                {
                    string itemCode = dr["code"].ToString().ToLower();
                    switch (itemCode)
                    {
                        case "news":
                        case "picnews":
                        case "people":
                            break;
                        default:
                            topMoreInfoImageVar = "";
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

        /// <summary>
        /// 加载没有参数的菜单项
        /// </summary>
        /// <param name="itemName"></param>
        private void LoadModuleNoParams(string itemName)
        {
        }


        /// <summary>
        /// Maps three-digit codes to user controls under ./Module/, with several menu codes sharing
        /// DomainMenu.ascx; an unlisted code leaves only the folder path.
        /// </summary>
        private void LoadModule(string itemName, string aParams)
        {
            string userCtrl = "./Module/";
            switch (itemName)
            {
                case "000":
                    userCtrl += "stat.ascx";
                    break;
                case "001":
                    userCtrl += "banner.ascx";
                    break;
                case "002":
                    userCtrl += "menuLayout.ascx";
                    break;
                case "003":
                    userCtrl += "library.ascx";
                    break;
                case "004":
                    userCtrl += "AddToFavorite.ascx";
                    break;
                case "005":
                    userCtrl += "CurrentDate.ascx";
                    break;
                case "006":
                    userCtrl += "CurrentFlow.ascx";
                    break;
                case "007":
                    userCtrl += "SetHomePage.ascx";
                    break;
                //菜单输出
                case "100":
                case "105":
                case "106":
                case "107":
                case "108":
                case "200":
                case "201":
                    userCtrl += "DomainMenu.ascx";
                    break;
            }
            Control oMyControl = Page.LoadControl(userCtrl);
            parent.Controls.Add(oMyControl);
            //获取关联的客户端ID
            string spliter2 = oMyControl.ClientID.ToString();
            // The control's client id is appended as "@id=...", so "a=1" becomes "a=1@id="
            // followed by that id. The result goes into the control's itemParameters text box,
            // which every loaded control must have.
            aParams = aParams + "@id=" + spliter2;
            TextBox itemParams2 = (TextBox)oMyControl.FindControl("itemParameters");
            itemParams2.Text = aParams;
        }

        //获取栏目的相关信息
        private void init()
        {
            // A pkId of 0 renders nothing.
            if (pkId == 0) { return; }
            DataAccess.GetData getData = new DataAccess.GetData();
            DataAccess.GetData getData2 = new DataAccess.GetData();
            DataSet infos = new DataSet();
            infos = getData2.MenuByPkId(pkId, 1000000);
            System.Data.DataRow row = infos.Tables["table"].Rows[0];
            int temp = Convert.ToInt32(row["layoutTemplateId"]);
            site = SystemFramework.ApplicationConfiguration.CompanyName + "－" + row["name"].ToString();
            // row now holds the template row, so every read below comes from the template, not
            // from the menu item.
            row = GetLayoutTemplate(temp);
            string layoutText = row["template"].ToString();
            layoutText = webBase.ConvertString.contentToFullUrl(layoutText, this.PathPrefix);
            this.FilterTabButton(ref layoutText);
            string[] itemNames = splitNames(row["itemName"].ToString());
            int itemNum = Convert.ToInt32(row["itemNum"].ToString());
            string[] layoutItems = splitItem(layoutText);
            isArtDesign = Convert.ToInt32(row["isArtDesign"].ToString());
            bgpic = PathPrefix + "images/background/" + row["bgpic"].ToString();

            layout(itemNames, layoutItems, itemNum);
        }

        private DataRow GetLayoutTemplate(int layoutTemplateId)
        {
            DataSet ds = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            ds = getData.LayoutTemplateByPkId(layoutTemplateId);

            System.Data.DataRow row = ds.Tables["table"].Rows[0];

            return row;
        }

        /// <summary>
        /// Always adds to left, regardless of parent.
        /// </summary>
        protected void show(string code)
        {
            this.left.Controls.Add(new LiteralControl(code));
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
    }
}
