/*
 * Fills the banner drop-down with the art design templates on the first load only, then passes the
 * list and the id from the first query-string value to dropDown.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin {
	public class privilioItemMore : AdminPageBase {
		protected System.Web.UI.HtmlControls.HtmlForm myform;
		protected System.Web.UI.WebControls.DropDownList d_banner;

		protected void Page_Load(object sender, System.EventArgs e) {
			//保证第一次加载
			if(!IsPostBack) {	init();}
		}


		private void init() {
			DataAccess.GetData GD=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=GD.ArtDesignTemplate();
			d_banner.DataSource=ds;
			d_banner.DataBind();
			dropDown(d_banner,bannerId);
		}

		/// <summary>
		/// 编辑历史记录编号
		/// </summary>
		private int bannerId {
			get {
				try {
					// Reads the first query-string value by position, not by key; when it is
					// absent or not an integer the catch returns 0, e.g. "?x=abc" gives 0.
					string theBannerPkId=Request.QueryString[0].ToString();
					return System.Convert.ToInt32(theBannerPkId);
				}
				catch {
					return 0;
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			
		}
		#endregion
	}
}
