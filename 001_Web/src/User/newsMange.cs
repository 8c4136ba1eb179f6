/*
 * Lists the news items of one big class in a paged grid. Each row can have its state, grade, gate
 * and priority changed, can be deleted, or can be moved to another class and menu, and the list
 * can be filtered by a search term. Page_Load checks the user's rights for the menu and runs
 * delRubbishFiles. On first load it then builds the breadcrumb and the grid, or goes to
 * manageInfos.aspx when no bigClassId is given. bigClassId and menuId are read by position from
 * the query string, so every URL built here puts them first and second. The handlers end by
 * redirecting or writing script, so the page is rebuilt from the query string.
 */
namespace web.User {
  using System;
  using System.Data;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Web;
  using System.Web.UI;
  using DataAccess;
  using webBase;
  using Common;

  /// <summary>
  /// manageNews 的摘要说明。
  /// </summary>
  public class newsMange : UserPageBase {
    protected System.Web.UI.HtmlControls.HtmlForm Form1;

    protected web.Module.menuout MenuBack1;
    protected System.Web.UI.WebControls.DataList menuNav;
    protected System.Web.UI.WebControls.DataGrid newsGrid;
    protected System.Web.UI.WebControls.Label showPage;
    protected System.Web.UI.WebControls.TextBox SearchStrTextBox;
    protected System.Web.UI.WebControls.DropDownList SearchTypeSelectBox;
    protected System.Web.UI.WebControls.Button Search;
    protected String[] pageUrl;
    protected String[] menuSet;
    protected int menuNum;
    protected System.Web.UI.WebControls.Button save;
    protected System.Web.UI.WebControls.Literal MoveContainer;
    protected System.Web.UI.WebControls.Button cancel;
    protected System.Web.UI.WebControls.Button ok;
    protected System.Web.UI.WebControls.HiddenField MoveTargetBigClassID;
    protected System.Web.UI.WebControls.HiddenField MoveTargetMenuID;
    protected System.Web.UI.WebControls.Button MoveSaveButton;
    public DataView dv;
    /// <summary>
    /// Stays false unless Page_Load finds a non-zero menuId and authorizationUser sets it.
    /// Page_Load runs before click handlers on a postback, so the handlers see the value it set.
    /// </summary>
    bool canManage;


    protected void Page_Load(object sender, System.EventArgs e) {
      ret = this.Request.Url.ToString();
      if(menuId != 0) {
        authorizationUser(menuId, ref canManage);
      }
      // Runs on every request, postbacks included, before the IsPostBack check.
      delRubbishFiles();
      // Grid and breadcrumb are bound only on first load. On a postback the grid rows come back
      // from view state, so the handlers read the user's edits rather than fresh data.
      if(!this.IsPostBack) {
        if(bigClassId != 0) {
          menuNavDataBind();
          newsGridDataBind(currentPageIndex);
        } else {
          this.Response.Redirect(PathPrefix + "user/manageInfos.aspx");
        }
      }
    }

    protected override void OnInit(System.EventArgs e) {
      InitializeComponent();
      base.OnInit(e);
    }

    private void InitializeComponent() {
      this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
    }

