/*
 * Lists the text-link groups of one category for the signed-in user, lets rows be edited inline or
 * deleted in bulk, and hands rows off for detail editing. Page_Load sets the user's rights into
 * canManage before any binding. On a first visit it builds a breadcrumb by walking up the menu
 * parents and binds one page of groups. save_Click writes or deletes each grid row, then reloads
 * the page with a GET so the grid is bound again from stored data. Row commands and the add button
 * redirect to addLinkGroup.aspx or manageLinkGang.aspx, passing the same category and menuId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;

using DataAccess;
using webBase;
using web.Module;

using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.User
{
    /// <summary>
    /// manageLinkGroup 的摘要说明。
    /// </summary>
    public class manageLinkGroup : UserPageBase
    {
        protected string[] pageUrl;
        /// <summary>
        /// Holds breadcrumb names from the current menu upward and is filled by menuNavBuild.
        /// menuNavDataBind sizes it to 20, so the chain can hold at most 20 levels.
        /// </summary>
        protected string[] menuSet;
        /// <summary>
        /// Index of the last filled menuSet slot. It starts at 0 and goes up once per parent level,
        /// so after the walk it equals the depth minus one.
        /// </summary>
        protected int menuNum=0;
        /// <summary>
        /// Grades whose pkId does not exceed the user's GradeId; it is set again on each grid bind.
        /// </summary>
        public DataView dv;
        /// <summary>
        /// Set by authorizationUser in Page_Load. When false, save_Click does nothing and the add
        /// and per-row edit buttons are disabled.
        /// </summary>
        bool canManage=false;
        protected HtmlForm newsMange;
        protected menuout MenuBack1;
        protected DataList menuNav;
        protected DataGrid linkGroupGrid;
        protected Label showPage;
        protected Button save;
        protected Button cancel;
        protected Button ok;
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
            this.linkGroupGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGroupGrid_ItemCommand);

        }
        #endregion

        /// <summary>
        /// Read by position, not by name: it is the first query-string value, which currentUrl and
        /// the redirects write as type. It returns 0 when there is no query string, and Page_Load
        /// then redirects to manageInfos.aspx.
        /// </summary>
        protected Int32 bigClassId
        {
            get
            {
                if(Request.QueryString.Count!=0)
                    return(Convert.ToInt32(Request.QueryString[0]));
                return 0;
                
            }
        }
        /// <summary>
        /// Second query-string value by position, so links must keep type before menuId. It returns
        /// 0 when there is no query string.
        /// </summary>
        protected Int32 menuId
        {
            get
            {
                if(Request.QueryString.Count!=0)
                    return(Convert.ToInt32(Request.QueryString[1]));
                return 0;
            }
        }

        /// <summary>
        /// 1-based page number from the currentPageIndex parameter. A missing parameter (ToString
        /// on null) or non-numeric text falls into the catch and gives 1.
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int i=Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return i;
                }
                catch
                {
                    return 1; 
                }
            }
                
        }


        /// <summary>
        /// The page's own address with type and menuId but no page number; turnOverPage receives it
        /// together with currentPageIndex.
        /// </summary>
        private string currentUrl
        {
            get
            {
                return PathPrefix + "user/manageLinkGroup.aspx?type="+bigClassId+"&menuId="+menuId;
                
                
            }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            ret = Request.Url.ToString();
            // The authorization runs on every request, postbacks included, so canManage is already
            // set when save_Click checks it.
            authorizationUser(menuId, ref canManage);
            delRubbishFiles();
            if(!Page.IsPostBack)
            {
                // A first visit without a category has nothing to list, so it is sent to
                // manageInfos.aspx.
                if(this.bigClassId!=0)
                {
                    this.menuNavDataBind();
                    this.LinkGroupGridDataBind(currentPageIndex);
                }
                else
                    Response.Redirect(PathPrefix+"user/manageInfos.aspx");
            }
        }



        /// <summary>
        /// Recursively walks from pkId up to the root: column 1 of the menu row is the parent id
        /// and column 2 is the name. Example: menu 7 has parent 3, whose parent is 0. The walk
        /// stores name7 in slot 0, bumps menuNum to 1, stores name3 in slot 1 and stops. The menu
        /// row is expected to exist, and menuNum must be 0 on the first call.
        /// </summary>
        private void menuNavBuild(int pkId)
        {
            DataSet dsTemp=new DataSet();
            int fatherId;


            DataAccess.GetData GD=new DataAccess.GetData();
            dsTemp=GD.MenuByPkId(pkId,1000000);
            fatherId=Convert.ToInt32(dsTemp.Tables["table"].Rows[0].ItemArray[1].ToString());
            menuSet[menuNum]=dsTemp.Tables["table"].Rows[0].ItemArray[2].ToString();
            if(fatherId==0)
                return;
            else
            {
                menuNum++;
                menuNavBuild(fatherId);
            }
        }

        private void menuNavDataBind()
        {
            //构建路径条对象
            //through the loop ,make up your mind to the size of the array
            menuSet=new string[20];
            menuNavBuild(this.menuId);
            // Reverses the collected names so the root comes first. With menuNum 1 from that
            // example, top[0] is menuSet[1] and top[1] is menuSet[0].
            string[] menuNavArrayTop=new string[menuNum+1];
            for(int i=0;i<menuNum+1;i++)
            {
                menuNavArrayTop[i]=menuSet[menuNum-i];
            }

            this.menuNav.DataSource=menuNavArrayTop;
            menuNav.DataBind();

            int j=0;
            // Items follow the DataSource order, so j pairs each item with the matching array
            // entry for its menuName label.
            foreach (DataListItem myDataListItem in menuNav.Items)
            {
                ((Label)myDataListItem.FindControl("menuName")).Text=menuNavArrayTop[j];
                j++;
            }
        }


        /// <summary>
        /// Binds one page of link groups. Users with ManageAll equal to 1 see every group in the
        /// category; others see only the groups for their UserId. turnOverPage gets the matching
        /// total count, so the page links fit the list the user can see.
        /// </summary>
        private void LinkGroupGridDataBind(int currentPage)
        {
            IC.InitAddButton(this.ok,MenuPurviewData);
            // The add button stays enabled only if both the menu permission setup and canManage
            // allow it.
            ok.Enabled=ok.Enabled?canManage:false;

            DataSet ds=new DataSet();
            DataSet gradeDs=new DataSet();
            
            GetData GD=new GetData();
            GetData GD1=new GetData();

            gradeDs=GD1.Grade();
            dv=new System.Data.DataView();

            dv.Table=gradeDs.Tables["table"];
            dv.RowFilter="pkId<="+GradeId;
            
            #region 取得新闻数据
            if(ManageAll==1)
            {
                ds=GD.LinkGroupByBigClassId(GradeId,backGateId,currentPage,pageSize,this.bigClassId);
                turnOverPage(currentPageIndex,DataAccess.ModifyData.newsBigClassIdCount(this.bigClassId,GradeId,GateId,"linkGroup",0),webBase.Config.pageSize,this.currentUrl,showPage);
            }
            else
            {
                ds=GD.LinkGroupByBigClassIdAndUserId(GradeId,backGateId,this.currentPageIndex,webBase.Config.pageSize,this.bigClassId,UserId);
                turnOverPage(currentPageIndex,DataAccess.ModifyData.newsBigClassIdCount(this.bigClassId,GradeId,GateId,UserId,"linkgroup"),webBase.Config.pageSize,this.currentUrl,showPage);
            }
            #endregion

            DataView myDataView=new DataView();

            myDataView.Table=ds.Tables["table"];

            linkGroupGrid.DataSource=myDataView;
            linkGroupGrid.DataBind();

            // Per-row controls are set up after DataBind, because the grid items and their
            // templated controls exist only from then on. dropDown receives each row's gradeDrop
            // list together with the text of the row's second cell.
            foreach (DataGridItem myDataGridItem in linkGroupGrid.Items)
            {
                LinkButton edit=(LinkButton)myDataGridItem.FindControl("edit");
                CheckBox del=(CheckBox)myDataGridItem.FindControl("del");

                IC.InitEditLinkButton(edit,MenuPurviewData);
                IC.InitDelCheckBox(del,MenuPurviewData);
                dropDown((DropDownList)myDataGridItem.FindControl("gradeDrop"),myDataGridItem.Cells[1].Text.Trim());

                edit.Enabled=edit.Enabled?canManage:false;
            } 
        }


        /// <summary>
        /// Loads the stored row for pkId under the user's GradeId and backGateId, overwrites only
        /// the five editable columns, and writes the row back through ModifyData.LinkGroup. The row
        /// is expected to exist.
        /// </summary>
        private void SaveRow(int pkId,int ordering,int gradeId,int isShow,int gate,int priority)
        {
            DataAccess.GetData GD=new GetData();
            DataSet linkGroupDs=new DataSet();

            linkGroupDs=GD.LinkGroupByPkId(pkId,GradeId,backGateId);

            DataRow linkGroupDr=linkGroupDs.Tables["table"].Rows[0];

            linkGroupDr["ordering"]=ordering;
            linkGroupDr["GradeId"]=gradeId;
            linkGroupDr["isShow"]=isShow;
            linkGroupDr["gate"]=gate;
            linkGroupDr["priority"]=priority;

            DataAccess.ModifyData MD=new ModifyData();

            MD.LinkGroup(linkGroupDr);

        }

        private void DelRow(int pkId)
        {
            DataAccess.DeleteData DD=new DeleteData();

            DD.LinkGroup(pkId);
        }

       


        protected void save_Click(object sender, System.EventArgs e)
        {
            if(!canManage)
                return;
            Int32 pkId;
            Int32 ordering;
            Int32 gradeId;
            Int32 isShow;
            Int32 gate;
            Int32 priority;
            bool del;
            String delLinkGroup="";
            String linkGroupName;
            // Cell 0 holds the group's pkId. Checked rows are deleted and their names collected
            // for the log; unchecked rows are saved.
            foreach (DataGridItem myDataGridItem in linkGroupGrid.Items)
            {
                del=((CheckBox)myDataGridItem.FindControl("del")).Checked;
                pkId=Convert.ToInt32(myDataGridItem.Cells[0].Text);
                linkGroupName=((Label)myDataGridItem.FindControl("groupName")).Text;
                if(del==false)
                {
                    // ordering must be numeric, or Convert throws and the handler stops with the
                    // earlier rows already written and no log or redirect. priority uses TryParse,
                    // so blank or bad text saves as 0.
                    ordering=Convert.ToInt32(((TextBox)myDataGridItem.FindControl("ordering")).Text.Trim());
                    gradeId=Convert.ToInt32(((DropDownList)myDataGridItem.FindControl("gradeDrop")).SelectedItem.Value);
                    isShow=Convert.ToInt32(((DropDownList)myDataGridItem.FindControl("isShowDropDownList")).SelectedItem.Value);
                    gate=Convert.ToInt32(((DropDownList)myDataGridItem.FindControl("gate")).SelectedItem.Value);
                    int.TryParse(((TextBox)myDataGridItem.FindControl("priority")).Text,out priority);
                    
                    this.SaveRow(pkId,ordering,gradeId,isShow,gate,priority);
                
                }
                else
                {
                    this.DelRow(pkId);
                    delLinkGroup+="<br>"+linkGroupName;
                }
            }
            // Writes one log entry per save, listing the deleted names, each preceded by <br>. The
            // list is empty when nothing was deleted.
            SetOperationLog("文字链接组管理：保存删除","操作成功","保存删除："+delLinkGroup);
            //保存后调用自身Page_Load事件，刷新
            {
                String url;
                // The redirect is a fresh GET, so Page_Load binds again. The URL carries no
                // currentPageIndex, so the grid returns to page 1.
                url="manageLinkGroup.aspx?type="+bigClassId+"&menuId="+menuId;
                Response.Redirect(url);
            }
        }

        protected void cancel_Click(object sender, System.EventArgs e)
        {

        }


        protected void ok_Click(object sender, System.EventArgs e)
        {
            string add=PathPrefix+"user/addlinkGroup.aspx?bigClassId="+this.bigClassId+"&menuId="+this.menuId;
            Response.Redirect(add);
        
        }

        /// <summary>
        /// Command names come from the grid template. edit sets Session edit to true before leaving
        /// for the edit page, and editLinkGang opens the links inside the group. Any other command
        /// leaves type at 0 and does nothing.
        /// </summary>
        private void linkGroupGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int pkId=Convert.ToInt32(e.Item.Cells[0].Text);
            string goUrl;
            int type=0;
            switch(e.CommandName)
            {
                case "edit":
                    goUrl=PathPrefix+"user/addLinkGroup.aspx?bigClassId="+this.bigClassId+"&menuId="+this.menuId+"&pkId="+pkId;
                    Session["edit"]=true;
                    type=1;
                    break;
                case "editLinkGang"://配置链接组中的链接
                    goUrl=PathPrefix+"user/manageLinkGang.aspx?bigClassId="+this.bigClassId+"&menuId="+this.menuId+"&pkId="+pkId;
                    type=2;
                    break;
                default:
                    goUrl="";
                    break;
            }
            if(type==1 || type==2)
                Response.Redirect(goUrl);
        }

       
    }
}
