/*
 * Admin page that lists operation-log entries of one type, pages through them, and can clear every
 * entry of that type. Page_Load checks admin rights and, on first load only, reads the type from
 * the "type" request parameter and calls BindGrid. BindGrid fetches one page, draws the paging
 * links and wires each row's view button. The two link buttons only redirect with type 0 or 1, so
 * the type is carried in the query string, and btnClear keeps it across postbacks in its
 * CommandArgument.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using SystemFramework;

namespace web.Admin
{
	/// <summary>
	/// ManageOperationLog 的摘要说明。
	/// </summary>
	public class ManageOperationLog : AdminPageBase
	{
		#region	变量
		/// <summary>
		/// Filled through ref parameters by OperationLogByPage and then passed to turnOverPage.
		/// </summary>
		private int recordCount;
		private int pageCount;
		/// <summary>
		/// Type 0 selects administrator logs and any other value selects ordinary-user logs. A
		/// missing or non-numeric "type" becomes 0.
		/// </summary>
		protected int DisplayType;
		#endregion

		#region WebControl Objects
		protected System.Web.UI.HtmlControls.HtmlForm frmOperateList;
		protected System.Web.UI.WebControls.LinkButton btnSend;
		protected System.Web.UI.WebControls.LinkButton btnExecute;
		protected System.Web.UI.WebControls.DataGrid logList;		
		protected System.Web.UI.WebControls.Label lblPage;
		protected System.Web.UI.WebControls.Button btnClear;
		#endregion
		
		#region 页面初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			delRubbishFiles();
			if(!Page.IsPostBack)
			{
				try
				{
					DisplayType=Convert.ToInt32(Request.Params["type"]);
				}
				catch(Exception)
				{
					DisplayType=0;
				}
				BindGrid(DisplayType);
			}
		}

		//绑定列表
		private void BindGrid(int displayType)
		{
			// btnClear_Click reads the type back from here, because DisplayType is only set during
			// the first-load request.
			this.btnClear.CommandArgument = displayType.ToString();
			if(displayType == 0)
			{
				this.btnClear.Text = "清除管理员操作日志";
			}
			else
			{
				this.btnClear.Text = "清除普通用户操作日志";
			}
			// Only entries whose [type] column equals the chosen type are listed, for example
			// "[type]=1" for user logs.
			string strWhere="[type]="+displayType;

			DataAccess.GetData sysData= new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=sysData.OperationLogByPage(strWhere,currentPageIndex,pageSize,ref recordCount,ref pageCount);
			logList.DataSource=ds;
			logList.DataBind();

			// The paging links rebuild the URL with the same type, so moving between pages keeps
			// the filter.
			turnOverPage(currentPageIndex,recordCount,pageSize,"ManageOperationLog.aspx?type="+displayType,this.lblPage);
			foreach(DataGridItem myItem in logList.Items)
			{
				LinkButton lb=(LinkButton) myItem.FindControl("btnView");
				// The first cell of each row is used as the argument to the client-side showLog
				// call.
				lb.Attributes["onclick"]="showLog("+myItem.Cells[0].Text+")";
			}
		}

		//选中图片时进行切换
		protected string GetSelectImage(string NormalImg,string SelectedImg,int selected,int position)
		{
			// For example, with selected 1 and position 1 the selected image is returned, and with
			// position 0 the normal one is returned.
			if(selected==position)
			{
				return SelectedImg;
			}
			return NormalImg;			
		}
		#endregion

		protected void btnSend_Click(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack)
			{
				this.DisplayType = 0;
				Response.Redirect("ManageOperationLog.aspx?type="+this.DisplayType);
			}
		}

		protected void btnExecute_Click(object sender, System.EventArgs e)
		{
			if(this.Page.IsPostBack)
			{
				this.DisplayType = 1;
				Response.Redirect("ManageOperationLog.aspx?type="+this.DisplayType);
			}
		}

		private int currentPageIndex
		{
			get
			{
				try
				{
					// A missing or non-numeric currentPageIndex falls back to page 1.
					int ret = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return ret;
				}
				catch
				{
					return 1;
				}
			}
		}

		protected void btnClear_Click(object sender, System.EventArgs e)
		{
			int displayType = Convert.ToInt32(this.btnClear.CommandArgument);
			DataAccess.DeleteData trackInfo=new DataAccess.DeleteData();
			trackInfo.OperationLog(displayType);
			// The clear operation is logged after the delete, and then the grid is rebuilt for the
			// same type.
			SetOperationLog("操作日志管理：清空数据操作", "操作成功", "清空数据操作：" + (displayType == 0 ? "清空管理员操作日志" : "清空普通用户操作日志"));
			BindGrid(displayType);
		}

	}
}
