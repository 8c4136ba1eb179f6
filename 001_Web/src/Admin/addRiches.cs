/*
 * Admin page that adds points and days to one user's balance. The user id and display name are
 * read by position from the first and second query-string values, and init shows that user's
 * records in the riches grid. add_Click takes a blank row with the right columns from GetRow,
 * fills it from the form, saves it through ModifyData.riches, rebinds the grid and sets isAdd to
 * "1".
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
	/// <summary>
	/// addRiches 的摘要说明。
	/// </summary>
	public class addRiches : AdminPageBase
	{

		#region WebControl Objects
		protected System.Web.UI.WebControls.Label usersLabel;
		protected System.Web.UI.WebControls.DataGrid riches;
		protected System.Web.UI.WebControls.TextBox addPoint;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox addDays;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox remark;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.HtmlControls.HtmlInputHidden isAdd;
		#endregion
		
		#region 页面初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			
			// The grid is bound only on first load. After a save, add_Click rebinds it itself.
			if(!IsPostBack)
			{
				init();
			}
		}
		protected void init()
		{			
			DataSet ds=new DataSet();
			DataAccess.GetData sysData= new DataAccess.GetData();
			ds=sysData.RichesByUsersId(pkId);
					
			riches.DataSource=ds;
			riches.DataBind();
			// The name from the second query-string value is HTML-encoded before it is shown.
			usersLabel.Text=HttpUtility.HtmlEncode(name);
		}
		protected override int pkId
		{
			get
			{
				// pkId reads query-string index 0, so the id must be the first parameter. A
				// missing or non-numeric value throws here.
				int ret=Convert.ToInt32(Request.QueryString[0].ToString());
				return ret;				
			}
		}
		protected string name
		{
			get
			{
				string ret=Request.QueryString[1].ToString();
				return ret;				
			}
		}
		#endregion

		#region Web Form Designer generated code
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
		private DataRow GetRow()
		{

			DataSet ds=new DataSet();
			DataAccess.GetData sysData= new DataAccess.GetData();
			// The query for user id 0 is used only for its table layout, and NewRow returns a
			// detached row with those columns.
			ds=sysData.RichesByUsersId(0);

			DataRow dr=ds.Tables["table"].NewRow();
			return dr;
		}
		protected void add_Click(object sender, System.EventArgs e)
		{
			DataRow dr=GetRow();
			DataAccess.ModifyData modifyData=new DataAccess.ModifyData();
			
			
			// pkId 0, together with zero subPoint and subDays, makes this row a pure addition. The
			// validators only require non-empty input, so non-numeric text makes Convert.ToInt32
			// throw.
			dr["pkId"]=0;
			dr["addPoint"]=Convert.ToInt32(addPoint.Text.Trim());
			dr["subPoint"]=0;
			dr["addDays"]=Convert.ToInt32(addDays.Text.Trim());
			dr["subDays"]=0;
			dr["updateTime"]=DateTime.Now;
			dr["remark"]=remark.Text.Trim();
			dr["usersId"]=pkId;
			
			modifyData.riches(dr);

			init();
			// Set to "1" after the save and rebind so that the rendered page carries the flag.
			isAdd.Value="1";
			alert("冲值成功！");
		}
	}
}
