/*
 * Fills a list with the current user's other big classes that can be picked alongside the one
 * given in the query string. The big class's template id picks a group of template ids. The rows
 * for each of those templates are fetched for the user and merged, the current class is filtered
 * out, and the rest are bound by name and pkId. The template ids, user id and class id are also
 * copied into text boxes on the form.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccess;
using webBase;
using System.Data.SqlClient;

namespace web.User
{
	/// <summary>
	/// 选择栏目
	/// </summary>
	public class selectBigClass : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm myform;
		protected System.Web.UI.ScriptManager ScriptManager1;
		protected System.Web.UI.WebControls.DropDownList ddlTemplate;
		protected System.Web.UI.WebControls.TextBox txt_templates;
		protected System.Web.UI.WebControls.TextBox txt_userId;
		protected System.Web.UI.WebControls.TextBox txt_bigclassId;
		protected System.Web.UI.WebControls.ListBox d_b1;
		protected System.Web.UI.WebControls.ListBox d_b2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_name;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_value;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// A menu id of -1 skips the user authorization check.
			if (menuId != -1)
			{
				bool isAdmin = true;
				authorizationUser(menuId, ref isAdmin);
			}
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				DataSet ds = new GetData().Template();
				ddlTemplate.DataSource = ds;
				DataView dataView = new DataView();
				dataView.Table = ds.Tables["table"];
				dataView = web.Admin.sbwFunctionControle.itemControle(dataView);//功能控制
				dataView = SystemFramework.CustomizeFunctionControle.ItemControle(dataView);//客户定制功能控制
				ddlTemplate.DataBind();
				// Inserted after DataBind so the all-columns entry with value 0 stays first.
				ddlTemplate.Items.Insert(0, new ListItem("全部栏目", "0"));
				initSelect();
			}
		}
		private void initSelect()
		{
			int templateId = GetTemplateIdByBigClassId(bigClassId);
			DataSet ds = new DataSet();
			switch (templateId)
			{
				case 1://领导首页
				case 23://通知公告
				case 36://工作汇报
				// default shares this group, so unknown template ids, including the -1 from a
				// failed lookup, get the same four templates as 1, 23 and 36.
				default:
					int[] templates1 = new int[] { 1, 23, 36 ,5};
					ds = GetDuplicateBigClass(templates1);
					break;
				case 5://会议通知
					int[] templates2 = new int[] {   5 };
					ds = GetDuplicateBigClass(templates2);
					break;
				case 12://党务
				case 24://信息菜单
				case 25://主菜单
				case 26://首页
				case 27://菜单导航
					int[] templates = new int[] {  1, 5, 23, 36, 12, 24, 25, 26, 27 };
					ds = GetDuplicateBigClass(templates);
					break;
			}
			if (ds.Tables.Count > 0)
			{
				DataView dView = ds.Tables[0].DefaultView;
				dView.Sort = "templateId, name";
                // Sorting by template and then name groups the merged rows by template.
                dView.RowFilter = "pkId<>" + bigClassId.ToString();
				d_b1.DataSource = dView;
				d_b1.DataTextField = "name";
				d_b1.DataValueField = "pkId";
				d_b1.DataBind();
			}
		}
		private DataSet GetDuplicateBigClass(int[] templates)
		{
			string temps = "";
			for (int n = 0; n < templates.Length; n++)
			{
				temps += templates[n].ToString() + ",";
			}
			// Removes the trailing comma, turning 1,23,36,5, into 1,23,36,5; every caller passes a
			// non-empty array, which this line and templates[0] both need.
			this.txt_templates.Text = temps.Substring(0, temps.Length - 1);
			this.txt_userId.Text = this.UserId.ToString();
			this.txt_bigclassId.Text = this.bigClassId.ToString();

			GetData getDataClass = new GetData();
			DataSet dsGetClass = new DataSet();
			dsGetClass = getDataClass.GetDuplicateBigClassByUserIdAndTemplateId(this.UserId, templates[0]);
			for (int n = 1; n < templates.Length; n++)
			{
				GetData getDataClassTemp = new GetData();
				DataSet dsGetClassTemp = new DataSet();
				dsGetClassTemp = getDataClassTemp.GetDuplicateBigClassByUserIdAndTemplateId(this.UserId, templates[n]);
				// Merges each further template's rows into the first result, so the set holds rows
				// from every listed template.
				dsGetClass.Merge(dsGetClassTemp);
			}
			return dsGetClass;
		}
		private int GetTemplateIdByBigClassId(int bigClassId)
		{
			GetData getData = new GetData();//获取相应栏目分栏列表
			DataSet ds = getData.BigClassByPkId(bigClassId);
			try
			{
				// No row or a non-numeric templateId ends in the catch and returns -1.
				return Convert.ToInt32(ds.Tables[0].Rows[0]["templateId"].ToString());
			}
			catch
			{
				return -1;
			}
		}
		private int bigClassId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1]);
			}
		}
		private int menuId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0]); 
			}
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion
	}
}
