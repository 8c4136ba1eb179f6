/*
 * Admin page that edits the settings applied to newly registered users: the agreement text, the
 * login-ban notice, four dropdown switches, and the points and days granted. init copies the
 * single regUserInfo row into the controls. save_Click reads that row again, overwrites it from
 * the controls, saves it, calls configRegUserInfo and logs the operation. The accredit button
 * opens a client dialog instead of posting back.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin {
	/// <summary>
	/// Summary description for regUserInfo.
	/// </summary>
	public class regUserInfo : AdminPageBase {

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox regProtocol;
		protected System.Web.UI.WebControls.TextBox forbidLoginExplain;
		protected System.Web.UI.WebControls.DropDownList allowReg;
		protected System.Web.UI.WebControls.DropDownList allowLogin;
		protected System.Web.UI.WebControls.Button accredit;
		protected System.Web.UI.WebControls.DropDownList examine;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.DropDownList readInfoType;
		protected System.Web.UI.WebControls.TextBox point;
		protected System.Web.UI.WebControls.TextBox days;
		protected System.Web.UI.WebControls.Button save;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			authorizationAdmin();
			delRubbishFiles();
			if(!IsPostBack)
			{
				// Id -1 is passed to the permission dialog, together with the title for new-user
				// permissions.
				accredit.Attributes["onclick"]=popAccredit(-1,"新注册用户获得的权限");
				init();
			}
		}
		private void init()
		{
			DataSet ds=new DataSet();
			DataAccess.GetData sysData= new DataAccess.GetData();
			ds=sysData.regUserInfo();		
			
			DataRow dr;
			// Only the first row is used, so at least one settings row must exist.
			dr=ds.Tables["table"].Rows[0];
			
			
			regProtocol.Text=dr["regProtocol"].ToString();
			forbidLoginExplain.Text=dr["forbidLoginExplain"].ToString();
			// dropDown receives the stored value as an integer, so a non-numeric value in any of
			// these four columns throws.
			dropDown(allowReg,Convert.ToInt32(dr["allowReg"].ToString()));
			dropDown(allowLogin,Convert.ToInt32(dr["allowLogin"].ToString()));
			dropDown(examine,Convert.ToInt32(dr["examine"].ToString()));
			dropDown(readInfoType,Convert.ToInt32(dr["readInfoType"].ToString()));
			point.Text=dr["point"].ToString();
			days.Text=dr["days"].ToString();
		}
		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected void save_Click(object sender, System.EventArgs e)
		{
			DataAccess.ModifyData modifyData=new DataAccess.ModifyData();

			DataSet ds=new DataSet();
			DataAccess.GetData sysData= new DataAccess.GetData();
			ds=sysData.regUserInfo();		
			
			DataRow dr;
			// The existing row is edited in place and passed to ModifyData.regUserInfo, so the
			// stored row is updated rather than a new one added.
			dr=ds.Tables["table"].Rows[0];

			dr["regProtocol"]	=regProtocol.Text.Trim();
			dr["forbidLoginExplain"]	=forbidLoginExplain.Text.Trim();
			dr["allowReg"]	=allowReg.SelectedValue;
			dr["allowLogin"]=allowLogin.SelectedValue;
			dr["examine"]=examine.SelectedValue;
			dr["readInfoType"]=readInfoType.SelectedValue;
			// point and days are stored as trimmed text and are not checked as numbers here.
			dr["point"]=point.Text.Trim();
			dr["days"]=days.Text.Trim();
			
			modifyData.regUserInfo(dr);
			// Called after the save, so the config is refreshed from the updated settings.
			webBase.Config.configRegUserInfo();
			alert("设置成功!");
			SetOperationLog("用户管理设置", "操作成功", "");
		}
		private string popAccredit(int pkId,string name)
		{
			// popAccredit(-1,"x") returns "javascript:ShowDialog(-1,'x');return false;". The
			// trailing return false keeps the button click from posting back.
			return "javascript:ShowDialog("+pkId+",'"+name+"');return false;";

		}
	}
}
