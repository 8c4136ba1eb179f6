/*
 * Changes the site administrator's password and can copy the change to an ASP application.
 * Page_Load shows the sync checkbox only when IsEqualAdmin is 1 and SupportASP returns 1,
 * redirects users who fail the "admin" authorization, and on first load lets IsEditUser decide
 * whether ok is enabled. ok_Click checks the MD5 of the old password against the account named
 * "admin", stores the new hash in the admin row with pkId 1 and logs it. If sync is ticked, it
 * then asks a web service to verify and change the ASP password.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;

namespace web.Admin
{
	public class adminPassword : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox oldPassword;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.RequiredFieldValidator admincheck;
		protected System.Web.UI.WebControls.TextBox validatePassword;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.CheckBox synchronizationASP;
		protected System.Web.UI.WebControls.Button ok;

		#region LoginResult 
		/// <summary>
		/// Values run from 0 to 3 in declaration order. The service's integer reply is cast
		/// straight onto them, so only a reply of 3 counts as logined.
		/// </summary>
		public enum LoginResult
		{
			notExist,
			wrongPwd,
			userForbidden,
			logined
		};
		#endregion

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(IsEqualAdmin==1 && (System.Int32)sbwFunctionControle.SupportASP() == 1) 
				synchronizationASP.Visible=true;
			else
				synchronizationASP.Visible=false;

			if(!authorizationAdmin("admin"))
				Response.Redirect("exceedPowers .htm");

			if(!IsPostBack)
			{
				initSELTAREN();
			}
		}

		private void initSELTAREN()
		{
			ok.Enabled=sbwFunctionControle.IsEditUser();
		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
		}
		#endregion

		protected void ok_Click(object sender, System.EventArgs e)
		{
			DataSet ds=new DataSet();
			DataAccess.GetData gd=new DataAccess.GetData();
			
			// Hashes as MD5 hex through FormsAuthentication, so the lookup matches only if stored
			// passwords use this same form.
			string old=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(oldPassword.Text.Trim(),"MD5");
			string Name = "admin";
			ds=gd.adminByAdminNameAndPassword(Name, old);
			// No row for the name "admin" with this hash means the old password is wrong, and
			// nothing is changed.
			if(ds.Tables[0].Rows.Count==0)
			{
				alert("旧密码错误！");
				return;
			}

			if( password.Text.Trim()==validatePassword.Text.Trim() )
			{
				DataAccess.ModifyData modify=new DataAccess.ModifyData();
				DataAccess.GetData get=new DataAccess.GetData();
				DataSet aDs=new DataSet();
				// The row with pkId 1 is read back whole so that modify.admin gets every column,
				// with only password replaced.
				aDs=get.adminByPkId(1);
				DataRow dr=aDs.Tables["table"].Rows[0];

				dr["password"]=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.Trim(),"MD5");
				modify.admin(dr);

				string sModuleName = "管理员密码设置";
				string sOperatorResult = "操作成功";
				string sDescription = "管理员密码设置：" + dr["adminName"].ToString();
				SetOperationLog(sModuleName, sOperatorResult, sDescription);
			}

			if(synchronizationASP.Checked==true && AdminName=="admin")
			{
				// Starts as wrongPwd so that, if the check throws, the error is shown and the
				// mismatch message follows as well.
				adminPassword.LoginResult result=adminPassword.LoginResult.wrongPwd;
				try{
					// The old password is passed, so the ASP side is changed only while it still
					// accepts the same password as the site.
					result=synchronizationASPAdminPassword(AdminName,oldPassword.Text.Trim());
				}
				catch(Exception err)
				{
					alert(err.Message);
				}  
				if(result==adminPassword.LoginResult.logined)
				{

					try{
						string webPath=PathPrefix+"/AspApp/validateService.asmx";
						string nameSpace="WebApp";
						string className="validateService";
						int result1 = (int)InvokeWebservice(webPath,nameSpace,className,"AdminChangePassword",
															new object[]{AdminName,password.Text.Trim()});
						if (result1 == -1)
						{
							alert("密码同步失败！");
						}
					}
					catch(Exception err)
					{
						alert(err.Message);
					} 
				}
				else
				{
					alert("网站密码与ASP应用密码不一致，所以不能同步修改！");
				}
			}
			alert("网站密码修改成功！");

			password.Text="";
			oldPassword.Text="";
			validatePassword.Text="";
		}

		private LoginResult synchronizationASPAdminPassword(string adminName,string password)
		{
			string webPath=PathPrefix+"/AspApp/validateService.asmx";
			string nameSpace="WebApp";
			string className="validateService";
			LoginResult result=(adminPassword.LoginResult)(int)InvokeWebservice(webPath,nameSpace,className,
																		   "GetAdminByAdminNameAndPassword",
																		   new object[]{adminName,password});
			return result;
		}
	}
}
