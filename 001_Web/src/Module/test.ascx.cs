/*
 * On each load, copies the public field aa into the Category text box when aa is not empty.
 */
namespace web.Module
{
    using System;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    /// <summary>
    ///		test 的摘要说明。
    /// </summary>
    public class test : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox Category;
        public string aa = "";
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // aa has to be set before Load runs; an empty value leaves the box's current text,
            // including any posted-back text, as it is.
            if (aa != "")
            {
                Category.Text = aa;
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
    }
}
