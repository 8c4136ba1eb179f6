/*
 * Builds and caches, in static fields shared by every instance, the template privilege data and
 * the controls made from it. GetTemplatePrivilegeSet loads the privilege DataSet once.
 * privilegeTable then walks the template list and, for each template that has privilege rows,
 * calls SetNodes to get a list of TreeNodes and a string of default values. The default-value
 * string is stored in outputTable under the template id. The menu helpers map a menu id to its
 * template id or menu name, and menu 0 always maps to template 5.
 */
using System;
using System.Data;

using DataAccess;

using System.Web.UI.WebControls;
using System.Collections;

namespace web
{
	/// <summary>
	/// TemplatePrivilegeSet 的摘要说明。
	/// </summary>
	public class TemplatePrivilegeSet
	{
        /// <summary>
        /// 稿件状态1
        /// </summary>
        public enum ContributeAudit
        {
			//稿件状态",	待审核|0	 审核通过|1	 未通过|2	 拒绝|3 暂时锁定|4	 编辑中|5"
            forAuditing,
            audited,
            notAudit,
            rejected,
            locked,
            onEdit
        }
        /// <summary>
        /// 稿件状态2
        /// </summary>
		public enum NewsAudit
		{
			forAuditing,//待审核
			audited,		//已审核
		}
		/// <summary>
        /// 稿件状态3
		/// </summary>
		public enum Top
		{
			noTop,//未置顶
			top,		//置顶
		}
		/// <summary>
        /// 稿件状态4
		/// </summary>
		public enum Recommand
		{
			noRecomend,//未推介显示
			recommend,		//已推介显示
		}
		
		/// <summary>
		/// Filled on the first call to GetTemplatePrivilegeSet and reused for the life of the
		/// process; nothing in this class resets it.
		/// </summary>
		private static DataSet privilegeSet;
		/// <summary>
		/// Maps a template id string to the default-value string from SetNodes; it is assigned only
		/// inside privilegeTable, so it stays null until that method has run once.
		/// </summary>
		public static Hashtable outputTable;
		/// <summary>
		/// An empty list counts the same as null in privilegeTable, so an empty result is rebuilt
		/// on the next call.
		/// </summary>
		private static ArrayList privileges;
	    
