/*
 * Renders a link that, when clicked in the browser, runs an inline script offering the site root
 * as the home page. Its look comes from the itemParameters text, a list of name=value pairs joined
 * by '@'. getAparams keeps only the values, by position, and runs on every load. The link colour
 * and click script are set only on the first load.
 */
namespace web.Module
{
    using System;
    using System.Drawing;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using webBase;

    public class SetHomePage : ModuleBase
    {
        public string BackgroundColor;
        public string BackgroundPic;
        public int Height;
        public string FontColor;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        protected HyperLink SetHomePageHyperLink;
        public string Url;
        public int Width;

        private void getAparams()
        {
            // Example: "w=200@c=#000@bg=@pic=a.jpg@h=30@" splits into six parts. The loop skips
            // the last part, so with a trailing '@' all five values land in slots 0–4 in this
            // fixed order.
            string[] strArray = this.itemParameters.Text.Trim().Split(new char[] { '@' });
            int length = strArray.Length;
            string[] strArray2 = new string[length];
            string[] strArray3 = new string[length];
            for (int i = 0; i < (strArray.Length - 1); i++)
            {
                string[] strArray4 = strArray[i].Split(new char[] { '=' });
                strArray2[i] = strArray4[0];
                strArray3[i] = strArray4[1];
            }
            this.Width = Convert.ToInt32(strArray3[0]);
            this.FontColor = strArray3[1];
            this.BackgroundColor = strArray3[2];
            this.BackgroundPic = strArray3[3];
            this.Height = Convert.ToInt32(strArray3[4]);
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
            this.getAparams();
            if (!base.IsPostBack)
            {
                // This inline script uses the browser's homepage behaviour to offer PathPrefix as
                // the home page, and it is attached as the link's onclick.
                this.Url = "this.style.behavior='url(#default#homepage)';this.setHomePage('" + base.PathPrefix + "')";
                if (this.BackgroundPic.Trim() != "")
                {
                    // A non-empty picture name becomes a path under images/background/ beneath
                    // PathPrefix; an empty one stays empty.
                    this.BackgroundPic = base.PathPrefix + "images/background/" + this.BackgroundPic;
                }
                // FontColor must be an HTML colour string that ColorTranslator.FromHtml accepts.
                this.SetHomePageHyperLink.ForeColor = ColorTranslator.FromHtml(this.FontColor);
                this.SetHomePageHyperLink.Attributes["onclick"] = this.Url;
            }
        }
    }
}
