/*
 * Lets a user choose which sign-up fields belong to the table named by the first query-string
 * value. On the first request it fills d_b1 with every available field and d_b2 with the fields
 * already built for that table. Each d_b1 label shows a system marker, the data type and the
 * display type. On postback it reads the comma-separated choices from the hidden d_name and
 * d_value inputs. It deletes built fields that are no longer chosen, copies each newly chosen
 * field into a new built-field row, and then calls parent.success() in the enclosing frame.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using System.Text.RegularExpressions;


namespace web.User
{
	/// <summary>
	/// SelectSignUpField 的摘要说明。
	/// </summary>
	public class SelectSignUpField : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm myform;
		protected System.Web.UI.WebControls.ListBox d_b1;
		protected System.Web.UI.WebControls.ListBox d_b2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_name;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_value;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				this.initSelect();
			}
			else
			{
				this.save();
			}
		}

		/// <summary>
		/// 初始化数据
		/// </summary>
		private  void initSelect()
		{
			DataSet ds=new DataSet();
			GetData gd=new GetData();
			ds=gd.SignUpField();
			DataView dv=ds.Tables[0].DefaultView;
			dv.Sort = "ShowName";
			for (int i=0;i<dv.Count;i++)
			{
				// System fields (IsSystem equal to "1") get a leading asterisk. Every label also
				// gains the type label and ShowType inside 【】 brackets, so a field Age of type int
				// becomes Age【数字型，ShowType】.
				if(dv[i]["IsSystem"].ToString()=="1")
				{
					dv[i]["ShowName"]="*"+dv[i]["ShowName"]+"【"+GetType(dv[i]["Type"].ToString())+"，"+dv[i]["ShowType"].ToString()+"】";
				}
				else
				{
					dv[i]["ShowName"]=dv[i]["ShowName"]+"【"+GetType(dv[i]["Type"].ToString())+"，"+dv[i]["ShowType"].ToString()+"】";
				}

			}
			this.d_b1.DataSource=dv;
			this.d_b1.DataTextField="ShowName";
			this.d_b1.DataValueField="Name";
			this.d_b1.DataBind();

			DataSet ds2=new GetData().SignUpBuildFieldByTableName(this.TableName);
			this.d_b2.DataSource=ds2;
			this.d_b2.DataTextField="ShowName";
			this.d_b2.DataValueField="Name";
			this.d_b2.DataBind();
		}

		/// <summary>
		/// 获取数据类型
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private string GetType(string str)
		{
			string type="";

			// The match ignores case; any type other than varchar, int or datetime yields an empty
			// label.
			switch(str.ToLower())
			{
				case "varchar":
					type="文本型";
					break;
				case "int":
					type = "数字型";
					break;
				case "datetime":
					type = "日期型";
					break;
			}

			return type;
		}

		/// <summary>
		/// 保存结果
		/// </summary>
		private void save()
		{
			DataSet ds = new System.Data.DataSet();
			ds = new GetData().SignUpBuildFieldByTableName(this.TableName);
			DataView dv = new DataView();
			dv.Table=ds.Tables["table"];

			DeleteData dd=new DeleteData();
			ModifyData md=new ModifyData();
			
			Regex r =new Regex(",");

			string[] name=r.Split(this.d_name.Value);
			string[] value=r.Split(this.d_value.Value);
			int l= name.Length;
			// Splitting an empty string yields one empty element, so an empty first name is
			// treated as no selection and both loops below see zero chosen values.
			if (name[0]=="")
			{
				l=0;
			}

			// First pass: each built field whose Name is absent from the posted values is deleted.
			// Second pass: each posted value not found among the built fields is inserted. For
			// example, built {a, b} with posted "b,c" deletes a, inserts c and leaves b untouched.
			foreach(DataRowView drv in dv)
			{
				bool blDetele=false;
				for(int i=0;i<l;i++)
				{
					if(drv["Name"].ToString() == value[i])
					{
						blDetele = true;
						break;
					}
				}

				if(blDetele == false)
				{
					dd.SignUpBuildField(TableName, drv["Name"].ToString());
				}
			}

			for(int i=0;i<l;i++)
			{
				bool blInsert=false;
				foreach(DataRowView drv in dv)
				{
					if(drv["Name"].ToString() == value[i])
					{
						blInsert=true;
						break;
					}
				}

				if (blInsert == false)
				{
					this.insert(TableName, value[i]);
				}
			}
		
			Response.Write("<script>parent.success();</script>");
		}

		/// <summary>
		/// 插入数据
		/// </summary>
		/// <param name="tableName"></param>
		/// <param name="name"></param>
		private void insert(string tableName,string name)
		{
			// Takes the first definition row for the name and copies its columns into a new row
			// shaped like the table returned for PkId 0. PkId is set to 0 and TableName to the
			// target table before the row is handed to ModifyData.
			DataSet ds = new GetData().SignUpFieldByName(name);
			DataRow dr = ds.Tables[0].Rows[0];

			DataSet ds1 = new GetData().SignUpBuildFieldByPkId(0);
			DataRow dr1 = ((DataTable)ds1.Tables[0]).NewRow();

			dr1["PkId"]=0;
			dr1["TableName"]=tableName;
			dr1["Name"]=dr["Name"];
			dr1["Type"]=dr["Type"];
			dr1["Size"]=dr["Size"];
			dr1["ShowName"]=dr["ShowName"];
			dr1["ShowType"]=dr["ShowType"];
			dr1["ShowValue"]=dr["ShowValue"];
			dr1["ShowComments"]=dr["ShowComments"];
			dr1["AllowNull"]=dr["AllowNull"];
			dr1["IsSystem"]=dr["IsSystem"];
			dr1["IsOnly"]=dr["IsOnly"];

			new ModifyData().SignUpBuildField(dr1);
		}

		private string TableName
		{
			get
			{
				// The value is read by position, so the table name must be the first query-string
				// parameter whatever its key.
				return Request.QueryString[0];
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
	}
}
