/*
 * Shows the details of one operation-log entry to administrators. The entry id comes from the
 * first query-string value and is looked up through GetData on first load, and each column is
 * HTML-encoded into its label.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.Admin
{
	/// <summary>
	/// ViewOperationDetail 的摘要说明。
	/// </summary>
	public class ViewOperationDetail : AdminPageBase
	{
        /// <summary>
        /// Reads the first query-string value by position, not by key. A missing or non-numeric
        /// value yields 0, which Page_Load treats as nothing to show.
        /// </summary>
        private int OperationId 
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lbType;
		protected System.Web.UI.WebControls.Label lblOperation;
		protected System.Web.UI.WebControls.Label lbResult;
		protected System.Web.UI.WebControls.Label lbUser;
		protected System.Web.UI.WebControls.Label lblOperateTime;
		protected System.Web.UI.WebControls.Label lblOperateIP;
		protected System.Web.UI.WebControls.Label lblRemark;

		protected void Page_Load(object sender, System.EventArgs e)
		{
            //此功能只有管理员能够查看日志详细
			if(!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			delRubbishFiles();
			if(!Page.IsPostBack)
			{
                // An id of 0 leaves every label empty and skips the query.
                if (this.OperationId != 0)
                {
                    InitData();
                }
			}
		}
		private void InitData()
		{
			GetData getData = new GetData();
			DataSet ds = getData.OperationLogByPkId(this.OperationId);	
			// Only the first row is used, and an empty result leaves the labels blank.
			if(ds.Tables[0].Rows.Count != 0)
			{
				DataRow dr = ds.Tables[0].Rows[0];

				lblOperation.Text = Server.HtmlEncode(dr["operation"].ToString());
				lblOperateTime.Text = Server.HtmlEncode(dr["operationTime"].ToString());
				lblOperateIP.Text = Server.HtmlEncode(dr["operationIP"].ToString());
				lblRemark.Text = Server.HtmlEncode(dr["remark"].ToString());
                lbUser.Text = Server.HtmlEncode(dr["operationUserName"].ToString());
                lbResult.Text = Server.HtmlEncode(dr["operationResult"].ToString());
                // This value is not encoded because only one of two fixed captions is written. "0"
                // gives the admin-log caption, and any other value gives the ordinary-user
                // caption.
                lbType.Text = (dr["type"].ToString() == "0") ? "管理员操作日志" : "普通用户操作日志";
			}
		}
	}
}
