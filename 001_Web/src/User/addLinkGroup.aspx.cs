/*
 * Code-behind for a page that adds or edits a link group. It reads its parameters from the query
 * string by position rather than by name. On first load, Page_Load checks the user's rights, fills
 * the grade list and, when editing, fills the form from the stored row. add_Click then writes one
 * row through ModifyData and redirects to the success page.
 */
using System;
using System.Data;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using web;
using DataAccess;

namespace web.User
{
	/// <summary>
	/// addLinkGroup 的摘要说明。
	/// </summary>
	public class addLinkGroup : UserPageBase
	{
		protected HtmlForm addLetterLink;
		protected web.Module.menuout MenuBack1;
		protected TextBox name;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected TextBox remark;
		protected DropDownList grade;
		protected DropDownList gate;
		protected DropDownList isShowDropDownList;
		protected TextBox orderingTextbox;
		protected Button add;
		protected Button cancel;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected Label caption;
		/// <summary>
		/// Set through authorizationUser in Page_Load; it alone decides whether the add button is
		/// enabled.
		/// </summary>
		bool canManage;	
		protected override void OnInit(EventArgs e)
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
		/// <summary>
		/// Chosen by parameter count, not by name. With three parameters the third is the id, so
		/// ?bigClassId=3&amp;menuId=7&amp;pkId=12 gives 12. A single parameter is itself the id.
		/// Any other count gives 0, which SaveRow treats as an insert.
		/// </summary>
		public int pkId
		{
			get
			{
                if (Request.QueryString.Count == 3)
                {
                    return Convert.ToInt32(Request.QueryString[2]);
                }
                else if (Request.QueryString.Count == 1)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                else
                {
                    return 0;
                }
			}
		}
		/// <summary>
		/// Always read from position 0, so with a single-parameter URL this returns the same number
		/// as pkId.
		/// </summary>
		protected int bigClassId
		{
			get{return Convert.ToInt32(Request.QueryString[0]);}
		}
		protected int menuId
		{
			get{return Convert.ToInt32(Request.QueryString[1]);}
		}

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // 在此处放置用户代码以初始化页面
            #region 控制用户权限
            next = Request.Url.ToString();
            // Runs on every request, postbacks included, before any content is bound.
            authorizationUser(menuId, ref canManage);//权限判断

            #endregion
            if (!Page.IsPostBack)
            {
                //绑定受控选择框
                InitGrade();

                add.Text = "添 加";
                add.Enabled = canManage;
                // edit is an inherited flag. A three-parameter URL binds content only when edit is
                // already set, while a one-parameter URL turns edit on itself.
                if (edit && Request.QueryString.Count == 3)
                {
                    //编辑绑定内容
                    BindContent();
                    add.Text = "更 新";
                }
                if (Request.QueryString.Count == 1)//modify link
                {
                    edit = true;
                    BindContent();
                    add.Text = "更 新";
                }
            }

        }
		private void InitGrade()
		{
			DataSet ds= new DataSet();
			GetData gd=new GetData();
			ds=gd.Grade();

			DataView dv=new DataView();
			dv.Table=ds.Tables["table"];
			// Only grades with pkId up to the current user's GradeId are offered, so a user cannot
			// assign a higher grade.
			dv.RowFilter ="pkId <= "+GradeId;

			grade.DataSource=dv;
			grade.DataBind();
		}

		private void BindContent()
		{
			GetData gd=new GetData();
			DataSet Ds=new DataSet();
			
			Ds=gd.LinkGroupByPkId(pkId,GradeId,backGateId);//用于绑定的数据，操作初始化
			// The form is filled only when exactly one row matches; otherwise the fields keep
			// their defaults.
			if(Ds.Tables["table"].Rows.Count==1)
			{
				DataRow dr=Ds.Tables["table"].Rows[0];
				name.Text=dr["groupName"].ToString();
				remark.Text=dr["remark"].ToString();
                dropDown(grade, dr["grade"].ToString());
				gate.SelectedIndex=-1;
				// The stored gate value is used as a list index, so the gate list's order must
				// match the stored numbers.
				gate.SelectedIndex=Convert.ToInt32(dr["gate"].ToString());//阅读权限授权
				orderingTextbox.Text=dr["ordering"].ToString();
                // isShow 1 selects the first item and any other number the second; a non-numeric
                // value makes int.Parse throw.
                if (int.Parse(dr["isShow"].ToString()) == 1)
                {
                    isShowDropDownList.SelectedIndex = 0;
                }
                else
                {
                    isShowDropDownList.SelectedIndex = 1;
                }
			}
		}
		private void SaveRow(int pkId)
		{
			GetData gd=new GetData();
			DataSet Ds=new DataSet();
			ModifyData md=new ModifyData();
			
			Ds=gd.LinkGroupByPkId(pkId,GradeId,backGateId);//用于添加的数据处理，操作初始化
			
			DataRow dr;
			
			// NewRow gives a detached row with the table's columns; it is handed to md.LinkGroup
			// without being added to the table.
			if(pkId==0)
			{
				dr=Ds.Tables["table"].NewRow();
				dr["pkId"]=0;
				dr["MenuId"]=menuId;
				dr["bigClassId"]=bigClassId;
                // The log entry is written before md.LinkGroup runs, so it says the operation
                // succeeded even if the save then throws.
                SetOperationLog("文字链接组管理：新增文字链接组", "操作成功", "新增文字链接组：" + name.Text);
			}
			else
			{
				// In edit mode the id must match a row, or Rows[0] throws.
				dr=Ds.Tables["table"].Rows[0];
                SetOperationLog("文字链接组管理：编辑文字链接组", "操作成功", "编辑文字链接组：" + name.Text);
			}
			dr["groupName"]=name.Text.Trim();
			dr["remark"]=remark.Text.Trim();
			dr["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
			dr["gradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
			dr["updateTime"]=DateTime.Now;
			dr["updateIp"]=Request.UserHostAddress;
			dr["isShow"]=Convert.ToInt32(isShowDropDownList.SelectedItem.Value);
			dr["userId"]=UserId;
			try
			{
				// Empty or non-numeric text stores an ordering of 0 instead of failing the save.
				dr["ordering"]=Convert.ToInt32(orderingTextbox.Text.Trim());
			}
			catch
			{
				dr["ordering"]=0;
			}
		    md.LinkGroup(dr);//数据提交更新
			#region 转向，添加或修改
                // Response.Redirect(url) ends the response, so nothing after the save runs on this
                // request.
                Response.Redirect("success.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId);
			#endregion
        }

		protected void add_Click(object sender, EventArgs e)
		{
            // Edit mode updates the row of pkId; otherwise 0 is passed and a new row is inserted.
            if (edit)
            {
                SaveRow(pkId);
            }
            else
            {
                SaveRow(0);
            }
		}

		protected void cancel_Click(object sender, EventArgs e)
		{
			// ret is an inherited return address.
			Response.Redirect(ret);//转返回地址
		}
	}
}
