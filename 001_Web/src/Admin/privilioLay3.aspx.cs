/*
 * Runs an admin page that shows the menu entries under one parent, lets the user walk up and down
 * that tree, add or edit an entry, save per-row grid settings and apply art-design templates to
 * column entries. The current parent and the entry being edited are kept in ViewState through the
 * parentId and pkId properties. Each postback handler reads them, changes data through GetData,
 * ModifyData and DeleteData, and then calls menuDataBind to rebuild the grid. menuDataBind ends in
 * menuNavDataBind, which rebuilds the breadcrumb and calls revert, so the edit form is reset after
 * every rebind. Grid rows and form panels switch on each entry's mode text: "频道" (channel), "菜单"
 * (menu), "栏目" (column) or "链接" (link).
 */
namespace web.Admin
{
	#region 引用
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;
	using System.Text.RegularExpressions;
	using DataAccess;
	#endregion
	/// <summary>
	/// privilioLay3 的摘要说明。
	/// </summary>
	public class privilioLay3 : AdminPageBase
	{
		private const string usersId = "usersId";
		private const string PKID = "pkId";
		private const string PARENTID = "parentId";
		private const string USERNAME = "userName";
		private const string GradeId = "GradeId";
		private const string EDIT = "edit";

		#region mark 表单成员
		protected System.Web.UI.HtmlControls.HtmlForm mainMenu;
		protected System.Web.UI.WebControls.Label menuText;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid menu;
		protected System.Web.UI.WebControls.Button saveGrid;
		protected System.Web.UI.WebControls.Button itemEdit;
		protected System.Web.UI.WebControls.Button templatePreview;
		protected System.Web.UI.WebControls.Button effect;
		protected System.Web.UI.WebControls.Button Delete;
		protected System.Web.UI.WebControls.Label addMenuText;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.Panel commonPanel;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.TextBox remark;
		protected System.Web.UI.WebControls.Label modeText;
		protected System.Web.UI.WebControls.DropDownList mode;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.Panel subMenuPanel;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pic;
		protected System.Web.UI.HtmlControls.HtmlInputHidden subMenuPic;
		protected System.Web.UI.WebControls.Panel itemPagePanel;
		protected System.Web.UI.WebControls.DropDownList layoutTemplate;
		protected System.Web.UI.WebControls.Panel linkPanel;
		protected System.Web.UI.WebControls.TextBox ipAddress;
		protected System.Web.UI.WebControls.DropDownList target;
		protected System.Web.UI.WebControls.DropDownList channelLink;
		protected System.Web.UI.WebControls.Panel itemSetPanel;
		protected System.Web.UI.WebControls.TextBox recordNum;
		protected System.Web.UI.WebControls.Label column;
		protected System.Web.UI.WebControls.TextBox columnNum;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.CheckBox userIntercept;
		protected System.Web.UI.WebControls.Label lnums;
		protected System.Web.UI.WebControls.TextBox interceptNums;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.Button contributeSelect;
		protected System.Web.UI.WebControls.Button btnSelectBigClass;
		protected System.Web.UI.WebControls.DropDownList ddlContributeSortType;
		protected System.Web.UI.WebControls.Button	add;
		protected System.Web.UI.WebControls.Button reset;
		protected System.Web.UI.HtmlControls.HtmlInputHidden localAddress;
		#endregion
		#region mark 定义变量
		/// <summary>
		/// Breadcrumb buffers filled by menuNavBuild and read back in reverse by menuNavDataBind;
		/// menuNum counts the filled slots.
		/// </summary>
		protected string[] sectionName;
		protected int menuNum;
		protected string[] menuSet;
		protected int[] menuPkId;
		/// <summary>
		/// Toggled by editMenu so that only the first grid command raised within one request is
		/// acted on; a new page instance starts at 0 on each request.
		/// </summary>
		public int flag = 0;
		#endregion

		#region mark 初始化成员变量
		/// <summary>
		/// Rebuilt by menuDataBind on every rebind; positionDv is assigned just before the
		/// page-wide DataBind, and the other three feed the per-row dropdowns.
		/// </summary>
		protected DataView positionDv;
		protected DataView moreItemDv;
		protected DataView newsinfoDv;
		protected DataSet artDesignDs;
		#endregion

		#region mark 页面载入
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Admin authorization runs on every request, postbacks included, before any control is
			// touched.
			authorizationAdmin();
			delRubbishFiles();
			// The hidden field hands the site path prefix to client script.
			localAddress.Value = PathPrefix;
			if(!IsPostBack)
			{
				confirm(Delete, "你清除当前所有项目吗？");
				
				// A query string with exactly one key sets the starting parent from that key's
				// value, whatever the key is named; otherwise the ViewState parent (0 on first
				// load) is used.
				if (Request.QueryString.Count == 1)
				{
					parentId = Convert.ToInt32(Request.QueryString[0].ToString());
				}		
	
				DataSet ds = new DataSet();
				GetData gd = new GetData();
				ds = gd.Mode();
				mode.DataSource = ds;
				mode.DataBind();

				gd = new GetData();
				ds = gd.Grade();
				grade.DataSource = ds;
				grade.DataBind();

				// Type 2 layout templates fill the page-level dropdown; menuDataBind uses types 1
				// and 0 for the per-row dropdowns.
				layoutTemplate.DataSource = getLayoutTemplateDv(2);
				layoutTemplate.DataBind();

				// The template, preview and effect buttons start hidden; menuDataBind and
				// manageItem show them once a non-root parent or a column row is in view.
				itemEdit.Visible = false;
				templatePreview.Visible = false;
				effect.Visible = false;

				menuDataBind();
			}
		}
		#endregion

