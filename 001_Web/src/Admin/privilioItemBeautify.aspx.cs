/*
 * Fills the two drop-down lists of an admin page on its first load, one bound to the
 * ArtDesignTemplate result and one to a class list. Each list is then passed to dropDown with an
 * ID read by position from the query string. When readOthersAssign is true the class list holds
 * every class; otherwise it holds only those returned for the current AdminId.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;


namespace web.Admin
{
	public class privilioItemBeautify : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm myform;
		protected System.Web.UI.WebControls.DropDownList d_banner;
		protected System.Web.UI.WebControls.DropDownList d_grouping;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Both lists are bound only on the first request and are not bound again on
				// postback.
				init();
				init1();
			}
		}

		#region init

		/// <summary>
		/// 常规模板
		/// </summary>
		private void init()
		{
			GetData myGetData=new GetData();
			DataSet myData=new DataSet();
			myData=myGetData.ArtDesignTemplate();//执行数据查询
			d_banner.DataSource=myData;
			d_banner.DataBind();
			dropDown(d_banner,this.bannerId);
		}
		/// <summary>
		/// 资讯分类
		/// </summary>
		private void init1()
		{
			GetData myGetData=new GetData();
			DataSet myData=new DataSet();
            if (readOthersAssign())
            {
                myData = myGetData.BigClass();
            }
            else
            {
                myData = myGetData.BigClassByAdminId(AdminId);
            }
			d_grouping.DataSource=myData;
			d_grouping.DataBind();
			dropDown(d_grouping,this.groupingId);
		}
		#endregion

		#region web 窗体设计器生成的代码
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
		/// <summary>
		/// 取得品牌模板pkId
		/// </summary>
		private int bannerId
		{
			get
			{
                try
                {
                    // Reads the first query-string value whatever its key; a missing value, a
                    // non-number or an overflow all land in the catch and give 0, so a query
                    // x=12&y=5 yields 12.
                    string i = Request.QueryString[0].ToString();
                    return Convert.ToInt32(i);
                }
                catch
                {
                    return 0;
                }
			}
		}
		/// <summary>
		/// 取得分类PkId
		/// </summary>
		private int groupingId
		{
			get
			{
                try
                {
                    // Same rule for the second query-string value: x=12&y=5 yields 5, and a query
                    // with fewer than two values gives 0.
                    return Convert.ToInt32(Request.QueryString[1].ToString());
                }
                catch
                {
                    return 0;
                }
			}
		}
	}
}
