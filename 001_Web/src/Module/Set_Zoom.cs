/*
 * A module user control whose only state is the itemParameters text box; its page load handler
 * does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


namespace web.Module
{
    public class Set_Zoom : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
         
        }

        

        #region 获得页面参数及默认配置
        protected TextBox itemParameters;
      
        #endregion
    }
}
