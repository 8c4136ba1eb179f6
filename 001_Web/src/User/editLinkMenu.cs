/*
 * Lets a user edit the name and address of one menu entry chosen by the query string. Page_Load
 * checks permission for the menu given by the second query value and stores the result in
 * canManage. On the first request it enables the save button to match that result and fills both
 * text boxes from the menu row. Button1_Click re-reads the row, overwrites name and address with
 * trimmed input, saves it through ModifyData.Menu and redirects to success.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using web.Module;
using DataAccess;
namespace web.User {
	public class editLinkMenu : UserPageBase {
	    protected web.Module.menuout MenuBack1;
	    protected System.Web.UI.WebControls.TextBox title;
	    protected System.Web.UI.WebControls.TextBox link;
	    protected System.Web.UI.WebControls.Button Button1;
	
		/// <summary>
		/// Set by authorizationUser on every request, postbacks included, so Button1_Click can
		/// check it again instead of relying on the button having been disabled.
		/// </summary>
		private bool canManage;
	    protected void Page_Load(object sender, System.EventArgs e) {
			authorizationUser(menuId, ref canManage);
	        ret = Request.Url.ToString();
	        if(!IsPostBack) {
				Button1.Enabled = canManage; 
	            init();
	        }
	    }
	
	    private void init() {
	        // The boxes are filled only when there are exactly two query values, because pkId and
	        // menuId are read by position; with any other count they stay empty.
	        if(Request.QueryString.Count == 2) {
	            DataSet ds = new DataSet();
	            GetData gd = new GetData();
	            ds = gd.MenuByPkId(pkId,GradeId);
	            title.Text = ds.Tables["table"].Rows[0]["name"].ToString();
	            link.Text = ds.Tables["table"].Rows[0]["address"].ToString();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent(){    
	
		}
#endregion
	
	    protected void Button1_Click(object sender, System.EventArgs e) {
	        // Rejects the save server-side even if a disabled button was posted anyway.
	        if(!canManage) {
	            return;
	        }
	        DataSet ds = new DataSet();
	        GetData gd = new GetData();
	        ModifyData md = new ModifyData();
	        ds = gd.MenuByPkId(pkId,GradeId);
	        DataRow row = ds.Tables["table"].Rows[0];
	        row["name"] = title.Text.Trim();
	        row["address"] = link.Text.Trim();
	        md.Menu(row);
	        next = Request.Url.ToString();
	
	        Response.Redirect("success.aspx");
	    }
	
	    /// <summary>
	    /// The first query value; Convert.ToInt32 throws if it is missing or not numeric.
	    /// </summary>
	    protected int pkId{
	        get{
	            return Convert.ToInt32(Request.QueryString[0]);
	        }
	    }
	    protected int menuId{
	        get{
	            return Convert.ToInt32(Request.QueryString[1]);
	        }
	    }
	}
}
