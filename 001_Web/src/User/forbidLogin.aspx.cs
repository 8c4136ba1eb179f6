/*
 * Shows the explanation text for a user who is not allowed to log in. On each page load it calls
 * GetData.regUserInfo and copies the forbidLoginExplain column of the first row of the table named
 * "table" into the forbidLoginExplain label.
 */
using System;
using System.Data;
using DataAccess;
namespace web.User
{
    public class forbidLogin : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label forbidLoginExplain;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            init();
        }
        private void init()
        {
            DataSet ds = new DataSet();
            GetData index = new GetData();
            ds = index.regUserInfo();
            // Only the first row is read; an empty result throws here before the label is set.
            DataRow dr = ds.Tables["table"].Rows[0];
            forbidLoginExplain.Text = dr["forbidLoginExplain"].ToString();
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
