/*
 * Shows and saves the site's other settings for admins. These are click and time figures from
 * GetData.SiteOtherProperty, a stat value, the site-wide generate flag, and the strong-password
 * ranks kept in ../config/StrongPassword.xml. On the first request, init fills the controls and
 * ShowAspInfo shows the space use taken from webBase.Config. editSystem_Click writes the settings
 * row, the stat value and the XML file, then calls Config.configSiteOtherProperty so the site
 * picks them up.
 */
using System;
using System.Data;
using webBase;

namespace web.Admin
{
	/// <summary>
	/// manageSystemPropertyOther 的摘要说明。
	/// </summary>
	public class manageSiteOtherProperty : AdminPageBase
	{
		protected string setting;
		protected System.Web.UI.HtmlControls.HtmlForm system;
		protected System.Web.UI.WebControls.TextBox stat;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.RangeValidator Rangevalidator3;
		protected System.Web.UI.WebControls.TextBox newsDefaultClick;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox showNewHour;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.TextBox showHotClick;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator4;
		protected System.Web.UI.HtmlControls.HtmlTableRow generateTr;
		protected System.Web.UI.WebControls.Label GenerateLabel;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.HtmlControls.HtmlTableRow AdminStrongPasswordTR;
		protected System.Web.UI.WebControls.DropDownList AdminStrongPasswordRank;
		protected System.Web.UI.HtmlControls.HtmlTableRow UserStrongPasswordTR;
		protected System.Web.UI.WebControls.DropDownList UserStrongPasswordRank;
		protected System.Web.UI.WebControls.Button editSystem;
		protected System.Web.UI.WebControls.Button reset;
		protected System.Web.UI.HtmlControls.HtmlTableRow AspInfo;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Label lblSpace;
		protected System.Web.UI.WebControls.Label lblImageSpace;
		protected System.Web.UI.WebControls.Label lblBackupSpace;
		protected System.Web.UI.WebControls.Label lblUsedSpace;
		protected System.Web.UI.WebControls.Label lblWarning;
		protected System.Web.UI.WebControls.Button btnReStat;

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
			if(!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			delRubbishFiles();
			if (! Page.IsPostBack)
			{				init();
							ShowAspInfo();

			}
		}
		private void ShowAspInfo()
		{

			// The space figures are read again on each call, so the row shows current values.
			webBase.Config.ReadAspProperty();
			if(webBase.Config.buildByAsp)
			{
				AspInfo.Visible=true;
				lblAddress.Text=webBase.Config.shareUrl;
				// "f2" gives two decimals, e.g. 12.3 becomes "12.30".
				lblImageSpace.Text=webBase.Config.imageSpace.ToString("f2");   //图片
				lblBackupSpace.Text=webBase.Config.backupSpace.ToString("f2"); //备份
				lblUsedSpace.Text=webBase.Config.usedSpace.ToString("f2");  //已用
				// A space of 0 means no limit, and this check also keeps the percentage below from
				// dividing by zero.
				if(webBase.Config.space!=0)
				{
					lblSpace.Text=webBase.Config.space.ToString();  //空间
					// The warning shows at 90 percent use or more: with usedSpace 95 and space
					// 100, the ratio is 95, shown as 95.00%.
					if((webBase.Config.usedSpace*100.00/webBase.Config.space)>=90)
					{
						lblWarning.Text="注意：您的网站空间已达到分配空间<b>"+Convert.ToDouble(webBase.Config.usedSpace*100.00/webBase.Config.space).ToString("f2")+"%</b>，请及时清理不需要的文件！";
					}
					else
					{
						lblWarning.Text="";
					}
				}

				else
					lblSpace.Text="没有限制";
				
				
			}
			else
			{
				AspInfo.Visible=false;
			}

		}
		private void init()
		{
			DataAccess.GetData getData=new DataAccess.GetData();
			DataSet dsSetting=new DataSet();
			dsSetting=getData.SiteOtherProperty();

			DataRow drSetting=dsSetting.Tables["table"].Rows[0];

			//赋值
			newsDefaultClick.Text=drSetting["newsDefaultClick"].ToString();
			showNewHour.Text=drSetting["showNewHours"].ToString();
			showHotClick.Text=drSetting["showHotClick"].ToString();
			

			DataSet dsStat = new DataSet();
			dsStat = (new DataAccess.GetData()).Stat();
			
			try
			{
				// If the stat table has no row or no time column, the catch shows 0.
				stat.Text = dsStat.Tables[0].Rows[0]["time"].ToString();
			}
			catch
			{
				stat.Text = "0";
			}


			

			
		
			// The label follows the application-wide generate flag, which is shared by every
			// session.
			if((int)Application["generate"]==1)
			{
				GenerateLabel.Text="生成";
			}
			else
			{
				GenerateLabel.Text="不生成";
			}
			// Only the character at index 29 of the function control code decides whether the
			// generate row is shown; "1" shows it.
			string temp=sbwFunctionControle.funControlCode().Substring(29,1);
			if(temp=="1")
			{
				generateTr.Visible=true;
			}
			else
			{
				generateTr.Visible=false;
			}
			string[] a_rank=GetStrongPassword();//得到强密码规则
			AdminStrongPasswordRank.SelectedValue=a_rank[0];
			UserStrongPasswordRank.SelectedValue=a_rank[1];

		}

