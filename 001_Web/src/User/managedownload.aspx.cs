/*
 * Maintains the downloadable file records of one download special. A paged grid lists the records,
 * and a form adds a record or edits the chosen one, with grade, subject and type lists whose
 * choices come from the special's settings. The page count from the data layer is kept in
 * ViewState, so the first, previous, next, last and go handlers can check bounds on postback
 * before they move linkGrid.CurrentPageIndex and rebind. The update button's text doubles as the
 * mode flag: '添 加' adds a new row, and any other text saves the row whose pkId the edit command
 * stored in ViewState.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using webBase;
using web.Module;

using DataAccess;

namespace web.User
{
	/// <summary>
	/// managedownload 的摘要说明。
	/// </summary>
	public class managedownload : UserPageBase
	{
        protected HtmlForm form1;

        protected int questionnaireSpecialId=0;
        /// <summary>
        /// Total matching records, filled by reference from DownloadFileListBypkId and shown in
        /// rowcount.
        /// </summary>
        protected int recordCount=0;
        /// <summary>
        /// Number of pages reported by the data layer. It is restored from ViewState on postback so
        /// the pager handlers can keep the page index in range.
        /// </summary>
        protected int pageCount=0;
        protected menuout MenuBack1;

        protected DataList menuNav;
        protected DataGrid linkGrid;
        protected LinkButton main;
        protected LinkButton lastPage;
        protected LinkButton nextPage;
        protected LinkButton over;
        protected Label pageindex;
        protected Label Totalpage;
        protected Label rowcount;
        protected TextBox gotopage;
        protected Button GO;
        protected TextBox FilePath;
        protected TextBox FileSize;
        protected DropDownList grade;
        protected DropDownList subject;
        protected DropDownList AutoType;
        protected Button update;
        protected string[] pageUrl;
        protected string[] menuSet;
        protected int menuNum=0;
        public DataView dv;
        bool canManage=false;
        /// <summary>
        /// Filter text for the file list query: it joins ResourceList to ResourceClick and limits
        /// rows to this special's DownloadSpecialId. Page_Load rebuilds it on every request.
        /// </summary>
        protected string SearchStr ;

        protected string gradeselected;
        protected string subjectselected;
        protected string autotypeselected;
       

        protected string GradeShow;
        protected string SubjectShow;
        protected string AutoTypeShow;
        
		
		protected void Page_Load(object sender, System.EventArgs e)
		{

            ret=Request.Url.ToString();
            
            authorizationUser(menuId,ref canManage);
            delRubbishFiles();
            SearchStr="ResourceList.pkId = ResourceClick.ResourceId and DownloadSpecialId=" + this.bigClassId;
            // Page_Load runs before the postback event handlers, so restoring pageCount here gives
            // main, nextPage, over and GO the count from the last bind.
            if(IsPostBack && ViewState["pageCount"]!=null)
                pageCount=(int)ViewState["pageCount"];
            if(!IsPostBack)
            {
                // Without a special id there is nothing to list, so a first visit goes to
                // manageInfos.aspx.
                if(this.bigClassId!=0)
                {
                    this.menuNavDataBind();
                    this.linkGridDataBind();
                }
                else
                    Response.Redirect(PathPrefix+"user/manageInfos.aspx");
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
			linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGrid_ItemCommand);
			linkGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.linkGrid_PageIndexChanged);
		}
		#endregion

        private void linkGridDataBind()
        {
            DataSet ds=new DataSet();
            
           
            GetData GD=new GetData();
            // Fetches one page using a 1-based page number (CurrentPageIndex + 1) and 17 rows per
            // page. The call also returns the total record count and page count by reference;
            // these are shown and kept in ViewState.
            ds=GD.DownloadFileListBypkId(SearchStr,linkGrid.CurrentPageIndex+1,17,ref recordCount,ref pageCount);
            Totalpage.Text=pageCount+"";
            ViewState["pageCount"]=pageCount;
            rowcount.Text=recordCount+"";
            foreach(DataRow dr in ds.Tables[0].Rows)
            {
                // Stored paths are trimmed before binding, so the edit command copies them into
                // FilePath without padding.
                dr["FilePath"]=dr["FilePath"].ToString().Trim();
            }
            linkGrid.DataSource=ds;
            // The PageSize and VirtualItemCount set here are the values delRow and update_Click
            // use to choose the page after a change.
            linkGrid.PageSize=webBase.Config.pageSize;
            linkGrid.DataBind();

            // VirtualItemCount holds the number of rows on the fetched page, not recordCount.
            this.linkGrid.VirtualItemCount=ds.Tables[0].Rows.Count;

            GetData GD1=new GetData();
            DataSet dsSpecialShowType=new DataSet();

            dsSpecialShowType=GD1.SpecialShowTypeBybigClassId(bigClassId);
         
            // A special with a show-type row gets its three lists built from '|'-separated
            // settings; without one, all three lists are hidden.
            if(dsSpecialShowType.Tables["table"].Rows.Count>0)
            {
                string GradeShow=dsSpecialShowType.Tables["table"].Rows[0]["GradeList"].ToString();
                string SubjectShow=dsSpecialShowType.Tables["table"].Rows[0]["SubjectList"].ToString();
                string AutoTypeShow=dsSpecialShowType.Tables["table"].Rows[0]["AutoTypeList"].ToString();
                
                ShowGradeDropDownList(GradeShow);
                ShowSubjectDropDownList(SubjectShow);
                ShowAutoTypeDropDownList(AutoTypeShow);

            }
            else
            {
                grade.Visible=false;
                subject.Visible=false;
                AutoType.Visible=false;
            }
        }

   
        //构建路径条
        private void menuNavBuild(int pkId)
        {
            // Same parent walk as on the link-group page: column 1 is the parent id and column 2
            // the name, stored at menuSet[menuNum] until a parent id of 0 is reached. menuNum ends
            // as the depth minus one.
            DataSet dsTemp=new DataSet();
            int fatherId;


            DataAccess.GetData GD=new GetData();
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
            // Reverses the names so the root comes first; for example, menuSet {child, root} with
            // menuNum 1 becomes {root, child}.
            string[] menuNavArrayTop=new string[menuNum+1];
            for(int i=0;i<menuNum+1;i++)
            {
                menuNavArrayTop[i]=menuSet[menuNum-i];
                
            }

            this.menuNav.DataSource=menuNavArrayTop;
            menuNav.DataBind();

            int j=0;
            foreach (DataListItem myDataListItem in menuNav.Items)
            {
                ((Label)myDataListItem.FindControl("menuName")).Text=menuNavArrayTop[j];
                j++;
            }
        }




        /// <summary>
        /// pkId 0 builds a new row from the schema of the table returned for that id and stamps
        /// createtime. Any other id edits the loaded row and stamps updatetime. Both paths then
        /// take the path, size and list choices from the form and pass the row to
        /// ModifyData.DownloadFile.
        /// </summary>
        private void saveRow(int pkId)
        {
            DataSet ds=new DataSet();
            DataRow myDataRow;


            GetData GD=new GetData();
            ModifyData MD=new ModifyData();

            
            ds=GD.DownloadFileBypkId(pkId);//模板
    
            DateTime dt=System.DateTime.Now;
            if (pkId==0)
            {
                myDataRow =ds.Tables["table"].NewRow();
                myDataRow["pkId"]=0;
                myDataRow["createtime"]=dt;
            }
            else
            {
                myDataRow =ds.Tables["table"].Rows[0];
                myDataRow["updatetime"]=dt;

            }   
             string strFilePath= FilePath.Text.Trim();
            // FileName is the last '/' segment cut at its first dot: '/files/report.v2.pdf' gives
            // 'report.v2.pdf', then 'report'. A path without '/' is used whole.
            string[] strFilePath1=strFilePath.Split( '/');
            string str= strFilePath1[strFilePath1.Length-1];
            string[] strResult= str.Split('.');
            myDataRow["FileName"]=strResult[0];
            
            myDataRow["FilePath"]=FilePath.Text.Trim();
            myDataRow["DownLoadSpecialId"]=bigClassId;
            // A blank size saves as 0. Non-numeric text throws, and update_Click catches and logs
            // the exception.
            myDataRow["FileSize"]=FileSize.Text==""?0:Convert.ToInt32(FileSize.Text.Trim());

            myDataRow["Grade"]=grade.SelectedValue;
            myDataRow["Subject"]=subject.SelectedValue;
            myDataRow["AutoType"]=AutoType.SelectedValue;

            
            
            MD.DownloadFile(myDataRow);


        }

        /// <summary>
        /// Deletes the record and logs it with the name taken from the grid's second cell. On
        /// failure it logs the message and returns before the page index is moved.
        /// </summary>
        private void delRow(int pkId,string name)
        {
            try
            {
                DeleteData DD=new DeleteData();
                DD.DownloadFileBypkId(pkId);

                SetOperationLog("资源下载管理：删除文件记录","操作成功","删除文件记录："+name);

            }
            catch(Exception e)
            {
                SetOperationLog("资源下载管理：删除文件记录","操作失败",e.Message);

                return;
            }
            //刷新
            if(this.linkGrid.VirtualItemCount%this.linkGrid.PageSize==1 && this.linkGrid.VirtualItemCount!=1)
                this.linkGrid.CurrentPageIndex = this.linkGrid.PageCount-2;
            else
                this.linkGrid.CurrentPageIndex = this.linkGrid.PageCount-1;
        }


        /// <summary>
        /// Only switches the update button back to add mode; the form fields keep their text.
        /// </summary>
        protected void add_Click(object sender, System.EventArgs e)
        {
            update.Text="添 加";
        }


        /// <summary>
        /// Cells are read by position: 0 is pkId, 1 the name, 2 the path, 4 grade, 5 subject and 6
        /// type.
        /// </summary>
        private void linkGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int pkId=0;
            switch(e.CommandName)
            {
                case "edit":
                    pkId=Convert.ToInt32(e.Item.Cells[0].Text);
                    // Stores the edited pkId in ViewState so update_Click can save that row on the
                    // next postback.
                    this.ViewState["pkId"]=pkId;
                    this.FilePath.Text=e.Item.Cells[2].Text;

                    GradeShow=e.Item.Cells[4].Text;

                    // An empty bound cell renders as '&nbsp;', so that text means no value and the
                    // list keeps its current choice.
                    if(GradeShow!="&nbsp;")
                        grade.SelectedValue=GradeShow;

                    SubjectShow=e.Item.Cells[5].Text;
                    if(SubjectShow!="&nbsp;")
                        this.subject.SelectedValue=SubjectShow;

                    AutoTypeShow=e.Item.Cells[6].Text;
                    if(AutoTypeShow!="&nbsp;")
                        AutoType.SelectedValue=AutoTypeShow;

                    // Changing the button text puts update_Click into edit mode.
                    update.Text="修 改";
                    
                    break;
                    
                case "del":
                    pkId=Convert.ToInt32(e.Item.Cells[0].Text);
                    this.delRow(pkId,e.Item.Cells[1].Text);
                    // Rebinds after delRow has moved the page index, so the fetch uses the new
                    // page.
                    this.linkGridDataBind();
                    break;

                default:
                    break;
            }
        }
      

        /// <summary>
        /// Takes the first query-string value only when there are exactly two parameters. Any other
        /// count gives 0, and Page_Load then redirects.
        /// </summary>
        protected int bigClassId
        {
            get
            {
                if(Request.QueryString.Count==2)
                    return(Convert.ToInt32(Request.QueryString[0]));
                return 0;
            }
        }

        /// <summary>
        /// Second query-string value, under the same two-parameter rule as bigClassId.
        /// </summary>
        protected int menuId
        {
            get
            {
                if(Request.QueryString.Count==2)
                    return(Convert.ToInt32(Request.QueryString[1]));
                return 0;
            }
        }

      

       

        private void linkGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
        {
            // The new index is applied before rebinding so the query fetches that page.
            this.linkGrid.CurrentPageIndex = e.NewPageIndex;
            this.linkGridDataBind();
        }

        
        protected void ok_Click(object sender, System.EventArgs e)
        {
           
        }


        

        protected void update_Click(object sender, System.EventArgs e)
        {

            // The button text decides the mode. On success, both modes clear FilePath and rebind;
            // on an exception, the message is logged and the form keeps what was typed.
            if(update.Text=="添 加")
            {
                try
                {
                    this.saveRow(0);
                    // After an add, a row count that is a non-zero multiple of PageSize sends the
                    // index to PageCount; otherwise it goes to PageCount-1. Example: PageSize 10
                    // and 20 rows gives 20%10==0, so the index is PageCount.
                    if(this.linkGrid.VirtualItemCount%this.linkGrid.PageSize==0 && this.linkGrid.VirtualItemCount!=0)
                        this.linkGrid.CurrentPageIndex = this.linkGrid.PageCount;
                    else
                        this.linkGrid.CurrentPageIndex = this.linkGrid.PageCount-1;
                }
                catch(Exception err)
                {
                    SetOperationLog("资源管理：添加资源","操作失败",err.Message);
                    return;
                }
                
            }
            else
            {
                try
                {
                    // The pkId comes from ViewState, set by the edit command. The button returns
                    // to add mode only after this save succeeds.
                    this.saveRow(Convert.ToInt32(this.ViewState["pkId"].ToString()));
                    
                }
                catch(Exception err)
                {
                    SetOperationLog("资源管理：修改资源","操作失败",err.Message);
                    return;
                }
                update.Text="添 加";
            }
            FilePath.Text="";
            
            
            this.linkGridDataBind();
        }


        protected void linkGrid_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        protected void main_Click(object sender, System.EventArgs e)
        {
            // Goes to the first page. When pageCount is 0, nothing is rebound and the label shows
            // 0.
            if(pageCount>0)
            {
                this.linkGrid.CurrentPageIndex = 0;
                
                this.linkGridDataBind();
                this.pageindex.Text=this.linkGrid.CurrentPageIndex+1+"";
            }
            else
                this.pageindex.Text="0";
        }

        protected void lastPage_Click(object sender, System.EventArgs e)
        {
            // Moves back one page only when not already on the first page.
            if(this.linkGrid.CurrentPageIndex>0)
            {
                this.linkGrid.CurrentPageIndex-=1;
                
                this.linkGridDataBind();
                this.pageindex.Text=this.linkGrid.CurrentPageIndex+1+"";
            }
        

        }

        protected void nextPage_Click(object sender, System.EventArgs e)
        {
            // pageCount comes from ViewState, so the last valid index is pageCount-1.
            if(this.linkGrid.CurrentPageIndex<pageCount-1)
            {
                this.linkGrid.CurrentPageIndex+=1;
                
                this.linkGridDataBind();
                this.pageindex.Text=this.linkGrid.CurrentPageIndex+1+"";
            }
        }

        protected void over_Click(object sender, System.EventArgs e)
        {
            //尾页
            if(pageCount>0)
            {
                // Goes to the last page; nothing happens when there are no pages.
                this.linkGrid.CurrentPageIndex = pageCount-1;
                
                this.linkGridDataBind();
                this.pageindex.Text=this.linkGrid.CurrentPageIndex+1+"";
            }
        }

        protected void GO_Click(object sender, System.EventArgs e)
        {

            // Non-numeric input ends the handler without any message.
            try
            {
                Convert.ToInt32(gotopage.Text);
            }
            catch
            {
                return;
            }

            // Accepts a 1-based number from 1 to pageCount. With 5 pages, '5' goes to index 4,
            // while '6' or '0' is ignored.
            if(Convert.ToInt32(gotopage.Text)-1<pageCount && Convert.ToInt32(gotopage.Text)-1>=0 )
            {
                this.linkGrid.CurrentPageIndex = Convert.ToInt32(gotopage.Text)-1;
                
                this.linkGridDataBind();
                this.pageindex.Text=this.linkGrid.CurrentPageIndex+1+"";
            }
        }
      
        protected void validDays_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        protected void Cancel_Click(object sender, System.EventArgs e)
        {
        
        }


        protected void day2_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        protected void restrictMode_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Splits the setting on '|' and binds each piece as a list item. Text without '|'
        /// (including empty text) gives one piece and hides the list. For example, 'A' hides it,
        /// 'A|B' shows A and B, and 'A|' shows A and an empty item.
        /// </summary>
        protected void ShowGradeDropDownList(string GradeShow)
        {
            string gradestr=GradeShow;
            string[] gradestrArray;
            //有|分割符
            gradestrArray = gradestr.Split('|'); 
            if (gradestrArray.Length == 1)//没有分隔符，证明没有选择
            {
                grade.Visible = false;
                return;
            } 
            ArrayList arrList=new ArrayList();
            for(int i=0;i<gradestrArray.Length;i++)
            {
                arrList.Add(gradestrArray[i]);

            }
            
            grade.DataSource = arrList;
            grade.DataBind();
            if(gradeselected!="")
                grade.SelectedValue=gradeselected;
        }

        /// <summary>
        /// Same rule as the grade list: without a '|' the subject list is hidden, otherwise every
        /// piece becomes an item.
        /// </summary>
        protected void ShowSubjectDropDownList(string SubjectShow)
        {
            string Subjectstr=SubjectShow;
            string[] SubjectstrArray;
            //有|分割符
            SubjectstrArray = Subjectstr.Split('|'); 

            if (SubjectstrArray.Length == 1)//没有分隔符，证明没有选择
            {
                subject.Visible = false;
                return;
            } 
           
            ArrayList arrList=new ArrayList();
            for(int i=0;i<SubjectstrArray.Length;i++)
            {
                arrList.Add(SubjectstrArray[i]);

            }
            subject.DataSource = arrList;
            subject.DataBind();
            if(subjectselected!="")
                subject.SelectedValue=subjectselected;
        }

        /// <summary>
        /// Same '|' rule, applied to the AutoType list.
        /// </summary>
        protected void ShowAutoTypeDropDownList(string AutoTypeShow)
        {
            string AutoTypestr=AutoTypeShow;
            string[] AutoTypestrArray;
           
            AutoTypestrArray = AutoTypestr.Split('|'); 

            if (AutoTypestrArray.Length == 1)//没有分隔符，证明没有选择
            {
                AutoType.Visible = false;
                return;
            } 
            ArrayList arrList=new ArrayList();
            for(int i=0;i<AutoTypestrArray.Length;i++)
            {
                arrList.Add(AutoTypestrArray[i]);

            }

            AutoType.DataSource =arrList;
            AutoType.DataBind();

            if(autotypeselected!="")
                AutoType.SelectedValue=autotypeselected;
        }
	}
}
