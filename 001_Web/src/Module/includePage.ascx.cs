/*
 * Renders embedded pages for a content block. getAparams reads positional settings from
 * itemParameters, then init fetches the page records for bigClassPkId. init writes one iframe per
 * record into the iframe label. Each iframe URL carries the label's client id as a zaldarel query
 * value, and each record sets the height, border and scrolling.
 */
namespace web.Module
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class includePage : ModuleBase
    {
        protected TextBox itemParameters;
        protected Label iframe;
        public int bigClassPkId;
        public string BgPic;
        public int CurrentPage;
        public int Department;
        public string flagPic;
        public int layoutTemplateId;
        public int num;
        public int PageSize;
        public string titlePic;
        public int Width;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.getAparams();
                this.init();
            }
        }

        private void init()
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            // Requests the first page of ten records for the current grade, gate and bigClassPkId.
            set = data.IncludePageByBigClassId(this.GradeId, this.GateId, this.bigClassPkId, 1, 10);
            DataView view = new DataView();
            // The result must contain a table named "table", or this lookup fails.
            view = set.Tables["table"].DefaultView;
            string str = "no";
            this.iframe.Text = "";
            for (int i = 0; i < view.Count; i++)
            {
                str = "no";
                // Scrolling is "yes" only when iframescroll is exactly "1"; any other value gives
                // "no".
                if (view[i]["iframescroll"].ToString() == "1")
                {
                    str = "yes";
                }
                string str2 = "Zaldarel" + this.iframe.ClientID;
                // The zaldarel value is joined with "&" when pageUrl already has a query string
                // and with "?" otherwise. For example, "a.aspx?id=3" becomes
                // "a.aspx?id=3&zaldarel=…".
                if (view[i]["pageUrl"].ToString().IndexOf("?") != -1)
                {
                    this.iframe.Text = this.iframe.Text + "<iframe id=" + str2 + " src='" + view[i]["pageUrl"].ToString() + "&zaldarel=" + this.iframe.ClientID + "' width=100% height=" + view[i]["height"].ToString() + " frameborder=" + view[i]["iframeborder"].ToString() + "  scrolling=" + str + "></iframe>";
                }
                else
                {
                    this.iframe.Text = this.iframe.Text + "<iframe id=" + str2 + " src='" + view[i]["pageUrl"].ToString() + "?zaldarel=" + this.iframe.ClientID + "' width=100% height=" + view[i]["height"].ToString() + " frameborder=" + view[i]["iframeborder"].ToString() + "  scrolling=" + str + "></iframe>";
                }
            }
        }

        private void getAparams()
        {
            // Values are taken by position; the names before '=' are ignored. The order is Width,
            // bigClassPkId, num, layoutTemplateId, flagPic, BgPic, CurrentPage, PageSize. At least
            // eight segments are needed, each with '=', and the numeric ones must parse as ints.
            string[] strArray = this.itemParameters.Text.Trim().Split(new char[] { '@' });
            int length = strArray.Length;
            string[] strArray2 = new string[length];
            string[] strArray3 = new string[length];
            for (int i = 0; i < strArray.Length; i++)
            {
                string[] strArray4 = strArray[i].Split(new char[] { '=' });
                strArray2[i] = strArray4[0];
                strArray3[i] = strArray4[1];
            }
            this.Width = Convert.ToInt32(strArray3[0]);
            this.bigClassPkId = Convert.ToInt32(strArray3[1]);
            this.num = Convert.ToInt32(strArray3[2]);
            this.layoutTemplateId = Convert.ToInt32(strArray3[3]);
            this.flagPic = strArray3[4];
            this.BgPic = strArray3[5];
            this.CurrentPage = Convert.ToInt32(strArray3[6]);
            this.PageSize = Convert.ToInt32(strArray3[7]);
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
