/*
 * Edits the sign-on settings kept as a one-row DataSet XML file. init fills the form from that
 * row. editSystem_Click reloads the file, overwrites the row with the trimmed form values and
 * writes it back, then calls Config.configSELTAREN, logs the change and refills the form. Both
 * constructors only set the file path, either given or resolved under ~/SELTARENLogin.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using webBase;
using DataAccess;
using web.Admin;
namespace web.User
{
	public class ManageSSOProperty : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm system;
		protected System.Web.UI.WebControls.DropDownList ddlType;
		protected System.Web.UI.WebControls.TextBox ServerTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox txtServiceUrl;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RadioButtonList control;
		protected System.Web.UI.WebControls.TextBox syntime;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox txtSysId;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtAppId;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
		protected System.Web.UI.WebControls.TextBox txtAppPwd;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
		protected System.Web.UI.WebControls.Button editSystem;
		protected System.Web.UI.WebControls.Button reset;
		
		/// <summary>
		/// Path used by both LoadSSOConfig and SaveSSOConfig.
		/// </summary>
		private string SSOConfigFile ="";

		/// <summary>
		/// Takes the settings path as given instead of resolving it with Server.MapPath.
		/// </summary>
		public ManageSSOProperty(string file)
		{	
			SSOConfigFile=file;
		}

		public ManageSSOProperty()
		{
			 // The default constructor resolves the file the sign-on's readers read.
			 SSOConfigFile=Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
		}
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect ends the response, so non-admins get no further.
			if(!authorizationAdmin("admin"))
			{Response.Redirect("../Admin/exceedPowers .htm");}
			delRubbishFiles();
			
			if(!IsPostBack)
			{
				init();
			}
		}

		private void init()
		{
			// A null result, from a missing file or one without exactly one row, leaves the form
			// as it is; setting SelectedValue to a value the list lacks throws.
			DataSet ds=LoadSSOConfig();
			if(ds!=null)
			{//ds不为null
				DataRow dr=ds.Tables[0].Rows[0];
				ServerTextBox.Text=dr["server"].ToString();
				control.SelectedValue= dr["control"].ToString();
				syntime.Text= dr["createtime"].ToString();
				txtSysId.Text= dr["sysid"].ToString();
				txtServiceUrl.Text=dr["serviceUrl"].ToString();
				txtAppId.Text=dr["appId"].ToString();
				txtAppPwd.Text=dr["appPwd"].ToString();
				ddlType.SelectedValue=dr["type"].ToString();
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

		protected void editSystem_Click(object sender, System.EventArgs e)
		{
			//保存时，不能使用旧数据进行覆盖，防止出错
			DataSet ds=LoadSSOConfig();
			// With no usable file, a table with the eight columns and one empty row is built, so
			// the assignments below have a row to fill.
			if(ds==null)
			{//文件不存在或不是一个数据时，新建只有一个数据的设置
				ds=new DataSet();
				ds.Tables.Add("Table");
				foreach(string column in new string[]{"server","serviceUrl","control","createtime","sysid","appId","appPwd","type"})
				{
					ds.Tables[0].Columns.Add(column);
				}
				ds.Tables[0].Rows.Add(ds.Tables[0].NewRow());
			}
			
			ds.Tables[0].Rows[0]["serviceUrl"]=txtServiceUrl.Text.Trim();
			ds.Tables[0].Rows[0]["server"]=ServerTextBox.Text.Trim();
			ds.Tables[0].Rows[0]["control"]=control.SelectedValue;
			ds.Tables[0].Rows[0]["createtime"]=syntime.Text.Trim();
			ds.Tables[0].Rows[0]["sysid"]=txtSysId.Text.Trim();
			ds.Tables[0].Rows[0]["appId"]=txtAppId.Text.Trim();
			ds.Tables[0].Rows[0]["appPwd"]= txtAppPwd.Text.Trim();
			ds.Tables[0].Rows[0]["type"]=ddlType.SelectedValue;			

			SaveSSOConfig(ds);
	
			Config.configSELTAREN();	
			
			SetOperationLog("基础平台服务设置","操作成功","");
			alert("保存成功");

			// Refills the form from the file just written.
			init();
		}

		protected void reset_Click(object sender, System.EventArgs e)
		{
			init();
		}

		/// <summary>
		/// Deletes the old file and writes ds without a schema; LoadSSOConfig reads it back with
		/// inferred columns.
		/// </summary>
		public void SaveSSOConfig(DataSet ds)
		{
			if(System.IO.File.Exists(SSOConfigFile))
			{
				System.IO.File.Delete(SSOConfigFile);
			}
			ds.WriteXml(SSOConfigFile);
		}

		public DataSet LoadSSOConfig()
		{
			if(System.IO.File.Exists(SSOConfigFile))//文件存在
			{
				DataSet ds=new DataSet();
				ds.ReadXml(SSOConfigFile);
				// Exactly one row is accepted; a file holding two settings rows reads as two rows
				// and returns null.
				if(ds.Tables[0].Rows.Count==1) //是一个数据
				{
					return ds;					
				}
				else
				{//意味着有多个节点，是非法请求，报错
					return(null);
				}
			}
			else
			{
				return(null);
			}
		}

	}
}
