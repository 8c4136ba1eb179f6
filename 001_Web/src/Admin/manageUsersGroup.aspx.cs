/*
 * Admin page for user groups: it lists groups in a grid, adds or renames one through a form,
 * deletes groups and saves every row's five permission dropdowns at once. Grid commands go to
 * editAdmin, which records the row's pkId and then fills the form or deletes. add_Click tells an
 * update from an insert only by the button caption that editRow or groupDataBind sets, and each
 * save or delete ends by rebinding, which puts the form back in add mode.
 */
namespace web.Admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;

	public class manageUsersGroup : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DataGrid groupDataGrid;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.TextBox groupName;
		protected System.Web.UI.WebControls.TextBox explain;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button cancel;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!authorizationAdmin("admin")){
				return;
			}

			base.delRubbishFiles();

			if(!Page.IsPostBack)
			{ 
				groupDataBind();
			}
		}

		private void groupDataBind()
		{
			// Resets the form to add mode; the "添加" (Add) caption is what add_Click treats as an
			// insert.
			add.Text = "添加";
			groupName.Text = "";
			explain.Text = "";
			cancel.Enabled = false;
			this.pkId = 0;

			GetData gd = new GetData();
			DataSet ds = new DataSet();
			ds = gd.usersGroup();
			groupDataGrid.DataSource = ds;
			groupDataGrid.DataBind();
			// Each delete link gets a confirmation prompt quoting its CommandArgument.
			foreach(DataGridItem myItem in groupDataGrid.Items)
			{
				confirm((LinkButton)myItem.FindControl("del"),"你确定要删除“" + ((LinkButton)myItem.FindControl("del")).CommandArgument.ToString() + "”的管理员吗？");
			}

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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.groupDataGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.editAdmin);

		}
		#endregion

		protected void add_Click(object sender, System.EventArgs e)
		{
			if(!checkItem())
			{
				alert("名称已存在，请重新输入！");
				return;
			}

			ModifyData md = new ModifyData();
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			// The fetched set gives the "table" columns that NewRow copies and, when updating, the
			// stored row whose permission values are kept.
			ds = gd.usersGroupByPkId(this.pkId);

			DataRow dr = ds.Tables["table"].NewRow();
			dr["groupName"] = groupName.Text.Trim().ToLower();
			dr["explain"] = explain.Text.Trim();
			// Only an update with a stored row keeps the old permission values; a new group starts
			// with 0 in all five flags.
			DataRow old = (add.Text == "更新" && ds.Tables["table"].Rows.Count > 0) ? ds.Tables["table"].Rows[0] : null;
			dr["readInfoType"] = old != null ? old["readInfoType"] : 0;	
			dr["Auditing"] = old != null ? old["Auditing"] : 0;
			dr["topRight"] = old != null ? old["topRight"] : 0;
			dr["recommandRight"] = old != null ? old["recommandRight"] : 0;
			dr["allowLogin"] = old != null ? old["allowLogin"] : 0;
			if(add.Text == "更新")
			{
				dr["pkId"] = this.pkId;
			}
			else
			{
				dr["pkId"] = 0;
			}

			md.UsersGroup(dr);
			groupDataBind();
			this.pkId = 0;
			
		}

		private bool checkItem()
		{
			// The name "group" is refused whatever its case.
			if(groupName.Text.Trim().ToLower() == "group")
			{
				return false;
			}
			foreach(DataGridItem myItem in groupDataGrid.Items)
			{
				// Cell 1 holds the group name and cell 0 its pkId, so a group being edited may
				// keep its own name: with pkId 5 on row "5" named "sales", entering "sales"
				// passes, while with pkId 0 it fails.
				if(myItem.Cells[1].Text.Trim() == groupName.Text.Trim())
				{
					if(pkId.ToString() != myItem.Cells[0].Text.Trim())
					{
						return false;
					}
				}
			}
			return true;
		}

		protected void cancel_Click(object sender, System.EventArgs e)
		{
			add.Text = "添加";
			groupName.Text = "";
			explain.Text = "";
			cancel.Enabled = false;		
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem myItem in groupDataGrid.Items)
			{
				// Writes each row's five dropdown values back to the stored group keyed by the
				// pkId in cell 0.
				saveRow(Convert.ToInt32(myItem.Cells[0].Text),Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)myItem.FindControl("readInfoType")).SelectedItem.Value),Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)myItem.FindControl("Auditing")).SelectedItem.Value),Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)myItem.FindControl("topRight")).SelectedItem.Value),
					Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)myItem.FindControl("recommandRight")).SelectedItem.Value),Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)myItem.FindControl("allowLogin")).SelectedItem.Value));
			}

			string url = "manageUsersGroup.aspx";
			// The redirect reloads the page as a new request, so Page_Load rebinds the grid with
			// the saved values.
			Response.Redirect(url);
		}

		public void editAdmin(object sender,DataGridCommandEventArgs e)
		{


			// pkId is set before the command name is checked, so it changes even for commands
			// other than "edit" and "del".
			this.pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			string userid = e.Item.Cells[1].Text;
			string usergroup = e.Item.Cells[2].Text;
			switch(e.CommandName)
			{
				case "edit":
					this.editRow(userid,usergroup);
					break;
				case "del": 
					this.delRow();
					break;
			}
		}

		private void delRow()
		{
			try{
				if(pkId != 0)
				{
					DeleteData da = new DeleteData();
					da.usersGroup(pkId);
					}
			}
			catch{
				// Any exception from the delete is reported as the item being linked to other
				// data; the grid is rebound either way.
				alert("此项数据已与其它数据相关联不能删除！");
			}
			groupDataBind();
		}

		private void editRow(string name,string name1)
		{
			groupName.Text = name;
			explain.Text = name1;
			// The "更新" (Update) caption makes the next add_Click keep pkId and the group's
			// permissions.
			add.Text = "更新";
			cancel.Enabled = true;
		}

		private void saveRow(int pkId,int readInfoType,int Auditing,int topRight,int recommandRight,int allowLogin)
		{
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			ds = gd.usersGroupByPkId(pkId);

			// Rows[0] needs a stored row for pkId; an empty result throws here.
			DataRow dr = ds.Tables["table"].Rows[0];
			dr["readInfoType"] = readInfoType;	
			dr["Auditing"] = Auditing;
			dr["topRight"] = topRight;
			dr["recommandRight"] = recommandRight;
			dr["allowLogin"] = allowLogin;
			
			ModifyData md = new ModifyData();
			md.UsersGroup(dr);
		}
	}
}
