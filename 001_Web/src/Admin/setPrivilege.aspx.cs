/*
 * Builds the authorization tree for one menu: the menuId and pSet request values go into hidden
 * fields, the menu's privilege settings are loaded, and each "name=value" pair in pSet becomes a
 * tree node whose text is a label plus an HTML select. An empty pSet writes a script that closes
 * the window instead.
 */
namespace web.Admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	/// 功能：设置菜单的权限
	/// </summary>
	public class setPrivilege : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.TreeView treeView;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
		protected string title;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				//菜单id号
				Hidden1.Value = menuId.ToString();
				//权限字符串
				Hidden2.Value = privilegeStr;
				//数据库查处该菜单的权限设置
				TemplatePrivilegeSet tmpPriSet = new TemplatePrivilegeSet();
				DataSet dsPriSet = tmpPriSet.GetTemplatePrivilegeSet();
				DataView priSetDRV = tmpPriSet.GetNodesPrivilegeSetByMenuId(menuId,dsPriSet);
                title = tmpPriSet.GetMenuNameByMenuId(menuId) + "授权";
				// Example: "a=1|b=2" yields "a=1" and "b=2", each split on '=' into a name and its
				// current value.
				string[] tmpPri = Hidden2.Value.Trim().Split(new char[]{'|'},StringSplitOptions.RemoveEmptyEntries);
				if (tmpPri.Length == 0)
				{
					Response.Write("<script>window.close();</script>");
					return;
				}
				for(int i = 0;i < tmpPri.Length;i++)
				{
					string[] tmpPriArray = tmpPri[i].Split('=');
					// Narrows the view to this privilege's setting row; single quotes are doubled
					// for the filter expression.
					priSetDRV.RowFilter = "privilegeName='" + tmpPriArray[0].Replace("'", "''") + "'";
					TreeNode tN = new TreeNode();
					tN.ShowCheckBox = false;
					tN.Checked = false;
					tN.Value = tmpPriArray[0];
					// A "javascript:" link keeps a node click from navigating.
					tN.NavigateUrl = "javascript:";
					tN.Text = this.SetNodeText(menuId,priSetDRV,tmpPriArray[0],tmpPriArray[1]);
					treeView.Nodes.Add(tN);
				}
			}

		}

		private string SetNodeText(int menuId,DataView drv, string privilegeName,string privilegeValue)
		{
			string node_Text = string.Empty;
			// Only a "select" setting, compared trimmed and case-insensitively, produces text;
			// other types give an empty label.
			if (drv[0]["showType"].ToString().ToLower().Trim() == "select")
			{
				node_Text = drv[0]["nameRemark"].ToString() + "<select id=\"" + privilegeName + "\" onchange=\"changeValue(this.id,this.options[this.selectedIndex].value)\">";
				string[] accreditOption = drv[0]["accreditRemark"].ToString().Split(new char[]{'|'});
				string[] accreditValue = drv[0]["accreditValue"].ToString().Split(new char[]{'|'});
				int j = 0;
				for (int k = 0;k < accreditOption.Length;k++)
				{
					// accreditRemark and accreditValue are parallel '|' lists. An option is
					// selected when its value equals the current one or, before any match, when it
					// is the second option, except for canAuditContribute. With values "0|1|2",
					// current "0" selects only the first; current "5" makes the second the
					// default.
					if ((j == 0 && k == 1 && privilegeName != "canAuditContribute")|| privilegeValue == accreditValue[k].Trim())
					{
						node_Text = node_Text + "<option selected value=" + accreditValue[k].Trim() + ">" + accreditOption[k].Trim() + "</option>";
						j = 1;
					}
					else
					{
						node_Text = node_Text + "<option value=" + accreditValue[k].Trim() + ">" + accreditOption[k].Trim() + "</option>";
					}
				}
				node_Text = node_Text + "</select>";
			}
			return node_Text;
		}

		private int menuId
		{
			get
			{
				try
				{
					// A missing or non-numeric menuId gives -1.
					return Convert.ToInt32(Request.Params["menuId"].ToString());
				}
				catch
				{
					return -1;
				}
			}
		}

		
		private string privilegeStr
		{
			get
			{
				try
				{
					return Request.Params["pSet"].ToString();
				}
				catch
				{
					return "";
				}
			}
		}

		private int userId
		{
			get
			{
				try
				{
					return Convert.ToInt32(Request.Params["userId"].ToString());
				}
				catch
				{
					return -1;
				}
			}
		}
	}
}
