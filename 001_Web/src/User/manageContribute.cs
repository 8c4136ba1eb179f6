/*
 * Lists a user's contributions for one big class and menu in a paged grid, filtered by a state
 * kept in session. Page_Load checks permission. On first load it builds the breadcrumb and the
 * grid, or redirects to manageInfos.aspx when bigClassId is zero. newsGridDataBind picks a query
 * by purview role and state, then sets up each row's buttons from the purview of that row's own
 * menu. Row commands either redirect to the edit page or mark a contribution pending and rebind.
 * save_Click deletes checked rows, and the state drop-down writes the filter to session before
 * reloading the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using web.Module;
using System.Web.SessionState;
using DataAccess;


namespace web.User {
	public class manageContribute : UserPageBase {
	    protected menuout MenuBack1;
	    protected System.Web.UI.WebControls.DataList menuNav;
	    protected System.Web.UI.WebControls.DropDownList StateDropDownList;
	    protected System.Web.UI.WebControls.DataGrid newsGrid;
	    protected System.Web.UI.WebControls.Label showPage;
	    protected System.Web.UI.WebControls.Button save;
	    protected System.Web.UI.WebControls.Button ok;
	    protected System.Web.UI.WebControls.Button AuditMore;
	
	    protected string[] pageUrl;
	    protected string[] menuSet;
	    protected int menuNum;
	
	    public DataView dv;
	    private int recordCount;
	    /// <summary>
	    /// Stays false when menuId is 0, because authorizationUser is then not called; ok and edit
	    /// are then disabled.
	    /// </summary>
	    private bool canManage;
	    protected void Page_Load(object sender, System.EventArgs e) {
	        ret = Request.Url.ToString();
	        if (menuId != 0) {
	            authorizationUser(menuId, ref canManage);
	        }
	        // Runs on every request, postbacks included, before the first-load check.
	        delRubbishFiles();
	        if (!IsPostBack) {
	            if (bigClassId != 0) {
	                menuNavDataBind();
	                newsGridDataBind(currentPageIndex);
	                turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize,
	                    currentUrl, showPage);
	
	            } else {
	                Response.Redirect(PathPrefix + "user/manageInfos.aspx");
	            }
	        }
	    }
	
	    protected override void OnInit(EventArgs e) {
	        InitializeComponent();
	        base.OnInit(e);
	    }
	
	    private void InitializeComponent() {
	    }
	
	    private void newsGridDataBind(int currentPage) {
	        DataSet tmpldata = new DataSet();
	        DataSet ds = new DataSet();
	        DataAccess.GetData gd = new DataAccess.GetData();
	        
	        PurviewData purData = PurviewSet.GetPurView(menuId);
	
	        AuditMore.Visible = purData.CanAudit;
	        AuditMore.Attributes["onclick"] = "javascript:openCheckAllWin(" + bigClassId.ToString() +
	            "," + menuId.ToString() + ");return false;";
	
	        // Role 1 hides the add button when adding is not allowed; other roles see it disabled
	        // instead.
	        if (purData.Role==1) { //管理员
	            ok.Visible = purData.CanAdd;
	        } else { //非管理员
	            ok.Enabled = purData.CanAdd;
	        }
	        // Whatever the role, the add button is enabled only if it already was and the user can
	        // manage this menu.
	        ok.Enabled = ok.Enabled ? canManage : false;
	        
	        //新闻类别Dropdownlist初始化
	        InitControl ic = new InitControl(menuId);
	        ic.InitStateDropDownList(StateDropDownList, CurrentState, 1, purData);
	        // The value -1 matches CurrentState's fallback, so "all" means no state filter in the
	        // queries below.
	        StateDropDownList.Items.Insert(0, new ListItem("全部", "-1"));
	        StateDropDownList.Enabled = true;
	
	        //数据集初始化
	        if (purData.Role==1) {
	            if (CurrentState != -1) {
	                ds = gd.ContributeByMenuIdAndBigClassIdAndState(menuId, currentPage, pageSize,
	                    bigClassId, CurrentState, ref recordCount);
	            } else {
	                ds = gd.ContributeByMenuIdAndBigClassId(menuId, currentPage, pageSize,
	                    bigClassId, ref recordCount);
	            }
	        } else if (purData.Role==2) {
	            if (CurrentState != -1) {
	                ds = gd.ContributeByMenuIdAndBigClassIdAndUserIdAndState(menuId, currentPage, 
	                    pageSize, bigClassId, UserId, CurrentState, ref recordCount);
	            } else {
	                ds = gd.ContributeByMenuIdAndBigClassIdAndUserId(menuId, currentPage, pageSize,
	                    bigClassId, UserId, ref recordCount);
	            }
	        }
	        DataView dv = ds.Tables[0].DefaultView;
	        newsGrid.DataSource = dv;
	        newsGrid.DataBind();
	
	        //绑定自定义模版字段
	        foreach (DataGridItem dgi in newsGrid.Items) {
	            Label bcName = (Label)dgi.FindControl("lbBCName");
	            // Cells 7 and 8 hold the row's menu id and big class id, and cell 0 holds its
	            // pkId; the grid's column order must keep these positions.
	            int tmpMenuId = Convert.ToInt32(dgi.Cells[7].Text);
	            int tmpBigClassId = Convert.ToInt32(dgi.Cells[8].Text);
	            DataSet tmpbcds = new GetData().BigClassByPkId(tmpBigClassId);
	            // If the big class row is missing, the exception is swallowed and the label keeps
	            // its template text.
	            try {
	                bcName.Text = tmpbcds.Tables[0].Rows[0]["name"].ToString();
	            } catch {}
	
	            PurviewData tmpPurData = null; 
	            // Purview is taken per row from its own menu id, so buttons can differ between
	            // rows on one page.
	            tmpPurData = PurviewSet.GetPurView(menuId, tmpMenuId);
	            
	            InitControl icItem = new InitControl(menuId);
	
	            //截取新闻标题，
	            ((HyperLink)dgi.FindControl("intactTitle")).ToolTip = ((HyperLink)dgi.FindControl("intactTitle")).Text;
	            // The full title is kept as the tooltip first; titles over 30 characters are then
	            // cut to 30 plus "...". A 35-character title shows 30 characters and an ellipsis.
	            if (((HyperLink)dgi.FindControl("intactTitle")).Text.Length>30) {
	                ((HyperLink)dgi.FindControl("intactTitle")).Text = ((HyperLink)dgi.FindControl("intactTitle")).Text.Substring(0,30)+"...";
	            }
	            //初始化状态为可修改的DropDownList
	            DropDownList state = (DropDownList)dgi.FindControl("state");
	            icItem.InitStateDropDownList(state, tmpMenuId, 1, tmpPurData);
	
	            CheckBox del = (CheckBox)dgi.FindControl("del");
	            LinkButton edit = (LinkButton)dgi.FindControl("edit");
	            LinkButton audit = (LinkButton)dgi.FindControl("audit");
	            LinkButton contribute = (LinkButton)dgi.FindControl("contribute");
	            Label labelState = (Label)dgi.FindControl("LabelState");
	            // Shows the text of whichever state InitStateDropDownList left selected for this
	            // row.
	            labelState.Text = state.SelectedItem.Text;
	            
	            icItem.InitDelCheckBox(del, tmpPurData);
	            icItem.InitEditLinkButton(edit, tmpPurData);
	            audit.Enabled = tmpPurData.CanAudit;
	            LinkButton view = (LinkButton)dgi.FindControl("view");
	            icItem.InitViewLinkButtonInContributeClass(view, tmpMenuId, tmpPurData, Convert.ToInt32(dgi.Cells[0].Text));
	            // Submitting is only possible for rows whose menu id is 3 or 5.
	            if(tmpMenuId == 3 || tmpMenuId == 5) {
	                contribute.Enabled = true;
	            }
	            else {
	                contribute.Enabled = false;
	            }
	            // Role 2 shows the audit link only when auditing is allowed; role 1 hides the
	            // submit and view links entirely.
	            if (tmpPurData.Role == 2) {				// 非管理员
	
	                audit.Visible = tmpPurData.CanAudit;
	            } else if (tmpPurData.Role == 1) {	// 管理员
	                contribute.Visible = false;
	                view.Visible = false;
	            }
	
	            // The confirmation text warns that after submitting the item can no longer be
	            // edited or deleted.
	            if (contribute.Enabled) {
	                confirm(contribute, "投稿后不能再进行编辑和删除操作，确实要投稿吗？");
	            }
	
	            // Client-side handlers open a window for the row's pkId and return false, so no
	            // postback happens.
	            if (audit.Enabled) {
	                audit.Attributes["onclick"] = "javascript:openWin(" + dgi.Cells[0].Text.Trim() + ");return false;";
	            }
	            if (view.Enabled) {
	                view.Attributes["onclick"] = "javascript:openViewWin(" + dgi.Cells[0].Text.Trim() + ");return false;";
	            }
	            // Editing additionally requires canManage, just like the add button above.
	            edit.Enabled = edit.Enabled ? canManage : false;
	        }
	        // Called here so that a rebind after a submit command also refreshes the pager; on
	        // first load Page_Load calls it a second time.
	        turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize, currentUrl, showPage);
	
	    }
	
	    /// <summary>
	    /// Walks up the menu tree recursively. Each call stores column 2 (the name) in
	    /// menuSet[menuNum] and follows column 1 (the parent id) until it reaches 0. For menu 12
	    /// with parent 4, whose parent is 0, the result is menuSet = [name12, name4] and menuNum =
	    /// 1. menuSet holds 20 entries, so the depth is limited to 20.
	    /// </summary>
	    private void menuNavBuild(int pkId) {
	        DataSet ds = new DataSet();
	        int parentId;
	
	        DataAccess.GetData gd = new DataAccess.GetData();
	        ds = gd.MenuByPkId(pkId, 1000000);
	        parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
	        menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
	        if (parentId == 0) {
	            return;
	        }
	        menuNum++;
	        menuNavBuild(parentId);
	    }
	
	    private void menuNavDataBind() {
	        menuSet = new string[20];
	        menuNavBuild(menuId);
	        // Reverses the collected names so the root comes first; the example above gives
	        // [name4, name12].
	        string[] data = new string[menuNum + 1];
	        int i;
	        for (i = 0; i < (menuNum + 1); i++) {
	            data[i] = menuSet[menuNum - i];
	        }
	
	        menuNav.DataSource = data;
	        menuNav.DataBind();
	        int j=0;
	        // The labels are filled by position, so j follows the same order as the bound data
	        // array.
	        foreach (DataListItem dgi in menuNav.Items) {
	            Label L = (Label)dgi.FindControl("menuName");
			    L.Text = data[j];
			    j++;
	        }
	
	    }
	
	    protected void ok_Click(object sender, System.EventArgs e) {
	        string url = PathPrefix+"user/addContribute.aspx?bigClassId=" + 
	            bigClassId +"&menuId="+menuId + "&aa="+"1"+"&bb="+"2";
	        Response.Redirect(url);
	    }
	
	    protected void save_Click(object sender, System.EventArgs e) {
	
	        int pkId;
	        bool beChecked;
	        string str = "";
	        string title;
	
	        // Deletes every checked row and collects the titles, separated by <br>, for the
	        // operation log.
	        foreach (DataGridItem dgi in newsGrid.Items) {
	            beChecked = ((CheckBox)dgi.FindControl("del")).Checked;
	            pkId = Convert.ToInt32(dgi.Cells[0].Text);
	            title = ((HyperLink)dgi.FindControl("intactTitle")).Text;
	            if (beChecked) {
	                delRow(pkId);
	                str = str + "<br>" + title;
	            }
	        }
	        SetOperationLog("投稿管理：保存删除", "操作成功", "保存删除：" + str);
	
	        string url = "manageContribute.aspx?type=" + bigClassId +
	            "&menuId=" + menuId;
	        Response.Redirect(url);
	
	    }
	
	    /// <summary>
	    /// The content is read before the row is deleted so that delRubbishFiles can still be given
	    /// that text afterwards.
	    /// </summary>
	    private void delRow(int pkId) {
	        GetData gd = new GetData();
	        DataSet ds = new DataSet();
	        ds = gd.ContributeByPkId(pkId);
	        DataRow row = ds.Tables["table"].Rows[0];
	        string desc = row["content"].ToString();
	        DeleteData delData = new DeleteData();
	        delData.Contribute(pkId);
	        delRubbishFiles(desc);
	    }
	
	    protected void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e) {
	        int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
	        string url = "";
	        switch (e.CommandName) {
	            case "edit":
	                url = PathPrefix + "user/addContribute.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
	                // The session flag is set before the redirect so the edit page can read it.
	                Session["edit"] = true;
	                Response.Redirect(url);
	                break;
	            case "contribute":
	                ContributeByPkId(pkId);
	                break;
	            default:
	                url = "";
	                break;
	        }
	    }
	
	    private void ContributeByPkId(int pkId) {
	        DataSet ds = new GetData().ContributeByPkId(pkId);
	        DataRow row = ds.Tables[0].Rows[0];
	        row["state"] = 2; // 待审
	        new ModifyData().contribute(row);
	        // Rebinds at once so the row's state label and buttons reflect the new state.
	        newsGridDataBind(currentPageIndex);
	    }
	
	    private string currentUrl {
	        get {
	            return PathPrefix + "user/manageContribute.aspx?bigClassId=" +
	                bigClassId + "&menuId=" + menuId;
	        }
	    }
	
		/// <summary>
		/// Falls back to -1, meaning all states, when the session value is missing or not numeric.
		/// The filter persists across pages for the whole session.
		/// </summary>
		private int CurrentState {
	
			get {
				try {
					return Convert.ToInt32(Session["currentState"].ToString());
				} catch {
					return -1;
				}
			} 
	        set {
	            Session["currentState"]=value;
	        }
		}
	
	    /// <summary>
	    /// Stores the chosen state and then redirects instead of rebinding, so the list is rebuilt
	    /// on a fresh first load with the new filter.
	    /// </summary>
	    protected void StateDropDownList_SelectedIndexChanged(object sender, System.EventArgs e) {
	        
	        CurrentState = Convert.ToInt32(StateDropDownList.SelectedValue);
	        Response.Redirect(currentUrl);
	    }
		
	}
}
