/*
 * Lists administrator accounts and lets an authorised admin add, edit, delete and set per-account
 * flags. Page_Load admits only callers passing authorizationAdmin("admin") and binds the grid
 * through adminDataBind. adminDataBind enables controls according to
 * sbwFunctionControle.IsEditUser and shields account 1. Row commands reach editAdmin, which stores
 * the row id in the inherited pkId. add_Click then updates that record or inserts a new one.
 * ok_Click saves every row's dropdown flags and redirects back to the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using System.Data.OleDb;

namespace web.Admin
{
	public class manageManger : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DataGrid adminDataGrid;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.DropDownList ddlUserType;
		protected System.Web.UI.WebControls.TextBox adminName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox fullName;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			delRubbishFiles();
			if (!IsPostBack)
			{
				initSELTAREN();
				adminDataBind();
			}
		}
		private void initSELTAREN()
		{
			add.Enabled = sbwFunctionControle.IsEditUser();
		}

		/// <summary>
		/// Resets the form to add mode and pkId to 0 before binding, so any pending edit is dropped
		/// whenever the grid is rebound.
		/// </summary>
		private void adminDataBind()
		{
			add.Text="添加";
			adminName.Text="";
			fullName.Text="";
			cancel.Enabled=false;
			pkId=0;

			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.admin();
			DataView dataview=new DataView();
			dataview.Table=ds.Tables["table"];
			//如果选择内部用户，那么就进行相关筛选
			if (ddlUserType.SelectedValue!="0")
			{
				dataview.RowFilter="isSbwAdmin=1";
			}
			adminDataGrid.DataSource=dataview;
			adminDataGrid.DataBind();

			foreach(DataGridItem item in adminDataGrid.Items)
			{
				((DropDownList)item.FindControl("allowLogin")).Enabled = sbwFunctionControle.IsEditUser();
				((LinkButton)item.FindControl("edit")).Enabled = sbwFunctionControle.IsEditUser();
				((LinkButton)item.FindControl("del")).Enabled = sbwFunctionControle.IsEditUser();
				
				// Account 1 can never be deleted or have its assignment dialog opened, whatever
				// IsEditUser returns.
				if (item.Cells[0].Text == "1")
				{
					((LinkButton)item.FindControl("del")).Enabled = false;
					((LinkButton)item.FindControl("assign")).Enabled = false;
				}
				// The delete prompt and the assign dialog script are attached only to rows whose
				// delete link is still enabled.
				if (((LinkButton)item.FindControl("del")).Enabled)
				{
					confirm((LinkButton)item.FindControl("del"),"你确定要删除“" + ((LinkButton)item.FindControl("del")).CommandArgument.ToString() + "”的管理员吗？");
					((LinkButton)item.FindControl("assign")).Attributes["onclick"] = popAccredit(Convert.ToInt32(item.Cells[0].Text), item.Cells[1].Text);
				}
			}
		}
		private string popAccredit(int pkId, string name)
		{
			string Result;
			// JavaScriptStringEncode escapes quotes and backslashes, so O'Neil becomes O\'Neil
			// inside the single-quoted argument; the id is numeric and inserted as is.
			Result = "javascript:ShowDialog(" + pkId + ",'" + HttpUtility.JavaScriptStringEncode(name) + "');return false;";
			return Result;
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
		private void InitializeComponent()
		{    
			adminDataGrid.ItemCommand += new DataGridCommandEventHandler(this.editAdmin);
		}
		#endregion

		protected void add_Click(object sender, System.EventArgs e)
		{
			// A failed check blocks only additions; in update mode the name is expected to exist
			// already. The reserved name "admin" also fails the check.
			if(!checkItem())
			{
				if (add.Text != "更新")
				{
					alert("名称已存在，请重新输入！");
					return;
				}
			}
			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// When adding, pkId is 0 and this lookup only supplies the table schema for NewRow.
			ds=get.adminByPkId(pkId);
			DataRow dr;
			if (add.Text=="更新")
			{
				dr=ds.Tables["table"].Rows[0];
				dr["pkId"]=pkId;
				// A blank password during an update keeps the existing hash.
				if (password.Text.Trim() != "")
				{
					dr["password"]=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.Trim(),"MD5");
				}
				SetOperationLog("管理员管理：编辑管理员","操作成功","编辑管理员："+adminName.Text);
			}
			else
			{
				// New accounts start with all four flags at 0, so login is not allowed, and with
				// isSbwAdmin set to 1.
				dr=ds.Tables["table"].NewRow();
				dr["pkId"]=0;
				dr["password"]=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.Trim(),"MD5");
				dr["allowAllAssign"]=0;
				dr["allowEditOthersAdmin"]=0;
				dr["isEqualAdmin"]=0;
				dr["allowLogin"]=0;
				dr["isSbwAdmin"]=1;
				SetOperationLog("管理员管理：添加管理员","操作成功","添加管理员："+adminName.Text);
			}
			// Names are stored trimmed and lowercased.
			dr["adminName"]=adminName.Text.Trim().ToLower();
			dr["fullName"]=fullName.Text.Trim();
			modify.admin(dr);
			adminDataBind();
            pkId = 0;
		}
		protected void ddlUserType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			adminDataBind();
		}
		private bool checkItem()
		{
			//不能是admin
			if (adminName.Text.Trim().ToLower()=="admin")
			{
				return false;
			}
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.admin();
			DataView dataview=new DataView();
			dataview.Table=ds.Tables["table"];
			foreach(DataRowView row in dataview)
			{
				if(row["adminName"].ToString().Trim()==adminName.Text.Trim())
				{
					return false;
				}
			}
			return true;
		}
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			add.Text="添加";
			adminName.Text="";
			fullName.Text="";
			password.Text="";
			cancel.Enabled=false;
		}
		protected void ok_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem item in adminDataGrid.Items)
			{
				// Each row's four dropdowns are saved as a separate record update; cell 0 must
				// hold the account id.
				saveRow(Convert.ToInt32(item.Cells[0].Text),Convert.ToInt32(((DropDownList)item.FindControl("allowAllAssign")).SelectedItem.Value),Convert.ToInt32(((DropDownList)item.FindControl("allowEditOthersAdmin")).SelectedItem.Value),Convert.ToInt32(((DropDownList)item.FindControl("isEqualAdmin")).SelectedItem.Value),Convert.ToInt32(((DropDownList)item.FindControl("allowLogin")).SelectedItem.Value));
			}
			string url="manageManger.aspx";
			SetOperationLog("管理员管理：保存","操作成功","");
			// The redirect reloads the page as a fresh request, so the grid is rebound from the
			// saved data.
			Response.Redirect(url);
		}
		public void editAdmin(object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cells 1 and 2 hold the login name and full name that editRow copies into the form.
			pkId= Convert.ToInt32(e.Item.Cells[0].Text);
			string name=e.Item.Cells[1].Text;
			string name1=e.Item.Cells[2].Text;

			switch(e.CommandName)
			{
				case "edit":
					editRow(name,name1);
					break;
				case "del":
					delRow(name);
					break;
			}
		}
		private void delRow(string name)
		{
			try
			{
				// pkId 0 means no row is selected, so nothing is deleted.
				if (pkId!=0)
				{
					DataAccess.DeleteData del=new DataAccess.DeleteData();
					del.admin(pkId);
					SetOperationLog("管理员管理：删除管理员","操作成功","删除管理员："+name);
				}
			}
			catch(Exception e)
			{
				alert("此项数据已与其它数据相关联不能删除！");
				// The failure is logged with the exception message; the grid is rebound afterwards
				// in both cases.
				SetOperationLog("管理员管理：删除管理员","操作失败","删除管理员："+name+" [此项数据已与其它数据相关联不能删除]"+"<br>"+e.Message);
			}
			
			adminDataBind();
		}
		private void editRow(string name,string name1)
		{
			adminName.Text=name;
			fullName.Text=name1;
			add.Text="更新";
			cancel.Enabled=true;
		}
		/// <summary>
		/// The pkId parameter hides the inherited member, so only the given account is read and
		/// written.
		/// </summary>
		private void saveRow(int pkId,int allowAllAssign,int allowEditOthersAdmin,int isEqualAdmin,int allowLogin)
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.adminByPkId(pkId);
			DataRow dr=ds.Tables["table"].Rows[0];
			dr["allowAllAssign"]=allowAllAssign;
			dr["allowEditOthersAdmin"]=allowEditOthersAdmin;
			dr["isEqualAdmin"]=isEqualAdmin;
			dr["allowLogin"]=allowLogin;
			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			modify.admin(dr);
		}
	}
}
