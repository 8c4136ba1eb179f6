/*
 * Deletes database rows for many kinds of site records. It runs named stored procedures, plus one
 * parameterised text command, over a single SqlConnection built from ApplicationConfiguration.Dsn
 * when the object is created. Most public methods pass a procedure name and a number to the
 * private DeleteRow overloads, which bind @pkId (plus @bigClassId), a VarChar @TableName, or a
 * parameter name the caller chooses. The two-key methods build their commands inline. Every call
 * opens the shared connection, runs ExecuteNonQuery and closes it, so one instance cannot run two
 * deletes at the same time, because SqlConnection.Open throws on a connection that is already
 * open. Nothing is returned, so callers cannot tell how many rows a procedure removed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SystemFramework;

namespace DataAccess
{
    public class DeleteData
    {
        /// <summary>
        /// Shared by every method in the class; each one opens it for its own command and closes it
        /// afterwards.
        /// </summary>
        private SqlConnection con;

        
        public DeleteData()
        {
            // Only the connection string is set here. No connection is opened until a delete
            // method runs, so an unreachable server shows up on the first delete rather than in
            // the constructor.
            con = new SqlConnection(ApplicationConfiguration.Dsn);
        }
        public void DeleteDuplicatedNewsOrBoardByNewsPkIdAndBigClassId(int pkId,int bigClassId)
        {
            DeleteRow("DeleteDuplicatedInfoByNewsIdAndBigClassId", pkId, bigClassId);
        }
        public void DeleteDuplicatedBoardByBoardPkIdAndBigClassId(int pkId, int bigClassId)
        {
            DeleteRow("DeleteDuplicatedInfoByBoardIdAndBigClassId", pkId, bigClassId);
        }
        public void admin(int pkId)
        {
            DeleteRow("DeleteAdmin", pkId);
        }
        public void SignUpField(int pkId)
        {
            DeleteRow("DeleteSignUpField", pkId);
        }
        public void SignUpRelation(int bigClassId)
        {
            DeleteRow("DeleteSignUpRelation", bigClassId);
        }
        public void SignUpBuildFieldByPkId(int pkId)
        {
            DeleteRow("DeleteSignUpBuildFieldByPkId", pkId);
        }
        public void SignUpTableFieldByPkId(int pkId,string tableName)
        {
            // Only the table name is concatenated into the SQL. It is wrapped in brackets with
            // each ] doubled so it stays one quoted identifier, and a null name is treated as
            // empty. For example, tableName a]b gives delete from [a]]b] where PkId=@PkId, and the
            // key is still bound as a parameter.
            string tx= "delete from [" + (tableName ?? "").Replace("]", "]]") + "] where PkId=@PkId";
            // DeleteRowForText binds @PkId to match the placeholder written in the text above.
            DeleteRowForText(tx, pkId);
        }
        public void SignUpBuildField(string tableName, string name)
        {
            // Matches rows on two strings, a VarChar(100) @tableName and a VarChar(50) @name,
            // rather than on a numeric key.
            SqlCommand cmd = new SqlCommand("DeleteSignUpBuildFieldByName", con);
            cmd.CommandType = CommandType.StoredProcedure;
            SqlParameter param = cmd.Parameters.Add("@tableName", SqlDbType.VarChar, 100);
            param.Value = tableName;            
            param = cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            param.Value = name;            
            con.Open();
            // The finally block closes the shared connection even when the procedure throws, so
            // the next call on this instance can open it again.
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        public void SignUpBuildFieldByTableName(string tableName)
        {
            // Binds the name as @TableName through the string DeleteRow overload, unlike
            // SignUpBuildField, which binds @tableName together with @name.
            DeleteRow("DeleteSignUpBuildFieldByTableName", tableName);
        } 

        public void usersGroup(int pkId)
        {
            DeleteRow("DeleteUsersGroup", pkId);
        }
        public void grade(int pkId)
        {
            DeleteRow("DeleteGrade", pkId);
        }
        public void LockIP(int pkId)
        {
            DeleteRow("DeleteLockIP", pkId);
        }
        public void Special(int pkId)
        {
            DeleteRow("DeleteSpecial", pkId);
        }
        public void Department(int pkId)
        {
            DeleteRow("DeleteDepartment", pkId);
        }
        public void users(int pkId)
        {
            DeleteRow("DeleteUsers", pkId);
        }
        public void BigClass(int pkId)
        {
            DeleteRow("DeleteBigClass", pkId);
        }
        public void FileByIdIsZero(int pkId)
        {
            DeleteRow("DeleteFileByIdIsZero", pkId);
        }
        public void LayoutTemplate(int pkId)
        {
            DeleteRow("DeleteLayoutTemplate", pkId);
        }
        public void Menu(int pkId)
        {
            DeleteRow("DeleteMenu", pkId);
        }
        public void News(int pkId)
        {
            DeleteRow("DeleteNews", pkId);
        }
        
        public void artDesign(int pkId)
        {
            DeleteRow("DeleteArtDesign", pkId);
        }
        public void artDesignTemplate(int pkId)
        {
            DeleteRow("DeleteArtDesignTemplate", pkId);
        }
        public void PopWindow(int pkId)
        {
            DeleteRow("DeletePopWindow", pkId);
        }
        public void Banner(int pkId)
        {
            DeleteRow("DeleteBanner", pkId);
        }
        public void LibrariesTemplate(int pkId)
        {
            DeleteRow("DeleteLibrariesTemplate", pkId);
        }
        public void OperationLog(int type)
        {
            DeleteRow("DeleteOperationLogByType", type);
        }
        public void Menu(int parentId,int bigClassId)
        {
            SqlCommand cmd = new SqlCommand("DeleteMenuByParentIdAndBigClassId", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@parentId", SqlDbType.Int);
            param.Value = parentId;
            
            param = cmd.Parameters.Add("@bigClassId", SqlDbType.Int);
            param.Value = bigClassId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        public void ModuleAssign(int usersId)
        {
            DeleteRow("DeleteModuleAssignByusersId", usersId);
        }
        public void ModuleAssign(int usersId,int ModuleId)
        {            
            SqlCommand cmd = new SqlCommand("DeleteModuleAssign", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@usersId", SqlDbType.Int);
            param.Value = usersId;
            
            param = cmd.Parameters.Add("@ModuleId", SqlDbType.Int);
            param.Value = ModuleId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        public void adminAssign(int adminId)
        {
            DeleteRow("DeleteAdminAssignByAdminId", adminId);            
        }
        public void adminAssign(int adminId, int menuId)
        {
            SqlCommand cmd = new SqlCommand("DeleteAdminIdAssign", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@adminId", SqlDbType.Int);
            param.Value = adminId;

            param = cmd.Parameters.Add("@menuId", SqlDbType.Int);
            param.Value = menuId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
      
        public void MenuSet(int pkId)
        {
            DeleteRow("DeleteMenuSet", pkId);
        }
        public void Link(int pkId)
        {
            DeleteRow("DeleteLink", pkId);
        }
        public void LinkGroup(int pkId)
        {
            DeleteRow("DeleteLinkGroup", pkId);
        }
        public void LinkGang(int pkId)
        {
            DeleteRow("DeleteLinkGang", pkId);
        }
        public void People(int pkId)
        {
            DeleteRow("DeletePeople", pkId);
        }
        public void Board(int pkId)
        {
            DeleteRow("DeleteBoard", pkId);
        }
        public void Review(int pkId)
        {
            DeleteRow("DeleteReview", pkId);
        }
        public void Ad(int pkId)
        {
            DeleteRow("DeleteAd", pkId);            
        }
        public void IncludePage(int pkId)
        {
            DeleteRow("DeleteIncludePage", pkId);
        }
        public void BackupInfo(int pkId)
        {
            DeleteRow("DeleteBackupInfo", pkId);
        }
        public void Resear(int pkId)
        {
            DeleteRow("DeleteResear", pkId);            
        }
        public void Nav(int parentId)
        {
            DeleteRow("DeleteNav", parentId);
        }
        public void MessageBoard(int pkId)
        {
            DeleteRow("DeleteMessageBoard", pkId);
        }
        public void ContributePostil(int pkId)
        {
            DeleteRow("DeleteContributePostil", pkId);
        }
        private void DeleteRow(string commandText, int pkId)
        {
            SqlCommand cmd = new SqlCommand(commandText, con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@pkId", SqlDbType.Int);
            param.Value = pkId;
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        private void DeleteRowForText(string commandText, int pkId)
        {
            SqlCommand cmd = new SqlCommand(commandText, con);
            cmd.CommandType = CommandType.Text;

            SqlParameter param = cmd.Parameters.Add("@PkId", SqlDbType.Int);
            param.Value = pkId;
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        private void DeleteRow(string commandText,string str)
        {
            SqlCommand cmd = new SqlCommand(commandText, con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@TableName", SqlDbType.VarChar, 100);
            param.Value = str;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        private void DeleteRow(string commandText, int pkId, int bigClassId)
        {
            SqlCommand cmd = new SqlCommand(commandText, con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@pkId", SqlDbType.Int, 4);
            SqlParameter param2 = cmd.Parameters.Add("@bigClassId", SqlDbType.Int, 4);
            param.Value = pkId;
            param2.Value = bigClassId;
            con.Open();
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }
        }
        private void DeleteRow(string commandText, string paramName, int paramValue)
        {
            SqlCommand cmd = new SqlCommand(commandText, con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add(paramName, SqlDbType.Int, 4);
            param.Value = paramValue;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }

        //投稿
        public void Contribute(int pkId)
        {
            DeleteRow("DeleteContribute", pkId);
        }
        public void ContributeClass(int contributeClassId, int bigClassId)
        {
            SqlCommand cmd = new SqlCommand("DeleteContributeClassByContributeClassIdAndBigClassId", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@contributeClassId", SqlDbType.Int);
            param.Value = contributeClassId;

            param = cmd.Parameters.Add("@bigClassId", SqlDbType.Int);
            param.Value = bigClassId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        public void BigClassAssociation(int menuId, int bigClassId)
        {
            SqlCommand cmd = new SqlCommand("DeleteBigClassAssociateByMenuIdAndBigClassId", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@menuId", SqlDbType.Int);
            param.Value = menuId;

            param = cmd.Parameters.Add("@bigClassId", SqlDbType.Int);
            param.Value = bigClassId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        public void SiteContributeClass(int bigClassId)
        {
            SqlCommand cmd = new SqlCommand("DeleteSiteContributeClass", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@bigClassId", SqlDbType.Int);
            param.Value = bigClassId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        public void DeleteInfoSearch(int bci)
        {
            // Goes through the named-parameter DeleteRow because this procedure is given
            // @BigClassID rather than @pkId.
            DeleteRow("DeleteInfoSearch", "@BigClassID", bci);
        }

        //服务
        public void RegServiceList(int pkId)
        {
            DeleteRow("DeleteRegServiceList", pkId);
        }
        public void ServiceClass(int regServiceId, int bigClassId)
        {
            // Both keys are required and are bound as Int, @regServiceId and @bigClassId, for a
            // procedure keyed by the pair.
            SqlCommand cmd = new SqlCommand("DeleteServiceClassByRegServiceIdAndBigClassId", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@regServiceId", SqlDbType.Int);
            param.Value = regServiceId;

            param = cmd.Parameters.Add("@bigClassId", SqlDbType.Int);
            param.Value = bigClassId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
        //问卷调查
        public void WebResear(int pkId)
        {
            DeleteRow("DeleteWebResear", pkId);
        }
        public void WebResearOptions(int pkId)
        {
            DeleteRow("DeleteWebResearOptions", pkId);
        }
        public void WebResearAnswerBypkId(int pkId)
        {
            DeleteRow("DeleteWebResearAnswerBypkId", pkId);
        }

        //下载
        public void DownloadFileBypkId(int pkId)
        {
            DeleteRow("DeleteDownloadFileBypkId",pkId);
        }
        //互动
        public void discussProperty(int discussId)
        {
            // Keyed by the discussion id, bound as @discussId, rather than by a row key.
            SqlCommand cmd = new SqlCommand("DeletediscussProperty", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@discussId", SqlDbType.Int);
            param.Value = discussId;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }

        public void WebResearList(int pkId)
        {
            DeleteRow("DeleteWebResearList",pkId);            
        }
        public void WebResearAnswerByResearIdAndUserName(int ResearId, string UserName)
        {
            // Binds both an Int @ResearId and a VarChar(100) @UserName for a procedure keyed by
            // the pair.
            SqlCommand cmd = new SqlCommand("DeleteWebResearAnswerByResearIdAndUserName", con);
            cmd.CommandType = CommandType.StoredProcedure;

            SqlParameter param = cmd.Parameters.Add("@ResearId", SqlDbType.Int);
            param.Value = ResearId;

            param = cmd.Parameters.Add("@UserName", SqlDbType.VarChar, 100);
            param.Value = UserName;
            con.Open();
            cmd.ExecuteNonQuery();
            con.Close();
        }
    }
}
