/*
 * Lists popup-window records in a paged grid where the user can change each record's pass, top,
 * grade, gate, display days and order, delete records, or open the edit or review page. Page_Load
 * authorizes the user for menuId on every request and binds the grid only on the first load.
 * Permissions for the add button, state dropdowns, edit links and delete boxes come from the
 * purview entry named "弹出窗口". canManage, set during the permission check, also governs the add
 * button and edit links and must be true for save_Click to change anything.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.User
{
	/// <summary>
	/// Summary description for pop up windows
	/// </summary>
	public class managePopWindow : UserPageBase
	{
		protected global::System.Web.UI.WebControls.DataGrid popWindowGrid;
		protected global::System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected global::web.Module.menuout MenuBack1;
		protected global::System.Web.UI.WebControls.Label showPage;
		protected global::System.Web.UI.WebControls.Button save;
		protected global::System.Web.UI.WebControls.Button ok;
		protected new string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;
		
		public DataView dv;
		private bool canManage;

		#region parameter
        /// <summary>
        /// Returns the first query value by position, but only when the query string has exactly
        /// two values; otherwise it returns 0.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                if (Request.QueryString.Count == 2)
                    return Convert.ToInt32(Request.QueryString[0]);
                else
                    return 0;
            }
        }
        /// <summary>
        /// Prefers the named menuId parameter. If there is none and the query string has a single
        /// value, that value is used; otherwise it returns 0.
        /// </summary>
        protected int menuId
        {
            get
            {
                if (Request.QueryString["menuId"] != null)
                    return Convert.ToInt32(Request.QueryString["menuId"]);
                else if (Request.QueryString.Count == 1)
                    return Convert.ToInt32(Request.QueryString[0]);
                else
                    return 0;
            }
        }
        /// <summary>
        /// A missing or non-numeric parameter falls back to page 1 through the catch.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int temp = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return temp;
                }
                catch
                {
                    return 1;
                }
            }
        }

        private string currentUrl
        {
            get
            {
                // Paging links carry only menuId.
                return PathPrefix + "user/managePopWindow.aspx?menuId=" + menuId;
            }
        } 
		#endregion

		#region Web 窗体设计器生成的代码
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
			this.popWindowGrid.ItemCommand += new DataGridCommandEventHandler(this.popWindowGrid_ItemCommand);

		}
		#endregion

		#region 页面载入时的操作
		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret=Request.Url.ToString();
			authorizationUser(menuId,ref canManage);
			delRubbishFiles();
			if(!this.IsPostBack)
			{
				popWindowGridDataBind(currentPageIndex);			
			}
		}
		#endregion

		#region 绑定图片新闻框架表格
		/// <summary>
		/// ManageAll is read from the popup purview object. A value of 1 lists every record;
		/// otherwise only UserId's records are listed, with a matching count for the pager.
		/// </summary>
		private void popWindowGridDataBind(int currentPage)
		{
			PurviewData newOnePurview = PurviewSet.GetPurView("弹出窗口");
			
			IC.InitAddButton(ok, newOnePurview);
			ok.Enabled = ok.Enabled? canManage:false;

			DataSet ds = new DataSet();
			DataSet grade = new DataSet();
			DataAccess.GetData popWindow = new DataAccess.GetData();
			DataAccess.GetData g = new DataAccess.GetData();
			grade = g.Grade();
			dv = new DataView();
			dv.Table = grade.Tables["table"];
			dv.RowFilter = "pkId<=" + GradeId;
			
			if(newOnePurview.ManageAll==1)
			{
				ds = popWindow.PopWindow(GradeId,backGateId,currentPage, pageSize);
				turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,"popwindow",0),webBase.Config.pageSize,currentUrl,showPage);
			}
			else
			{
				ds = popWindow.PopWindowByUserId(GradeId,backGateId,currentPage, pageSize, UserId);
				turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,UserId,"popwindow"),webBase.Config.pageSize,currentUrl,showPage);
			}
			popWindowGrid.DataSource = ds;
			popWindowGrid.DataBind();

			foreach(DataGridItem Item in popWindowGrid.Items)
			{
				DropDownList pass = (DropDownList)Item.FindControl("pass");
				DropDownList isTop = (DropDownList)Item.FindControl("isTop");
				
				LinkButton edit = (LinkButton)Item.FindControl("edit");

				CheckBox del = (CheckBox)Item.FindControl("del");

				IC.InitStateDropDownList(pass,Convert.ToInt32(pass.SelectedValue),1,PurviewSet.GetPurView("弹出窗口"));
				IC.InitStateDropDownList(isTop,Convert.ToInt32(isTop.SelectedValue),3,PurviewSet.GetPurView("弹出窗口"));
				IC.InitEditLinkButton(edit,PurviewSet.GetPurView("弹出窗口"));
				IC.InitDelCheckBox(del,PurviewSet.GetPurView("弹出窗口"));

				///调用基类的初始化下拉框的方法，见UserPageBase文件
				dropDown((DropDownList)Item.FindControl("gradeDrop"),Item.Cells[10].Text.Trim());

                ((HyperLink)Item.FindControl("name")).ToolTip = ((HyperLink)Item.FindControl("name")).Text;
                // Names longer than 10 characters are cut to their first 9 plus "...", with the
                // full name kept as the tooltip.
                if (((HyperLink)Item.FindControl("name")).Text.Length > 10)
                {
                    ((HyperLink)Item.FindControl("name")).Text = ((HyperLink)Item.FindControl("name")).Text.Substring(0, 9) + "...";
                }
				edit.Enabled = edit.Enabled? canManage:false;
			}
		}
		#endregion

		#region 获取菜单导航
		private void menuNavBuild(int pkId)
		{
			DataSet ds = new DataSet();
			int parId;

			DataAccess.GetData m = new DataAccess.GetData();

			ds = m.MenuByPkId(pkId,1000000);

			parId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
	
			if(parId==0)
			{
				return;
			}
			else
			{
				menuNum++;
				menuNavBuild(parId);
			}
		}
		#endregion

		#region 页面响应的按钮事件
		#region 添加图片新闻触发
		protected void ok_Click(object sender, System.EventArgs e)
		{
			string url = PathPrefix+"user/addpopWindow.aspx?menuId="+menuId;
			Response.Redirect(url);
		}
		#endregion

		#region 保存所有触发
		protected void save_Click(object sender, System.EventArgs e)
		{
			int cur, isTop, grade, pass, gate, popDay, order;
			bool isDel;

			// Without menu permission the posted changes are dropped and the page stays as it is.
			if(!canManage)
			{
				return;
			}

			string delNews = "";
			string title;

			foreach(DataGridItem Item in popWindowGrid.Items)
			{		
				isDel = ((CheckBox)Item.FindControl("del")).Checked;
				
				cur= Convert.ToInt32(Item.Cells[0].Text);
				//此处取出过滤转义后的title
				title = ((HyperLink)Item.FindControl("name")).Text;

				if(!isDel)
				{
					pass = Convert.ToInt32(((DropDownList)Item.FindControl("pass")).SelectedItem.Value);
					grade = Convert.ToInt32(((DropDownList)Item.FindControl("gradeDrop")).SelectedItem.Value);
					isTop = Convert.ToInt32(((DropDownList)Item.FindControl("isTop")).SelectedItem.Value);
					gate = Convert.ToInt32(((DropDownList)Item.FindControl("gate")).SelectedItem.Value);
					// Convert.ToInt32 throws on an empty or non-numeric days or order box, which
					// aborts the save part way through the rows.
					popDay = Convert.ToInt32(((TextBox)Item.FindControl("popDay")).Text.Trim());
					order = Convert.ToInt32(((TextBox)Item.FindControl("order")).Text.Trim());
					saveRow(cur, pass, grade, isTop, gate, popDay, order);
				}
				else
				{
					delRow(cur);//delete rubish files 
					delNews = delNews + "<br>" + title;
				}
			}
			SetOperationLog("弹出窗口管理：保存删除", "操作成功","保存删除：" + delNews);
			Response.Redirect("managepopWindow.aspx?menuId=" + menuId);
		}
		#endregion

		#region 图片新闻每行的保存操作
		/// <summary>
		/// The record is re-read scoped to the user's GradeId and backGateId before its fields are
		/// overwritten. The order value is stored in the "ordering" column.
		/// </summary>
		private void saveRow(int pkId, int check, int grade, int isTop, int gate, int popDay, int order)
		{
			DataAccess.GetData g = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = g.PopWindowByPkId(pkId,GradeId,backGateId);
			DataRow r = ds.Tables["table"].Rows[0];
			r["passed"] = check;
			r["GradeId"] = grade;
			r["isTop"] = isTop;
			r["gate"] = gate;
			r["popDay"] = popDay;
			r["ordering"] = order;

			ModifyData m = new ModifyData();
			m.popWindow(r);
		}
		#endregion

		#region 批量删除图片新闻触发
		private void delRow(int pkId)
		{
			DataAccess.GetData g = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = g.PopWindowByPkId(pkId,GradeId,backGateId);
			DataRow r = ds.Tables["table"].Rows[0];
			// The content field itself is passed to delRubbishFiles, after the record has been
			// deleted.
			string image = r["content"].ToString();
			DataAccess.DeleteData d = new DeleteData();
			d.PopWindow(pkId);
			delRubbishFiles(image);
		}
		#endregion

		#region 
		/// <summary>
		/// Edit sets Session["edit"] and redirects to the add page with this record's pkId. Review
		/// writes a script that opens the review window. Any other command does nothing.
		/// </summary>
		private void popWindowGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);//获取主键值

			string strReturn;

			int returnFunctionNumber = 0;

			switch(e.CommandName)
			{
				case "edit":
					strReturn = PathPrefix+"user/addpopWindow.aspx?menuId="+ menuId + "&pkId=" + pkId;
					Session["edit"]=true;
					returnFunctionNumber = 1;
					break;
				case "review":
					strReturn = "<script>window.open('manageReview.aspx?newsId="+ pkId +"')</script>";
					returnFunctionNumber = 2;
					break;
				default:
					strReturn = "";
					break;
			}

			switch(returnFunctionNumber)
			{
				case 1:
					Response.Redirect(strReturn);
					break;
				case 2:
					Response.Write(strReturn);
					break;
				default:
					break;
			}

		}
		#endregion
		#endregion		


		#region 临时页面响应的按钮方法
		private void cancel_Click(object sender, System.EventArgs e)
		{
		}
		#endregion
	}
}
