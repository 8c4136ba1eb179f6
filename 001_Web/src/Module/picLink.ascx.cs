/*
 * Shows the image links of one category in a horizontal grid, all on first load only. Settings
 * come from the '@'-joined name=value text in itemParameters. init loads up to 100 links of page 1
 * and turns each image column into an IMG tag whose alt text is the link name. It then prefixes
 * relative targets with PathPrefix and binds only rows whose passed value is 1.
 */
namespace web.Module
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using web.Admin;
    using webBase;

    public class picLink : ModuleBase
    {
        public int bigClassPkId;
        public string BgPic;
        public int CurrentPage;
        public int Department;
        public string flagPic;
        public int PageSize;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        public int layoutTemplateId;
        protected DataList newsGrid;
        public int num;
        public string titlePic;
        public int Width;

        private void getAparams()
        {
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

        private void init()
        {
            this.titlePic = this.flagPic;
            this.newsGrid.RepeatDirection = RepeatDirection.Horizontal;
            // Here num is the column count, not a row limit.
            this.newsGrid.RepeatColumns = this.num;
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            // Always asks for page 1 with 100 rows (0x64), so links past the first hundred are not
            // shown.
            set = data.LinkByBigClassId(GradeId, GateId, this.bigClassPkId, 1, 0x64);
            int count = set.Tables["table"].Rows.Count;
            DataView dataView = new DataView();
            dataView.Table = set.Tables["table"];
            foreach (DataRowView view3 in dataView)
            {
                // This text replaces the leading "<IMG " so the tag gains an alt attribute taken
                // from column 1.
                string replaceValue = "<IMG alt=\"" + view3[1].ToString() + "\"";
                string searchValue;
                // Outer image addresses get a literal tag with the address attribute-encoded and
                // the height and width from columns 15 and 16. Its onload script narrows an image
                // wider than the screen width minus 333 pixels. Local images go through htmlString
                // with the upload folder setting.
                if (IsOuterLink(view3[2].ToString()))
                {
                    searchValue = "<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='" + HttpUtility.HtmlAttributeEncode(view3[2].ToString()) + "' height=" + Convert.ToInt32(view3[15].ToString()) + " width=" + Convert.ToInt32(view3[0x10].ToString()) + " border=0>";
                }
                else
                {
                    searchValue = ConvertString.htmlString(base.PathPrefix, view3[2].ToString(), Convert.ToInt32(view3[15].ToString()), Convert.ToInt32(view3[0x10].ToString()), Config.uploadUploadFiles);
                }

                // Replace is case-sensitive and hits every "<IMG " in the markup, so the alt is
                // added only where the tag is written in that case.
                searchValue = searchValue.Replace("<IMG ", replaceValue);
                view3[2] = searchValue;
                // A target with no ":/" and no mailto: prefix counts as relative and gets
                // PathPrefix in front; for example, "about.aspx" becomes PathPrefix +
                // "about.aspx".
                if (view3[3].ToString().IndexOf(":/", 0) == -1 && !view3[3].ToString().ToLower().StartsWith("mailto:"))
                {
                    view3[3] = base.PathPrefix + view3[3];
                }
            }

            // The filter is set after the loop, so every row is rewritten but only rows with
            // passed = 1 are bound.
            dataView.RowFilter = "passed=1";
            this.newsGrid.DataSource = dataView;
            this.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.getAparams();
                this.init();
            }
        }
    }
}
