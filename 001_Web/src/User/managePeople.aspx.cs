/*
 * Lists the "people" entries of one big class and menu, both read by position from the query
 * string, above a breadcrumb of the menu path, and lets the user save states, delete, add, edit or
 * open reviews. Page_Load first calls authorizationUser, which fills canManage; that flag then
 * disables the add and edit controls and makes save_Click return without doing anything. With
 * ManageAll set to 1 the grid and page count cover every entry of the class, otherwise only the
 * user's own entries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using webBase;
using DataAccess;
using web.Module;

namespace web.User
{
    /// <summary>
    /// managePeople 的摘要说明。
    /// </summary>
    public class managePeople : UserPageBase
    {
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        public DataView dv;
        /// <summary>
        /// Filled by reference in authorizationUser on every request, postbacks included, before
        /// save_Click reads it.
        /// </summary>
        private bool canManage;
        protected System.Web.UI.HtmlControls.HtmlForm newsMange;
        protected web.Module.menuout MenuBack1;
        protected DataList menuNav;
        protected DataGrid peopleGrid;
        protected Label showPage;
        protected Button save;
        protected Button cancel;
        protected Button ok;
        protected void Page_Load(object sender, EventArgs e)
        {
            ret = Request.Url.ToString();
            authorizationUser(menuId, ref canManage);
            //删除垃圾文件
            base.delRubbishFiles();
            if (!IsPostBack)
            {
                // With no query string bigClassId is 0 and the visitor is sent to
                // manageInfos.aspx.
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                    peopleGridDataBind(currentPageIndex);
                }
                else
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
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
        
        ///<summary>
        ///设计器支持所需的方法 - 不要使用代码编辑器修改
        ///此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
            this.peopleGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.peopleGrid_ItemCommand);
        }
        #endregion

        private void peopleGridDataBind(int currentPage)
        {
            IC.InitAddButton(ok,MenuPurviewData);
            // Set after InitAddButton so a user without manage rights gets a disabled add button
            // whatever the permission data allows.
            ok.Enabled = canManage;
            DataSet myDataSet = new DataSet();
            DataSet gradeSet = new DataSet();
            GetData myGetData = new GetData();
            GetData gradeGetData = new GetData();
            gradeSet = gradeGetData.Grade();
            dv = new DataView();
            dv.Table = gradeSet.Tables["table"];
            dv.RowFilter = "pkId<="+GradeId;
            
            // ManageAll 1 lists and counts every entry of the class; any other value limits both
            // the list and the page count to this user's entries.
            if (ManageAll == 1)
            {
                myDataSet=myGetData.PeopleByBigClassId(GradeId, backGateId, bigClassId, currentPage, pageSize);
                turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, "people",0), webBase.Config.pageSize, currentUrl, this.showPage);
            }
            else
            {
                myDataSet = myGetData.PeopleByBigClassIdAndUserId(this.GradeId, this.backGateId, this.bigClassId, currentPage, pageSize, UserId);
                turnOverPage(currentPageIndex, DataAccess.ModifyData.newsBigClassIdCount(bigClassId, GradeId, GateId, UserId, "people"), webBase.Config.pageSize, currentUrl, this.showPage);
            }
            peopleGrid.DataSource = myDataSet;
            peopleGrid.DataBind();
            foreach (DataGridItem item in peopleGrid.Items)
            {
                // Cell 8 holds the row's grade, which selects the matching item in the grade
                // dropdown.
                base.dropDown((System.Web.UI.WebControls.DropDownList)item.FindControl("gradeDrop"),item.Cells[8].Text.Trim());
                ((HyperLink)item.FindControl("title")).ToolTip = ((HyperLink)item.FindControl("title")).Text;
                if (((HyperLink)item.FindControl("title")).Text.Length > 10)
                {
                    ((HyperLink)item.FindControl("title")).Text = ((HyperLink)item.FindControl("title")).Text.Substring(0, 9) + "...";
                }
                DropDownList pass = (DropDownList)item.FindControl("pass");
                DropDownList isTop = (DropDownList)item.FindControl("isTop");
                LinkButton edit = (LinkButton)item.FindControl("edit");
                CheckBox del = (CheckBox)item.FindControl("del");
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, MenuPurviewData);
                IC.InitStateDropDownList(isTop, Convert.ToInt32(isTop.SelectedValue), 3, MenuPurviewData);
                IC.InitEditLinkButton(edit, MenuPurviewData);
                IC.InitDelCheckBox(del, MenuPurviewData);
                // Set after InitEditLinkButton, so canManage false disables edit even when the
                // permission data would allow it.
                edit.Enabled = canManage;
            }
        }

        /// <summary>
        /// Walks up the menu tree: column 1 of the menu row is the parent ID and column 2 the name.
        /// Names are stored from the current menu upward into menuSet[0..menuNum], stopping at
        /// parent 0; paths deeper than 20 levels exceed the array.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet menuSet=new DataSet();
            GetData menuGetData=new GetData();
            menuSet=menuGetData.MenuByPkId(pkId,1000000);
            int id;
            id=System.Convert.ToInt32(menuSet.Tables["table"].Rows[0][1].ToString());
            this.menuSet[menuNum] = menuSet.Tables["table"].Rows[0][2].ToString();
            if(id==0)
                return;
            else{
                menuNum++;
                this.menuNavBuild(id);
            }
        }

        private void menuNavDataBind()
        {
            // Reverses the collected names so the root comes first; e.g. menuNum 2 with menuSet
            // [child, parent, root] gives [root, parent, child].
            this.menuSet=new string[20];
            this.menuNavBuild(menuId);
            string[] pageUrl;
            pageUrl=new string[menuNum+1];
            int i;
            for(i=0;i<(menuNum+1);i++)
            {
                pageUrl[i]=this.menuSet[menuNum-i];
            }
            this.menuNav.DataSource=pageUrl;
            this.menuNav.DataBind();
            int nameCount=0;
            foreach (DataListItem item in menuNav.Items)
            {	
                ((Label)item.FindControl("menuName")).Text=pageUrl[nameCount];
                nameCount=nameCount+1;
            }	        
        }

        protected void ok_Click(object sender, EventArgs e)
        {
            string jumpScript="addPeople.aspx?bigClassId="+this.bigClassId+"&menuId="+menuId;
            Response.Redirect(PathPrefix + "user/" + jumpScript);
        }

        protected void save_Click(object sender, EventArgs e)
        {
            // Users without manage rights post back to nothing: no change, no log, no redirect.
            if (!canManage)
                return;
            int pkId;
            int pass;
            int isTop;
            int grade;
            bool delCheck;
            int gate;
            string delStr="";
                
            foreach (DataGridItem item in peopleGrid.Items)
            {
                delCheck=((CheckBox)item.FindControl("del")).Checked;
                pkId=Convert.ToInt32(item.Cells[0].Text);
                string title = ((HyperLink)item.FindControl("title")).Text;
                if(!delCheck)
                {
                    pass=Convert.ToInt32(((DropDownList)item.FindControl("pass")).SelectedItem.Value);
                    grade=Convert.ToInt32(((DropDownList)item.FindControl("gradeDrop")).SelectedItem.Value);
                    isTop=Convert.ToInt32(((DropDownList)item.FindControl("isTop")).SelectedItem.Value);
                    gate=Convert.ToInt32(((DropDownList)item.FindControl("gate")).SelectedItem.Value);
                    saveRow(pkId,pass,grade,isTop,gate);
                }else
                {
                    delRow(pkId);
                    delStr = delStr + "<br>" + title;
                }
            }
            SetOperationLog("人物或事物介绍管理：保存删除", "操作成功", "保存删除：" + delStr);
            // The "type" key still works because bigClassId and menuId are read by position, not
            // by name.
            string jumpScript="managePeople.aspx?type="+this.bigClassId+"&menuId="+menuId;
            Response.Redirect(jumpScript);
        }

        /// <summary>
        /// Reloads the entry by pkId, sets passed, GradeId, isTop and gate, and writes the row back
        /// through ModifyData.people.
        /// </summary>
        private void saveRow(int pkId, int pass,int grade,int isTop,int gate)
        {
            GetData saveGetData=new GetData();
            DataSet saveSet=new DataSet();
            saveSet=saveGetData.PeopleByPkId(pkId,GradeId,backGateId);
            DataRow saveRow=saveSet.Tables["table"].Rows[0];
            saveRow["passed"]=pass;
            saveRow["GradeId"]=grade;
            saveRow["isTop"]=isTop;
            saveRow["gate"]=gate;
            ModifyData saveModifyData=new ModifyData();
            saveModifyData.people(saveRow);

        }

        private void delRow(int pkId)
        {
            DeleteData del = new DeleteData();
            del.People(pkId);
        }
        
        protected int bigClassId
		{
			get
			{
                // Reads the first query-string value whatever its key; a non-numeric value throws.
                if (this.Request.QueryString.Count != 0)
				    return Convert.ToInt32(this.Request.QueryString[0]);
                else
                    return 0;
			}
		}

		protected int menuId
		{
			get
			{
                // Reads the second query-string value by position; a query string with only one
                // value throws.
                if (this.Request.QueryString.Count != 0)
				    return Convert.ToInt32(this.Request.QueryString[1]);
                else
                    return 0;
			}
		}

		protected int currentPageIndex
		{
			get
			{
				try
				{
					int currentPageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return currentPageIndex;
				}
				catch
				{
					return 1;
				}
			}
		}
		private string currentUrl
		{
			get
			{
				return this.PathPrefix+"user/managePeople.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
			}
		}

        private void peopleGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            int pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string link;
            int choiceScript = 0;
            switch (e.CommandName)
            {
                case "edit":
                    link = PathPrefix + "user/addPeople.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + pkId;
                    Session["edit"] = true;
                    choiceScript = 1;
                    break;
                // The review command writes a script that opens manageReview.aspx in a new window
                // while this page keeps rendering; unknown commands leave choiceScript at 0 and do
                // nothing.
                case "review":
                    link = "<script>window.open('manageReview.aspx?newsId=" + pkId + "')</script>";
                    choiceScript = 2;
                    break;
                default: link = ""; break;
            }
            if (choiceScript == 1)
            {
                this.Response.Redirect(link);
            }
            if (choiceScript == 2)
            {
                this.Response.Write(link);
            }
        }

    }
}