		#region mark 生成菜单导航
		/// <summary>
		/// Walks from pkId up to the root, recording each entry's name and id in visit order. It
		/// treats column 1 of the fetched row as the parent id and column 2 as the display name. It
		/// overwrites parentId as it climbs, which leaves it at 0 when the walk ends.
		/// </summary>
		private void menuNavBuild(int pkId)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.MenuByPkId(pkId, 1000000);
			parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			this.menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			menuPkId[menuNum] = pkId;
			menuNum ++;
			if ( parentId == 0)
			{
				return;
			}
			else
			{
				menuNavBuild(parentId);
			}
		}

		/// <summary>
		/// Builds the breadcrumb from the root down to the current parent. Example: parent 5 under
		/// 3 under the root gives menuSet = [name5, name3, "主菜单"] and menuPkId = [5, 3, 0].
		/// Reversed, these give s = [主菜单, name3, name5] and n = [0, 3, 5].
		/// </summary>
		private void menuNavDataBind()
		{
			// Twenty slots allow at most 19 ancestors plus the root entry.
			menuSet = new string[20];
			menuPkId = new int[20];
			menuNum = 0;
			if ( parentId != 0)
			{
				menuNavBuild(parentId);
			}
			menuSet[menuNum] = "主菜单";
			menuPkId[menuNum] = 0;
			menuNum ++;
			string[] s = new string[menuNum];
			int[] n = new int[menuNum];
			for (int i = 0; i < menuNum; i ++)
			{
				s[i] = menuSet[menuNum - i - 1];
				n[i] = menuPkId[menuNum - i - 1];
			}
			// The last reversed id is the parent the page started with. This restores parentId
			// after menuNavBuild walked it up to 0; in the example it becomes 5 again.
			parentId = n[menuNum - 1];
			menuNav.DataSource = s;
			menuNav.DataBind();
			int j = 0;
			foreach(DataListItem dli in menuNav.Items)
			{
				(dli.FindControl("menuPkIdName") as Label).Text = n[j].ToString();
				(dli.FindControl("menuName") as LinkButton).Text = s[j];
				// At the top level the only crumb is the root, which is made unclickable.
				if (n[j] == 0 && menuNav.Items.Count == 1)
				{
					(dli.FindControl("menuName") as LinkButton).Enabled = false;
				}
				j ++;
			}

			// Resets the form panels for the selected mode and then clears the form. Because
			// menuDataBind always ends here, every rebind discards form input.
			modeChanged(mode.SelectedItem.Text);
			revert();
		}
		#endregion

		#region mark 绑定菜单
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent wires the grid and breadcrumb command handlers before
			// base.OnInit, so they are in place when postback events are raised.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{			
			this.menuNav.ItemCommand += new DataListCommandEventHandler(menuNav_ItemCommand);
			//绑定编辑事件
			this.menu.ItemCommand += new DataGridCommandEventHandler(editMenu);
		}
		
		/// <summary>
		/// Saves the form. While edit mode is on, it updates the row held in pkId and clears the
		/// form; otherwise it inserts a new row under the current parent. It then rebinds and
		/// re-enables the mode list.
		/// </summary>
		protected void add_Click(object sender, System.EventArgs e)
		{
			if (name.Text.Trim() == "")
			{
				alert("名称不能为空！");
				return;
			}
			if (edit == true)
			{
				//编辑函数	
				saveRow(pkId);
				revert();
			}
			else
			{
				saveRow(0);
			}
			menuDataBind();
			this.mode.Enabled = true;
		}
		
		/// <summary>
		/// Returns the number of rows that GetData.MenuChannel yields.
		/// </summary>
		private int menuChanelCount()
		{				
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.MenuChannel();
			int nums = ds.Tables["table"].Rows.Count;	
			return nums;
		}
		
		/// <summary>
		/// 保存函数
		/// </summary>
		/// <param name="pkId"></param>
		private void saveRow(int pkId)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ModifyData md;
			ds = gd.MenuByPkId(pkId, 10000000);
			DataRow newRow;
			if (pkId == 0)
			{
				newRow = ds.Tables["table"].NewRow();
				newRow["ordering"] = 0;
				newRow["bigClassId"] = 0;
				newRow["displayRoot"]=1;
				int layoutTemplateId = Convert.ToInt32(layoutTemplate.SelectedItem.Value);
				newRow["layoutTemplateId"] = layoutTemplateId;
				layoutTemplate.SelectedIndex = 0;
				this.SetOperationLog("系统菜单及栏目管理：新增系统菜单及栏目","操作成功","新增系统菜单及栏目：" +name.Text);
			}
			else
			{
				newRow = ds.Tables["table"].Rows[0];
				// On an existing row the layout template is overwritten only when its modeId is
				// "1".
				if (newRow["modeId"].ToString().Trim() == "1")
				{
					int layoutTemplateId = Convert.ToInt32(layoutTemplate.SelectedItem.Value);
					newRow["layoutTemplateId"] = layoutTemplateId;
					layoutTemplate.SelectedIndex = 0;
				}
				this.SetOperationLog("系统菜单及栏目管理：编辑系统菜单及栏目","操作成功","编辑系统菜单及栏目："+ newRow["name"].ToString() +"-->"+ name.Text);
			}
			newRow["parentId"] = Convert.ToInt32(parentId);
			newRow["name"] = name.Text;
            newRow["remark"] = remark.Text.Trim();
			// The mode list is enabled only for new entries. When editRow or menuDataBind has
			// disabled it, the column settings (record count, column count, intercept) are written
			// instead. A non-numeric intercept count is ignored and the old value is kept.
			if (mode.Enabled == true)
			{
				newRow["modeId"] = Convert.ToInt32(mode.SelectedItem.Value);
			}
			else
			{
				// recordNum must hold an integer here, or Convert throws; revert seeds it with
				// "7".
				newRow["recorderNum"] = Convert.ToInt32(recordNum.Text.Trim());
				if (columnNum.Text != "")
				{
					newRow["columnNum"] = Convert.ToInt32(columnNum.Text.Trim());
				}
				newRow["userIntercept"] = userIntercept.Checked == true ? "1":"0";
				try
				{
					newRow["interceptNums"] = Convert.ToInt32(interceptNums.Text.Trim());
				}
				catch{}
			}
			bool isItemPage = itemPagePanel.Visible;
			newRow[GradeId] = Convert.ToInt32(grade.SelectedItem.Value);	
			newRow["pkId"] = pkId;
			newRow["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
			newRow["menuPic"] = subMenuPic.Value.Trim();
			newRow["adminId"] = this.AdminId;
            newRow["contributeSortType"] = Convert.ToInt32(ddlContributeSortType.SelectedValue);
			

			// For a link, the target is appended as " target=<value>" after the URL. editRow and
			// the grid strip "target=_blank" and "target=_self" back out. An empty address is
			// stored as "javascript:#", which editRow turns back into an empty box.
			string modeString = mode.SelectedItem.Text;
			switch (modeString)
			{
				case "链接":
					if (ipAddress.Text.Trim() != "")
					{
						newRow["address"] = ipAddress.Text.Trim() + " target=" + target.SelectedItem.Value;
					}
					else
					{
						newRow["address"] = "javascript:#";
					}
					break;

				default:
					newRow["address"] = ipAddress.Text.Trim();
					if (ipAddress.Text.Trim()=="")
					{
						newRow["address"] = "javascript:#";
					}
					break;
			}
			md = new ModifyData();
			md.Menu(newRow);
		}
		
		/// <summary>
		/// Reads the current parent's layoutTemplateId. Any failure, such as no row at parent 0 or
		/// a null value, yields 0, which menuDataBind takes as "no template".
		/// </summary>
		private int getCurrentTemplate()
		{
			int layoutTemplateId;
			GetData gd = new GetData();
			DataSet ds1 = new DataSet();
			ds1 = gd.MenuByPkId(parentId, 1000000);
			try
			{
				layoutTemplateId = Convert.ToInt32(ds1.Tables["table"].Rows[0]["layoutTemplateId"]);
			}
			catch
			{
				layoutTemplateId = 0;
			}
			return layoutTemplateId;
		}

		/// <summary>
		///  DataBind
		/// </summary>
		private void menuDataBind()
		{
			moreItemDv = new DataView();
			moreItemDv = getLayoutTemplateDv(1);
			newsinfoDv = new DataView();
			newsinfoDv = getLayoutTemplateDv(0);
			artDesignDs = new DataSet();
			artDesignDs = new GetData().ArtDesignTemplate();
			int currentTemplate = this.getCurrentTemplate();
			// The three client-side buttons get their script only when the parent has a layout
			// template; with 0 their onclick attributes are left unchanged.
			if (currentTemplate != 0)
			{
				this.itemEdit.Attributes["onclick"] = "javascript:selectItem("+parentId+");return false;";
				this.templatePreview.Attributes["onclick"] = "preview("+currentTemplate+");return false";
				this.effect.Attributes["onclick"] = "effectPreview(" + parentId + ");return false";
			}
			
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			if (parentId == 0 && AdminName != "admin" && IsEqualAdmin != 1)
			{
				ds = gd.MenuByParentIdAndAdminId(parentId, 1000000,AdminId);
			}
			else
			{
				ds = gd.MenuByParentId(parentId, 1000000);
			}
			//主菜单时增加一列，且只有admin可以操作,其他都隐藏起来
			if (parentId == 0 )
			{
				menu.Columns[10].Visible = true;
			}
			else
			{
				menu.Columns[10].Visible = false;
			}
			
			menu.DataSource = ds;
			menu.DataBind();			
			//如果不是主菜单
			if (parentId != 0)
			{
				itemEdit.Visible = true;
			}
			
			//如果不是主菜单，且子菜单不为空
			if(parentId != 0 && ds.Tables["table"].Rows.Count != 0)
			{
				add.Enabled = false;
				this.mode.Enabled = false;
			}
      
			// Columns 4, 5 and 8 start hidden and are shown again only if a column row is found
			// below.
			menu.Columns[4].Visible = false;
			menu.Columns[8].Visible = false;
			menu.Columns[5].Visible = false;

			if (ds.Tables["table"].Rows.Count != 0)
			{
				positionDv = new DataView();
				positionDv = this.GetPositionDv(parentId);
				// The page-wide DataBind runs after positionDv is set, because the row templates
				// bind to it; the per-row dropdowns are bound explicitly afterwards.
				this.DataBind();
				foreach(DataGridItem li in menu.Items)
				{
					#region mark
					DropDownList moreItemdropDown;		//扩展模板		
					moreItemdropDown = (DropDownList)li.FindControl("moreItem");
					moreItemdropDown.DataSource = moreItemDv;
					moreItemdropDown.DataBind();
	
					DropDownList newsinfoDropDown;		//扩展模板
					newsinfoDropDown = (DropDownList)li.FindControl("NewsInfoItemDropDownList");
					newsinfoDropDown.DataSource = newsinfoDv;
					newsinfoDropDown.DataBind();

					DropDownList artDesignDropDown;
					artDesignDropDown = (DropDownList)li.FindControl("artDesignDropDownList");
					artDesignDropDown.DataSource = artDesignDs;
					artDesignDropDown.DataBind();
					#endregion

					#region mark
					// Cell 3 holds the mode text. Cells 0, 1, 12, 13, 14, 15 and 16 are read below
					// as id, name, position, extension template, address, news info template and
					// art design template.
					string type = li.Cells[3].Text.Trim();
					((LinkButton)(li.FindControl("manage"))).Visible = true;
					((LinkButton)(li.FindControl("insert"))).Visible = true;
					switch (type)
					{
						case "频道":
							((LinkButton)(li.FindControl("manage"))).Visible = true;
							((LinkButton)(li.FindControl("artDesign"))).Visible = false;
							((DropDownList)(li.FindControl("artDesignDropDownList"))).Visible = false;
							((LinkButton)(li.FindControl("insert"))).Visible = false;
							((DropDownList)(li.FindControl("position"))).Visible = false;
							((CheckBox)(li.FindControl("navigate"))).Visible = false;
							((DropDownList)(li.FindControl("moreItem"))).Visible = false;
							newsinfoDropDown.Visible = false;
							// A channel's name becomes a link that opens its index page in a new
							// window.
							li.Cells[1].Text = ConvertString.url(li.Cells[1].Text, PathPrefix+"index.aspx?pkId="+li.Cells[0].Text, "_blank");
							confirm((LinkButton)li.FindControl("del"), "你确定要删除“" + ((LinkButton)(li.FindControl("del"))).CommandArgument.ToString() + "”页及其下的所有栏目吗？？？");
							break;

						case "菜单":
							((LinkButton)(li.FindControl("insert"))).Visible = true;
							((LinkButton)(li.FindControl("artDesign"))).Visible = false;
							((DropDownList)(li.FindControl("artDesignDropDownList"))).Visible = false;
							((LinkButton)(li.FindControl("manage"))).Visible = false;
							((DropDownList)(li.FindControl("position"))).Visible = false;
							((CheckBox)(li.FindControl("navigate"))).Visible = false;
							((DropDownList)(li.FindControl("moreItem"))).Visible = false;
							newsinfoDropDown.Visible = false;
							confirm((LinkButton)li.FindControl("del"), "你确定要删除“" + ((LinkButton)(li.FindControl("del"))).CommandArgument.ToString() + "”菜单及其所有的子菜单和栏目吗？？？");
							break;

						// Column rows show the position, navigate, template and art design
						// controls. They also turn the page into column mode: adding and mode
						// changes are disabled, and the template, preview and effect buttons
						// appear.
						case "栏目":
							
							int nid;
							int.TryParse(li.Cells[0].Text, out nid);
							GetData getData = new GetData();
							DataSet tds = getData.GetTemplateByMenuId(nid);
							int ntl = 0;
							if (tds.Tables[0].Rows.Count > 0) int.TryParse(tds.Tables[0].Rows[0]["templateId"].ToString(), out ntl);
							if (ntl == 58) moreItemdropDown.Enabled = false;
							((DropDownList)(li.FindControl("position"))).Visible = true;  
							((CheckBox)(li.FindControl("navigate"))).Visible = true;
							((DropDownList)(li.FindControl("moreItem"))).Visible = true;  
							((DropDownList)(li.FindControl("moreItem"))).Visible = true; 
							newsinfoDropDown.Visible = true;

							((LinkButton)(li.FindControl("artDesign"))).Visible = true;
							((DropDownList)(li.FindControl("artDesignDropDownList"))).Visible = true; 
							((LinkButton)(li.FindControl("manage"))).Visible = false;
							((LinkButton)(li.FindControl("insert"))).Visible = false;
							menu.Columns[4].Visible = true;
							menu.Columns[5].Visible = true;
							menu.Columns[8].Visible = true;
							menu.Columns[3].Visible = false;
							// The try block guards the stored values used to preselect the
							// position and template dropdowns; a bad cell leaves those dropdowns
							// at their defaults.
							try
							{
								dropDownValue((DropDownList)(li.FindControl("position")), li.Cells[12].Text.Trim());
								dropDown((DropDownList)li.FindControl("moreItem"), Convert.ToInt32(li.Cells[13].Text.Trim()));
								dropDown((DropDownList)li.FindControl("NewsInfoItemDropDownList"), Convert.ToInt32(li.Cells[15].Text.Trim()));
								//artDesignDropDown值赋合适： 取出artDesign.aspx 的图片，绑定栏目模板，看图片的值从而判断出合适的模板，赋值；
								ListItem li1 = new ListItem("自定义", "0");
								artDesignDropDown.Items.Insert(0, li1);

								// An empty grid cell renders as "&nbsp;". That value, and 0, leave
								// the inserted "自定义" option (value 0) selected.
								if (li.Cells[16].Text.Trim() != "&nbsp;" && Convert.ToInt32(li.Cells[16].Text.Trim()) != 0)
								{
									dropDown(artDesignDropDown, Convert.ToInt32(li.Cells[16].Text.Trim()));
								}
							}
							catch{}
							
							add.Enabled = false;
							this.mode.Enabled = false;
							//渲染模板按钮
							this.itemEdit.Visible = true;
							//预览,效果
							this.templatePreview.Visible = true;
							this.effect.Visible = true;

							confirm((LinkButton)li.FindControl("del"), "你确定要删除“" + ((LinkButton)(li.FindControl("del"))).CommandArgument.ToString() + "”项吗？？？");
                            // The dialog width defaults to 200 unless a position row's NumField
                            // matches this row's position; if several match, the last one wins.
                            string width = "200";
                            foreach (DataRow dr in positionDv.Table.Rows)
                            {
                                if (dr["NumField"].ToString() == li.Cells[12].Text.Trim())
                                {
                                    width = dr["itemWidth"].ToString();
                                }
                            }
							((LinkButton)(li.FindControl("artDesign"))).Attributes["onclick"] += this.artDesignItem(Convert.ToInt32(li.Cells[0].Text), width, li.Cells[1].Text, li.Cells[8].FindControl("artDesignDropDownList").ClientID);//li.Cells[8].Text控件名，在初始化不可取 设置为ID
							break;
						case "链接":
							((LinkButton)(li.FindControl("manage"))).Visible = false;
							((LinkButton)(li.FindControl("insert"))).Visible = false;
							((LinkButton)(li.FindControl("artDesign"))).Visible = false;
							((DropDownList)(li.FindControl("artDesignDropDownList"))).Visible = false;

							newsinfoDropDown.Visible = false;

							// The stored target suffix is removed so the name links to the bare
							// URL.
							string address = li.Cells[14].Text.Replace("target=_blank","");
							address = address.Replace("target=_self","");
							li.Cells[1].Text = webBase.ConvertString.url(li.Cells[1].Text, address, "_blank");
							confirm((LinkButton)li.FindControl("del"), "你确定要删除“" + ((LinkButton)(li.FindControl("del"))).CommandArgument.ToString() + "”项吗？？？");
							break;
					}
					#endregion

					#region mark
					PurviewUtility eu1 = new PurviewUtility();
					// For contribute classes, position and art design are locked and the art
					// design onclick script is cleared.
					if (eu1.IsContributeClass(Convert.ToInt32(li.Cells[0].Text)))
					{
						((DropDownList)(li.FindControl("position"))).Enabled = false;
						((LinkButton)(li.FindControl("artDesign"))).Enabled = false;
						((DropDownList)(li.FindControl("artDesignDropDownList"))).Enabled = false;
						((LinkButton)(li.FindControl("artDesign"))).Attributes.Clear();
					}
					#endregion
				}
			}
			
			menuNavDataBind();
		}
		#endregion

		#region mark 几个按钮操作
		//编辑/删除/插入/管理
		public void editMenu(Object sender, DataGridCommandEventArgs e)
		{
			if (flag == 0)
			{
				flag = 1;
			}
			else
			{
				flag = 0;
				return;
			}
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			this.pkId = pkId;
			string name = e.Item.Cells[1].Text;

			// The form is cleared before each command, so an edit always starts from a fresh form.
			revert();
			switch (e.CommandName)
			{
				case "edit":
					editRow(pkId);
					break;
					
				case "del":
					delRow(pkId, name);
					break;

				case "insert":
					insertItem(pkId, name);
					break;
				
				case "manage":
					manageItem(pkId, name);
					break;
			}
		}
		
		/// <summary>
		/// Builds the client script that opens the art design dialog. The name is URL-encoded, and
		/// the current parentId is passed through.
		/// </summary>
		private string artDesignItem(int pkId, string itemWidth, string name, string ClientName)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.MenuByPkId(parentId, 1000000);
			string url = "javascript:ShowDialog(" + pkId + "," + itemWidth + ",'" + Server.UrlEncode(name) + "'," + parentId + ",'"+ClientName+"');return false;";
			return url;
		}

		//编辑函数
		private void editRow(int pkId)
		{
			PurviewUtility eu = new PurviewUtility();
			if (eu.IsContributeClass(pkId))
			{
				this.contributeSelect.Visible = true;
				this.contributeSelect.Attributes["onclick"] = "javascript:selectContributeItem(" + pkId + ");return false;";
			}
			else
			{
				this.contributeSelect.Visible = false;
			}
			// The template code picks which big-class selector script the button runs; any other
			// code hides the button.
			string currentCode = eu.GetTemplateCodeByMenuId(pkId);
			if (currentCode.ToLower() == "latestnews" || currentCode.ToLower() == "newstop")
			{
				this.btnSelectBigClass.Attributes["onclick"] = "javascript:SelectBigClass(" + pkId + ");return false;";
				this.btnSelectBigClass.Visible = true;
			}
			else if (currentCode.ToLower() == "latestimagenews")
			{
				this.btnSelectBigClass.Attributes["onclick"] = "javascript:SelectImageNewsBigClass(" + pkId + ");return false;";
				this.btnSelectBigClass.Visible = true;
			}
			else if (currentCode.ToLower() == "articlestatistics")
			{
				this.btnSelectBigClass.Attributes["onclick"] = "javascript:SelectArticleStatistics(" + pkId + ");return false;";
				this.btnSelectBigClass.Visible = true;
			}
			else
			{
				this.btnSelectBigClass.Visible = false;
			}	

			if (currentCode.ToLower() == "contributestat" || currentCode.ToLower() == "contributetop")
			{
				this.ddlContributeSortType.Visible = true;
			}
			else
			{
				this.ddlContributeSortType.Visible = false;
			}

			revert();
			this.add.Visible = true;
			if (parentId == 0)
			{
				this.add.Enabled = false;
			}
			else
			{
				this.add.Enabled = true;
			}
			this.reset.Visible = true;
			this.commonPanel.Visible = true;
			this.modeText.Visible = false;
			this.mode.Visible = false;
			
			edit = true;
			this.pkId = pkId;
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.MenuByPkId(pkId, 10000);
			DataRow dr = ds.Tables["table"].Rows[0];
			// If the entry has a template that the sbwFunctionControle filter leaves out of the
			// template list, the form is reset and editing stops with an alert.
			DataSet dsTemplate = new GetData().GetTemplateByMenuId(Convert.ToInt32(dr["pkId"].ToString()));
            if (dsTemplate.Tables[0].Rows.Count > 0)
            {
				DataSet ddd = new GetData().Template();
                DataView dv = sbwFunctionControle.itemControle(new DataView(ddd.Tables["table"]));
                dv.RowFilter = "pkId=" + dsTemplate.Tables[0].Rows[0]["templateId"].ToString() + "";
			
                if (dv.Count == 0)
                {
                    this.revert();
                    this.alert("对不起，您所使用的是网站生成系统" + this.GetSbwVersion() + "。\\r\\n“" + dr["name"].ToString() + "”栏目不属于该版本，无法进行编辑！");
                    return;
                }
            }
			// The mode list is disabled during editing, which makes saveRow write the column
			// settings instead of modeId.
			modeChanged(dr["mode"].ToString().Trim());
			this.mode.Enabled = false;

			name.Text = dr["name"].ToString();
            remark.Text = dr["remark"].ToString();
			dropDown(this.mode, dr["mode"].ToString());
			this.subMenuPic.Value = dr["menuPic"].ToString();
			int i;
			switch (dr["mode"].ToString().Trim())
			{
				case "频道":
					if (parentId == 0) 
					{
						this.subMenuPanel.Visible = false;
					}
					else 
					{
						this.subMenuPanel.Visible = true;
					}
					if (this.subMenuPic.Value != "")
					{
						this.pic.InnerHtml = "<img src=\"" + HttpUtility.HtmlAttributeEncode(PathPrefix + "images/subMenuImage/" + subMenuPic.Value.ToString()) + "\" board=0>";
					}
					GetData gdit = new GetData();
					ds = gdit.MenuByParentId(pkId, 10000);
					dropDown(this.layoutTemplate, Convert.ToInt32(dr["layoutTemplateId"].ToString()));
					break;

				case "菜单":
					if (parentId == 0) 
					{
						this.subMenuPanel.Visible = false;
					}
					else 
					{
						this.subMenuPanel.Visible = true;
					}
					if (this.subMenuPic.Value != "")
					{
						this.pic.InnerHtml = "<img src=\"" + HttpUtility.HtmlAttributeEncode(PathPrefix + "images/subMenuImage/" + subMenuPic.Value.ToString()) + "\" board=0>";
					}
					break;
				
				case "栏目":
					this.subMenuPanel.Visible = false;

					this.recordNum.Text = dr["recorderNum"].ToString();
					this.columnNum.Text = dr["columnNum"].ToString();

					GetData itemData = new GetData();
					// Column count is shown only for the "download" code, and intercept settings
					// only for the listed news-like codes; an empty interceptNums shows as "10".
					DataSet itemDs = itemData.MenuById(Convert.ToInt32(dr["pkId"]));
					DataRow itemRow = itemDs.Tables[0].Rows[0];
					if (itemRow["code"].ToString() == "download")
					{
						this.column.Visible = true;
						this.columnNum.Visible = true;
					}
					else
					{
						this.column.Visible = false;
						this.columnNum.Visible = false;
					}

					if (itemRow["code"].ToString() == "news" || itemRow["code"].ToString().ToLower() == "medianews" 
						|| itemRow["code"].ToString().ToLower() == "latestnews" || itemRow["code"].ToString().ToLower() == "newstop"
                        || itemRow["code"].ToString().ToLower() == "special" || itemRow["code"].ToString().ToLower() == "nav"
                        || itemRow["code"].ToString().ToLower() == "tasks")
					{
						this.userIntercept.Checked = dr["userIntercept"].ToString() == "1" ? true : false;
						this.interceptNums.Text = dr["interceptNums"].ToString().Trim() != string.Empty ? dr["interceptNums"].ToString() : "10";
						this.userIntercept.Visible = true;
						this.interceptNums.Visible = true;
						this.lnums.Visible = true;
					}
					else
					{
						this.userIntercept.Visible = false;
						this.interceptNums.Visible = false;
						this.lnums.Visible = false;
					}

                    if (this.ddlContributeSortType.Visible == true)
                    {
                        try
                        {
                            // A stored sort type that is missing from the list falls back to "0".
                            this.ddlContributeSortType.SelectedValue = dr["contributeSortType"].ToString();
                        }
                        catch
                        {
                            this.ddlContributeSortType.SelectedValue = "0";
                        }
                    }
					break;
				
				case "链接":
					if (parentId == 0) 
					{
						this.subMenuPanel.Visible = false;
					}
					else 
					{
						this.subMenuPanel.Visible = true;
					}
					if (this.subMenuPic.Value != "")
					{
						this.pic.InnerHtml = "<img src=\"" + HttpUtility.HtmlAttributeEncode(PathPrefix + "images/subMenuImage/" + subMenuPic.Value.ToString()) + "\" board=0>";
					}
					// A stored "target=_blank" selects the second target option and is stripped
					// from the URL; "target=_self" is only stripped.
					this.target.SelectedIndex = -1;
					this.ipAddress.Text = dr["address"].ToString().Trim();
					if (this.ipAddress.Text.Trim() == "javascript:#")
					{
						this.ipAddress.Text = "";
					}

					i = this.ipAddress.Text.IndexOf("target=_blank", 0);
					if (i != -1)
					{
						this.ipAddress.Text = this.ipAddress.Text.Replace("target=_blank", "").Trim();
						this.target.SelectedIndex = 1;
					}
					else
					{
						this.ipAddress.Text = this.ipAddress.Text.Replace("target=_self", "").Trim();
					}
					this.getChannelLink();
					break;
			}
			// Edit mode ends with the button labelled "更改" and enabled.
			dropDown(this.grade, dr["grade"].ToString());
			add.Text = "更改";
			add.Enabled = true;
		}
	
		//删除函数
		private void delRow(int pkId, string name)
		{
			DeleteData dd = new DeleteData();
			dd.Menu(pkId);
			menuDataBind();
			this.SetOperationLog("系统菜单及栏目管理：删除系统菜单及栏目","操作成功","删除系统菜单及栏目："+ name);
		}

		//插入函数
		private void insertItem(int pkId, string name)
		{
			parentId = pkId;
			menuDataBind();
		}

		//管理函数
		private void manageItem(int pkId, string name)
		{			
			//渲染模板按钮
			this.itemEdit.Visible = true;
			//预览,效果
			this.templatePreview.Visible = true;
			this.effect.Visible = true;
			this.menu.Columns[4].Visible = true;
			this.add.Enabled = false;
			insertItem(pkId, name);
		}
		#endregion
		
		#region mark 还原
		/// <summary>
		/// Clears the form back to add mode: pkId 0, edit off, empty fields, record count "7". It
		/// then lets SetCommonPanelByMenuId decide which panels show for the current parent.
		/// </summary>
		private void revert()
		{
			this.pic.InnerHtml = "";
			this.subMenuPic.Value = "";
			add.Text = "添加";
			edit = false;
			pkId = 0;
			name.Text = null;
			this.remark.Text = null;
			mode.SelectedIndex = -1;
			grade.SelectedIndex = -1;
			ipAddress.Text = null;
			add.Enabled = true;
			mode.Enabled = true;
			this.recordNum.Text = "7";
			SetCommonPanelByMenuId(parentId);

		}
		#endregion
		
		#region mark reSet
		private void rewrite_Click(object sender, System.EventArgs e)
		{
			revert();
		}
		#endregion

		#region mark 保存表格内容
		/// <summary>
		/// Saves ordering, gate and the per-row dropdowns for every grid row. A non-numeric order
		/// stops the loop with an alert, so rows before it are already saved and later rows are
		/// not.
		/// </summary>
		protected void saveGrid_Click(object sender, System.EventArgs e)
		{
			foreach(DataGridItem dgi in menu.Items)
			{
				int pkId;
				DataSet ds = new DataSet();
				GetData gd = new GetData();
				ModifyData md = new ModifyData();
				pkId = Convert.ToInt32(dgi.Cells[0].Text.Trim());
				ds = gd.MenuByPkId(pkId, 10000);
				DataRow dr = ds.Tables["table"].Rows[0];
				try
				{
					dr["ordering"] = Convert.ToInt32(((TextBox)(dgi.FindControl("gridOrder"))).Text.Trim());
				}
				catch
				{
					this.alert("栏目顺序必须输入数值形数据！");
					return;
				}

				dr["gate"] = Convert.ToInt32(((DropDownList)(dgi.FindControl("gateGrid"))).SelectedItem.Value);

				if (dr["mode"].ToString() == "栏目")
				{
					dr["itemId"] = ((DropDownList)(dgi.FindControl("position"))).SelectedItem.Value;
					if (((CheckBox)(dgi.FindControl("navigate"))).Checked)
					{
						dr["navigate"] = 1;
					}
					else
					{
						dr["navigate"] = 0;
					}
					// On column rows the extension and news info dropdowns write layoutTemplateId
					// and displayRoot. A non-zero art design choice is also copied into the
					// entry's art design record through UpdateArtDesign.
					dr["layoutTemplateId"] = ((DropDownList)(dgi.FindControl("moreItem"))).SelectedItem.Value;	
					dr["displayRoot"] = ((DropDownList)(dgi.FindControl("NewsInfoItemDropDownList"))).SelectedItem.Value;					
					
					dr["artDesignTemplateId"] = ((DropDownList)(dgi.FindControl("artDesignDropDownList"))).SelectedItem.Value;
					this.UpdateArtDesign(pkId, Convert.ToInt32(((DropDownList)(dgi.FindControl("artDesignDropDownList"))).SelectedItem.Value));
				}
				// At the top level, the displayRoot dropdown overrides any value set above.
				if (parentId == 0 )
				{
					dr["displayRoot"] = ((DropDownList)(dgi.FindControl("displayRoot"))).SelectedItem.Value;
				}
				md.Menu(dr);
			}
			this.menuDataBind();
			this.SetOperationLog("系统菜单及栏目管理：保存表格内容","操作成功","");

		}
		#endregion

		
		#region mark 菜单导航单击响应
		/// <summary>
		/// A breadcrumb click makes the clicked id the current parent, rebinds, restores grid
		/// column 3, and hides the template buttons again.
		/// </summary>
		private void menuNav_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
		{
			if (e.CommandName == "nav")
			{
				parentId = Convert.ToInt32(((Label)e.Item.FindControl("menuPkIdName")).Text.Trim());
				menuDataBind();
				menu.Columns[3].Visible = true;
				revert();

				this.itemEdit.Visible = false;
				this.templatePreview.Visible = false;
				this.effect.Visible = false;
			}
		}
		#endregion
		
		#region mark 清空菜单
		/// <summary>
		/// Deletes every child of the current parent whose bigClassId is not -1; entries with -1
		/// are kept. The grid is rebound after each row, a failing row is skipped, and the deleted
		/// names are logged as a comma-led list.
		/// </summary>
		protected void Delete_Click(object sender, System.EventArgs e)
		{
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			
			ds = gd.MenuByParentId(parentId, 100000);
			DataView dvsss = new DataView();

			dvsss.Table = ds.Tables["table"];

			int pkId;
			string delItems = "";
			foreach(DataRowView drv in dvsss)
			{
				try
				{
					pkId = Convert.ToInt32(drv["pkId"]);

					if (Convert.ToInt32(drv["bigClassId"]) != -1)
					{
						DeleteData dd = new DeleteData();
						dd.Menu(pkId);
						delItems = delItems + "," + drv["name"].ToString();
					}
					menuDataBind();
				}
				catch{}
				
			}
			SetOperationLog("系统菜单及栏目管理：清空菜单","操作成功",delItems);

		}
		#endregion

		#region mark 栏目模板配置
		/// <summary>
		/// Opens the layout page in a 700 by 300 pop-up for the current parent and the selected
		/// layout template.
		/// </summary>
		protected void itemEdit_Click(object sender, System.EventArgs e)
		{
			pop("layout.aspx?parentId=" + parentId + "&layoutTemplateId=" + layoutTemplate.SelectedItem.Value, 700, 300);
			this.SetOperationLog("系统菜单及栏目管理：栏目选择","操作成功","");
		}
		#endregion
	
		#region mark 属性获得
		/// <summary>
		/// Id of the entry being edited, kept in ViewState across postbacks; 0 when unset, which
		/// saveRow treats as a new entry.
		/// </summary>
		protected override int pkId
		{
			get
			{
				if (ViewState["pkId"] != null)
				{
					return Convert.ToInt32(ViewState["pkId"]);
				}
				return 0;
			}
			set
			{
				ViewState["pkId"] = value;
			}
		}
		/// <summary>
		/// Current parent id, kept in ViewState; 0 is the top level and is also returned when
		/// nothing is stored.
		/// </summary>
		protected int parentId
		{
			get
			{
				if (ViewState["parentId"] != null)
				{
					return Convert.ToInt32(ViewState["parentId"]);
				}
				return 0;
			}
			set
			{
				ViewState["parentId"] = value;
			}
		}
		#endregion
		
		#region mark 菜单种类选择响应
		protected void mode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			modeChanged(this.mode.SelectedItem.Text);
		}
		/// <summary>
		/// Hides every mode-specific panel and then shows the one for the given mode. The sub-menu
		/// picture panel appears only below the top level, and link mode also reloads the channel
		/// list.
		/// </summary>
		private void modeChanged(string modeString)
		{
			this.commonPanel.Visible = true;
			this.modeText.Visible = true;
			this.mode.Visible = true;
			this.subMenuPanel.Visible = false;
			this.itemPagePanel.Visible = false;
			this.linkPanel.Visible = false;
			this.itemSetPanel.Visible = false;

			switch (modeString.Trim())
			{
				case "菜单":
					if (parentId != 0) this.subMenuPanel.Visible = true;
					else this.subMenuPanel.Visible = false;
					break;
				
				case "频道":
					if (parentId != 0) this.subMenuPanel.Visible = true;
					this.itemPagePanel.Visible = true;
					break;
				
				case "链接":
					if (parentId != 0) this.subMenuPanel.Visible = true;
					this.getChannelLink();
					this.linkPanel.Visible = true;
					break;

				case "栏目":
					this.itemSetPanel.Visible = true;
					break;
			}

		}
		#endregion
		
		#region mark 得到子频道message
		/// <summary>
		/// Reads the parent's layout template item count and item names. An empty result passes ""
		/// and 0 to GetRegionNamesDv.
		/// </summary>
		private DataView GetPositionDv(int menuId)
		{
			DataSet itemDs = new DataSet();
			GetData itemData = new GetData();
			itemDs = itemData.LayoutTemplateByMenuId(menuId);
			int itemNum = 0;
			string itemNames = "";
			if (itemDs.Tables["table"].Rows.Count != 0)
			{
				itemNum = Convert.ToInt32(itemDs.Tables["table"].Rows[0]["itemNum"].ToString());
				itemNames = itemDs.Tables["table"].Rows[0]["itemName"].ToString();
			}
			return this.GetRegionNamesDv(itemNames, itemNum);
		}
		#endregion


		#region mark 得到子频道的宽度
		/// <summary>
		/// Returns the width of the 1-based item slot parsed from the template item names. Any
		/// failure, such as no row or an index out of range, returns 200.
		/// </summary>
		private int GetItemWidth(int menuId, int itemNum)
		{
			try
			{
				DataSet itemDs = new DataSet();
				GetData itemData = new GetData();
				itemDs = itemData.LayoutTemplateByMenuId(menuId);
				string itemNames = itemDs.Tables["table"].Rows[0]["itemName"].ToString();
				int[] widthAr = this.getItemsWidth(itemNames);
				int width = widthAr[itemNum - 1];
				return width;
			}
			catch
			{
				return 200;
			}
		}
		#endregion
		
		#region mark 重选
		protected void Reset1_ServerClick(object sender, System.EventArgs e)
		{
			revert();
		}
		#endregion

		#region mark 查询子菜单模板
		/// <summary>
		/// Filters all layout templates by layoutTemplateType. The page uses 2 for the page-level
		/// list, 1 for the extension list and 0 for the news info list.
		/// </summary>
		private DataView getLayoutTemplateDv(int i)
		{
			DataSet ds1 = new DataSet();
			GetData gd1 = new GetData();
			ds1 = gd1.LayoutTemplate();
			//排除掉位置模板
			DataView dv = new DataView();
			dv.Table = ds1.Tables["table"];
			dv.RowFilter = "layoutTemplateType="+i;
			return dv;
		}
		#endregion

		#region mark 根据菜单是否有子菜单形成通用panel
		/// <summary>
		/// Sets the add/edit form for the given parent. At the top level, non-"admin" users with
		/// IsEqualAdmin not 1 cannot add. Under a "频道" parent the whole form is hidden.
		/// </summary>
		private void SetCommonPanelByMenuId(int menuId)
		{
			this.commonPanel.Visible = true;
			this.add.Visible = true;
			if (parentId == 0 && this.AdminName != "admin" && this.IsEqualAdmin!=1)
			{
				this.add.Enabled = false;
			}
			else
			{
				this.add.Enabled = true;
			}
			this.reset.Visible = true;
			this.modeText.Visible = true;
			this.mode.Visible = true;
			if (parentId != 0)
			{
				this.subMenuPanel.Visible = true;
			}
			else
			{
				this.subMenuPanel.Visible = false;
			}
			if (menuId != 0)
			{
				DataSet ds980 = new DataSet();
				GetData gd980 = new GetData();
				ds980 = gd980.MenuByPkId(menuId, 100000);
				string menuMode = ds980.Tables["table"].Rows[0]["mode"].ToString();
				if (menuMode == "频道")
				{
					this.commonPanel.Visible = false;
					this.subMenuPanel.Visible = false;
					this.add.Visible = false;
					this.reset.Visible = false;
					this.modeText.Visible = false;
					this.mode.Visible = false;
				}

				
			}
		}
		#endregion
		#region mark 得到频道菜单链接
		/// <summary>
		/// Fills the channel link list with all channels when readOthersAssign allows it, otherwise
		/// only with this admin's channels. A "无" option with value 0 is inserted first and
		/// selected.
		/// </summary>
		private void getChannelLink()
		{
			DataSet ds678 = new DataSet();
			GetData gd678 = new GetData();
			if (readOthersAssign()) //如果是管理员可以管理所有菜单和栏目
			{
				ds678 = gd678.MenuChannel();			
			}
			else //不是管理员则只能获得自身菜单和栏目
			{
				ds678 = gd678.MenuChannelByAdminId(AdminId);	
			}
			channelLink.DataSource = ds678;
			channelLink.DataBind();
			ListItem li = new ListItem();
			li.Text = "无";
			li.Value = "0";
			li.Selected = true;
			channelLink.Items.Insert(0,li);
		}
		#endregion

		#region mark 得到宽度数组
		protected int[] getItemsWidth(string itemNames)
		{
			Regex r = new Regex(@"300\?isArtDesign=[01]{1}@width=[0-9]+");
			Match m = r.Match(itemNames);
			int length = m.Length;
			int[] widthAr = new int[length];
			length = 0;
			string pattern = @"300\?isArtDesign=[01]{1}@width=";
			string replacement = "";

			while (m.Success)
			{
				foreach (Group g in m.Groups)
				{
					string ss = g.Value;
					ss = Regex.Replace(ss, pattern, replacement, RegexOptions.IgnoreCase);
					widthAr[length] = Convert.ToInt32(ss);
					length ++;
				}
				m = m.NextMatch();
			}
			return widthAr;
		}
		#endregion 得到宽度

		#region mark 文章
		/// <summary>
		/// 读取Template，加载templateId
		/// </summary>
		protected void UpdateArtDesign(int menuId, int templateId)
		{
			// Template 0 is the "自定义" option, so no template is applied.
			if(templateId == 0) 
				return;
			// Copies the template's values into data and data1, merges them into the menu's art
			// design row, and saves it through ModifyData.artDesign with the current parent.
			this.loadTemplate(templateId); //用于给Data和Data1赋值
			ModifyData ma = new ModifyData();
			DataRow dr = GetRow(menuId);
			dr = this.updateDow(dr, this.data, this.data1);
			dr["pkId"]=1;
			dr["menuId"]=menuId;
			ma.artDesign(dr,parentId, 0);
			this.close();
		}

		/// <summary>
		/// The order of names in imageVar and var is the contract between loadTemplate and
		/// updateDow, which pair values by position in the comma-joined strings.
		/// </summary>
		protected string imageVar = "leftTopFront,centerTopFront,centerTopBack,rightTopFront,leftMiddleFront,leftMiddleBack,item,centerMiddleBack,rightMiddleFront,rightMiddleBack,leftBottomFront,centerBottomFront,centerBottomBack,rightBottomFront,new,hot,top,topMoreInfo,bottomMoreInfo"; 
		protected string var = "centerTopFrontWidth,centerTopFrontHeight,centerTopFrontLink,leftVert,leftMiddleFrontWidth,leftMiddleFrontHeight,leftMiddleFrontLink,rightVert,rightMiddleFrontWidth,rightMiddleFrontHeight,rightMiddleFrontLink,fontPosition,color,size,space,font,bold,italic,topColor,middleColor,bottomColor,border,cellPad,cellSpace,brdrColor,centerTopBackHeight,middleTableBorderColor,middleTableBorderShow,releaseDateVar,releaseDepartmentVar,click,showTopMoreInfo,showBottomMoreInfo,name"; 

		protected string data = "";
		protected string data1 = "";
		/// <summary>
		/// 将模板Templade的属性传递给menu,字符串data, data1
		/// </summary>
		/// <param name="templateId"></param>
		private void loadTemplate(int templateId)
		{
			// Joins each "<name>ImageVar" column in imageVar order, keeping empty values as empty
			// slots. For example, "a.gif", "" and "b.gif" become "a.gif,,b.gif". Then it joins the
			// var columns the same way into data1.
			DataRow dr = this.GetArtDesignTemplateRow(templateId);
			Regex r = new Regex(",");
			string[] sa = r.Split(imageVar);
			string[] sa1 = r.Split(var);
			string DownloadUrl = PathPrefix + "images/subject/";
		
			for (int i=0;i<sa.Length;i++)
			{
				if (i == 0) 
				{
					if (dr[sa[i] + "ImageVar"].ToString() != "")
					{
						data =dr[sa[i] + "ImageVar"].ToString();
					}
					else
					{
						data ="";
					}
				}
				else 
				{
					if (dr[sa[i] + "ImageVar"].ToString() != "")
					{
						data = data + "," + dr[sa[i] + "ImageVar"].ToString();
					}
					else
					{
						data +=",";
					}
				}
			}

			for (int j=0;j<sa1.Length;j++)
			{
				if (j == 0) data1 = dr[sa1[j]].ToString();
				else data1 = data1 + "," + dr[sa1[j]].ToString();
			}
		}

		/// <summary>
		/// Splits the two strings on commas and writes each position back to the column of the same
		/// index. A value containing a comma would therefore shift every later position.
		/// "undefined" counts as missing: image columns then get "" (or 0 if "" is rejected),
		/// vertical alignments default to "middle", and centerTopBackHeight defaults to "24". An
		/// empty centerTopBackHeight also becomes "24".
		/// </summary>
		protected DataRow updateDow(DataRow row, string dataString, string dataString1)
		{
			Regex r = new Regex(",");
			string[] sa = r.Split(imageVar);
			string[] sa1 = r.Split(var);

			string[] fileName = r.Split(dataString);
			string[] propetiesValues = r.Split(dataString1);
			for(int i=0;i<sa.Length;i++)
			{
				if(fileName[i]!="undefined")
				{
					row[sa[i]+"imageVar"]=fileName[i];
				}
				else
				{
					try
					{
						row[sa[i]+"imageVar"]="";
					}
					catch
					{
						row[sa[i]+"imageVar"]=0;
					}
				}
			}
			for(int i=0;i<sa1.Length;i++)
			{
				if(sa1[i]=="centerTopBackHeight" && propetiesValues[i] =="")
				{
					propetiesValues[i] = "24";
				}
				if(propetiesValues[i]!="undefined")
				{
					
					row[sa1[i]] = propetiesValues[i];
				}
				else
				{
					try
					{
						switch(sa1[i])
						{
							case"":
								propetiesValues[i]=""; break;
							case "leftVert":
							case "rightVert":
								propetiesValues[i]="middle";break;
							case "centerTopBackHeight":
								propetiesValues[i]="24";break;
						}
						row[sa1[i]] = propetiesValues[i];
					}
					catch
					{
						row[sa1[i]]=0;
					}
				}
			}
			// The name is trimmed before the row is returned.
			row["name"] = row["name"].ToString().Trim();
			return row;
		}

		/// <summary>
		/// 获得该艺术设计的相关信息．
		/// </summary>
		/// <param name="pkId"></param>
		/// <returns></returns>
		protected DataRow GetArtDesignTemplateRow(int pkId)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.ArtDesignTemplateByPkId(pkId);
			DataRow dr;
			// Id 0 returns a new blank row built from the fetched table's schema; any other id
			// takes the first fetched row.
			if (pkId == 0)
			{
				dr = ds.Tables["table"].NewRow();
			}
			else
			{
				dr = ds.Tables["table"].Rows[0];
			}
			return dr;
		}
		protected DataRow GetRow(int menuId)
		{
			DataSet ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.ArtDesignByMenuId(menuId);
			DataRow dr;
			// As with templates, menu id 0 gives a new blank art design row, and any other id
			// takes the existing one.
			if (menuId == 0)
			{
				dr = ds.Tables["table"].NewRow();
			}
			else
			{
				dr = ds.Tables["table"].Rows[0];
			}
			return dr;
		}
		
		protected void Navigate_CheckedChanged(object sender, System.EventArgs e)
		{
		}
		
		#endregion
	}
}
