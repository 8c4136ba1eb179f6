/*
 * Lists the records for one user or one department, filtered by an optional update-date range, one
 * page at a time in a grid with a pager. On the first request InitData copies the sdate and edate
 * query values into the date boxes and runs the same search the button runs. btnSearch_Click
 * builds a SQL condition string, and BindData passes it with the page number and size to
 * GetData.NewsByPage, which also fills the record and page counts. A link built from currentUrl
 * reopens the page with the same filter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using web;
using DataAccess;
using webBase;

namespace web.Admin
{
	public class UserInfoSearch : AdminPageBase
	{
		/// <summary>
		/// Filled by NewsByPage through ref; the record count then goes to turnOverPage with the
		/// page index and size.
		/// </summary>
		private int recordCount;
		private int pageCount;
		protected HtmlForm form1;
		protected TextBox txtStartDate;
		protected RegularExpressionValidator RegularExpressionValidator1;
		protected TextBox txtEndDate;
		protected RegularExpressionValidator RegularExpressionValidator2;
		protected Button btnSearch;
		protected Label lbInfo;
		protected GridView gvNews;
		protected Label ShowPage;
		protected ValidationSummary ValidationSummary1;

		#region 页面加载事件

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			txtStartDate.Text = StartDate;
			txtEndDate.Text = EndDate;
			// Passing nulls works because the handler never reads its sender or event arguments.
			btnSearch_Click(null, null);
		}

		protected void btnSearch_Click(object sender, System.EventArgs e)
		{
			string searchStr = "[isDuplicated] = 0";
			// Type 0 filters on the user column. Any other value, including the default 1 when t
			// is missing or not a number, filters on the department column with the same id.
			if (Type == 0)
			{
				searchStr += " and [usersId]=" + UserId;
			}
			else //部门
			{
				searchStr += " and [departmentId]=" + UserId;
			}
			// Only the dates typed are used. End only keeps rows whose updateTime day is on or
			// before it, start only keeps those on or after it, and both keep the inclusive range.
			// DATEDIFF in days ignores the time of day, and with both boxes empty no date
			// condition is added.
			if (txtStartDate.Text.Trim() == string.Empty && txtEndDate.Text.Trim() != string.Empty)
			{
				DateTime et = Convert.ToDateTime(txtEndDate.Text.Trim());
				searchStr = searchStr + " and datediff(d, updateTime,'" + et.ToShortDateString() + "')>=0";
			}
			else if (txtStartDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() == string.Empty)
			{
				DateTime st = Convert.ToDateTime(txtStartDate.Text.Trim());
				searchStr = searchStr + " and datediff(d, updateTime,'" + st.ToShortDateString() + "')<=0";
			}
			else if (txtStartDate.Text.Trim() != string.Empty && txtEndDate.Text.Trim() != string.Empty)
			{
				DateTime st = Convert.ToDateTime(txtStartDate.Text.Trim());
				DateTime et = Convert.ToDateTime(txtEndDate.Text.Trim());
				searchStr = searchStr + " and (datediff(d, updateTime,'" + st.ToShortDateString() + "')<=0 and datediff(d, updateTime,'" + et.ToShortDateString() + "')>=0)";
			}
			BindData(searchStr);
		}

		private void BindData(string searchStr)
		{
			DataSet ds = new GetData().NewsByPage(searchStr, currentPageIndex, pageSize, ref recordCount, ref pageCount);
			// When nothing matches, the grid and pager are hidden and the message is shown
			// instead.
			if (ds.Tables[0].Rows.Count == 0)
			{
				lbInfo.Text = "没有符合条件的信息！";
				gvNews.Visible = false;
				ShowPage.Visible = false;
				lbInfo.Visible = true;
			}
			else
			{
				lbInfo.Visible = false;
				gvNews.Visible = true;
				ShowPage.Visible = true;
				gvNews.DataSource = ds;
				gvNews.DataBind();
				turnOverPage(currentPageIndex, recordCount, pageSize, currentUrl, ShowPage);
			}
		}
		#endregion
		#region 相关属性
		//当前用户或部门Id
		private int UserId
		{
			get
			{
				try
				{
					return Convert.ToInt32(Request.QueryString["userId"].ToString());
				}
				catch
				{
					return 0;
				}
			}
		}
		//当前页码
		private int currentPageIndex
		{
			get
			{
				try
				{
					int pi = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return pi;
				}
				catch
				{
					return 1;
				}
			}
		}
		//开始日期
		private string StartDate
		{
			get
			{
				try
				{
					return Request.QueryString["sdate"].ToString();
				}
				catch
				{
					return string.Empty;
				}
			}
		}
		//结束日期
		private string EndDate
		{
			get
			{
				try
				{
					return Request.QueryString["edate"].ToString();
				}
				catch
				{
					return string.Empty;
				}
			}
		}
		//显示类型
		private int Type
		{
			get
			{
				try
				{
					int t = Convert.ToInt32(Request.QueryString["t"].ToString());
					return t;
				}
				catch
				{
					return 1;
				}
			}
		}
		//返回本页的URL
		private string currentUrl
		{
			get
			{
				// Carries the user id, type and current date box values so the pager can rebuild
				// the same search; the page index is not part of it.
				return PathPrefix + "admin/UserInfoSearch.aspx?userId=" + UserId + "&t=" + Type + "&sdate=" + txtStartDate.Text.Trim() + "&edate=" + txtEndDate.Text.Trim();
			}
		}
		#endregion
	}

}
