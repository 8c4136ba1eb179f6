using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace web.Admin.Backup
{
	/// <summary>
	/// ShowRemark 的摘要说明。
	/// </summary>
	public class ShowRemark : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label info;
		protected System.Web.UI.WebControls.TextBox RemarkTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button UpdateButton;
		protected System.Web.UI.WebControls.Button EditButton;

		/// <summary>
		/// Runs authorizationAdmin first, then sends users whose BackupAssign is zero to the
		/// no-permission page. The form is built only on the first request, so a postback keeps
		/// whatever mode the buttons last set.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin ();
			if (BackupAssign==0)
			{
				Response.Redirect("../exceedPowers .htm");
			}
			if(!this.Page.IsPostBack)
			{
				init(IsEdit);
			}
		}

		/// <summary>
		/// 初始化
		/// </summary>
		private void init(bool edit)
		{
			// Loads the backup record named by pkId and reads the first row of table "table",
			// which throws if no record matches. Edit mode shows the raw remark in the textbox,
			// while view mode shows it HTML-formatted in the label.
			GetData gd=new GetData();
			DataSet ds=new DataSet();
			ds = gd.BackupInfoByPkId(pkId);
			DataRow dr = ds.Tables["table"].Rows[0];	
			if(edit)
			{
				RemarkTextBox.Visible=true;
				info.Visible=false;
				EditButton.Visible=false;
				UpdateButton.Visible=true;
				RemarkTextBox.Text=dr["remark"].ToString();
			}
			else
			{
				RemarkTextBox.Visible=false;
				info.Visible=true;
				EditButton.Visible=true;
				UpdateButton.Visible=false;
				info.Text=FormatString(dr["remark"].ToString());
			}
		}

		#region Web 窗体设计器生成的代码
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

		private int pkId
		{
			get
			{
				// Reads the first query-string value by position, not by name. A non-numeric value
				// throws.
				return Convert.ToInt32(Request.QueryString[0].ToString());
			}
		}
		//是否是编辑页面
		private bool IsEdit
		{
			get
			{
				try
				{
					// Reads the second query-string value. If it is missing or is not
					// "true"/"false", it falls back to view mode.
					return Convert.ToBoolean(Request.QueryString[1].ToString());
				}
				catch
				{
					return false;
				}
			}
		}
		protected void UpdateButton_Click(object sender, System.EventArgs e)
		{
			GetData gd=new GetData();
			DataSet ds=new DataSet();
			// Re-reads the record so the save starts from the stored row with only the remark
			// replaced.
			ds = gd.BackupInfoByPkId(pkId);
			DataRow dr = ds.Tables["table"].Rows[0];	
			dr["remark"]=RemarkTextBox.Text;
			ModifyData md=new ModifyData();
			md.BackupInfo(dr);
			Response.Write("<script>alert('添加说明成功')</script>");
			Response.Write("<script>window.opener.location.reload();</script>");
			Response.Write("<script>window.close();</script>");
			// Ends the response so only the alert, opener-reload and close scripts are sent.
			Response.End();
		}

		protected void EditButton_Click(object sender, System.EventArgs e)
		{
			init(true);
		}
		private string FormatString(string str)
		{
			// Markup is escaped before line breaks become "<br>", so the inserted tags are not
			// escaped themselves. For example, "a <b>\r\n" becomes "a&nbsp;&lt;b&gt;<br>\n".
			str=str.Replace(" ", "&nbsp;");
			str=str.Replace("<", "&lt;");
			str=str.Replace(">", "&gt;");
			str=str.Replace("\r", "<br>");
			return str;
		}
	}
}
