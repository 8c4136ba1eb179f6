/*
 * Shows and saves the site's basic settings to admins only; the settings are one row of the table
 * returned by GetData.SiteBasicProperty. Page_Load checks the admin right, then on the first
 * request init copies each column into its control. reset_Click calls init again to throw away
 * unsaved edits. editSystem_Click reads the row afresh and overwrites its columns from the
 * controls. It stores the row through ModifyData.siteBasicProperty and then calls
 * Config.configSiteBasicProperty, so the new values reach the site configuration.
 */
using System;
using System.Data;
using webBase;



namespace web.Admin
{
	/// <summary>
	/// manageSystemPropertyForever 的摘要说明。
	/// </summary>
	public class manageSiteBasicProperty : AdminPageBase
	{
		protected string setting;
		protected System.Web.UI.HtmlControls.HtmlForm system;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList defaultPassed;
		protected System.Web.UI.WebControls.DropDownList review;
		protected System.Web.UI.WebControls.DropDownList showIp;
		protected System.Web.UI.WebControls.DropDownList reviewCheck;
		protected System.Web.UI.WebControls.TextBox reviewFiltrate;
		protected System.Web.UI.WebControls.TextBox reviewAlternation;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox PageSize;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator11;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator7;
		protected System.Web.UI.WebControls.DropDownList showClick;
		protected System.Web.UI.WebControls.TextBox navPage;
		protected System.Web.UI.WebControls.DropDownList navGate;
		protected System.Web.UI.WebControls.TextBox shareNewsUrl;
		protected System.Web.UI.WebControls.DropDownList shareNewsLayoutTemplateID;
		protected System.Web.UI.WebControls.TextBox outputCacheTime;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.RadioButtonList NewsOpenModeRButton;
		protected System.Web.UI.WebControls.RadioButtonList rdoIsAllowCopy;
		
		protected System.Web.UI.HtmlControls.HtmlTableRow trContribute;
		protected System.Web.UI.WebControls.RadioButtonList rdoIsContribute;
		protected System.Web.UI.WebControls.DropDownList SensitiveWordMonitorEnable;
		protected System.Web.UI.HtmlControls.HtmlTableRow SensitiveWordMonitorPostPlatformRow;
		protected System.Web.UI.WebControls.DropDownList SensitiveWordMonitorPostPlatform;
		protected System.Web.UI.HtmlControls.HtmlTableRow SensitiveWordMonitorPostPlatformServiceUrlRow;
		protected System.Web.UI.WebControls.TextBox SensitiveWordMonitorPostPlatformServiceUrl;
		protected System.Web.UI.WebControls.Button editSystem;
		protected System.Web.UI.WebControls.Button reset;
		

