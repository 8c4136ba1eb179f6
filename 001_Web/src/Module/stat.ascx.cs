/*
 * A site status bar with the date, a visit total, an online count, a home-page link and account
 * links, all colored with a configured font color. Settings are parsed from itemParameters on
 * every request, postbacks included, while the display setup runs on the first load only. When
 * UserName is set, the register and login links are replaced by edit-user and quit controls.
 * quit_Click ends the session and reloads the same URL.
 */
using System;
using System.Data;
using System.Data.OleDb;
using DataAccess;
using System.Drawing;

namespace web.Module
{
    public class stat : ModuleBase
    {
        protected System.Web.UI.HtmlControls.HtmlTable ba;
        protected System.Web.UI.WebControls.Label time;
        protected System.Web.UI.WebControls.Label total;
        protected System.Web.UI.WebControls.HyperLink addd;
        protected System.Web.UI.WebControls.HyperLink homePage;
        protected System.Web.UI.WebControls.HyperLink index;
        protected System.Web.UI.WebControls.HyperLink register;
        protected System.Web.UI.WebControls.HyperLink login;
        protected System.Web.UI.WebControls.Label eedit;
        protected System.Web.UI.WebControls.LinkButton quit;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        protected string homePage1;
        protected System.Web.UI.WebControls.HyperLink Hyperlink1;


        public string url;
        public string reg;

        public int width;

        public int height;
        public string fontcolor;
        public string backgroundcolor;
        public string backgroundpic;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Runs before the postback check, so the fields are filled for every request.
            getAparams();
            if (!IsPostBack)
            {
                try
                {
                    // Swaps the account links when a user name exists. Any exception from this
                    // check is ignored, and the default links stay.
                    if ((UserName != "") && (UserName != null))
                    {
                        register.Visible = false;
                        login.Visible = false;
                        eedit.Visible = true;
                        quit.Visible = true;
                    }
                }
                catch
                {
                }
                // reg and url hold client script: one opens the registration page, the other sets
                // the browser home page to PathPrefix.
                reg = "openHomePageReg('" + PathPrefix + "regLicense.aspx')";
                url = "this.style.behavior='url(#default#homepage)';this.setHomePage('" + PathPrefix + "')";
                // Only a non-empty picture name gets the background folder prefix, so an empty
                // setting stays empty.
                if(backgroundpic.Trim()!="")
                {
                    backgroundpic= PathPrefix + "images/background/" + backgroundpic;
                }

                // The link HTML is built by string joining, with fontcolor written into an inline
                // style.
                eedit.Text = "<a href=" + PathPrefix + "User/editUser.aspx target=_bank style=color:" + fontcolor + " >修改用户信息</a>";
                quit.ForeColor = ColorTranslator.FromHtml(fontcolor);
                GetData getData = new GetData();
                DataSet ds = getData.Stat();
                // The first column of the first stat row is the visit total. The value stored in
                // Application["currentTime"] is shown as the online count.
                DataRow dr = ds.Tables["table"].Rows[0];
                total.Text = "本站访问人次：" + dr[0].ToString() + "   当前在线：" + Application["currentTime"].ToString() + "    ";
                total.ForeColor = ColorTranslator.FromHtml(fontcolor);
                homePage1 = PathPrefix;
                // DataBind comes after homePage1, url and reg are set, so binding expressions read
                // the new values.
                DataBind();
                // The date is built from year, month and day numbers without leading zeros.
                time.Text = DateTime.Now.Year.ToString() + "年" + DateTime.Now.Month.ToString() + "月" + DateTime.Now.Day.ToString() + "日";
                time.ForeColor = ColorTranslator.FromHtml(fontcolor);
                addd.ForeColor = ColorTranslator.FromHtml(fontcolor);
                homePage.ForeColor = ColorTranslator.FromHtml(fontcolor);
                login.ForeColor = ColorTranslator.FromHtml(fontcolor);
                index.ForeColor = ColorTranslator.FromHtml(fontcolor);
                register.ForeColor = ColorTranslator.FromHtml(fontcolor);
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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

        protected void quit_Click(object sender, System.EventArgs e)
        {
            // The session is abandoned before the redirect, so the reloaded page sees no user.
            Session.Abandon();
            Response.Redirect(Request.Url.ToString());
        }

        private void getAparams()
        {
            // The loop stops before the last piece, so the string is expected to end with '@'. At
            // least five pairs are needed: width, font color, background color, background picture
            // and height. For example, "w=180@f=#000000@b=#ffffff@p=@h=20@" gives width 180,
            // height 20 and an empty background picture.
            string[] arrayA = itemParameters.Text.Trim().Split('@');
            int lengthA = arrayA.Length;
            string[] key = new string[lengthA];
            string[] value = new string[lengthA];
            for (int i = 0; i < arrayA.Length - 1; i++)
            {
                string s = arrayA[i];
                string[] temp = s.Split('=');
                key[i] = temp[0];
                value[i] = temp[1];
            }
            width = Convert.ToInt32(value[0]);
            fontcolor = value[1];
            backgroundcolor = value[2];
            backgroundpic = value[3];

            height = Convert.ToInt32(value[4]);
        }
    }
}
