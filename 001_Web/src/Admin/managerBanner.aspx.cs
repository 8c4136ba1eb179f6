/*
 * Manages banner ads: a DataGrid lists them, a form adds or edits one, row commands copy or
 * delete, and ok_Click saves each row's grouping number. Every request first runs the inherited
 * authorizationAdmin and delRubbishFiles; init reloads the list on the first request and after
 * every change. Edit state lives in the inherited pkId and edit members: pageGrid_ItemCommand sets
 * them, add_Click reads them through saveRow, and revert clears them. Name clashes are checked
 * only against rows currently bound to the grid.
 */
#region

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

#endregion

namespace web.Admin
{
	public class managerBanner : AdminPageBase
	{
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.HtmlControls.HtmlForm system;
		protected System.Web.UI.WebControls.DataGrid pageGrid;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.TextBox bannerName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox bannerExplain;
		protected System.Web.UI.WebControls.TextBox bannerUrl;
		protected System.Web.UI.WebControls.TextBox bannerGrouping;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
		protected System.Web.UI.WebControls.TextBox bannerMaterial;
		protected System.Web.UI.WebControls.Image pic1;
		protected System.Web.UI.WebControls.Image swf2;
		protected System.Web.UI.WebControls.TextBox bannerBackGround;
		protected System.Web.UI.WebControls.Image pic11;
		protected System.Web.UI.WebControls.Button add;
		/// <summary>
		/// 页面加载，先依次检查权限、删垃圾文件，然后初始化页面
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin();
			delRubbishFiles();
			if ( !IsPostBack )
			{
				init();
			}
		}

