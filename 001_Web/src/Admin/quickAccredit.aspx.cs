/*
 * Shows a tree of menu columns for one user, whose id and account are the first and second
 * query-string values, and saves the columns checked in it together with their privilege strings.
 * On first load these run in order, each reading fields set by the one before: menu() fills ds
 * with the columns the current admin may grant, moduleInit() loads the user's assignments into
 * moduleAssign, InitTree() builds the tree and checks assigned columns, and BindTreeNode()
 * collects one privilege string per privilege-bearing column into two hidden fields. On the check
 * button, checkTree() validates the tree, then addCheckMenu() deletes and re-inserts assignments
 * using the privileges parsed back from those fields.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web.Admin
{
	/// <summary>
	/// quickAccredit 的摘要说明。
	/// </summary>
	public class quickAccredit : AdminPageBase
	{
		protected System.Web.UI.WebControls.Label userName;
		/// <summary>
		/// Column rows that feed the tree, set by menu(); checkButton_Click later replaces it with
		/// an assignment table used only for its row schema.
		/// </summary>
		protected System.Data.DataSet ds;

		protected System.Web.UI.WebControls.TreeView treeMenu;			
		protected System.Data.DataSet moduleAssign;
		protected System.Web.UI.WebControls.Label checkLabel;
		protected System.Web.UI.WebControls.Button selectTrue;
		protected System.Web.UI.WebControls.Button selectFalse;
		protected System.Web.UI.WebControls.Button checkButton;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		
		/// <summary>
		/// Hidden1 carries column ids and Hidden2 the matching privilege strings, in the same
		/// order, from BindTreeNode to GetPrivilegeTable.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden2;
	
		/// <summary>
		/// Path of node texts joined by '--&gt;', grown while checkTree walks down and shown in its
		/// error text.
		/// </summary>
		protected string		errorMessage;
	
		/// <summary>
		/// One detached row reused by addModuleAssign for every insert, with its columns
		/// overwritten each time.
		/// </summary>
		protected System.Data.DataRow row;
		/// <summary>
		/// Accumulators filled by SetPrivilegeDialog: privilegeStr gets one ';'-terminated string
		/// per column and nodeStr one '|'-terminated id, so their n-th entries belong together;
		/// both start null.
		/// </summary>
		private string privilegeStr;
		private string nodeStr;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			authorizationAdmin();					//验证用户权限，即验证是否为"admin"状态
			if (!IsPostBack)
			{
				int pkId=Convert.ToInt32(Request.QueryString[0]);//用户编号
				string uName=Convert.ToString(Request.QueryString[1]);//用户帐号
				// The account 'admin' stands for the default rights of registered users, so the
				// label shows that text instead of an account.
				if(uName.Trim()=="admin") uName="默认注册用户权限";
				else uName="用户帐号："+HttpUtility.HtmlEncode(uName);
				userName.Text=uName;
				
                menu();//建立设置权限的栏目树

                moduleInit(pkId);//根据用户编号判断其所具有的栏目权限

                InitTree(treeMenu.Nodes,0);//将设置权限的栏目树重新定位，保证所具备的权限在设置权限栏目中能够看到

				TemplatePrivilegeSet tps = new TemplatePrivilegeSet();//建立TemplatePrivilegeSet对象
				DataSet PrilegeSet = tps.GetTemplatePrivilegeSet();
                BindTreeNode(treeMenu.Nodes,PrilegeSet);

				// Appends setValues() to any onclick script the button already has instead of
				// replacing it.
				checkButton.Attributes["onclick"] = checkButton.Attributes["onclick"] + "javascript:setValues();";

                treeMenu.Attributes["onclick"] = "javascript:OnTreeNodeChecked();";//弹出设置权限的页面
			}
		}

		/// <summary>
		/// Searches the tree depth first for privilege-bearing nodes: a leaf with a parent whose
		/// row has parentId other than 0 and modeId 4, or the node with value 0; any other node is
		/// searched through its children. Root nodes have no Parent, so short-circuiting skips the
		/// row lookup for them.
		/// </summary>
		private void BindTreeNode(TreeNodeCollection Nds,DataSet prililegeSet) 
		{
			DataView tmer = new DataView();
			tmer.Table = ds.Tables["table"];
			foreach(TreeNode nd in Nds)
			{
				tmer.RowFilter ="pkId="+nd.Value;
				if((nd.ChildNodes.Count==0 && nd.Parent !=null 
					&& tmer[0]["parentId"].ToString() != "0"
					 && tmer[0]["modeId"].ToString()=="4")||nd.Value=="0")
				{
					SetPrivilegeDialog(nd,Convert.ToInt32(nd.Value),prililegeSet);
				}
				else
				{
					BindTreeNode(nd.ChildNodes,prililegeSet);
				}
			}
			// Runs at the end of every recursive call, so the last write, made by the outermost
			// call, holds the full list. Dropping the final separator turns '5|7|' into '5|7';
			// when nothing was collected the field is null, Remove throws and the catch copies the
			// null.
			try{
				Hidden1.Value = nodeStr.Remove(nodeStr.Length-1,1);
			}
			catch{
				Hidden1.Value = nodeStr;
			}
			
			try{
				Hidden2.Value = privilegeStr.Remove(privilegeStr.Length-1,1);
			}
			catch {
				Hidden2.Value = privilegeStr;
			}
		}

		/// <summary>
		/// Points the node at the client call setPrivilege(menuId, userId), then appends one entry
		/// to each accumulator. A stored non-empty privilegeSet is used as is; otherwise a default
		/// is built from the column's template rows, e.g. (read, 'a|1') and (edit, 'a|0') give
		/// 'read=1|edit=0'.
		/// </summary>
		private void SetPrivilegeDialog(TreeNode nd,int menuId,DataSet prililegeSet)
		{
			nd.ToolTip = "要设置该栏目权限，请单击该栏目，并在弹出的新窗口进行维护！";
			nd.NavigateUrl = "javascript:setPrivilege(" + menuId + "," + Convert.ToInt32(Request.QueryString[0]) + ");";
			nd.Target = "_self";
			DataAccess.GetData  gd=new DataAccess.GetData();
            DataSet tmp=gd.ModuleAssignByUsersIdAndMenuId(Convert.ToInt32(Request.QueryString[0]),menuId);
			if(tmp.Tables[0].Rows.Count!=0)
			{
				if(tmp.Tables[0].Rows[0]["privilegeSet"].ToString().Trim() != string.Empty 
					| tmp.Tables[0].Rows[0]["privilegeSet"].ToString().Trim() != "")
				{
					privilegeStr = privilegeStr + tmp.Tables[0].Rows[0]["privilegeSet"].ToString() + ";";
					nodeStr = nodeStr + menuId.ToString() + "|";
				}
				else
				{
					TemplatePrivilegeSet tps = new TemplatePrivilegeSet();//建立TemplatePrivilegeSet对象
					DataView PrilegeView = tps.GetNodesPrivilegeSetByMenuId(menuId,prililegeSet);
					string PrilegeSetString = string.Empty;
					foreach(DataRowView drv in PrilegeView)
					{
						string privilegeName = drv["privilegeName"].ToString();
						string[] accreditValue = drv["accreditValue"].ToString().Split('|');
						// The value is the second '|' part of accreditValue; a value without '|'
						// makes the index throw.
						PrilegeSetString = PrilegeSetString + privilegeName + "=" +  accreditValue[1]+"|";
					}
					// Removes the trailing '|'; with no template rows the string is empty, Remove
					// throws, and an empty entry is still appended so the column keeps its slot.
					try{
						privilegeStr = privilegeStr + PrilegeSetString.Remove(PrilegeSetString.Length-1,1) + ";";
					}
					catch {
						privilegeStr = privilegeStr + PrilegeSetString + ";";
					}
					// Appended in every branch that extends privilegeStr, keeping both lists
					// aligned.
					nodeStr = nodeStr + menuId.ToString() + "|";
				}
			}
			else
			{
					// Same template default as above, for a column with no stored assignment row.
					TemplatePrivilegeSet tps = new TemplatePrivilegeSet();//建立TemplatePrivilegeSet对象
					DataView PrilegeView = tps.GetNodesPrivilegeSetByMenuId(menuId,prililegeSet);
					string PrilegeSetString = string.Empty;
					foreach(DataRowView drv in PrilegeView)
					{
						string privilegeName = drv["privilegeName"].ToString();
						string[] accreditValue = drv["accreditValue"].ToString().Split('|');
						PrilegeSetString = PrilegeSetString + privilegeName + "=" +  accreditValue[1]+"|";
					}
					try{
						privilegeStr = privilegeStr + PrilegeSetString.Remove(PrilegeSetString.Length-1,1) + ";";
					}
					catch {
						privilegeStr = privilegeStr + PrilegeSetString + ";";
					}
					nodeStr = nodeStr + menuId.ToString() + "|";
			}
		}

		private void menu()
		{
			DataSet tmpDs=new DataSet();
			DataAccess.GetData gd=new DataAccess.GetData();
			// 'admin', or IsEqualAdmin equal to 1, gets every column; other admins get those
			// returned for AdminId.
			if(AdminName=="admin" || IsEqualAdmin == 1)
			{
				tmpDs=gd.Accredit();
			}
			else
			{
				tmpDs=gd.Accredit(AdminId);
			}
			
			//增强健硕程度――使无父级栏目的栏目可以作为负级栏目加载
			DataRowCollection nullParentIdRows = tmpDs.Tables["table"].Rows;
			// Rows without a parent get parentId 0 so InitTree shows them at the top level.
			foreach(DataRow dr in nullParentIdRows)
			{
				if(dr.IsNull("parentId") == true)
				{
					dr["parentId"] = 0;
				}
			}


			// Unless SupportASP() returns 1, every row except the one with that name is copied
			// into a table with the same schema, keeping that column out of the tree.
			if(sbwFunctionControle.SupportASP() != 1)
			{
				//使名为“子站投稿”的栏目从树型导航中移除
				DataRow[] noKill = tmpDs.Tables[0].Select("name<>'子站投稿'");
				ds=new DataSet();
				DataTable tmp = tmpDs.Tables[0].Clone();
				tmp.Clear();
				foreach(DataRow dr in noKill)
				{
					tmp.ImportRow(dr);
				}
				ds.Tables.Add(tmp);
				
			}
			else
			{
				ds=tmpDs;
			}


			
			}
		private void moduleInit(int pkId)
		{
			moduleAssign=new DataSet();
			DataAccess.GetData gd=new DataAccess.GetData();
			moduleAssign=gd.ModuleAssignByusersId(pkId);
		}

		/// <summary>
		/// Adds a node for each ds row whose ParentId equals parentId, ordered by pkId, and
		/// recurses with that pkId; rows 1 (parent 0) and 4 (parent 1) give node 1 at the top with
		/// node 4 under it.
		/// </summary>
		private void InitTree(TreeNodeCollection Nds,int parentId)
		{
			DataView tmer=new DataView();
			TreeNode nd;
			DataView tView=new DataView();
			DataView modAssView=new DataView();
			tView.Table=ds.Tables["table"];
			modAssView.Table=moduleAssign.Tables["table"];
			tmer.Table=tView.Table;
			tmer.RowFilter="ParentId="+parentId.ToString();
			tmer.Sort="pkId";
			foreach (DataRowView drv in tmer)
			{
				nd=new TreeNode();                
                modAssView.RowFilter="menuId="+drv["pkId"].ToString();
				// The loop only sets Checked, so a node is checked when the user has at least one
				// assignment for its column.
				foreach (DataRowView modAssDataView in modAssView)
				{
					nd.Checked=true;
				}
				nd.Value=drv["pkId"].ToString();
				nd.Text=drv["name"].ToString();
				nd.ToolTip="栏目权限维护，请单击本菜单下栏目节点！";
				nd.NavigateUrl="javascript:";
                Nds.Add(nd);
                // A row with pkId 0 is not expanded, since its children would be the top-level
                // rows again and the recursion would not end.
                if(drv["pkId"].ToString()!="0")
                {
				    InitTree(nd.ChildNodes,Convert.ToInt32(nd.Value));
                }
			}
		}
		private void checkTree(TreeNodeCollection Nds)
		{
			bool check;
			foreach (TreeNode nd in Nds)
			{
				check=nd.Checked;
				errorMessage=nd.Text;
				if (nd.ChildNodes.Count!=0)
				{
					checkTree(nd.ChildNodes,check);
				}
			}
		}
		/// <summary>
		/// Flags a node checked under an unchecked parent: it expands it, shows checkLabel, writes
		/// an alert with the path and returns from that level, while callers continue with their
		/// siblings. An unchecked node passes false down, so a checked grandchild under it is
		/// flagged as well.
		/// </summary>
		private void checkTree(TreeNodeCollection Nds,bool check)
		{
			bool nsCheck;
			string tmpString;
			string script;
			string tmpStr;
			foreach (TreeNode nd in Nds)
			{
				nsCheck=nd.Checked;
				if (check==false)
				{
					if (nsCheck==true)
					{
						nd.Expanded=true;
						checkLabel.Visible=true;
						errorMessage=errorMessage+"-->"+nd.Text;
						tmpStr="在节点“"+errorMessage+"”处权限设置错误！\\n\\r"+"因为它在上级没有选择的情况下选中权限，请重新设置！";
						checkLabel.Text="在节点“"+errorMessage+"”处权限设置错误！"+"<br>"+"因为它在上级没有选择的情况下选中权限，请重新设置！";
						script="<script>alert(\""+tmpStr+"\")</script>";
						Response.Write(script);
						return;
					}
				}
				if (nd.ChildNodes.Count!=0)
				{
					// Saves and restores the path around the call so every sibling's path starts
					// from the same prefix.
					tmpString=errorMessage;
					errorMessage=errorMessage+"-->"+nd.Text;
					checkTree(nd.ChildNodes,nsCheck);
					errorMessage=tmpString;
				}
			}
		}
		private void selectAll(TreeNodeCollection Nds,bool check)
		{
			foreach (TreeNode nd in Nds)
			{
				nd.Checked=check;
				if (nd.ChildNodes.Count!=0)
				{
					selectAll(nd.ChildNodes,check);
				}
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

		protected void checkButton_Click(object sender, System.EventArgs e)
		{
			checkLabel.Visible = false;
			// checkTree makes checkLabel visible on any error, so its visibility below decides
			// whether anything is saved.
			checkTree(treeMenu.Nodes);
			if(checkLabel.Visible==false)//如果没有错误信息
			{
				int usersId=Convert.ToInt32(Request.QueryString[0]);//用户编号
				DataAccess.GetData gd=new DataAccess.GetData();
				// Loaded for user id 0 only to get a table whose NewRow supplies the row used by
				// addModuleAssign.
				ds=gd.ModuleAssignByusersId(0);
				row=ds.Tables["table"].NewRow();
				string str="";
				Hashtable privilegeTable = GetPrivilegeTable();
				addCheckMenu(treeMenu.Nodes,usersId,privilegeTable,ref str);
                SetOperationLog("普通用户管理：快速授权","操作成功","快速授权："+Request.QueryString[1]+str);
				string tmpStr;
				tmpStr="<script>alert(\"恭喜您，权限分配成功！\")</script>";
				Response.Write(tmpStr);
                tmpStr="<script>window.close();</script>";
				Response.Write(tmpStr);
				

			}
		}

		
		/// <summary>
		/// Pairs Hidden1 ids with Hidden2 strings by position after dropping Hidden2's last
		/// character; posted '5|7' and 'a=1|b=0;c=1;' give 5→'a=1|b=0' and 7→'c=1'. Counts must
		/// match and ids be distinct, since a shorter privilege list throws on indexing and Add
		/// throws on a repeated key.
		/// </summary>
		private Hashtable GetPrivilegeTable()
		{
			Hashtable privilegeTable = new Hashtable();
			string[] nodeAreas = Hidden1.Value.Trim().Split('|');
			string[] privilegeAreas = Hidden2.Value.Trim().Remove(Hidden2.Value.Trim().Length-1,1).Split(';');
			for(int i = 0;i<nodeAreas.Length;i++)
			{
				privilegeTable.Add(nodeAreas[i],privilegeAreas[i]);
			}
			return privilegeTable;
		}

		private void deleteMenu(int usersId,int menuId)
		{
			DataAccess.DeleteData dd=new DataAccess.DeleteData();
			dd.ModuleAssign(usersId,menuId);
		}

		/// <summary>
		/// Deletes the user's assignment for every node, checked or not, and re-inserts only
		/// checked ones, so unchecked columns end up removed; a value that does not parse becomes
		/// -1 for the delete.
		/// </summary>
		private void addCheckMenu(TreeNodeCollection Nds,int usersId,Hashtable privilegeTable,ref string str)
		{
			int menuId;
			foreach (TreeNode nd in Nds)
			{
				menuId = -1;
				try
				{
					menuId = Convert.ToInt32(nd.Value);
				}
				catch
				{
					menuId = -1;
				}
				
				deleteMenu(usersId,menuId);

				if(nd.Checked==true)
				{
					string privilegeSet = string.Empty;
					// A missing key gives null from the Hashtable indexer, ToString throws, and
					// the column is saved with an empty privilege string.
					try{ 
						 privilegeSet = privilegeTable[menuId.ToString()].ToString();
					}
					catch {}
					addModuleAssign(usersId,Convert.ToInt32(nd.Value),privilegeSet);
					str=str+"<br>"+nd.Text+"："+privilegeSet;
				}
				if (nd.ChildNodes.Count!=0)
				{
					addCheckMenu(nd.ChildNodes,usersId,privilegeTable,ref str);
				}
			}
		}
		/// <summary>
		/// Sets pkId 0 on the shared row before passing it to ModifyData.moduleAssign; the row is
		/// never added to its table.
		/// </summary>
		private void addModuleAssign(int usersId,int menuId,string privilegeSet)
		{
			row["privilegeSet"]=privilegeSet;
			row["usersId"]=usersId;
			row["menuId"]=menuId;
			row["pkId"]=0;
			DataAccess.ModifyData md=new DataAccess.ModifyData();
			md.moduleAssign(row);
		}

		protected void selectTrue_Click(object sender, System.EventArgs e)
		{
			selectAll(treeMenu.Nodes,true);
		}

		protected void selectFalse_Click(object sender, System.EventArgs e)
		{
			selectAll(treeMenu.Nodes,false);
		}

	}
}
