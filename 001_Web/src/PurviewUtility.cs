/*
 * Builds and queries one user's per-menu permissions. The full constructor copies the user's
 * attributes, then MakePurviewList loads the user's assignment rows through DataAccess.GetData.
 * Each row becomes a PurviewData by parsing its privilegeSet string and looking up the menu name,
 * template, class id and navigation path, and GetAuditList then keeps the entries whose CanAudit
 * is set. GetPurView finds the first entry for a menu id or name and, for menus using the
 * "Contribute" template, narrows the flags by the entry's role and an item state. The
 * parameterless constructor builds no lists, so the list-based lookups have nothing to search on
 * such an instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using web;

namespace web
{
    /// <summary>
    /// [Serializable] lets instances go through binary serialization, which also requires every
    /// PurviewData held in the two lists to be serializable.
    /// </summary>
    [Serializable]
    public class PurviewUtility
    {
        /// <summary>
        /// auditList holds the same PurviewData references as purviewList, filtered by CanAudit,
        /// and is only built in the full constructor.
        /// </summary>
        private List<PurviewData> auditList;
        private List<PurviewData> purviewList;
        /// <summary>
        /// A user id of 0 stands for a virtual user that gets a single placeholder entry instead of
        /// database rows.
        /// </summary>
        private int _userId = 0;
        private string _userName;
        private int _gradeId;
        private int _networkTest;
        private int _manageAll;
        private int _auditing;
        private int _topRight;
        private int _recommandRight;
        private int _readInfoType;
        private int _department;        //所属部门



        #region Construct

        /// <summary>
        /// 获得用户权限
        /// </summary>
        /// <param name="userId">用户id,0表示虚拟用户</param>
        /// <param name="userName">用户名称</param>
        /// <param name="gradeId">权限数值</param>
        /// <param name="department">所属部门</param>
        public PurviewUtility(int userId, string userName, int gradeId, int networkTest,
            int manageAll, int auditing, int topRight, int recommandRight, int readInfoType,
            int department)
        {
            this._userId = userId;
            this._userName = userName;
            this._gradeId = gradeId;
            this._networkTest = networkTest;
            this._manageAll = manageAll;
            this._auditing = auditing;
            this._topRight = topRight;
            this._recommandRight = recommandRight;
            this._readInfoType = readInfoType;       
            this._department = department;
            purviewList = new List<PurviewData>();
            // The bool result is ignored. After a database failure the list keeps whatever rows
            // were converted before the exception, possibly none.
            MakePurviewList(userId);
            // Must follow MakePurviewList because it filters purviewList.
            GetAuditList();

        }
        #endregion




        /// <summary>
        /// 没有权限构造方法
        /// </summary>
        public PurviewUtility()
        {
        
        }

        private void GetAuditList()
        {
            auditList = new List<PurviewData>();
            foreach (PurviewData purView in purviewList)
            {
                // CanAudit comes from whichever of the canAuditContribute or canAuditNews entries
                // was parsed last for that menu.
                if (purView.CanAudit) 
                {
                    auditList.Add(purView);
                }
            }
        }

        /// <summary>
        /// 获得权限属性列表
        /// </summary>
        /// <param name="userId">当前用户Id号</param>
        /// <returns>获取成功返回true,获取失败返回false</returns>
        private bool MakePurviewList(int userId)
        {
            bool isSuccess = false;
            
            // The placeholder has menu id -1, every flag off, role 0, template and class id -1000
            // and an empty name. Lookups by any other menu id therefore return null, while
            // GetPurView("") matches it.
            if (userId == 0)    //0表示虚拟用户
            {
                purviewList.Clear();

                // Arguments follow the same order as the PurviewData constructor call at the end
                // of ConvertToPurviewData.
                PurviewData tempPurviewData = new PurviewData(-1, false, false, false, false, false, false, 0, 0, 0, "", -1000, -1000, "",false,false,false);
                purviewList.Add(tempPurviewData);


                // The virtual-user path returns before any database access.
                return true;
            }
            try
            {
                // Clearing first keeps repeated calls from duplicating entries.
                purviewList.Clear();

                DataSet purviewSet = GetPurviewDataByUserId(userId);//分配了权限的记录
                PurviewData purviewData = null;

                // The data set must contain a table named "table". If it is absent, the indexer
                // yields null and the resulting exception is caught below as a failure.
                foreach (DataRow row in purviewSet.Tables["table"].Rows)
                {
                    purviewData = ConvertToPurviewData(row);
                    purviewList.Add(purviewData);
                }

                isSuccess = true;
            }
            catch
            {
                isSuccess = false;
            }
            return isSuccess;
        }



        /// <summary>
        /// 通过用户编号来获得用户权限相关的数据集
        /// </summary>
        /// <param name="userId">当前用户Id号</param>
        /// <returns>相关的数据集</returns>
        private DataSet GetPurviewDataByUserId(int userId)
        {
            DataSet purviewSet = new DataSet();
            purviewSet = new DataAccess.GetData().ModuleAssignByusersId(userId);
            return purviewSet;
        }


        #region ConvertToPurviewData
        /// <summary>
        /// 转化为PurviewData格式
        /// </summary>
        /// <param name="row">权限数据的一行</param>
        /// <returns>PurviewData格式的数据</returns>
        private PurviewData ConvertToPurviewData(DataRow row)
        {
            // These are the values kept when privilegeSet lacks an entry: flags false, role and
            // counters 0.
            int menuId = 0;
            bool canAudit = false;
            bool canSetRecommand = false;
            bool canSetTop = false;
            bool canAdd = false;
            bool canEdit = false;
            bool canDelete = false;
            int role = 0; //1表示审核，2表示投稿，0表示默认

            int defaultPassed = 0;
            int manageAll = 0;
            bool totalGroupTasksAudit = false;//总任务组任务权审核权限
            bool leadingGroupTasksAudit = false;//主审任务组审核权限
            bool tasksOver = false;//任务过期权限

            // -1000 remains for both ids when the menu has no template row.
            int templateId = -1000;
            int bigClassId = -1000;
            string bigClassIdVal = "";
            string menuName = string.Empty;

            //用行中的值填充变量
            menuId = Convert.ToInt32(row["menuId"].ToString()); 


            #region 获得menuName和templateId

            //得到栏目名称

            DataAccess.GetData doMenu = new DataAccess.GetData();
            // The name lookup passes the user's GradeId. With no matching row the name stays
            // empty, but a result with no tables throws and aborts the whole load.
            DataSet menuSets=doMenu.MenuByPkId(menuId, GradeId);

            if (menuSets.Tables[0].Rows.Count != 0)
            {
                
                menuName=menuSets.Tables[0].Rows[0]["name"].ToString();
            }
            //得到模板ID和分类ID
            DataAccess.GetData doTemplate = new DataAccess.GetData();
            DataSet ValSets = doTemplate.GetTemplateByMenuId(menuId);
            // Both the table and a row are checked, so a menu without a template keeps the -1000
            // ids.
            if (ValSets.Tables.Count > 0 && ValSets.Tables[0].Rows.Count > 0)
            {
                DataRow tempRow = ValSets.Tables[0].Rows[0];
                // Convert.ToInt32 throws on DBNull, so a template row with an empty templateId or
                // bigClassId aborts the load in MakePurviewList's catch.
                templateId = Convert.ToInt32(tempRow["templateId"]);
                bigClassId = Convert.ToInt32(tempRow["bigClassId"]); 
            }

            #endregion

            //获得栏目导航
            this.menuNavBuild(menuId, ref bigClassIdVal, "-->");
            // menuNavBuild appends the 3-character separator after every name, root first, so the
            // trailing "-->" is cut here. For a menu "News" under root "Home", the builder yields
            // "Home-->News-->" and this leaves "Home-->News". A value of exactly "-->" is left as
            // it is.
            if (bigClassIdVal.Length > 3)
            {
                bigClassIdVal = bigClassIdVal.Substring(0, bigClassIdVal.Length - 3);
            }



            #region 获得Privilege项目参数

            // An empty privilegeSet keeps every default, giving a menu entry with no rights.
            if (!row["privilegeSet"].ToString().Equals(string.Empty))
            {
                string privilegeSet = row["privilegeSet"].ToString();
                // Example: "canAdd=1|canEdit=0|canAuditContribute=1" yields three entries
                // processed left to right, so a later entry with the same name overrides an
                // earlier one.
                string[] lines = privilegeSet.Split('|');
                int i = 0;
                string nameInPrivilege="";
                int valInPrivilege = 0;
                for (i = 0; i < lines.Length; i++) //一个lines元素是形如canAdd=0的字符，他们构成了栏目权限。
                {
                    try 
                    {nameInPrivilege = lines[i].Split('=')[0];} catch{}
                    // A missing "=" or a non-numeric value becomes 0, so "canAdd" or "canAdd=x"
                    // switches canAdd off rather than leaving it unchanged.
                    try { valInPrivilege = Convert.ToInt32(lines[i].Split('=')[1]); }
                    catch { valInPrivilege = 0; }//如果转化出错，故意变为0

                    // Unknown names fall to default and are ignored; names are matched
                    // case-sensitively.
                    switch (nameInPrivilege)
                    {
                        #region 权限值的自动赋值
                            // Only this entry sets role. A value of 0 gives the contribute role
                            // (2) and 1 the audit role (1); any other value, such as 2, leaves
                            // role and canAudit as they were.
                            case "canAuditContribute": //值为0时为投稿(role=2)，值为1时为审核(role=1)
                                if (valInPrivilege == 0)
                                {
                                    role = 2;
                                    canAudit = false;
                                }
                                else if (valInPrivilege == 1)
                                {
                                    role = 1;
                                    canAudit = true;
                                }
                                break;
                            // Writes the same canAudit as canAuditContribute but never changes
                            // role.
                            case "canAuditNews":
                                if (valInPrivilege == 0)
                                {
                                    canAudit = false;
                                }
                                else if (valInPrivilege == 1)
                                {
                                    canAudit = true;}
                                break;
                            // For the 0/1 entries, values other than 0 and 1 leave the flag as it
                            // was, so "canSetTop=2" has no effect.
                            case "canSetRecommand":
                                if (valInPrivilege == 0)
                                {
                                    canSetRecommand = false;
                                }
                                else if (valInPrivilege == 1)
                                { canSetRecommand = true; }
                                break;
                            case "canSetTop":
                                if (valInPrivilege == 0)
                                { canSetTop = false; }
                                else if (valInPrivilege == 1)
                                { canSetTop = true; }                                
                                break;
                            case "canAdd":
                                if (valInPrivilege == 0)
                                { canAdd = false; }
                                else if (valInPrivilege == 1)
                                { canAdd = true; }                                
                                break;
                            case "canEdit":
                                if (valInPrivilege == 0)
                                { canEdit = false; }
                                else if (valInPrivilege == 1)
                                { canEdit = true; }                                
                                break;
                            case "canDelete":
                                if (valInPrivilege == 0)
                                { canDelete = false; }
                                else if (valInPrivilege == 1)
                                { canDelete = true; }                                
                                break;

                            // defaultPassed and manageAll are kept as 0 or 1 ints rather than
                            // bools.
                            case "defaultPassed":
                                if (valInPrivilege == 0)
                                { defaultPassed = 0; }
                                else if (valInPrivilege == 1)
                                { defaultPassed = 1; }
                                break;
                            case "manageAll":
                                if (valInPrivilege == 0)
                                { manageAll = 0; }
                                else if (valInPrivilege == 1)
                                { manageAll = 1; }
                                break;
                            // Unlike the flags above, the three task-related entries treat any
                            // non-zero value as true, so "tasksOver=2" enables it.
                            case "totalGroupTasksAudit":
                                if (valInPrivilege == 0)
                                {
                                    totalGroupTasksAudit = false; //总任务组审核权限
                                }
                                else
                                {
                                    totalGroupTasksAudit = true;
                                }
                                break;
                            case "leadingGroupTasksAudit":
                                if (valInPrivilege == 0)
                                {
                                    leadingGroupTasksAudit = false;//主审任务组审核权限
                                }
                                else
                                {
                                    leadingGroupTasksAudit = true;//主审任务组审核权限
                                }
                                break;
                            case "tasksOver":
                                if (valInPrivilege == 0)
                                {
                                    tasksOver = false; //任务过期权限
                                }
                                else
                                {
                                    tasksOver = true; //任务过期权限
                                }
                                break;
                            #endregion
                        default:
                            break;

                    }
                }
            }//if!=""
#endregion //结束privilegeSet相关的操作
            // The argument order is menuId, six flags, role, defaultPassed, manageAll, name,
            // bigClassId, templateId, nav path, then three task flags; the virtual-user
            // placeholder follows the same order.
            return new PurviewData(menuId, canAudit, canSetRecommand, canSetTop, canAdd, canEdit,
                canDelete, role, defaultPassed, manageAll, menuName, bigClassId, templateId, bigClassIdVal,
                totalGroupTasksAudit, leadingGroupTasksAudit, tasksOver);
        }
        
        #endregion



        #region GetPurView方法


        /// <summary>
        /// 通过栏目编号获得当前用户权限
        /// </summary>
        /// <param name="menuId">栏目编号</param>
        /// <param name="state">信息状态</param>
        /// <returns>栏目的权限</returns>

        public PurviewData GetPurView(int menuId, int state)
        {
            PurviewData purView = null;
            // IsContributeClass queries the template on every call, before the in-memory lookup,
            // even when the user has no entry for the menu.
            purView = GetPurViewByDetails(menuId, state, IsContributeClass(menuId));
            return purView;
        }

        /// <summary>
        ///通过栏目编号获得当前用户权限
        /// </summary>
        /// <param name="menuId">栏目编号</param>
        /// <returns>栏目权限</returns>
        public PurviewData GetPurView(int menuId)
        {
            // State 0 is passed by default. For audit roles it keeps the stored audit, edit,
            // recommend and top flags; for contribute roles it clears edit and delete.
            return GetPurView(menuId, 0);
        }

        /// <summary>
        /// 通过栏目名称获得当前用户权限
        /// </summary>
        /// <param name="menuName">栏目名称</param>
        /// <returns>栏目权限</returns>
        public PurviewData GetPurView(string menuName)
        {
            // Lookup by name never applies the contribute narrowing, so the flags come back as
            // stored.
            return GetPurViewByDetails(menuName, 0, false);
        }

        /// <summary>
        /// 通过栏目编号获得当前用户权限详细信息
        /// </summary>
        /// <param name="menuId">栏目编核</param>
        /// <param name="state">信息状态</param>
        /// <param name="isContributeClass">是否是投稿栏目</param>
        /// <returns>栏目权限</returns>
        private PurviewData GetPurViewByDetails(int menuId, int state, bool isContributeClass)
        {
            PurviewData purView = null;
            // Only the first entry with the menu id is used; later entries for the same menu are
            // ignored.
            foreach (PurviewData data in purviewList)
            {
                if (data.MenuId == menuId)
                {
                    // The clone is what gets returned and, for contribute menus, handed to the
                    // narrowing step.
                    purView = data.Clone();
                    break;
                }
            }
            // When no entry matches, null is returned, and the caller must treat it as no rights.
            if (isContributeClass && purView != null)
            {
                purView = ConvertPurviewData(purView, state);
            }
            return purView;
        }

        /// <summary>
        /// 通过栏目名称获得当前用户权限详细信息
        /// </summary>
        /// <param name="menuName">栏目名称</param>
        /// <param name="state">信息状态</param>
        /// <param name="isContributeClass">是否是投稿栏目</param>
        /// <returns>栏目权限</returns>
        private PurviewData GetPurViewByDetails(string menuName, int state, bool isContributeClass)
        {
            PurviewData purView = null;
            foreach (PurviewData data in purviewList)
            {
                if (data.MenuName == menuName) //比较名称一样的purView
                {
                    purView = data.Clone();
                    break;
                }
            }
            if (isContributeClass && purView != null)
            {
                purView = ConvertPurviewData(purView, state);
            }
            return purView;
        }

        /// <summary>
        /// 转换为PurviewData数据格式
        /// </summary>
        /// <param name="data">权限数据</param>
        /// <returns>PurviewData格式的数据</returns>
        private PurviewData ConvertPurviewData(PurviewData data, int state)
        {
            PurviewData purView = null;
            // Role 1 (audit) and role 2 (contribute) are narrowed; role 0 returns the clone as
            // stored.
            if (data.Role == 1)
            {
                purView = ConvertCheckPurviewData(data, state);
            }
            else if (data.Role == 2)
            {
                purView = ConvertContributePurviewData(data, state);
            }
            else
            {
                purView = data;
            }
            return purView;
        }

        /// <summary>
        /// 将权限数据转化为审核类型的权限数据
        /// </summary>
        /// <param name="data">权限数据</param>
        /// <returns>PurviewData格式的权限数据</returns>
        private PurviewData ConvertCheckPurviewData(PurviewData data, int state)
        {
            // Example for an audit role: state 0 or 2 keeps audit, edit, recommend and top, while
            // states 1, 3, 4 and 5 clear them. In every state, add and delete are cleared.
            int turnPara = state;
            switch (turnPara)
            {

                case 1:
                case 3:
                case 4:
                case 5:
                    data.CanAudit = false;
                    data.CanEdit = false;
                    data.CanSetRecommand = false;
                    data.CanSetTop = false;
                    break;
                case 0:
                    break;
            }
            data.CanDelete = false;
            data.CanAdd = false;

            return data;
        }

        /// <summary>
        /// 将权限数据装换为投稿类型的权限数据
        /// </summary>
        /// <param name="data">权限数据</param>
        /// <returns>PurviewData格式的数据</returns>
        private PurviewData ConvertContributePurviewData(PurviewData data, int state)
        {
            // Example for a contribute role: states 0 to 2 clear delete and edit, state 4 clears
            // only edit, and state 3, 5 or any other keeps both. Audit, recommend and top are
            // always cleared.
            int turnPara = state;
            switch (turnPara)
            {
                case 0:
                case 1:
                case 2:
                    data.CanDelete = false;
                    data.CanEdit = false;
                    break;
                case 4:
                    data.CanEdit = false;
                    break;
                case 5:
                    break;
            }
            data.CanAudit = false;
            data.CanSetRecommand = false;
            data.CanSetTop = false;
            return data;
        }

        #endregion



        /// <summary>
        /// 通过栏目编号判断该栏目
        /// </summary>
        /// <param name="menuId">栏目编号</param>
        /// <returns>如果是投稿栏目返回true,否则返回false</returns>
        public bool IsContributeClass(int menuId)
        {
            // Returns true only when the first template row's templateCode equals "Contribute"
            // exactly, case included. A missing table, row or column, or a null data set, is
            // caught and gives false.
            DataSet template = new DataAccess.GetData().GetTemplateByMenuId(menuId); //获得模板
            try
            {
                string templateCode = template.Tables[0].Rows[0]["templateCode"].ToString();
                if (templateCode.Equals("Contribute")) //如果此栏目用的是投稿模板
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        
        /// <summary>
        /// 通过栏目ID得到栏目应用的模版的代码
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public string GetTemplateCodeByMenuId(int menuId)
        {
            // Same lookup as IsContributeClass, returning the raw code, or "" when it cannot be
            // read.
            DataSet template = new DataAccess.GetData().GetTemplateByMenuId(menuId); //获得模板
            try
            {
                string templateCode = template.Tables[0].Rows[0]["templateCode"].ToString(); 
                return templateCode;
            }
            catch
            {
                return "";
            }
        }

        #region 属性

        public string UserName
        {
            get { return (_userName); }
        }
        public int UserId
        {
            get { return (_userId); }
        }
        public int GradeId
        {
            get { return (_gradeId); }
        }
        public int NetWorkTest
        {
            get { return (_networkTest); }
        }
        public int ManageAll
        {
            get { return (_manageAll); }
        }
        public int Auditing
        {
            get { return (_auditing); }
        }
        public int TopRight
        {
            get { return (_topRight); }
        }
        public int RecommandRight
        {
            get { return (_recommandRight); }
        }
        public int ReadInfoType
        {
            get { return (_readInfoType); }
        }
        /// <summary>
        /// 可审核的栏目权限列表
        /// </summary>
        public List<PurviewData> AuditList
        {
            // The internal list itself is returned, so changes made by a caller alter this
            // object's audit list. It is null on an instance from the parameterless constructor.
            get { return auditList; }
        }

        //所属部门
        public int Department
        {
            get { return _department; }
        }
        #endregion


        /// <summary>
        /// 通过模板名称获得模板的目标栏目
        /// </summary>
        /// <param name="templateID">模板编号</param>
        /// <returns>模板目标栏目列表</returns>

        public List<PurviewData> MoveTarget(int templateID)
        {
            // The result holds the stored entries themselves, not clones, for menus on the given
            // template where the user can add. It is empty when none match.
            List<PurviewData> target = new List<PurviewData>();

            foreach (PurviewData data in purviewList)
            {
                if (data.TemplateID == templateID && data.CanAdd)
                {
                    target.Add(data);
                }
            }

            return target;
        }

        //栏目导航
        public bool menuNavBuild(int pkId, ref string m, string separate)
        {
            // Ids of 0 or below end the walk without touching m.
            if (pkId <= 0)
            {
                return false;
            }
            DataSet ds = new DataSet();
            int parentId;

            DataAccess.GetData doMenu = new DataAccess.GetData();
            ds = doMenu.MenuByPkId(pkId, 1000000);

            // Assumes the menu row exists; a missing row throws, which during loading aborts
            // MakePurviewList.
            parentId = Convert.ToInt32(ds.Tables["table"].Rows[0]["parentId"].ToString());

            // Each level prepends its name and the separator, so after the walk the root comes
            // first and the string ends with the separator.
            m = ds.Tables["table"].Rows[0]["name"].ToString() + separate + m;
            // A parent id of 0 stops the walk and returns false even though the name was added;
            // only calls that recursed return true. ConvertToPurviewData ignores the result.
            if (parentId == 0)
            {
                return false;
            }
            menuNavBuild(parentId, ref m, separate);//满足条件就递归
            return true;
        }

    }
}
