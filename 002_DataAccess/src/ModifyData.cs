/*
 * Saves application records to SQL Server by turning a DataRow, a model object or a list of
 * arguments into an array of SqlParameter objects, which a fresh ModifyDataBase runs as a named
 * stored procedure. Most row-based methods read columns by position and pick the procedure from
 * column 0: 0 runs the Insert procedure and any other value runs the Update one. Some variants
 * declare an output @pkId and, once the call returns, read the new key from the first array entry.
 * Counting methods declare an @count output and return what RunProce yields. SignUpTable builds
 * its own SQL text from a field list fetched through GetData, bracket-quoting table and column
 * names with QuoteName.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using DataAccess.Model;

namespace DataAccess
{
	/// <summary>
	/// ModifyData 的摘要说明。///
	/// </summary>
	public class ModifyData
	{
		/// <summary>
		/// Has nothing to set up: the class keeps no fields, and every method creates its own
		/// ModifyDataBase, so instances share no state and calls need no order.
		/// </summary>
		public ModifyData()
		{
		}
		public void AspProperty(DataRow row)
		{
			// Each call builds its own helper, so nothing carries over from an earlier save.
			ModifyDataBase md=new ModifyDataBase();
			// The same array goes to both the insert and the update procedure, so in the insert
			// case @pkId still goes out with the value 0.
			SqlParameter[] prams={
									 md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									 md.MakeInParam("@url",SqlDbType.VarChar,100,row[1]),
									 md.MakeInParam("@space",SqlDbType.Int,4,row[2]),
									 md.MakeInParam("@usedImagesSpace",SqlDbType.Float,10,row[3]),
									 md.MakeInParam("@usedBackupSpace",SqlDbType.Float,10,row[4]),
									 md.MakeInParam("@usedSpace",SqlDbType.Float,10,row[5]),
									 md.MakeInParam("@buildByAsp", SqlDbType.VarChar, 200, row[6])
								 };

			if((int)row[0]==0)//如果主键非数字型字段为自动编号的就插入个记录
			{
				md.RunProc("InsertAspProperty",prams);
			}
			else
			{
				// Any non-zero key, negative ones included, takes this branch; for example, a row
				// holding -1 in column 0 runs UpdateAspProperty.
				md.RunProc("UpdateAspProperty",prams);
			}
		}


		/// <summary>
		/// 得到某个大类下的文章数目
		///
		/// </summary>
		/// <param name="bigClassId"></param>
		/// <param name="gradeId"></param>
		/// <param name="gateId"></param>
		/// <param name="isForeGround">是否为前台部分调用0为前台调用1为后台调用</param>
		/// <returns></returns>
		public static int newsBigClassIdCount(int bigClassId,int gradeId,int gateId,string table, int isForeGround)
		{
			// Counts with an empty @searchStr, so this overload is the search overload below
			// called with no search text. isForeGround goes through unchanged as an int flag.
			ModifyDataBase md=new ModifyDataBase();

			// @count is created as an output with no input value, for the procedure to fill. The
			// other six entries are inputs taken straight from the arguments.
			SqlParameter[] prams={
									 md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									 md.MakeInParam("@gradeId",SqlDbType.Int,4,gradeId),
									 md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									 md.MakeInParam("@table",SqlDbType.VarChar,100,table),
									 md.MakeOutParam("@count",SqlDbType.Int,4),
									 md.MakeInParam("@isForeGround",SqlDbType.Int,4,isForeGround),
									 md.MakeInParam("@searchStr",SqlDbType.VarChar,100,"")
								 };

			// The int returned is whatever RunProce produces for this call; nothing else is read
			// back from prams here.
			return md.RunProce("GetNewsByBigClassIdCount",prams);
		}

		/// <summary>
		/// 得到某个大类下的文章数目(搜索用)
		/// </summary>
		/// <param name="bigClassId"></param>
		/// <param name="gradeId"></param>
		/// <param name="gateId"></param>
		/// <param name="isForeGround"></param>
		/// <param name="searchStr"></param>
		/// <returns></returns>
		public static int newsBigClassIdCount(int bigClassId,int gradeId,int gateId,string table, int isForeGround,string searchStr)
		{
			// Uses the same procedure and the same seven-parameter layout as the overload above,
			// but sends the caller's searchStr, sized as VarChar 100.
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams={
									 md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									 md.MakeInParam("@gradeId",SqlDbType.Int,4,gradeId),
									 md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									 md.MakeInParam("@table",SqlDbType.VarChar,100,table),
									 md.MakeOutParam("@count",SqlDbType.Int,4),
									 md.MakeInParam("@isForeGround",SqlDbType.Int,4,isForeGround),
									 md.MakeInParam("@searchStr",SqlDbType.VarChar,100,searchStr)
								 };

			return md.RunProce("GetNewsByBigClassIdCount",prams);
		}
        public static int newsBigClassIdCount(int bigClassId, int gateId, string table, int isForeGround,string searchStr)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams={
									 md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									 md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									 md.MakeInParam("@table",SqlDbType.VarChar,100,table),
									 md.MakeOutParam("@count",SqlDbType.Int,4),
									 md.MakeInParam("@isForeGround",SqlDbType.Int,4,isForeGround),
									 md.MakeInParam("@searchStr",SqlDbType.VarChar,200,searchStr)
								 };

			return md.RunProce("GetNewsByBigClassIdCount",prams);
		}
        public static int newsBigClassIdCount(int bigClassId, int gradeId, int gateId, int usersId, string table)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams={
									 md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									 md.MakeInParam("@gradeId",SqlDbType.Int,4,gradeId),
									 md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									 md.MakeInParam("@usersId",SqlDbType.Int,4,usersId),
									 md.MakeInParam("@table",SqlDbType.VarChar,100,table),
									 md.MakeInParam("@searchStr",SqlDbType.VarChar,100,""),
									 md.MakeOutParam("@count",SqlDbType.Int,4)
								 };

			return md.RunProce("GetNewsByBigClassIdAndusersIdCount",prams);
		}
		/// <summary>
		/// 得到文章的数目(用group by分类)
		/// </summary>
		/// <param name="bigClassId"></param>
		/// <param name="gradeId"></param>
		/// <param name="gateId"></param>
		/// <returns></returns>
		public static int newsBigClassIdCount(int bigClassId,int gradeId,int gateId,int usersId,string table,string searchStr)
		{
			// The user-scoped count with search text; it differs from the overload above only in
			// sending the caller's searchStr instead of an empty one. The compiler picks between
			// the two by argument count: five arguments or six.
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams={
									 md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									 md.MakeInParam("@gradeId",SqlDbType.Int,4,gradeId),
									 md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									 md.MakeInParam("@usersId",SqlDbType.Int,4,usersId),
									 md.MakeInParam("@table",SqlDbType.VarChar,100,table),
									 md.MakeInParam("@searchStr",SqlDbType.VarChar,100,searchStr),
									 md.MakeOutParam("@count",SqlDbType.Int,4)
								 };

			return md.RunProce("GetNewsByBigClassIdAndusersIdCount",prams);
		}

		/// <summary>
		/// 得到某个大类下的文章数目
		///
		/// </summary>
		/// <param name="bigClassId"></param>
		/// <param name="gradeId"></param>
		/// <param name="gateId"></param>
		/// <param name="happenDate">日期</param>
		/// <returns></returns>
		public static int todayInHistoryBigClassIdCount(int bigClassId,int gradeId,int gateId,string happenDate, int isForeGround)
		{
			// @happenDate goes as VarChar 100, not as a DateTime, so the date reaches the
			// procedure in whatever text form the caller built. isForeGround is an int flag passed
			// through unchanged.
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams={
									 md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									 md.MakeInParam("@gradeId",SqlDbType.Int,4,gradeId),
									 md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									 md.MakeInParam("@happenDate",SqlDbType.VarChar,100,happenDate),
									 md.MakeOutParam("@count",SqlDbType.Int,4),
									 md.MakeInParam("@isForeGround",SqlDbType.Int,4,isForeGround)
								 };

			return md.RunProce("GetTodayInHistoryByBigClassIdCount",prams);
		}


		/// <summary>
		/// 数据库模板操作.
		/// </summary>
		public static int QueryLayoutTemplateUsedCount(int LayoutTemplateId)
		{
			// Sends only the template id and an @count output; the returned int comes from
			// RunProce.
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams={
									 md.MakeInParam("@LayoutTemplateId",SqlDbType.Int,4,LayoutTemplateId),
									 md.MakeOutParam("@count",SqlDbType.Int,4)
								 };

			return md.RunProce("QueryLayoutTemplateUsedCount",prams);
		}
		/// <summary>
		/// Columns 0–8 map in order. Columns 1–3 are strings of up to 100 characters, and columns
		/// 4–8 are int flags. Column 0 picks between InsertAdmin and UpDateAdmin.
		/// </summary>
		public void admin(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@adminName",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@fullName",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@password",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@allowAllAssign",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@allowEditOthersAdmin",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@isEqualAdmin",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@allowLogin",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@isSbwAdmin",SqlDbType.Int,4,row[8])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertAdmin",prams);
			}
			else
			{
				md.RunProc("UpDateAdmin",prams);
			}
		}
		/// <summary>
		/// Always runs UpDateRegUserInfo, whatever column 0 holds, so this row is only ever
		/// updated, never inserted.
		/// </summary>
		public void regUserInfo(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			// The two NText sizes, 1073741823, equal 2^30 − 1, the largest character count an
			// ntext value can hold.
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@regProtocol",SqlDbType.NText,1073741823,row[1]),
									   md.MakeInParam("@forbidLoginExplain",SqlDbType.NText,1073741823,row[2]),
									   md.MakeInParam("@allowReg",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@point",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@days",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@allowLogin",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@examine",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@readInfoType",SqlDbType.Int,4,row[8])
								   };
			md.RunProc("UpDateRegUserInfo",prams);
		}

		public void UsersGroup(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@readInfoType",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@Auditing",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@topRight",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@recommandRight",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@allowLogin",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@explain",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@groupName",SqlDbType.VarChar,100,row[7])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertUsersGroup",prams);
			}
			else
			{
				md.RunProc("UpDateUsersGroup",prams);
			}
		}

		/// <summary>
		/// A two-column row: key and name. A key of 0 inserts and any other value updates the named
		/// record.
		/// </summary>
		public void grade(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertGrade",prams);
			}
			else
			{
				md.RunProc("UpDateGrade",prams);
			}
		}

		/// <summary>
		/// Same key-plus-name shape as grade, aimed at the Special procedures.
		/// </summary>
		public void Special(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertSpecial",prams);
			}
			else
			{
				md.RunProc("UpDateSpecial",prams);
			}
		}

		/// <summary>
		/// Columns 1–2 go as Float numbers and columns 3–4 as 50-character strings. The reader then
		/// jumps to columns 6 and 7 for the two 100-character strings, so column 5 of the row is
		/// not sent.
		/// </summary>
		public void LockIp(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@ip1",SqlDbType.Float,10,row[1]),
									   md.MakeInParam("@ip2",SqlDbType.Float,10,row[2]),
									   md.MakeInParam("@sip1",SqlDbType.VarChar,50,row[3]),
									   md.MakeInParam("@sip2",SqlDbType.VarChar,50,row[4]),
									   md.MakeInParam("@ipString1",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@ipString2",SqlDbType.VarChar,100,row[7])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertLockIp",prams);
			}
			else
			{
				md.RunProc("UpDateLockIp",prams);
			}
		}

		/// <summary>
		/// Same key-plus-name shape as grade, aimed at the Department procedures.
		/// </summary>
		public void department(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertDepartment",prams);
			}
			else
			{
				md.RunProc("UpDateDepartment",prams);
			}
		}


		public int users (DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			// id stays 0 unless one of the TryParse calls below succeeds.
			int id=0;
			if((int)row[0]==0)
			{
				// The insert array replaces the first entry with an output @pkId that has no input
				// value. Its other 31 entries read columns 1–31 exactly as the update array does,
				// so a column change must be made in both arrays.
				SqlParameter[] prams=
									   {
										   md.MakeOutParam("@pkId",SqlDbType.Int,4),
										   md.MakeInParam("@userName",SqlDbType.VarChar,100,row[1]),
										   md.MakeInParam("@fullName",SqlDbType.VarChar,100,row[2]),
										   md.MakeInParam("@password",SqlDbType.VarChar,100,row[3]),
										   md.MakeInParam("@question",SqlDbType.VarChar,100,row[4]),
										   md.MakeInParam("@answer",SqlDbType.VarChar,100,row[5]),
										   md.MakeInParam("@sex",SqlDbType.VarChar,10,row[6]),
										   md.MakeInParam("@born",SqlDbType.VarChar,100,row[7]),
										   md.MakeInParam("@QQ",SqlDbType.VarChar,100,row[8]),
										   md.MakeInParam("@email",SqlDbType.VarChar,100,row[9]),
										   md.MakeInParam("@intro",SqlDbType.VarChar,100,row[10]),
										   md.MakeInParam("@loginIp",SqlDbType.VarChar,100,row[11]),
										   md.MakeInParam("@loginNum",SqlDbType.Int,4,row[12]),
										   md.MakeInParam("@loginTime",SqlDbType.DateTime,8,row[13]),
										   md.MakeInParam("@logIp",SqlDbType.VarChar,100,row[14]),
										   md.MakeInParam("@logTime",SqlDbType.DateTime,8,row[15]),
										   md.MakeInParam("@tel",SqlDbType.VarChar,100,row[16]),
										   md.MakeInParam("@photo",SqlDbType.VarChar,100,row[17]),
										   md.MakeInParam("@examine",SqlDbType.Int,4,row[18]),
										   md.MakeInParam("@gradeId ",SqlDbType.Int,4,row[19]),
										   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[20]),
										   md.MakeInParam("@company",SqlDbType.VarChar,100,row[21]),
										   md.MakeInParam("@appear",SqlDbType.Int,4,row[22]),
										   md.MakeInParam("@networkTest",SqlDbType.Int,4,row[23]),
										   md.MakeInParam("@Auditing",SqlDbType.Int,4,row[24]),
										   md.MakeInParam("@manageAll",SqlDbType.Int,4,row[25]),
										   md.MakeInParam("@usersGroupId",SqlDbType.Int,4,row[26]),
										   md.MakeInParam("@readInfoType",SqlDbType.Int,4,row[27]),
										   md.MakeInParam("@topRight",SqlDbType.Int,4,row[28]),
										   md.MakeInParam("@recommandRight",SqlDbType.Int,4,row[29]),
										   md.MakeInParam("@isSbwUser",SqlDbType.Int,4,row[30]),
										   md.MakeInParam("@isDel",SqlDbType.Int,4,row[31])
									   };
				md.RunProc("Insertusers",prams);
				// The output is read only after RunProc returns. TryParse leaves id at 0 when the
				// text is not an integer, for example the empty string that DBNull.ToString gives.
				int.TryParse(prams[0].Value.ToString(), out id);
			}
			else
			{
				// Same 32 parameters as the insert array, except that @pkId is an input carrying
				// the existing key from column 0.
				SqlParameter[] prams=
									   {
										   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
										   md.MakeInParam("@userName",SqlDbType.VarChar,100,row[1]),
										   md.MakeInParam("@fullName",SqlDbType.VarChar,100,row[2]),
										   md.MakeInParam("@password",SqlDbType.VarChar,100,row[3]),
										   md.MakeInParam("@question",SqlDbType.VarChar,100,row[4]),
										   md.MakeInParam("@answer",SqlDbType.VarChar,100,row[5]),
										   md.MakeInParam("@sex",SqlDbType.VarChar,10,row[6]),
										   md.MakeInParam("@born",SqlDbType.VarChar,100,row[7]),
										   md.MakeInParam("@QQ",SqlDbType.VarChar,100,row[8]),
										   md.MakeInParam("@email",SqlDbType.VarChar,100,row[9]),
										   md.MakeInParam("@intro",SqlDbType.VarChar,100,row[10]),
										   md.MakeInParam("@loginIp",SqlDbType.VarChar,100,row[11]),
										   md.MakeInParam("@loginNum",SqlDbType.Int,4,row[12]),
										   md.MakeInParam("@loginTime",SqlDbType.DateTime,8,row[13]),
										   md.MakeInParam("@logIp",SqlDbType.VarChar,100,row[14]),
										   md.MakeInParam("@logTime",SqlDbType.DateTime,8,row[15]),
										   md.MakeInParam("@tel",SqlDbType.VarChar,100,row[16]),
										   md.MakeInParam("@photo",SqlDbType.VarChar,100,row[17]),
										   md.MakeInParam("@examine",SqlDbType.Int,4,row[18]),
										   md.MakeInParam("@gradeId ",SqlDbType.Int,4,row[19]),
										   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[20]),
										   md.MakeInParam("@company",SqlDbType.VarChar,100,row[21]),
										   md.MakeInParam("@appear",SqlDbType.Int,4,row[22]),
										   md.MakeInParam("@networkTest",SqlDbType.Int,4,row[23]),
										   md.MakeInParam("@Auditing",SqlDbType.Int,4,row[24]),
										   md.MakeInParam("@manageAll",SqlDbType.Int,4,row[25]),
										   md.MakeInParam("@usersGroupId",SqlDbType.Int,4,row[26]),
										   md.MakeInParam("@readInfoType",SqlDbType.Int,4,row[27]),
										   md.MakeInParam("@topRight",SqlDbType.Int,4,row[28]),
										   md.MakeInParam("@recommandRight",SqlDbType.Int,4,row[29]),
										   md.MakeInParam("@isSbwUser",SqlDbType.Int,4,row[30]),
										   md.MakeInParam("@isDel",SqlDbType.Int,4,row[31])
									   };
				md.RunProc("UpDateusers",prams);
				// The update path returns the caller's own key; a row with 57 in column 0 returns
				// 57 whatever the procedure did.
				int.TryParse(row[0].ToString(), out id);
			}
			return id;
		}

		public void bigClass(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@remark",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@templateId",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@adminId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[5]),
									   md.MakeInParam("@isSystemItem",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@cssName",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@morePageSize",SqlDbType.Int,4,row[8])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertBigClass",prams);
			}
			else
			{
				md.RunProc("UpDateBigClass",prams);
			}
		}

		public void file(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@fileName",SqlDbType.VarChar,1000,row[1]),
									   md.MakeInParam("@TableName",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@Id",SqlDbType.Int,4,row[3])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertFile",prams);
			}
			else
			{
				md.RunProc("UpDateFile",prams);
			}
		}
		/// <summary>
		/// Inserts or updates a layout template. Only the insert path writes pkId, so after an
		/// update the caller's ref value is left as it was.
		/// </summary>
		public void layoutTemplate(DataRow row, ref int pkId)
		{
			ModifyDataBase md=new ModifyDataBase();

			if((int)row[0]==0)
			{
				// Column 8 is not read: @adminId and @bgpic come from columns 9 and 10. @template
				// and @simple are Text with the 2^30 − 1 size, and @itemName allows 8000
				// characters.
				SqlParameter[] prams=
									   {
										   md.MakeOutParam("@pkId",SqlDbType.Int,4),
										   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
										   md.MakeInParam("@template",SqlDbType.Text,1073741823,row[2]),
										   md.MakeInParam("@simple",SqlDbType.Text,1073741823,row[3]),
										   md.MakeInParam("@itemNum",SqlDbType.Int,4,row[4]),
										   md.MakeInParam("@itemName",SqlDbType.VarChar,8000,row[5]),
										   md.MakeInParam("@isArtDesign",SqlDbType.Int,4,row[6]),
										   md.MakeInParam("@layoutTemplateType",SqlDbType.Int,4,row[7]),
										   md.MakeInParam("@adminId",SqlDbType.Int,4,row[9]),
										   md.MakeInParam("@bgpic",SqlDbType.VarChar,100,row[10])
									   };
				md.RunProc("InsertlayoutTemplate",prams);
				// The direct cast needs the procedure to have set @pkId to an int. A DBNull output
				// throws InvalidCastException here, whereas users falls back to 0.
				pkId = (int)prams[0].Value;
			}
			else
			{
				// The update array matches the insert array column for column, with column 0 sent
				// as the input key instead of an output.
				SqlParameter[] prams=
									   {
										   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
										   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
										   md.MakeInParam("@template",SqlDbType.Text,1073741823,row[2]),
										   md.MakeInParam("@simple",SqlDbType.Text,1073741823,row[3]),
										   md.MakeInParam("@itemNum",SqlDbType.Int,4,row[4]),
										   md.MakeInParam("@itemName",SqlDbType.VarChar,8000,row[5]),
										   md.MakeInParam("@isArtDesign",SqlDbType.Int,4,row[6]),
										   md.MakeInParam("@layoutTemplateType",SqlDbType.Int,4,row[7]),
										   md.MakeInParam("@adminId",SqlDbType.Int,4,row[9]),
										   md.MakeInParam("@bgpic",SqlDbType.VarChar,100,row[10])
									   };
				md.RunProc("UpDatelayoutTemplate",prams);
			}
		}

		public void Menu(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@parentId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@remark",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@address",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@modeId",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@recorderNum",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@menuPic",SqlDbType.VarChar,100,row[11]),
									   md.MakeInParam("@itemId",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@layoutTemplateId",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@adminId",SqlDbType.Int,4,row[14]),
									   md.MakeInParam("@displayRoot",SqlDbType.Int,4,row[15]),
									   md.MakeInParam("@userIntercept",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@interceptNums",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@columnNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@artDesignTemplateId",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@contributeSortType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@navigate",SqlDbType.Int,4,row[21])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertMenu",prams);
			}
			else
			{
				md.RunProc("UpDateMenu",prams);
			}
		}

		public void MessageBoard(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@title",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@checked",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@author",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@tel",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@isSecrecy",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@email",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@sex",SqlDbType.VarChar,10,row[7]),
									   md.MakeInParam("@homePage",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@Content",SqlDbType.NText,1073741823,row[9]),
									   md.MakeInParam("@reContent",SqlDbType.NText,1073741823,row[10]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[12]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[14]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[15]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@username",SqlDbType.VarChar,100,row[20]),
									   md.MakeInParam("@password",SqlDbType.VarChar,50,row[21]),
									   md.MakeInParam("@retime",SqlDbType.DateTime,8,row[22])
								   };
			if((int)row[0]==0)
			{
				md.RunProc("InsertMessageBoard",prams);
			}
			else
			{
				md.RunProc("UpDateMessageBoard",prams);
			}
		}


		public void moduleAssign(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@moduleId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@privilegeSet",SqlDbType.VarChar,1000,row[3])
								   };
			if((int)row[0]==0)
			{
				md.RunProc("InsertModuleAssign",prams);
			}
			else
			{
				md.RunProc("UpDateModuleAssign",prams);
			}
		}

		/// <summary>
		/// Columns 2–3 and 6–7 carry add and subtract amounts as separate ints, so a single change
		/// can send both an addition and a subtraction. Column 4 is a DateTime.
		/// </summary>
		public void riches(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@addPoint",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@subPoint",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[4]),
									   md.MakeInParam("@remark",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@addDays",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@subDays",SqlDbType.Int,4,row[7])
								   };
			if((int)row[0]==0)
			{
				md.RunProc("InsertRiches",prams);
			}
			else
			{
				md.RunProc("UpDateRiches",prams);
			}
		}

		/// <summary>
		/// A three-column row of key, admin id and menu id; a zero key inserts and any other value
		/// updates.
		/// </summary>
		public void AdminAssign(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@adminId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[2])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertAdminAssign",prams);
			}
			else
			{
				md.RunProc("UpDateAdminAssign",prams);
			}
		}

		public void news(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@specialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@listTitle",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@subheading",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@isRecommand",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@useListTitle",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@showReviewLink",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@readPoint",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[21]),
									   md.MakeInParam("@descript",SqlDbType.VarChar,1000,row[22]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[23]),
									   md.MakeInParam("@editor",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[26]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[27]),
									   md.MakeInParam("@isReview",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@isImageNews",SqlDbType.Int,4,row[29]),
									   md.MakeInParam("@imageName",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[31]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[32]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[33]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[34]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@useSubHeading",SqlDbType.Int,4,row[36]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[37]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[39]),
									   md.MakeInParam("@validDays",SqlDbType.Int,4,row[40]),
									   md.MakeInParam("@AuditUserID",SqlDbType.Int,4,row[42]),
									   md.MakeInParam("@Priority",SqlDbType.Int,10,row[43])	   //优先级
								   };

			// Column 0 alone picks the procedure; the same 43-entry array goes to InsertNews or
			// UpDateNews.
			if((int)row[0]==0)
			{
				md.RunProc("InsertNews",prams);
			}
			else
			{
				md.RunProc("UpDateNews",prams);
			}
		}

		public void news(DataRow row, ref int pkId )
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeOutParam("@pkId",SqlDbType.Int,4),
									   md.MakeInParam("@specialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@listTitle",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,500,row[6]),
									   md.MakeInParam("@subheading",SqlDbType.VarChar,500,row[7]),
									   md.MakeInParam("@isRecommand",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@useListTitle",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@showReviewLink",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@readPoint",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[21]),
									   md.MakeInParam("@descript",SqlDbType.VarChar,1000,row[22]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[23]),
									   md.MakeInParam("@editor",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[26]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[27]),
									   md.MakeInParam("@isReview",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@isImageNews",SqlDbType.Int,4,row[29]),
									   md.MakeInParam("@imageName",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[31]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[32]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[33]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[34]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@useSubHeading",SqlDbType.Int,4,row[36]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[37]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[39]),
									   md.MakeInParam("@validDays",SqlDbType.Int,4,row[40]),
									   md.MakeInParam("@AuditUserID",SqlDbType.Int,4,row[42]),
									   md.MakeInParam("@Priority",SqlDbType.Int,4,row[43])
								   };

			md.RunProc("InsertNews",prams);
			// Same direct cast as in layoutTemplate: the procedure must leave an int in @pkId, or
			// the unboxing throws.
			pkId = (int)prams[0].Value;
		}

        public void Medianews(DataRow row)
        {
            ModifyDataBase md = new ModifyDataBase();
            SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@specialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@listTitle",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@subheading",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@isRecommand",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@useListTitle",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@showReviewLink",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@readPoint",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[21]),
									   md.MakeInParam("@descript",SqlDbType.VarChar,1000,row[22]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[23]),
									   md.MakeInParam("@editor",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[26]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[27]),
									   md.MakeInParam("@isReview",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@isImageNews",SqlDbType.Int,4,row[29]),
									   md.MakeInParam("@imageName",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[31]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[32]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[33]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[34]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@useSubHeading",SqlDbType.Int,4,row[36]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[37]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[39]),
									   md.MakeInParam("@validDays",SqlDbType.Int,4,row[40]),
									   md.MakeInParam("@mediaAutostart",SqlDbType.Int,4,row[41]),
									   md.MakeInParam("@AuditUserID",SqlDbType.Int,4,row[42])
								   };

            // A zero key runs InsertMediaNews and any other value runs UpDateMediaNews, each with
            // the 43-entry array above.
            if ((int)row[0] == 0)
            {
                md.RunProc("InsertMediaNews", prams);
            }
            else
            {
                md.RunProc("UpDateMediaNews", prams);
            }
        }

        /// <summary>
        /// Always inserts through InsertMediaNews and returns the new key via pkId. As in news with
        /// a ref key, the two titles are sized 500.
        /// </summary>
        public void Medianews(DataRow row, ref int pkId)
        {
            ModifyDataBase md = new ModifyDataBase();
            SqlParameter[] prams=
								   {
                                       md.MakeOutParam("@pkId",SqlDbType.Int,4),
                                       md.MakeInParam("@specialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@listTitle",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,500,row[6]),
									   md.MakeInParam("@subheading",SqlDbType.VarChar,500,row[7]),
									   md.MakeInParam("@isRecommand",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@useListTitle",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@showReviewLink",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@readPoint",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[21]),
									   md.MakeInParam("@descript",SqlDbType.VarChar,1000,row[22]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[23]),
									   md.MakeInParam("@editor",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[26]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[27]),
									   md.MakeInParam("@isReview",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@isImageNews",SqlDbType.Int,4,row[29]),
									   md.MakeInParam("@imageName",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[31]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[32]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[33]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[34]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@useSubHeading",SqlDbType.Int,4,row[36]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[37]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[39]),
									   md.MakeInParam("@validDays",SqlDbType.Int,4,row[40]),
                                       md.MakeInParam("@mediaAutostart",SqlDbType.Int,4,row[41]),
                                       md.MakeInParam("@AuditUserID",SqlDbType.Int,4,row[42])
								   };

            md.RunProc("InsertMediaNews", prams);
            // Unboxes the output directly; the procedure must set it to an int for this line to
            // succeed.
            pkId = (int)prams[0].Value;
        }

		public void todayInHistory(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@specialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@listTitle",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,500,row[6]),
									   md.MakeInParam("@subheading",SqlDbType.VarChar,500,row[7]),
									   md.MakeInParam("@isRecommand",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@useListTitle",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@showReviewLink",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@readPoint",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[21]),
									   md.MakeInParam("@descript",SqlDbType.VarChar,1000,row[22]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[23]),
									   md.MakeInParam("@editor",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[26]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[27]),
									   md.MakeInParam("@isReview",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@isImageNews",SqlDbType.Int,4,row[29]),
									   md.MakeInParam("@imageName",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[31]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[32]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[33]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[34]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@useSubHeading",SqlDbType.Int,4,row[36]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[37]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[39]),
									   md.MakeInParam("@happenType",SqlDbType.Int,4,row["happenType"]),
									   md.MakeInParam("@happenDate",SqlDbType.DateTime,4,row["happenDate"])
								   };

			// Column 0 picks InsertTodayInHistory or UpDateTodayInHistory; the name-based lookups
			// above run first, so a table without those two columns throws before either procedure
			// runs.
			if((int)row[0]==0)
			{
				md.RunProc("InsertTodayInHistory",prams);
			}
			else
			{
				md.RunProc("UpDateTodayInHistory",prams);
			}
		}

		/// <summary>
		/// Always inserts and writes the new key to pkId. Unlike the overload above, the two titles
		/// here are sized 100.
		/// </summary>
		public void todayInHistory(DataRow row, ref int pkId)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeOutParam("@pkId",SqlDbType.Int,4),
									   md.MakeInParam("@specialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@departmentId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@listTitle",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@subheading",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@isRecommand",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@useListTitle",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@showReviewLink",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@readPoint",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemType",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[21]),
									   md.MakeInParam("@descript",SqlDbType.VarChar,1000,row[22]),
									   md.MakeInParam("@usersId",SqlDbType.Int,4,row[23]),
									   md.MakeInParam("@editor",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[26]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[27]),
									   md.MakeInParam("@isReview",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@isImageNews",SqlDbType.Int,4,row[29]),
									   md.MakeInParam("@imageName",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[31]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[32]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[33]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[34]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@useSubHeading",SqlDbType.Int,4,row[36]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[37]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[39]),
									   md.MakeInParam("@happenType",SqlDbType.Int,4,row["happenType"]),
									   md.MakeInParam("@happenDate",SqlDbType.DateTime,4,row["happenDate"])
								   };

			md.RunProc("InsertTodayInHistory",prams);
			// Unboxes the output key; the procedure has to assign @pkId for the cast to hold.
			pkId = (int)prams[0].Value;
		}

		/// <summary>
		/// Always runs UpdateArtDesign, whatever column 0 holds. The parent id and save mode come
		/// from the arguments rather than the row, and how saveMode is used is left to that
		/// procedure.
		/// </summary>
		public void artDesign(DataRow row,int parentId,int saveMode)
		{
			ModifyDataBase md=new ModifyDataBase();
			// @centerTopBackHeight reads column 42 and @menuId column 41. From column 41 onward
			// this row is therefore one slot further on than artDesignTemplate's, where columns
			// 41–53 hold @centerTopBackHeight through @hotImageVar; here those values sit in
			// columns 42–54.
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,2000,row[1]),
									   md.MakeInParam("@leftTopFrontImageVar",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@leftMiddleFrontImageVar",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@leftMiddleBackImageVar",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@leftVert",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@leftMiddleFrontWidth",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@leftMiddleFrontHeight",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@leftMiddleFrontLink",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@leftBottomFrontImageVar",SqlDbType.VarChar,100,row[9]),
									   md.MakeInParam("@centerTopFrontImageVar",SqlDbType.VarChar,100,row[10]),
									   md.MakeInParam("@centerTopBackImageVar",SqlDbType.VarChar,100,row[11]),
									   md.MakeInParam("@centerTopFrontWidth",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@centerTopFrontHeight",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@centerTopFrontLink",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@centerMiddleBackImageVar",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@itemImageVar",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@centerBottomBackImageVar",SqlDbType.VarChar,100,row[17]),
									   md.MakeInParam("@rightTopFrontImageVar",SqlDbType.VarChar,100,row[18]),
									   md.MakeInParam("@rightMiddleFrontImageVar",SqlDbType.VarChar,100,row[19]),
									   md.MakeInParam("@rightMiddleBackImageVar",SqlDbType.VarChar,100,row[20]),
									   md.MakeInParam("@rightVert",SqlDbType.VarChar,100,row[21]),
									   md.MakeInParam("@rightMiddleFrontWidth",SqlDbType.VarChar,100,row[22]),
									   md.MakeInParam("@rightMiddleFrontHeight",SqlDbType.VarChar,100,row[23]),
									   md.MakeInParam("@rightMiddleFrontLink",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@rightBottomFrontImageVar",SqlDbType.VarChar,100,row[25]),
									   md.MakeInParam("@fontPosition",SqlDbType.VarChar,100,row[26]),
									   md.MakeInParam("@color",SqlDbType.VarChar,100,row[27]),
									   md.MakeInParam("@size",SqlDbType.VarChar,100,row[28]),
									   md.MakeInParam("@space",SqlDbType.VarChar,100,row[29]),
									   md.MakeInParam("@font",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@bold",SqlDbType.VarChar,100,row[31]),
									   md.MakeInParam("@italic",SqlDbType.VarChar,100,row[32]),
									   md.MakeInParam("@topColor",SqlDbType.VarChar,100,row[33]),
									   md.MakeInParam("@middleColor",SqlDbType.VarChar,100,row[34]),
									   md.MakeInParam("@bottomColor",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@border",SqlDbType.VarChar,100,row[36]),
									   md.MakeInParam("@cellPad",SqlDbType.VarChar,100,row[37]),
									   md.MakeInParam("@cellSpace",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@brdrColor",SqlDbType.VarChar,100,row[39]),
									   md.MakeInParam("@centerBottomFrontImageVar",SqlDbType.VarChar,100,row[40]),
									   md.MakeInParam("@centerTopBackHeight",SqlDbType.VarChar,100,row[42]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[41]),
									   md.MakeInParam("@middleTableBorderColor",SqlDbType.VarChar,100,row[43]),
									   md.MakeInParam("@middleTableBorderShow",SqlDbType.VarChar,100,row[44]),
									   md.MakeInParam("@releaseDateVar",SqlDbType.Int,4,row[45]),
									   md.MakeInParam("@releaseDepartmentVar",SqlDbType.Int,4,row[46]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[47]),
									   md.MakeInParam("@newImageVar",SqlDbType.VarChar,100,row[48]),
									   md.MakeInParam("@topImageVar",SqlDbType.VarChar,100,row[49]),
									   md.MakeInParam("@showTopMoreInfo",SqlDbType.Int,4,row[50]),
									   md.MakeInParam("@topMoreInfoImageVar",SqlDbType.VarChar,100,row[51]),
									   md.MakeInParam("@showBottomMoreInfo",SqlDbType.Int,4,row[52]),
									   md.MakeInParam("@bottomMoreInfoImageVar",SqlDbType.VarChar,100,row[53]),
									   md.MakeInParam("@parentId",SqlDbType.Int,4,parentId),
									   md.MakeInParam("@saveMode",SqlDbType.Int,4,saveMode),
									   md.MakeInParam("@hotImageVar",SqlDbType.VarChar,100,row[54])
								   };


			// Sends 57 parameters: the 56 read from the row plus @parentId and @saveMode.
			md.RunProc("UpdateArtDesign",prams);
		}


		/// <summary>
		/// Reads columns 0–53 strictly in order with no gaps. Most visual settings go as
		/// 100-character strings; the release, click and show flags go as ints.
		/// </summary>
		public void artDesignTemplate(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,2000,row[1]),
									   md.MakeInParam("@leftTopFrontImageVar",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@leftMiddleFrontImageVar",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@leftMiddleBackImageVar",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@leftVert",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@leftMiddleFrontWidth",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@leftMiddleFrontHeight",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@leftMiddleFrontLink",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@leftBottomFrontImageVar",SqlDbType.VarChar,100,row[9]),
									   md.MakeInParam("@centerTopFrontImageVar",SqlDbType.VarChar,100,row[10]),
									   md.MakeInParam("@centerTopBackImageVar",SqlDbType.VarChar,100,row[11]),
									   md.MakeInParam("@centerTopFrontWidth",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@centerTopFrontHeight",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@centerTopFrontLink",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@centerMiddleBackImageVar",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@itemImageVar",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@centerBottomBackImageVar",SqlDbType.VarChar,100,row[17]),
									   md.MakeInParam("@rightTopFrontImageVar",SqlDbType.VarChar,100,row[18]),
									   md.MakeInParam("@rightMiddleFrontImageVar",SqlDbType.VarChar,100,row[19]),
									   md.MakeInParam("@rightMiddleBackImageVar",SqlDbType.VarChar,100,row[20]),
									   md.MakeInParam("@rightVert",SqlDbType.VarChar,100,row[21]),
									   md.MakeInParam("@rightMiddleFrontWidth",SqlDbType.VarChar,100,row[22]),
									   md.MakeInParam("@rightMiddleFrontHeight",SqlDbType.VarChar,100,row[23]),
									   md.MakeInParam("@rightMiddleFrontLink",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@rightBottomFrontImageVar",SqlDbType.VarChar,100,row[25]),
									   md.MakeInParam("@fontPosition",SqlDbType.VarChar,100,row[26]),
									   md.MakeInParam("@color",SqlDbType.VarChar,100,row[27]),
									   md.MakeInParam("@size",SqlDbType.VarChar,100,row[28]),
									   md.MakeInParam("@space",SqlDbType.VarChar,100,row[29]),
									   md.MakeInParam("@font",SqlDbType.VarChar,100,row[30]),
									   md.MakeInParam("@bold",SqlDbType.VarChar,100,row[31]),
									   md.MakeInParam("@italic",SqlDbType.VarChar,100,row[32]),
									   md.MakeInParam("@topColor",SqlDbType.VarChar,100,row[33]),
									   md.MakeInParam("@middleColor",SqlDbType.VarChar,100,row[34]),
									   md.MakeInParam("@bottomColor",SqlDbType.VarChar,100,row[35]),
									   md.MakeInParam("@border",SqlDbType.VarChar,100,row[36]),
									   md.MakeInParam("@cellPad",SqlDbType.VarChar,100,row[37]),
									   md.MakeInParam("@cellSpace",SqlDbType.VarChar,100,row[38]),
									   md.MakeInParam("@brdrColor",SqlDbType.VarChar,100,row[39]),
									   md.MakeInParam("@centerBottomFrontImageVar",SqlDbType.VarChar,100,row[40]),
									   md.MakeInParam("@centerTopBackHeight",SqlDbType.VarChar,100,row[41]),
									   md.MakeInParam("@middleTableBorderColor",SqlDbType.VarChar,100,row[42]),
									   md.MakeInParam("@middleTableBorderShow",SqlDbType.VarChar,100,row[43]),
									   md.MakeInParam("@releaseDateVar",SqlDbType.Int,4,row[44]),
									   md.MakeInParam("@releaseDepartmentVar",SqlDbType.Int,4,row[45]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[46]),
									   md.MakeInParam("@newImageVar",SqlDbType.VarChar,100,row[47]),
									   md.MakeInParam("@topImageVar",SqlDbType.VarChar,100,row[48]),
									   md.MakeInParam("@showTopMoreInfo",SqlDbType.Int,4,row[49]),
									   md.MakeInParam("@topMoreInfoImageVar",SqlDbType.VarChar,100,row[50]),
									   md.MakeInParam("@showBottomMoreInfo",SqlDbType.Int,4,row[51]),
									   md.MakeInParam("@bottomMoreInfoImageVar",SqlDbType.VarChar,100,row[52]),
									   md.MakeInParam("@hotImageVar",SqlDbType.VarChar,100,row[53])
								   };

			// A zero key runs InsertArtDesignTemplate; any other key runs UpDateArtDesignTemplate.
			if((int)row[0]==0)
			{
				md.RunProc("InsertArtDesignTemplate",prams);
			}
			else
			{
				md.RunProc("UpDateArtDesignTemplate",prams);
			}
		}


		public void popWindow(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@title",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[2]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@popDay",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@popLocation",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[12]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[14])
								   };

			// The insert procedure name is spelled InsertpopWindow, with a lower-case p, and is
			// passed as written.
			if((int)row[0]==0)
			{
				md.RunProc("InsertpopWindow",prams);
			}
			else
			{
				md.RunProc("UpDatePopWindow",prams);
			}
		}


		public void menuSet(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@bgPic",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@backGroundPic",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@effect",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@BackgroundColor",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@SelectedColor",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@OuterHighlightColor",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@InnerShadowColor",SqlDbType.VarChar,100,row[9]),
									   md.MakeInParam("@InnerHighlightColor",SqlDbType.VarChar,100,row[10]),
									   md.MakeInParam("@OuterShadowColor",SqlDbType.VarChar,100,row[11]),
									   md.MakeInParam("@SelectedTextColor",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@fontSize",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@fontColor",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@direction",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@menuDirection",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@itemBgPic",SqlDbType.VarChar,100,row[17]),
									   md.MakeInParam("@itemIconWidth",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@itemIconHeight",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@itemIconRightWidth",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@PaddingLeft",SqlDbType.Int,4,row[21]),
									   md.MakeInParam("@DividerHeight",SqlDbType.Int,4,row[22]),
									   md.MakeInParam("@DividerColor",SqlDbType.VarChar,100,row[23]),
									   md.MakeInParam("@DividerImageAlignment",SqlDbType.VarChar,100,row[24]),
									   md.MakeInParam("@MenuShow",SqlDbType.Int,4,row[25]),
									   md.MakeInParam("@adminId",SqlDbType.Int,4,row[26]),
									   md.MakeInParam("@rowNum",SqlDbType.Int,4,row[28]),
									   md.MakeInParam("@fontWeight",SqlDbType.VarChar,100,row[29]),
									   md.MakeInParam("@subMenuFontSize",SqlDbType.VarChar,100,row[30])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertMenuSet",prams);
			}
			else
			{
				md.RunProc("UpDateMenuSet",prams);
			}
		}


		public void Banner(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@explain",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@material",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@background",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@url",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@notInRandom",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@grouping",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@isSystem",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@adminId",SqlDbType.Int,4,row[9])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertBanner",prams);
			}
			else
			{
				md.RunProc("UpDateBanner",prams);
			}
		}

		/// <summary>
		/// Always runs UpDateSiteBasicProperty, so this row is only updated. Columns 0–17 are read
		/// by position and the three sensitive-word settings by column name; the first two of those
		/// go as Bit with size 1.
		/// </summary>
		public void siteBasicProperty(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@grade",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@defaultPassed",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@review",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@showIp",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@reviewCheck",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@reviewFiltrate",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@reviewAlternation",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@showClick",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@navGate",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@navPage",SqlDbType.VarChar,100,row[10]),
									   md.MakeInParam("@pagesize",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@shareNewsUrl ",SqlDbType.VarChar,100 ,row[12]),
									   md.MakeInParam("@shareNewsLayoutTemplateID ",SqlDbType.Int,4 ,row[13]),
									   md.MakeInParam("@outputCacheTime ",SqlDbType.Int ,4,row[14]),
									   md.MakeInParam("@newsOpenMode ",SqlDbType.Int,4 , row[15]),
									   md.MakeInParam("@IsAllowContribute ",SqlDbType.Int ,4,row[16]),
									   md.MakeInParam("@IsAllowCopy ",SqlDbType.Int,4 ,row[17]),
									   md.MakeInParam("@SensitiveWordMonitorEnable",SqlDbType.Bit,1 ,row["SensitiveWordMonitorEnable"]),
									   md.MakeInParam("@SensitiveWordMonitorPostPlatform",SqlDbType.Bit,1,row["SensitiveWordMonitorPostPlatform"]),
									   md.MakeInParam("@SensitiveWordMonitorPostPlatformServiceUrl",SqlDbType.VarChar,100,row["SensitiveWordMonitorPostPlatformServiceUrl"])
								   };

			md.RunProc("UpDateSiteBasicProperty",prams);
		}

		/// <summary>
		/// A four-column settings row that is always updated, whatever its key.
		/// </summary>
		public void siteOtherProperty(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@newsDefaultClick",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@showNewHours",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@showHotClick",SqlDbType.Int,4,row[3])
								   };

			md.RunProc("UpdateSiteOtherProperty",prams);
		}


		/// <summary>
		/// Columns 0–8 are int flags and sizes. Unlike the other property rows in this class, a
		/// zero key here runs an insert procedure.
		/// </summary>
		public void MessageBoardProperty(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@allowAnonymityAppear",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@isAllowAnonymityAppearSecrecy",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@isAnonymityAuditing",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@isRegisterAuditing",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@isShowIp",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@suspendUseMessageBoard",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@isShowRespondFlag",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@showParticularListWidth",SqlDbType.Int,4,row[8])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertMessageBoardProperty",prams);
			}
			else
			{
				md.RunProc("UpDateMessageBoardProperty",prams);
			}
		}


		/// <summary>
		/// Always updates. The size limits in columns 1–5 are ints, the allowed-type lists in
		/// columns 6–10 allow 1000 characters each, and the watermark settings are mostly strings.
		/// </summary>
		public void uploadFilesProperty(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@picSize",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@flashSize",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@mediaSize",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@otherSize",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@remoteSize",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@picType",SqlDbType.VarChar,1000,row[6]),
									   md.MakeInParam("@flashType",SqlDbType.VarChar,1000,row[7]),
									   md.MakeInParam("@mediaType",SqlDbType.VarChar,1000,row[8]),
									   md.MakeInParam("@otherType",SqlDbType.VarChar,1000,row[9]),
									   md.MakeInParam("@remoteType",SqlDbType.VarChar,1000,row[10]),
									   md.MakeInParam("@watermarkStat",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@watermarkText",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@watermarkFontColor",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@watermarkShadowColor",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@watermarkShadowSize",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@watermarkFontSize",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@watermarkFont",SqlDbType.VarChar,100,row[17]),
									   md.MakeInParam("@watermarkPic",SqlDbType.VarChar,100,row[18]),
									   md.MakeInParam("@watermarkPlace",SqlDbType.VarChar,100,row[19]),
									   md.MakeInParam("@watermarkUseMode",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@watermarkClarity",SqlDbType.Int,4,row[21])
								   };
			md.RunProc("UpDateUploadFilesProperty",prams);
		}


		public void SignUpField(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@PkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@Name",SqlDbType.VarChar,50,row[1]),
									   md.MakeInParam("@Type",SqlDbType.VarChar,50,row[2]),
									   md.MakeInParam("@Size",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@ShowName",SqlDbType.VarChar,500,row[4]),
									   md.MakeInParam("@ShowType",SqlDbType.VarChar,250,row[5]),
									   md.MakeInParam("@ShowValue",SqlDbType.VarChar,1024,row[6]),
									   md.MakeInParam("@ShowComments",SqlDbType.VarChar,1024,row[7]),
									   md.MakeInParam("@AllowNull",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@IsSystem",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@IsOnly",SqlDbType.Int,4,row[10])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertSignUpField",prams);
			}
			else
			{
				md.RunProc("UpdateSignUpField",prams);
			}
		}

		/// <summary>
		/// A three-column row linking a big class id to a table name; a zero key inserts.
		/// </summary>
		public void SignUpRelation(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@PkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@BigClassId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@TableName",SqlDbType.VarChar,100,row[2])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertSignUpRelation",prams);
			}
			else
			{
				md.RunProc("UpdateSignUpRelation",prams);
			}
		}

		public void SignUpBuildField(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@PkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@TableName",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@Name",SqlDbType.VarChar,50,row[2]),
									   md.MakeInParam("@Type",SqlDbType.VarChar,50,row[3]),
									   md.MakeInParam("@Size",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@ShowName",SqlDbType.VarChar,500,row[5]),
									   md.MakeInParam("@ShowType",SqlDbType.VarChar,250,row[6]),
									   md.MakeInParam("@ShowValue",SqlDbType.VarChar,1024,row[7]),
									   md.MakeInParam("@ShowComments",SqlDbType.VarChar,1024,row[8]),
									   md.MakeInParam("@AllowNull",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@IsSystem",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@IsOnly",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@IsAddMark",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@AddMarkField",SqlDbType.VarChar,50,row[13])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertSignUpBuildField",prams);
			}
			else
			{
				md.RunProc("UpdateSignUpBuildField",prams);
			}
		}

		/// <summary>
		/// Always runs UpDateUnitInfo. Columns 1–10 are all strings of up to 100 characters.
		/// </summary>
		public void unitInfo(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@siteName",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@siteUrl",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@unitName",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@unitAddress",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@Phone",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@mailName",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@mail",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@copyright",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@version",SqlDbType.VarChar,100,row[9]),
									   md.MakeInParam("@versionId",SqlDbType.VarChar,100,row[10])
								   };

			md.RunProc("UpDateUnitInfo",prams);
		}

		public void librariesTemplate(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@library",SqlDbType.Text,1073741823,row[2]),
									   md.MakeInParam("@adminId",SqlDbType.Int,4,row[3])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertlibrariesTemplate",prams);
			}
			else
			{
				md.RunProc("UpDatelibrariesTemplate",prams);
			}
		}

		/// <summary>
		/// Static and without arguments: it runs UpDateStat with an empty parameter array, so a
		/// caller needs no instance.
		/// </summary>
		public static void stat()
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams={};
			md.RunProc("UpDateStat",prams);
		}

		public void stat(int time)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@time",SqlDbType.Int,4,(object)time)
								   };
			md.RunProc("UpdateStatForTime",prams);
		}

		public void link(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@pic",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@url",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[7]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@IsPicLink",SqlDbType.Int,4,row[14]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[15]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@priority",SqlDbType.Int,4,row[17])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertLink",prams);
			}
			else
			{
				md.RunProc("UpDateLink",prams);
			}
		}

		/// <summary>
		/// Reads every value by column name, so the row's column order does not matter, but each of
		/// the 13 names must exist or the lookup throws.
		/// </summary>
		public void LinkGroup(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row["pkId"]),
									   md.MakeInParam("@groupname",SqlDbType.VarChar,100,row["groupname"]),
									   md.MakeInParam("@remark",SqlDbType.VarChar,100,row["remark"]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row["ordering"]),
									   md.MakeInParam("@isShow",SqlDbType.Int,4,row["isShow"]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row["userId"]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row["updateTime"]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row["updateIp"]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row["gradeId"]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row["gate"]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row["bigClassId"]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row["menuId"]),
									   md.MakeInParam("@priority",SqlDbType.Int,4,row["priority"])
								   };

			// The key is also read by name, "pkId"; it must be a boxed int for the direct cast.
			if((int)row["pkId"]==0)
			{
				md.RunProc("InsertLinkGroup",prams);
			}
			else
			{
				md.RunProc("UpDateLinkGroup",prams);
			}
		}

		public void LinkGang(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row["pkId"]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row["name"]),
									   md.MakeInParam("@pic",SqlDbType.VarChar,100,row["pic"]),
									   md.MakeInParam("@url",SqlDbType.VarChar,100,row["url"]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row["passed"]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row["ordering"]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row["isTop"]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row["userId"]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row["updateTime"]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row["updateIp"]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row["gradeId"]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row["gate"]),
									   md.MakeInParam("@isPicLink",SqlDbType.Int,4,row["isPicLink"]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row["menuId"]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row["height"]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row["width"]),
									   md.MakeInParam("@groupId",SqlDbType.Int,4,row["groupId"]),
									   md.MakeInParam("@priority",SqlDbType.Int,4,row["priority"])
								   };

			// A zero key runs InsertLinkGang; any other key runs UpdateLinkGang.
			if((int)row["pkId"]==0)
			{
				md.RunProc("InsertLinkGang",prams);
			}
			else
			{
				md.RunProc("UpdateLinkGang",prams);
			}
		}

		public void people(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@introduceType",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@sex",SqlDbType.VarChar,10,row[3]),
									   md.MakeInParam("@department",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@pic",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@introduce",SqlDbType.NText,1073741823,row[6]),
									   md.MakeInParam("@honorType",SqlDbType.VarChar,100,row[7]),
									   md.MakeInParam("@honorGrade",SqlDbType.VarChar,100,row[8]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[12]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[14]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[15]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[20])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertPeople",prams);
			}
			else
			{
				md.RunProc("UpDatePeople",prams);
			}
		}

		public void board(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,500,row[1]),
									   md.MakeInParam("@boardContent",SqlDbType.NText,1073741823,row[2]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@IsTop",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@showDay",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[10]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[11]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[15])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertBoard",prams);
			}
			else
			{
				md.RunProc("UpDateBoard",prams);
			}
		}

		/// <summary>
		/// Always inserts through InsertBoard, whatever column 0 holds, and reports the generated
		/// key through pkId.
		/// </summary>
		public void board(DataRow row, ref int pkId )
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeOutParam("@pkId",SqlDbType.Int,4),
									   md.MakeInParam("@name",SqlDbType.VarChar,500,row[1]),
									   md.MakeInParam("@boardContent",SqlDbType.NText,1073741823,row[2]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@IsTop",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@showDay",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[10]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[11]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@isDuplicated",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@duplicateFrom",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@duplicatedPkId",SqlDbType.Int,4,row[15])
								   };

			md.RunProc("InsertBoard",prams);
			// The direct unboxing requires the procedure to leave an int in the output parameter.
			pkId = (int)prams[0].Value;
		}

		public void review(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@newsId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[3]),
									   md.MakeInParam("@title",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[5]),
									   md.MakeInParam("@ipAddress",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@userPhoto",SqlDbType.NVarChar,100,row[9])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertReview",prams);
			}
			else
			{
				md.RunProc("UpDateReview",prams);
			}
		}

		public void Ad(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@title",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@type",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@updatetime",SqlDbType.DateTime,8,row[3]),
									   md.MakeInParam("@speed",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@click",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@width",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@righter",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@toper",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@dating",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@timing",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@insertNews",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@url",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[15]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[17]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[18]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[19]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[20]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[21]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[22]),
									   md.MakeInParam("@showUrl",SqlDbType.VarChar,100,row[23]),
									   md.MakeInParam("@showClose",SqlDbType.Int,4,row[24])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertAd",prams);
			}
			else
			{
				md.RunProc("UpDateAd",prams);
			}
		}

		public void IncludePage(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@pageUrl",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@updatetime",SqlDbType.DateTime,8,row[2]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@gate",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@isTop",SqlDbType.Int,4,row[9]),
									   md.MakeInParam("@ordering",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@passed",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@height",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@iframeborder",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@iframescroll",SqlDbType.Int,4,row[14])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertIncludePage",prams);
			}
			else
			{
				md.RunProc("UpDateIncludePage",prams);
			}
		}

		/// <summary>
		/// 备份操作记录
		/// </summary>
		/// <param name="row"></param>
		public void BackupInfo(DataRow row)
		{
			// Columns 0–6 map in order. @remark allows 1000 characters and @type is an int. A zero
			// key inserts.
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@zipName",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[3]),
									   md.MakeInParam("@isSystem",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@remark",SqlDbType.VarChar,1000,row[5]),
									   md.MakeInParam("@type",SqlDbType.Int,4,row[6])
								   };
			if((int)row[0]==0)
			{
				md.RunProc("InsertBackupInfo",prams);
			}
			else
			{
				md.RunProc("UpDateBackupInfo",prams);
			}
		}

		/// <summary>
		/// Six columns: key, title, name, counter, big class id and menu id. A zero key runs
		/// InsertResear.
		/// </summary>
		public void Resear(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@title",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@name",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@counter",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[5])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertResear",prams);
			}
			else
			{
				md.RunProc("UpDateResear",prams);
			}
		}

		/// <summary>
		/// Updates by title and big class id instead of by key, through UpdateResearByTitle; no key
		/// is sent.
		/// </summary>
		public void Resear(string title,int bigClassId)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@title",SqlDbType.VarChar,100,title),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId)
								   };


			md.RunProc("UpdateResearByTitle",prams);
		}
		/// <summary>
		/// 报名表包
		/// </summary>
		/// <param name="row"></param>
		/// <param name="tableName"></param>
		public void SignUpTable(DataRow row,string tableName)
		{
			// Fetches the field definitions for tableName and builds one parameter per field.
			// Field i in the result is bound to row column i + 1, so the row must list its values
			// in the same order as that result, after the key in column 0.
			ModifyDataBase md=new ModifyDataBase();
			// The field list is fetched again inside ReturnInsertStr or ReturnUpdateStr, so the
			// order of the GetData result must be the same on both fetches for the names to match.
			DataSet ds=new GetData().SignUpBuildFieldByTableName(tableName);
			int fieldNum=ds.Tables[0].Rows.Count;

			// One slot for the key plus one per field; with 3 fields the array has 4 entries.
			SqlParameter[] prams=new SqlParameter[fieldNum+1];//第一列是主键里的数字列
			int num=0;
			// The key always occupies slot 0 as @PkId, taken from column 0.
			prams[num]=md.MakeInParam("@PkId",SqlDbType.Int,4,row[0]);

			foreach(DataRow myRow in ds.Tables[0].Rows)
			{
				string name=myRow["Name"].ToString();
				string type=myRow["Type"].ToString();
				// Size is parsed from its text; a non-numeric Size makes Convert.ToInt32 throw a
				// FormatException.
				int size=System.Convert.ToInt32(myRow["Size"].ToString());

				// The type is compared in lower case, so "VarChar" and "varchar" both match. Any
				// other type leaves its array slot null.
				switch(type.ToLower())
				{
					case "varchar":
						// Only varchar uses the stored size; datetime and int use fixed sizes 8
						// and 4.
						prams[num+1]=md.MakeInParam("@"+name,SqlDbType.VarChar,size,row[num+1]);
						break;
					case "datetime":
						prams[num+1]=md.MakeInParam("@"+name,SqlDbType.DateTime,8,row[num+1]);
						break;
					case "int":
						prams[num+1]=md.MakeInParam("@"+name,SqlDbType.Int,4,row[num+1]);
						break;
				}
				// num counts every field, matched or not, so slot num + 1 always lines up with row
				// column num + 1.
				num++;
			}
			// The key chooses between an insert and an update statement, both run as text by
			// RunProcForText.
			if((int)row[0]==0)
			{
				md.RunProcForText(ReturnInsertStr(tableName),prams);
			}
			else
			{
				md.RunProcForText(ReturnUpdateStr(tableName),prams);
			}
		}

		/// <summary>
		/// Wraps a name in square brackets and doubles any closing bracket inside it, so "a]b"
		/// becomes "[a]]b]". A null name becomes "[]".
		/// </summary>
		private static string QuoteName(string name)
		{
			return "[" + (name ?? "").Replace("]", "]]") + "]";
		}

		private string ReturnInsertStr(string tableName)
		{
			StringBuilder sb=new StringBuilder();
			DataSet ds=new GetData().SignUpBuildFieldByTableName(tableName);

			sb.Append("insert into ").Append(QuoteName(tableName)).Append(" (");

			int num=0;
			foreach(DataRow myRow in ds.Tables[0].Rows)
			{
				// The first name gets no leading comma; every later one is prefixed with ",".
				if(num==0)
				{
					sb.Append(QuoteName(myRow["Name"].ToString()));
				}
				else
				{
					sb.Append(",").Append(QuoteName(myRow["Name"].ToString()));
				}
				num++;
			}
			sb.Append(") values (");

			// The counter is reset so the values list gets the same comma rule as the column list.
			num=0;
			foreach(DataRow myRow in ds.Tables[0].Rows)
			{
				if(num==0)
				{
					// Parameter names are appended without bracket quoting, so they must match the
					// names MakeInParam gave in SignUpTable, "@" plus the raw field name.
					sb.Append("@").Append(myRow["Name"].ToString());
				}
				else
				{
					sb.Append(",").Append("@").Append(myRow["Name"].ToString());
				}
				num++;
			}
			sb.Append(")");

			return sb.ToString();
		}

		private string ReturnUpdateStr(string tableName)
		{
			StringBuilder sb=new StringBuilder();
			DataSet ds=new GetData().SignUpBuildFieldByTableName(tableName);

			sb.Append("update ").Append(QuoteName(tableName)).Append(" set ");

			int num=0;
			foreach(DataRow myRow in ds.Tables[0].Rows)
			{
				if(num==0)
				{
					sb.Append(QuoteName(myRow["Name"].ToString())).Append("=@").Append(myRow["Name"].ToString());
				}
				else
				{
					sb.Append(",").Append(QuoteName(myRow["Name"].ToString())).Append("=@").Append(myRow["Name"].ToString());
				}
				num++;
			}
			// The where clause names PkId unquoted and relies on the @PkId parameter that
			// SignUpTable always places in slot 0.
			sb.Append(" where PkId=@PkId");

			return sb.ToString();
		}

		public void contribute(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[9]),
									   md.MakeInParam("@userId",SqlDbType.Int,4,row[10]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[11]),
									   md.MakeInParam("@state",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@MenuId",SqlDbType.Int,4,row[13]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[14]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@contributeId",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@auditRemark",SqlDbType.Text,1073741823,row[17]),
									   md.MakeInParam("@newsId",SqlDbType.Int,4,row[18])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertContribute",prams);
			}
			else
			{
				md.RunProc("UpdateContribute",prams);
			}
		}

		/// <summary>
		/// Takes its values from a SiteContribute object instead of a row, so no column positions
		/// are involved; the object's PkId picks insert or update.
		/// </summary>
		public void siteContribute(SiteContribute sc)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,sc.PkId),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,100,sc.IntactTitle),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,sc.Author),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,sc.AuthorMail),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,sc.CopyFrom),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,sc.CopyFromLink),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,sc.About),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,sc.PageType),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,sc.AutoPageCharNum),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,sc.Content),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,sc.UpdateTime),
									   md.MakeInParam("@state",SqlDbType.Int,4,sc.State),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,sc.BigClassId),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,sc.UpdateIp),
									   md.MakeInParam("@auditRemark",SqlDbType.Text,1073741823,sc.AuditRemark),
									   md.MakeInParam("@userName",SqlDbType.VarChar,100,sc.UserName),
									   md.MakeInParam("@newsId",SqlDbType.Int,4,sc.NewsId),
									   md.MakeInParam("@originalNewsId",SqlDbType.Int,4,sc.OriginalNewsId)
								   };

			// Reads PkId from the model, so no unboxing of a row column can fail here.
			if(sc.PkId==0)
			{
				md.RunProc("InsertSiteContribute",prams);
			}
			else
			{
				md.RunProc("UpdateSiteContribute",prams);
			}
		}


		/// <summary>
		/// Same 18 parameters as the model overload, read from columns 0–17 in the same order.
		/// </summary>
		public void siteContribute(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@intactTitle",SqlDbType.VarChar,100,row[1]),
									   md.MakeInParam("@Author",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@AuthorMail",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@CopyFrom",SqlDbType.VarChar,100,row[4]),
									   md.MakeInParam("@copyFromLink",SqlDbType.VarChar,100,row[5]),
									   md.MakeInParam("@about",SqlDbType.VarChar,100,row[6]),
									   md.MakeInParam("@pageType",SqlDbType.Int,4,row[7]),
									   md.MakeInParam("@autoPageCharNum",SqlDbType.Int,4,row[8]),
									   md.MakeInParam("@content",SqlDbType.NText,1073741823,row[9]),
									   md.MakeInParam("@updateTime",SqlDbType.DateTime,8,row[10]),
									   md.MakeInParam("@state",SqlDbType.Int,4,row[11]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[12]),
									   md.MakeInParam("@updateIp",SqlDbType.VarChar,100,row[13]),
									   md.MakeInParam("@auditRemark",SqlDbType.Text,1073741823,row[14]),
									   md.MakeInParam("@userName",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@newsId",SqlDbType.Int,4,row[16]),
									   md.MakeInParam("@originalNewsId",SqlDbType.Int,4,row[17])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertSiteContribute",prams);
			}
			else
			{
				md.RunProc("UpdateSiteContribute",prams);
			}
		}


		/// <summary>
		/// Inserts only: a non-zero key makes this method do nothing.
		/// </summary>
		public void ContributeClass(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@contributeClassId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[2])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertContributeClass",prams);
			}
		}

		/// <summary>
		/// Like ContributeClass, it acts only when the key is 0; rows with an existing key are
		/// skipped silently.
		/// </summary>
		public void BigClassAssociation(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@menuId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[2])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertBigClassAssociation",prams);
			}
		}

		/// <summary>
		/// A two-column row; only a zero key leads to InsertSiteContributeClass, and otherwise
		/// nothing runs.
		/// </summary>
		public void SiteContributeClass(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[1])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertSiteContributeClass",prams);
			}
		}

		public void UpdateInfoSearch(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@MenuID",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@BigClassID",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@Condition",SqlDbType.VarChar,1500,row[3]),
									   md.MakeInParam("@WhereCondition",SqlDbType.VarChar,1500,row[4]),
									   md.MakeInParam("@FieldList",SqlDbType.VarChar,2000,row[5]),
									   md.MakeInParam("@Result",SqlDbType.VarChar,2000,row[6]),
									   md.MakeInParam("@TableName",SqlDbType.VarChar,255,row[7]),
									   md.MakeInParam("@Memo",SqlDbType.NText,0,row[8])
								   };

			md.RunProc("UpdateInfoSearch",prams);
		}


		public int InsertInfoSearch(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeOutParam("@pkId",SqlDbType.Int,4),
									   md.MakeInParam("@MenuID",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@BigClassID",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@Condition",SqlDbType.VarChar,1500,row[3]),
									   md.MakeInParam("@WhereCondition",SqlDbType.VarChar,1500,row[4]),
									   md.MakeInParam("@FieldList",SqlDbType.VarChar,2000,row[5]),
									   md.MakeInParam("@Result",SqlDbType.VarChar,2000,row[6]),
									   md.MakeInParam("@TableName",SqlDbType.VarChar,255,row[7]),
									   md.MakeInParam("@Memo",SqlDbType.NText,0,row[8])
								   };

			md.RunProc("InsertInfoSearch",prams);
			// Unboxes directly; a DBNull output throws instead of returning 0.
			return (int)prams[0].Value;
		}

		public void RegServiceList(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@serviceId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@regServiceCode",SqlDbType.VarChar,250,row[2]),
									   md.MakeInParam("@isAllowService",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@regTime",SqlDbType.DateTime,8,row[4]),
									   md.MakeInParam("@auditTime",SqlDbType.DateTime,8,row[5])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertRegServiceList",prams);
			}
			else
			{
				md.RunProc("UpdateRegServiceList",prams);
			}
		}

		/// <summary>
		/// A three-column link between a big class and a registered service; a zero key inserts.
		/// </summary>
		public void ServiceClass(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@regServiceListId",SqlDbType.Int,4,row[2])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertServiceClass",prams);
			}
			else
			{
				md.RunProc("UpdateServiceClass",prams);
			}
		}

		/// <summary>
		/// Inserts a table name and its create script and returns the new key, or 0 if the output's
		/// text does not parse as an int.
		/// </summary>
		public int DynamicTableInsert(DynamicTable dynamicTable)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
				{
					md.MakeOutParam("@PkId",SqlDbType.Int,4),
					md.MakeInParam("@TableName",SqlDbType.VarChar,255,dynamicTable.TableName),
					md.MakeInParam("@CreateTable",SqlDbType.VarChar,6000,dynamicTable.CreateTable)
				};
			md.RunProc("DynamicTableInsert",prams);
			int pkId = 0;
			// TryParse tolerates a DBNull output, whose text is empty, by leaving pkId at 0.
			int.TryParse(prams[0].Value.ToString(), out pkId);
			return pkId;
		}

		/// <summary>
		/// Deletes by key through DynamicTableDelete.
		/// </summary>
		public void DynamicTableDelete(int pkId)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
				{
					md.MakeInParam("@PkId",SqlDbType.Int,4,pkId)
				};

			md.RunProc("DynamicTableDelete",prams);
		}

		/// <summary>
		/// Deletes by name through a separate procedure, DynamicTableDeleteByTableName; the two
		/// overloads differ only in the argument type.
		/// </summary>
		public void DynamicTableDelete(string tableName)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
				{
					md.MakeInParam("@TableName",SqlDbType.VarChar,255,tableName)
				};

			md.RunProc("DynamicTableDeleteByTableName",prams);
		}


		public void DynamicTableUpdate(DynamicTable dynamicTable)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
				{
					md.MakeInParam("@PkId",SqlDbType.Int,4,dynamicTable.PkId),
					md.MakeInParam("@TableName",SqlDbType.VarChar,255,dynamicTable.TableName),
					md.MakeInParam("@CreateTable",SqlDbType.VarChar,6000,dynamicTable.CreateTable)
				};
			md.RunProc("DynamicTableUpdate",prams);
		}

		/// <summary>
		/// Four columns: key, a title of up to 250 characters, Text content with size 0, and an int
		/// flag. A zero key inserts.
		/// </summary>
		public void ContributePostil(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
				{
					md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
					md.MakeInParam("@title",SqlDbType.VarChar,250,row[1]),
					md.MakeInParam("@content",SqlDbType.Text,0,row[2]),
					md.MakeInParam("@isSystem",SqlDbType.Int,4,row[3])
				};

			if((int)row[0]==0)
			{
				md.RunProc("InsertContributePostil",prams);
			}
			else
			{
				md.RunProc("UpdateContributePostil",prams);
			}
		}

		public int UserApplyInsert(UserApply userApply)
		{
			ModifyDataBase md=new ModifyDataBase();
			
			SqlParameter[] prams=
				{
					md.MakeOutParam("@PkId",SqlDbType.Int,4),
					md.MakeInParam("@UnitName",SqlDbType.VarChar,150,userApply.UnitName),
					md.MakeInParam("@IBE",SqlDbType.VarChar,150,userApply.IBE),
					md.MakeInParam("@UserName",SqlDbType.VarChar,20,userApply.UserName),
					md.MakeInParam("@Password",SqlDbType.VarChar,18,userApply.Password),
					md.MakeInParam("@Province",SqlDbType.VarChar,150,userApply.Province),
					md.MakeInParam("@City",SqlDbType.VarChar,150,userApply.City),
					md.MakeInParam("@County",SqlDbType.VarChar,150,userApply.County),
					md.MakeInParam("@UnitType",SqlDbType.Int,4,userApply.UnitType),
					md.MakeInParam("@Phone",SqlDbType.VarChar,50,userApply.Phone),
					md.MakeInParam("@Email",SqlDbType.VarChar,80,userApply.Email),
					md.MakeInParam("@AllowSendSms",SqlDbType.Bit,1,userApply.AllowSendSms),
					md.MakeInParam("@AllowSmsRemind",SqlDbType.Bit,1,userApply.AllowSmsRemind),
					md.MakeInParam("@Memo",SqlDbType.NText,0,userApply.Memo)
				};

			md.RunProc("UserApplyInsert",prams);
			// The direct cast needs the procedure to have filled @PkId with an int.
			return (int)prams[0].Value;
		}

		public void UserApplyUpdate(UserApply userApply)
		{
			ModifyDataBase md=new ModifyDataBase();
			
			SqlParameter[] prams=
				{
					md.MakeInParam("@PkId",SqlDbType.Int,4,userApply.PkId),
					md.MakeInParam("@UnitName",SqlDbType.VarChar,150,userApply.UnitName),
					md.MakeInParam("@IBE",SqlDbType.VarChar,150,userApply.IBE),
					md.MakeInParam("@UserName",SqlDbType.VarChar,20,userApply.UserName),
					md.MakeInParam("@Province",SqlDbType.VarChar,150,userApply.Province),
					md.MakeInParam("@City",SqlDbType.VarChar,150,userApply.City),
					md.MakeInParam("@County",SqlDbType.VarChar,150,userApply.County),
					md.MakeInParam("@UnitType",SqlDbType.Int,4,userApply.UnitType),
					md.MakeInParam("@Phone",SqlDbType.VarChar,50,userApply.Phone),
					md.MakeInParam("@Email",SqlDbType.VarChar,80,userApply.Email),
					md.MakeInParam("@AllowSendSms",SqlDbType.Bit,1,userApply.AllowSendSms),
					md.MakeInParam("@AllowSmsRemind",SqlDbType.Bit,1,userApply.AllowSmsRemind),
					md.MakeInParam("@Memo",SqlDbType.NText,0,userApply.Memo)
				};

			md.RunProc("UserApplyUpdate",prams);
		}

		/// <summary>
		/// Deletes one application by key.
		/// </summary>
		public void UserApplyDelete(int pkId)
		{
			ModifyDataBase md=new ModifyDataBase();
			
			SqlParameter[] prams=
				{
					md.MakeInParam("@PkId",SqlDbType.Int,4,pkId)
				};

			md.RunProc("UserApplyDelete",prams);
		}

		/// <summary>
		/// Always runs InsertOperationLog, whatever column 0 holds; the key is sent but never
		/// selects an update.
		/// </summary>
		public void OperationLog(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@operation",SqlDbType.VarChar,255,row[1]),
									   md.MakeInParam("@operationUserName",SqlDbType.VarChar,100,row[2]),
									   md.MakeInParam("@operationIp",SqlDbType.VarChar,100,row[3]),
									   md.MakeInParam("@operationTime",SqlDbType.DateTime,8,row[4]),
									   md.MakeInParam("@remark",SqlDbType.Text,0,row[5]),
									   md.MakeInParam("@type",SqlDbType.Int,4,row[6]),
									   md.MakeInParam("@operationResult",SqlDbType.VarChar,100,row[7])
								   };

			md.RunProc("InsertOperationLog",prams);
		}
		public void WebResear(DateTime dt, int validDays, int IsAnonymity, int restrictObject, int restrictMode, int restrictTime, int IsVerify, string title,int bigClassId,int IsShow,int IsShowNumber)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,bigClassId),
									   md.MakeInParam("@questionnaireSpecialName",SqlDbType.VarChar,1000,title),
									   md.MakeInParam("@validDays",SqlDbType.Int,4,validDays),
									   md.MakeInParam("@gate",SqlDbType.Int,4,0),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,1),
									   md.MakeInParam("@IsAnonymity",SqlDbType.Int,4,IsAnonymity),
									   md.MakeInParam("@restrictObject",SqlDbType.Int,4,restrictObject),
									   md.MakeInParam("@restrictMode",SqlDbType.Int,4,restrictMode),
									   md.MakeInParam("@restrictTime",SqlDbType.Int,4,restrictTime),
									   md.MakeInParam("@IsVerify",SqlDbType.Int,4,IsVerify),
									   md.MakeInParam("@generateDate",SqlDbType.DateTime,8,dt),
									   md.MakeInParam("@IsShow",SqlDbType.Int,4,IsShow),
									   md.MakeInParam("@IsShowNumber",SqlDbType.Int,4,IsShowNumber)
								   };

			md.RunProc("UpdateWebResearByTitle",prams);
		}
		public void WebResearAdd(DateTime dt, int validDays, int IsAnonymity, int restrictObject, int restrictMode, int restrictTime, int IsVerify, string title,int bigClassId,int IsShow,int IsShowNumber)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									   md.MakeInParam("@questionnaireSpecialName",SqlDbType.VarChar,1000,title),
									   md.MakeInParam("@validDays",SqlDbType.Int,4,validDays),
									   md.MakeInParam("@gate",SqlDbType.Int,4,0),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,1),
									   md.MakeInParam("@IsAnonymity",SqlDbType.Int,4,IsAnonymity),
									   md.MakeInParam("@restrictObject",SqlDbType.Int,4,restrictObject),
									   md.MakeInParam("@restrictMode",SqlDbType.Int,4,restrictMode),
									   md.MakeInParam("@restrictTime",SqlDbType.Int,4,restrictTime),
									   md.MakeInParam("@IsVerify",SqlDbType.Int,4,IsVerify),
									   md.MakeInParam("@generateDate",SqlDbType.DateTime,8,dt),
									   md.MakeInParam("@IsShow",SqlDbType.Int,4,IsShow),
									   md.MakeInParam("@IsShowNumber",SqlDbType.Int,4,IsShowNumber)
								   };

			md.RunProc("InsertWebResearByTitle",prams);
		}
		/// <summary>
		/// Six columns describing one question: key, special id, name, and three ints. A zero key
		/// inserts.
		/// </summary>
		public void WebResear(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@questionnaireSpecialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@questionName",SqlDbType.VarChar,1000,row[2]),
									   md.MakeInParam("@NotNull",SqlDbType.Int,4,row[3]),
									   md.MakeInParam("@optionsType",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@optionsCount",SqlDbType.Int,4,row[5])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertWebResear",prams);
			}
			else
			{
				md.RunProc("UpdateWebResear",prams);
			}
		}
		public void WebResearOptions(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0]),
									   md.MakeInParam("@questionId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@IsTextbox",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@optionsName",SqlDbType.VarChar,1000,row[3]),
									   md.MakeInParam("@counter",SqlDbType.Int,4,row[4]),
									   md.MakeInParam("@isPic",SqlDbType.Int,4,row[5]),
									   md.MakeInParam("@txtName",SqlDbType.VarChar,1000,row[6])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertWebResearOptions",prams);
			}
			else
			{
				md.RunProc("UpdateWebResearOptions",prams);
			}
		}
		public void WebResearAnswerAdd(int questionId,int optionsId,long IP,string Message,DateTime NowDate,string UserName)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,0),
									   md.MakeInParam("@questionId",SqlDbType.Int,4,questionId),
									   md.MakeInParam("@optionsId",SqlDbType.Int,4,optionsId),
									   md.MakeInParam("@userId",SqlDbType.Int,4,0),
									   md.MakeInParam("@IP",SqlDbType.VarChar,20,IP),
									   md.MakeInParam("@date",SqlDbType.DateTime,8,NowDate),
									   md.MakeInParam("@Message",SqlDbType.Text,0,Message),
									   md.MakeInParam("@userName",SqlDbType.VarChar,100,UserName)
								   };

			md.RunProc("InsertWebResearAnswer",prams);
		}
		public void WebResearAnswerAddIP(int SpecialId,long IP,DateTime NowDate)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,0),
									   md.MakeInParam("@questionnaireSpecialId",SqlDbType.Int,4,SpecialId),
									   md.MakeInParam("@IP",SqlDbType.VarChar,20,IP),
									   md.MakeInParam("@date",SqlDbType.DateTime,8,NowDate)
								   };

			md.RunProc("InsertWebResearAnswerIP",prams);
		}
		public void DownloadFile(DataRow row)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@DownloadSpecialId",SqlDbType.Int,4,row[1]),
									   md.MakeInParam("@FileSize",SqlDbType.Int,4,row[2]),
									   md.MakeInParam("@FileName",SqlDbType.VarChar,1000,row[6]),
									   md.MakeInParam("@FilePath",SqlDbType.VarChar,1000,row[7]),
									   md.MakeInParam("@Grade",SqlDbType.VarChar,100,row[14]),
									   md.MakeInParam("@Subject",SqlDbType.VarChar,100,row[15]),
									   md.MakeInParam("@AutoType",SqlDbType.VarChar,100,row[16]),
									   md.MakeInParam("@createtime",SqlDbType.DateTime,8,row[11]),
									   md.MakeInParam("@updatetime",SqlDbType.DateTime,8,row[12]),
									   md.MakeInParam("@pkId",SqlDbType.Int,4,row[0])
								   };

			if((int)row[0]==0)
			{
				md.RunProc("InsertDownloadFile",prams);
			}
			else
			{
				md.RunProc("UpdateDownloadFile",prams);
			}
		}

		/// <summary>
		/// Sends only the key to InsertResourceClick.
		/// </summary>
		public void ResourceClick(int pkId)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,pkId)
								   };

			md.RunProc("InsertResourceClick",prams);
		}

		/// <summary>
		/// Sends the names and values as two strings of up to 3500 characters each; no key is
		/// involved.
		/// </summary>
		public void SearchOptions(int bigClassId, string OptionsName, string OptionsValue)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
				{
					
					md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
					md.MakeInParam("@OptionsName",SqlDbType.VarChar,3500,OptionsName),
					md.MakeInParam("@OptionsValue",SqlDbType.VarChar,3500,OptionsValue)
				};
			md.RunProc("UpdateSearchOptions",prams);
		}

		/// <summary>
		/// Three ints: the discussion id and two flags, all sent to UpDatediscussProperty.
		/// </summary>
		public void discussProperty(int discussId,int mustLogin,int mustCheckPass)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@discussId",SqlDbType.Int,4,discussId),
									   md.MakeInParam("@mustLogin",SqlDbType.Int,4,mustLogin),
									   md.MakeInParam("@mustCheckPass",SqlDbType.Int,4,mustCheckPass)
								   };
			md.RunProc("UpDatediscussProperty", prams);
		}
		/// <summary>
		/// 调查问卷自定义表操作
		/// </summary>
		/// <param name="Area"></param>
		/// <param name="Address"></param>
		/// <param name="Zipcode"></param>
		/// <param name="Name"></param>
		/// <param name="Department"></param>
		/// <param name="Duty"></param>
		/// <param name="Phone"></param>
		/// <param name="DateY"></param>
		/// <param name="DateM"></param>
		/// <param name="DateD"></param>
		/// <param name="Answer"></param>
		public void InsertBigResear(string Area, string Address, string Zipcode, string Name, string Department, string Duty, string Phone, string DateY, string DateM, string DateD, string Answer)
		{
			// Takes every field as a separate string argument, with NVarChar sizes of 50, 6 for
			// Zipcode, 15 for Phone and 5 for each date part. Answer goes as NText with size 0.
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@Area",SqlDbType.NVarChar, 50, Area),
									   md.MakeInParam("@Address",SqlDbType.NVarChar, 50, Address),
									   md.MakeInParam("@Zipcode",SqlDbType.NVarChar, 6, Zipcode),
									   md.MakeInParam("@Name",SqlDbType.NVarChar, 50, Name),
									   md.MakeInParam("@Department",SqlDbType.NVarChar, 50, Department),
									   md.MakeInParam("@Duty",SqlDbType.NVarChar, 50, Duty),
									   md.MakeInParam("@Phone",SqlDbType.NVarChar, 15, Phone),
									   md.MakeInParam("@DateY",SqlDbType.NVarChar, 5, DateY),
									   md.MakeInParam("@DateM",SqlDbType.NVarChar, 5, DateM),
									   md.MakeInParam("@DateD",SqlDbType.NVarChar, 5, DateD),
									   md.MakeInParam("@Answer",SqlDbType.NText,0, Answer)
								   };
			md.RunProc("InsertBigResear", prams);
		}
		public void UpdateBigResear(int pkId, string Area, string Address, string Zipcode, string Name, string Department, string Duty, string Phone, string DateY, string DateM, string DateD, string Answer)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4, pkId),
									   md.MakeInParam("@Area",SqlDbType.NVarChar, 50, Area),
									   md.MakeInParam("@Address",SqlDbType.NVarChar, 50, Address),
									   md.MakeInParam("@Zipcode",SqlDbType.NVarChar, 6, Zipcode),
									   md.MakeInParam("@Name",SqlDbType.NVarChar, 50, Name),
									   md.MakeInParam("@Department",SqlDbType.NVarChar, 50, Department),
									   md.MakeInParam("@Duty",SqlDbType.NVarChar, 50, Duty),
									   md.MakeInParam("@Phone",SqlDbType.NVarChar, 15, Phone),
									   md.MakeInParam("@DateY",SqlDbType.NVarChar, 5, DateY),
									   md.MakeInParam("@DateM",SqlDbType.NVarChar, 5, DateM),
									   md.MakeInParam("@DateD",SqlDbType.NVarChar, 5, DateD),
									   md.MakeInParam("@Answer",SqlDbType.NText,0, Answer)
								   };
			md.RunProc("UpdateBigResear", prams);
		}

		/// <summary>
		/// Sends a menu id and a template id to UpdateMenuArtDesign.
		/// </summary>
		public void UpdateMenuArtDesign(int menuId,int templateId)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@menuId",SqlDbType.Int,4,menuId),
									   md.MakeInParam("@templateId",SqlDbType.Int,4,templateId)
								   };
			md.RunProc("UpdateMenuArtDesign",prams);
		}

		/// <summary>
		/// The pkId argument picks the procedure: 0 inserts and anything else updates. Both calls
		/// get the same four parameters.
		/// </summary>
		public void WebResearList(int pkId,int bigClassId,string ResearName, int ItemType)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,pkId),
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									   md.MakeInParam("@questionnaireSpecialName",SqlDbType.VarChar,1000,ResearName),
									   md.MakeInParam("@ItemType",SqlDbType.Int,4,ItemType)
								   };
			if (pkId == 0)
			{
				md.RunProc("InsertWebResearList",prams);
			}
			else
			{
				md.RunProc("UpdateWebResearList",prams);
			}
		}
		/// <summary>
		/// 保存中间用户提交的内容
		/// </summary>
		/// <param name="questionId"></param>
		/// <param name="optionsId"></param>
		/// <param name="IP"></param>
		/// <param name="Message"></param>
		/// <param name="NowDate"></param>
		/// <param name="UserName"></param>
		public void WebResearAnswerAddForSave(int questionId,int optionsId,long IP,string Message,DateTime NowDate,string UserName)
		{
			// Built the same way as WebResearAnswerAdd, but runs InsertWebResearAnswerForSave.
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@pkId",SqlDbType.Int,4,0),
									   md.MakeInParam("@questionId",SqlDbType.Int,4,questionId),
									   md.MakeInParam("@optionsId",SqlDbType.Int,4,optionsId),
									   md.MakeInParam("@userId",SqlDbType.Int,4,0),
									   md.MakeInParam("@IP",SqlDbType.VarChar,20,IP),
									   md.MakeInParam("@date",SqlDbType.DateTime,8,NowDate),
									   md.MakeInParam("@Message",SqlDbType.Text,0,Message),
									   md.MakeInParam("@userName",SqlDbType.VarChar,100,UserName)
								   };

			md.RunProc("InsertWebResearAnswerForSave",prams);
		}
		public void WebResearUpdateResearState(string ResearName, string UserName)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@ResearName",SqlDbType.NVarChar,20,ResearName),
									   md.MakeInParam("@UserName",SqlDbType.VarChar,100,UserName)
								   };

			md.RunProc("UpdateWebResearState",prams);
		}
		/// <summary>
		/// Sends a message id, a recipient user name of up to 50 NVarChar characters, and an int
		/// status.
		/// </summary>
		public void InsertMessageForward(int messageId, string ForwardToUserName, int Status)
		{
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@messageId",SqlDbType.Int,4,messageId),
									   md.MakeInParam("@ForwardToUserName",SqlDbType.NVarChar,50,ForwardToUserName),
									   md.MakeInParam("@Status",SqlDbType.Int,4,Status)
								   };
			md.RunProc("InsertMessageForward", prams);
		}
		public static int MessageForwardUserCount(int bigClassId, int gradeId, int gateId, string table, int isForeGround, string userName)
		{
			ModifyDataBase md=new ModifyDataBase();

			SqlParameter[] prams=
								   {
									   md.MakeInParam("@bigClassId",SqlDbType.Int,4,bigClassId),
									   md.MakeInParam("@gradeId",SqlDbType.Int,4,gradeId),
									   md.MakeInParam("@gateId",SqlDbType.Int,4,gateId),
									   md.MakeOutParam("@count",SqlDbType.Int,4),
									   md.MakeInParam("@isForeGround",SqlDbType.Int,4,isForeGround),
									   md.MakeInParam("@searchStr",SqlDbType.VarChar,100,""),
									   md.MakeInParam("@userName",SqlDbType.VarChar,250,userName)
								   };

			return md.RunProce("GetMessageForwardUserCount", prams);
		}

		//增加Flash游戏用户得分
		public void FlashGameAddScore(string userId, string userName, int gameId, int score)
		{
			// Sends the user id as an NVarChar string rather than an int, along with the name,
			// game id and score.
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@userId",SqlDbType.NVarChar, 50, userId),
									   md.MakeInParam("@userName",SqlDbType.NVarChar, 50, userName),
									   md.MakeInParam("@gameId",SqlDbType.Int,4,gameId),
									   md.MakeInParam("@score",SqlDbType.Int,4,score)
								   };

			md.RunProc("UpdateFlashGameAddScore", prams);
		}

		//Flash游戏游戏记录
		public void FlashGameScoreRecord(string userId, string userName, int gameId, int score)
		{
			// Same four parameters as FlashGameAddScore, sent to UpdateFlashGameScoreRecord.
			ModifyDataBase md=new ModifyDataBase();
			SqlParameter[] prams=
								   {
									   md.MakeInParam("@userId",SqlDbType.NVarChar, 50, userId),
									   md.MakeInParam("@userName",SqlDbType.NVarChar, 50, userName),
									   md.MakeInParam("@gameId",SqlDbType.Int,4,gameId),
									   md.MakeInParam("@score",SqlDbType.Int,4,score)
								   };

			md.RunProc("UpdateFlashGameScoreRecord", prams);
		}
	}
}
