/*
 * Lists specials as linked titles in a horizontal grid. getAparams fills the positional settings
 * on every request. On first load, GetCssName picks a style name for the block and init binds the
 * special rows. init then shortens titles that would overflow the width and builds each title's
 * link to moreInfo.aspx, showing the flag picture when one is set.
 */
namespace web.Module
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class special : ModuleBase
    {
        public string titlePic;
        protected DataList SpecialDataList;
        protected TextBox itemParameters;
        protected System.Web.UI.WebControls.Image pic;
        protected Label IdLabel;
        public int Width;
        protected string BgPic;
        protected int width;
        public int layoutTemplateId;
        public int bigClassPkId;
        public string flagPic;
        protected int num;
        protected string specialCss;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the postback test, so the settings fields are filled on postbacks too.
            getAparams();
            if (!base.IsPostBack)
            {
                GetCssName();
                this.init();
            }
        }

        private void GetCssName()
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = data.BigClassByPkId(bigClassPkId);
            // The style name is column 7 of the first row for bigClassPkId. An empty result table
            // makes Rows[0] throw.
            specialCss = set.Tables[0].Rows[0][7].ToString();
            if ((specialCss.Trim() == string.Empty) || (specialCss.Trim() == null))
            {
                // A blank style name falls back to "news".
                specialCss = "news";
            }
        }

        private void init()
        {
            SpecialDataList.RepeatDirection = RepeatDirection.Horizontal;
            SpecialDataList.CellSpacing = 3;
            // num from the parameters sets how many items sit in each row.
            SpecialDataList.RepeatColumns = num;
            titlePic = flagPic;
            if (titlePic != "")
            {
                // Leaves room for the flag picture. Only Width is reduced; the list width set
                // below uses the unreduced width.
                Width -= 20;
            }
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            set = data.Special();
            DataView view = new DataView();
            view.Table = set.Tables["table"];
            // Rows whose name is "无" are left out of the list.
            view.RowFilter = "name<>'无'";
            SpecialDataList.DataSource = view;
            SpecialDataList.DataBind();
            SpecialDataList.Width = (Unit)width;
            int index = 0;
            foreach (DataListItem item in SpecialDataList.Items)
            {
                string text = ((HyperLink)item.FindControl("title")).Text.Trim();
                // Each character is estimated at 12 pixels. With Width 180, a 20-character title
                // (240 pixels) keeps (180-24)/12 = 13 characters plus "...".
                if (Width < (text.Length * 12))
                {
                    // The link is built after truncation, so specialName carries the shortened
                    // text. The id comes from the item's IdLabel.
                    text = text.Substring(0, (Width - 24) / 12) + "...";
                    ((HyperLink)item.FindControl("title")).Text = text;
                }
                ((HyperLink)item.FindControl("title")).NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId + "&specialName=" + Server.UrlEncode(((HyperLink)item.FindControl("title")).Text) + "&special=@specialId=" + ((Label)item.FindControl("IdLabel")).Text.Trim();
                if (titlePic != "")
                {
                    // The flag picture is shown on every item when flagPic is non-empty.
                    item.FindControl("pic").Visible = true;
                }
                index++;
            }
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

        private void getAparams()
        {
            // The same positional form as in the other modules: value 0 is Width, 1 bigClassPkId,
            // 2 num, 3 layoutTemplateId, 4 flagPic and 5 BgPic. At least six segments, each with
            // '=', are needed.
            string[] strArray = this.itemParameters.Text.Trim().Split(new char[] { '@' });
            int length = strArray.Length;
            string[] strArray2 = new string[length];
            string[] strArray3 = new string[length];
            for (int i = 0; i < length; i++)
            {
                string[] strArray4 = strArray[i].Split(new char[] { '=' });
                strArray2[i] = strArray4[0];
                strArray3[i] = strArray4[1];
            }
            this.Width = Convert.ToInt32(strArray3[0]);
            this.BgPic = strArray3[5];
            if (this.BgPic.Trim() != "")
            {
                // A non-empty background name is turned into a path under images/menu after
                // PathPrefix.
                this.BgPic = PathPrefix + "images/menu/" + this.BgPic;
            }
            this.bigClassPkId = Convert.ToInt32(strArray3[1]);
            this.num = Convert.ToInt32(strArray3[2]);
            this.layoutTemplateId = Convert.ToInt32(strArray3[3]);
            // Keeps the unreduced width for the list, since init later subtracts 20 from Width
            // alone.
            this.width = this.Width;
            this.flagPic = strArray3[4];
        }
    }
}
