/*
 * Lists the recorded answers to one questionnaire question and lets the user select rows and
 * delete them. Page_Load reads the question, menu, questionnaire and class ids by position from a
 * four-value query string. When the question id is 0 it redirects to the info management page;
 * otherwise it binds the menu path and the answer grid. menuNavBuild fills menuSet and menuNum by
 * walking up the menu tree, and menuNavDataBind reverses that list for display. Deleting reloads
 * the same URL so the grid is bound again from the data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;

namespace web.User
{
	/// <summary>
	/// 投票回顾
	/// </summary>
	public class VoteReview : UserPageBase
	{
		protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;
		protected static int questionnaireSpecialId;
		public DataView dv;
		protected System.Web.UI.HtmlControls.HtmlForm newsMange;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.DataGrid linkGrid;
		protected System.Web.UI.HtmlControls.HtmlGenericControl trEdit;
		protected System.Web.UI.WebControls.Button allCheck;
		protected System.Web.UI.WebControls.Button Cancel;
		protected System.Web.UI.WebControls.Button update;
		protected System.Web.UI.WebControls.Button @return;
		

		#region 页面加载

		private bool canManage;
		/// <summary>
		/// 控制界面元素
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			ret = Request.Url.ToString();
			// canManage is passed by reference so the authorization call can set it for this menu.
			this.authorizationUser(this.menuId, ref this.canManage);

			delRubbishFiles();

			// Binding runs only on the first request; postbacks work on the grid's existing items,
			// and paging rebinds explicitly through linkGrid_PageIndexChanged.
			if (!IsPostBack)
			{
                if (questionId != 0)
				{
					menuNavDataBind();
					linkGridDataBind();					
				}
				else
				{
					Response.Redirect(PathPrefix + "user/manageInfos.aspx");
				}

			   
			}
		}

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
			this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGrid_ItemCommand);
		
		}
		#endregion
		/// <summary>
		///linkGrid数据绑定
		/// </summary>
		private void linkGridDataBind()
		{
			GetData dataGet = new GetData();
            DataSet ds = dataGet.WebResearAnswerByBigClassId(questionId);
			if (ds.Tables["table"].Rows.Count != 0)
			{
               //防止在投票管理将投票都删除后进行数据显示 出错
                trEdit.Visible = true;
			}
            else
			{
				trEdit.Visible = false;
			}

			linkGrid.DataSource=ds;
			linkGrid.PageSize=Config.pageSize;
			linkGrid.DataBind();

			// Cell text is rewritten after DataBind, so only the rows of the current page change.
			// Cell 4 holds the stored IP digits, cell 2 goes through RConvertUrl when it begins
			// with a tag, and cell 6 is blanked whenever cell 5 reads 0.
			foreach(DataGridItem r in linkGrid.Items)
			{
				r.Cells[4].Text=longtoIP(r.Cells[4].Text.Trim().ToString());

				if(r.Cells[2].Text.Trim().ToString().StartsWith("<"))
				{
					r.Cells[2].Text=RConvertUrl(r.Cells[2].Text.Trim().ToString());
				}
				// The grid renders an empty field as "&nbsp;", so that text is what marks a vote
				// with no user name.
				if(r.Cells[3].Text.ToString()=="&nbsp;")
				{
					r.Cells[3].Text="匿名用户";
				}
				if(r.Cells[5].Text.Trim().ToString()=="0")
				{
					r.Cells[6].Text="";
				}
			}
      
		}
		//构建类别数组
		private void menuNavBuild(int pkId)
		{
			// Looks up menu pkId, stores its name at menuSet[menuNum] and recurses into the parent
			// until the parent id is 0. For menu 5 under menu 3 under the root, menuSet becomes
			// {name of 5, name of 3} and menuNum ends at 1. Each lookup must return a row, and
			// menuSet holds 20 entries, so the chain can be at most 20 levels deep.
			DataSet ds = new DataSet();
            int superId;
			GetData NewsClass = new GetData();
			ds = NewsClass.MenuByPkId(pkId,1000000);//返回该PKID的栏目
			superId=Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());//上一级栏目
			menuSet[menuNum]=ds.Tables["table"].Rows[0][2].ToString();
			if(superId == 0)
			{
				return;
			}
			menuNum++;
			this.menuNavBuild(superId);
		}
		//构建类别组
		private void menuNavDataBind()
		{
			
			menuSet = new string[20];
			this.menuNavBuild(menuId);
			// Reverses the names so the top menu comes first: with menuNum 1, reverseMenu[0] is
			// menuSet[1] and reverseMenu[1] is menuSet[0].
			string [] reverseMenu=new string[menuNum+1];
			for(int i=0;i<menuNum+1;i++)
			{
				reverseMenu[i] = menuSet[menuNum - i];
			}
			menuNav.DataSource=reverseMenu;
			menuNav.DataBind();
			int p  = 0;
			foreach(DataListItem r in menuNav.Items)
			{
				((Label)r.FindControl("menuName")).Text = reverseMenu[p]; 			   
				p++;
			}
		   
		}
		#region Button事件
		private void linkGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataGrid raises ItemCommand before PageIndexChanged for a pager click, so attaching
			// the paging handler here lets it run in the same postback.
			this.linkGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.linkGrid_PageIndexChanged);

		}
		#endregion
        protected int questionId
        {
            get
            {
                // The four ids are read by position, so the key names do not matter. Any count
                // other than four gives 0, and a non-numeric value makes Convert.ToInt32 throw.
                if (Request.QueryString.Count == 4)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int menuId
        {
            get
            {
                if (Request.QueryString.Count == 4)
                {
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int researId
        {
            get
            {
                if (Request.QueryString.Count == 4)
                {
                    return Convert.ToInt32(Request.QueryString[2]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int bigClassId
        {
            get
            {
                if (Request.QueryString.Count == 4)
                {
                    return Convert.ToInt32(Request.QueryString[3]);
                }
                else
                {
                    return 0;
                }
            }
        }

		#region Button事件
		private void linkGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			// The new index must be set before rebinding so DataBind shows that page.
			this.linkGrid.CurrentPageIndex = e.NewPageIndex; 
			this.linkGridDataBind();
		}
		#endregion
		
		protected void allCheck_Click(object sender, EventArgs e)
		{
			foreach(DataGridItem r in linkGrid.Items)
			{
				((CheckBox)r.FindControl("CheckBox1")).Checked=true;
			}
		}

		protected void Cancel_Click(object sender, EventArgs e)
		{
			foreach(DataGridItem r in linkGrid.Items)
			{
				((CheckBox)r.FindControl("CheckBox1")).Checked=false;
			}
		}
		protected void update_Click(object sender, EventArgs e)
		{
			// Each checked row is deleted by the id in cell 0 and logged with the text of cell 2.
			// On the first failure the error is logged and the method returns without redirecting.
			// Rows deleted before that stay deleted, and later rows are not touched.
			foreach(DataGridItem r in linkGrid.Items)
			{
			    if(((CheckBox)r.FindControl("CheckBox1")).Checked==true)
				{
					DeleteData dataDel=new DeleteData();
					try
					{
                        dataDel.WebResearAnswerBypkId(Convert.ToInt32(r.Cells[0].Text.Trim()));
						SetOperationLog("问卷调查管理：删除投票","操作成功","删除投票:"+r.Cells[2].Text.Trim());
					}
					catch(Exception ex)
					{
						SetOperationLog("问卷调查管理：删除投票","操作失败",ex.Message);
						return;
					}
				}

			}
			// Reloading the same URL starts a fresh request that binds the grid without the
			// deleted rows.
			Response.Redirect(Request.Url.ToString());
		}
		
		protected void return_Click(object sender, EventArgs e)
		{
            // researId is sent as pkId, together with the menu and class ids.
            Response.Redirect(PathPrefix + "user/manageWebResearQuestion.aspx?pkId=" + researId + "&menuId=" + menuId + "&bigClassId=" + this.bigClassId);
		}
		protected string longtoIP(string longIP)//将long型转为IP格式
		{
			int l=longIP.Length;
			int ip1=Convert.ToInt32(longIP.Substring(0,3+l-12));
			int ip2=Convert.ToInt32(longIP.Substring(3+l-12,3));
			int ip3=Convert.ToInt32(longIP.Substring(6+l-12,3));
			int ip4=Convert.ToInt32(longIP.Substring(9+l-12,3));
			return ip1+"."+ip2+"."+ip3+"."+ip4;

		}

    }
}
