/*
 * Lists page layout templates of one type, taken from the first query-string value, and lets an
 * admin create, edit, copy, delete or restore them. init loads all templates or only the admin's
 * own, filters them by type and an optional name keyword, and enables each row's buttons from its
 * system flag and owner. Creating and editing go to pageLayoutTemplate.aspx carrying the type; def
 * rebuilds the template from the stored "simple" copy, copy duplicates the uploaded files the
 * template points to, and del refuses templates still in use.
 */
#region

using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using DataAccess;

#endregion

namespace web.Admin
{
	public class managerPageLayoutTemplate : AdminPageBase
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.HtmlControls.HtmlForm manage;
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.DataGrid pageGrid;
		protected System.Web.UI.WebControls.TextBox txtKey;
		protected System.Web.UI.WebControls.Button btnSearch;
		protected System.Web.UI.HtmlControls.HtmlInputButton Button1;

		/// <summary>
		/// 页面加载，先依次检查权限、删垃圾文件，然后初始化页面
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin();
			delRubbishFiles();
			if ( !IsPostBack )
			{
				// Type values other than 0, 1 and 2 leave the title as designed, and the list
				// still filters on that number.
				switch (layoutTemplateType)
				{
					case 0:
						title.Text = "新闻网页模板管理";
						break;
					case 1:
						title.Text = "更多网页模板管理";
						break;
					case 2:
						title.Text = "频道网页模板管理";
						break;
				}
				init();
			}
		}

		protected void init()
		{
			DataSet newsDataSet = new DataSet();
			GetData newsData = new GetData();
			if (readOthersAssign())
			{
				newsDataSet = newsData.LayoutTemplate();
			}
			else
			{
				newsDataSet = newsData.LayoutTemplateByAdminId(AdminId);
			}
			DataView newsDataView = new DataView();
			newsDataView.Table = newsDataSet.Tables["table"];
			newsDataView.RowFilter = "layoutTemplateType=" + layoutTemplateType;
			if (txtKey.Text.Trim() != String.Empty)
			{
				// Single quotes in the keyword are doubled for the DataView expression, so O'Neil
				// is searched as '%O''Neil%'.
				newsDataView.RowFilter = newsDataView.RowFilter + "and name like '%" + txtKey.Text.Replace("'", "''") + "%'";
			}
			pageGrid.DataSource = newsDataView;
			pageGrid.DataBind();
			foreach ( DataGridItem i in pageGrid.Items )
			{
				int temp = 0;
				try
				{
					// Cell 3 is the system flag, non-numeric counting as 0; system rows cannot be
					// deleted and their restore button names the default template, while other
					// rows take edit, delete and restore rights from the owner id in cell 4.
					temp = Convert.ToInt32(i.Cells[3].Text);
				}
				catch
				{
					temp = 0;
				}
				if ( temp == 1 )
				{
					((LinkButton) i.FindControl("deff")).Text = "恢复默认模板";
					((LinkButton) i.FindControl("dell")).Enabled = false;
				}
				else
				{
					((LinkButton) i.FindControl("editt")).Enabled = editOthersAssign(Convert.ToInt32(i.Cells[4].Text.Trim()));
					((LinkButton) i.FindControl("dell")).Enabled = delOthersAssign(Convert.ToInt32(i.Cells[4].Text.Trim()));
					((LinkButton) i.FindControl("deff")).Enabled = delOthersAssign(Convert.ToInt32(i.Cells[4].Text.Trim()));
					if ( ((LinkButton) i.FindControl("dell")).Enabled )
					{
						confirm((LinkButton) i.FindControl("dell"), "你确定要删除“" + ((LinkButton) i.FindControl("dell")).CommandArgument.ToString() + "”吗？");
					}
					((LinkButton) i.FindControl("deff")).Text = "恢复上次设置";
				}
				// The overwrite warning is attached to the restore button whenever edit is
				// enabled, for system and other rows alike.
				if ( ((LinkButton) i.FindControl("editt")).Enabled )
				{
					confirm((LinkButton) i.FindControl("deff"), "你确定要“" + ((LinkButton) i.FindControl("deff")).Text.ToString() + "”吗,按确定会覆盖当前模板数据!");
				}
				AttributeCollection attrs = ((LinkButton) i.FindControl("preview")).Attributes;
				// Appends a call to preview with the row id and returns false, so clicking preview
				// runs in the browser without a postback.
				attrs["onclick"] = attrs["onclick"] + "javascript:preview(" + i.Cells[0].Text.Trim() + ");return false;";
			}
		}
		private void pageGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			switch ( e.CommandName )
			{
				case "edit":
					Response.Redirect("pageLayoutTemplate.aspx?layoutTemplateType=" + layoutTemplateType + "&pkId=" + pkId);
					break;
				case "del1":
					del(pkId);
					break;
				case "def1":
					def(pkId);
					break;
				case "copy1":
							copy(pkId);
					break;
			}
		}
		/// <summary>
		/// 恢复上次设置
		/// </summary>
		/// <param name="pkId"></param>
		private void def(int pkId)
		{
			GetData className = new GetData();
			DataSet ds = new DataSet();
			ds = className.LayoutTemplateByPkId(pkId);
			DataRow dr = ds.Tables["table"].Rows[0];
			// An empty stored copy means there is nothing to restore, and the row is left
			// unchanged.
			if ( String.IsNullOrEmpty(dr["simple"].ToString().Trim()) )
			{
				alert("对不起，没有可供恢复的上次设置！");
				return;
			}
			ModifyData classData = new ModifyData();
			dr["template"] = dr["simple"].ToString();
			string template = dr["simple"].ToString();
			//替换项
			Regex r = new Regex("<BUTTON.*?id=QXNSY2005.*?>");
			Match m = r.Match(template);
			string temp = "";
			string alias = "";
			int newsItem = 0;
			int NewsPageNum = 0;
			while ( m.Success )
			{
				// The pattern has no capture groups, so this loop runs once per matched BUTTON
				// tag, on the whole match.
				foreach ( Group g in m.Groups )
				{
					// Removing everything up to name= leaves the rest of the tag; its first three
					// characters decide what is counted, and a rest shorter than three characters
					// makes Substring throw.
					temp = Regex.Replace(g.Value, "<BUTTON.*?id=QXNSY2005.*?name=", "");
					alias += temp; 
					temp = temp.Substring(0, 3);
					switch (layoutTemplateType)
					{
						case 0:
							if (temp == "105")
							{
								newsItem++;
							}
							break;
						case 1:
							if (temp == "201")
							{
								newsItem++;
							}
							break;
						case 2:
							if (temp == "300")
							{
								newsItem++;
							}
							break;
					}
					if ( temp == "002" )
					{
						NewsPageNum++;
					}
				}
				m = m.NextMatch();
			}
			// No matching tags also means nothing to restore; the template change made above stays
			// in memory only.
			if ( alias == "" )
			{
				alert("对不起，没有可供恢复的上次设置！");
				return;
			}
			// Drops the final ">" and turns the remaining ">" separators into commas: rests
			// "105a>" and "002b>" give alias "105a,002b" and, for type 0, itemNum 1.
			alias = alias.Substring(0, alias.Length - 1);
			alias = alias.Replace(">", ",");
			dr["itemNum"] = newsItem;
			dr["itemName"] = alias;
			classData.layoutTemplate(dr, ref pkId);
		}
		private void copy(int pkId)
		{
			GetData newsData = new GetData();
			DataSet newsDataSet = new DataSet();
			newsDataSet = newsData.LayoutTemplateByPkId(pkId);
			DataRow newsDataRow = newsDataSet.Tables["table"].Rows[0];
			ModifyData newsModifydata = new ModifyData();
			newsDataRow["pkId"] = 0;
			newsDataRow["name"] = newsDataRow["name"].ToString() + "(副本)";
			newsDataRow["adminId"] = AdminId;
			// The copy gets its own copies of the uploaded files and no restore copy, so the two
			// templates share no files.
			newsDataRow["template"] = TemplateFilesCopy(newsDataRow["template"].ToString());
			newsDataRow["simple"] = "";
			newsModifydata.layoutTemplate(newsDataRow, ref pkId);
			init();
			switch (layoutTemplateType)
			{
				case 0:
					SetOperationLog("新闻网页模板管理：复制新闻网页模板", "操作成功", "复制新闻网页模板：" + newsDataRow["name"].ToString());
					break;
				case 1:
					SetOperationLog("更多网页模板管理：复制更多网页模板", "操作成功", "复制更多网页模板：" + newsDataRow["name"].ToString());
					break;
				case 2:
					SetOperationLog("频道网页模板管理：复制频道网页模板", "操作成功", "复制频道网页模板：" + newsDataRow["name"].ToString());
					break;
			}
		}
		private void del(int pkId)
		{
			try
			{
				if ( pkId != 0 )
				{
					// A template still counted as used is refused before anything is read or
					// deleted.
					int temp = ModifyData.QueryLayoutTemplateUsedCount(pkId);
					
					if ( temp > 0 )
					{
						alert("对不起，该模板已经被系统调用，不能删除！");
						return;
					}
					GetData className = new GetData();
					DataSet ds = new DataSet();
					ds = className.LayoutTemplateByPkId(pkId);
					DataRow dr = ds.Tables["table"].Rows[0];
					DeleteData classData = new DeleteData();
					classData.LayoutTemplate(pkId);
					string path = dr["template"].ToString();
					// After the database delete, the paths in both the template and its restore
					// copy are handed to delRubbishFiles.
					delRubbishFiles(path);
					path = dr["simple"].ToString();
					delRubbishFiles(path);
					switch (layoutTemplateType)
					{
						case 0:
							SetOperationLog("新闻网页模板管理：删除新闻网页模板", "操作成功", "删除新闻网页模板：" + dr["name"].ToString());
							break;
						case 1:
							SetOperationLog("更多网页模板管理：删除更多网页模板", "操作成功", "删除更多网页模板：" + dr["name"].ToString());
							break;
						case 2:
							SetOperationLog("频道网页模板管理：删除频道网页模板", "操作成功", "删除频道网页模板：" + dr["name"].ToString());
							break;
					}
				}
				init();
			}
			catch
			{
				alert("此项数据已与其它数据相关联不能删除！");
			}
		}

		/// <summary>
		/// 获取系统预设的标识，新闻:0 更多:1 频道:2
		/// </summary>
		protected int layoutTemplateType
		{
			get
			{
				try
				{
					// Reads the first query-string value by position, not by name:
					// "?layoutTemplateType=2" gives 2, but "?pkId=5&layoutTemplateType=2" gives 5;
					// a missing or non-numeric value gives 0.
					return Convert.ToInt32(Request.QueryString[0].ToString());
				}
				catch
				{
					return 0;
				}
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
			this.pageGrid.ItemCommand += new DataGridCommandEventHandler(this.pageGrid_ItemCommand);
		}

		#endregion

		protected void Button1_ServerClick(object sender, System.EventArgs e)
		{
			Response.Redirect("pageLayoutTemplate.aspx?layoutTemplateType=" + layoutTemplateType);
		}

		/// <summary>
		/// 复制新闻、更多、频道网页模板
		/// </summary>
		public string TemplateFilesCopy(string template)
		{
			// Matches paths under Images/uploadfiles/ up to the first dot followed by three
			// letters, ignoring case.
			Regex r = new Regex("Images/uploadfiles/.*?[\\.][a-z]{3}", RegexOptions.IgnoreCase);
			Match m = r.Match(template);
			string path;
			string newFileName;
			string newPath;
			string oldPath;
			// Matches come from the template as first passed in, so replacing names in template
			// below does not change which paths are visited.
			while ( m.Success )
			{
				foreach ( Group g in m.Groups )
				{
					path = g.Value;
					path = Regex.Replace(path, "images/uploadfiles/", "", RegexOptions.IgnoreCase);
					// Each file gets the name New_ plus a new GUID and the original extension,
					// e.g. ab.gif becomes New_<guid>.gif.
					newFileName = "New_" + Guid.NewGuid().ToString() + path.Substring( path.LastIndexOf("."));
					newPath = Server.MapPath("..//images//uploadfiles//") + newFileName;
					oldPath = Server.MapPath("..//images//uploadfiles//") + path;
					try
					{
						File.Copy(oldPath, newPath);
					    // Only after a successful copy is every occurrence of the old name
					    // replaced; the name is used as a regular expression, so its dot matches
					    // any character. A failed copy is ignored and that reference keeps
					    // pointing at the original file.
					    template = Regex.Replace(template, path, newFileName, RegexOptions.IgnoreCase);
					}
					catch
					{
					}
				}
				m = m.NextMatch();
			}
			return template;
		}
		protected void btnSearch_Click(object sender, EventArgs e)
		{
			init();
		}
	}
}