		protected void init()
		{
			DataSet moduleDataSet = new DataSet();
			GetData moduleData = new GetData();
			if (readOthersAssign())
			{
				moduleDataSet = moduleData.Banner();
			}
			else
			{
				moduleDataSet = moduleData.BannerByAdminId(AdminId);
			}
			DataView moduleDataView = new DataView();
			moduleDataView.Table = moduleDataSet.Tables["table"];
			foreach ( DataRowView classRow in moduleDataView )
			{
				classRow[3] = ConvertString.htmlString(PathPrefix, classRow[3].ToString(), 0, 150,"banner",0);
				if ( classRow[3].ToString().IndexOf(":/", 0) == -1 )
				{
					classRow[3] = PathPrefix + classRow[3];
				}
			}
			pageGrid.DataSource = moduleDataView;
			pageGrid.DataBind();
			foreach ( DataGridItem i in pageGrid.Items )
			{
				// Cell 7 is the system flag, and empty or non-numeric text counts as 0. Flag 1
				// only disables delete and leaves edit untouched; other rows take edit and delete
				// rights from the owner id in cell 8.
				int temp = 0;
				try
				{
					temp = Convert.ToInt32(i.Cells[7].Text);
				}
				catch
				{
					temp = 0;
				}
				if ( temp == 1 )
				{
					((LinkButton) i.FindControl("dell")).Enabled = false;
				}
				else
				{
					((LinkButton) i.FindControl("editt")).Enabled = editOthersAssign(Convert.ToInt32(i.Cells[8].Text.Trim()));
					((LinkButton) i.FindControl("dell")).Enabled = delOthersAssign(Convert.ToInt32(i.Cells[8].Text.Trim()));
					if ( ((LinkButton) i.FindControl("dell")).Enabled )
					{
						confirm((LinkButton) i.FindControl("dell"), "你确定要删除“" + ((LinkButton) i.FindControl("dell")).CommandArgument.ToString() + "”吗？");
					}
				}
			}
		}
		private void pageGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// The inherited pkId is set for every command, not only edit; unknown command names
			// fall through the switch.
			pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			switch ( e.CommandName )
			{
				case "edit":
					add.Text = "修 改";
					edit = true;
					edit1(pkId);
					break;
				case "del1":
					del(pkId);
					break;
				case "copy1":
					copy(pkId);
					break;
			}
		}

		/// <summary>
		/// Saves a duplicate of the stored row: pkId 0, as saveRow uses for new rows, " (副本)"
		/// appended to the name, the system flag cleared so the copy can be deleted, and the
		/// current admin as owner. The original name is kept first for the log entry.
		/// </summary>
		private void copy(int pkId)
		{
			string systemName = "";
			GetData newsData = new GetData();
			DataSet newsDataSet = new DataSet();
			newsDataSet = newsData.BannerByPkId(pkId);
			DataRow newsDataRow = newsDataSet.Tables["table"].Rows[0];
			ModifyData newsModifydata = new ModifyData();
			systemName = newsDataRow["name"].ToString();
			newsDataRow["pkId"] = 0;
			newsDataRow["name"] = newsDataRow["name"].ToString() + "(副本)";
			newsDataRow["isSystem"] = 0;
			newsDataRow["adminId"] = AdminId;
			newsModifydata.Banner(newsDataRow);
			init();
			SetOperationLog("广告横幅管理：复制广告横幅", "操作成功", "复制广告横幅：" + systemName + "-->" + newsDataRow["name"].ToString());
		}

		/// <summary>
		/// 删除指定的广告横幅
		/// </summary>
		/// <param name="pkId"></param>
		private void del(int pkId)
		{
			try
			{
				// pkId 0 skips deletion but still reloads the list and clears the form.
				if ( pkId != 0 )
				{
					// A true result from checkTransfer refuses the delete before anything is read
					// or removed.
					if ( checkTransfer("001", pkId) )
					{
						alert("此项数据已被网页模板调用不能删除！");
						return;
					}
					GetData className = new GetData();
					DataSet ds = new DataSet();
					ds = className.BannerByPkId(pkId);
					// The row is read before deleting so its material and background paths are
					// still known for removing their files afterwards.
					DataRow dr = ds.Tables["table"].Rows[0];
					DeleteData classData = new DeleteData();
					classData.Banner(pkId);
					string materialPath = dr["material"].ToString();
					delRubbishFile(materialPath);
					materialPath = dr["background"].ToString();
					delRubbishFile(materialPath);
					SetOperationLog("广告横幅管理：删除广告横幅", "操作成功", "删除广告横幅：" + dr["name"].ToString());
				}
				init();
				revert();
			}
			catch
			{
				// Any exception in the block, including a missing row, ends here with the same
				// related-data message.
				alert("此项数据已与其它数据相关联不能删除！");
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

		private void saveRow(int pkId)
		{
			DataSet bannerDataSet = new DataSet();
			GetData bannerData = new GetData();
			bannerDataSet = bannerData.BannerByPkId(pkId);
			DataRow bannerDataRow;
			// For pkId 0 a new row is built from the lookup's table schema and marked non-system;
			// otherwise the stored row is updated. The log entry is written before
			// ModifyData.Banner runs.
			if ( pkId == 0 )
			{
				bannerDataRow = bannerDataSet.Tables["table"].NewRow();
				bannerDataRow["isSystem"] = 0;
				SetOperationLog("广告横幅管理：新增广告横幅", "操作成功", "新增广告横幅：" + bannerName.Text);
			}
			else
			{
				bannerDataRow = bannerDataSet.Tables["table"].Rows[0];
				SetOperationLog("广告横幅管理：编辑广告横幅", "操作成功", "编辑广告横幅：" + bannerName.Text);
			}
			bannerDataRow["name"] = bannerName.Text;
			bannerDataRow["explain"] = bannerExplain.Text.Trim();
			bannerDataRow["pkId"] = pkId;
			// On both insert and edit, notInRandom is reset to 0 and the owner becomes the current
			// admin; a blank grouping is stored as "0".
			bannerDataRow["notInRandom"] = 0;
			bannerDataRow["background"] = bannerBackGround.Text.Trim();
			bannerDataRow["url"] = bannerUrl.Text.Trim();
			bannerDataRow["adminId"] = AdminId;
			bannerDataRow["grouping"]=(bannerGrouping.Text.Trim() == String.Empty)? "0": bannerGrouping.Text.Trim();
			bannerDataRow["material"] = bannerMaterial.Text.Trim();
			ModifyData bannerModifydata = new ModifyData();
			bannerModifydata.Banner(bannerDataRow);
			init();
		}

		private void edit1(int pkId)
		{
			DataSet bannerDataSet = new DataSet();
			GetData bannerData = new GetData();
			bannerDataSet = bannerData.BannerByPkId(pkId);
			DataRow bannerDataRow = bannerDataSet.Tables["table"].Rows[0];
			bannerName.Text = bannerDataRow["name"].ToString();
			bannerExplain.Text = bannerDataRow["explain"].ToString();
			bannerBackGround.Text = bannerDataRow["background"].ToString();
			bannerUrl.Text = bannerDataRow["url"].ToString();
			bannerGrouping.Text = bannerDataRow["grouping"].ToString();
			bannerMaterial.Text = bannerDataRow["material"].ToString();
		}

		private void revert()
		{
			add.Text = "添 加";
			bannerGrouping.Text = "0";
			bannerUrl.Text = "";
			bannerName.Text = "";
			bannerExplain.Text = "";
			bannerBackGround.Text = "";
			bannerMaterial.Text = "";
			pkId = 0;
			edit = false;
		}

		protected void add_Click(object sender, System.EventArgs e)
		{
			if ( edit )
			{
				int temp = 0;
				foreach ( DataGridItem i in pageGrid.Items )
				{
					// In edit mode a same-named row counts only if its id in cell 0 differs:
					// editing id 5 named "Top" with no other "Top" listed gives 0 and saves.
					if ( i.Cells[1].Text.Trim() == bannerName.Text.Trim() )
					{
						if ( i.Cells[0].Text.Trim() != pkId.ToString() )
						{
							temp += 1;
						}
					}
				}
				if ( temp > 0 )
				{
					alert("名称为“" + bannerName.Text.Trim() + "”的模板已经存在，请重新命名！");
					return;
				}
				saveRow(pkId);
			}
			else
			{
				// A new banner is refused if any listed row has the same trimmed name.
				foreach ( DataGridItem i in pageGrid.Items )
				{
					if ( i.Cells[1].Text.Trim() == bannerName.Text.Trim() )
					{
						alert("名称为“" + bannerName.Text.Trim() + "”的模板已经存在，请重新命名！");
						return;
					}
				}
				saveRow(0);
			}
			revert();
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			int pkId;
			int grouping;
			foreach ( DataGridItem i in pageGrid.Items )
			{
				pkId = Convert.ToInt32(i.Cells[0].Text);
				grouping = 0;
				try
				{

					// Rows are saved one by one, so a bad value in a later row stops the loop
					// after earlier rows were already written, and no success message is shown.
					grouping = Convert.ToInt32(((TextBox) i.FindControl("grouping")).Text);
				}
				catch
				{
					alert(i.Cells[1].Text.Trim() + "的分组显示输入有误，请输入有效整数值！");
					return;
				}
				save(pkId, grouping);
			}
			alert("列表设置保存成功！");
			revert();
		}

		/// <summary>
		/// 保存修改好的广告横幅
		/// </summary>
		private void save(int id, int group)
		{
			// Reloads the stored row and changes only its grouping before writing it back.
			ModifyData classData = new ModifyData();
			DataSet ds = new DataSet();
			GetData ClassData = new GetData();
			ds = ClassData.BannerByPkId(id);
			DataRow dr = ds.Tables["table"].Rows[0];
			dr["grouping"] = group;
			classData.Banner(dr);
		}
	}
}