		public TemplatePrivilegeSet()
		{
		}
		public DataSet GetTemplatePrivilegeSet()
		{
			if (privilegeSet==null)
			{
				GetData gd=new GetData();
				privilegeSet=gd.GetTemplatePrivilegeSet();
			}
			return privilegeSet;
		}
		/// <summary>
		/// An unknown menu gives templateId -1 from GetTemplateIdByMenuId, so the filter becomes
		/// "templateId = -1".
		/// </summary>
		public DataView GetNodesPrivilegeSetByMenuId(int menuId, DataSet templatePrivilegeSet)
		{
			DataView dv = new DataView();
			int templateId = -1;
            if (menuId != 0)
            {	//0:标识新增稿件
                templateId = GetTemplateIdByMenuId(menuId);
            }
            else
            {
                templateId = 5;
            }
			// A new DataView is used, so the filter set here does not change the table's
			// DefaultView used by privilegeTable.
			dv.Table = templatePrivilegeSet.Tables[0];
			dv.RowFilter = "templateId = " + templateId;
			return dv;
		}
		/// <summary>
		/// Returns the templateId of the first matching row, or -1 when the menu has none; the cast
		/// needs that column to hold an Int32.
		/// </summary>
		public int GetTemplateIdByMenuId(int menuId)
		{
            if (menuId == 0)
            {	//0:标识弹出窗口
                return 5;
            }
			GetData gd = new GetData();
			DataSet dsTemplateByMenuId = gd.GetTemplateByMenuId(menuId);
			if(dsTemplateByMenuId.Tables[0].Rows.Count != 0)
			{
				return (int)dsTemplateByMenuId.Tables[0].Rows[0]["templateId"];
			}
			return -1;
		}
		public string GetMenuNameByMenuId(int menuId)
		{
			GetData gd = new GetData();
			DataSet dsTemplateByMenuId = gd.GetTemplateByMenuId(menuId);
			if(dsTemplateByMenuId.Tables[0].Rows.Count != 0)
			{
				return dsTemplateByMenuId.Tables[0].Rows[0]["menuName"].ToString();
			}
			// Returned when no row matches, which includes menu 0 when no such menu exists.
			return "弹出窗口";
		}
		public ArrayList privilegeTable()
		{
			if ((privileges == null) || (privileges.Count == 0))
			{
				ArrayList nodesCollection = new ArrayList();
				Hashtable outputCollection = new Hashtable();
				GetData gd = new GetData();
				DataSet dsTemplate = gd.Template();
				DataView dvTemplate= dsTemplate.Tables[0].DefaultView;
				DataSet dsPrivilegeSet = GetTemplatePrivilegeSet();
				DataView dvPrivilegeSet = dsPrivilegeSet.Tables[0].DefaultView;
				// With no privilege rows, privileges becomes an empty list, so the guard above
				// makes the queries run again on the next call.
				if (dvPrivilegeSet.Count != 0)
				{
					foreach(DataRowView drv in dvTemplate)
					{
						// This copies only the reference, so the RowFilter below is set on the
						// table's DefaultView itself and keeps the last template's filter after
						// the loop.
						DataView dvPrivilege = dvPrivilegeSet;
                        string templateId = drv["pkId"].ToString();
                        dvPrivilege.RowFilter = "templateId=" + templateId;
						if (dvPrivilege.Count != 0) 
						{
							string outputStr =  string.Empty;
							ArrayList nodeCollection = new ArrayList();
							nodeCollection = this.SetNodes(templateId, dvPrivilege, ref outputStr);
							nodesCollection.Add(nodeCollection);
							// Hashtable.Add throws if the template table returns the same pkId
							// twice.
							outputCollection.Add(templateId, outputStr);
						}
					}
				}
				privileges = nodesCollection;
				outputTable = outputCollection;
			}
			return privileges;
		}
		private ArrayList SetNodes( string templateId, DataView dvPrivilege, ref string outStr)
		{
			ArrayList pn = new ArrayList();
			foreach(DataRowView drv in dvPrivilege)
			{
                string captain = string.Empty;
                if (drv["showType"].ToString().ToLower() == "select")
                {
                    TreeNode tn = new TreeNode();
                    tn.ShowCheckBox = false;
                    tn.Checked = false;
                    tn.NavigateUrl = "http://#";
                    tn.Value = drv["privilegeName"].ToString() + "@menuId";
                    captain = drv["nameRemark"] + @"<select id=""" + drv["privilegeName"].ToString() + @"@menuId"" onchange=""changeValue(this.id, @menuId, this.options[this.selectedIndex].value)"">";
                    // These are parallel '|'-separated lists, and accreditValue must have at least
                    // as many entries as accreditRemark.
                    string[] accreditRemark = drv["accreditRemark"].ToString().Split('|');
                    string[] accreditValue = drv["accreditValue"].ToString().Split('|');
                    int existSelect = 0;
                    for (int i = 0; i < accreditRemark.Length; i++)
                    {
                        // Index 1 is preselected for every privilege except canAuditContribute.
                        // For example, remarks "A|B" with values "0|1" give option 1 "B" selected.
                        // canAuditContribute gets no selected attribute, so the browser shows its
                        // first option.
                        if ((existSelect == 0)
                            && (i == 1)
                            && (drv["privilegeName"].ToString().Trim() != "canAuditContribute"))
                        {
                            captain += "<option selected value=" + accreditValue[i].Trim() + ">" + accreditRemark[i].Trim() + "</option>";
                            existSelect = 1;
                        }
                        else
                        {
                            captain += "<option value=" + accreditValue[i].Trim() + ">" + accreditRemark[i].Trim() + "</option>";
                        }
                    }
                    captain += "</select>";
                    tn.Text = captain;
                    pn.Add(tn);

                    // The recorded default matches the option shown: value 0 for
                    // canAuditContribute and value 1 otherwise. Each entry is appended as
                    // name@menuId=value|, and a list with one entry makes accreditValue[1] throw.
                    if (drv["privilegeName"].ToString().Trim() == "canAuditContribute")
                    {
                        outStr += drv["privilegeName"].ToString().Trim() + "@menuId" + "=" + accreditValue[0] + "|";
                    }
                    else
                    {
                        outStr += drv["privilegeName"].ToString().Trim() + "@menuId" + "=" + accreditValue[1] + "|";
                    }
                }
			}
			return pn;
		}
	}
}
