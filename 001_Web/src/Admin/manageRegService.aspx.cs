/*
 * Manages registered service codes, each tied to a service defined in ~/Service/ServiceList.xml.
 * Page_Load admits only callers passing authorizationAdmin("admin"). On first load adminDataBind
 * fills the grid from GetRegServiceList and InitData fills the service dropdown from the XML file.
 * Each grid row's service id is replaced by its name from that file, and the assign link works
 * only for the service whose code is "Dispatch". add_Click inserts a code after checkItem,
 * ok_Click saves every row's allow setting, and the del command removes a row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;

namespace web.Admin
{
	public class manageRegService : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.DataGrid adminDataGrid;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.TextBox txtRegServiceCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.DropDownList ddlServiceList;
		protected System.Web.UI.WebControls.Button add;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!authorizationAdmin ("admin"))
			{
				Response.Redirect ("exceedPowers .htm");
			}
			delRubbishFiles();
			if(!IsPostBack)
			{
				adminDataBind();
                InitData();
			}
		}
        /// <summary>
        /// The DataSet is bound with no DataMember, so the dropdown takes its items from the first
        /// table.
        /// </summary>
        private void InitData()
        {
            DataSet ds = new DataSet();
            ds.ReadXml(Server.MapPath("~/Service/ServiceList.xml"));
            ddlServiceList.DataSource = ds;
            ddlServiceList.DataBind();
        }
		private void adminDataBind()
		{
			txtRegServiceCode.Text="";
			// Reused as the out value for every row; each GetServiceName call sets it afresh
			// before the Dispatch test.
			string serviceCode = "";
			pkId=0;
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.GetRegServiceList();
			adminDataGrid.DataSource=ds;
			adminDataGrid.DataBind();

			foreach(DataGridItem item in adminDataGrid.Items)
			{
				confirm((LinkButton)item.FindControl("del"),"你确定要删除“"
					+((LinkButton)item.FindControl("del")).CommandArgument.ToString()+"”的注册服务吗？");
			
                //服务名称绑定
                item.Cells[1].Text = GetServiceName(Convert.ToInt32(item.Cells[1].Text), out serviceCode);

                //如果存在无服务(第一项)，则去掉
                DropDownList ddl = (DropDownList)(item.FindControl("isAllowService"));
                // Only rows already set to "0" keep that first choice.
                if (ddl.SelectedValue != "0")
                {
                    ddl.Items.RemoveAt(0);
                }

                //分派绑定
                LinkButton lb = (LinkButton)(item.FindControl("assign"));
                if (serviceCode == "Dispatch")
                {
                    // The row's id from cell 0 is passed to the client function
                    // selectServiceClass.
                    lb.Attributes["onclick"] = "javascript:selectServiceClass(" + item.Cells[0].Text + ");";
                }
                else
                {
                    lb.Enabled = false;
                }
			}
		}

        /// <summary>
        /// Reads the XML file again on every call, so once per grid row.
        /// </summary>
        private string GetServiceName(int serviceId, out string serviceCode)
        {
            serviceCode = "";
            DataSet ds = new DataSet();
            ds.ReadXml(Server.MapPath("~/Service/ServiceList.xml"));
            DataTable dt = ds.Tables[0];

            try
            {
                // The id is matched as a quoted string; when nothing matches, GetValue(0) throws
                // and the catch returns an empty name, as it does for any other failure.
                DataRow[] drs = dt.Select("[ServiceId] = '" + serviceId.ToString() + "'");
                DataRow dr = (DataRow)drs.GetValue(0); 
                if (dr != null)
                {
                    serviceCode = dr["ServiceCode"].ToString();
                    return dr["ServiceName"].ToString();
                } 
                else
                {
                    return string.Empty;
                }
                
            }
            catch
            {
                return string.Empty;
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
		private void InitializeComponent()
		{
			adminDataGrid.ItemCommand += new DataGridCommandEventHandler(this.editAdmin);
		}
		#endregion
		protected void add_Click(object sender, System.EventArgs e)
		{
			if(!checkItem())
			{
				alert ("服务注册码已存在，请确认！");
				return;
			}
			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// This lookup only supplies the table schema for NewRow; no existing row is taken from
			// it.
			ds=get.GetRegServiceListByPkId(pkId);
			DataRow dr;
			dr=ds.Tables[0].NewRow();
			dr["pkId"]=0;
			dr["serviceId"]=ddlServiceList.SelectedValue;
			dr["regServiceCode"]=txtRegServiceCode.Text.Trim();
			// New codes start allowed, with registration and audit times both set to now.
			dr["isAllowService"]=1;
			dr["regTime"]=System.DateTime.Now;
			dr["auditTime"] = System.DateTime.Now;
			modify.RegServiceList(dr);
			SetOperationLog("注册服务列表管理：添加","操作成功","添加注册服务："+txtRegServiceCode.Text+"<-->"+ddlServiceList.SelectedItem.Text);
			adminDataBind();
		}
		private bool checkItem()
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.GetRegServiceList();
			DataView dataview=new DataView();
			dataview.Table=ds.Tables[0];
			foreach(DataRowView row in dataview)
			{
				//如果服务注册号相同并且注册服务一样
				if(row["regServiceCode"].ToString().Trim()==txtRegServiceCode.Text.Trim()&& row["serviceId"].ToString()==ddlServiceList.SelectedValue)
				{
					return false;
				}
			}
			return true;
		}
		protected void ok_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem item in adminDataGrid.Items)
			{
				// Each row is saved separately by the id in cell 0.
				saveRow(Convert.ToInt32(item.Cells[0].Text),Convert.ToInt32(((DropDownList)item.FindControl("isAllowService")).SelectedItem.Value));
			}
			adminDataBind();
			SetOperationLog("注册服务列表管理：保存","操作成功","");
		}
		public void editAdmin(object sender,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			pkId= Convert.ToInt32(e.Item.Cells[0].Text);
			switch(e.CommandName)
			{
				case "del":
					// After binding, cell 1 holds the service name rather than its id; cells 1 and
					// 2 are used only for the log text.
					delRow(pkId,e.Item.Cells[1].Text,e.Item.Cells[2].Text);
					break;
			}
		}
		private void delRow(int pkId,string name,string name1)
		{
			DataAccess.DeleteData del=new DataAccess.DeleteData();
			del.RegServiceList(pkId);
			adminDataBind();
			SetOperationLog("注册服务列表管理：删除服务","操作成功","删除服务："+name+"<-->"+name1);
		}
		/// <summary>
		/// The pkId parameter hides the inherited member, so only the given row's allow flag is
		/// changed.
		/// </summary>
		private void saveRow(int pkId,int isAllowService)
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=get.GetRegServiceListByPkId(pkId);
			DataRow dr=ds.Tables["table"].Rows[0];
			dr["isAllowService"]=isAllowService;
			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			modify.RegServiceList(dr);
		}
	}
}
