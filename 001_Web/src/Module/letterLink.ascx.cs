/*
 * Renders the links of one category as a horizontal DataList user control, num links per row. On
 * the first request Page_Load parses positional settings from itemParameters and reads the
 * category's CSS class. It then loads the links, prefixes relative addresses, filters to approved
 * rows and binds them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;

namespace web.Module
{
    public class letterLink : ModuleBase
    {
        protected System.Web.UI.WebControls.DataList newsGrid;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        public string titlePic;
        protected System.Web.UI.WebControls.HyperLink Hyperlink2;
        public int Width;
        public int bigClassPkId;
        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int Department;
        public int PageSize;
        public int layoutTemplateId;
        protected string letterLinkCss;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }
        }

        private void GetCssName()
        {
            GetData d = new GetData();
            DataSet ds = d.BigClassByPkId(bigClassPkId);
            // Column 7 of the category row gives the CSS class, and a blank value falls back to
            // "news".
            letterLinkCss = ds.Tables[0].Rows[0][7].ToString();
            if (letterLinkCss.Trim() == string.Empty || letterLinkCss.Trim() == null)
            {
                letterLinkCss = "news";
            }
        }
        private void init()
        {
            newsGrid.RepeatDirection = RepeatDirection.Horizontal;
            newsGrid.CellSpacing = 3;

            // In this control num is the number of links per row.
            newsGrid.RepeatColumns = num;

            newsGrid.Width = this.Width;
            titlePic = flagPic;


            GetData test = new GetData();
            DataSet dataset = new DataSet();
            dataset = test.LinkByBigClassId(GradeId, GateId, this.bigClassPkId, 1, 100);

            DataView dataview = new DataView();
            dataview.Table = dataset.Tables["table"];

            foreach (DataRowView drv in dataview)
            {
                if ((drv[3].ToString().IndexOf(":/", 0) == -1) && (!drv[3].ToString().ToLower().StartsWith("mailto:")))
                {
                    drv[3] = PathPrefix + drv[3];
                }
            }

            // The filter is applied after the rewrite, so every row is rewritten but only rows
            // with passed = 1 are bound.
            dataview.RowFilter = "passed=1";
            newsGrid.DataSource = dataview;
            newsGrid.DataBind();

            if (titlePic != "")
            {
                foreach (DataListItem dli in newsGrid.Items)
                {
                    // Items exist only once DataBind has run, so each item's pic control is shown
                    // after binding.
                    dli.FindControl("pic").Visible = true;
                }
                Width -= 20;
            }

        }

        private void getAparams()
        {
            string[] aparam;
            string[] names, values;
            string s;
            s = itemParameters.Text.Trim();
            // Uses the same '@'-separated name=value format as the other modules, but only the
            // first eight values are read. BgPic keeps the raw value with no path prefix.
            aparam = s.Split('@');
            int length = aparam.Length;

            // 宣告 StringName[] 的大小
            names = new string[length];
            // 宣告 StringPart[] 的大小
            values = new string[length];

            // 利用 for 迴圈將等號前後的值，分別存入宣告好的陣列內
            for (int i = 0; i < aparam.Length; i++)
            {
                string s1 = aparam[i];
                string[] sa1 = s1.Split('=');
                names[i] = sa1[0];
                values[i] = sa1[1];
            }

            Width = Convert.ToInt32(values[0]);
            bigClassPkId = Convert.ToInt32(values[1]);
            num = Convert.ToInt32(values[2]);
            layoutTemplateId = Convert.ToInt32(values[3]);
            flagPic = values[4];
            BgPic = values[5];
            CurrentPage = Convert.ToInt32(values[6]);
            PageSize = Convert.ToInt32(values[7]);

        }
         override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }
    }
}
