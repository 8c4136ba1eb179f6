/*
 * Lets an administrator assign menu permissions to one user, chosen by the first query-string
 * value. On first load, menu() fills ds with the menu table and moduleInit() fills moduleAssign
 * with the user's stored assignments. InitTree then builds the TreeView from parentId links and
 * checks the assigned menus. BindTreeNode hangs privilege nodes under leaf menus; each node's text
 * is an HTML select, and the chosen values build up in selNames as "nameMenuId=value|" pairs that
 * end up in Hidden1. On save, checkTree rejects any checked node under an unchecked one; otherwise
 * the posted Hidden2 pairs are parsed, and visited menus are deleted and re-inserted with their
 * privilege strings, then logged.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using DataAccess;

namespace web.Admin
{
    public class accredit : AdminPageBase
    {
        /// <summary>
        /// Protected control fields bind to the markup controls with the same IDs;
        /// InitializeComponent wires nothing.
        /// </summary>
        protected Label userName;
        protected TreeView treeMenu;
        protected Label checkLabel;
        protected Button selectTrue;
        protected Button selectFalse;
        protected Button checkButton;
        protected HyperLink HyperLink1;
        protected HyperLink HyperLink2;
        protected HtmlInputHidden Hidden1;
        protected HtmlInputHidden Hidden2;
        /// <summary>
        /// Holds the menu table named "table" (pkId, parentId, name) after menu();
        /// checkButton_Click later replaces it with module-assign data.
        /// </summary>
        protected DataSet ds;
        /// <summary>
        /// Rows keyed by menuId; privilegeSet holds "name=value|name=value" text that
        /// GetModuleParams parses.
        /// </summary>
        protected DataSet moduleAssign;
        /// <summary>
        /// Path of node texts joined by "--&gt;", built up while checkTree walks so the error names
        /// the offending branch.
        /// </summary>
        protected string errorMessage;
        /// <summary>
        /// One blank row from the module-assign table, created in checkButton_Click;
        /// addModuleAssign overwrites and saves it for each menu, so it must exist before
        /// addCheckMenu runs.
        /// </summary>
        protected DataRow row;

        /// <summary>
        /// Starts null; appending to null in C# yields just the appended text, so the first pair
        /// needs no special case.
        /// </summary>
        private string selNames;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any control handling.
            authorizationAdmin();
            if (!IsPostBack)
            {
                // Parameters are read by position, not name, so their order in the URL matters; a
                // non-numeric first value throws here.
                int pkId = Convert.ToInt32(Request.QueryString[0]);
                string name = Convert.ToString(Request.QueryString[1]);
                if (name.Trim() == "admin")
                { name = "默认注册用户权限"; }
                else { name = "用户帐号：" + name; }
                userName.Text = HttpUtility.HtmlEncode(name);
                // Order is required: InitTree reads both ds and moduleAssign, and BindTreeNode
                // reads ds and fills selNames.
                menu();
                moduleInit(pkId);
                // Root parentId is 0 because menu() turned null parentIds into 0.
                InitTree(treeMenu.Nodes, 0);
                TemplatePrivilegeSet templatePrivilegeSet = new TemplatePrivilegeSet();
                DataSet templatePrivilege = templatePrivilegeSet.GetTemplatePrivilegeSet();
                BindTreeNode(treeMenu.Nodes, templatePrivilege);
                this.checkButton.Attributes["onclick"] += "javascript:setValues();";
                treeMenu.Attributes["onclick"] = "javascript:OnTreeNodeChecked()";
            }

        }
        /// <summary>
        /// 为树节点设置权限信息
        /// </summary>
        /// <param name="Nds"></param>
        /// <param name="nodeTable"></param>
        private void GenerateTreeNodes(TreeNodeCollection Nds, ArrayList nodeTable)
        {
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            foreach (TreeNode nd in Nds)
            {
                dv.RowFilter = "pkId=" + nd.Value;
                // The leaf test matches a childless node that has a tree parent and whose menu row
                // is not top-level, or the node with value "0"; dv[0] throws if the node's id has
                // no menu row.
                if ((nd.ChildNodes.Count == 0 && nd.Parent != null && dv[0]["parentId"].ToString() != "0") || nd.Value == "0")
                {
                    TreeNode nd1 = new TreeNode();
                    SetNodesPrivilege(nd, Convert.ToInt32(nd.Value), nodeTable, nd.Text, nd1);
                }
                else { GenerateTreeNodes(nd.ChildNodes, nodeTable); }
            }
            // Drops the trailing '|'; when selNames is null or empty, Remove throws and the raw
            // value is kept. Each recursion level assigns it, so the outermost call's value
            // stands.
            try { Hidden1.Value = selNames.Remove(selNames.Length - 1, 1); }
            catch { Hidden1.Value = selNames; }
        }
        private void SetNodesPrivilege(TreeNode parentNode, int menuId, ArrayList nodeTable, string nodeText, TreeNode nd1)
        {
            TemplatePrivilegeSet templatePrivilegeSet = new TemplatePrivilegeSet();
            int templateId = templatePrivilegeSet.GetTemplateIdByMenuId(menuId);
            ArrayList outputTable = (ArrayList)nodeTable[0];
            for(int i=0;i<10;i++)
            {
                nd1 = (TreeNode)outputTable[0];
                TreeNode nd = new TreeNode();
                nd.ToolTip = "l";
                nd.ShowCheckBox = nd1.ShowCheckBox.Value;
                nd.Checked = nd1.Checked;
                nd.NavigateUrl = "javascript:";
                // The "@menuId" placeholder in the template node is replaced by this menu's id in
                // both value and text.
                nd.Value = nd1.Value.Replace("@menuId", menuId.ToString());
                nd.Text = nd1.Text.Replace("@menuId", menuId.ToString());

                parentNode.ChildNodes.Add(nd);
            }
            // Appends the template's default pairs, taken from the static outputTable by template
            // id, with the same placeholder substitution.
            selNames=selNames+TemplatePrivilegeSet.outputTable[templateId.ToString()].ToString().Replace("@menuId", menuId.ToString());
            Response.Flush();   
        }
        /// <summary>
        /// 绑定菜单树
        /// </summary>
        private void menu()
        {
            DataSet mybinddata = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            //绑定系统树菜单
            if (IsEqualAdmin == 1)
            {
                mybinddata = getData.Accredit();
            }
            else{mybinddata = getData.Accredit(AdminId);}

            DataRowCollection rows = mybinddata.Tables["table"].Rows;
            // Null parentIds become 0 so top-level rows match InitTree's "ParentId=0" filter and
            // the parentId != "0" tests.
            foreach (DataRow row in rows)
            { if (row.IsNull("parentId")) row["parentId"] = 0; }

            // When SupportASP() is not 1, the row with that one name is left out. Clone copies the
            // schema, including the table name "table", so later lookups by name still work.
            if (sbwFunctionControle.SupportASP() != 1)
            {
                DataRow[] rowArray = mybinddata.Tables[0].Select("name<>'子站投稿'");
                ds = new DataSet();
                DataTable dt = mybinddata.Tables[0].Clone();
                dt.Clear();
                foreach (DataRow r in rowArray)
                {
                    dt.ImportRow(r);
                }
                ds.Tables.Add(dt);
            }
            else
            {
                ds = mybinddata;
            }
        }
        /// <summary>
        /// 节点初始化
        /// </summary>
        /// <param name="pkId"></param>
        private void moduleInit(int pkId)
        {
            moduleAssign = new DataSet();
            DataAccess.GetData getData = new DataAccess.GetData();
            moduleAssign = getData.ModuleAssignByusersId(pkId);
        }
        /// <summary>
        /// 初始化树菜单
        /// </summary>
        /// <param name="Nds"></param>
        /// <param name="parentId"></param>
        private void InitTree(TreeNodeCollection Nds, int parentId)
        {
            DataView dv = new DataView();
            TreeNode nd;
            DataView dvModule = new DataView();
            dvModule.Table = moduleAssign.Tables["table"];
            dv.Table = ds.Tables["table"];
            // Children of parentId sorted by pkId, so siblings appear in id order.
            dv.RowFilter = "ParentId=" + parentId.ToString();
            dv.Sort = "pkId";
            foreach (DataRowView drv in dv)
            {
                nd = new TreeNode();
                dvModule.RowFilter = "menuId=" + drv["pkId"].ToString();
                // The node is checked if at least one stored assignment row exists for this menu.
                foreach (DataRowView drModule in dvModule) 
                {   nd.Checked = true; }
                nd.Value = drv["pkId"].ToString();
                nd.Text = drv["name"].ToString();
                nd.NavigateUrl = "javascript:";
                Nds.Add(nd);
                // A row with pkId 0 would otherwise filter on ParentId=0, re-add every top-level
                // row and recurse without end.
                if (drv["pkId"].ToString() != "0")
                {
                    InitTree(nd.ChildNodes, Convert.ToInt32(nd.Value));
                }
            }
        }
        /// <summary>
        /// //判断树节点选择是否正常
        /// </summary>
        /// <param name="Nds">树节点集合</param>
        private void checkTree(TreeNodeCollection Nds)
        {
            bool check;
            foreach (TreeNode nd in Nds)
            {
                // Each top-level node resets errorMessage to its own text, so reported paths start
                // at the root.
                check = nd.Checked;
                errorMessage = nd.Text;
                
                if (nd.ChildNodes.Count != 0)
                {
                    checkTree(nd.ChildNodes, check);
                }
            }
        }
        private void checkTree(TreeNodeCollection Nds, bool check)
        {
            bool ck;
            foreach (TreeNode nd in Nds)
            {
                ck = nd.Checked;
                // A checked node under an unchecked parent is an error. Example: unchecked "A"
                // with checked child "B" reports "A-->B". The break stops the remaining siblings,
                // but other branches are still checked and the label stays visible, so the save is
                // skipped.
                if (check == false)
                {
                    if (ck == true)
                    {
                        nd.Expanded = true;
                        checkLabel.Visible = true;
                        errorMessage = errorMessage + "-->" + nd.Text;
                        // In C# source, "\\n\\r" is literal backslash text, which becomes a line
                        // break inside the JavaScript alert string.
                        string errormessage = "在节点“" + errorMessage + "”处权限设置错误！\\n\\r因为它在上级没有选择的情况下选中权限，请重新设置！";
                        checkLabel.Text = "在节点“" + errorMessage + "”处权限设置错误！<br>因为它在上级没有选择的情况下选中权限，请重新设置！";
                        string str1 = "<script>alert('" + errormessage + "')</script>";
                        Response.Write(str1);
                        break;
                    }

                }
                // Children are compared with this node's own checked state; errorMessage is saved
                // and restored so a path names only ancestors.
                if (nd.ChildNodes.Count != 0)
                {
                    string s = errorMessage;
                    errorMessage = errorMessage + "-->" + nd.Text;
                    checkTree(nd.ChildNodes, ck);
                    errorMessage = s;
                }
            }
        }

        /// <summary>
        /// 选择或反选树结点
        /// </summary>
        /// <param name="Nds"></param>
        /// <param name="check"></param>
        private void selectAll(TreeNodeCollection Nds, bool check)
        {
            foreach (TreeNode nd in Nds)
            {
                // Only nodes whose ShowCheckBox was never set are toggled; privilege nodes set it
                // to false, so their state is untouched.
                if (nd.ShowCheckBox==null )
                {
                    nd.Checked = check;
                }
                if (nd.ChildNodes.Count != 0)
                {
                    selectAll(nd.ChildNodes, check);
                }
            }
        }
        /// <summary>
        /// 绑定右边的树结点
        /// </summary>
        /// <param name="Nds"></param>
        /// <param name="prililegeSet"></param>
        private void BindTreeNode(TreeNodeCollection Nds, DataSet prililegeSet)
        {
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            foreach (TreeNode nd in Nds)
            {
                dv.RowFilter = "pkId=" + nd.Value;
                // Same leaf test as GenerateTreeNodes. A childless top-level menu gets no
                // privilege nodes because nd.Parent is null.
                if ((nd.ChildNodes.Count == 0 && nd.Parent != null && dv[0]["parentId"].ToString() != "0") || nd.Value == "0")
                {
                    addNodesPrivilege(nd.ChildNodes, Convert.ToInt32(nd.Value), prililegeSet);
                }
                else { BindTreeNode(nd.ChildNodes, prililegeSet); }
            }
            try { Hidden1.Value = selNames.Remove(selNames.Length - 1, 1); }
            catch { Hidden1.Value = selNames; }
        }


        private void addNodesPrivilege(TreeNodeCollection parentNode, int menuId, DataSet prililegeSet)
        {
            TemplatePrivilegeSet templatePrivilegeSet=new TemplatePrivilegeSet();
            // Privilege definitions for this menu, taken from the template set loaded in
            // Page_Load.
            DataView dv = templatePrivilegeSet.GetNodesPrivilegeSetByMenuId(menuId,prililegeSet);
            
             //获得每个栏目对应的权限设置
            Hashtable modulePrivilegeSetTable = GetModuleParams(menuId);
            
            for (int i = 0; i < dv.Count; i++)
            {
                string privilegeValue = dv[i]["privilegeName"].ToString();
                string privilegeName = dv[i]["nameRemark"].ToString();
                string accreditValue = dv[i]["accreditValue"].ToString();
                string accreditRemark = dv[i]["accreditRemark"].ToString();
                string showType = dv[i]["showType"].ToString();
                TreeNode nd = new TreeNode();
               
                nd.ShowCheckBox = false;
                nd.Checked = false;
                // The key is the privilege name plus the menu id, e.g. "canAuditContribute" and 12
                // give "canAuditContribute12". The same key is the select id and the Hidden2 key
                // read by SetNodePrivilegeStr.
                nd.Value = privilegeValue + menuId.ToString();
                nd.NavigateUrl = "javascript:";

                // With stored values, every privilege of the menu must be present in the stored
                // set; a missing one returns null and ToString throws.
                if (modulePrivilegeSetTable.Count != 0)
                {
                    nd.Text = SetNodeText(menuId, privilegeName, privilegeValue, accreditRemark, accreditValue, modulePrivilegeSetTable[privilegeValue].ToString(),showType);
                    
                }
                else
                {
                    nd.Text = SetNodeText(menuId, privilegeName, privilegeValue, accreditRemark, accreditValue, showType);
                }
                
                parentNode.Add(nd);
            }
        }
        private string SetNodeText(int menuId,string privilegeName,string privilegeValue,string accreditRemark,
            string accreditValue ,string modulePrivilegeValue,string showType)
        {
            string nodeText = string.Empty;
                // The 7-argument overload always renders a select and ignores showType.
                nodeText = privilegeName + "<select id=\"" + privilegeValue + menuId.ToString() + "\" onchange=\"changeValue(this.id," + menuId.ToString() + ", this.options[this.selectedIndex].value)\">";
                // Labels and values are matched by index, so accreditValue needs at least as many
                // '|' parts as accreditRemark.
                string[] accredit = accreditRemark.Split('|');
                string[] valueArray = accreditValue.Split('|');
                int foundSelect = 0;
                for (int j = 0; j < accredit.Length; j++)
                {
                    // Case-insensitive match against the stored value; only the first match is
                    // marked selected. Example: values "0|1|2" with stored "1" select the second
                    // option.
                    if (valueArray[j].Trim().ToLower() == modulePrivilegeValue.Trim().ToLower() && foundSelect==0)
                    { nodeText = nodeText + "<option selected value=" + valueArray[j].Trim() + ">" + accredit[j].Trim() + "</option>"; foundSelect = 1; }
                    else
                    { nodeText = nodeText + "<option value=" + valueArray[j].Trim() + ">" + accredit[j].Trim() + "</option>"; }
                }
                nodeText = nodeText + "</select>";
                // With no match, the first value is recorded, which is also what the browser shows
                // when no option is marked selected.
                if (foundSelect == 1)
                {
                    selNames = selNames + privilegeValue + menuId.ToString() + "=" + modulePrivilegeValue + "|";
                }
                else
                {
                    selNames = selNames + privilegeValue + menuId.ToString() + "=" + valueArray[0] + "|";
                }
            return nodeText;
        }
        private string SetNodeText(int menuId, string privilegeName, string privilegeValue, string accreditRemark,
            string accreditValue, string showType)
        {
            string nodeText = string.Empty;
            // For any showType other than "select", the method returns empty text and adds nothing
            // to selNames.
            if (showType.ToLower().Trim() == "select")
            {
                nodeText = privilegeName + "<select id=\"" + privilegeValue + menuId.ToString() + "\" onchange=\"changeValue(this.id," + menuId.ToString() + ", this.options[this.selectedIndex].value)\">";
                string[] accredit = accreditRemark.Split('|');
                string[] valueArray = accreditValue.Split('|');
                int foundSelect = 0;
                for (int j = 0; j < accredit.Length; j++)
                {
                    // The default pre-selects the second option (index 1). For canAuditContribute,
                    // no option is marked, so the first one shows.
                    if (foundSelect == 0 && j == 1 && privilegeValue!="canAuditContribute")
                    { nodeText = nodeText + "<option selected value=" + valueArray[j].Trim() + ">" + accredit[j].Trim() + "</option>"; foundSelect = 1; }
                    else
                    { nodeText = nodeText + "<option value=" + valueArray[j].Trim() + ">" + accredit[j].Trim() + "</option>"; }
                }
                nodeText = nodeText + "</select>";
                // What is recorded mirrors the option shown, so valueArray needs at least two
                // parts for every privilege except canAuditContribute.
                if (privilegeValue == "canAuditContribute")
                {
                    selNames = selNames + privilegeValue + menuId.ToString() + "=" + valueArray[0] + "|";
                }
                else
                {
                    selNames = selNames + privilegeValue + menuId.ToString() + "=" + valueArray[1] + "|";
                }
            }
            return nodeText;
        }
        /// <summary>
        /// 获得某一栏目预设的参数设置
        /// </summary>
        /// <param name="menuId">栏目Id</param>
        /// <returns></returns>
        private Hashtable GetModuleParams(int menuId)
        {
            Hashtable hp = new Hashtable();

            DataView dv = new DataView();
            dv.Table = moduleAssign.Tables["table"];
            // Only the first matching row is used when several exist for the menu.
            dv.RowFilter = "menuId=" + menuId.ToString();
            if (dv.Count != 0)
            {
                string privilegeSet = dv[0]["privilegeSet"].ToString();
                if (privilegeSet.Trim() != string.Empty)
                {
                    // Example: "canA=1|canB=0" gives canA→1 and canB→0. A part without '=' throws
                    // IndexOutOfRange, and a repeated name makes Hashtable.Add throw.
                    string[] privilegeSetArray = privilegeSet.Split('|');
                    string[] _privilegeSet = new string[2];

                    foreach (string s in privilegeSetArray)
                    {
                        _privilegeSet = s.Split('=');
                        hp.Add(_privilegeSet[0], _privilegeSet[1]);
                    }
                }
            }
            return hp;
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

        protected void checkButton_Click(object sender, EventArgs e)
        {
            // Hiding the label first turns it into the flag that checkTree sets when it finds an
            // error.
            checkLabel.Visible = false;
            checkTree(treeMenu.Nodes);
            if (checkLabel.Visible == false)
            {
                int usersId = Convert.ToInt32(Request.QueryString[0]);
                DataAccess.GetData getData = new DataAccess.GetData();
                // From here ds no longer holds the menu table; it is used only to create the row
                // that addModuleAssign fills.
                ds = getData.ModuleAssignByusersId(0);
                row = ds.Tables["table"].NewRow();

                TemplatePrivilegeSet templatePrivilegeSet = new TemplatePrivilegeSet();
                DataSet prililegeSet = templatePrivilegeSet.GetTemplatePrivilegeSet();
                //获得当前页面树的所有节点权限
                Hashtable allNodesPrivilege=GetAllNodesPrivilege();
                string ss="";
                // ss collects "<br>menu：privileges" text for the operation log.
                addCheckMenu( prililegeSet, allNodesPrivilege, treeMenu.Nodes, usersId,ref ss);

                // The query-string name is HTML-encoded before it goes into the log text.
                SetOperationLog("普通用户管理：授权", "操作成功", "授权：" + HttpUtility.HtmlEncode(Request.QueryString[1]) + ss);
                string str1 = "<script>alert(\"恭喜您，权限分配成功！\")</script>";
                Response.Write(str1);
                str1 = "<script>window.close();</script>";
                Response.Write(str1);
            }
        }
        private void deleteMenu(int usersId, int menuId)
        {
            DataAccess.DeleteData deleteData = new DataAccess.DeleteData();
            deleteData.ModuleAssign(usersId, menuId);
        }
        private void addCheckMenu(DataSet prililegeSet, Hashtable allNodesPrivilege, TreeNodeCollection Nds, int usersId,ref string str)
        {
            int menuId;
            foreach (TreeNode nd in Nds)
            {
                // Values that are not numbers, such as privilege node keys, become -2; deleteMenu
                // is still called with that id.
                menuId = -2;
                try
                {
                    menuId = Convert.ToInt32(nd.Value);
                }
                catch { menuId = -2; }
                // Deleting before inserting makes a save replace the earlier assignment; visited
                // unchecked menus end up with none.
                deleteMenu(usersId, menuId);
                bool subHaveCheck = false;
                if (nd.Checked)
                {
                    string privilegeStr=string.Empty;
                    foreach (TreeNode ndSub in nd.ChildNodes)
                    {
                        // The first child that is a privilege node (ShowCheckBox explicitly false,
                        // no children) triggers one string covering all the menu's privileges, so
                        // the loop breaks.
                        if (ndSub.ShowCheckBox == false && ndSub.ShowCheckBox != null&&ndSub.ChildNodes.Count==0)
                        {
                            TemplatePrivilegeSet templatePrivilegeSet=new TemplatePrivilegeSet();
                            DataView dv= templatePrivilegeSet.GetNodesPrivilegeSetByMenuId(Convert.ToInt32( nd.Value),prililegeSet);
                            //遍历当前栏目的节点权限
                            privilegeStr = SetNodePrivilegeStr(dv, allNodesPrivilege, Convert.ToInt32(nd.Value));
                            subHaveCheck = true;
                            break;
                        }
                    }
                    // A checked menu with no privilege children is saved with an empty privilege
                    // string.
                    addModuleAssign(usersId, Convert.ToInt32(nd.Value), privilegeStr);
                    str = str + "<br>" + nd.Text + "：" + privilegeStr;//记录LOG
                }
                // Recursion is skipped once a privilege string is built, so those privilege nodes
                // are not visited as menus.
                if (nd.ChildNodes.Count != 0 && subHaveCheck == false)
                {
                    addCheckMenu(prililegeSet, allNodesPrivilege, nd.ChildNodes, usersId, ref str);
                }
            }
        }
        /// <summary>
        /// 将当前栏目所有的筛选结果组合起来
        /// </summary>
        /// <param name="nodePrivileges"></param>
        /// <param name="allNodePrivilege"></param>
        /// <param name="menuId"></param>
        /// <returns></returns>
        private string SetNodePrivilegeStr(DataView nodePrivileges, Hashtable allNodePrivilege,int menuId)
        {
            string privilege = string.Empty;
            for (int i = 0; i < nodePrivileges.Count; i++)
            {
                // Example: privilege rows canA and canB for menu 12 with Hidden2
                // "canA12=1|canB12=0|" give "canA=1|canB=0". A key missing from the table yields
                // null, and ToString throws.
                privilege = privilege + nodePrivileges[i]["privilegeName"].ToString() + "=" + allNodePrivilege[nodePrivileges[i]["privilegeName"].ToString()+menuId.ToString()].ToString() + "|";
            }
            // Needs at least one privilege row; with none, Remove(-1) throws.
            privilege = privilege.Remove(privilege.Length - 1, 1);
            return privilege;
        }
        /// <summary>
        /// 获得当前栏目树的所有节点权限
        /// </summary>
        /// <returns></returns>
        private Hashtable GetAllNodesPrivilege()
        {
            Hashtable allNodePrivilegeSetTable = new Hashtable();
            // The posted value is expected to end with '|', which is dropped; an empty value makes
            // Remove throw.
            string nodePrivilegeSet = Hidden2.Value.Trim().Remove(Hidden2.Value.Trim().Length - 1, 1);
            string[] privilegeSetArray = nodePrivilegeSet.Split('|');
            string[] _privilegeSet = new string[2];

            foreach (string s in privilegeSetArray)
            {
                _privilegeSet = s.Split('=');
                // Each part needs an '=', and a repeated key makes Hashtable.Add throw.
                allNodePrivilegeSetTable.Add(_privilegeSet[0], _privilegeSet[1]);
            }

            return allNodePrivilegeSetTable;
        }
        private void addModuleAssign(int usersId, int menuId, string privilegeSet)
        {
            // The shared row is overwritten field by field for each menu, with pkId set to 0 every
            // time.
            row["privilegeSet"] = privilegeSet;
            row["usersId"] = usersId;
            row["menuId"] = menuId;
            row["pkId"] = 0;
            DataAccess.ModifyData modifyData = new DataAccess.ModifyData();
            modifyData.moduleAssign(row);
        }
        protected void selectTrue_Click(object sender, EventArgs e)
        {
            // Only menu checkboxes change, on the server; the page re-renders them after the
            // postback.
            selectAll(treeMenu.Nodes, true);  
        }
        protected void selectFalse_Click(object sender, EventArgs e)
        {
            selectAll(treeMenu.Nodes, false);  
        }
    }
}
