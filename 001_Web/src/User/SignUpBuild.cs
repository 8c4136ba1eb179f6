/*
 * Creates, updates or removes a SQL Server table for a sign-up form, together with its upload
 * folder and its entry in a backup XML file. Column definitions come from
 * SignUpBuildFieldByTableName rows carrying Name, Type, Size and AllowNull. BuildSignUpTable
 * checks for the table through the OLE DB schema. If the table is missing, it registers it in the
 * XML, runs a generated CREATE TABLE and makes the upload folder and upload-path record. If the
 * table exists, columns no longer defined are dropped, changed ones are altered and new ones are
 * added. DeleteSignUpTable removes the folder, then the XML entry and the table. Each step catches
 * its own exceptions and returns false, and earlier steps are not undone.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.Xml;
using System.IO;
using SystemFramework;
using webBase;
using DataAccess;
using DataAccess.Model;


namespace web.User
{
	public class SignUpBuild
	{
		/// <summary>
		/// Used both as the SQL table name and as the upload folder name.
		/// </summary>
		private string _tableName;
		
		XmlDocument  xdoc;
		
		public SignUpBuild(string tableName)
		{
			this._tableName=tableName;
			xdoc=new XmlDocument();
		}

		/// <summary>
		/// 自动生成报名表
		/// </summary>
		/// <returns>Bool值</returns>
		public bool BuildSignUpTable()
		{
			bool success=false;
			// If the existence check fails with an error, it reports false, so a create is
			// attempted.
			if(CheckExistTable())
			{
				success=this.ModifySignUpTable();
			}
			else
			{
				success=this.CreateSignUpTable();
			}
			return success;
		}

		/// <summary>
		/// 删除报名表
		/// </summary>
		/// <returns>Bool值</returns>
		public bool DeleteSignUpTable()
		{
			bool success=false;
			// Short-circuit: when deleting the folder fails, the table is not dropped.
			if(DeleteUploadFiles() && DropTable())
			{
				success=true;
			}
			
			return success;
		}
		
		//删除报名表上传的附件
		private bool DeleteUploadFiles()
		{
			bool success=true;
			string dirPath=HttpContext.Current.Server.MapPath("~/images/SignUpUploadFiles/" + this._tableName);
			try
			{
				if(Directory.Exists(dirPath))
				{
					this.delDires(dirPath);
				}
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}
		

		private void delDires(string DirPath)
		{
			// Recursive delete removes every uploaded file and subfolder.
			Directory.Delete(DirPath,true);
		}

		//转义表名、字段名中的右方括号
		private static string EscapeName(string name)
		{
			// Doubling ']' keeps a name inside [ ] delimiters, e.g. a]b becomes [a]]b]; null
			// becomes an empty name.
			return (name ?? "").Replace("]","]]");
		}

		//删除报名表
		private bool DropTable()
		{
			bool success=false;
			string sql="drop table [" + EscapeName(_tableName) + "]";
			try
			{
				// The XML entry is removed before the drop runs, so it is gone even if the drop
				// fails.
				this.DelResumeTable();
				operateSql.ExecuteNonQuery(operateSql.SQLCON,CommandType.Text,sql);
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}
		//创建报名表
		private bool CreateSignUpTable()
		{
			bool success=false;
			try
			{
				// The XML entry is added before CREATE TABLE, so it stays if the create fails.
				this.AddResumeTable();
				operateSql.ExecuteNonQuery(operateSql.SQLCON,CommandType.Text,this.GenerateCreateTableSql());
				string uploadDir=HttpContext.Current.Server.MapPath("~/images/SignUpUploadFiles/");
				// The folder and its upload-path record (ID 0, path relative to images) are only
				// added when the folder does not exist yet.
				if(!Directory.Exists(uploadDir+_tableName))
				{
					Directory.CreateDirectory(uploadDir+this._tableName);
					EnableUploadPathNameList enableUploadPathNameList=new EnableUploadPathNameList();
					enableUploadPathNameList.ID=0;
					enableUploadPathNameList.Name="SignUpUploadFiles\\" + this._tableName;
					EnableUploadPathNameList.Insert(enableUploadPathNameList);
				}
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}
		
		private bool ModifySignUpTable()
		{
			bool success=true;

			SqlConnection conn=new SqlConnection(ApplicationConfiguration.Dsn);
			SqlDataAdapter da=new SqlDataAdapter("select * from [" + EscapeName(_tableName) + "]",conn);
			// The builder's insert command parameters list the table's current insertable columns;
			// an identity column such as PkId is left out.
			SqlCommandBuilder sc=new SqlCommandBuilder(da);
			
			string fieldName="";
			string fieldType="";
			int fieldSize=0;
			int fieldNull=0;
			string achangefieldName="";
			string achangefieldType="";
			int achangefieldSize=0;
			int achangefieldNull=0;
			
			// success is overwritten by each drop, alter or add, so the returned value reflects
			// the last operation attempted.
			foreach(SqlParameter param in sc.GetInsertCommand().Parameters)
			{
				fieldName=param.SourceColumn.ToLower();
				// SqlDbType names lowered, e.g. VarChar to "varchar", match the definition type
				// strings.
				fieldType=param.SqlDbType.ToString().ToLower();
				fieldSize=param.Size;
				fieldNull=param.IsNullable?1:0;

				if(!CheckExistField(fieldName))
				{
					success=DeleteField(fieldName);
				}
				else
				{
					DataAccess.GetData getData=new DataAccess.GetData();
					DataSet resumeField=getData.SignUpBuildFieldByTableName(_tableName);
					DataView dv=resumeField.Tables[0].DefaultView;
					// Quotes are doubled for the filter; dv[0] exists because CheckExistField just
					// found this name.
					dv.RowFilter="Name='" + fieldName.Replace("'","''") + "'";
					achangefieldType=dv[0]["Type"].ToString();
					achangefieldSize=Convert.ToInt32(dv[0]["Size"].ToString());
					achangefieldNull=Convert.ToInt32(dv[0]["AllowNull"].ToString());

					// For varchar the type and size are compared; for other types only the type is
					// compared.
					if(achangefieldType=="varchar")
					{
						if(CheckFieldChange(fieldName,fieldType,fieldSize,fieldNull))
						{
							success=this.ChangeField(fieldName,achangefieldType,achangefieldSize,achangefieldNull);
						}
					}
					else 
					{
						if(CheckFieldChange(fieldName,fieldType,fieldNull))
						{
							success=this.ChangeField(fieldName,achangefieldType,achangefieldNull);
						}
					}
				}					
				
			}
			// Second pass adds every definition whose name is not yet a column of the table.
			DataSet columnName=new DataAccess.GetData().SignUpBuildFieldByTableName(_tableName);
			foreach(DataRow dr in columnName.Tables[0].Rows)
			{
				achangefieldName=dr["Name"].ToString();
				achangefieldType=dr["Type"].ToString();
				achangefieldSize=Convert.ToInt32(dr["Size"].ToString());
				achangefieldNull=Convert.ToInt32(dr["AllowNull"].ToString());
				if(CheckNewColumn(dr["Name"].ToString().ToLower()))
				{
					success=this.AddNewField(achangefieldName,achangefieldType,achangefieldSize,achangefieldNull);
				}
			}
			return success;
		}
		
		//检查是否有修改表的专业招考的字段
		private bool CheckNewColumn(string fieldName)
		{
			// Re-reads the table schema on each call and compares names case-insensitively.
			bool newColumn=true;
			SqlConnection conn=new SqlConnection(ApplicationConfiguration.Dsn);
			SqlDataAdapter da=new SqlDataAdapter("select * from [" + EscapeName(_tableName) + "]",conn);
			SqlCommandBuilder sc=new SqlCommandBuilder(da);

			foreach(SqlParameter param in sc.GetInsertCommand().Parameters)
			{
				if(param.SourceColumn.ToLower()==fieldName.ToLower())
				{
					newColumn=false;
					break;
				}
			}

			return newColumn;
		}

		private bool AddNewField(string fieldName,string fieldType,int fieldSize,int allowNull)
		{
			bool success=false;
			string sql="";
			if(fieldType.ToLower()=="varchar")
			{
				// Example: name "age", varchar, size 50 gives Alter table [t] Add [age]
				// varchar(50) followed by the null keyword.
				sql="Alter table [" + EscapeName(_tableName) + "] Add [" + EscapeName(fieldName) + "] " + fieldType + "(" + fieldSize + ") " + (allowNull==1?"NUlL":"NULL");
			}
			else
			{
				sql="Alter table [" + EscapeName(_tableName) + "] Add [" + EscapeName(fieldName) + "] " + fieldType + " " + (allowNull==1?"NUlL":"NULL");
			}
			
			try
			{
				operateSql.ExecuteNonQuery(operateSql.SQLCON,CommandType.Text,sql);
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}
		
		private bool ChangeField(string fieldName,string fieldType,int fieldSize,int allowNull)
		{
			bool success=false;
			// Example: Alter table [t] Alter Column [age] varchar(50) NULL.
			string sql="Alter table [" + EscapeName(_tableName) + "] Alter Column [" + EscapeName(fieldName) + "] " + fieldType + "(" + fieldSize + ") " + (allowNull==1?"NULL":"NULL");
			try
			{
				operateSql.ExecuteNonQuery(operateSql.SQLCON,CommandType.Text,sql);
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}

		private bool ChangeField(string fieldName,string fieldType,int allowNull)
		{
			bool success=false;
			// allowNull 1 gives NULL, any other value gives NOT NULL.
			string sql="Alter table [" + EscapeName(_tableName) + "] Alter Column [" + EscapeName(fieldName) + "] " + fieldType + " " + (allowNull==1?"NULL":"NOT NULL");
			try
			{
				operateSql.ExecuteNonQuery(operateSql.SQLCON,CommandType.Text,sql);
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}

		private bool DeleteField(string fieldName)
		{
			bool success=false;
			string sql="ALTER TABLE [" + EscapeName(this._tableName) + "] DROP COLUMN [" + EscapeName(fieldName) + "]";
			try
			{
				operateSql.ExecuteNonQuery(operateSql.SQLCON,CommandType.Text,sql);
				success=true;
			}
			catch
			{
				success=false;
			}
			return success;
		}

		private bool CheckExistField(string fieldName)
		{
			bool exist=false;
			
			DataAccess.GetData getData=new DataAccess.GetData();
			DataSet resumeField=getData.SignUpBuildFieldByTableName(_tableName);
			foreach(DataRow dr in resumeField.Tables[0].Rows)
			{
				// The caller passes fieldName already lowered, so only the definition name is
				// lowered here.
				if(dr["Name"].ToString().ToLower()==fieldName)
				{
					exist=true;
					break;
				}
			}
			return exist;
		}

		private bool CheckFieldChange(string fieldName,string fieldType,int fieldSize,int fieldNull)
		{
			bool fieldChange=false;
			
			DataAccess.GetData getData=new DataAccess.GetData();
			DataSet resumeField=getData.SignUpBuildFieldByTableName(_tableName);
			foreach(DataRow dr in resumeField.Tables[0].Rows)
			{
				if(dr["Name"].ToString().ToLower()==fieldName)
				{
					// Size is compared as text, e.g. "50" against 50.ToString(); a name with no
					// definition row returns false.
					if(dr["Type"].ToString().ToLower()==fieldType && dr["Size"].ToString().ToLower()==fieldSize.ToString())
					{
						fieldChange=false;	
						break;
					}
					else
					{
						fieldChange=true;
						break;
					}
				}
			}
			return fieldChange;
		}
		
		private bool CheckFieldChange(string fieldName,string fieldType,int fieldNull)
		{
			bool fieldChange=false;
			
			DataAccess.GetData getData=new DataAccess.GetData();
			DataSet resumeField=getData.SignUpBuildFieldByTableName(_tableName);
			foreach(DataRow dr in resumeField.Tables[0].Rows)
			{
				if(dr["Name"].ToString().ToLower()==fieldName)
				{
					if(dr["Type"].ToString().ToLower()==fieldType)
					{
						fieldChange=false;	
						break;
					}
					else
					{
						fieldChange=true;
						break;
					}
				}
			}
			return fieldChange;
		}

		private string GenerateCreateTableSql()
		{
			StringBuilder strSql=new StringBuilder();
			DataSet resumeField=new DataAccess.GetData().SignUpBuildFieldByTableName(_tableName);
			// No definitions yields an empty string, and then nothing is created.
			if(resumeField.Tables[0].Rows.Count!=0)
			{
				strSql.Append("CREATE TABLE [").Append(EscapeName(_tableName)).Append("](");
				// PkId is always first as an identity; only int, datetime and varchar rows become
				// columns, e.g. age/int/AllowNull 1 gives [age] [int] NULL,.
				strSql.Append("[PkId] [int] IDENTITY(1,1) NOT NULL,");
				foreach(DataRow dr in resumeField.Tables[0].Rows)
				{
					if(dr["Type"].ToString()=="int" || dr["Type"].ToString()=="datetime")
					{
						strSql.Append("[").Append(EscapeName(dr["Name"].ToString())).Append("] [").Append(dr["Type"].ToString()).Append("] ").Append(dr["AllowNull"].ToString()=="1"?"NULL":"NOT NULL").Append(",");
					}
					else if(dr["Type"].ToString()=="varchar")
					{
						strSql.Append("[").Append(EscapeName(dr["Name"].ToString())).Append("] [").Append(dr["Type"].ToString()).Append("](").Append(dr["Size"].ToString()).Append(") ").Append(dr["AllowNull"].ToString()=="1"?"NULL":"NOT NULL").Append(",");
					}
				}
				// The trailing comma left by the last column is followed by the primary key
				// constraint, named PK_ plus the table name.
				strSql.Append("CONSTRAINT [PK_").Append(EscapeName(this._tableName)).Append("] PRIMARY KEY  CLUSTERED (").Append("[PkId]").Append(") ON [PRIMARY]");
				strSql.Append(") ON [PRIMARY]");
			}
			return strSql.ToString();
		}
		
		// 用来判断个人报名表是否存在，因为数据库为59G不能用Information_Schema，只能是直接连接数据库检查个人报名表是否存在
		private  bool CheckExistTable()
		{
			bool success=false;
			OleDbConnection conn=new OleDbConnection("PROVIDER=SQLOLEDB;" + ApplicationConfiguration.Dsn);
			
			
			try
			{
				conn.Open();
				// The restriction array limits rows to base tables; ItemArray[2] is the TABLE_NAME
				// column, compared after trimming and lowering.
				DataTable dt=conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables,new object[]{null,null,null,"TABLE"});
				for(int i=0;i<dt.Rows.Count;i++)
				{
					if(dt.Rows[i].ItemArray[2].ToString().Trim().ToLower()==_tableName.Trim().ToLower())
					{
						success=true;
						break;
					}
				}
				
			}
			catch
			{
				success=false;
			}
			finally
			{
				conn.Close();
			}
			
			return success;
		}
		
		//添加简历表到备份表的xml文件中
		private void AddResumeTable()
		{
			string backupXmlFile=HttpContext.Current.Server.MapPath("~/Admin/Backup/resumeTable.xml");
			DataSet backupDataSet=new DataSet();
			backupDataSet.ReadXml(backupXmlFile);
			System.Data.DataView dataview=backupDataSet.Tables[0].DefaultView;
			dataview.Sort="tableName";
			// Find needs the Sort set just above; a new row is inserted at the top and the file is
			// rewritten.
			if(dataview.Find(this._tableName)==-1)
			{
				DataRow dataRow=backupDataSet.Tables[0].NewRow();
				dataRow["tableName"]=this._tableName;
				dataRow["pkId"]=100;//100表明不用备份
				backupDataSet.Tables[0].Rows.InsertAt(dataRow,0);
				backupDataSet.WriteXml(backupXmlFile);
			}
		}

		//删除简历表在备份表中xml文件中
		private void DelResumeTable()
		{
			string backupXmlFile=HttpContext.Current.Server.MapPath("~/Admin/Backup/resumeTable.xml");
			DataSet backupDataSet=new DataSet();
			backupDataSet.ReadXml(backupXmlFile);
			// Only the first case-insensitive match is removed, and the loop stops right after,
			// because the collection has changed.
			foreach(DataRow dr in backupDataSet.Tables[0].Rows)
			{
				if(dr["tableName"].ToString().ToLower()==this._tableName.ToLower())
				{
					backupDataSet.Tables[0].Rows.Remove(dr);
					backupDataSet.WriteXml(backupXmlFile);
					break;
				}
			}
		}
		
	}
}
