/*
 * Shows one page of person or thing introductions that wait for audit by the logged-in user, and
 * lets the auditor set pass, grade, recommendation and gate for each row or tick rows for
 * deletion, then save them all at once. On first load it binds the grid, draws the pager from the
 * record count the query returns, and shows navigation links with the pending counts of the other
 * audited kinds. GetManageAllString turns the user's audit rights into one SQL condition, and
 * every auditing query here gets it, so the grid and the counts cover the same scope. Saving
 * writes each row and redirects back to this page, which then rebinds from the database.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using Coalesys.WebMenu;
using webBase;
using web.Module;

namespace web.User
{
    /// <summary>
    /// 待审核人物或事物介绍列表
    /// </summary>
    public class AuditingPeople : UserPageBase
    {
        protected menuout MenuBack1;
        protected HyperLink newsHyper;
        protected HyperLink messageHyper;
        protected HyperLink reviewHyper;
        protected HyperLink hyLink;
        protected HyperLink hyBoard;
        protected HyperLink hyLinkGang;
        protected DataGrid linkGrid;
        protected Label showPage;
        protected Button save;
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum;
        /// <summary>
        /// Grade rows whose pkId is at most the user's GradeId. The filter is applied each time the
        /// grid is bound.
        /// </summary>
        public DataView dv;
        /// <summary>
        /// Total number of matching rows. The people query fills it by ref in newsGridDataBind, and
        /// turnOverPage reads it afterwards.
        /// </summary>
        private int recordCount;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            //Put user code to initialize the page here
             ret=Request.Url.ToString();
            // Runs on every request, postbacks included.
            delRubbishFiles();//先删除垃圾文件
            if (!Page.IsPostBack)
            {

                // A UserId of 0 gets no list and is sent to the manage main page with count=0.
                if (UserId != 0)
                {
                    // Binding must come before the pager, because the query is what sets
                    // recordCount.
                    newsGridDataBind(currentPageIndex);//数据绑定
                    turnOverPage(currentPageIndex, recordCount, webBase.Config.pageSize, currentUrl, showPage);//翻页
                    initNav();
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageMain.aspx?count=0"); 
                }
            }
        }
		/// <summary>
		/// Each audit right whose ManageAll is 0 and whose menu is not a contribute class limits
		/// the user to their own rows in that menu, and every other right opens the whole menu. For
		/// example, menu 5 limited and menus 7 and 9 open, with UserId 42, gives "( (n.menuId=5 and
		/// n.usersId=42)  or (n.menuId in (7,9)))".
		/// </summary>
		private string GetManageAllString()
		{
			string menuIds = string.Empty;
			string plusStr = string.Empty;
			string keyStr = string.Empty;
			for(int i = 0; i < PurviewSet.AuditList.Count; i++)
			{
				PurviewData p = (PurviewData)PurviewSet.AuditList[i];
				if(p.ManageAll==0 && !PurviewSet.IsContributeClass(p.MenuId))
				{
					plusStr += " or (n.menuId=" + p.MenuId + " and n.usersId=" + UserId + ") ";
				}
				else
				{
					keyStr = keyStr + "," + p.MenuId;
				}
			}
			plusStr = plusStr.Trim();
			// Every piece starts with " or ", so after Trim only the first "or" must be removed to
			// get a valid expression.
			if (plusStr.StartsWith("or")) plusStr = plusStr.Remove(0,2);
			// keyStr is built as ",7,9", so its leading comma is dropped here.
			if (keyStr.StartsWith(",")) keyStr = keyStr.Remove(0,1);
			if(string.IsNullOrEmpty(plusStr))
			{
				if(string.IsNullOrEmpty(keyStr))
				{
					// An expression that is always false, so a user with no audit rights matches
					// no rows instead of all rows.
					menuIds = "1<>1";
				}
				else
				{
					menuIds = "n.menuId in (" + keyStr + ")";
				}
			}
			else
			{
				if(string.IsNullOrEmpty(keyStr))
				{
					menuIds = "(" + plusStr + ")";
				}
				else
				{
					menuIds = "(" + plusStr + " or (n.menuId in (" + keyStr + ")))";
				}
			}
			return menuIds;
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);
           
        }
        #endregion

        /// <summary>
        /// 绑定数据,添加修改权限
        /// </summary>
        /// <param name="currentPage"></param>
        private void newsGridDataBind(int currentPage)
        {
            DataSet ds = new DataSet();
              	DataSet gradeds=new DataSet();
            	GetData gd1=new DataAccess.GetData();
              GetData gd2=new DataAccess.GetData();
              gradeds = gd2.Grade();
              dv = new DataView();
              dv.Table = gradeds.Tables["table"];
              dv.RowFilter="pkId<="+GradeId;
              // Asks for one page of currentPage and pageSize rows, limited by the rights
              // condition, and receives the total match count through recordCount.
              ds=gd1.AuditingPeopleByUserId(GradeId,-1, GetManageAllString(),currentPage,pageSize,UserId,ref recordCount);
              linkGrid.DataSource = ds ; 
              linkGrid.DataBind() ; 
              // Leaves the page when there is nothing to audit or the user holds no audit rights.
              // Response.Redirect ends the response, so the row loop below does not run.
              if (recordCount == 0 || PurviewSet.AuditList.Count == 0)
              {
                Response.Redirect("manageMain.aspx");
              }
              //审核
              foreach (DataGridItem dgi in linkGrid.Items)
              {
                ((HyperLink)(dgi.FindControl("title"))).ToolTip=((HyperLink)(dgi.FindControl("title"))).Text;
                // Titles longer than 10 characters show their first 9 plus "...", and the tooltip
                // keeps the full text. A 12-character title becomes 9 characters plus "...", while
                // a title of exactly 10 characters stays as it is.
                if (((HyperLink)(dgi.FindControl("title"))).Text.Length > 10)
                {
                    ((HyperLink)(dgi.FindControl("title"))).Text = ((HyperLink)(dgi.FindControl("title"))).Text.Substring(0, 9) + "...";
                }

                DropDownList pass = (DropDownList)dgi.FindControl("pass");
                DropDownList top = (DropDownList)dgi.FindControl("isTop");
                LinkButton edit = (LinkButton)dgi.FindControl("edit");
                CheckBox del = (CheckBox)dgi.FindControl("del");

                // Cell 10 holds the row's menu id and cell 9 its big class id. When the user has
                // no purview for the menu, the first menu row of the big class is used instead.
                PurviewData myPurview = GetMenuPurviewData(Convert.ToInt32(dgi.Cells[10].Text.Trim()));
                if(myPurview == null)
                {
                  DataSet menuds=new DataSet(); 
                  menuds=new GetData().MenuByBigClassId(Convert.ToInt32(dgi.Cells[9].Text.Trim()));
                  int mnid = Convert.ToInt32(menuds.Tables[0].Rows[0]["pkId"]);
                  myPurview = GetMenuPurviewData(mnid);
                }
                IC.InitStateDropDownList(pass, Convert.ToInt32(pass.SelectedValue), 1, myPurview);
                IC.InitStateDropDownList(top, Convert.ToInt32(top.SelectedValue), 3, myPurview);
                IC.InitEditLinkButton(edit, myPurview);
                IC.InitDelCheckBox(del, myPurview);
            }
                  
     }

   
		/// <summary>
		/// Goes through every grid row in one pass. Ticked rows are deleted and the others are
		/// saved with the values picked in their four drop-downs. The titles of deleted rows are
		/// joined with "&lt;br&gt;" for the log, using the displayed text, which the bind may have
		/// shortened.
		/// </summary>
		protected void save_Click(object sender, System.EventArgs e)
		{		
			int pkId;
            int pass;
            int isTop;
            int gate;
            bool isDel;
			string delComment="";
			string title;
            foreach(DataGridItem dr in linkGrid.Items)
            {  
                isDel=((CheckBox)dr.FindControl("del")).Checked;
                // Cell 0 holds the row's pkId.
                pkId=Convert.ToInt32(dr.Cells[0].Text); //取出pkId
                title=((HyperLink)dr.FindControl("title")).Text;

                if(!isDel)
                {
                    pass=Convert.ToInt32(((DropDownList)dr.FindControl("pass")).SelectedItem.Value); //取出审核结果
                    int grade=Convert.ToInt32(((DropDownList)dr.FindControl("gradeDrop")).SelectedItem.Value); //取出审核结果
                    isTop=Convert.ToInt32(((DropDownList)dr.FindControl("isTop")).SelectedItem.Value); //取出推荐结果
                    gate=Convert.ToInt32(((DropDownList)dr.FindControl("gate")).SelectedItem.Value); //取出推荐结果
					saveRow(pkId,pass,grade,isTop,gate);
                }
                else
                {
                    delRow(pkId);
					delComment=delComment+"<br>"+title;
                }
            }
				// Writes one log entry after the loop, even when no row was deleted and delComment
				// is still empty.
				SetOperationLog("人物或事物介绍管理：保存删除","操作成功","保存删除："+delComment);
            // The URL carries only a and no currentPageIndex, so the reload shows page 1.
            string URLStr="AuditingPeople.aspx?a="+a;
            Response.Redirect(URLStr);
		}
        /// <summary>
    /// 保存修改
    /// </summary>
    /// <param name="pkId"></param>
    /// <param name="pass"></param>
    private void saveRow(int pkId, int pass,int grade,int isTop,int gate)
    {
	  GetData gd=new GetData() ;
      DataSet people = new DataSet();
	  // Loads the stored row under the user's GradeId and backGateId, changes its four audit
	  // columns, and hands that DataRow to ModifyData.
	  people=gd.PeopleByPkId(pkId,GradeId,backGateId) ;
      DataRow dr= people.Tables["table"].Rows[0] ; 
      dr["passed"]=pass;
      dr["GradeId"]=grade;
      dr["isTop"]=isTop;
      dr["gate"]=gate;
      ModifyData md=new ModifyData() ; 
      md.people(dr) ;
    }
     /// <summary>
     /// 删除
     /// </summary>
     /// <param name="pkId"></param>
    private void delRow(int pkId)
    {
      DeleteData dd=new DeleteData();
      dd.People(pkId);
    }

        /// <summary>
        /// The row's pkId, big class id and menu id are read from cells 0, 9 and 10. Only the
        /// "edit" command builds a target; any other command leaves the URL empty.
        /// </summary>
        private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
            int pkId;
			pkId = Convert.ToInt32(e.Item.Cells[0].Text); //取出pkId
			//获取大类、栏目编号
			string bigClassId=e.Item.Cells[9].Text; // 大类编号
			string menuId=e.Item.Cells[10].Text; //栏目编号
			string url="#";
			switch(e.CommandName)
			{
				case "edit": //执行编辑
					url=PathPrefix+"user/addPeople.aspx?bigClassId="+bigClassId+"&menuId="+menuId+"&pkId="+pkId;
					// Sets a session flag before moving to the edit form.
					Session["edit"]=true ; 
					break;
        default:
          url="";
          break;
			}
			Response.Redirect(url);
		}

        private void initNav()
        {
            // Each query asks for page 1 with a page size of 1 only to get its total through the
            // ref count. The returned DataSets are thrown away.
            int newsCount = 0, reviewCount = 0, messageCount = 0, linkCount = 0, peopleCount=0, boardCount=0, linkGangCount=0;
            DataSet ds = new DataSet() ; 
            GetData gd1 = new GetData();
            GetData gd2 = new GetData();

            ds = gd1.AuditingNewsByUserId(GradeId,-1, GetManageAllString(),1, 1,UserId,ref newsCount);
            ds=null;
            ds = gd2.AuditingReviewsByUserId(GradeId,-1, GetManageAllString(),1,1,UserId, ref reviewCount);
            ds=null;
            ds = new GetData().AuditingMessageBoardByUserId(GradeId,-1, GetManageAllString(), 1,1,UserId, ref messageCount);
            ds=null;
            ds = new GetData().AuditingLinkByUserId(GradeId,-1, GetManageAllString(), 1, 1,UserId, ref linkCount);
            ds = null;
            ds = new GetData().AuditingPeopleByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref peopleCount);
            ds = null;
            ds = new GetData().AuditingBoardByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref boardCount);
            ds = null;
            ds = new GetData().AuditingLinkGangByUserId(GradeId, -1, GetManageAllString(), 1, 1, UserId, ref linkGangCount);
            ds = null;
            
            // A link is made visible only for a non-zero count; otherwise it keeps the visibility
            // set in the markup.
            if (newsCount != 0)
            {
                newsHyper.Visible = true;
                newsHyper.Text = "您还有" + newsCount.ToString() + "条信息需要审核！";
            }
            if (reviewCount != 0)
            {
                reviewHyper.Visible = true;
                reviewHyper.Text = "您还有" + reviewCount.ToString() + "条信息的评论需要审核！";
            }
            if (messageCount != 0)
            {
                messageHyper.Visible = true;
                messageHyper.Text = "您还有" + messageCount.ToString() + "条留言需要审核！";
            }
            if (linkCount != 0)
            {
                hyLink.Visible = true;
                hyLink.Text = "您还有" + linkCount.ToString() + "条链接需要审核！";
            }
            if (boardCount != 0)
            {
                hyBoard.Visible = true;
                hyBoard.Text = "您还有" + boardCount.ToString() + "条公告需要审核！";
            }
            if (linkGangCount != 0)
            {
                hyLinkGang.Visible = true;
                hyLinkGang.Text = "您还有" + linkGangCount.ToString() + "条列表链接需要审核！";
            }
        }

        #region 属性
        /// <summary>
        /// 当前页码
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try 
                {
                    // A missing or non-numeric currentPageIndex throws, and the catch returns page
                    // 1. For example, "?currentPageIndex=abc" gives 1.
                    int a = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString()) ;
                        
                    return a ;
                }
                catch
                {
                    return 1 ; 
                }
            }
        }

        private string currentUrl
        {
            get
            {
                // Base URL for the pager and the save redirect, carrying a forward.
                return PathPrefix+"user/AuditingPeople.aspx?a="+a;
            }
        }

        private int a
        {
            get
            {
                try
                {
                    // Reads the first query-string value whatever its key, and returns 0 when it
                    // is missing or non-numeric. So "?currentPageIndex=2&a=3" gives 2, and the
                    // order of parameters matters.
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        #endregion

  
    }
}
