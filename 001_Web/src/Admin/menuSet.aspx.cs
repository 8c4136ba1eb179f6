/*
 * Manages menu templates: a grid lists existing templates, and a form below it adds a new one or
 * updates the one picked for editing. Page_Load checks admin rights. On the first request init
 * loads the rows and sets each row's edit, delete and preview links, then revert fills the form
 * with default pictures and colours. Grid commands reach editGrade, which stores the row's key in
 * the ViewState-backed pkId before editRow, delRow or copyRow read it, and ok_Click writes that
 * key into the saved row when the button reads as update. Each save, copy or delete writes an
 * operation log entry and reloads the grid through init.
 */
namespace web.Admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using DataAccess;
	using webBase;

	/// <summary>
	///		menuSet 的摘要说明。
	/// </summary>
	public class menuSet : AdminPageBase
	{

		//**********************************控件*************************************
		protected HtmlForm Form1;
		protected DataGrid dg;
		protected Label Id;
		protected TextBox name;
		protected RequiredFieldValidator RequiredFieldValidator1;
		protected TextBox menuBackGroundPic;
		protected Image pic;
		protected TextBox menuBgPic;
		protected Image pic1;
		protected DropDownList menuFontSize;
		protected TextBox subMenuPic;
		protected Image pic2;
		protected DropDownList menuEffect;
		protected DropDownList menuShow;
		protected TextBox itemIconHeight;
		protected TextBox itemIconWidth;
		protected TextBox PaddingLeft;
		protected TextBox itemIconRightWidth;
		protected DropDownList subMenuFontSizeDropdownlist;
		protected TextBox DividerHeight;
		protected HtmlInputText DividerColor;
		protected HtmlTable Table18;
		protected DropDownList DividerImageAlignment;
		protected HtmlInputText fontColor;
		protected HtmlTable Table2;
		protected HtmlInputText SelectedTextColor;
		protected HtmlTable Table4;
		protected HtmlInputText SelectedColor;
		protected HtmlTable Table6;
		protected HtmlInputText BackgroundColor;
		protected HtmlTable Table8;
		protected HtmlInputText OuterHighlightColor;
		protected HtmlTable Table10;
		protected HtmlInputText OuterShadowColor;
		protected HtmlTable Table12;
		protected HtmlInputText InnerHighlightColor;
		protected HtmlTable Table14;
		protected HtmlInputText InnerShadowColor;
		protected HtmlTable Table16;
		protected TextBox RowNumTextBox;
		protected RequiredFieldValidator RequiredFieldValidator2;
		protected RangeValidator RangeValidator1;
		protected DropDownList fontWeightDropDownList;
		protected Button ok;
		protected Button cancel;
		protected HtmlInputHidden Hidden1;
		protected Image Image1;

		//***************************************************************************
		//**************************处理函数(INIT)***********************************

		private void init()
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			// readOthersAssign decides the scope: true loads every template, otherwise only those
			// of the current AdminId.
			if (readOthersAssign())
			{
				ds = gd.MenuSet();
			}
			else
			{
				ds = gd.MenuSetByAdminId(AdminId);
			}
			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
			// Non-empty values in columns 2 and 3 are replaced by the string
			// ConvertString.htmlString builds from PathPrefix, the value, 20, 40 and
			// Config.uploadMenu before the grid is bound.
			foreach (DataRowView drv in dv)
			{
				if (drv[3].ToString() != "")
				{
					drv[3] = webBase.ConvertString.htmlString(PathPrefix, drv[3].ToString(), 20, 40, webBase.Config.uploadMenu);
				}
				if (drv[2].ToString() != "")
				{
					drv[2] = webBase.ConvertString.htmlString(PathPrefix, drv[2].ToString(), 20, 40, webBase.Config.uploadMenu);
				}
			}
			dg.DataSource = dv;
			dg.DataBind();
			// Returns the form to add mode: the button reads as add, cancel is disabled and pkId
			// goes back to 0; on the first request this is also what first puts a value into pkId.
			ok.Text = "添加";
			name.Text = "";
			cancel.Enabled = false;
			pkId = 0;
			for (int i = 0; i < dg.Items.Count; i++)
			{
				// Cell 17 is read as a flag, and a non-zero value disables both edit and delete
				// for that row; otherwise the permission checks get the number in cell 18. A
				// non-numeric cell throws here.
				int isSys = Convert.ToInt32(dg.Items[i].Cells[17].Text);
				if (isSys == 0)
				{
					((LinkButton) (dg.Items[i].FindControl("edit"))).Enabled = editOthersAssign(Convert.ToInt32(dg.Items[i].Cells[18].Text.Trim()));
					((LinkButton) (dg.Items[i].FindControl("del"))).Enabled = delOthersAssign(Convert.ToInt32(dg.Items[i].Cells[18].Text.Trim()));
					confirm((LinkButton) (dg.Items[i].FindControl("del")), "你确定要删除“" + ((LinkButton) (dg.Items[i].FindControl("del"))).CommandArgument + "”项吗？？？");
				}
				else
				{
					((LinkButton) (dg.Items[i].FindControl("edit"))).Enabled = false;
					((LinkButton) (dg.Items[i].FindControl("del"))).Enabled = false;
				}
				// Whichever branch ran, an enabled delete link gets a confirmation prompt naming
				// its CommandArgument.
				if (((LinkButton) (dg.Items[i].FindControl("del"))).Enabled == true)
				{
					confirm((LinkButton) (dg.Items[i].FindControl("del")), "你确定要删除“" + ((LinkButton) (dg.Items[i].FindControl("del"))).CommandArgument + "”吗？");
				}
                // The preview parameters are joined with @, URL-encoded and passed to the
                // client-side menuPreview call; returning false keeps the link from posting back.
                string sParam = "width=700@height=25@direction=0@menuId=" + dg.Items[i].Cells[0].Text.Trim() + "@subMenu=below";
                string Param = Server.UrlEncode(sParam);
                ((LinkButton)(dg.Items[i].FindControl("PreviewLinkButton"))).Attributes["onclick"] = "javascript:menuPreview('" + Param + "');return false;";
			}
			RowNumTextBox.Text = "0";
		}

		//***************************************************************************
		//*********************事件处理函数(初始化层)********************************
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, before the grid command or button
			// handlers.
			authorizationAdmin();
			delRubbishFiles();
			if (!IsPostBack)
			{
				init();
				// revert runs after init because init clears only the name box; revert supplies
				// the default pictures and colours for a new template.
				revert();
			}
		}

		//***************************************************************************
		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			// Hooks editGrade to the grid's ItemCommand before the base initialisation runs.
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			dg.ItemCommand += new DataGridCommandEventHandler(editGrade);
		}
		#endregion
		//******************************ok Or update 存储数据************************************

		protected void ok_Click(object sender, System.EventArgs e)
		{
			// checkItem compares the typed name with the names in the grid; a clash with another
			// row stops the save with a script alert.
			if (checkItem() != true)
			{
				string script = "<script>alert(\'名称已存在，请重新输入！\');</script>";
				Response.Write(script);
				return;
			}
			ModifyData md = new ModifyData();
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			// The row is loaded only to get a table with the right columns. NewRow creates a
			// detached row that the lines below fill, so no values read from the database are
			// kept.
			ds = gd.MenuSetByPkId(pkId);
			DataRow dr = ds.Tables["table"].NewRow();
			dr["name"] = name.Text.Trim();
			dr["BackgroundPic"] = menuBackGroundPic.Text.Trim();
			dr["BgPic"] = menuBgPic.Text.Trim();
			// width is always saved as 25, and Direction and menuDirection as empty, whatever the
			// form shows.
			dr["width"] = 25;
			dr["Effect"] = menuEffect.SelectedItem.Value;
			dr["Direction"] = "";
			dr["fontSize"] = menuFontSize.SelectedItem.Value;
			dr["fontColor"] = fontColor.Value;
			dr["SelectedTextColor"] = SelectedTextColor.Value;
			dr["SelectedColor"] = SelectedColor.Value;
			dr["BackgroundColor"] = BackgroundColor.Value;
			dr["OuterHighlightColor"] = OuterHighlightColor.Value;
			dr["OuterShadowColor"] = OuterShadowColor.Value;
			dr["InnerHighlightColor"] = InnerHighlightColor.Value;
			dr["InnerShadowColor"] = InnerShadowColor.Value;
			dr["menuDirection"] = "";
			dr["itemBgPic"] = subMenuPic.Text.Trim();
			// Convert.ToInt32 throws on empty or non-numeric text in these size boxes.
			dr["itemIconWidth"] = Convert.ToInt32(itemIconWidth.Text.Trim());
			dr["itemIconHeight"] = Convert.ToInt32(itemIconHeight.Text.Trim());
			dr["itemIconRightWidth"] = Convert.ToInt32(itemIconRightWidth.Text.Trim());
			dr["PaddingLeft"] = Convert.ToInt32(PaddingLeft.Text.Trim());
			dr["DividerHeight"] = Convert.ToInt32(DividerHeight.Text.Trim());
			dr["DividerColor"] = DividerColor.Value;
			dr["DividerImageAlignment"] = DividerImageAlignment.SelectedItem.Value;
			dr["MenuShow"] = Convert.ToInt32(menuShow.SelectedItem.Value);
			dr["adminId"] = AdminId;
			dr["rowNum"] = Convert.ToInt32(RowNumTextBox.Text.Trim());
			dr["fontWeight"] = fontWeightDropDownList.SelectedValue.Trim();
			dr["subMenuFontSize"] = subMenuFontSizeDropdownlist.SelectedValue.Trim();

			// The button caption picks the mode: update keeps pkId as the key, add sends 0, and
			// md.menuSet receives that as the row's key.
			if (ok.Text == "更新")
			{
				dr["pkId"] = pkId;
				SetOperationLog("菜单模板管理：编辑菜单模板", "操作成功", "编辑菜单模板：" + dr["name"].ToString());
			}
			else
			{
				dr["pkId"] = 0;
				SetOperationLog("菜单模板管理：新增菜单模板", "操作成功", "新增菜单模板：" + dr["name"].ToString());
			}
			md.menuSet(dr);
			// Config.init runs after the save and before the grid is reloaded; init then returns
			// the form to add mode.
			webBase.Config.init();
            init();
			pkId = 0;
			Id.Text = "0";
		}

		//***********************DataGrid上的编辑删除复制按钮***********************************
		public void editGrade(Object sender, DataGridCommandEventArgs e)
		{
			try
			{
				int isSys = Convert.ToInt32(e.Item.Cells[17].Text);
			}
			catch {}
			// Cell 0 holds the row key. It is stored before the switch because editRow, delRow and
			// copyRow all read pkId rather than taking it as an argument.
			pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			switch (e.CommandName)
			{
				case "edit":
					editRow();
					break;
				case "del":
					// The name in cell 1 is used only for the log text.
					delRow(e.Item.Cells[1].Text);
					break;
				case "copy":
					copyRow();
					break;
			}


		}

		private void copyRow()
		{
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			ds = gd.MenuSetByPkId(pkId);
			// The fetched row is changed in place: key 0, a copy suffix on the name and isSystem
			// cleared. The copy therefore gets the permission-checked edit and delete links in
			// init, even when the source row had them disabled.
			DataRow dr = ds.Tables["table"].Rows[0];
			dr["pkId"] = 0;
			dr["name"] = dr["name"].ToString() + "(副本)";
			dr["isSystem"] = 0;
			ModifyData md = new ModifyData();
			md.menuSet(dr);
			SetOperationLog("菜单模板管理：复制菜单模板", "操作成功", "编辑菜单模板：" + dr["name"].ToString());
			init();
		}
		private void delRow(string name)
		{
			// When checkTransfer returns true for this key, the delete is refused with an alert
			// and nothing is logged.
			if (checkTransfer("002", pkId))
			{
				alert("此项数据已被网页模板调用不能删除！");
				return;
			}
			DeleteData del = new DeleteData();
			del.MenuSet(pkId);
			init();
			SetOperationLog("菜单模板管理：删除菜单模板", "操作成功", "删除菜单模板：" + name);
		}
		private void editRow()
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.MenuSetByPkId(pkId);

            // Assumes the key still exists; an empty result throws on Rows[0].
            DataRow dr = ds.Tables["table"].Rows[0];
			Id.Text = pkId.ToString();
			name.Text = dr["name"].ToString();
			menuBackGroundPic.Text = dr["BackgroundPic"].ToString();
			menuBgPic.Text = dr["BgPic"].ToString();
			menuEffect.SelectedValue = dr["Effect"].ToString().Trim();
			dropDown(menuFontSize, dr["fontSize"].ToString());
			fontColor.Value = dr["fontColor"].ToString();
			SelectedTextColor.Value = dr["SelectedTextColor"].ToString();
			SelectedColor.Value = dr["SelectedColor"].ToString();
			BackgroundColor.Value = dr["BackgroundColor"].ToString();
			OuterHighlightColor.Value = dr["OuterHighlightColor"].ToString();
			OuterShadowColor.Value = dr["OuterShadowColor"].ToString();
			InnerHighlightColor.Value = dr["InnerHighlightColor"].ToString();
			InnerShadowColor.Value = dr["InnerShadowColor"].ToString();
			// Each colour swatch table is tinted with the value just loaded so the swatches match
			// the fields.
			Table2.BgColor = fontColor.Value;
			Table4.BgColor = SelectedTextColor.Value;
			Table6.BgColor = SelectedColor.Value;
			Table8.BgColor = BackgroundColor.Value;
			Table10.BgColor = OuterHighlightColor.Value;
			Table12.BgColor = OuterShadowColor.Value;
			Table14.BgColor = InnerHighlightColor.Value;
			Table16.BgColor = InnerShadowColor.Value;

			subMenuPic.Text = dr["itemBgPic"].ToString();
			itemIconWidth.Text = dr["itemIconWidth"].ToString();
			itemIconHeight.Text = dr["itemIconHeight"].ToString();
			itemIconRightWidth.Text = dr["itemIconRightWidth"].ToString();
			PaddingLeft.Text = dr["PaddingLeft"].ToString();
			DividerHeight.Text = dr["DividerHeight"].ToString();
			DividerColor.Value = dr["DividerColor"].ToString();
			Table18.BgColor = DividerColor.Value;
			dropDown(DividerImageAlignment, dr["DividerImageAlignment"].ToString());
			// MenuShow is applied as a list index, not a value, so the stored number must match
			// the item's position.
			menuShow.SelectedIndex = Convert.ToInt32(dr["MenuShow"].ToString());
			fontWeightDropDownList.SelectedValue = dr["fontWeight"].ToString().Trim();
			RowNumTextBox.Text = dr["rowNum"].ToString();
			dropDown(subMenuFontSizeDropdownlist, dr["subMenuFontSize"].ToString());
			ok.Text = "更新";
			cancel.Enabled = true;
		}

		/// <summary>
		/// Only the name, caption and cancel button are reset; pkId and the other fields keep their
		/// values until the next init.
		/// </summary>
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			cancel.Enabled = false;
			name.Text = "";
			ok.Text = "添加";
		}
		/// <summary>
		/// Returns false only when a row with a key other than pkId already has the typed, trimmed
		/// name; matching the row being edited is allowed. Example: while editing key 5 named A,
		/// saving A passes, but adding A while pkId is 0 fails because row 5's key differs.
		/// </summary>
		private bool checkItem()
		{
			foreach (DataGridItem dgi in dg.Items)
			{
				if (dgi.Cells[1].Text.Trim() == name.Text.Trim())
				{
					if (pkId.ToString() != dgi.Cells[0].Text.Trim())
					{
						return false;
					}
				}
			}
			return true;
		}
		private void revert()
		{
			menuBackGroundPic.Text = "menutotalbg.gif";
			menuBgPic.Text = "menubg.gif";
			menuEffect.SelectedIndex = -1;
			menuEffect.SelectedIndex = 0;
			BackgroundColor.Value = "#cdd5e2";
			SelectedColor.Value = "#7c8ca7";
			OuterHighlightColor.Value = "#7c8ca7";
			InnerShadowColor.Value = "#7c8ca7";
			InnerHighlightColor.Value = "#ffffff";
			OuterShadowColor.Value = "#222222";
			SelectedTextColor.Value = "#ffffff";
			fontColor.Value = "#222222";
			Table2.BgColor = "#222222";
			Table4.BgColor = "#ffffff";
			Table6.BgColor = "#7c8ca7";
			Table8.BgColor = "#cdd5e2";
			Table10.BgColor = "#7c8ca7";
			Table12.BgColor = "#222222";
			Table14.BgColor = "#ffffff";
			Table16.BgColor = "#7c8ca7";
			// Id shows 0 to mark that no row is being edited.
			Id.Text = "0";
		}

		/// <summary>
		/// Kept in ViewState so the selected key survives the postback between choosing a row and
		/// saving it. The getter casts without a check, so init must have stored a value first.
		/// </summary>
		public int pkId
		{
			get
			{
				return (int) ViewState["pkId"];
			}
			set
			{
				ViewState["pkId"] = value;
			}
		}
	}
}
