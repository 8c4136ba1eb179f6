/*
 * Admin page that edits the site's unit information and registration serial. init fills the form
 * from the single UnitInfo row, takes the company name and serial from ApplicationConfiguration,
 * and locks those two fields when the config forbids changing the serial. ok_Click saves the form
 * row first, then checks the serial with validateCopyright and CanChangeSN. It writes new
 * registration data to web.config only when the name or serial changed, and then acts on the
 * resulting code. On the non-returning paths the config is refreshed with configUnitInfo at the
 * end.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SystemFramework;
using Common;

namespace web.Admin {
	/// <summary>
	/// Summary description for manageUnitInfo.
	/// </summary>
	public class manageUnitInfo : AdminPageBase {

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox siteName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox siteUrl;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.TextBox unitName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.TextBox seiral;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.TextBox unitAddress;
		protected System.Web.UI.WebControls.TextBox Phone;
		protected System.Web.UI.WebControls.TextBox mailName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox mail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox copyRight;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.TextBox version;
		protected System.Web.UI.WebControls.Label versionId;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button reset;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			authorizationAdmin();
			delRubbishFiles();
			if(!IsPostBack)
			{
				init();
			}
		}
		private void init()
		{
			DataAccess.GetData sysData= new DataAccess.GetData();
			DataSet ds=new DataSet();
			
			ds=sysData.UnitInfo();
			
			DataRow dr;
			// Only the first row of UnitInfo is used, so the method expects at least one row to
			// exist.
			dr=ds.Tables["table"].Rows[0];
			siteName.Text=dr["siteName"].ToString();
			siteUrl.Text=dr["siteUrl"].ToString();

			// The unit name and serial shown come from the application configuration, not from the
			// database row.
			unitName.Text = SystemFramework.ApplicationConfiguration.CompanyName;
			unitAddress.Text=dr["unitAddress"].ToString();
			Phone.Text=dr["Phone"].ToString();
			mailName.Text=dr["mailName"].ToString();
			mail.Text=dr["mail"].ToString();
			copyRight.Text=dr["copyright"].ToString();
			version.Text="ZDSoft网站生成系统"+sbwFunctionControle.sbwVersion();
			versionId.Text=dr["versionId"].ToString();
			// versionId is display-only and is not written back in ok_Click.
			seiral.Text = SystemFramework.ApplicationConfiguration.SerialNo;

			////////////////////////////////////////
			// 对配置文件的操作
			////////////////////////////////////////

			bool flag = webBase.Config.canChangeSN;

			unitName.Enabled = flag;
			seiral.Enabled = flag;

			// When changing is not allowed, both locked fields get the same tooltip explaining
			// that the serial is managed by the main site. Otherwise the tooltip is empty.
			string tipMsg = flag ? "" : "您所使用的系统由网站生成系统Asp应用生成，\r\n若需更换序列号，请联系主站管理员！";
			unitName.ToolTip = tipMsg;
			seiral.ToolTip = tipMsg;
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
		/// <summary>
		/// CanChangeSN decides by the installation's own mode first. If the installation supports
		/// ASP, a serial with IsStandAlone 1 and no ASP support is refused. If the installation is
		/// stand-alone, a serial with IsStandAlone 0 is refused when canChangeSN is false.
		/// Otherwise, a serial without ASP support whose IsStandAlone is not 0 is refused. msg is
		/// only set when a serial is refused.
		/// </summary>
		private bool CanChangeSN(string serialNo,ref string msg)
		{
			bool ret = true;
			if(sbwFunctionControle.SupportASP() == 1)
			{
				if(sbwFunctionControle.SupportASP(serialNo) == 1)
				{
					ret = true;
				}
				else if(sbwFunctionControle.IsStandAlone(serialNo) == 1)
				{
					msg = "本系统现在为Asp应用版本，不能使用Asp子站序列号！";
					ret = false;
				}
				else
				{
					return true;
				}
			}
			else if(sbwFunctionControle.IsStandAlone() == 1)
			{
				if(!webBase.Config.canChangeSN && sbwFunctionControle.IsStandAlone(serialNo) == 0)
				{
					msg = "本系统接受Asp应用管理，不能自行更改序列号。若需更改，请联系主站管理员！";
					ret = false;
				}
				else
				{
					ret = true;
				}
			}
			else
			{
				if(sbwFunctionControle.SupportASP(serialNo) == 1)
				{
					return true;
				}
				else if(sbwFunctionControle.IsStandAlone(serialNo) == 0)
				{
					ret = true;
				}
				else
				{
					msg = "本系统为非Asp应用版本，不能使用Asp子站的序列号！";
					ret = false;
				}
			}
			return ret;
		}
		protected void ok_Click(object sender, System.EventArgs e)
		{
			DataAccess.GetData sysData= new DataAccess.GetData();
			DataSet ds=new DataSet();
			
			ds=sysData.UnitInfo();
			
			DataRow dr;
			dr=ds.Tables["table"].Rows[0];

			DataAccess.ModifyData modifyData=new DataAccess.ModifyData();
			
			// The unit row is saved before any serial check, so these fields stay saved even when
			// a later step rejects the serial and returns.
			dr["siteName"]= siteName.Text;
			dr["siteUrl"]	= siteUrl.Text;
			dr["unitName"]= unitName.Text;
			dr["unitAddress"]	= unitAddress.Text;
			dr["Phone"]	= Phone.Text;
			dr["mailName"]	= mailName.Text;
			dr["mail"]= mail.Text;
			dr["copyright"]	= copyRight.Text;
			dr["version"]	= version.Text;
			
			modifyData.unitInfo(dr);

			////////////////////////////////////////
			// 对配置文件的操作
			////////////////////////////////////////
			
			int ret; // 系统返回值

			// 验证序列号
			ret = sbwFunctionControle.validateCopyright(seiral.Text.Trim(),unitName.Text.Trim(),unitName.Text.Trim());
			// Only 1 and -5 are accepted. Any other code alerts, logs the failure and returns
			// before web.config or the in-memory config is touched.
			if ( ret != 1 && ret != -5)
			{
				alert("序列号不匹配！");

				SetOperationLog("修改网站单位基本信息", "操作失败", "更换序列号失败：序列号不匹配[" + seiral.Text.Trim() + "，" + unitName.Text.Trim() + "]");
				return ;
			}

			{
				string msg = string.Empty;
				if(!CanChangeSN(seiral.Text.Trim(),ref msg))
				{
					alert(msg);
					SetOperationLog("修改网站单位基本信息", "操作失败", "更换序列号失败：" + msg);
					return ;
				}
			}

			// The comparison uses trimmed values. If neither value changed, setRegInfo is skipped
			// and ret keeps the validateCopyright result (1 or -5), which the switch then handles.
			if (unitName.Text.Trim() !=  SystemFramework.ApplicationConfiguration.CompanyName.Trim() 
				|| seiral.Text.Trim() != SystemFramework.ApplicationConfiguration.SerialNo.Trim())
			{
				// The path points to the web.config in the parent folder of this page.
				string filePath = Server.MapPath("..\\web.config");	// 配置文件地址

				ret =  sbwFunctionControle.setRegInfo(
					filePath,
					unitName.Text.Trim(),
					seiral.Text.Trim(),
					unitName.Text.Trim()
					);

			}

			// Codes -1, -2 and -3 report config-file errors, -5 and 0 save the ASP property, and 1
			// registers and redirects. Any other code skips the switch and goes straight to
			// configUnitInfo.
			switch( ret )
			{
				case -1: // 配置文件不存在
					alert("配置文件不存在!");
					SetOperationLog("修改网站单位基本信息", "操作失败", "配制文件操作错误：配置文件不存在");
					break;
				case -2: // 配置文件已损毁
					alert("配置文件已损坏!");
					SetOperationLog("修改网站单位基本信息", "操作失败", "配制文件操作错误：配置文件已损坏");
					break;
				case -3:
					alert("配置文件修改失败!");
					SetOperationLog("修改网站单位基本信息", "操作失败", "配制文件操作错误：配置文件修改失败");
					break;
				case -5:
				case 0: //修改成功并且与原来相同
					// 更改ASP属性

					DataAccess.GetData sysData2 = new DataAccess.GetData();
					DataSet ds2 = sysData2.GetAspProperty();
					des decryption = new des();
					// The plain text before encryption is buildByAsp as 0 or 1, then the unit
					// name, then the serial, joined by "|" (for example "1|name|serial").
					string newAspProperty = decryption.Encrypto(Convert.ToInt32(webBase.Config.buildByAsp).ToString() + "|" + unitName.Text.Trim() + "|" + seiral.Text.Trim());
					// The ASP property is rewritten only when the encrypted string differs from
					// the one the config currently holds.
					if(newAspProperty != webBase.Config.encryptString)
					{
						DataRow dr2;
						// When no row exists yet, a fresh one is built with pkId 0, PathPrefix as
						// the url and all space counters at 0.
						if(ds2.Tables[0].Rows.Count == 0)
						{
							dr2 = ds2.Tables[0].NewRow();
							dr2["pkId"] = 0;
							dr2["url"] = PathPrefix;
							dr2["space"] = 0;
							dr2["usedImagesSpace"] = 0;
							dr2["usedBackupSpace"] = 0;
							dr2["usedSpace"] = 0;
							dr2["buildByAsp"] = newAspProperty;
						}
						else
						{
							dr2 = ds2.Tables[0].Rows[0];
							dr2["buildByAsp"] = newAspProperty;
						}
						DataAccess.ModifyData modifyData2 = new DataAccess.ModifyData();
						modifyData2.AspProperty(dr2);
					
						// The property is read back so that Config.encryptString matches the value
						// just stored.
						webBase.Config.ReadAspProperty();
					}

					alert("保存成功!");
					SetOperationLog("修改网站单位基本信息", "操作成功", "");
					break;
				case 1://修改成功并且为有效用户
					// 刷新
					SystemFramework.ApplicationConfiguration.CompanyName = unitName.Text.Trim();
					SystemFramework.ApplicationConfiguration.SerialNo = seiral.Text.Trim();
					SystemFramework.ApplicationConfiguration.UserName = unitName.Text.Trim();

					//更改版本号
					version.Text = "ZDSoft建站精" + sbwFunctionControle.sbwVersion();
					
					alert("注册成功!");
					// Response.Redirect(string) ends the response, so configUnitInfo below is not
					// reached on this path.
					Response.Redirect("login.aspx");

					break;

			}

			webBase.Config.configUnitInfo();
		}

		protected void reset_Click(object sender, System.EventArgs e)
		{
			// Reloads the stored values into the form, discarding any unsaved edits.
			init();
		}
	}
}
