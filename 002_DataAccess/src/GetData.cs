/*
 * Runs read-only queries against SQL Server, nearly all of them stored procedures, and returns the
 * results as DataSets. Each GetData instance owns one SqlDataAdapter, whose select command and
 * connection are built in the constructor. Every public query method passes a procedure name and
 * typed name/value pairs to one FillDataSet overload. That overload points the shared command at
 * the procedure, appends the parameters, fills a new DataSet, disposes the adapter and copies any
 * output parameters back into ref or out arguments. Parameters are appended to the shared command
 * and never cleared, so the duplicate helpers run their nested lookups on a new GetData. Many news
 * and board listings then rewrite rows whose isDuplicated flag is 1 with the columns of the source
 * row that duplicatedPkId names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemFramework;

namespace DataAccess 
{
	/// <summary>
	/// A query object built around one adapter and one command; the public methods differ only in
	/// the procedure they name and the typed parameters they attach, and the FillDataSet family at
	/// the end does the actual database work.
	/// </summary>
	public class GetData
	{
		/// <summary>
		/// Shared by every FillDataSet overload: its SelectCommand is reconfigured in place on each
		/// call, so CommandText, CommandType and the growing Parameters collection all live here
		/// between calls on the same instance.
		/// </summary>
		private SqlDataAdapter dsCommand;

		/// <summary>
		/// Builds the adapter, its select command and a connection from
		/// ApplicationConfiguration.Dsn without opening the connection; DbDataAdapter.Fill opens a
		/// closed connection for the fill and closes it again, so no method here opens or closes it
		/// by hand.
		/// </summary>
		public GetData()
		{
			dsCommand = new SqlDataAdapter();
			dsCommand.SelectCommand = new SqlCommand();
			dsCommand.SelectCommand.Connection = new SqlConnection(ApplicationConfiguration.Dsn);
		}

        #region 获取信息数据 admin
        /// <summary>
        /// Parameterless overload; Fill names the first returned table Table, and callers elsewhere
        /// in this class read results through Tables[0].
        /// </summary>
        public DataSet admin() {  return FillDataSet("GetAdmin"); }
        public DataSet adminByPkId(int pkId) { return FillDataSet("GetAdminByPkId", "@pkId", pkId); }
        public DataSet adminByAdminName(string adminName) { return FillDataSet("GetAdminByAdminName", "@adminName", adminName); }
        /// <summary>
        /// Both values go out as VarChar(100) parameters through the two-string overload, in the
        /// order name then password.
        /// </summary>
        public DataSet adminByAdminNameAndPassword(string adminName, string password) { return FillDataSet("GetAdminByAdminNameAndPassword", "@adminName", adminName, "@password", password); }
        #endregion

        #region 信息重复
        /// <summary>
        /// Returns a two-element array: element 0 holds the big-class names and element 1 their
        /// pkIds, each joined with '|' in row order. Example: rows (name 'Sports', pkId 3) and
        /// (name 'Culture', pkId 7) build '|Sports|Culture' and '|3|7', and the trim below turns
        /// these into 'Sports|Culture' and '3|7'. With no rows, both elements are empty strings.
        /// </summary>
        public string[] GetDuplicatedBigClassInfoForNews(int pkId) {
            DataSet ds=FillDataSet("GetBigClassForDuplicatedNews", "@pkId", pkId);
            string classNames = string.Empty;
            string classIDs = string.Empty;
            // Each row adds one '|'-prefixed entry to both strings, so names and IDs stay aligned
            // by position; a name that itself contains '|' would shift that alignment for any
            // reader that splits on the separator.
            foreach (DataRow row in ds.Tables[0].Rows) {
                classNames += "|" + row["name"].ToString();
                classIDs += "|" + row["pkId"].ToString();
            }
            // A leading '|' exists only when at least one row was read. The IDs string is trimmed
            // in the same branch because both strings gain their first separator from the same
            // row.
            if (classNames.StartsWith("|")) {
                classNames = classNames.Substring(1, classNames.Length - 1);
                classIDs = classIDs.Substring(1, classIDs.Length - 1);
            }
            // Order matters to callers: names first, IDs second.
            return new string[] { classNames, classIDs };
        }
        #endregion

        #region 信息重复
        /// <summary>
        /// Builds the same '|'-joined name and ID pair as the news variant, from
        /// GetBigClassForDuplicatedBoard instead. An empty result again yields two empty strings,
        /// and example rows (name 'A', pkId 1) and (name 'B', pkId 2) give 'A|B' and '1|2'.
        /// </summary>
        public string[] GetDuplicatedBigClassInfoForBoard(int pkId) {
            DataSet ds = FillDataSet("GetBigClassForDuplicatedBoard", "@pkId", pkId);
            string classNames = string.Empty;
            string classIDs = string.Empty;
            foreach (DataRow row in ds.Tables[0].Rows) {
                classNames += "|" + row["name"].ToString();
                classIDs += "|" + row["pkId"].ToString();
            }
            if (classNames.StartsWith("|")) {
                classNames = classNames.Substring(1, classNames.Length - 1);
                classIDs = classIDs.Substring(1, classIDs.Length - 1);
            }
            return new string[] { classNames, classIDs };
        }
        #endregion

        #region 信息重复
        public DataSet BoardByBigClassIdAndDuplicatedPkId(int bigClassId, int duplicatedPkId, string duplicatedFrom) {

            return FillDataSet("GetBoardByBigClassIdAndDuplicatedPkId",
                "@bigClassId", bigClassId, "@duplicatedPkId", duplicatedPkId, "@duplicatedFrom", duplicatedFrom);
        }
        #endregion


        #region 信息重复
        /// <summary>
        /// Uses the same (int, int, string) overload and parameter layout as the board version,
        /// against the news procedure.
        /// </summary>
        public DataSet NewsByBigClassIdAndDuplicatedPkId(int bigClassId, int duplicatedPkId, string duplicatedFrom) {

            return FillDataSet("GetNewsByBigClassIdAndDuplicatedPkId",
                "@bigClassId", bigClassId, "@duplicatedPkId", duplicatedPkId, "@duplicatedFrom", duplicatedFrom);
        }
        #endregion

        #region 获取用户信息数据 regUserInfo
        public DataSet regUserInfo() {  return FillDataSet("GetRegUserInfo"); }
        #endregion

          #region 获取用户组信息数据 AspProperty
        public DataSet GetAspProperty() { return FillDataSet("GetAspProperty"); }
        #endregion

        #region 复合专栏
        /// <summary>
        /// Both IDs are sent as Int through the two-int overload.
        /// </summary>
        public DataSet GetDuplicateBigClassByUserIdAndTemplateId(int userId,int templateId) {return FillDataSet("GetDuplicateBigClassByUserIdAndTemplateId","@userId",userId,"@templateId",templateId); }
        #endregion
        #region 获取信息数据 usersGroup
        public DataSet usersGroup() {  return FillDataSet("GetUsersGroup"); }
        /// <summary>
        /// Single Int lookup through the one-int overload.
        /// </summary>
        public DataSet usersGroupByPkId(int pkId) { return FillDataSet("GetUsersGroupByPkId", "@pkId", pkId); }
        #endregion

        #region 获取等级信息数据：Grade
        //all
        public DataSet Grade()                  { return FillDataSet("GetGrade"); }
        public DataSet GradeByAdmin()           { return FillDataSet("GetGradeByAdmin"); }
        public DataSet GradeByPkId(int pkId)    { return FillDataSet("GetGradeByPkId", "@pkId", pkId); }
        //default
        public int   DefaultGradeIdPkId()
        {
            DataSet ds=new DataSet();
            // DefaultGradeId runs GetDefaultGradeId on this same instance, so its query uses this
            // object's shared command.
            ds=DefaultGradeId();
            // Any failure while reading the first cell falls through to the catch and yields 1.
            // This covers a missing result table, an empty table, DBNull, or a value
            // Convert.ToInt32 cannot parse.
            try
            {
                // Fill names its first table Table, and the DataTableCollection lookup falls back
                // to a case-insensitive match when exactly one exists, so 'table' finds it.
                // Example: a first cell of 4 returns 4.
                int gradeId =Convert.ToInt32(ds.Tables["table"].Rows[0][0]);
                return gradeId;
            }
            catch
            {
                // Fallback grade ID whenever the default cannot be read, so callers always receive
                // a number.
                return 1;
            }
        }
        public DataSet DefaultGradeId()                 { return FillDataSet("GetDefaultGradeId"); }

        #endregion

        #region 获取部门信息数据：department
        public DataSet DepartmentByPkId(int pkId)   { return FillDataSet("GetDepartmentByPkId", "@pkId", pkId); }
        public DataSet Department()                 { return FillDataSet("GetDepartment");}
        #endregion

        #region 获取专业信息数据：Special
        public DataSet Special()                 { return FillDataSet("GetSpecial");}
        public DataSet SpecialByPkId(int pkId)   { return FillDataSet("GetSpecialByPkId", "@pkId", pkId); }
        #endregion

        #region 获取限制IP信息数据：LockIp
        public DataSet LockIp()                    { return  FillDataSet("GetLockIp"); }
        public DataSet LockIpByIp(long ip)         { return  FillDataSet("GetLockIpByIp","@ip",ip); }
        public DataSet LockIpByPkId(int pkId)   { return FillDataSet("GetLockIpByPkId", "@pkId", pkId); }
        #endregion

        #region 获取用户信息数据：Users
        public DataSet Users()                   { return FillDataSet("GetUsers"); }
        public DataSet UsersByName(string userName)             { return FillDataSet("GetUsersByName", "@userName", userName); }   
        public DataSet UsersByPageSize(int currentPage, int pageSize, string searchStr)  { return FillDataSet("GetUsersByPageSize", "@currentPage", currentPage, "@pageSize", pageSize, "@searchStr", searchStr); }
        public DataSet UsersByNameAndPassword(string userName, string password, string loginIp)             { return FillDataSet("GetUsersByNameAndPassword", "@userName", userName, "@password", password, "@loginIp", loginIp); }
        /// <summary>
        /// Two VarChar(100) values go through the two-string overload.
        /// </summary>
        public DataSet UsersByNameForLogin(string userName, string loginIp)             { return FillDataSet("GetUsersByNameForLogin", "@userName", userName, "@loginIp", loginIp); }
        /// <summary>
        /// Two VarChar(100) values go through the two-string overload, the same path as the login
        /// lookups above.
        /// </summary>
        public DataSet UsersByNameAndPasswordAndChecked(string userName, string password) { return FillDataSet("GetUsersByNameAndPasswordAndChecked", "@userName", userName, "@password", password); }
        public DataSet UsersByPkId(int pkId) { return FillDataSet("GetUsersByPkId", "@pkId", pkId); }
        public DataSet UsersSearchByNameAndBlur(int blur, string name) { return FillDataSet("GetUsersSearchByNameAndBlur", "@blur", blur, "@name", name); }
        #endregion

        #region 获取报名注册信息
        public DataSet SignUpField() {  return FillDataSet("GetAllSignUpField"); }
        public DataSet SignUpFieldByPkId(int pkId) { return FillDataSet("GetSignUpFieldByPkId", "@PkId", pkId); }
        /// <summary>
        /// Builds a text query instead of calling a procedure because the table name is an
        /// argument. The name is bracket-quoted by QuoteIdentifier, and the key value is still
        /// bound as an Int parameter.
        /// </summary>
        public DataSet SignUpTableByPkId(int pkId, string tableName) { 
            // Example: tableName 'SignUp1' gives 'select * from [SignUp1] where PkId=@PkId'.
            string CommandText = "select * from " + QuoteIdentifier(tableName) + " where PkId=@PkId";
            // The int overload of FillDataSetForText sets CommandType.Text and binds @PkId as Int
            // on the shared command.
            return FillDataSetForText(CommandText, "@PkId", pkId);  
        }
        /// <summary>
        /// Both the table and the column are quoted identifiers, while fieldValue is bound as
        /// VarChar(1000), so the filter is always an equality between the named column and a string
        /// parameter.
        /// </summary>
        public DataSet SignUpTableByStringField(string tableName, string fieldName,string fieldValue) { 
            // Example: ('SignUp1', 'Phone', '123') gives 'select * from [SignUp1] where
            // [Phone]=@fieldValue', with @fieldValue set to '123'.
            string CommandText="select * from "+QuoteIdentifier(tableName)+" where "+QuoteIdentifier(fieldName)+"=@fieldValue";
            return FillDataSetForText(CommandText,"@fieldValue", fieldValue);    
        }
        /// <summary>
        /// Wraps a name in square brackets and doubles every closing bracket inside it, so the
        /// result reads as one bracketed identifier. Example: 'a]b' becomes '[a]]b]'. A null name
        /// is treated as empty and gives '[]'.
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            return "[" + (name ?? string.Empty).Replace("]", "]]") + "]";
        }
        public DataSet SignUpFieldByName(string name)
        {
            // @Name goes out as VarChar(100) through the single-string overload.
            return FillDataSet("GetSignUpFieldByName", "@Name", name);    
        }
        public DataSet SignUpBuildFieldByTableName(string tableName)
        {
            // @TableName goes out as VarChar(100) through the single-string overload.
            return FillDataSet("GetSignUpBuildFieldByTableName", "@TableName", tableName);    
        }
        public DataSet SignUpBuildFieldByBigClassId(int bigClassId)
        {
            // Single Int @BigClassId through the one-int overload.
            return FillDataSet("GetSignUpBuildFieldByBigClassId", "@BigClassId", bigClassId);
        }
        public DataSet SignUpBuildFieldByPkId(int pkId) { return FillDataSet("GetSignUpBuildField", "@PkId", pkId); }
        public DataSet SignUpRelationByBigClassId(int bigClassId)
        {
            // Single Int @BigClassId through the one-int overload.
            return FillDataSet("GetSignUpRelationByBigClassId", "@BigClassId", bigClassId);
        }
        public DataSet SignUpTableByAll(int currentPage,int pageSize,string tableName, ref int recordCount) {
            return FillDataSet("GetAllSignUpTable","@currentPage", currentPage, "@pageSize", pageSize, "@tableName",tableName,"@recordCount",ref recordCount);    
        }

        #endregion

        #region 获取栏目信息
        public DataSet BigClass()                   { return FillDataSet("GetBigClass"); }
        public DataSet BigClassByAdminId(int adminId){ return FillDataSet("GetBigClassByAdminId", "@adminId", adminId); }
        public DataSet BigClassByPkId(int pkId)     { return FillDataSet("GetBigClassByPkId", "@pkId", pkId); }
        public DataSet BigClassByCode(string code)  { return FillDataSet("GetBigClassByCode", "@code", code); }
        #endregion

        #region 获取模块信息：Template
        public DataSet Template() { return FillDataSet("GetTemplate"); }
        public DataSet GetTemplateType() { return FillDataSet("GetTemplateType"); }
        public DataSet GetTemplatePrivilegeSet() { return FillDataSet("GetTemplatePrivilegeSet"); }
        public DataSet GetTemplateByMenuId(int menuId) { return FillDataSet("GetTemplateByMenuId", "@menuId", menuId); }
        public DataSet FileByPkId(int pkId)        { return FillDataSet("GetFileByPkId", "@pkId", pkId); }
        public DataSet FileById(int Id)
        {
            // Single Int @Id through the one-int overload.
            return FillDataSet("GetFileById","@Id",Id);
        }
        public DataSet FileByIdAndTableName(int Id, string tableName)
        {
            // @Id goes as Int and @TableName as VarChar(100) through the (int, string) overload.
            return FillDataSet("GetFileByIdAndTableName", "@Id", Id,"@TableName",tableName);
        }
        #endregion

        #region 获取布局模版信息：LayoutTemplate
        public DataSet LayoutTemplate()   { return FillDataSet("GetLayoutTemplate");    }
        public DataSet NewsLayoutTemplate()   { return FillDataSet("GetNewsLayoutTemplate"); }
        public DataSet LayoutTemplateByAdminId(int adminId)   { return FillDataSet("GetLayoutTemplateByAdminId", "@adminId", adminId);    }
        public DataSet LayoutTemplateByName(string name,int layoutTemplateType)   { return FillDataSet("GetLayoutTemplateByName", "@name", name,"@type", layoutTemplateType); }
        public DataSet LayoutTemplateByPkId(int pkId)   { return FillDataSet("GetLayoutTemplateByPkId", "@pkId", pkId);    }
        #endregion

        #region 获取模式信息：mode
        public DataSet Mode()   { return FillDataSet("GetMode");    }
        #endregion

        #region 获取菜单信息：menu
        /// <summary>
        /// Both values are sent as Int through the two-int overload.
        /// </summary>
        public DataSet Menu(int gradeId, int gateId)
        {
            return FillDataSet("GetMenu", "@gradeId", gradeId, "@gateId", gateId);
        }
        public DataSet MenuByPkId(int pkId, int gradeId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetMenuByPkId", "@pkId", pkId, "@gradeId", gradeId);
        }
        public DataSet MenuByBigClassId(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            return FillDataSet("GetMenuByBigClassId", "@bigClassId", bigClassId);
        }
        public DataSet MenuById(int pkId)
        {
            // Runs GetMenuById with a single Int @pkId.
            return FillDataSet("GetMenuById", "@pkId", pkId);
        }
        public DataSet MenuByParentId(int parentId, int gradeId)    
        { 
            // The two-argument form runs GetMenuByParentId with two Int values.
            return FillDataSet("GetMenuByParentId", "@parentId", parentId, "@gradeId", gradeId); 
        }
        public DataSet MenuByParentId(int parentId, int gradeId, int gate)
        {
            // The three-argument form runs a different procedure,
            // GetMenuByParentIdAndGradeIdAndGate, through the three-int overload.
            return FillDataSet("GetMenuByParentIdAndGradeIdAndGate", "@parentId", parentId, "@gradeId", gradeId,"@gate",gate);
        }
        public DataSet MenuByParentIdAndAdminId(int parentId, int gradeId, int adminId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetMenuByParentIdAndAdminId", "@parentId", parentId, "@gradeId", gradeId, "@adminId", adminId); 
        }
        public DataSet MenuIDByArtDesignTemplateID(int artDesignTemplateID)
        {
            // Single Int @artDesignTemplateID through the one-int overload.
            return FillDataSet("GetMenuIDByArtDesignTemplateID", "@artDesignTemplateID", artDesignTemplateID);
        }
        public DataSet MenuChannel() { return FillDataSet("GetMenuChannel"); }
        public DataSet MenuChannelByAdminId(int adminId) { return FillDataSet("GetMenuChannelByAdminId", "@adminId", adminId); }
        /// <summary>
        /// 根据菜单编号查询布局模板
        /// </summary>
        /// <param name="menuId"></param>
        /// <returns></returns>
        public DataSet LayoutTemplateByMenuId(int menuId) { return FillDataSet("GetLayoutTemplateByMenuId", "@menuId", menuId); }
        public DataSet LayoutTemplateByBigClassId(int bigClassId) { return FillDataSet("GetLayoutTemplateByBigClassId", "@bigClassId", bigClassId); }

        #endregion
        #region 用户管理--分配--筛选菜单
        /// <summary>
        /// Three Int values through the three-int overload.
        /// </summary>
        public DataSet MenuAssignAndParentId(int gradeId, int parentId,int userId){return FillDataSet("GetMenuAssignAndParentId", "@gradeId", gradeId, "@parentId", parentId, "@userId", userId); }
        /// <summary>
        /// Two Int values through the two-int overload.
        /// </summary>
        public DataSet MenuAssign(int gradeId,int userId){  return FillDataSet("GetMenuAssign","@gradeId", gradeId,"@userId",userId);    }
        public DataSet MenuByGate(int gradeId, int gate){  return FillDataSet("GetMenuAndGate","@gradeId", gradeId,"@gate",gate);    }
        #endregion
        #region 获取权限信息：accredit
        /// <summary>
        /// The overloads differ by arity: no argument runs GetAccredit, while an adminId runs
        /// GetAccreditByAdminId.
        /// </summary>
        public DataSet Accredit()   { return FillDataSet("GetAccredit");    }
        public DataSet Accredit(int adminId) { return FillDataSet("GetAccreditByAdminId", "@adminId", adminId); }
        #endregion

        #region 获取模块分配信息
        public DataSet ModuleAssignByusersId(int usersId) { return FillDataSet("GetModuleAssignByusersId", "@usersId", usersId); }
        /// <summary>
        /// Two Int values; the procedure name is spelled GetModuleAssignByusersIdAndMenuId, with a
        /// lowercase u.
        /// </summary>
        public DataSet ModuleAssignByUsersIdAndMenuId(int usersId, int menuId) { return FillDataSet("GetModuleAssignByusersIdAndMenuId", "@usersId", usersId, "@menuId", menuId); }
        /// <summary>
        /// Two Int values, the same layout as the menu variant above.
        /// </summary>
        public DataSet ModuleAssignByUsersIdAndBigClassId(int usersId, int bigClassId) { return FillDataSet("GetModuleAssignByusersIdAndBigClassId", "@usersId", usersId, "@bigClassId", bigClassId); }
        public DataSet RichesByUsersId(int usersId) { return FillDataSet("GetRichesByUsersId", "@usersId", usersId); }
        #endregion

        #region 获取管理员分配信息
        public DataSet adminAssignByAdminId(int adminId) { return FillDataSet("GetAdminAssignByAdminId", "@adminId", adminId); }
        #endregion

        #region 获取留言板信息：MessageBoard
        /// <summary>
        /// Three Int values through the three-int overload.
        /// </summary>
        public DataSet MessageBoardByPkId(int pkId, int gradeId, int gateId) { return FillDataSet("GetMessagesByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId); }
        /// <summary>
        /// Five Int values through the five-int overload; page and size go to the procedure as
        /// plain inputs.
        /// </summary>
        public DataSet MessageBoardByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize) { return FillDataSet("GetMessageBoardByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize); }
        /// <summary>
        /// 根据留言度转成用户获得想要的留言板
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="bigClassId"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="userName"></param>
        /// <returns></returns>
        public DataSet MessageBoardByBigClassIdAndForwardUser(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize,string userName) { return FillDataSet("GetMessageBoardByBigClassIdAndForwardUser", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize,"@userName",userName); }
        public DataSet MessageBoardByBigClassIdAndForwardUser(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, string userName,int isReply) { return FillDataSet("GetMessageBoardByBigClassIdAndForwardUser", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize,"@userName",userName,"isReply",isReply); }
        public DataSet MessageBoardByBigClassIdAndpassed(int gradeId,int gateId,int bigClassId,int currentPage,int pageSize,int passed,ref int recordCount) { return FillDataSet("GetMessageBoardByBigClassIdAndpassed", "@gradeId", gradeId, "@gateId", gateId,"@bigClassId",bigClassId,"@currentPage",currentPage,"@pageSize",pageSize,"@passed",passed,"@recordCount",ref recordCount); }
        /// <summary>
        /// Three Int values through the three-int overload.
        /// </summary>
        public DataSet MessageBoardByBeforePkId(int pkId, int gradeId, int gateId) { return FillDataSet("GetMessageBoardByBeforePkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId); }
        public DataSet MessageBoardByAfterPkId(int pkId, int gradeId, int gateId) { return FillDataSet("GetMessageBoardByAfterPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId); }
        /// <summary>
        /// Three Int values; the same layout as the unfiltered variants above, against the Passed
        /// procedures.
        /// </summary>
        public DataSet MessageBoardByBeforePkIdAndPassed(int pkId, int gradeId, int gateId) { return FillDataSet("GetMessageBoardByBeforePkIdAndPassed", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId); }
        public DataSet MessageBoardByAfterPkIdAndPassed(int pkId, int gradeId, int gateId) { return FillDataSet("GetMessageBoardByAfterPkIdAndPassed", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId); }
        /// <summary>
        /// Two VarChar(100) values go through the two-string overload.
        /// </summary>
        public DataSet MessageBoardByNameAndPwd(string username,string password){return FillDataSet("GetMessageBoardByNameAndPwd","@username",username,"@password",password);}
        /// <summary>
        /// Five Int values go through the five-int overload.
        /// </summary>
        public DataSet LatestMessageBoardByPassed(int gradeId,int gateId,int currentPage,int pageSize,int passed){return FillDataSet("GetLatestMessageBoardByPassed","@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize,"@passed",passed);}   
        /// <summary>
        /// Four Int values go through the four-int overload.
        /// </summary>
        public DataSet MessageBoardBySearch(int gradeId,int gateId,int bigClassId,int isManage){return FillDataSet("GetMessageBoardBySearch","@gradeId",gradeId,"@gateId",gateId,"@bigClassId",bigClassId,"@isManage",isManage);}
           
        #endregion

        /// <summary>
        /// 获取信息重复的信息
        /// </summary>
        /// <param name="pkId"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        private DataRow GetDuplicatedInfoForNews(int pkId, DataRow row)
        {
            // A separate GetData is used because FillDataSet appends parameters to an instance's
            // shared command; reusing this instance would send this lookup's @pkId together with
            // the outer query's parameters.
            GetData getData = new GetData();
            // The private NewsByPkId(int) runs GetNewsByPkIdForDuplicating, which costs one extra
            // database round trip for every duplicated row in a listing.
            DataSet dsDup = getData.NewsByPkId(pkId);
            // When the source row is missing, the row passed in comes back untouched and keeps its
            // own column values.
            if (dsDup.Tables[0].Rows.Count != 0)
            {
                // Copies the display columns from the source row onto the caller's row in place.
                // The caller's table must contain every column named here, or the DataRow indexer
                // throws ArgumentException; DBNull values are copied as they are.
                row["content"]          = dsDup.Tables[0].Rows[0]["content"];
                row["descript"]         = dsDup.Tables[0].Rows[0]["descript"];
                row["editor"]           = dsDup.Tables[0].Rows[0]["editor"];
                row["click"]            = dsDup.Tables[0].Rows[0]["click"];
                row["updateTime"]       = dsDup.Tables[0].Rows[0]["updateTime"];
                row["itemType"]         = dsDup.Tables[0].Rows[0]["itemType"];
                row["readPoint"]        = dsDup.Tables[0].Rows[0]["readPoint"];
                row["CopyFrom"]         = dsDup.Tables[0].Rows[0]["CopyFrom"];
                row["listTitle"]        = dsDup.Tables[0].Rows[0]["listTitle"];
                row["intactTitle"]      = dsDup.Tables[0].Rows[0]["intactTitle"];
                row["subheading"]       = dsDup.Tables[0].Rows[0]["subheading"];
                row["useListTitle"]     = dsDup.Tables[0].Rows[0]["useListTitle"];
                row["showReviewLink"]   = dsDup.Tables[0].Rows[0]["showReviewLink"];
                row["Author"]           = dsDup.Tables[0].Rows[0]["Author"];
                row["AuthorMail"]       = dsDup.Tables[0].Rows[0]["AuthorMail"];
                row["copyFromLink"]     = dsDup.Tables[0].Rows[0]["copyFromLink"];
                row["about"]            = dsDup.Tables[0].Rows[0]["about"];
                row["pageType"]         = dsDup.Tables[0].Rows[0]["pageType"];
                row["autoPageCharNum"]  = dsDup.Tables[0].Rows[0]["autoPageCharNum"];
                row["readPoint"]        = dsDup.Tables[0].Rows[0]["readPoint"];
                row["usersId"]          = dsDup.Tables[0].Rows[0]["usersId"];
                row["isReview"]         = dsDup.Tables[0].Rows[0]["isReview"];
                row["isImageNews"]      = dsDup.Tables[0].Rows[0]["isImageNews"];
                row["imageName"]        = dsDup.Tables[0].Rows[0]["imageName"];
                row["width"]            = dsDup.Tables[0].Rows[0]["width"];
                row["height"]           = dsDup.Tables[0].Rows[0]["height"];
                row["updateIp"]         = dsDup.Tables[0].Rows[0]["updateIp"];
                row["useSubHeading"]    = dsDup.Tables[0].Rows[0]["useSubHeading"];
                row["imageName"]        = dsDup.Tables[0].Rows[0]["imageName"];
                row["width"]            = dsDup.Tables[0].Rows[0]["width"];
                row["height"]           = dsDup.Tables[0].Rows[0]["height"];
                row["validDays"]       = dsDup.Tables[0].Rows[0]["validDays"];                
            }
            // Returns the same DataRow object it received, now carrying the source values.
            return row;
        }

        #region 获取信息：news
        public DataSet News()
        {
            DataSet ds = FillDataSet("GetNews");
            return ds;
        }

        /// <summary>
        /// Lists rows from GetNewsByIsImageNewsTop, then replaces the content of every row flagged
        /// as a duplicate with that of its source row.
        /// </summary>
        public DataSet NewsByIsImageNewsTop(int gradeId, int gateId)
        {
            DataSet ds = FillDataSet("GetNewsByIsImageNewsTop", "@gradeId", gradeId, "@gateId", gateId);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                // A DBNull or blank flag gives an empty string and is skipped. Any other text is
                // parsed with Convert.ToInt32, so a non-numeric flag throws FormatException, and
                // only the value 1 triggers the copy.
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    // duplicatedPkId names the source news row. A DBNull or blank value here
                    // throws FormatException, because Convert.ToInt32 cannot parse an empty
                    // string.
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    // The row inside ds is updated directly, so the return value is not needed
                    // here.
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        /// <summary>
        /// 信息检索
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="searchStr"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="bigClassId"></param>
        /// <returns></returns>
        
        public DataSet NewsByAll(int NewSearchbigClassId, int gradeId, int gateId, string searchStr, int currentPage, int pageSize, int bigClassId)
        {
            // Uses the (int, int, string, int, int, int, int) overload, which sends @searchStr as
            // VarChar(100). NewSearchbigClassId is this method's first argument but the last
            // parameter added; SqlClient sends stored-procedure parameters by name, so the order
            // of the Add calls does not decide the binding.
            return FillDataSet("GetNewsByAll", "@gradeId", gradeId, "@gateId", gateId, "@searchStr", searchStr, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId);
        }

        /// <summary>
        /// 按作者检索
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="author"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="bigClassId"></param>
        /// <returns></returns>
        public DataSet NewsByAuthor(int NewSearchbigClassId, int gradeId, int gateId, string author, int currentPage, int pageSize, int bigClassId)
        {
            // Same overload and parameter layout as NewsByAll, with @author in the VarChar(100)
            // slot.
            return FillDataSet("GetNewsByAuthor", "@gradeId", gradeId, "@gateId", gateId, "@author", author, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId);
        }

        /// <summary>
        /// 按来源检索
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="copyFrom"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="bigClassId"></param>
        /// <returns></returns>
        public DataSet NewsByCopyFrom(int NewSearchbigClassId, int gradeId, int gateId, string copyFrom, int currentPage, int pageSize, int bigClassId)
        {
            // Same layout again, with @copyFrom in the VarChar(100) slot.
            return FillDataSet("GetNewsByCopyFrom", "@gradeId", gradeId, "@gateId", gateId, "@copyFrom", copyFrom, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId);
        }
        /// <summary>
        /// 按关键词检索
        /// </summary>
        /// <param name="about"></param>
        /// <returns></returns>
        public DataSet NewsByAbout(string about)
        {
            // FillDataSetAbout takes the VarChar size as an argument; 3000 here lets a much longer
            // keyword string through than the usual 100.
            return FillDataSetAbout("GetNewsByAbout", "@about", about,3000);
        }
        /// <summary>
        /// 取得最新一条推荐信息
        /// </summary>
        /// <param name="bigClassId"></param>
        /// <returns></returns>
        public DataSet TopOneNewsByBigClassId(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            return FillDataSet("GetTopOneNewsByBigClassId", "@bigClassId", bigClassId);
        }

        /// <summary>
        /// 取得大专栏下的信息列表
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="bigClassId"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DataSet NewsByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize)
        {
            // Passes an empty @searchStr through the (five ints, string) overload, so this form
            // and the searchStr form below run the same procedure.
            DataSet ds = FillDataSet("GetNewsByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@searchStr", "");
            int intPkId;
            // Duplicate rows are resolved with the same isDuplicated and duplicatedPkId rule as
            // NewsByIsImageNewsTop.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        #region 取得每日统稿信息

        #region 编辑稿件统计
        /// <summary>
        /// 获取审核用户的名称列表
        /// </summary>
        /// <returns></returns>
        public DataSet GetAuditUserName()
        {
            // Parameterless call through the base overload.
            return FillDataSet("GetAuditUserName");
        }
        /// <summary>
        /// 获取审核稿件统计情况
        /// </summary>
        /// <param name="currentPageIndex"></param>
        /// <param name="pageSize"></param>
        /// <param name="starttime"></param>
        /// <param name="endtime"></param>
        /// <param name="username"></param>
        /// <param name="Totalnews"></param>
        /// <returns></returns>
        public DataSet GetAssessorNewsStat(int currentPageIndex, int pageSize, DateTime starttime, DateTime endtime, string username, out int Totalnews)
        {
            // Goes through the (int, int, DateTime, DateTime, string, out int) overload. The user
            // name is sent as NVarChar(50), and Totalnews is read with Convert.ToInt32, which
            // turns a NULL output into 0.
            DataSet ds = FillDataSet("GetAssessorNewsStat", "@PageIndex", currentPageIndex, "@PageSize", pageSize, "@StartTime", starttime, "@EndTime", endtime,
                "@UserName", username, "@Totalnews", out Totalnews);
            return ds;
        }

        public DataSet GetUnitsNewsList(int currentPageIndex, int pageSize, DateTime starttime, DateTime endtime, string UnitIds, out int Totalpass, out int Totalnews)
        {
            // The (int, int, DateTime, DateTime, string, out, out) overload sends @UnitIds as
            // NVarChar(2000) and returns both totals through Convert.ToInt32.
            DataSet ds = FillDataSet("GetUnitsNewsList", "@PageIndex", currentPageIndex, "@PageSize", pageSize, "@StartTime", starttime,
                "@EndTime", endtime, "@UnitIds", UnitIds, "@Totalpass", out Totalpass, "@Totalnews", out Totalnews);
            return ds;
        }

        public DataSet GetNewsUnitStat(DateTime starttime, DateTime endtime, string UnitIds, out int TotalUnits, out int Totalnews, out int Totalmedias, out int Totalnums)
        {
            // The overload that starts with two DateTime values sends @UnitIds as NVarChar(2000)
            // and copies back four output totals, each converted with Convert.ToInt32.
            DataSet ds = FillDataSet("GetNewsUnitStat", "@StartTime", starttime, "@EndTime", endtime, "@UnitIds", UnitIds, "@TotalUnits", out TotalUnits,
                "@Totalnews", out Totalnews, "@Totalmedias", out Totalmedias, "@Totalnums", out Totalnums);
            return ds;
        }

        public DataSet GetUserNewsStatistics(int currentPageIndex, int pageSize, string bigClassId, DateTime starttime, DateTime endtime,
            string username, out int TotalRecords, out int TotalNews, out int TotalPassed)
        {
            // bigClassId is a string here and travels as NVarChar(4000) under @BigClassIDs. The
            // user name goes as NVarChar(50) under @FullName, and the three totals come back as
            // outputs.
            DataSet ds = FillDataSet("GetUserNewsStatistics", "@PageIndex", currentPageIndex, "@PageSize", pageSize, "@BigClassIDs", bigClassId, "@StartTime", starttime, "@EndTime", endtime,"@FullName", username,
                "@TotalRecords", out TotalRecords, "@TotalNews", out TotalNews, "@TotalPassed", out TotalPassed);
            return ds;
        }
        #endregion

        #endregion

        public DataSet NewsByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, string searchStr)
        {
            // Same procedure as the five-argument form, with the caller's searchStr in the
            // VarChar(100) slot.
            DataSet ds = FillDataSet("GetNewsByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@searchStr", searchStr);
            int intPkId;
            // Duplicate rows are rewritten in place from their source rows before the DataSet is
            // returned.
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByBigClassId(int gateId, int bigClassId, int currentPage, int pageSize, string searchStr)
        {
            // Four Int values and searchStr go through the (four ints, string) overload, which
            // sends the string as VarChar(200); this form has no @gradeId among its parameters.
            DataSet ds = FillDataSet("GetNewsByBigClassId", "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@searchStr", searchStr);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int isImageNews)
        {
            // Five Int values through the five-int overload; duplicated rows are then resolved in
            // place.
            DataSet ds = FillDataSet("GetNewsByBigClassIdAndisImageNews", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByBigClassIdAndisImageNewsAndPassed(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int isImageNews)
        {
            // Five Int values through the five-int overload, the same layout as the previous form.
            DataSet ds = FillDataSet("GetNewsByBigClassIdAndisImageNewsAndPassed", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        /// <summary>
        /// 历史上的今天类型的新闻单位
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="isImageNews"></param>
        /// <param name="happenDate"></param>
        /// <returns></returns>
        public DataSet TodayInHistoryByBigClassIdAndisImageNewsAndPassed(int gradeId, int gateId, int currentPage, int pageSize, int isImageNews, string happenDate)
        {
            // Four Int values and @happenDate go through the (four ints, string) overload, so the
            // date text is sent as VarChar(200).
            DataSet ds = FillDataSet("GetTodayInHistoryByBigClassIdAndisImageNewsAndPassed", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize, "@happenDate", happenDate);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByClick(int gradeId, int gateId, int pageSize, int menuId)
        {
            // Four Int values through the four-int overload, with no duplicate resolution.
            return FillDataSet("GetNewsByClick", "@gradeId", gradeId, "@gateId", gateId, "@pageSize", pageSize, "@menuId", menuId);
        }

        public DataSet GameByClick(int gradeId, int gateId, int pageSize)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetGameByClick", "@gradeId", gradeId, "@gateId", gateId, "@pageSize", pageSize);
        }

        public DataSet NewsByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int userId)
        {
            // Six Int values through the six-int overload.
            DataSet ds = FillDataSet("GetNewsByBigClassIdAndUsersId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@usersId", userId);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    DataRow dr = GetDuplicatedInfoForNews(intPkId, row);
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        row[i] = dr[i];
                    }
                }
            }
            return ds;
        }

        public DataSet NewsByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int userId, string searchStr)
        {
            // Six Int values and @searchStr as VarChar(100) go through the (six ints, string)
            // overload.
            DataSet ds = FillDataSet("GetNewsByBigClassIdAndUsersId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@usersId", userId, "@searchStr", searchStr);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    DataRow dr = GetDuplicatedInfoForNews(intPkId, row);
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        row[i] = dr[i];
                    }
                }
            }
            return ds;
        }

        public DataSet NewsByBigClassIdAndpassed(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int passed)
        {
            // Six Int values through the six-int overload, followed by duplicate resolution.
            DataSet ds = FillDataSet("GetNewsByBigClassIdAndpassed", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        /// <summary>
        /// 历史上的今天类型的新闻篇
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="bigClassId"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="passed"></param>
        /// <param name="happenDate"></param>
        /// <returns></returns>
        public DataSet TodayInHistoryByBigClassIdAndpassed(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int passed,string happenDate)
        {
            // Six Int values and @happenDate as VarChar(100) go through the (six ints, string)
            // overload.
            DataSet ds = FillDataSet("GetTodayInHistoryByBigClassIdAndpassed", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed,"@happenDate",happenDate);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet AuditingNewsByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId,ref int recordCount)
        {
            // Goes through the (int, int, string, int, int, int, ref int) overload. @manageAll is
            // sent as VarChar(100), and @recordCount is an output read back with an (int) cast.
            DataSet ds = FillDataSet("GetAuditingNewsByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId,"@recordCount",ref recordCount);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet AuditingLinkByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount)
        {
            // Same overload and layout as AuditingNewsByUserId, without duplicate handling.
            DataSet ds = FillDataSet("GetAuditingLinkByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount);
            return ds;
        }

        public DataSet AuditingLinkGangByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount)
        {
            // Same overload and layout again, against the link-gang procedure.
            DataSet ds = FillDataSet("GetAuditingLinkGangByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount);
            return ds;
        }

        public DataSet AuditingBoardByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount)
        {
            // Board rows flagged as duplicates get only name and boardContent replaced, looked up
            // through the source kind stored in duplicateFrom.
            DataSet ds = FillDataSet("GetAuditingBoardByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount);
            int intPkId;
            string duplicateFrom;
            string[] arrNameAndContent;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    // A DBNull duplicateFrom becomes an empty string, which matches neither 'news'
                    // nor 'board', so name and boardContent are then set to empty strings.
                    duplicateFrom = row["duplicateFrom"].ToString();
                    arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        public DataSet AuditingPeopleByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount)
        {
            // Same (int, int, string, int, int, int, ref int) overload as the other auditing
            // lists.
            DataSet ds = FillDataSet("GetAuditingPeopleByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount);
            return ds;
        }

        public DataSet AuditingReviewsByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount)
        {
            // Review rows use the news duplicate rule, so their table must hold all the news
            // columns copied by GetDuplicatedInfoForNews.
            DataSet ds = FillDataSet("GetAuditingReviewsByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet AuditingMessageBoardByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount)
        {
            // Same auditing overload, with no post-processing of rows.
            return FillDataSet("GetAuditingMessageBoardByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount);
        }

        public DataSet AuditingCountByUserId(int gradeId, int gateId, string manageAll, int userId, ref int newsCount, ref int reviewsCount,ref int messageBoardCount,ref int linkCount,ref int peopleCount)
        {
            // Sends four inputs, with @manageAll as VarChar(8000), and reads five outputs through
            // the overload with five ref ints. Each count replaces the caller's variable after
            // Fill; their incoming values are not sent.
            return FillDataSet("GetAuditingCount", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@userId", userId, "@newsCount", ref newsCount, "@reviewsCount", ref reviewsCount, "@messageBoardCount", ref messageBoardCount,"@linkCount",ref linkCount,"@peopleCount",ref peopleCount);
        }

        public DataSet LatestNewsByPassed(int gradeId, int gateId, int currentPage, int pageSize, int passed, int menuId)
        {
            // All eight values are plain Int inputs through the eight-int overload, so
            // @recordCount and @pageCount are sent as the constant 1 and no count is read back.
            DataSet ds = FillDataSet("GetLatestNewsByPassed", "@gradeId", gradeId, "@gateId", gateId, "@pageIndex", currentPage, "@pageSize", pageSize, "@passed", passed, "@recordCount", 1, "@pageCount", 1, "@menuId", menuId);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    DataRow dr = GetDuplicatedInfoForNews(intPkId, row);
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        row[i] = dr[i];
                    }
                }
            }
            return ds;
        }

        public DataSet TodayInHistoryShortByPassed(int gradeId, int gateId, int currentPage, int pageSize, int passed, string happenDate)
        {
            // Five Int values and @happenDate as VarChar(100) go through the (five ints, string)
            // overload.
            return FillDataSet("GetTodayInHistoryShortByPassed", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed,"@happenDate",happenDate);
        }
        public DataSet LatestGameByPassed(int gradeId, int gateId, int currentPage, int pageSize, int passed)
        {
            // Seven Int inputs through the seven-int overload, again with @recordCount and
            // @pageCount sent as 1 rather than read back.
            return FillDataSet("GetLatestGameByPassed", "@gradeId", gradeId, "@gateId", gateId, "@pageIndex", currentPage, "@pageSize", pageSize, "@passed", passed, "@recordCount", 1, "@pageCount", 1);
        }

        public DataSet NewsBySpecialAndPassed(int gradeId, int gateId, int special, int currentPage, int pageSize, int passed)
        {
            // Six Int values through the six-int overload.
            return FillDataSet("GetNewsBySpecialAndpassed", "@gradeId", gradeId, "@gateId", gateId, "@special", special, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed);
        }

        public DataSet NewsByRecommand(int pageSize, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload, in the order pageSize, gradeId,
            // gateId.
            return FillDataSet("GetNewsByRecommand", "@pageSize", pageSize, "@gradeId", gradeId, "@gateId", gateId);
        }

        public DataSet ImageNewsByRecommand(int pageSize, int gradeId, int gateId)
        {
            // Three Int values; the image rows then get the news duplicate rule applied.
            DataSet ds= FillDataSet("GetImageNewsByRecommand", "@pageSize", pageSize, "@gradeId", gradeId, "@gateId", gateId);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByContent(int NewSearchbigClassId, int gradeId, int gateId, string content, int currentPage, int pageSize, int bigClassId)
        {
            // Same seven-value search overload as NewsByAll, with @content in the VarChar(100)
            // slot.
            return FillDataSet("GetNewsByContent", "@gradeId", gradeId, "@gateId", gateId, "@content", content, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId);
        }
        /// <summary>
        /// 热点新闻
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <returns></returns>
        public DataSet NewsByHot(int gradeId, int gateId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetNewsByHot", "@gradeId", gradeId, "@gateId", gateId);
        }
        /// <summary>
        /// 图片新闻
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="bigClassId"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="passed"></param>
        /// <returns></returns>
        public DataSet NewsByIsImageNews(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int passed)
        {
            // Six Int values through the six-int overload, followed by duplicate resolution.
            DataSet ds = FillDataSet("GetNewsByIsImageNews", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByPkId(int pkId, int gradeId, int gateId)
        {
            // Only the first returned row is checked for the duplicate flag; an empty result
            // returns the empty DataSet unchanged.
            DataSet ds = FillDataSet("GetNewsByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    int intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        /// <summary>
        /// 用于Oracle 读取新闻内容
        /// </summary>
        /// <param name="pkId"></param>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <returns></returns>
        public DataSet NewsByPkIdForOra(int pkId, int gradeId, int gateId)
        {
            // Runs the same procedure as NewsByPkId but leaves duplicate rows as stored, with no
            // source lookup.
            DataSet ds = FillDataSet("GetNewsByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            return ds;
        }


        private DataSet NewsByPkId(int pkId)
        {
            // Private single-key lookup used by the duplicate helpers; it runs
            // GetNewsByPkIdForDuplicating, which takes no grade or gate values.
            return FillDataSet("GetNewsByPkIdForDuplicating", "@pkId", pkId);
        }

        #region 当看全文时接口返回重复信息和点击数都重复的信息即当前信息
        public DataSet NewsByPkIdAndClick(int pkId, int gradeId, int gateId)
        {
            // Returns the first row with duplicate content resolved, and for a duplicate also
            // increments the source row's click count.
            DataSet ds = FillDataSet("GetNewsByPkIdAndClick", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    int intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                    // Adds one to the click column of the source news row with a text command;
                    // intPkId is an int, so only digits enter the SQL text. The row copied just
                    // above read click before this update, so the returned click is the value
                    // before the increment. Example: a stored click of 10 returns 10 and leaves 11
                    // stored.
                    Database.ExecuteNonQuery(CommandType.Text, "update news set [click] = [click] + 1 where pkid = " + intPkId.ToString());
                }
            }
            return ds;
        }
        #endregion

        /// <summary>
        /// 按专题获取信息
        /// </summary>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="bigClassId"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="passed"></param>
        /// <param name="special"></param>
        /// <returns></returns>
        public DataSet NewsBySpecialId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int passed, int special)
        {
            // Seven Int values through the seven-int overload.
            DataSet ds = FillDataSet("GetNewsByNewsBySpecialId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed, "@special", special);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    DataRow dr = GetDuplicatedInfoForNews(intPkId, row);
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        row[i] = dr[i];
                    }
                }
            }
            return ds;
        }

        public DataSet NewsByTitle(int NewSearchbigClassId, int gradeId, int gateId, string title, int currentPage, int pageSize, int bigClassId)
        {
            // Same seven-value search overload as NewsByAll, with @title in the VarChar(100) slot.
            return FillDataSet("GetNewsByTitle", "@gradeId", gradeId, "@gateId", gateId, "@title", title, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId);
        }


        public DataSet NewsSearchCount(int gradeId, int gateId, string searchStr, int type, int bigClassId, int NewSearchbigClassId, ref int recordCount)
        {
            // Goes through the (int, int, string, int, int, int, ref int) overload that sends
            // @searchStr as VarChar(8000); @recordCount comes back through an (int) cast.
            return FillDataSet("GetNewsSearchCount", "@gradeId", gradeId, "@gateId", gateId, "@searchStr", searchStr, "@type", type, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId, "@recordCount", ref recordCount);
        }

        public DataSet NewsByPage(string searchStr, int currentPage, int pageSize, ref int recordCount, ref int pageCount)
        {
            // Goes through the (string, int, int, ref, ref) overload. @searchStr is sent as
            // VarChar(500), and both @recordCount and @pageCount are outputs copied back after
            // Fill.
            return FillDataSet("GetNewsByPage", "@searchStr", searchStr, "@pageIndex", currentPage, "@pageSize", pageSize, "@recordCount", ref recordCount, "@pageCount", ref pageCount);
        }
        /// <summary>
        /// 操作日志记录查询
        /// </summary>
        /// <param name="searchStr"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="recordCount"></param>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        public DataSet OperationLogByPage(string searchStr, int currentPage, int pageSize, ref int recordCount, ref int pageCount)
        {
            // Same (string, int, int, ref, ref) overload and output handling as NewsByPage.
            return FillDataSet("GetOperationLogByPage", "@searchStr", searchStr, "@pageIndex", currentPage, "@pageSize", pageSize, "@recordCount", ref recordCount, "@pageCount", ref pageCount);
        }
        /// <summary>
        /// 操作日志记录查询
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns></returns>
        public DataSet OperationLogByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetOperationLogByPkId", "@pkId", pkId);
        }
        /// <summary>
        /// 用户管理查询
        /// </summary>
        /// <param name="searchStr"></param>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="recordCount"></param>
        /// <param name="pageCount"></param>
        /// <returns></returns>
        public DataSet GetUsersByPage(string searchStr, int currentPage, int pageSize, ref int recordCount, ref int pageCount)
        {
            // Same paged overload again, against GetUsersByPage.
            return FillDataSet("GetUsersByPage", "@searchStr", searchStr, "@pageIndex", currentPage, "@pageSize", pageSize, "@recordCount", ref recordCount, "@pageCount", ref pageCount);
        }

        public DataSet NewsByUpdateTime(int gradeId, int gateId, int pageSize)
        {
            // Three Int values, followed by the news duplicate rule on every row.
            DataSet ds = FillDataSet("GetNewsByUpdateTime", "@gradeId", gradeId, "@gateId", gateId, "@pageSize", pageSize);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByBeforePkId(int pkId, int gradeId, int gateId)
        {
            // Only the first returned row is considered; if it is a duplicate, its columns come
            // from the source row.
            DataSet ds = FillDataSet("GetNewsByBeforePkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    int intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }

        public DataSet NewsByAfterPkId(int pkId, int gradeId, int gateId)
        {
            // First-row duplicate resolution, the same as NewsByBeforePkId.
            DataSet ds = FillDataSet("GetNewsByAfterPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    int intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    DataRow dr = GetDuplicatedInfoForNews(intPkId, row);
                    for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                    {
                        row[i] = dr[i];
                    }
                }
            }
            return ds;
        }

        public DataSet TodayInHistoryByPkId(int pkId, int gradeId, int gateId)
        {
            // First-row duplicate resolution, applied to the history procedure's row.
            DataSet ds = FillDataSet("GetTodayInHistoryByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    int intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        #endregion

        #region 获得视野设计模板信息：ArtDesign
        public DataSet ArtDesign(int currentPage, int pageSize)   
        { 
            // Two Int values through the two-int overload.
            return FillDataSet("GetArtDesign", "@currentPage", currentPage, "@pageSize", pageSize); 
        }

        public DataSet ArtDesignTemplate()
        {
            return FillDataSet("GetArtDesignTemplate");
        }
        public DataSet ArtDesignByMenuId(int menuId)              
        { 
            // Single Int @menuId through the one-int overload.
            return FillDataSet("GetArtDesignByMenuId", "@menuId", menuId); 
        }
        public DataSet ArtDesignByPkId(int pkId)              
        { 
            return FillDataSet("GetArtDesignByPkId", "@pkId", pkId); 
        }
        public DataSet ArtDesignTemplateByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetArtDesignTemplateByPkId", "@pkId", pkId);
        }
        public DataSet ArtDesignTemplateByName(string name)
        {
            // @name goes out as VarChar(100) through the single-string overload.
            return FillDataSet("GetArtDesignTemplateByName", "@name", name); 
        }
        #endregion

        #region 获得栏目菜单及编号信息：MenuAndCode
        public DataSet MenuAndCode() { return FillDataSet("GetMenuAndCode"); }
        #endregion

        /// <summary>
        /// 弹出窗口
        /// </summary>
        /// <param name="pkId"></param>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <returns></returns>
        public DataSet PopWindowByPkId(int pkId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetPopWindowByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
        }

        public DataSet PopWindow(int gradeId, int gateId, int currentPage, int pageSize)
        {
            // Four Int values through the four-int overload.
            return FillDataSet("GetPopWindow", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize);
        }

        public DataSet PopWindowByUserId(int gradeId, int gateId, int currentPage, int pageSize,int userId)
        {
            // Five Int values through the five-int overload.
            return FillDataSet("GetPopWindowByUserId", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize,"@userId",userId);
        }

        public DataSet PopWindowByPassed(int gradeId,int gateId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetPopWindowByPassed","@gradeId",gradeId,"@gateId",gateId);
        }

        public DataSet ShowItem(int parentId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetShowItem","@parentId",parentId,"@gradeId",gradeId,"@gateId",gateId);
        }

        #region 获得菜单样式用的信息：MenuSet
        public DataSet MenuSetByPkId(int pkId) { return FillDataSet("GetMenuSetByPkId", "@pkId", pkId); }
        /// <summary>
        /// 获取菜单配置相关信息
        /// </summary>
        /// <param name="AdminId"></param>
        /// <returns></returns>
        public DataSet MenuSetByAdminId(int AdminId) { return FillDataSet("GetMenuSetByAdminId", "@AdminId", AdminId); }
        /// <summary>
        /// 获取菜单配置相关信息
        /// </summary>
        /// <returns></returns>
        public DataSet MenuSet() { return FillDataSet("GetMenuSet"); }
        #endregion

        #region 获得广告原信息
        public DataSet BannerByPkId(int pkId) { return FillDataSet("GetBannerByPkId", "@pkId", pkId); }
        public DataSet Banner() { return FillDataSet("GetBanner"); }
        public DataSet BannerGroup() { return FillDataSet("GetBannerGroup"); }
        public DataSet BannerGroupByAdminId(int adminId) { return FillDataSet("GetBannerGroupByAdminId", "@adminId", adminId); }
        public DataSet BannerByAdminId(int adminId) { return FillDataSet("GetBannerByAdminId", "@adminId", adminId); }
        public DataSet BannerByGroupingId(int groupingId) { return FillDataSet("GetBannerByGroupingId", "@groupingId", groupingId); }
        #endregion

        #region 留言板属性
        public DataSet MessageBoardProperty() { return FillDataSet("GetMessageBoardProperty"); }
        #endregion


        #region 前台网站样式
        public DataSet SiteBasicProperty() { return FillDataSet("GetSiteBasicProperty"); }
        public DataSet SiteOtherProperty() { return FillDataSet("GetSiteOtherProperty"); }

        #endregion


        #region 信息编辑时获取单位信息
        public DataSet UnitInfo() { return FillDataSet("GetUnitInfo"); }
        #endregion

        #region 上传文件信息
        public DataSet UploadFilesProperty() { return FillDataSet("GetUploadFilesProperty"); }
        #endregion

        #region 信息编辑时录入 模板
        public DataSet LibrariesTemplate() { return FillDataSet("GetLibrariesTemplate"); }
        public DataSet LibrariesTemplateByAdminId(int adminId) { return FillDataSet("GetLibrariesTemplateByAdminId","@adminId",adminId); }
        public DataSet LibrariesTemplateByPkId(int pkId) { return FillDataSet("GetLibrariesTemplateByPkId", "@pkId", pkId); }

        #endregion

        #region 请求人次信息StatInfo
        public DataSet Stat()
        {
            DataSet ds = FillDataSet("GetStat");
            return ds;
        }

        #region 交换链接取数据
        public DataSet LinkByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize)
        {
            // Five Int values through the five-int overload.
            return FillDataSet("GetLinkByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize);
        }
        public DataSet LinkByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int userId)
        {
            // Six Int values through the six-int overload.
            return FillDataSet("GetLinkByBigClassIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId);
        }
        public DataSet LinkByPkId(int pkId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetLinkByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
        }
        #endregion

        #region 友情链接取数据
        public DataSet LinkGroupByPkId(int pkId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetLinkGroupByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
        }
        public DataSet LinkGroupByBigClassId(int gradeId, int gateId, int currentPage, int pageSize, int bigClassId)
        {
            // Five Int values through the five-int overload, with bigClassId last.
            return FillDataSet("GetLinkGroupByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId);
        }
        public DataSet LinkGroupByBigClassIdAndUserId(int gradeId, int gateId, int currentPage, int pageSize, int bigClassId, int userId)
        {
            // Six Int values through the six-int overload.
            return FillDataSet("GetLinkGroupByBigClassIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@userId", userId);
        }
        #endregion

        #region 友情链接站点取数据
        public DataSet LinkGangsByGroupIdAndUserId(int gradeId, int gateId, int currentPage, int pageSize, int groupId, int userId, ref int recordCount)
        {
            // Six Int inputs plus @recordCount as an output go through the six-int-and-ref
            // overload.
            return FillDataSet("GetLinkGangsByGroupIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize, "@groupId", groupId, "@userId", userId, "@recordCount", ref recordCount);
        }
        public DataSet LinkGangsByGroupId(int gradeId, int gateId, int currentPage, int pageSize, int groupId, ref int recordCount)
        {
            // Five Int inputs plus @recordCount as an output go through the five-int-and-ref
            // overload.
            return FillDataSet("GetLinkGangsByGroupId", "@gradeId", gradeId, "@gateId", gateId, "@currentPage", currentPage, "@pageSize", pageSize, "@groupId", groupId, "@recordCount", ref recordCount);
        }
        public DataSet LinkGangByPkId(int pkId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetLinkGangByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
        }
        #endregion

        #region 人物专访取数据
        public DataSet PeopleByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize)
        {
            // Five Int values through the five-int overload.
            return FillDataSet("GetPeopleByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize);
        }
        public DataSet PeopleByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int userId)
        {
            // Six Int values through the six-int overload.
            return FillDataSet("GetPeopleByBigClassIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId);
        }
        public DataSet PeopleByBigClassIdAndPassed(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int passed)
        {
            // Six Int values through the six-int overload, with passed last.
            return FillDataSet("GetPeopleByBigClassIdAndPassed", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@passed", passed);
        }
        public DataSet PeopleByPkId(int pkId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetPeopleByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
        }
        #endregion
        #endregion
        #region 留言板属性
        /// <summary>
        /// 获取重复名称与内容
        /// </summary>
        /// <param name="pkId"></param>
        /// <param name="duplicateFrom"></param>
        /// <returns></returns>
        private string[] GetDuplicatedNameAndContentForBoard(int pkId, string duplicateFrom)
        {
            // Starts as two empty strings. This is also the result for an unknown source kind or a
            // missing source row, so callers then blank out name and boardContent.
            string[] result = new string[2] { "", "" };
            // Each lookup below runs on this new instance, so its @pkId does not land on the
            // caller's command.
            GetData getData = new GetData();
            // The match ignores case and surrounding spaces: ' News ' selects the news branch.
            switch (duplicateFrom.ToLower().Trim())
            {
                case "news":
                    // A news source supplies intactTitle as the name and content as the body.
                    DataSet dsNews = getData.NewsByPkId(pkId);
                    if (dsNews.Tables[0].Rows.Count != 0)
                    {
                        result[0] = dsNews.Tables[0].Rows[0]["intactTitle"].ToString();
                        result[1] = dsNews.Tables[0].Rows[0]["content"].ToString();
                    }
                    break;
                case "board":
                    // A board source supplies its own name and boardContent, read through the
                    // private BoardByPkId(int).
                    DataSet dsBoard = getData.BoardByPkId(pkId);
                    if (dsBoard.Tables[0].Rows.Count != 0)
                    {
                        result[0] = dsBoard.Tables[0].Rows[0]["name"].ToString();
                        result[1] = dsBoard.Tables[0].Rows[0]["boardContent"].ToString();
                    }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Lists board rows, then for each row flagged isDuplicated = 1 overwrites name and
        /// boardContent with the source's values, found through duplicateFrom and duplicatedPkId.
        /// </summary>
        public DataSet Board(int gradeId, int gateId)
        {
            DataSet ds = FillDataSet("GetBoard", "@gradeId", gradeId, "@gateId", gateId);
            int intPkId;
            string duplicateFrom;
            string[] arrNameAndContent;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    duplicateFrom = row["duplicateFrom"].ToString();
                    arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        public DataSet BoardByPassed(int gradeId, int gateId)
        {
            // Two Int values; duplicate board rows are resolved the same way as in Board.
            DataSet ds = FillDataSet("GetBoardByPassed", "@gradeId", gradeId, "@gateId", gateId);
            int intPkId;
            string duplicateFrom;
            string[] arrNameAndContent;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    duplicateFrom = row["duplicateFrom"].ToString();
                    arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        public DataSet BoardByBigClassIdAndPassed(int gradeId, int gateId, int bigClassId)
        {
            // Three Int values, followed by the same board duplicate rule.
            DataSet ds = FillDataSet("GetBoardByBigClassIdAndPassed", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId);
            int intPkId;
            string duplicateFrom;
            string[] arrNameAndContent;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    duplicateFrom = row["duplicateFrom"].ToString();
                    arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        public DataSet BoardByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int userId)
        {
            // Four Int values through the four-int overload, followed by the board duplicate rule.
            DataSet ds = FillDataSet("GetBoardByBigClassIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@userId", userId);
            int intPkId;
            string duplicateFrom;
            string[] arrNameAndContent;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    duplicateFrom = row["duplicateFrom"].ToString();
                    arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        public DataSet BoardByBigClassId(int gradeId, int gateId, int bigClassId)
        {
            // Three Int values, followed by the board duplicate rule.
            DataSet ds = FillDataSet("GetBoardByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId);
            int intPkId;
            string duplicateFrom;
            string[] arrNameAndContent;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    duplicateFrom = row["duplicateFrom"].ToString();
                    arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        public DataSet BoardByPkId(int pkId, int gradeId, int gateId)
        {
            // Only the first returned row is considered; an empty result returns the empty DataSet
            // unchanged.
            DataSet ds = FillDataSet("GetBoardByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
            if (ds.Tables[0].Rows.Count != 0)
            {
                DataRow row = ds.Tables[0].Rows[0];
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    int intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    string duplicateFrom = row["duplicateFrom"].ToString();
                    string[] arrNameAndContent = GetDuplicatedNameAndContentForBoard(intPkId, duplicateFrom);
                    row["name"] = arrNameAndContent[0];
                    row["boardContent"] = arrNameAndContent[1];
                }
            }
            return ds;
        }

        private DataSet BoardByPkId(int pkId)
        {
            // Private single-key lookup used by GetDuplicatedNameAndContentForBoard; it takes no
            // grade or gate values.
            return FillDataSet("GetBoardByPkIdForDuplicating", "@pkId", pkId);
        }

        public DataSet ReviewByNewsId(int NewsId, int gradeId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetReviewByNewsId", "@NewsId", NewsId, "@gradeId", gradeId);
        }

        public DataSet ReviewByNewsIdAndPassed(int NewsId, int gradeId)
        {
            return FillDataSet("GetReviewByNewsIdAndPassed", "@NewsId", NewsId, "@gradeId", gradeId);
        }

        public DataSet ReviewByPkId(int pkId, int gradeId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetReviewByPkId", "@pkId", pkId, "@gradeId", gradeId);
        }
        #endregion
        #region 图片广告和背景Ad
        public DataSet AdByBigClassIdAndType(int gradeId, int gateId, int bigClassId, int type)
        {
            // Four Int values through the four-int overload.
            return FillDataSet("GetAdByBigClassIdAndType", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@type", type);
        }

        public DataSet AdByPkId(int pkId, int gradeId, int gateId)
        {
            // Three Int values through the three-int overload.
            return FillDataSet("GetAdByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId);
        }

        public DataSet AdByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize)
        {
            // Five Int values through the five-int overload.
            return FillDataSet("GetAdByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize);
        }
        public DataSet AdByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int userId)
        {
            // Six Int values through the six-int overload.
            return FillDataSet("GetAdByBigClassIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId);
        }
        #endregion
        #region 导入接口IncludePage
        /// <summary>
        /// Four Int values through the four-int overload.
        /// </summary>
        public DataSet IncludePage(int gradeId, int gateId, int bigClassId, int type) { return FillDataSet("GetIncludePage", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@type", type); }
        /// <summary>
        /// Five Int values through the five-int overload.
        /// </summary>
        public DataSet IncludePageByBigClassId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize) { return FillDataSet("GetIncludePageByBigClassId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize); }
        /// <summary>
        /// Six Int values through the six-int overload.
        /// </summary>
        public DataSet IncludePageByBigClassIdAndUserId(int gradeId, int gateId, int bigClassId, int currentPage, int pageSize, int userId) { return FillDataSet("GetIncludePageByBigClassIdAndUserId", "@gradeId", gradeId, "@gateId", gateId, "@bigClassId", bigClassId, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId); }
        /// <summary>
        /// Three Int values through the three-int overload.
        /// </summary>
        public DataSet IncludePageByPkId(int pkId, int gradeId, int gateId) { return FillDataSet("GetIncludePageByPkId", "@pkId", pkId, "@gradeId", gradeId, "@gateId", gateId); }
        #endregion

        #region 数据备份
        /// <summary>
        /// 获取备份的信息
        /// </summary>
        /// <returns></returns>
        public DataSet BackupInfo() 
        { 
            return FillDataSet("GetBackupInfo"); 
        }

        /// <summary>
        /// 获取备份的信息
        /// </summary>
        /// <returns></returns>
        public DataSet BackupInfoByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetBackupInfoByPkId","@pkId",pkId);
        }
        #endregion

        #region 投稿
        /// <summary>
        /// 根据信息Id获得批注信息
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns></returns>
        public DataSet GetContributePostilByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetContributePostilByPkId","@pkId",pkId);
        }

        /// <summary>
        /// 获取所有的信息批注
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllContributePostil()
        {
            return FillDataSet("GetContributePostil"); 
        }
        #endregion

        #region 调查
        public DataSet ResearByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetResearByPkId", "@pkId", pkId);
        }

        public DataSet ResearByBigClassId(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            return FillDataSet("GetResearByBigClassId","@bigClassId",bigClassId);
            
        }
        #endregion

        #region FillDataSet DataBase Operation
        /// <summary>
        /// Sets the pattern every overload repeats: point the shared command at a stored procedure,
        /// fill a new DataSet, dispose the adapter and return the DataSet. Fill opens a closed
        /// connection and closes it afterwards, and any SqlException from the procedure propagates
        /// to the caller.
        /// </summary>
        public DataSet FillDataSet(string commandText)
        {
            DataSet fillDataSet = new DataSet();
            // cmdSelect is the command object held by the adapter, not a copy, so every setting
            // below changes the shared command.
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Text-command counterpart of the single-Int overload, used by the generated SignUp query;
        /// commandText must already be complete SQL containing the named placeholder.
        /// </summary>
        public DataSet FillDataSetForText(string commandText, string paramName, int paramValue)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.Text;
            // Parameters.Add returns the new SqlParameter, so its Value is set in the same
            // statement.
            cmdSelect.Parameters.Add(paramName, SqlDbType.Int).Value = paramValue;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }
        /// <summary>
        /// Text-command counterpart that binds one VarChar(1000) parameter, used for the SignUp
        /// field filter.
        /// </summary>
        public DataSet FillDataSetForText(string commandText, string paramName, string paramValue)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.Text;
            cmdSelect.Parameters.Add(paramName, SqlDbType.VarChar, 1000).Value = paramValue;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Single Int input; most pkId and id lookups in this class reach the database through this
        /// overload.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName, int paramValue)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            cmdSelect.Parameters.Add(paramName, SqlDbType.Int).Value = paramValue;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Single input declared as SqlDbType.Float and given the long argument; LockIpByIp is the
        /// caller that passes a long.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName, long paramValue)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            cmdSelect.Parameters.Add(paramName, SqlDbType.Float).Value = paramValue;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Single VarChar(100) input; strings longer than 100 characters are cut to that size when
        /// sent.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName, string paramValue)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            cmdSelect.Parameters.Add(paramName, SqlDbType.VarChar, 100).Value = paramValue;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two VarChar(100) inputs, in the order given; the name and password lookups use this
        /// overload.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, string paramValue2)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue1;

             sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue2;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// A VarChar(250) input followed by an Int declared with size 4; the size on an Int
        /// parameter does not change how it is sent.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, int paramValue2)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 250);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int, 4);
            sqlParam.Value = paramValue2;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }
        /// <summary>
        /// The third parameter is output only. Its value is copied back into paramValue3 after Fill.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, int paramValue2,string paramName3,ref int paramValue3)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 250);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int, 4);
            sqlParam.Value = paramValue2;
            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int, 4);
            sqlParam.Direction = ParameterDirection.Output;

            dsCommand.Fill(fillDataSet);
            // Read after Fill because SQL Server delivers output values once the result set has
            // been consumed, which Fill does. The (int) unboxing throws InvalidCastException if
            // the procedure leaves the output NULL.
            paramValue3 = (int)cmdSelect.Parameters[paramName3].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Three VarChar(100) inputs in the order given.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, string paramValue2,
             string paramName3, string paramValue3)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue3;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs; the common path for pairs such as gradeId and gateId.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// An Int input followed by a VarChar(100) input.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, string paramValue2)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue2;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Three Int inputs; the common path for pkId, gradeId and gateId lookups.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs followed by a VarChar(100) input.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue3;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Four Int inputs.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs and two Int outputs. Both outputs are unboxed with (int) casts after
        /// Fill, so either one being NULL throws InvalidCastException.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, ref int paramValue3, string paramName4, ref int paramValue4)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;

            dsCommand.Fill(fillDataSet);
            paramValue3 = (int)cmdSelect.Parameters[paramName3].Value;
            paramValue4 = (int)cmdSelect.Parameters[paramName4].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Five Int inputs; most paged listings with gradeId, gateId, bigClassId, currentPage and
        /// pageSize land here.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4, string paramName5, int paramValue5)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;
            
            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }


        /// <summary>
        /// An Int input followed by a BigInt input carrying the long value; WebResearVoteIPByPkId
        /// uses this overload.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, long paramValue2)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlPara1 = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlPara1.Value = paramValue1;

            SqlParameter sqlPara2 = cmdSelect.Parameters.Add(paramName2, SqlDbType.BigInt);
            sqlPara2.Value = paramValue2;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Six inputs with a VarChar(100) string in third position and Int everywhere else.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, int paramValue4, string paramName5, int paramValue5, string paramName6, int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;
            
            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue3;
 
            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Four Int inputs followed by a VarChar(200) string.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4, string paramName5, string paramValue5)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.VarChar,200);
            sqlParam.Value = paramValue5;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Six Int inputs followed by a VarChar(100) string.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4, string paramName5, int paramValue5, string paramName6, int paramValue6,string paramName7,string paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;
            
            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue7;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs, a VarChar(100) search term, then four Int inputs; NewsByAll and the
        /// other keyword searches share this overload.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, int paramValue4, string paramName5, int paramValue5, string paramName6, int paramValue6,string paramName7,int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar,100);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Value = paramValue7;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs, two DateTime inputs, then four Int inputs; NewsCalendarSearch uses it.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, DateTime paramValue3, string paramName4, DateTime paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6, string paramName7, int paramValue7, string paramName8, int paramValue8)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Value = paramValue7;

            sqlParam = cmdSelect.Parameters.Add(paramName8, SqlDbType.Int);
            sqlParam.Value = paramValue8;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs, two DateTime inputs and two more Int inputs; NewsCalendarByDaySearch
        /// uses it.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, DateTime paramValue3, string paramName4, DateTime paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs, two DateTime inputs, an NVarChar(50) string and one Int output returned
        /// through an out argument.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, DateTime paramValue3, string paramName4, DateTime paramValue4,
            string paramName5, string paramValue5, string paramName6, out int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.DateTime);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.DateTime);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.NVarChar,50);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            // The direction is set through the collection by name, which reaches the parameter
            // added on the line above.
            cmdSelect.Parameters[paramName6].Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            // Convert.ToInt32 maps a DBNull output to 0 instead of throwing, unlike the (int)
            // casts used in the ref overloads.
            paramValue6 = Convert.ToInt32(cmdSelect.Parameters[paramName6].Value);
            return fillDataSet;
        }

        /// <summary>
        /// Same layout as the single-out form, but the string is NVarChar(2000) and there are two
        /// outputs.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, DateTime paramValue3, string paramName4, DateTime paramValue4,
            string paramName5, string paramValue5, string paramName6, out int paramValue6,string paramName7,out int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.DateTime);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.DateTime);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.NVarChar, 2000);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            // Both output parameters are added first and marked Output afterwards by name;
            // sqlParam ends up pointing only at the second one.
            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            cmdSelect.Parameters[paramName6].Direction = ParameterDirection.Output;
            cmdSelect.Parameters[paramName7].Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            // Each output is converted after Fill, with DBNull becoming 0.
            paramValue6 = Convert.ToInt32(cmdSelect.Parameters[paramName6].Value);
            paramValue7 = Convert.ToInt32(cmdSelect.Parameters[paramName7].Value);
            return fillDataSet;
        }

        /// <summary>
        /// Two DateTime inputs, an NVarChar(2000) string, then four Int outputs, each copied back
        /// with Convert.ToInt32.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, DateTime paramValue1, string paramName2, DateTime paramValue2, string paramName3, string paramValue3, string paramName4, out int paramValue4,
            string paramName5, out int paramValue5, string paramName6, out int paramValue6, string paramName7, out int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.DateTime);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.DateTime);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.NVarChar, 2000);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            cmdSelect.Parameters[paramName4].Direction = ParameterDirection.Output;
            cmdSelect.Parameters[paramName5].Direction = ParameterDirection.Output;
            cmdSelect.Parameters[paramName6].Direction = ParameterDirection.Output;
            cmdSelect.Parameters[paramName7].Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            paramValue4 = Convert.ToInt32(cmdSelect.Parameters[paramName4].Value);
            paramValue5 = Convert.ToInt32(cmdSelect.Parameters[paramName5].Value);
            paramValue6 = Convert.ToInt32(cmdSelect.Parameters[paramName6].Value);
            paramValue7 = Convert.ToInt32(cmdSelect.Parameters[paramName7].Value);
            return fillDataSet;
        }

        /// <summary>
        /// Nine parameters: Int, Int, NVarChar(4000), two DateTime values, NVarChar(50), then three
        /// Int outputs converted with Convert.ToInt32.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, DateTime paramValue4,
           string paramName5, DateTime paramValue5, string paramName6, string paramValue6, string paramName7, out int paramValue7, string paramName8, out int paramValue8, string paramName9, out int paramValue9)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.NVarChar,4000);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.NVarChar, 50);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam = cmdSelect.Parameters.Add(paramName8, SqlDbType.Int);
            sqlParam = cmdSelect.Parameters.Add(paramName9, SqlDbType.Int);

            cmdSelect.Parameters[paramName7].Direction = ParameterDirection.Output;
            cmdSelect.Parameters[paramName8].Direction = ParameterDirection.Output;
            cmdSelect.Parameters[paramName9].Direction = ParameterDirection.Output;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            paramValue7 = Convert.ToInt32(cmdSelect.Parameters[paramName7].Value);
            paramValue8 = Convert.ToInt32(cmdSelect.Parameters[paramName8].Value);
            paramValue9 = Convert.ToInt32(cmdSelect.Parameters[paramName9].Value);
            return fillDataSet;
        }

        /// <summary>
        /// Five Int inputs followed by a VarChar(100) string.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, string paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;
            
            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;
 
            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue6;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Five Int inputs, a VarChar(100) string, then one more Int.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, string paramValue6, string paramName7, int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Value = paramValue7;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Five Int inputs and one Int output read with an (int) cast; the caller's incoming value
        /// is ignored.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, ref int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            // Cast before Dispose; a NULL output throws InvalidCastException here.
            paramValue6 = (int)cmdSelect.Parameters[paramName6].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Three Int inputs and one output read with an (int) cast.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, ref int paramValue4)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue4 = (int)cmdSelect.Parameters[paramName4].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs, a VarChar(255) string and one output read with an (int) cast.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, ref int paramValue4)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar,255);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue4 = (int)cmdSelect.Parameters[paramName4].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// A VarChar(500) string, two Int inputs and two Int outputs; the paged search methods take
        /// this path for their record and page counts.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, ref int paramValue4, string paramName5, ref int paramValue5)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 500);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue4 = (int)cmdSelect.Parameters[paramName4].Value;
            paramValue5 = (int)cmdSelect.Parameters[paramName5].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Int, Int, a VarChar(100) string, Int, Int, then one Int output; the auditing lists use
        /// it.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, int paramValue4, string paramName5, int paramValue5, string paramName6, ref int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar,100);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue6 = (int)cmdSelect.Parameters[paramName6].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Six Int inputs and one Int output.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6, string paramName7, ref int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue7 = (int)cmdSelect.Parameters[paramName7].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }


        /// <summary>
        /// Int, Int, a VarChar(8000) string, three Int inputs, then one Int output; NewsSearchCount
        /// uses it.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6, string paramName7, ref int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar,8000);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue7 = (int)cmdSelect.Parameters[paramName7].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Four inputs, with the string as VarChar(8000), and five Int outputs, each unboxed with
        /// an (int) cast, so any NULL count throws InvalidCastException.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, string paramValue3, string paramName4, int paramValue4,
            string paramName5, ref int paramValue5, string paramName6, ref int paramValue6, string paramName7, ref int paramValue7, string paramName8, ref int paramValue8, string paramName9, ref int paramValue9)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
			sqlParam.Value = paramValue1;

			sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
			sqlParam.Value = paramValue2;

			sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar,8000);
			sqlParam.Value = paramValue3;

			sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
			sqlParam.Value = paramValue4;

			sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
			sqlParam.Direction = ParameterDirection.Output;

			sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
			sqlParam.Direction = ParameterDirection.Output;

			sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
			sqlParam.Direction = ParameterDirection.Output;

			sqlParam = cmdSelect.Parameters.Add(paramName8, SqlDbType.Int);
			sqlParam.Direction = ParameterDirection.Output;

            sqlParam = cmdSelect.Parameters.Add(paramName9, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
			dsCommand.Fill(fillDataSet);
            paramValue5 = (int)cmdSelect.Parameters[paramName5].Value;
            paramValue6 = (int)cmdSelect.Parameters[paramName6].Value;
            paramValue7 = (int)cmdSelect.Parameters[paramName7].Value;
            paramValue8 = (int)cmdSelect.Parameters[paramName8].Value;
            paramValue9 = (int)cmdSelect.Parameters[paramName9].Value;
            dsCommand.Dispose();
			return fillDataSet;
		}

        /// <summary>
        /// Six Int inputs; the DateTime overload of the same length is told apart by its parameter
        /// types.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Seven Int inputs.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6, string paramName7, int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;    

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Value = paramValue7;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Eight Int inputs; LatestNewsByPassed sends its constant count values through here as
        /// ordinary inputs.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6, string paramName7, int paramValue7, string paramName8, int paramValue8)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Value = paramValue7;

            sqlParam = cmdSelect.Parameters.Add(paramName8, SqlDbType.Int);
            sqlParam.Value = paramValue8;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }
        /// <summary>
        /// Two VarChar(100) strings followed by two Int inputs.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, string paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.VarChar, 100);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }
        
        /// <summary>
        /// Single VarChar input whose size is the argument i; NewsByAbout passes 3000.
        /// </summary>
        public DataSet FillDataSetAbout(string commandText, string paramName, string paramValue,int i)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            cmdSelect.Parameters.Add(paramName, SqlDbType.VarChar, i).Value = paramValue;
            dsCommand.Fill(fillDataSet);
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two size-4 Int inputs and one Int output read with an (int) cast.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, ref int paramValue3)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int,4);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int,4);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int,4);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue3 = (int)cmdSelect.Parameters[paramName3].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two VarChar(20) strings, two Int inputs and one Int output.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, string paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4, string paramName5, ref int paramValue5)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;

            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar,20);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.VarChar,20);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int,4);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int,4);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int,4);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue5 = (int)cmdSelect.Parameters[paramName5].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// paramName6 is added before the output paramName5; stored-procedure parameters are
        /// matched by name, so the add order does not change the binding. The two strings are
        /// VarChar(20), so longer text is cut to 20 characters.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, string paramValue1, string paramName2, string paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4, 
            string paramName5, ref int paramValue5, string paramName6, int paramValue6)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;

            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.VarChar, 20);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.VarChar, 20);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int, 4);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int, 4);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int, 4);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int, 4);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue5 = (int)cmdSelect.Parameters[paramName5].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }

        /// <summary>
        /// Two Int inputs, two DateTime inputs, two more Int inputs and one Int output;
        /// NewsCalendarSearchCount uses it.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, DateTime paramValue3, string paramName4, DateTime paramValue4,
            string paramName5, int paramValue5, string paramName6, int paramValue6, string paramName7, ref int paramValue7)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int, 4);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int, 4);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.DateTime, 8);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int, 4);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int, 4);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int, 4);
            sqlParam.Direction = ParameterDirection.Output;

            dsCommand.Fill(fillDataSet);
            paramValue7 = (int)cmdSelect.Parameters[paramName7].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }
        /// <summary>
        /// Four Int inputs and one Int output. Its separate name keeps it apart from the
        /// FillDataSet overloads; the two contribute listings call it.
        /// </summary>
        public DataSet FillDataSetRef(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2, string paramName3, int paramValue3, string paramName4, int paramValue4, string paramName5, ref int paramValue5)
        {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;
            
            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.Int);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;
            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            
            paramValue5 = (int)cmdSelect.Parameters[paramName5].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }
        #endregion

        #region 投稿
        public DataSet ContributeByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetContributeByPkId","@pkId",pkId);
        }
        public DataSet SiteContributeByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetSiteContributeByPkId","@pkId",pkId);
        }
        public DataSet ContributeByMenuIdAndBigClassId(int menuId, int currentPage, int pageSize, int bigClassId, ref int recordCount)
        {
            // Four Int inputs go through FillDataSetRef, and @recordCount comes back as an output.
            return FillDataSetRef("GetContributeByMenuIdAndBigClassId", "@menuId", menuId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@recordCount", ref recordCount);
        }
        public DataSet ContributeByMenuIdAndBigClassIdForAudit(int menuId, int currentPage, int pageSize, int bigClassId, ref int recordCount)
        {
            // Same FillDataSetRef layout, against the audit procedure.
            return FillDataSetRef("GetContributeByMenuIdAndBigClassIdForAudit", "@menuId", menuId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@recordCount", ref recordCount);
        }
        public DataSet ContributeByMenuIdAndBigClassIdAndState(int menuId, int currentPage, int pageSize, int bigClassId, int state, ref int recordCount)
        {
            // Five Int inputs and the @recordCount output go through the five-int-and-ref
            // overload.
            return FillDataSet("GetContributeByMenuIdAndBigClassIdAndState", "@menuId", menuId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@state", state, "@recordCount", ref recordCount);
        }
        public DataSet ContributeByMenuIdAndBigClassIdAndUserId(int menuId, int currentPage, int pageSize, int bigClassId, int userId, ref int recordCount)
        {
            // Five Int inputs and an output, the same overload as the state form above.
            return FillDataSet("GetContributeByMenuIdAndBigClassIdAndUserId", "@menuId", menuId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@userId", userId, "@recordCount", ref recordCount);
        }
        public DataSet ContributeByMenuIdAndBigClassIdAndUserIdForAudit(int menuId, int currentPage, int pageSize, int bigClassId, int userId, ref int recordCount)
        {
            // Same five-int-and-ref layout, against the audit procedure.
            return FillDataSet("GetContributeByMenuIdAndBigClassIdAndUserIdForAudit", "@menuId", menuId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@userId", userId, "@recordCount", ref recordCount);
        }
        public DataSet ContributeByMenuIdAndBigClassIdAndUserIdAndState(int menuId, int currentPage, int pageSize, int bigClassId, int userId, int state, ref int recordCount)
        {
            // Six Int inputs and the @recordCount output go through the six-int-and-ref overload.
            return FillDataSet("GetContributeByMenuIdAndBigClassIdAndUserIdAndState", "@menuId", menuId, "@currentPage", currentPage, "@pageSize", pageSize, "@bigClassId", bigClassId, "@userId", userId, "@state", state, "@recordCount", ref recordCount);
        }

        /// <summary>
        /// 根据投稿状态获得投稿信息
        /// </summary>
        /// <param name="currentPage"></param>
        /// <param name="pageSize"></param>
        /// <param name="state"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public DataSet SiteContributeByState(int currentPage, int pageSize, int state, ref int recordCount)
        {
            // Three Int inputs and the @recordCount output go through the three-int-and-ref
            // overload.
            return FillDataSet("GetSiteContributeByState", "@currentPage", currentPage, "@pageSize", pageSize, "@state", state, "@recordCount", ref recordCount);
        }

        #region 投稿统计
        public DataSet GetContributeStat(string beginTime, string endTime, int currentPage, int pageSize, ref int recordCount, int contributeSortType)
        {
            // beginTime and endTime are strings here, sent as VarChar(20). @contributeSortType is
            // added before the output @recordCount, which comes back through an (int) cast.
            return FillDataSet("GetContributeByStatTime", "@beginTime", beginTime, "@endTime", endTime, "@pageIndex", currentPage, "@pageSize", pageSize, "@recordCount", ref recordCount, "@contributeSortType", contributeSortType);
        }

        public DataSet GetContributesByUserId(int pageIndex, int pageSize, int gradeId, int gateId, int userId, ref int recordCount)
        {
            // Five Int inputs and the @recordCount output.
            return FillDataSet("GetContributesByUserId", "@pageIndex", pageIndex, "@pageSize", pageSize, "@gradeId", gradeId, "@gateId", gateId, "@userId", userId, "@recordCount", ref recordCount);
        }
        public DataSet GetContributesByPassed(int pageIndex, int pageSize, int gradeId, int gateId, ref int recordCount)
        {
            // @passed is fixed at 1 and sent as an ordinary Int input alongside the caller's four
            // values.
            return FillDataSet("GetContributesByPassed", "@pageIndex", pageIndex, "@pageSize", pageSize, "@gradeId", gradeId, "@gateId", gateId, "@passed", 1, "@recordCount", ref recordCount);
        }

        public DataSet GetContributeByPage(int pageIndex, int pageSize, ref int recordCount, int contributeSortType)
        {
            // Three Int inputs, with the sort type third, and the @recordCount output.
            return FillDataSet("GetContributesByPage", "@pageIndex", pageIndex, "@pageSize", pageSize, "@contributeSortType", contributeSortType, "@recordCount", ref recordCount);
        }
        #endregion
        #region 投稿相关
        public DataSet MenuByContributeId(int contributeId, int gradeId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetMenuByContributeId", "@contributeId", contributeId, "@gradeId", gradeId);
        }
        public DataSet BigClassAssociateByMenuId(int menuId, int gradeId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetBigClassAssociateByMenuId", "@menuId", menuId, "@gradeId", gradeId);
        }

        public DataSet GetSiteContributeClass()
        {
            return FillDataSet("GetSiteContributeClass");
        }
        public DataSet MenuByContributeClassAndBigClassId(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            return FillDataSet("GetMenuByContributeClassAndBigClassId", "@bigClassId", bigClassId);
        }

        #endregion
        #region 投稿栏目
        public DataSet ContributeClassByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetContributeClassById", "@pkId", pkId);
        }
        public DataSet BigClassAssocateByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetBigClassAssocateByPkId","@pkId",pkId);   
        }
        public DataSet SiteContributeClassByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetSiteContributeClassById", "@pkId",pkId);
        }
        #endregion
        #endregion
        #region 信息查询
        public DataSet GetInfoSearch(int bci){ return FillDataSet("GetInfoSearch","@BigClassID",bci); }
        public DataSet GetInfoList(string tableName,int pageSize ,int pageIndex ,ref int pageCount,ref int recordCount) 
        {  
         // Goes through the (string, int, int, ref, ref) overload: @TableName is sent as
         // VarChar(500), and @PageCount and @RecordCount are outputs.
         return  FillDataSet("GetInfoList","@TableName",tableName,"@PageSize",pageSize,"@PageIndex",pageIndex,"@PageCount",ref pageCount,"@RecordCount",ref recordCount); 
        }
        #endregion
        #region 服务器注册码
        public DataSet GetRegServiceList()
        {  
            return FillDataSet("GetRegServiceList");    
        }
        public DataSet GetRegServiceListByPkId(int pkId)
        {  
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetRegServiceListByPkId","@pkId",pkId);    
        }
        public DataSet MenuByRegServiceId(int regServiceId)
        {
            // Single Int @regServiceId through the one-int overload.
            return FillDataSet("GetMenuByRegServiceId", "@regServiceId", regServiceId);
        }
        #endregion

        #region 信息栏目对应服务器
       public DataSet GetServiceClassByPkId(int pkId)
        {  
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetServiceClassByPkId","@pkId",pkId);    
        }

       public DataSet GetRegServiceListByRegServiceCodeAndServiceId(string regServiceCode,int serviceId)
        {  
            // The (string, int) overload sends the code as VarChar(250) and the id as a size-4
            // Int.
            return FillDataSet("GetRegServiceListByRegServiceCodeAndServiceId","@regServiceCode",regServiceCode,"@serviceId",serviceId);    
        }
        #endregion

        #region 动态表单
       public DataSet DynamicTableList()
       { 
           return FillDataSet("DynamicTableList");      
       }
        #endregion

        #region 动态表单查询
       public DataSet DynamicTableSearchByPkId(int pkId)
       {
           // Single Int @PkId through the one-int overload.
           return FillDataSet("DynamicTableSearchByPkId","@PkId",pkId);    
       }
        #endregion

        #region 用户申请查询
       public DataSet UserApplyList(int pageSize, int pageIndex, ref int pageCount, ref int recordCount) 
       {  
             // Two Int inputs and two outputs go through the two-int-two-ref overload; both counts
             // replace the caller's variables.
             return  FillDataSet("UserApplyList","@PageSize",pageSize,"@PageIndex",pageIndex,"@PageCount",ref pageCount,"@RecordCount",ref recordCount); 
       }

       public DataSet UserApplyDetails(int pkId)
       {
           // Single Int @PkId through the one-int overload.
           return FillDataSet("UserApplyDetails","@PkId",pkId);    
       }
        #endregion
        #region Web在线调查
       public DataSet WebResearQuestionByBigClassId(int bigClassId)
       { 
           // Single Int @bigClassId through the one-int overload.
           return FillDataSet("GetWebResearQuestionByBigClassId","@bigClassId",bigClassId);    
       }

       public DataSet WebResearOptionsBypkId(int pkId)
       {
           // Single Int @pkId through the one-int overload.
           return FillDataSet("GetWebResearOptionsBypkId", "@pkId", pkId);    
       }
       public DataSet WebResearByPkId(int pkId)
       {
           // Single Int @pkId through the one-int overload.
           return FillDataSet("GetWebResearByPkId","@pkId",pkId);    
       }
       public DataSet WebResearOptionsByOptionsId(int pkId)
       {
           // The argument is named pkId but runs the options-by-options-id procedure, sent as
           // @pkId.
           return FillDataSet("GetWebResearOptionsByOptionsId","@pkId",pkId);    
       }
       public DataSet WebResearOptionsByBigClassId(int bigClassId)
       { 
           // Single Int @bigClassId, against a procedure whose name ends in bigClassID.
           return FillDataSet("GetWebResearOptionsBybigClassID","@bigClassId",bigClassId);    
       }

       public DataSet WebResearSpecialNameByBigClassId(int bigClassId)
       {
           // Single Int @bigClassId through the one-int overload.
           return FillDataSet("GetWebResearSpecialNameByBigClassId","@bigClassId",bigClassId);    
       }

       public DataSet WebResearAnswerByBigClassId(int bigClassId)
       { 
           // Single Int @BigClassId through the one-int overload.
           return FillDataSet("GetWebResearAnswerByBigClassId","@BigClassId",bigClassId);    
       }
       public DataSet WebResearTitle(int bigClassPkId)
       {

           // Single Int @bigClassPkId through the one-int overload.
           return FillDataSet("GetWebResearTitle", "@bigClassPkId", bigClassPkId);  
       }
       public DataSet WebResearVoteIPByPkId(int bigClassPkId,Int64 IP)
       {
           // The Int64 IP selects the (int, long) overload, which declares @IP as BigInt, unlike
           // LockIpByIp, whose single long goes out as Float.
           return FillDataSet("GetWebResearVoteIPByPkId", "@bigClassPkId", bigClassPkId, "@IP", IP);   
       }
       //问卷的新闻
       public DataSet WebResearList(int gradeId,int gateId,int bigClassPkId,int currentPage,int pageSize)
       {
           // Five Int values through the five-int overload.
           return FillDataSet("GetWebResearList", "@gradeId", gradeId,"@gateId",gateId,"@bigClassPkId", bigClassPkId,"@currentPage",currentPage,"@pageSize",pageSize); 
       }
       //问卷审核时间
       public DataSet WebResearListUser(int bigClassPkId)
       {
           // Single Int @bigClassPkId through the one-int overload.
           return FillDataSet("GetWebResearListUser", "@bigClassPkId", bigClassPkId); 
       }

       public DataSet WebResearListByPkId(int PkId)
       {
           // Single Int @PkId through the one-int overload.
           return FillDataSet("GetWebResearListByPkId", "@PkId", PkId); 
       }
        #endregion

       public DataSet Privilege()
       {
           return FillDataSet("GetPrivilege");   
       }


        /// <summary>
        /// Adds both VarChar parameters without a size, so each takes its size from the value
        /// assigned. paramName8 is added before the output paramName7, which does not affect
        /// name-based procedure binding. The output is unboxed with an (int) cast.
        /// </summary>
        public DataSet FillDataSet(string commandText, string paramName1, int paramValue1, string paramName2, int paramValue2,string paramName3,string paramValue3, string paramName4, int paramValue4, 
       string paramName5, int paramValue5, string paramName6, int paramValue6,string paramName7,ref int paramValue7,string paramName8,string paramValue8)
       {
            DataSet fillDataSet = new DataSet();
            SqlCommand cmdSelect = dsCommand.SelectCommand;
            cmdSelect.CommandText = commandText;
            cmdSelect.CommandType = CommandType.StoredProcedure;
            SqlParameter sqlParam = cmdSelect.Parameters.Add(paramName1, SqlDbType.Int);
            sqlParam.Value = paramValue1;

            sqlParam = cmdSelect.Parameters.Add(paramName2, SqlDbType.Int);
            sqlParam.Value = paramValue2;

            sqlParam = cmdSelect.Parameters.Add(paramName3, SqlDbType.VarChar);
            sqlParam.Value = paramValue3;

            sqlParam = cmdSelect.Parameters.Add(paramName4, SqlDbType.Int);
            sqlParam.Value = paramValue4;

            sqlParam = cmdSelect.Parameters.Add(paramName5, SqlDbType.Int);
            sqlParam.Value = paramValue5;

            sqlParam = cmdSelect.Parameters.Add(paramName6, SqlDbType.Int);
            sqlParam.Value = paramValue6;

            sqlParam = cmdSelect.Parameters.Add(paramName8, SqlDbType.VarChar);
            sqlParam.Value = paramValue8;

            sqlParam = cmdSelect.Parameters.Add(paramName7, SqlDbType.Int);
            sqlParam.Direction = ParameterDirection.Output;
            dsCommand.Fill(fillDataSet);
            paramValue7 = (int)cmdSelect.Parameters[paramName7].Value;
            dsCommand.Dispose();
            return fillDataSet;
        }
        public DataSet SearchAllNewsByUserId(int gradeId, int gateId, string manageAll, int currentPage, int pageSize, int userId, ref int recordCount,string searchStr)
        {
            // Uses the eight-pair overload whose two strings have no fixed size; @recordCount
            // comes back as an output, and duplicate rows then follow the news rule.
            DataSet ds = FillDataSet("GetSearchAllNewsByUserId", "@gradeId", gradeId, "@gateId", gateId, "@manageAll", manageAll, "@currentPage", currentPage, "@pageSize", pageSize, "@userId", userId, "@recordCount", ref recordCount, "@searchStr", searchStr);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        #region 交换链接
        public DataSet IsFlippy(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            DataSet ds = FillDataSet("GetIsFlippy", "@bigClassId", bigClassId); 
            return ds;
        }
        #endregion
       #region 资料下载取数据
        public DataSet DownloadFileListBypkId(string searchStr, int currentPage, int pageSize, ref int recordCount, ref int pageCount) 
        { 
        // Same (string, int, int, ref, ref) paged overload as NewsByPage, with a VarChar(500)
        // search string and two outputs.
        return FillDataSet("GetDownloadFileListBypkId", "@searchStr", searchStr, "@pageIndex", currentPage, "@pageSize", pageSize, "@recordCount", ref recordCount, "@pageCount", ref pageCount); 
        }
        public DataSet DownloadFileBypkId(int pkId) 
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetDownloadFileBypkId", "@pkId", pkId);
        }
       #endregion

        #region //特殊专题属性显示
       public DataSet SpecialShowTypeBybigClassId(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            return FillDataSet("GetSpecialShowTypeBybigClassId", "@bigClassId", bigClassId);
        }
       #endregion

        #region//特殊专题样式
       public DataSet SpecialShowTypeListBybigClassId(int bigClassId)
        {
            // Single Int @bigClassId through the one-int overload.
            return FillDataSet("GetSpecialShowTypeListBybigClassId", "@bigClassId", bigClassId);
        }
        #endregion

        #region //检索选项
       public DataSet searchOptions(int bigClassId)
       {
           // Single Int @bigClassId through the one-int overload.
           return FillDataSet("GetsearchOptions", "@bigClassId", bigClassId);
       }
        #endregion

        #region //话题取文章数据
        public DataSet TopicReviewByNewsId(string searchStr, int currentPage, int pageSize, ref int recordCount, ref int pageCount)
        {
            // Same paged overload again; the newsId argument name is not used, and the filter
            // travels in @searchStr.
            return FillDataSet("GetTopicReviewByNewsId", "@searchStr", searchStr, "@pageIndex", currentPage, "@pageSize", pageSize, "@recordCount", ref recordCount, "@pageCount", ref pageCount);
        }
        #endregion

        #region//讨论区属性操作
        public DataSet discussPropertyByPkId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetdiscussPropertyByPkId", "@pkId", pkId);
        }
        #endregion

        #region//取评论文章
        public DataSet TemplateBypkId(int newsId)
        {
            // Single Int sent as @newsId.
            return FillDataSet("GetTemplateBypkId", "@newsId", newsId);
        }
        #endregion

        #region//大学生调查取用户基本信息
        public DataSet BigResearAllInfo(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetBigResearAllInfo", "@pkId", pkId);
        }
        #endregion

        #region 大学生调查验证用户信息是否存在
        public DataSet BigResearVerify(string Phone)
        {
            // The phone value goes out as VarChar(100) through the single-string overload.
            return FillDataSet("GetBigResearVerify", "@Phone", Phone);
        }
        #endregion

        #region 大学生调查日期期限验证
        public DataSet BigResearDate()
        {
            return FillDataSet("GetBigResearDate");
        }
        #endregion

        #region 调查问卷用户投票处理数据
        public DataSet WebResearAnswerByQuestionId(int pkId)
        {
            // Single Int @pkId through the one-int overload.
            return FillDataSet("GetWebResearAnswerByQuestionId", "@pkId", pkId);
        }
        #endregion

        #region //用户留言簿
        //留言簿资料显示
        public DataSet WebResearSummary(int PageNum, int PageSize)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetWebResearSummary", "@PageNum", PageNum, "@PageSize", PageSize);
        }
        #endregion

        #region //留言簿是否上投过票
        //根据资料的Id值取得详细资料
        public DataSet WebResearVoteByUserId(int userId, int BigClassId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetWebResearVoteByUserId", "@userId", userId, "@BigClassId", BigClassId);
        }
        #region //留言簿
        public DataSet WebResearVoteSchoolInfoByUserId(int userId, int BigClassId)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetWebResearVoteSchoolInfoByUserId", "@userId", userId, "@BigClassId", BigClassId);
        }
        #endregion
        #endregion

        #region//高校信息网用户投票当前期用户信息查询
        public DataSet SchoolUserVoteListFirstResear(int pageSize, int pageIndex, ref int pageCount, ref int recordCount)
        {
            // Two Int inputs and two outputs through the two-int-two-ref overload.
            return FillDataSet("GetWebResearSummaryFirstResear", "@PageSize", pageSize, "@PageIndex", pageIndex, "@PageCount", ref pageCount, "@RecordCount", ref recordCount);
        }
        #endregion

        #region//高校信息网用户投票历史重期用户信息查询
        public DataSet SchoolUserVoteListSecondResear(int pageSize, int pageIndex, ref int pageCount, ref int recordCount)
        {
            // Same overload and layout as the first-round list, against the second-round
            // procedure.
            return FillDataSet("GetWebResearSummarySecondResear", "@PageSize", pageSize, "@PageIndex", pageIndex, "@PageCount", ref pageCount, "@RecordCount", ref recordCount);
        }
        #endregion

        #region//首页文本输出总人数
        /// <summary>
        ///  根据栏目编号执行查询
        /// </summary>
        public DataSet WebResearVoteSummaryNum(int BigClassId)
        {
            // Single Int @BigClassId through the one-int overload.
            return FillDataSet("GetWebResearVoteSummaryNum", "@BigClassId", BigClassId);
        }
        #endregion

        #region//首页文本输出通过审核
        public DataSet WebResearVoteSummaryCheck(int BigClassId)
        {
            // Single Int @BigClassId through the one-int overload.
            return FillDataSet("GetWebResearVoteSummaryCheck", "@BigClassId", BigClassId);
        }
        #endregion

        #region //显示学校详情资料
        public DataSet SchoolUserDetails(int UserId)
        {
            // Single Int @UserId through the one-int overload.
            return FillDataSet("GetWebResearSchoolUserDetails", "@UserId", UserId);
        }
        #endregion

        #region //日期新闻记录数
        public DataSet NewsCalendarSearchCount(int gradeId, int gateId, DateTime SearchTimeBegin, DateTime SearchTimeEnd, int bigClassId, int NewSearchbigClassId, ref int recordCount)
        {
            // Goes through the (int, int, DateTime, DateTime, int, int, ref int) overload; the
            // DateTime values are sent as DateTime(8), and @recordCount comes back through an
            // (int) cast.
            return FillDataSet("GetNewsCalendarSearchCount", "@gradeId", gradeId, "@gateId", gateId, "@searchTimeBegin", SearchTimeBegin, "@searchTimeEnd", SearchTimeEnd, "@bigClassId", bigClassId,
             "@NewSearchbigClassId", NewSearchbigClassId, "@recordCount", ref recordCount);
        }
        #endregion

        #region //日期新闻检索
        public DataSet NewsCalendarSearch(int NewSearchbigClassId, int gradeId, int gateId, DateTime SearchTimeBegin, DateTime SearchTimeEnd, int currentPage, int pageSize, int bigClassId)
        {
            // Goes through the eight-value overload with two DateTime inputs; the other six values
            // are Int, with NewSearchbigClassId added last.
            return FillDataSet("GetNewsCalendarSearch", "@gradeId", gradeId, "@gateId", gateId, "@searchTimeBegin", SearchTimeBegin, "@searchTimeEnd", SearchTimeEnd, "@currentPage", currentPage,
            "@pageSize", pageSize, "@bigClassId", bigClassId, "@NewSearchbigClassId", NewSearchbigClassId);
        }
        #endregion

        #region//日历本身新闻检索
        /// <summary>
        /// 日历本身检索
        /// </summary>
        /// <param name="NewSearchbigClassId"></param>
        /// <param name="gradeId"></param>
        /// <param name="gateId"></param>
        /// <param name="SearchTimeBegin"></param>
        /// <param name="SearchTimeEnd"></param>
        /// <param name="bigClassId"></param>
        /// <returns></returns>
        public DataSet NewsCalendarByDaySearch(int NewSearchbigClassId, int gradeId, int gateId, DateTime SearchTimeBegin, DateTime SearchTimeEnd, int bigClassId)
        {
            // Goes through the six-value overload with two DateTime inputs, with no paging
            // parameters.
            return FillDataSet("GetNewsCalendarByDay", "@gradeId", gradeId, "@gateId", gateId, "@searchTimeBegin", SearchTimeBegin, "@searchTimeEnd", SearchTimeEnd, "@bigClassId", bigClassId,
            "@NewSearchbigClassId", NewSearchbigClassId);
        }
        #endregion

        #region//当页查询
        /// <summary>
        /// 按多个栏目查询数据
        /// </summary>
        /// <param name="bigClassIds"></param>
        /// <param name="pagesize"></param>
        /// <returns></returns>
        public DataSet NewsByBigClassIds(string bigClassIds, int pagesize)
        {
            // bigClassIds is one string, sent as VarChar(250) through the (string, int) overload,
            // and the rows then follow the news duplicate rule.
            DataSet ds = FillDataSet("GetNewsByBigClassIds", "@bigClassIds", bigClassIds, "@pageSize", pagesize);
            int intPkId;
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                if (row["isDuplicated"].ToString().Trim() != string.Empty && Convert.ToInt32(row["isDuplicated"].ToString()) == 1)
                {
                    intPkId = Convert.ToInt32(row["duplicatedPkId"].ToString());
                    GetDuplicatedInfoForNews(intPkId, row);
                }
            }
            return ds;
        }
        /// <summary>
        /// 读取转发给用户的留言板信息
        /// </summary>
        /// <param name="forwardToUserName"></param>
        /// <param name="Status"></param>
        /// <param name="recordCount"></param>
        /// <returns></returns>
        public DataSet MessageForwardByUserName(string forwardToUserName, int Status, ref int recordCount)
        {
            // Goes through the (string, int, ref int) overload: @ForwardToUserName is
            // VarChar(250), @Status is a size-4 Int, and @recordCount is an output read with an
            // (int) cast.
            return FillDataSet("GetMessageForwardByUserName", "@ForwardToUserName", forwardToUserName, "@Status", Status, "@recordCount", ref recordCount);
        }
        /// <summary>
        /// 读取多个栏目的留言板数据
        /// </summary>
        /// <param name="bigClassIds"></param>
        /// <param name="pageSize"></param>
        /// <returns></returns>
        public DataSet MessageBoardByBigClassIds(string bigClassIds, int pageSize)
        {
            // The (string, int) overload sends the ID list as VarChar(250) and the page size as
            // Int, with no duplicate handling.
            return FillDataSet("GetMessageBoardByBigClassIds", "@bigClassIds", bigClassIds, "@pageSize", pageSize);
        }
        #endregion

        #region//游戏相关
       /// <summary>
       /// 查询某个游戏得分排行
       /// </summary>
       /// <param name="GameId">游戏id</param>
       /// <param name="topNumber">top几</param>
       /// <returns>DataSet</returns>
        public DataSet FlashGameGetRank(int GameId, int topNumber)
        {
            // Two Int values through the two-int overload.
            return FillDataSet("GetFlashGameGetRank", "@gameId", GameId, "@topNumber", topNumber);
        }

       /// <summary>
       /// 查询某用户得分
       /// </summary>
       /// <param name="GameId">游戏Id</param>
       /// <param name="userName">用户名</param>
       /// <returns></returns>
        public DataSet FlashGameGetScore(int GameId, string userName)
        {
            // Int @gameId and VarChar(100) @userName through the (int, string) overload.
            return FillDataSet("GetFlashGameGetScore", "@gameId", GameId, "@userName", userName);
        }

       /// <summary>
       /// 查询某用户各个游戏排名
       /// </summary>
       /// <param name="userName">用户名</param>
       /// <returns></returns>
        public DataSet FlashGameGetRankByUserName(string userName)
        {
            // @userName goes out as VarChar(100) through the single-string overload.
            return FillDataSet("GetFlashGameGetRankByUserName", "@userName", userName);
        }

       /// <summary>
       /// 查询某用户某游戏排名
       /// </summary>
       /// <param name="gameId">游戏id</param>
       /// <param name="userName">用户名</param>
       /// <returns></returns>
        public DataSet FlashGameGetScoreRecordRankByUserName(int gameId, string userName)
        {
            // Same (int, string) overload as FlashGameGetScore.
            return FillDataSet("GetFlashGameGetScoreRecordRankByUserName", "@gameId", gameId, "@userName", userName);
        }

       /// <summary>
       /// 某用户某游戏得分
       /// </summary>
       /// <param name="GameId">游戏id</param>
       /// <param name="userName">用户名</param>
       /// <returns></returns>
        public DataSet FlashGameGetScoreRecord(int GameId, string userName)
        {
            // Same (int, string) overload, against the score-record procedure.
            return FillDataSet("GetFlashGameGetScoreRecord", "@gameId", GameId, "@userName", userName);
        }
        #endregion

        #region 文章中心统计
        /// <summary>
        /// 文章中心统计
        /// </summary>
        /// <param name="menuId">菜单id</param>
        /// <param name="passed">是否通过审核，0不通过，1通过</param>
        /// <param name="gradeid">栏目权限等级</param>
        /// <param name="gateid">栏目显示系数</param>
        /// <returns></returns>
        public DataSet ArticleStatistics(int menuId,int passed, int gradeid, int gateid)
        {
            // Four Int values through the four-int overload.
            return FillDataSet("GetArticleStatistics", "@menuId", menuId, "@passed", passed, "@gradeid", gradeid, "@gateid", gateid);
        }
        #endregion

        #region 根据资讯的布局查询
        /// <summary>
        /// Two Int values through the two-int overload.
        /// </summary>
        public DataSet GetMenuByBigClassidAndLayouttemplateid(int bigClassId, int layouttemplateid) { return FillDataSet("GetMenuByBigClassidAndLayouttemplateid", "@bigClassId", bigClassId, "@layouttemplateid", layouttemplateid); }
        #endregion

        #region 根据Navigate查询（导航）
        /// <summary>
        /// Two Int values through the two-int overload.
        /// </summary>
        public DataSet GetMenuByBigClassidAndNavigate(int bigClassId, int navigate) { return FillDataSet("GetMenuByBigClassidAndNavigate", "@bigClassId", bigClassId, "@navigate", navigate); }
        #endregion
    }
}
