using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using SystemFramework;
using webBase;

namespace web.Admin
{
    public class welcome : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            valSerial();
        }

        private void valSerial()
        {
            int valNum = sbwFunctionControle.validateCopyright();
            // Only -5 and 1 let the welcome page render; any other value, such as 0 or 2, triggers
            // the redirect.
            if (valNum != -5 && valNum != 1)
            {
                Response.Redirect("manageUnitInfo.aspx");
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion
    }
}
