/*
 * Serves a code-behind page for listing and managing message-board entries of one category,
 * reached either through normal menu rights or with an "authority" query value that must equal the
 * MD5 hash of "hasEditRightsOn" plus the category id. On first load, Page_Load builds the
 * breadcrumb with menuNavDataBind and fills the paged grid with newsGridDataBind. Postback
 * handlers read the grid rows back to save, delete, move or redirect, and then redirect to this
 * page again so the grid is rebuilt. Category and menu ids come from query-string positions, not
 * names, through the bigClassId and menuId properties.
 */
namespace web.User 
{
	using System;
	using System.Data;
	using System.Configuration;
	using System.Web;
	using System.Web.Security;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using DataAccess;
	using web.Module;
	using webBase;

	public class manageMessageBoard : UserPageBase 
	{
		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.Label showPage;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.WebControls.Button ok;
        protected System.Web.UI.WebControls.Button btnMove;
        protected System.Web.UI.WebControls.HiddenField MoveTargetBigClassID;
        protected System.Web.UI.WebControls.HiddenField MoveTargetMenuID;
        protected System.Web.UI.WebControls.Button MoveSaveButton;
        protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Stays false unless authorizationUser sets it through its ref argument in Page_Load; it
        /// gates the add button and each row's edit link.
        /// </summary>
        private bool canManage;
        private bool _IsForward;

		protected void Page_Load(object sender, System.EventArgs e) 
		{
			ret = Request.Url.ToString();
            
			// The rights lookup is skipped when there is no menu or when the authority token
			// matches; a token visit leaves canManage false and relies on the per-row overrides in
			// newsGridDataBind instead.
			if ( menuId != 0 && Authority != FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5") )
			{
				authorizationUser(menuId,ref canManage);
			}

            delRubbishFiles();

            if (!IsPostBack)
            {
                // Binding needs a category id or a matching token; otherwise the visitor is sent
                // back to manageInfos.aspx. The session account id is stored only on this first,
                // non-postback load.
                if (bigClassId != 0 || Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                {
                    menuNavDataBind();
                    newsGridDataBind(currentPageIndex);
                    Session["AccountId"] = this.AccountID;
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");

                }

            }
            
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
            this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);

        }
        #endregion

        // 类2数据绑定
        private void newsGridDataBind(int currentPage) 
		{
			DataSet msg = new 	DataSet();
			DataSet ds = new 	DataSet();	
			GetData	getData = new GetData();
			GetData	gradeData	=	new GetData();

            try
            {
                //移动
                IC.InitAddButton(ok, MenuPurviewData);
                // Same as ok.Enabled && canManage, so the button can be switched off by missing
                // rights but never switched on here.
                ok.Enabled = ok.Enabled ? canManage : false;

                if (MenuPurviewData.CanDelete)
                {
                    btnMove.Enabled = true;
                    // The click runs client-side MoveSave with the template and menu ids, and
                    // "return false" stops the button from posting back. TemplateID queries the
                    // database each time it is read, and any failure there is swallowed by the
                    // surrounding catch.
                    btnMove.Attributes["onclick"] = "javascript:MoveSave(" + TemplateID.ToString() + ", " + menuId + ");return false;";

                }
                else
                {
                    btnMove.Enabled = false;
                }
            }
            catch (Exception)
            {
            }
			try 
			{
				// When the IsForward setting is missing, ToString on null throws and is caught, so
				// IsForward keeps its default false.
				IsForward = Boolean.Parse(ConfigurationSettings.AppSettings["IsForward"].ToString());			//内容回复
			}
			catch (Exception)
			{
			}
			ds = gradeData.Grade();
			dv = new DataView();
			dv.Table = ds.Tables["table"];
			// Keeps only grade rows whose pkId is at most the current GradeId; for example,
			// GradeId 3 keeps grades 1 to 3.
			dv.RowFilter = "pkId<=" + GradeId;
			if (ManageAll == 1)
			{
				if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
				{
					// With a matching token, both the page of rows and the total count used for
					// paging are narrowed to the forwarded account name.
					msg = getData.MessageBoardByBigClassIdAndForwardUser(GradeId,backGateId,bigClassId, currentPage, pageSize,AccountName);		//得到类2下的所有记录
				}
				else
					msg = getData.MessageBoardByBigClassId(GradeId,backGateId, bigClassId, currentPage, pageSize);		//得到类2下的所有记录


                if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                {
                    turnOverPage(currentPageIndex, ModifyData.MessageForwardUserCount(bigClassId,GradeId,GateId, "messageBoard", 0, AccountName), Config.pageSize, currentUrl, showPage);
                }
                else
				  turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId, "messageBoard", 0),Config.pageSize,currentUrl,showPage);			//计算总记录数，总页数				
			}
			else
			{				
				if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
				{
					msg = getData.MessageBoardByBigClassIdAndForwardUser(GradeId,backGateId,bigClassId, currentPage, pageSize,AccountName);		//得到类2下的所有记录
				}
				else
					msg = getData.MessageBoardByBigClassId(GradeId,backGateId, bigClassId, currentPage, pageSize);		//得到类2下的所有记录


                if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                {
                    turnOverPage(currentPageIndex, ModifyData.MessageForwardUserCount(bigClassId, GradeId, GateId, "messageBoard", 0, AccountName), Config.pageSize, currentUrl, showPage);
                }
                else
				  turnOverPage(currentPageIndex,ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId, "messageBoard", 0),Config.pageSize,currentUrl,showPage);			//计算总记录数，总页数				
			}
			
