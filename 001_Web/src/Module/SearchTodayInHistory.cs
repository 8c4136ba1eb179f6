/*
 * Renders a today-in-history search control. It wires the search button to the client script
 * makeHappenDate(), exposes the button's quoted client ID as keyId, and loads layout settings from
 * itemParameters. getAparams runs on every request, postbacks included, so width, BgPic,
 * bigClassPkId, layoutTemplateId and happenDate are set each time. The CSS class name is looked up
 * only on first load.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace web.Module
{
    public class SearchTodayInHistory : ModuleBase
    {
        //查今日历史

        protected HtmlInputHidden searchHappenDate;
        protected Button search;
        protected int width;
        public int layoutTemplateId;
        public int bigClassPkId;
        protected string keyId;
        protected string happenDate;
        protected string searchCss;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client click returns whatever makeHappenDate() returns, so a false result stops
            // the postback.
            this.search.Attributes.Add("onclick", "return makeHappenDate()");
            // The single quotes let the value go straight into script as a string literal; a
            // client ID of x_search becomes 'x_search'.
            keyId = "'" + this.search.ClientID + "'";
            
            getAparams();

            if (!IsPostBack)
            {
                GetCssName();
            }
        }

        private void GetCssName()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds =  gd.BigClassByPkId(bigClassPkId);

            // The CSS class name comes from column 7 of the first big-class row. An empty result
            // throws here.
            searchCss = ds.Tables[0].Rows[0][7].ToString();

            // A value that is blank after trimming falls back to "search".
            if (searchCss.Trim() == string.Empty || searchCss.Trim() == null)
            {
                searchCss = "search";
            }
            
        }

        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the designer setup is in place
            // before base initialization.
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {


        }

        private bool ProcessSqlStr(string Str, ref string outStr)
        {
            Boolean ReturnValue = true;
            try
            {
                if (Str != "")
                {
                    string SqlStr = "'| and |exec |insert |select |delete |update |count | * |chr |mid |master |truncate |char |declare ";

                    string[] anySqlStr = SqlStr.Split('|');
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

        #region 获得页面参数及默认配置
        protected TextBox itemParameters;
        protected string BgPic;
        private void getAparams()
        {
            // Uses the same '@'-separated key=value format as the other modules. Values are kept
            // by position, and a segment lacking '=' throws.
            string formatString = itemParameters.Text.Trim();
            string[] strArray;
            strArray = formatString.Split('@');
            int lnthArray = strArray.Length;
            string[] strArray1 = new string[lnthArray];
            string[] strArray2 = new string[lnthArray];

            for (int i = 0; i < lnthArray; i++)
            {
                string tmpStr = strArray[i];
                string[] tmpStrArray = tmpStr.Split('=');
                strArray1[i] = tmpStrArray[0];
                strArray2[i] = tmpStrArray[1];
            }



            // Positions used are 0 width, 6 background picture, 1 bigClassPkId, 3 layoutTemplateId
            // and 4 happenDate; positions 2 and 5 are ignored. At least seven segments are needed.
            this.width = Convert.ToInt32(strArray2[0]);
            this.BgPic = strArray2[6];
            // The picture name is joined under the images/menu/ folder after PathPrefix; "bg.gif"
            // becomes PathPrefix + "images/menu/bg.gif".
            BgPic = PathPrefix + "images/menu/" + BgPic;
            this.bigClassPkId = Convert.ToInt32(strArray2[1]);
            this.layoutTemplateId = Convert.ToInt32(strArray2[3]);
            this.happenDate = strArray2[4];
        }

        #endregion
    }
}
