/*
 * Shows one sign-up field definition read-only: on the first, non-postback request with a nonzero
 * id from the query string, init loads the field by that id and fills the labels, mapping the
 * column type to a display name and each flag to 是 or 否.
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
using web.Admin;

/// <summary>
///		Admin_FieldView 的摘要说明。
/// </summary>
public class Admin_FieldView : AdminPageBase
{
	protected System.Web.UI.HtmlControls.HtmlForm form1;
	protected System.Web.UI.WebControls.Label lbName;
	protected System.Web.UI.WebControls.Label lbType;
	protected System.Web.UI.WebControls.Label lbSize;
	protected System.Web.UI.WebControls.Label lbAllowNull;
	protected System.Web.UI.WebControls.Label lbShowName;
	protected System.Web.UI.WebControls.Label lbShowType;
	protected System.Web.UI.WebControls.Label lbShowValue;
	protected System.Web.UI.WebControls.Label lbShowComments;
	protected System.Web.UI.WebControls.Label lbIsSystem;
	protected System.Web.UI.WebControls.Label lbIsOnly;
	/// <summary>
	/// 访问字段PkId
	/// </summary>
	private int PkId
	{
		get
		{
			try
			{
				// The id is the first query-string value by position; a missing or non-numeric
				// value gives 0, and Page_Load then leaves the labels empty.
				return Convert.ToInt32(Request.QueryString[0]);
			}
			catch
			{
				return 0;
			}
		}
	}
	protected void Page_Load(object sender, System.EventArgs e)
	{
		authorizationAdmin();
		// 在此处放置用户代码以初始化页面
		if (!IsPostBack && PkId != 0)
		{
			init();
		}
	}

	private void init()
	{
		DataSet ds=new DataAccess.GetData().SignUpFieldByPkId(PkId);
		// An id with no stored field throws here, since Rows[0] does not exist.
		DataRow dr=ds.Tables[0].Rows[0];
		lbName.Text=dr["Name"].ToString();
		lbType.Text=ConvertToType(dr["Type"].ToString());
		lbSize.Text=dr["Size"].ToString();
		lbShowName.Text=dr["ShowName"].ToString();
		lbShowType.Text=dr["ShowType"].ToString();
		lbShowValue.Text=dr["ShowValue"].ToString();
		lbShowComments.Text=dr["ShowComments"].ToString();
		// Only the text "1" shows 是; any other value, including null, shows 否.
		lbIsSystem.Text=dr["IsSystem"].ToString()=="1"?"是":"否";
		lbAllowNull.Text=dr["AllowNull"].ToString()=="1"?"是":"否";
		lbIsOnly.Text= dr["IsOnly"].ToString()=="1"?"是":"否";
	}

	private string ConvertToType(string type)
	{
		string result="";
		// Only varchar, int and datetime are mapped, case-sensitively; any other type shows an
		// empty label.
		switch(type)
		{
			case "varchar":
				result="文本型";
				break;
			case "int":
				result="数字型";
				break;
			case "datetime":
				result="日期型";
				break;
		}
		return result;
	}
}
