/*
 * Admin page that lists registered users in a paged DataGrid. From it an editor can set each
 * user's review state and save, delete one user or all users, open authorization dialogs and
 * search by name. Page_Load checks admin rights and clears rubbish files on every request. The
 * first load enables the save button from the edit permission and binds the page given by the
 * currentPageIndex query value. userDataBind and search_Click decorate every grid row after
 * DataBind, truncating the company label and wiring client-side onclick scripts. Saving, deleting
 * and deleting all write through DataAccess and record the action with SetOperationLog.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;

namespace web.Admin
{
	public class manageUsers : AdminPageBase
	{
		protected HtmlForm userManage;
		protected DataGrid userGrid;
		protected Label showPage;
		protected Label Label1;
		protected TextBox userName;
		protected CheckBox blur;
		protected Button search;
		protected DropDownList ddlUserType;
		protected Button save;
		/// <summary>
		/// Scratch DataSet reassigned by the bind, search and save methods; it is rebuilt on each
		/// request rather than kept between postbacks.
		/// </summary>
		protected DataSet ds;
		protected string[] pageUrl;
		protected void Page_Load(object sender, System.EventArgs e)
		{ 	
			authorizationAdmin();
            delRubbishFiles();
			if(!IsPostBack)
			{	
                //权限设置
                initSELTAREN();
				userDataBind(currentPageIndex);
			}
		}

        private void initSELTAREN()
        {
            //查看编辑
            save.Enabled = sbwFunctionControle.IsEditUser();
        }

		/// <summary>
		/// Fetches page currentPage of users, excluding pkId -1 and rows with isDel 1, and then
		/// decorates the rows; the pager at the end is built from the query-string
		/// currentPageIndex.
		/// </summary>
		private void userDataBind(int currentPage)
		{
			int recordCount=0;
			int pageCount=0;
			DataAccess.GetData data=new DataAccess.GetData();
             DataAccess.GetData grade=new DataAccess.GetData();
            ds = new DataSet();
            userGrid.PageSize = pageSize;
            string strWhere="u.pkId<>-1 and u.isDel<>1";
            // Any selection other than "0" narrows the list to rows whose isSbwUser is 1.
            if(ddlUserType.SelectedValue!="0")
            {
                strWhere = strWhere + " and u.[isSbwUser]=1";
            }
            // recordCount and pageCount are filled by reference and then fed to turnOverPage for
            // the pager.
            ds = data.GetUsersByPage(strWhere,currentPage, pageSize, ref recordCount, ref pageCount);
            userGrid.DataSource=ds;
			// The grid's DataSource already points at the user DataSet, so reassigning ds here
			// does not change what DataBind shows.
			ds=grade.Grade();
			userGrid.DataBind();
            // Each row needs the numeric pkId in Cells[0] and the full name in Cells[13], or
            // Convert.ToInt32 throws and the dialogs get the wrong name.
            foreach (DataGridItem myItem in userGrid.Items)
            {
                
                ((Label)(myItem.FindControl("company"))).ToolTip = ((Label)(myItem.FindControl("company"))).Text;
                // Text longer than 6 characters is cut to its first 5 plus "...", so "ABCDEFG"
                // shows as "ABCDE..."; the tooltip set above keeps the full text.
                if (((Label)(myItem.FindControl("company"))).Text.Length > 6)
                {
                    ((Label)(myItem.FindControl("company"))).Text = ((Label)(myItem.FindControl("company"))).Text.Substring(0, 5) + "...";
                }

                // 强制授权
                ((LinkButton)myItem.FindControl("LinkButton3")).Attributes["onclick"] = popAccredit(Convert.ToInt32(myItem.Cells[0].Text), myItem.Cells[13].Text, 0);
                // 快捷授权
                ((LinkButton)myItem.FindControl("LinkButton1")).Attributes["onclick"] = popAccredit(Convert.ToInt32(myItem.Cells[0].Text), myItem.Cells[13].Text, 1);
                // 用户详细信息
                ((LinkButton)myItem.FindControl("btnUserInfoSearch")).Attributes["onclick"] = "javascript:ShowUserSearch(" + Convert.ToInt32(myItem.Cells[0].Text) + ");return false;";
                //显式编辑
                ((LinkButton)myItem.FindControl("LinkButton2")).Enabled = sbwFunctionControle.IsEditUser();
                //删除确认
                if (sbwFunctionControle.IsEditUser())
                {
                    // The delete confirmation is attached only when the user may edit; the name
                    // shown comes from the link's CommandArgument.
                    confirm(((LinkButton)myItem.FindControl("LinkButton2")), "你确定要删除注册名为“" + ((LinkButton)myItem.FindControl("LinkButton2")).CommandArgument.ToString() + "”的用户吗？(删除用户将会删除此用户发布的所有信息)");
                }
            }
			showPage.Visible=true;
			turnOverPage(currentPageIndex,recordCount,pageSize,currentUrl,showPage);
		}

        /// <summary>
        /// 得到授权url
        /// </summary>
        /// <param name="pkId">用户pkId</param>
        /// <param name="name">用户全名</param>        
        /// <param name="isQuick">0:正常授权,1:快捷授权</param>
        /// <returns></returns>
        private string popAccredit(int pkId,string name,int isQuick)
        {
            // The name is JavaScript-string-encoded so that its characters cannot break the
            // single-quoted argument; pkId 5, name "Li" and isQuick 1 give
            // "javascript:ShowDialog(5,'Li',1);return false;".
            string popUrl = "javascript:ShowDialog(" + pkId + ",'" + HttpUtility.JavaScriptStringEncode(name) + "'," + isQuick + ");return false;";
            return popUrl;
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

		}
		#endregion

		/// <summary>
		/// Loads the user by pkId, sets its examine column to the chosen state and writes the row
		/// back, then logs the save; Rows[0] throws if no user has that pkId.
		/// </summary>
		private void saveRow(int pkId,int check)
		{
			DataAccess.GetData usersIds=new DataAccess.GetData();
			ds=usersIds.UsersByPkId(pkId);
			DataRow rows=ds.Tables["table"].Rows[0];
			DataAccess.ModifyData modify=new DataAccess.ModifyData();
			rows["examine"]=check;
			modify.users(rows);
            SetOperationLog("普通用户管理：保存表格内容", "操作成功", "");
		}

		/// <summary>
		/// Grid command handler: Cells[0] must hold the pkId and the first control in Cells[1] must
		/// be a HyperLink whose text is the user name. Command names other than edit, del and
		/// accredit do nothing.
		/// </summary>
		public void editUser(object sender, DataGridCommandEventArgs e) 
		{
			int pkId=Convert.ToInt32(e.Item.Cells[0].Text);
			string name=((HyperLink)e.Item.Cells[1].Controls[0]).Text;
			switch(e.CommandName)
			{
				case "edit":
					editRow(pkId);
					break;
				case "del":
					delRow(pkId,name); 
					// After a delete the grid is rebound at page 1.
					userDataBind(1);
					break; 
				case "accredit":
					accreditItem(pkId,name);
					break; 
			}
		}
	
		private void editRow(int pkId)
		{
			// Opens the editor in a new window by writing a script directly into the response.
			string callbackScript="<script>window.open(\"editUser.aspx?pkId="+pkId+"\");</script>";
			Response.Write(callbackScript);
		}

		private void delRow(int pkId,string name)
		{
            try
            {
                DataAccess.DeleteData delete = new DataAccess.DeleteData();
                delete.users(pkId);
                SetOperationLog("普通用户管理：删除普通用户", "操作成功", "删除普通用户：" + name);
            }
            catch
            {
                this.alert("本网站有其它数据与该用户关联，不能删除！");
            }
		}

		private void accreditItem(int pkId,string name)
		{
			// The name is URL-encoded for the query string and then JavaScript-encoded so that it
			// fits inside the script's string literal.
			string callbackScript="<script>window.open(\"accredit.aspx?pkId="+pkId+"&name="+HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(name))+"\",\"权限管理\",\"center:yes,width=400,height=450,status=1,resizable=yes,scrollbars=yes\");</script>";
			Response.Write(callbackScript);
		}

		protected void save_Click(object sender,EventArgs e)
		{
			int pkId,check;
			// saveRow runs once for every row on the current page, so each row is written and
			// logged even when its state is unchanged.
			foreach(DataGridItem il in userGrid.Items)
			{
				pkId=Convert.ToInt32(il.Cells[0].Text);
				check=Convert.ToInt32(((DropDownList)il.FindControl("logState")).SelectedItem.Value);
				saveRow(pkId,check);
			}
			userDataBind(currentPageIndex);
		}

        protected void Delete_Click(object sender,EventArgs e)
        {
            //删除网站数据表“用户表”中除系统管理员(pkid=-1)之外的所有记录行。
            string namestr="";
            DataAccess.GetData grade = new DataAccess.GetData();
            DataSet str1 = new DataSet();
            // Fetches at most 100000 users in one page, so only those rows are considered for
            // deletion.
            str1 = grade.UsersByPageSize(1, 100000, "u.pkId<>-1");
            DataView gdr = new DataView();
            gdr.Table = str1.Tables["table"];
            foreach (DataRowView row in gdr)
            {
                // A failure on one row is swallowed so the loop goes on, and that user's name is
                // left out of the log.
                try
                {
                    int pkidstr1 = Convert.ToInt32(row["pkId"]);
                    if (pkidstr1 == -1) continue;
                    DataAccess.DeleteData delete1 = new DataAccess.DeleteData();
                    delete1.users(pkidstr1);
                    // namestr gains a leading comma, so deleting users a and b logs ",a,b".
                    namestr = namestr + "," + row["userName"].ToString();
                }
                catch
                {
                }
            }
            userDataBind(currentPageIndex);
            SetOperationLog("普通用户管理：删除全部用户", "操作成功", "删除全部用户：" + namestr);
        }

        protected void search_Click(object sender, System.EventArgs e)
        {
            DataAccess.GetData users = new DataAccess.GetData();
            DataAccess.GetData grade = new DataAccess.GetData();
            ds = new DataSet();
            // A page size of 1000 shows the search results on one page, which is why the pager is
            // hidden at the end.
            userGrid.PageSize =1000;

            int intType = 0;
            // intType is 1 when the blur box is checked and 0 otherwise; UsersSearchByNameAndBlur
            // decides how each type matches the name.
            if (blur.Checked) intType = 1;

            ds = users.UsersSearchByNameAndBlur(intType, userName.Text);
            userGrid.DataSource = ds;

            ds = grade.Grade();
            userGrid.DataBind();

            foreach (DataGridItem myItem in userGrid.Items)
            {
                ((Label)(myItem.FindControl("company"))).ToolTip = ((Label)(myItem.FindControl("company"))).Text;
                if (((Label)(myItem.FindControl("company"))).Text.Length > 6)
                {
                    ((Label)(myItem.FindControl("company"))).Text = ((Label)(myItem.FindControl("company"))).Text.Substring(0, 5) + "...";
                }

                // Unlike userDataBind, search results get the delete confirmation whatever the
                // edit permission is.
                confirm(((LinkButton)myItem.FindControl("LinkButton2")), "你确定要删除注册名为“" + ((LinkButton)myItem.FindControl("LinkButton2")).CommandArgument.ToString() + "”的用户吗？");
                ((LinkButton)myItem.FindControl("LinkButton3")).Attributes["onclick"] = popAccredit(Convert.ToInt32(myItem.Cells[0].Text), myItem.Cells[13].Text,0);
                // 快捷授权
                ((LinkButton)myItem.FindControl("LinkButton1")).Attributes["onclick"] = popAccredit(Convert.ToInt32(myItem.Cells[0].Text), myItem.Cells[13].Text, 1);

                ((LinkButton)myItem.FindControl("btnUserInfoSearch")).Attributes["onclick"] = "javascript:ShowUserSearch(" + Convert.ToInt32(myItem.Cells[0].Text) + ");return false;";

            }
            showPage.Visible = false;
        }

        #region 用户类型改变次方法
        protected void ddlUserType_SelectedIndexChanged(object sender, EventArgs e)
        {
            userDataBind(1);
        }
        #endregion

        /// <summary>
        /// Reads the page number from the query string; a missing or non-numeric value yields 1.
        /// </summary>
        protected int currentPageIndex
		{
			get
			{
				try
				{
					int page=Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
			        return page;
				}
				catch
				{
					return 1;
				}
			}
		}
        private string currentUrl
        {
            // Base URL that turnOverPage uses for pager links, prefixed by PathPrefix.
            get { return PathPrefix + "admin/manageUsers.aspx?bigClassId=1"; }
        }
	}
}
