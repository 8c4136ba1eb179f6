/*
 * Lists people records for one category in a horizontal grid, working only on first load, in this
 * order. getAparams fills the settings from the '@'-joined name=value text, and GetCssName reads
 * the category's style name. init then fetches the rows, rewrites one column into markup, caps
 * another at Width and works out how many columns fit. A "more" link appears only when the list is
 * unpaged and came back full.
 */
namespace web.Module
{
    using DataAccess;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using webBase;

    public class people : ModuleBase
    {
        public int bigClassPkId;
        public string BgPic;
        public int CurrentPage;
        public int Department;
        public string flagPic;
        protected HyperLink more;
        public int PageSize;
        protected string peopleCss;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        public int layoutTemplateId;
        protected DataList newsGrid;
        public int num;
        protected string topMoreInfoImageVar;
        public string titlePic;
        public int Width;

        private void getAparams()
        {
            // Each '@' part must contain '='. Slots 0–7 and 14 are read by fixed position, so the
            // text needs at least fifteen parts in this order.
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
            this.topMoreInfoImageVar = strArray3[14];
        }

        private void GetCssName()
        {
            DataSet set = new GetData().BigClassByPkId(this.bigClassPkId);
            // Column 7 of the category's first row holds the style name; a blank value falls back
            // to "news".
            this.peopleCss = set.Tables[0].Rows[0][7].ToString();
            if (this.peopleCss.Trim() == string.Empty || this.peopleCss.Trim() == null)
            {
                this.peopleCss = "news";
            }
        }

        private void init()
        {
            this.titlePic = this.flagPic;
            GetData data = new GetData();
            DataSet set = new DataSet();
            int num = 0;
            // PageSize 0 means unpaged, so num rows are requested instead of a page of PageSize
            // rows.
            if (this.PageSize == 0)
            {
                num = this.num;
            }
            else
            {
                num = this.PageSize;
            }
            set = data.PeopleByBigClassId(GradeId, GateId, this.bigClassPkId, this.CurrentPage, num);
            int count = set.Tables["table"].Rows.Count;
            DataView dataView = new DataView();
            dataView.Table = set.Tables["table"];
            int num3 = dataView.Count;
            // Example: with num 8, PageSize 0, 8 rows returned, a nonzero layoutTemplateId and a
            // non-empty image value, the list may hold more. The more link then opens
            // moreInfo.aspx for this layout and category.
            if (((num3 == this.num) && (this.PageSize == 0)) && ((this.layoutTemplateId != 0) && (this.topMoreInfoImageVar != "")))
            {
                this.more.Visible = true;
                this.more.Text = ConvertString.htmlString(base.PathPrefix, this.topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                this.more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + this.layoutTemplateId + "&bigClassPkId=" + this.bigClassPkId;
            }
            int num4 = 0;
            int num5 = 0;
            foreach (DataRowView view2 in dataView)
            {
                // Column 18 is capped at Width before it feeds the markup and the column count.
                if (this.Width < Convert.ToInt32(view2[0x12].ToString()))
                {
                    view2[0x12] = this.Width;
                }
                // Column 5 is replaced by the htmlString result, built from its own value, column
                // 19, the capped column 18 and the upload folder setting.
                view2[5] = ConvertString.htmlString(base.PathPrefix, view2[5].ToString(), Convert.ToInt32(view2[0x13].ToString()), Convert.ToInt32(view2[0x12].ToString()), Config.uploadUploadFiles);
                num4++;
                num5 += Convert.ToInt32(view2[0x12].ToString());
            }
            int num6 = 0;
            if (num4 != 0)
            {
                // Divides the control width by the average item width plus a 10-unit gap. For
                // Width 600 and three items of 100, 600*3/(300+30) gives 5 columns by integer
                // division. With no rows it stays 0.
                num6 = (this.Width * num4) / (num5 + (num4 * 10));
            }
            this.newsGrid.RepeatColumns = num6;
            this.newsGrid.DataSource = dataView;
            this.newsGrid.RepeatDirection = RepeatDirection.Horizontal;
            // DataBind on the control binds the grid together with the control's other bindings.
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
                this.GetCssName();
                this.init();
            }
        }
    }
}
