/*
 * Looks up a downloadable file by the pkId query value. When exactly one record is found, it
 * increments the click count and writes a script that sends the browser to the stored FilePath.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using DataAccess;


namespace Web
{
	/// <summary>
	/// DownloadFile 的摘要说明。
	/// </summary>
	public class DownloadFile : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!this.IsPostBack)
			{
				// A missing pkId converts to 0.
				int pkId=Convert.ToInt32(Request.QueryString["pkId"]);
				GetData getData=new GetData();
				DataSet ds=getData.DownloadFileBypkId(pkId);
                if (ds.Tables[0].Rows.Count == 1)
                {
                    ModifyData modifyData = new ModifyData();
                    modifyData.ResourceClick(pkId);
                    Response.Write("<script>window.location.href='" + ds.Tables["table"].Rows[0]["FilePath"].ToString() + "';</script>");
                }
			}
		}
	}
}