			DataView	dv1 = msg.Tables[0].DefaultView;

			// Each shown text column is passed through FilterJavaScript in the in-memory rows
			// before binding, so the grid never renders the raw stored values.
			foreach ( DataRowView rowView in dv1 )
			{
				rowView["title"]= FilterJavaScript(rowView["title"].ToString());    
				rowView["author"]= FilterJavaScript(rowView["author"].ToString()) ;				
				rowView["tel"]= FilterJavaScript(rowView["tel"].ToString());
				rowView["homePage"]= FilterJavaScript(rowView["homePage"].ToString());
				rowView["content"]= FilterJavaScript(rowView["content"].ToString());
				rowView["reContent"]= FilterJavaScript(rowView["reContent"].ToString());
                rowView["userName"] = FilterJavaScript(rowView["userName"].ToString());
			}

			newsGrid.DataSource = dv1;
			newsGrid.DataBind();


			foreach ( DataGridItem  row in newsGrid.Items )
			{
				// Cell 11 carries the row's stored grade and is used to preselect that row's grade
				// drop-down.
				base.dropDown( (DropDownList)row.FindControl("gradeDrop"),row.Cells[11].Text.Trim());
                ((HyperLink)row.FindControl("intactTitle")).ToolTip = ((HyperLink)row.FindControl("intactTitle")).Text;
                // The tooltip is set first so it keeps the full title. A title longer than 10
                // characters is cut to 9 plus "...", so a 14-character title shows as 12
                // characters.
                if (((HyperLink)row.FindControl("intactTitle")).Text.Length > 10)
                {
                    ((HyperLink)row.FindControl("intactTitle")).Text = ((HyperLink)row.FindControl("intactTitle")).Text.Substring(0, 9) + "...";
                }

				DropDownList Pass	=	(DropDownList)row.FindControl("pass");
				DropDownList IsTop	=	(DropDownList)row.FindControl("isTop");
                LinkButton Edit		=	(LinkButton)row.FindControl("edit");
                CheckBox Del		=	(CheckBox)row.FindControl("del");
                CheckBox Mov		=	(CheckBox)row.FindControl("mov");
                LinkButton Forward = (LinkButton)row.FindControl("forward");

				// An exception in any call here skips the remaining calls of this block only; the
				// next block still runs.
				try
                {
                    IC.InitStateDropDownList(Pass, Convert.ToInt32(Pass.SelectedValue), 1, MenuPurviewData);
                    IC.InitStateDropDownList(IsTop, Convert.ToInt32(IsTop.SelectedValue), 3, MenuPurviewData);
                    IC.InitEditLinkButton(Edit, MenuPurviewData);
                    IC.InitDelCheckBox(Del, MenuPurviewData);
                }
				catch(Exception)
				{
				}
				
				try
				{
					IC.InitDelCheckBox(Mov, MenuPurviewData);

					// 已回复
					if( ((Label)row.FindControl("ContentLabel")).Text.Trim() == "" )
					{
						row.Cells[5].Text = "未回复";
					}
					else
					{
						row.Cells[5].Text = "已回复";
					}
					Edit.Enabled = Edit.Enabled ? canManage : false;
				}
				catch(Exception)
				{
				}
                //转发
                if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                {
                    // In token mode, edit and delete are forced on per row while forwarding and
                    // the page-level buttons are turned off. These page-level settings run once
                    // per row, so with an empty grid they keep the values set earlier.
                    Edit.Enabled = true;
                    Del.Enabled = true;
                    Forward.Enabled = false;
                    save.Enabled = false;
                    cancel.Enabled = false;
                    ok.Enabled = false;
                    btnMove.Enabled = false;
                }			
            }			
		}

		//类7数据显示
		private void menuNavBuild( Int32 pkId ) 
		{
			// Walks up the menu tree one parent at a time: column 1 of the fetched row is the
			// parent id and column 2 is the name stored at menuSet[menuNum]. A parent id of 0 ends
			// the recursion. A chain longer than the 20 slots of menuSet would throw
			// IndexOutOfRangeException.
			DataSet ds = new DataSet();
			GetData getData = new GetData();
			ds = getData.MenuByPkId( pkId ,1000000);
			int bigClassId = Convert.ToInt32( ds.Tables["table"].Rows[0][1].ToString() );
			menuSet[menuNum] = ds.Tables["table"].Rows[0][2].ToString();
			if ( bigClassId == 0 )
				return;
			else
			{
				menuNum++;
				menuNavBuild( Convert.ToInt32( bigClassId ) );
			}
		}

		private void menuNavDataBind() 
		{
			menuSet = new string[20];
			menuNavBuild( menuId );
			// menuSet holds the chain from leaf to root, so it is reversed into root-first order.
			// For example, with menuNum 2, {leaf, parent, root} becomes {root, parent, leaf}.
			string[] menu = new string[menuNum + 1];

			for ( int k = 0; k < menuNum + 1 ; k++ )
			{
				menu[k] = menuSet[menuNum-k];
			}
			menuNav.DataSource = menu;
			menuNav.DataBind();
			int i = 0;
			// Items are created in data-source order, so the counter i lines up each item with
			// menu[i].
			foreach ( DataListItem row in menuNav.Items )
			{
				((Label)row.FindControl("menuName")).Text = menu[i];
				i++;
			}
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			string addUrl = PathPrefix + "user/addMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId ;
			Response.Redirect( addUrl );
		}

		protected void save_Click(object sender, System.EventArgs e)
		{
			int tempPkId;
			int isSecrecy;
			int pass;
			int grade;
			int isTop;
            int gate;
			string delStr = "";
            bool isDel;
            string title;

            // A row checked for deletion is deleted and its title added to the log text; any other
            // row has its five drop-down values written back.
            foreach (DataGridItem row in newsGrid.Items)
			{
                isDel = ((CheckBox)row.FindControl("del")).Checked;

                tempPkId = Convert.ToInt32(row.Cells[0].Text);
                title = ((HyperLink)row.FindControl("intactTitle")).Text;

                if (!isDel)
                {
                    pass = Convert.ToInt32(((DropDownList)row.FindControl("pass")).SelectedItem.Value);
                    isSecrecy = Convert.ToInt32(((DropDownList)row.FindControl("isSecrecy")).SelectedItem.Value);
                    grade = Convert.ToInt32(((DropDownList)row.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop = Convert.ToInt32(((DropDownList)row.FindControl("isTop")).SelectedItem.Value);
                    gate = Convert.ToInt32(((DropDownList)row.FindControl("gate")).SelectedItem.Value);
                    saveRow(tempPkId, isSecrecy, pass, grade, isTop, gate);
                }
                else
                {
                    delRow(tempPkId);
                    delStr = delStr + "<br>" + title;

                }
			}
            SetOperationLog("留言本管理：保存删除", "操作成功", "保存删除：" + delStr);

			// The first two query values are read by position, so the key "type" still feeds
			// bigClassId.
			string url = "manageMessageBoard.aspx?type="+bigClassId+"&menuId="+ menuId ;

			Response.Redirect(url);
		}

		/*	数据处理区域
		/——————————————————————————————*/
		//更新一行记录的信息
		private void saveRow( int pkId, int isSecrecy, int pass, int grade, int isTop , int gate ) 
		{
			// Fetches the stored row again by pkId, overwrites only these columns, and hands the
			// whole row to ModifyData.MessageBoard to persist. The pass value goes into the
			// "checked" column.
			GetData	getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.MessageBoardByPkId( pkId , GradeId, backGateId );
			DataRow dr = ds.Tables["table"].Rows[0];			//检索数据

			dr["isSecrecy"] = isSecrecy;
			dr["checked"] = pass;
			dr["gradeId"] = grade;
			dr["isTop"] = isTop;
            dr["gate"] = gate;

			ModifyData modifyData = new ModifyData();
			modifyData.MessageBoard( dr );
		}

		//删除一行记录及附件
		private void delRow( int pkId ) 
		{
			GetData	getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.MessageBoardByPkId( pkId , GradeId, backGateId );
			// The content is read before the record is deleted, so it can still be passed to
			// delRubbishFiles afterwards.
			DataRow dr = ds.Tables["table"].Rows[0];					//检索数据
			String content		=	dr["content"].ToString();						//文本内容
			
			DeleteData deleteData = new DeleteData();
			deleteData.MessageBoard( pkId );

			base.delRubbishFiles(content);
		}

		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 holds the record's pkId for every command.
			int pkId = Convert.ToInt32(e.Item.Cells[0].Text );
			string url;

			switch  ( e.CommandName ) 
			{
				case "edit":
                    // The current authority value is always carried to the edit page; when it
                    // matches the token, a second authority parameter with the computed hash is
                    // appended.
                    url = PathPrefix + "user/addMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId + "&authority=" + Authority;
                    if (Authority == FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5"))
                    {
                        
                        url += "&authority=" + FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn" + bigClassId, "MD5");
                    }
                    Session["edit"]=true;
					break;
				case "forward":
					url = PathPrefix + "user/forwardMessageBoard.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId ;
                    Session["forward"]=true;
					break;
				default:
					url = "";
					break;
			}
			Response.Redirect( url );
		}

        //信息撤销至指定栏目
        protected int TemplateID
        {
            get
            {
                GetData getData = new GetData();
                DataSet ds = new DataSet();
                ds = getData.GetTemplateByMenuId(this.menuId);
                DataRow dr = ds.Tables[0].Rows[0];
                return Convert.ToInt32(dr["templateId"]);
            }
        }

        protected void MoveSaveButton_Click(object sender, System.EventArgs e)
        {
            int tempPkId;
            bool isMove;

            int bci = 0;
            int mi = 0;

            // Both hidden fields are filled on the client. If either is not an integer, a script
            // alert is written, the browser goes back one step and nothing is moved.
            bool isOK1 = int.TryParse(MoveTargetBigClassID.Value.Trim(), out bci);
            bool isOK2 = int.TryParse(MoveTargetMenuID.Value.Trim(), out mi);

            if (!isOK1 || !isOK2)
            {
                Response.Write("<script>alert('对不起,您没有选择正确的目标栏目!');history.go(-1);</script>");
                return;
            }

            string moveStr = "";

            foreach (DataGridItem row in newsGrid.Items)
            {
                isMove = ((CheckBox)row.FindControl("mov")).Checked;
                tempPkId = Convert.ToInt32(row.Cells[0].Text);

                if (isMove)
                {
                    // The four-argument saveRow overload re-targets the record to the chosen
                    // category and menu, and appends its title to moveStr.
                    saveRow(tempPkId, bci, mi, ref moveStr);
                }
            }
            // An operation log entry is written only when at least one row was moved.
            if (moveStr != "")
            {
                SetOperationLog("留言信息管理：移动操作", "操作成功", "移动操作：" + moveStr);
            }

            string url = "managemessageBoard.aspx?type=" + bigClassId + "&menuId=" + menuId;
            Response.Redirect(url);
        }
        /// <summary>
        /// Loads the record by pkId, sets its bigClassId and MenuId, saves it through
        /// ModifyData.MessageBoard, and adds "&lt;br&gt;" plus its title to the caller's string.
        /// </summary>
        private void saveRow(int pkId, int bci, int mi, ref string str)
        {
            GetData getData = new GetData();
            DataSet ds = new DataSet();
            ds = getData.MessageBoardByPkId(pkId, GradeId, backGateId);
            DataRow dr = ds.Tables["table"].Rows[0];			//检索数据

            dr["bigClassId"] = bci;
            dr["MenuId"] = mi;

            ModifyData modifyData = new ModifyData();
            modifyData.MessageBoard(dr);
            str = str + "<br>" + dr["title"].ToString();
        }
		/*/—————————————————————————————
		//数据处理区域
		//*/

		//返回[bigClassId]
		protected int bigClassId 
		{
			get 
			{
				// Only a query string with 2, 3 or 5 entries is used, and the first value is taken
				// whatever its key. For example, "?bigClassId=4&menuId=9" gives 4, while any other
				// count gives 0.
				if ( Request.QueryString.Count == 2 || Request.QueryString.Count == 3 || Request.QueryString.Count == 5)					//对不同的传入参数作相应的处理
					return Convert.ToInt32( Request.QueryString[0] );
				else
					return 0;
			}
		}
		
		//返回[menuId]
		protected int menuId 
		{
			get 
			{
				if ( Request.QueryString.Count == 2 || Request.QueryString.Count == 3 || Request.QueryString.Count == 5)
				{
					Request.QueryString[1].ToString();
					return Convert.ToInt32( Request.QueryString[1] );
				}
				else
					return 0;
			}
		}

		//返回[currentPageIndex]
		protected int currentPageIndex 
		{
			// A missing or non-numeric currentPageIndex falls back to page 1.
			get 
			{
				try 
				{
					int i = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return i;
				}
				catch 
				{
					return 1;
				}
			}
		}

		//返回[currentUrl]
		private string currentUrl 
		{
			get 
			{
				// This is the base URL passed to turnOverPage; authority and accountName are
				// added, URL-encoded, only when an authority value is present.
				return PathPrefix + "user/manageMessageBoard.aspx?bigClassId=" 
					+ bigClassId 
					+ "&menuId=" 
					+ menuId
					+ (Authority != "" ? "&authority=" + Server.UrlEncode(Authority) + "&accountName=" + Server.UrlEncode(AccountName) : "");
			} 
		}

        /// <summary>
        /// 是否允许转发
        /// </summary>
        public bool IsForward
        {
            get { return _IsForward; }
            set { _IsForward = value; }
        }
        /// <summary>
        /// 判断是否编辑权限,如果为从主页的编辑跳转过来需称迂
        /// </summary>
        public string Authority
        {
            get
            {
                // A missing "authority" parameter makes ToString throw on null, which is caught
                // and turned into an empty string, so callers never receive null.
                try
                {
                    return (Request.QueryString["authority"].ToString());

                }
                catch (Exception)
                {
                    return "";
                }
            }

        }
        /// <summary>
        /// 跳转过来的帐号名称
        /// </summary>
        public string AccountName
        {
            get
            {
                // A missing accountName likewise becomes an empty string; this value narrows the
                // grid in token mode.
                try
                {
                    return (Request.QueryString["accountName"].ToString());

                }
                catch (Exception)
                {
                    return "";
                }
            }
        }
        public int AccountID
        {
            get 
            {
                // Reads the userId query value and returns 0 when it is missing or not numeric;
                // Page_Load copies it into Session["AccountId"].
                try
                {
                    return Convert.ToInt32(Request.QueryString["userId"].ToString());
                }
                catch (Exception)
                {
                    return 0;
                }
            }

        }


    }
}