    private void newsGridDataBind(int currentPage)    //manageNews页面的显示设置
    {
      // IC decides first from the menu rights, and the later check can only turn ok off. Both the
      // rights and canManage must allow it.
      IC.InitAddButton(ok, MenuPurviewData);

      // The move button is written as raw markup. Its visible attribute carries CanDelete as the
      // text True or False, and its click calls the client MoveSave with the template id, which
      // TemplateID reads from the database, and the menu id.
      MoveContainer.Text = @"<input type=""button"" value=""移 动"" visible=""" + MenuPurviewData.CanDelete.ToString() + @""" onclick=""MoveSave(" + TemplateID.ToString() + @", " + menuId + @");"" />";

      if(ok.Enabled)
        ok.Enabled = canManage;

      DataSet ds = new DataSet();
      DataSet ds1 = new DataSet();
      GetData gd = new GetData();
      GetData gd1 = new GetData();
      ds1 = gd1.Grade();
      // dv is public and keeps only grade rows whose pkId is at most the user's GradeId. For
      // example, GradeId 3 keeps pkId 1 to 3.
      dv = new DataView();
      dv.Table = ds1.Tables["table"];
      dv.RowFilter = "pkId<=" + GradeId;
      string searchStr = GenSearchStr(SearchType, SearchStr);
      // ManageAll 1 lists every user's news in the class, and any other value lists only the
      // current user's. The count passed to turnOverPage uses the same filter and search, so the
      // page links match the rows.
      if(ManageAll == 1) {
        ds = gd.NewsByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize, searchStr);
        turnOverPage(currentPageIndex, ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "news", 0, searchStr), webBase.Config.pageSize, this.currentUrl, this.showPage);
      } else {
        ds = gd.NewsByBigClassIdAndUserId(GradeId, backGateId, bigClassId, currentPage, pageSize, UserId, searchStr);
        turnOverPage(currentPageIndex, ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, UserId, "news", searchStr), webBase.Config.pageSize, this.currentUrl, this.showPage);
      }
      newsGrid.DataSource = ds;
      newsGrid.DataBind();

      foreach(DataGridItem myItem in newsGrid.Items) {
        Label Valid = (Label)myItem.FindControl("Valid");
        // A non-zero flag means the item is still valid, so the label is emptied and green. A zero
        // flag shows the red expiry marker.
        int isValid = Convert.ToInt32(Valid.Text);
        if(isValid != 0) {
          Valid.Text = "";
          Valid.Style.Value = "color:green";
        } else {
          Valid.Style.Value = "color:red";
          Valid.Text = "[过期]";
        }

        // Hands the row's gradeDrop list and the trimmed text of cell 14 to dropDown.
        this.dropDown((DropDownList)myItem.FindControl("gradeDrop"), myItem.Cells[14].Text.Trim());

        // When cell 15 is 0 the full title goes to the tooltip. A title longer than 13 characters
        // is cut to its first 12 plus "...", so a 20-character title shows 15 characters and a
        // 13-character title stays whole.
        if(Convert.ToInt32(myItem.Cells[15].Text.Trim()) == 0) {
          ((HyperLink)myItem.FindControl("intactTitle")).ToolTip = ((HyperLink)myItem.FindControl("intactTitle")).Text;
          if(((HyperLink)myItem.FindControl("intactTitle")).Text.Length > 13)
            ((HyperLink)myItem.FindControl("intactTitle")).Text = ((HyperLink)myItem.FindControl("intactTitle")).Text.Substring(0, 12) + "...";
        } else {
          string url = myItem.Cells[16].Text.Trim().ToLower();
          url = System.Text.RegularExpressions.Regex.Replace(url, @"http://currenturl/", this.PathPrefix + @"newsinfo.aspx?pkId=" + myItem.Cells[0].Text.Trim());
          url = System.Text.RegularExpressions.Regex.Replace(url, @"http://currenturl", this.PathPrefix + @"newsinfo.aspx?pkId=" + myItem.Cells[0].Text.Trim());
          url = System.Text.RegularExpressions.Regex.Replace(url, "currenturl", this.PathPrefix + @"newsinfo.aspx?pkId=" + myItem.Cells[0].Text.Trim());

          // A non-empty result is wrapped in a 156px single-line div that clips with an ellipsis.
          // The hyperlink then shows this markup and has no target of its own.
          if(url != "" && url != null)
            url = "<div style=\"width:" + 156 + "px; text-align:left; overflow:hidden; text-overflow:ellipsis; white-space:nowrap;\">" + url + "</div>";

          ((HyperLink)myItem.FindControl("intactTitle")).NavigateUrl = "";
          ((HyperLink)myItem.FindControl("intactTitle")).Text = url;
        }
        ((LinkButton)myItem.FindControl("review")).Attributes["onclick"] = "javascript:openWin(" + myItem.Cells[0].Text.Trim() + ");return false;";
        DropDownList pass = (DropDownList)myItem.FindControl("pass");
        DropDownList isTop = (DropDownList)myItem.FindControl("isTop");
        DropDownList isRecommand = (DropDownList)myItem.FindControl("isRecommand");
        LinkButton edit = (LinkButton)myItem.FindControl("edit");
        CheckBox del = (CheckBox)myItem.FindControl("del");
        CheckBox mov = (CheckBox)myItem.FindControl("mov");
        // The numbers 1, 3 and 2 tell IC which kind of state list it is setting up, and each list
        // gets its currently selected value.
        IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
        IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
        IC.InitStateDropDownList(isRecommand, Convert.ToInt32(isRecommand.SelectedValue), 2, MenuPurviewData);
        IC.InitEditLinkButton(edit, MenuPurviewData);
        IC.InitDelCheckBox(del, MenuPurviewData);
        // The move checkbox uses the delete rule, so moving needs the same right as deleting.
        IC.InitDelCheckBox(mov, MenuPurviewData);

        // Edit stays enabled only when IC allowed it and canManage is true.
        if(edit.Enabled)
          edit.Enabled = canManage;

        // Refills the search controls from the query string. This runs once per row, so it doesn't
        // run at all when the grid is empty.
        SearchStrTextBox.Text = HttpUtility.UrlDecode(SearchStr);
        SearchTypeSelectBox.SelectedValue = SearchType;
      }
    }

    /// <summary>
    /// Walks up the parent chain from pkId. Column 2 of the menu row is stored at menuSet[menuNum],
    /// and the walk stops when column 1, the parent, is 0. For menu 7 with parent 3 whose parent is
    /// 0, menuSet holds name7 then name3 and menuNum ends at 1.
    /// </summary>
    private void menuNavBuild(int pkId)   // 递归生成导航条上的信息
        {
      DataSet ds = new DataSet();
      GetData gd = new GetData();
      ds = gd.MenuByPkId(pkId, 1000000);
      int parentId = Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
      menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
      if(parentId == 0) {
        return;  // 递归结束
      }
      menuNum = menuNum + 1;   // 导航中所要显示的菜单个数
      menuNavBuild(parentId);   // 递归调用
    }
    private void menuNavDataBind() {
      // Twenty slots cap the chain at twenty levels, and menuNum must start at 0 for the walk.
      menuSet = new String[20];
      this.menuNavBuild(this.menuId);
      // Reverses the chain so the root comes first. In the example, menu is name3 then name7.
      String[] menu = new String[menuNum + 1];
      for(int i = 0; i < menuNum + 1; i++)
        menu[i] = menuSet[menuNum - i];
      menuNav.DataSource = menu;
      menuNav.DataBind();

      // DataList items follow the array order, so the same index fills each label.
      int j = 0;
      foreach(DataListItem myItem in menuNav.Items) {
        ((Label)myItem.FindControl("menuName")).Text = menu[j];
        j++;
      }
    }

    protected void ok_Click(object sender,System.EventArgs e) {
      string url;
      url=this.PathPrefix+"user/addNews.aspx?bigClassId="+this.bigClassId+"&menuId="+this.menuId+"&aa=1&bb=2";
      this.Response.Redirect(url);
    }

    /// <summary>
    /// Each row is either deleted, when del is checked, or saved with its list values and priority.
    /// Deleted titles are joined with &lt;br&gt; for the operation log.
    /// </summary>
    protected void save_Click(object sender,System.EventArgs e) {
      bool del;
      int pkId,passed,grade,isTop,gate,isRecommand;
      string deletedTitles = "";
      int priority;
      string title;

      foreach(DataGridItem myItem in newsGrid.Items) {
        del = ((CheckBox)myItem.FindControl("del")).Checked;
        pkId = Convert.ToInt32(myItem.Cells[0].Text);
        // On a postback this is the text set during binding, so it may be the shortened or wrapped
        // form.
        title = ((HyperLink)myItem.FindControl("intactTitle")).Text;
        if(!del) {
         
          isRecommand = Convert.ToInt32(((DropDownList)myItem.FindControl("isRecommand")).SelectedItem.Value);
          passed = Convert.ToInt32(((DropDownList)myItem.FindControl("pass")).SelectedItem.Value);
          grade = Convert.ToInt32(((DropDownList)myItem.FindControl("gradeDrop")).SelectedItem.Value);
          isTop = Convert.ToInt32(((DropDownList)myItem.FindControl("isTop")).SelectedItem.Value);
          gate = Convert.ToInt32(((DropDownList)myItem.FindControl("gate")).SelectedItem.Value);
          // A priority that isn't a number is saved as 0, because TryParse sets the out value to 0
          // on failure.
          Int32.TryParse(((TextBox)myItem.FindControl("Priority")).Text, out priority);
          saveRow(pkId, isRecommand, passed, grade, isTop, gate, priority);
        } else {
          delRow(pkId);
          deletedTitles = deletedTitles + "<br>" + title;
        }
      }
      SetOperationLog("新闻管理：保存删除", "操作成功", "保存删除：" + deletedTitles);
      // Only two parameters, which satisfies the positional rule, so bigClassId is read even
      // though the key is named type.
      string url = "manageNews.aspx?type=" + bigClassId + "&menuId=" + menuId;
      this.Response.Redirect(url);
    }

    
    /// <summary>
    /// Reloads the stored row, overwrites the editable fields and writes it back through
    /// ModifyData.news.
    /// </summary>
    private void saveRow(int pkId,int isRecommand,int pass,int grade,int isTop,int gate,int priority) {
      GetData gd = new GetData();
      DataSet ds = new DataSet();
      ds = gd.NewsByPkIdForOra(pkId, GradeId, backGateId);
      DataRow dr = ds.Tables["table"].Rows[0];
      dr["isRecommand"] = isRecommand;
      // AuditUserID is set only when the user may audit and the passed value changed. An
      // unreadable stored value becomes -1000, so any chosen value counts as a change.
      if(MenuPurviewData.CanAudit) {
        int h;
        try {
          h = Convert.ToInt32(dr["passed"]);
        } catch {
          h = -1000;
        }
        if(h != pass) {
          dr["AuditUserID"] = UserId;
        }
      }
      dr["passed"] = pass;
      dr["GradeId"] = grade;
      dr["isTop"] = isTop;
      dr["gate"] = gate;
      dr["Priority"] = priority;
      ModifyData md = new ModifyData();
      md.news(dr);
    }

    /// <summary>
    /// Reads the content before deleting, so delRubbishFiles still gets it after the row is gone.
    /// </summary>
    private void delRow(int pkId) {
      GetData gd = new GetData();
      DataSet ds = new DataSet();
      ds = gd.NewsByPkId(pkId, GradeId, int.MaxValue);
      DataRow dr = ds.Tables["table"].Rows[0];
      string content = dr["content"].ToString();
      DeleteData dd = new DeleteData();
      dd.News(pkId);
      delRubbishFiles(content);
    }

    /// <summary>
    /// Edit goes to addNews.aspx with Session["edit"] set. An empty cell 17 or a zero there edits
    /// this row. A non-zero value marks a copied item, which warns the user and then opens the item
    /// whose id is in cell 19. Review writes script that opens manageReview.aspx in a new window.
    /// </summary>
    private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e) {
      int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
      string url;
      int redirect = 0;
      switch(e.CommandName) {
        case "edit":    // 编辑
            // editNewsId为int型，如果为空抛出异常。
            if(e.Item.Cells[17].Text.Replace("&nbsp;", String.Empty).Trim() != String.Empty) {
                int editNewsId = Convert.ToInt32(e.Item.Cells[17].Text.Trim());
                
                if(editNewsId == 0) {
                    url = PathPrefix + "user/addNews.aspx?bigClassId=" + bigClassId
                            + "&menuId=" + menuId
                            + "&pkId=" + pkId
                            ;
                    Session["edit"] = true;
                    redirect = 1;
                } else {
                    // Writes script rather than redirecting, because a redirect would drop the
                    // alert before the user saw it.
                    this.Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
                    int oldNewsId = Convert.ToInt32(e.Item.Cells[19].Text);
                    url = "<script>location.href='" + PathPrefix + "user/addNews.aspx?bigClassId=" + bigClassId
                    + "&menuId=" + menuId
                    + "&pkId=" + oldNewsId
                    + "';</script>";
                    Session["edit"] = true;
                    this.Response.Write(url);
                }
            } else {
                url = PathPrefix + "user/addNews.aspx?bigClassId=" + bigClassId
                            + "&menuId=" + menuId
                            + "&pkId=" + pkId
                            ;
                Session["edit"] = true;
                redirect = 1;
            }
            break;

        case "review":    // 编辑评论
          url = @"<script>window.open('manageReview.aspx?newsId=" + pkId + @"')</script>";
          redirect = 2;
          break;
        default:
          url = "";
          break;
      }

      if(redirect == 1) {
        this.Response.Redirect(url);
      } else if(redirect == 2) {
        this.Response.Write(url);
      }
    }
    #region 属性
    /// <summary>
    /// Accepts only 2, 4 or 5 query parameters and takes the first. Search_Click sends four and the
    /// save and move redirects send two, while three parameters give 0 and so lead Page_Load to
    /// manageInfos.aspx.
    /// </summary>
    protected int bigClassId {
      get {
        if(this.Request.QueryString.Count == 2 ||
          this.Request.QueryString.Count == 4 ||
          this.Request.QueryString.Count == 5)
          return Convert.ToInt32(this.Request.QueryString[0]);
        else
          return 0;
      }
    }
    /// <summary>
    /// Queries the database on every read and uses the first template row for the menu. It throws
    /// if the menu has none.
    /// </summary>
    protected int TemplateID {
      get {
        GetData gd = new GetData();
        DataSet ds = gd.GetTemplateByMenuId(menuId);
        DataRow row = ds.Tables[0].Rows[0];
        return Convert.ToInt32(row["templateId"]);
      }
    }
    /// <summary>
    /// Same positional rule as bigClassId, taking the second parameter.
    /// </summary>
    protected int menuId {
      get {
        if(this.Request.QueryString.Count == 2 ||
          this.Request.QueryString.Count == 4 ||
          this.Request.QueryString.Count == 5) {
          String menuIdText = this.Request.QueryString[1].ToString();
          return Convert.ToInt32(this.Request.QueryString[1]);
        } else
          return 0;
      }
    }
    /// <summary>
    /// A missing key makes ToString throw on null, and that or any non-number falls back to page 1.
    /// </summary>
    protected int currentPageIndex {
      get {
        try {
          int t = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
          return t;
        } catch {
          return 1;
        }
      }
    }
    /// <summary>
    /// Base URL for the page links. It carries the search parameters so that paging keeps the
    /// filter.
    /// </summary>
    private string currentUrl {
      get {
        return PathPrefix + "user/manageNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId
              + "&searchStr=" + this.SearchStr
              + "&searchType=" + this.SearchType;
      }
    }

    protected void MoveSaveButton_Click(object sender,System.EventArgs e) {
          int pkId;
          bool del;
          int tmp1 = 0;
          int tmp2 = 0;
          // The move runs three checks in order: rights on this menu, target ids that parse as
          // integers, and rights on the target menu. Each failure alerts, steps back in history
          // and returns before any row changes.
          if(!canManage || !MenuPurviewData.CanDelete) {
              this.Response.Write("<script>alert('对不起,您没有权限执行此操作!');history.go(-1);</script>");
              return;
          }
          bool r1 = Int32.TryParse(MoveTargetBigClassID.Value.Trim(), out tmp1);
          bool r2 = Int32.TryParse(MoveTargetMenuID.Value.Trim(), out tmp2);
          if(!r1 || !r2) {
              this.Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
              return;
          }
          bool targetCanManage = false;
          authorizationUser(tmp2, ref targetCanManage);
          if(!targetCanManage) {
              this.Response.Write("<script>alert('对不起,您没有权限执行此操作!');history.go(-1);</script>");
              return;
          }
          
          string str = "";
          foreach(DataGridItem myItem in newsGrid.Items) {
              del = ((CheckBox)myItem.FindControl("mov")).Checked;
              pkId = Convert.ToInt32(myItem.Cells[0].Text);
              if(del) {
                  // Calls the four-argument overload, which moves the row and appends its title to
                  // str.
                  this.saveRow(pkId, tmp1, tmp2, ref str);
              }
              
          }
          // Logs only when at least one row was moved.
          if(str != "")
              SetOperationLog("新闻管理：移动操作", "操作成功", "移动操作：" + str);
          string url = @"manageNews.aspx?type=" + bigClassId + "&menuId=" + menuId;
          this.Response.Redirect(url);

    }

    /// <summary>
    /// Sets the row's class and menu to the target, writes it back and appends its stored title to
    /// str.
    /// </summary>
    private void saveRow(int pkId, int bci, int mi, ref string str) {
        GetData gd = new GetData();
        DataSet ds = new DataSet();
        ds = gd.NewsByPkIdForOra(pkId, GradeId, backGateId);
        DataRow dr = ds.Tables["table"].Rows[0];
        dr["bigClassId"] = bci;
        dr["menuId"] = mi;
        ModifyData md = new ModifyData();
        md.news(dr);
        str = str + "<br>" + dr["intactTitle"].ToString();
    }
    #endregion

    #region Search
    /// <summary>
    /// Redirects rather than rebinding, so the filter lives in the URL. The text is encoded here
    /// and decoded in GenSearchStr and for the textbox.
    /// </summary>
    protected void Search_Click(object sender, System.EventArgs e) {
      string searchType = SearchTypeSelectBox.SelectedValue;
      string searchStr = SearchStrTextBox.Text.Trim();
      Response.Redirect(this.PathPrefix + "user/manageNews.aspx?bigClassId=" + bigClassId
        + "&menuId=" + menuId + "&searchType=" + searchType + "&searchStr=" + HttpUtility.UrlEncodeUnicode(searchStr));
    }

    /// <summary>
    /// 生成查询条件
    /// </summary>
    /// <param name="searchType"></param>
    /// <param name="searchStr"></param>
    /// <returns></returns>
    private String GenSearchStr(string searchType, string searchStr) {
      // An empty search gives no filter. For userName, the first user with that name gives " and
      // usersId = N", and -1 is used when no user matches, so no rows come back. Any other type
      // must be word characters and one of the dropdown values, or no filter is made. Quotes in
      // the text are doubled, so title and a'b give " and title like '%a''b%'".
      if(searchStr.Trim().Length == 0)
        return "";
      else {
        searchStr = HttpUtility.UrlDecode(searchStr);
        if(SearchType == "userName") {
          GetData gd = new GetData();
          DataSet ds = gd.UsersByName(searchStr);
          if(ds.Tables[0].Rows.Count > 0)
            searchStr = ds.Tables[0].Rows[0]["pkId"].ToString();
          else
            searchStr = "-1";
          return " and usersId = " + searchStr;
        } else {
          if(searchType == null || !System.Text.RegularExpressions.Regex.IsMatch(searchType, @"^\w+$"))
            return "";
          if(SearchTypeSelectBox.Items.FindByValue(searchType) == null)
            return "";
          return " and " + searchType + " like '%" + searchStr.Replace("'", "''") + "%'";
        }
      }
    }

    /// <summary>
    /// A missing key makes Trim throw on null, which is caught and gives an empty string.
    /// </summary>
    private String SearchType {
      get {
        try {
          return Request.QueryString["searchType"].Trim();
        } catch {
          return "";
        }
      }
    }
    /// <summary>
    /// Same fallback as SearchType. The value stays URL-encoded until GenSearchStr or the textbox
    /// decodes it.
    /// </summary>
    private String SearchStr {
      get {
        try {
          return Request.QueryString["searchStr"].Trim();
        } catch {
          return "";
        }
      }
    }
    #endregion

  }
}
