/*
 * Maintains a grid of internal IP entries, each with sip1, sip2 and a start and end address. init
 * fills the grid, clears the form and puts ok in add mode. editGrade copies the clicked row's id
 * into pkId and then either loads that row into the form (switching ok to update) or deletes it.
 * ok_Click rejects exact duplicates, saves a new or edited row and logs the change; cancel_Click
 * returns the form to add mode.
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
	/// <summary>
	/// bigClass 的摘要说明。
	/// </summary>
	public class bigClass : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm grade;
		protected System.Web.UI.HtmlControls.HtmlAnchor departmentLink;
		protected System.Web.UI.WebControls.DataGrid dg;
		protected System.Web.UI.WebControls.TextBox sip1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox sip2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.TextBox ip1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox ip2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!authorizationAdmin("admin"))
				Response.Redirect("exceedPowers .htm");

			if (!this.IsPostBack)
			{
				init();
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
		}
		#endregion

		/// <summary>
		/// Runs on first load and again after every add, update and delete, so the grid is
		/// refreshed and the form is returned to add mode.
		/// </summary>
		private void init()
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=gd.LockIp();
			dg.DataSource=ds;
			dg.DataBind();
			
			ok.Text="添加";
			sip1.Text="";
			sip2.Text="";
			ip1.Text="";
			ip2.Text="";

            // Zero means no row is selected: ok_Click then saves a fresh row, and delRow skips the
            // delete.
            pkId = 0;

			if(sbwFunctionControle.IsSupportTasks()==true)
			{
				departmentLink.Visible=false;

			}
            cancel.Enabled = false;
            // Runs after each bind so that every delete link in the rebuilt grid asks for
            // confirmation.
            foreach (DataGridItem oItem in dg.Items)
            {
                confirm((LinkButton)oItem.FindControl("LinkButton2"), "你确定要删除此项吗？");
            }
		}
		

		protected void ok_Click(object sender, System.EventArgs e)
		{
            string sJS;
            // checkItem returns false only when another row already has the same four values.
            if (!checkItem())
            {
                sJS = "<script>alert('名称已存在，请重新输入！');</script>";
                Response.Write(sJS);
                return;
            }

			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// In add mode pkId is 0, and this table only supplies the columns for NewRow. In
			// update mode its first row is the one edited.
			ds=gd.LockIpByPkId(pkId);

			DataRow dr=ds.Tables["table"].NewRow();
			dr["pkId"]=0;

            // The mode is read from the button text, which editGrade sets to 更新 and which init and
            // cancel_Click reset to 添加.
            if (ok.Text == "更新")
            {
                dr = ds.Tables["table"].Rows[0];

                #region 记录操作日志

                // Old and new values are logged as sip1(sip2), e.g. A(B)-->C(D).
                string sBeforeValue = dr["sip1"].ToString() + "(" + dr["sip2"].ToString() + ")";
                string sModuleName = "内网IP地址管理：" + "更新内网IP地址管理";
                string sOperatorResult = "操作成功";
                string sDescription = "更新内网IP地址管理：" + sBeforeValue + "-->" + sip1.Text.Trim() + "("+sip2.Text.Trim()+")";
                SetOperationLog(sModuleName, sOperatorResult, sDescription);

                #endregion
            }
            else
            {
                #region 记录操作日志

                string sModuleName = "内网IP地址管理：" + "新增内网IP地址管理";
                string sOperatorResult = "操作成功";
                string sDescription = "新增内网IP地址管理：" + sip1.Text.Trim() + "(" + sip2.Text.Trim() + ")";
                SetOperationLog(sModuleName, sOperatorResult, sDescription);

                #endregion
            }

			dr["sip1"]=sip1.Text.Trim();
			dr["sip2"]=sip2.Text.Trim();
			// Each address is stored twice: once converted by ConvertString.stringToIp and once as
			// the trimmed text that was typed in.
			dr["ip1"]=ConvertString.stringToIp(ip1.Text.Trim());
			dr["ip2"]=ConvertString.stringToIp(ip2.Text.Trim());
			dr["ipString1"]=ip1.Text.Trim();
			dr["ipString2"]=ip2.Text.Trim();
            
			modify.LockIp(dr);

			init();
			pkId=0;
            
		}

		protected void editGrade(object sender, DataGridCommandEventArgs e)
		{
			// pkId is set before the switch, so both commands act on the clicked row. A
			// non-numeric first cell makes Convert.ToInt32 throw.
			pkId=Convert.ToInt32(e.Item.Cells[0].Text);

			
			switch (e.CommandName)
			{
				case "edit":
					cancel.Enabled=true;
					sip1.Text=e.Item.Cells[1].Text.Trim();
					sip2.Text=e.Item.Cells[2].Text.Trim();
					ip1.Text=e.Item.Cells[3].Text.Trim();
					ip2.Text=e.Item.Cells[4].Text.Trim();

					ok.Text="更新";
					break;

				case "del":
					delRow( e.Item.Cells[1].Text.Trim() );
					break;
			}
		}

		private void delRow(string name)
		{
            try
            {
                // With pkId 0 nothing is deleted or logged, but init still runs.
                if (pkId != 0)
                {
                    DataAccess.DeleteData dd = new DataAccess.DeleteData();
                    dd.LockIP(pkId);

                    #region 记录操作日志

                    string sModuleName = "内网IP地址管理：" + "删除内网IP地址管理";
                    string sOperatorResult = "操作成功";
                    string sDescription = "删除内网IP地址管理：" + name;
                    SetOperationLog(sModuleName, sOperatorResult, sDescription);

                    #endregion
                }
            }
            catch
            {
                // Any exception from the delete is reported as the row being linked to other data
                // and is logged as a failure.
                alert("此项数据已与其它数据相关联不能删除！");

                #region 记录操作日志

                string sModuleName = "内网IP地址管理：" + "删除内网IP地址管理";
                string sOperatorResult = "操作失败";
                string sDescription = "删除内网IP地址管理：" + name + "  [此项数据已与其它数据相关联不能删除]";
                SetOperationLog(sModuleName, sOperatorResult, sDescription);

                #endregion
            }
			init();
		}

		protected void cancel_Click(object sender, System.EventArgs e)
		{
			cancel.Enabled=false;
			sip1.Text="";
			sip2.Text="";
			ip1.Text="";
			ip2.Text="";

			ok.Text="添加";
		}

        /// <summary>
        /// Scans the bound grid, so it compares against the rows on screen, not the database. A
        /// match needs trimmed sip1, sip2, ip1 and ip2 all equal and an id other than pkId. Editing
        /// row 5 without changes passes because its own id equals pkId, while adding a copy of row
        /// 3 with pkId 0 fails.
        /// </summary>
        private bool checkItem()
        {
            foreach (DataGridItem di in dg.Items)
            {
                if (di.Cells[1].Text.Trim() == sip1.Text.Trim())
                {

                    if ((pkId.ToString() != di.Cells[0].Text.Trim() &&
                        di.Cells[2].Text.Trim() == sip2.Text.Trim() &&
                        di.Cells[3].Text.Trim() == ip1.Text.Trim() &&
                        di.Cells[4].Text.Trim() == ip2.Text.Trim()))
                    {
                        return false;
                    }
                }
            };

            return true;
        }

		
	}
}