		protected void editSystem_Click(object sender, System.EventArgs e)
		{
						//获取 
			DataAccess.GetData getData=new DataAccess.GetData();
			//更新
			DataAccess.ModifyData modifyData=new DataAccess.ModifyData();

			DataSet dsSetting=new DataSet();
 	
			dsSetting=getData.SiteOtherProperty();
			DataRow drSetting=dsSetting.Tables["table"].Rows[0];
			//赋值
			drSetting["newsDefaultClick"]=newsDefaultClick.Text.Trim();
			drSetting["showNewHours"]=showNewHour.Text.Trim();
			drSetting["showHotClick"]=showHotClick.Text.Trim();
			
			modifyData.siteOtherProperty(drSetting);

			// Convert.ToInt32 throws on text that is not a whole number, and this handler has no
			// catch.
			modifyData.stat(Convert.ToInt32(stat.Text.Trim()));

			string[] str=new string[2];
			str[0]=AdminStrongPasswordRank.SelectedValue.ToString();
			str[1]=UserStrongPasswordRank.SelectedValue.ToString();
			SetStrongPassword(str);


			// Runs last, after the database and the XML file have been written, so the refreshed
			// configuration sees all the new values.
			webBase.Config.configSiteOtherProperty();
			alert("保存成功!");

		}


		protected void reset_Click(object sender, System.EventArgs e)
		{
			init();
		}

		protected void btnReStat_Click(object sender, System.EventArgs e)
		{
			if(Page.IsPostBack==true)
			{
				webBase.Config.ReadAspProperty();
				ShowAspInfo();
			}
		}

		/// <summary>
		/// Toggles the flag between 1 and 0; Application.Lock keeps other requests from writing it
		/// at the same time.
		/// </summary>
		protected void Button1_Click(object sender, System.EventArgs e)
		{
			if((int)Application["generate"]==1)
			{
				GenerateLabel.Text="不生成";
				Application.Lock();
				Application["generate"]=0;
				Application.UnLock();
			}
			else
			{	
				GenerateLabel.Text="生成";
				Application.Lock();
				Application["generate"]=1;
				Application.UnLock();
			}
		}
		private string[] GetStrongPassword()
		{
			string[] rank=new string[2];//得到强密码规则
			string localpath=Server.MapPath("../config/StrongPassword.xml");
			DataSet ds=new DataSet();
			ds.ReadXml(localpath,XmlReadMode.ReadSchema);
			try
			{
				rank[0]=ds.Tables[0].Rows[0]["Admin"].ToString();//网站管理密码
			rank[1]=ds.Tables[0].Rows[0]["User"].ToString();
			}
			catch
			{
				// When the file has no first row, or lacks the Admin or User column, the ranks
				// fall back to 3 for admins and 1 for users.
				rank[0]="3";
				rank[1]="1";
			}
			return rank;
		}
		private void SetStrongPassword(string[] rank)
		{
			string localpath=Server.MapPath("../config/StrongPassword.xml");
			DataSet ds=new DataSet();
			ds.ReadXml(localpath,XmlReadMode.ReadSchema);
			// Each rank is held to 1 through 3: "0" becomes "1" and "5" becomes "3"; text that is
			// not a number throws.
			if(Convert.ToInt32(rank[0])<1)
				rank[0]="1";
			if(Convert.ToInt32(rank[0])>3)
				rank[0]="3";
			if(Convert.ToInt32(rank[1])<1)
				rank[1]="1";
			if(Convert.ToInt32(rank[1])>3)
				rank[1]="3";

			ds.Tables[0].Rows[0]["Admin"]=rank[0];
			ds.Tables[0].Rows[0]["User"]=rank[1];

			//保存配置文件
			ds.WriteXml(localpath,XmlWriteMode.WriteSchema);
			// After the file is written with its schema, the ranks are reloaded into Config so the
			// new rule applies.
			webBase.Config.GetStrongPassword();
		}

	}
}
