/*
 * Admin page that adds or edits a library template. A numeric first query-string value selects an
 * existing record to edit; anything else means a new one. On first load the stored name and
 * content fill the form, with links in the content turned into full URLs for editing. On submit
 * the content is turned back into relative URLs, saved through ModifyData with the current admin
 * id and logged, and the browser is sent to the template list.
 */
using System;
using System.Data;
using DataAccess;
using webBase;


namespace web.Admin
{
	public class addlibrariesTemplate : AdminPageBase
	{
		protected int itemNum;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox itemWidth;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			authorizationAdmin();
			if (!IsPostBack)
			{
				init();
			}
		}

		protected void init()
		{
			if(pkId==0)
			{
				this.add.Text="添  加";
				return;
			}
			editRow();
		}

		protected void editRow()
		{
			if (this.pkId == 0)
			{
				return;
			}
			this.add.Text="修  改";
			DataRow row;
			DataSet set=new DataSet();
			GetData get=new GetData();
			set=get.LibrariesTemplateByPkId(this.pkId);
			// Assumes the lookup returned at least one row; an unknown id makes Rows[0] throw.
			row=set.Tables["table"].Rows[0];
			name.Text=row["name"].ToString();
			string content=row["library"].ToString();
			content= webBase.ConvertString.contentToFullUrl(content, PathPrefix);
			content1.Value=content;
		}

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

		}
		#endregion

		protected void add_Click(object sender, System.EventArgs e)
		{
			String content=content1.Value;
			ModifyData modify = new ModifyData();
			DataRow row;
			DataSet set=new DataSet();
			GetData get=new GetData();
			set=get.LibrariesTemplateByPkId(this.pkId);
			if (this.pkId == 0)
			{
				// NewRow takes its columns from the table that the id-0 lookup returns.
				row=set.Tables["table"].NewRow();
				this.SetOperationLog("库模板管理：新增库模板", "操作成功", "新增库模板：" + name.Text.Trim());
			}
			else
			{
				row=set.Tables["table"].Rows[0];
				// Reads the name before line-by-line assignment below overwrites it, so the log
				// shows the name as it was before the edit.
				this.SetOperationLog("库模板管理：编辑库模板", "操作成功", "编辑库模板："+row["name"].ToString());
			}
			row["name"]=this.name.Text.Trim();
			row["pkId"]=this.pkId;
			string inputContent=content;
			inputContent= webBase.ConvertString.contentToRelativeUrl(inputContent, PathPrefix);
			row["library"]=inputContent;
			row["adminId"]=this.AdminId;
			modify.librariesTemplate(row);
			Response.Redirect("managerLibrariesTemplate.aspx");
		}
		
		protected override int pkId
		{
			get
			{
				try
				{
					// Any failure, such as no query string or a non-numeric value, yields 0, which
					// the page treats as add mode.
					return Convert.ToInt32(Request.QueryString[0].ToString());
				}
				catch
				{
					return 0;
				}
			}
		}
	}
}