		#region web窗体设计器生成的代码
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

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Response.Redirect with one argument ends the response, so a user without the admin
			// right never reaches the code below.
			if(!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			
			delRubbishFiles();
			if (! Page.IsPostBack)
			{
				init();
			}
		}
		private void init()
		{
			// The contribution row and its client-side checkContribute handler are shown only when
			// SupportASP returns 1.
			if(sbwFunctionControle.SupportASP()==1)
			{
				trContribute.Visible=true;
				rdoIsContribute.Attributes["onclick"]="javascript:checkContribute();";
			}
			else
			{
				trContribute.Visible=false;
			}
			DataAccess.GetData getData=new DataAccess.GetData();
			DataSet dsSetting=new DataSet();
			dsSetting=getData.SiteBasicProperty();

			// Only the first row is used; the settings table is expected to hold one.
			DataRow drSetting=dsSetting.Tables["table"].Rows[0];

			//赋值
			
			navPage.Text=drSetting["navPage"].ToString();
			// Clearing the selection first keeps a former choice from lingering. The stored number
			// is used as the item position, not its value, so for grade 2 the third item is
			// chosen.
			navGate.SelectedIndex=-1;
			navGate.SelectedIndex=Convert.ToInt32(drSetting["navGate"]);
            

			this.grade.SelectedIndex=-1;
			this.grade.SelectedIndex=Convert.ToInt32(drSetting["grade"]);

            
			defaultPassed.SelectedIndex=-1;
			defaultPassed.SelectedIndex=Convert.ToInt32(drSetting["defaultPassed"]);

			review.SelectedIndex=-1;
			review.SelectedIndex=Convert.ToInt32(drSetting["review"]);

			showIp.SelectedIndex=-1;
			showIp.SelectedIndex=Convert.ToInt32(drSetting["showIp"]);

			reviewCheck.SelectedIndex=-1;
			reviewCheck.SelectedIndex=Convert.ToInt32(drSetting["reviewCheck"]);

			showClick.SelectedIndex=-1;
			showClick.SelectedIndex=Convert.ToInt32(drSetting["showClick"]);
            
			PageSize.Text=drSetting["pageSize"].ToString();
            
			reviewFiltrate.Text=drSetting["reviewFiltrate"].ToString();
			reviewAlternation.Text=drSetting["reviewAlternation"].ToString();

			// A null column shows as False; otherwise the stored value is turned into "True" or
			// "False" to match the item values of the list.
			SensitiveWordMonitorEnable.SelectedValue=drSetting["SensitiveWordMonitorEnable"]==DBNull.Value?false.ToString():Convert.ToBoolean(drSetting["SensitiveWordMonitorEnable"]).ToString();
			SensitiveWordMonitorPostPlatform.SelectedValue=drSetting["SensitiveWordMonitorPostPlatform"]==DBNull.Value?false.ToString():Convert.ToBoolean(drSetting["SensitiveWordMonitorPostPlatform"]).ToString();
			SensitiveWordMonitorPostPlatformServiceUrl.Text=drSetting["SensitiveWordMonitorPostPlatformServiceUrl"]==DBNull.Value?"":drSetting["SensitiveWordMonitorPostPlatformServiceUrl"].ToString();

			DataSet dsLayoutTemplates=new DataSet();
			DataAccess.GetData getDataLayoutTemplates=new DataAccess.GetData();
			dsLayoutTemplates=getDataLayoutTemplates.LayoutTemplate();
			DataView dvLayoutTemplates=new DataView();
			dvLayoutTemplates.Table=dsLayoutTemplates.Tables["table"];

			// Only layout templates of type 0 are offered for shared news.
			dvLayoutTemplates.RowFilter="layoutTemplateType=0";
			shareNewsLayoutTemplateID.DataSource=dvLayoutTemplates;
			shareNewsLayoutTemplateID.DataBind();
			// The list is bound before the stored template ID is passed to dropDown, so its items
			// exist when that call runs.
			dropDown(shareNewsLayoutTemplateID,Convert.ToInt32(drSetting["shareNewsLayoutTemplateID"]));

			shareNewsUrl.Text=drSetting["shareNewsUrl"].ToString();
			outputCacheTime.Text=drSetting["outputCacheTime"].ToString();

			NewsOpenModeRButton.SelectedValue=drSetting["newsOpenMode"].ToString();

			// Setting SelectedValue to a value that is not in the list throws; the empty catch
			// leaves the list at its default instead.
			try
			{
				rdoIsContribute.SelectedValue=drSetting["IsAllowContribute"].ToString();
			}
			catch{}

			try
			{
				rdoIsAllowCopy.SelectedValue=drSetting["IsAllowCopy"].ToString();
			}
			catch{}
		}



