/*
 * Shows a success message after an item is published or edited, and offers a continue button and a
 * return button. The edit flag is checked first; after that, the "message" request value chooses
 * the text when it is present, and the inherited passed value chooses it when it is not. Both
 * buttons redirect to the inherited next or ret address and fall back to login.aspx when that
 * address is null.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase ;

namespace web.User
{
    public class success : UserPageBase
    {
        protected Label info;
        protected Button con;
        protected Button retu;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // -1 means "message" was absent or not a number, as IsComeFromMessageBoard returns
                // it.
                if (IsComeFromMessageBoard != -1) //发布成功要显示留言板功能
                {
                    // An edit takes priority and disables continuing. Every branch that sets text
                    // also resets edit to false.
                    if (edit)
                    {
                        this.info.Text = "恭喜您，信息修改成功！";
                        this.con.Enabled = false;
                        edit = false;
                    }
                    else if (IsComeFromMessageBoard == 0)
                    {
                        this.info.Text = "恭喜您，信息发布成功，等待审核通过后将发布到网上！";
                        edit = false;
                    }
                    else if ((IsComeFromMessageBoard == 1) && (edit == false))
                    {
                        this.info.Text = "恭喜您，信息发布成功！";
                        edit = false;
                    }
                }
                else
                {
                    if (edit)
                    {
                        this.info.Text = "恭喜您，信息修改成功！";
                        this.con.Enabled = false;
                        edit = false;
                    }
                    else if (passed == 0)
                    {
                        this.info.Text = "恭喜您，信息发布成功，等待审核通过后将发布到网上！";
                        edit = false;
                    }
                    else if ((passed == 1) && (edit == false))
                    {
                        this.info.Text = "恭喜您，信息发布成功！";
                        edit = false;
                    }
                }

            }
        }

        /// <summary>
        /// 是否是留言板留言/参与调查，-1表示否
        /// </summary>
        private int IsComeFromMessageBoard
        {
            get
            {
                try
                {
                    // Request.Params searches the query string, form, cookies and server variables
                    // together.
                    return Convert.ToInt32(Request.Params["message"].ToString());
                }
                catch
                {
                    return -1;
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion

        protected void con_Click(object sender, System.EventArgs e)
        {
            // Goes to next when it is set, otherwise to the login page.
            if (next != null)
            {
                Response.Redirect(next);
            }
            else
            {
                Response.Redirect("login.aspx");
            }
        }

        protected void ret_Click(object sender, System.EventArgs e)
        {
            // Goes to the stored ret address when it is set, otherwise to the login page.
            if (ret != null)
            {
                Response.Redirect(ret);
            }
            else
            {
                Response.Redirect("login.aspx");
            }
        }

    }
}