		protected void editSystem_Click(object sender, System.EventArgs e)
		{
			//获取 
			DataAccess.GetData getData=new DataAccess.GetData();
			//更新
			DataAccess.ModifyData modifyData=new DataAccess.ModifyData();

			DataSet dsSetting=new DataSet();
			dsSetting=getData.SiteBasicProperty();


			// The row is fetched again instead of kept from init, so each save starts from the
			// current database row.
			DataRow drSetting=dsSetting.Tables["table"].Rows[0];

			//赋值
			drSetting["grade"]=this.grade.SelectedItem.Value;
			
			// These lists are saved by item value but loaded by position in init, so each item
			// value must equal its position for a saved choice to show again.
			drSetting["defaultPassed"]=defaultPassed.SelectedItem.Value;

			drSetting["review"]=review.SelectedItem.Value;

			drSetting["showIp"]=showIp.SelectedItem.Value;

			drSetting["reviewCheck"]=reviewCheck.SelectedItem.Value;

			drSetting["showClick"]=showClick.SelectedItem.Value;

			drSetting["pageSize"]=PageSize.Text.Trim();

			
			drSetting["navPage"]=navPage.Text.Trim();
			drSetting["navGate"]=navGate.SelectedValue;

			drSetting["reviewFiltrate"]=reviewFiltrate.Text.Trim();
			drSetting["reviewAlternation"]=reviewAlternation.Text.Trim();
			drSetting["shareNewsLayoutTemplateID"]=shareNewsLayoutTemplateID.SelectedValue;
			drSetting["shareNewsUrl"]=shareNewsUrl.Text.Trim();
			// Convert.ToInt32 throws on text that is not a whole number, and nothing here catches
			// it, so the field must hold a number when the form posts.
			drSetting["outputCacheTime"]=Convert.ToInt32(outputCacheTime.Text.Trim());
			drSetting["newsOpenMode"]=Convert.ToInt32(NewsOpenModeRButton.SelectedValue);

			drSetting["IsAllowContribute"]=Convert.ToInt32(rdoIsContribute.SelectedValue);
			drSetting["IsAllowCopy"]=Convert.ToInt32(rdoIsAllowCopy.SelectedValue);

			drSetting["SensitiveWordMonitorEnable"]=Convert.ToBoolean(SensitiveWordMonitorEnable.SelectedValue);
			drSetting["SensitiveWordMonitorPostPlatform"]=Convert.ToBoolean(SensitiveWordMonitorPostPlatform.SelectedValue);
			drSetting["SensitiveWordMonitorPostPlatformServiceUrl"]=SensitiveWordMonitorPostPlatformServiceUrl.Text.Trim();

			// Storing comes before Config.configSiteBasicProperty, so the configuration refresh
			// sees the new row.
			modifyData.siteBasicProperty(drSetting);

			Config.configSiteBasicProperty();
			//写日志
			
			this.alert("保存成功!");
			// After the alert, the change is written to the operation log.
			this.SetOperationLog("网站基本属性设置","操作成功","");
		}

		//读取css文件
		public void GetCss(string path)
		{
			if(path!="")//文件地址不为空
			{
				path=Server.MapPath(path);
				if(System.IO.File.Exists(path))
				{
					System.IO.StreamReader objReader = new System.IO.StreamReader(path,System.Text.Encoding.ASCII);
					objReader.Close();

				}
			}
		}
		//保存css文件
		public void SetCss(string path)
		{
			// Maps the virtual path and creates the parent directory when it is missing. It then
			// opens the file with append false, which creates it or cuts it to zero length; any
			// error shows an alert.
			if(path!="")//文件地址不为空
			{
				path=Server.MapPath(path);
				string dir=System.IO.Path.GetDirectoryName(path);
				try
				{
					if(!System.IO.Directory.Exists(dir))
					{
						System.IO.Directory.CreateDirectory(dir);
					}
						System.IO.StreamWriter objWriter = new System.IO.StreamWriter(path,false, System.Text.Encoding.ASCII);
					objWriter.Close();
					
				}
				catch(Exception)
				{
					alert("css出错！");
				}
			}
		}




		//重置

		protected void reset_Click(object sender, System.EventArgs e)
		{
			// Reloads every control from the stored row, dropping edits not yet saved.
			init();
		}





	}
}
