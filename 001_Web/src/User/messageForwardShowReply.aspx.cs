/*
 * Lists forwarded message-board entries for the account named in the query string and lets the
 * user reply, change flags or delete them. Rows are fetched only when the authority parameter
 * matches an MD5 hash of "hasEditRightsOn" plus the big class id. Fetched rows are cleaned of
 * scripts and bound to the grid, and their titles are shortened. Grid commands either page the
 * grid or redirect to the reply page. The save button writes each row's drop-down values back or
 * deletes checked rows, logs the deleted titles and reloads the page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using webBase;
using DataAccess;

namespace web.User
{
	/// <summary>
	/// messageManage 的摘要说明。
	/// </summary>
	public class messageForwardShowReply : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlHead Head1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.HyperLink IsReply;
		protected System.Web.UI.WebControls.HyperLink NoReply;
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		public DataView dv;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if ( !this.IsPostBack )
			{
				// Binding runs when a big class id is found in the query string or the authority
				// hash matches; the account id from the query string is then kept in session.
				if( bigClassId!=0 ||
					Authority==FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn"+bigClassId,"MD5") )
				{
					this.newsGridDataBind();

                    Session["AccountId"] = AccountID;
				}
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
			this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);

		}
		#endregion


		#region newsGridDataBind
		private void newsGridDataBind()
		{
			//根据用户的权限不同，输出不同的内容
			this.IsReply.NavigateUrl="messageForwardShow.aspx?" + this.Request.QueryString;
			this.NoReply.NavigateUrl=this.Request.Url.ToString();
			try
			{
				// A missing or unparsable IsForward setting leaves the flag at its previous value,
				// false by default.
				this.IsForward=System.Boolean.Parse(System.Configuration.ConfigurationSettings.AppSettings["IsForward"].ToString());
			}
			catch(System.Exception )
			{
			}

			DataSet ds=new DataSet();
			GetData getData=new GetData();

			//如果用户正确输入管理代码，就执行
			if(Authority==FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn"+bigClassId,"MD5"))
			{
				// Page 1 with a page size of 10000000 fetches all matching rows in one call.
				ds=getData.MessageBoardByBigClassIdAndForwardUser(GradeId,backGateId,bigClassId,1 ,10000000,AccountName,1);
			}
			DataView sourceDataView=ds.Tables["table"].DefaultView;
			foreach(DataRowView dataRow in sourceDataView)
			{
				dataRow["title"]=FilterJavaScript(dataRow["title"].ToString());
				dataRow["author"]=FilterJavaScript(dataRow["author"].ToString());
				dataRow["tel"]=FilterJavaScript(dataRow["tel"].ToString());
				dataRow["homePage"]=FilterJavaScript(dataRow["homePage"].ToString());
				dataRow["content"]=FilterJavaScript(dataRow["content"].ToString());
				dataRow["reContent"]=FilterJavaScript(dataRow["reContent"].ToString());
				// The reply text is replaced by a yes/no label: empty becomes 否, anything else
				// becomes 是.
				if(dataRow["reContent"].ToString()=="")
				{
					dataRow["reContent"]="否";
				}
				else
				{
					dataRow["reContent"]="是";
				}
				dataRow["userName"]=FilterJavaScript(dataRow["userName"].ToString());
				
			}
			this.newsGrid.DataSource=sourceDataView;
			this.newsGrid.DataBind();
			foreach(DataGridItem myItem in this.newsGrid.Items)
			{
				((HyperLink)myItem.FindControl("intactTitle")).ToolTip=((HyperLink)myItem.FindControl("intactTitle")).Text;
				// Titles over 10 characters are cut to 9 plus "...", so a 12-character title shows
				// 9 characters, and the full text stays in the tooltip.
				if(((HyperLink)myItem.FindControl("intactTitle")).Text.Length>10)
				{
					((HyperLink)myItem.FindControl("intactTitle")).Text=((HyperLink)myItem.FindControl("intactTitle")).Text.Substring(0,9)+"...";
				}
			}
		}
		#endregion

		#region newsGridItemCommand
		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			int pkId=0;
			if(e.Item.ItemType==ListItemType.Pager)
			{
				// Pager links carry the one-based page number as text, so link "3" sets index 2.
				this.newsGrid.CurrentPageIndex=Convert.ToInt32(((LinkButton)e.CommandSource).Text.ToString())-1;
				this.newsGridDataBind();
				return;
			}
			// The first cell must hold the row's pkId as plain text.
			pkId=Convert.ToInt32(e.Item.Cells[0].Text);
				
			string req="";
			switch(e.CommandName)
			{
				case "reply":
					// The current query string is saved so the reply page can send the user back
					// here.
					Session["backUrl"]=Request.QueryString.ToString();//在修改留言后转回这个页面
					req=PathPrefix + "Customize/torsanex/replymessage.aspx?bigClassId="+this.bigClassId+"&menuId="+ this.menuId + "&pkId="+pkId + "&authority=" + this.Authority;
					// When the authority matches, a second authority parameter holding the
					// computed hash is appended.
					if(this.Authority==FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn"+bigClassId,"MD5") )
					{
						req=req+"&authority="+FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn"+bigClassId,"MD5");
					}

					Session["edit"]=true;
					break;

				default:
					req="";
					break;
			}
			Response.Redirect(req);
		}
		#endregion
		

		private void newsGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
		}


		#region 保存更改
		protected void save_Click(object sender, System.EventArgs e)
		{
			int pkId;
			int grade;
			int isSecrecy,pass,isTop,gate;
			string str="";
			bool del;
			string strTitle;
			foreach(DataGridItem myItem in this.newsGrid.Items)
			{
				del=((CheckBox)myItem.FindControl("del")).Checked;
				pkId=Convert.ToInt32(myItem.Cells[0].Text);
				strTitle=((HyperLink)myItem.FindControl("intactTitle")).Text;
				if(del==false)
				{
					//从DataGrid上取到有关的值
					pass=Convert.ToInt32(((DropDownList)myItem.FindControl("pass")).SelectedItem.Value);
					isSecrecy=Convert.ToInt32(((DropDownList)myItem.FindControl("isSecrecy")).SelectedItem.Value);
					grade=Convert.ToInt32(((DropDownList)myItem.FindControl("gradeDrop")).SelectedItem.Value);
					isTop=Convert.ToInt32(((DropDownList)myItem.FindControl("isTop")).SelectedItem.Value);
					gate=Convert.ToInt32(((DropDownList)myItem.FindControl("gate")).SelectedItem.Value);

					//保存到数据库
					saveRow(pkId,isSecrecy,pass,grade,isTop,gate);
				}
				else
				{
					//删除
					delRow(pkId);
					// Titles, not ids, are collected for the log line, one per deleted row.
					str=str +"<br>"+ strTitle;  //不能用pkId因为pkId会改变
				}				
			}

			SetOperationLog("留言本管理：保存删除","操作成功","保存删除：" + str);
			string req=this.Request.Url.ToString();
			// Redirecting to the same URL reloads the grid with the saved state.
			Response.Redirect(req);
		}

		private void saveRow(int pkId,int isSecrecy,int pass,int grade,int isTop,int gate)
		{
			GetData getData=new GetData();
			DataSet ds=new DataSet();
			ds=getData.MessageBoardByPkId(pkId,GradeId,backGateId);
			// Assumes the lookup by pkId returns a row; only these five columns change before the
			// row is handed to ModifyData.
			DataRow myRow=ds.Tables["table"].Rows[0];
			myRow["isSecrecy"]=isSecrecy;
			myRow["checked"]=pass;
			myRow["gradeId"]=grade;
			myRow["isTop"]=isTop;
			myRow["gate"]=gate;

			DataAccess.ModifyData modifyData1=new ModifyData();
			modifyData1.MessageBoard(myRow);
		}
		private void delRow(int pkId)
		{
			GetData getData=new GetData();
			DataSet ds=new DataSet();
			ds=getData.MessageBoardByPkId(pkId,GradeId,backGateId);
			DataRow myRow=ds.Tables["table"].Rows[0];
			// The content is read before the delete because delRubbishFiles needs it after the row
			// is gone.
			string content=myRow["content"].ToString();
			DeleteData deleteData=new DeleteData();
			deleteData.MessageBoard(pkId);
			this.delRubbishFiles(content);
		}

		#endregion

		#region properties

		protected int bigClassId
		{
			get
			{
				// The id is taken by position: with 2, 3 or 5 parameters the first value is used.
				// So ?bigClassId=7&menuId=3 gives 7 but ?menuId=3&bigClassId=7 gives 3; other
				// counts give 0.
				if(this.Request.QueryString.Count==2 || this.Request.QueryString.Count==3 || this.Request.QueryString.Count==5)
				{
					return Convert.ToInt32(this.Request.QueryString[0]);
				}
				return 0;
			}
		}
		private string currentUrl
		{
			get
			{
				return PathPrefix + "user/manageMessageBoard.aspx?bigClassId=" + bigClassId +"&menuId="+this.menuId;	
			}
		}

        private bool _IsForward;
        public bool IsForward
        {
            set
            {
                _IsForward = value;
            }
            get
            {
                return _IsForward;
            }
        }

		/// <summary>
		/// 管理代码
		/// </summary>
		public string Authority
		{
			get
			{
				try
				{
					// A missing parameter makes ToString throw, which is caught and turned into an
					// empty string.
					return this.Request.QueryString["authority"].ToString();;
				}
				catch(System.Exception )
				{
					return "";
				}
			}
		}


		/// <summary>
		/// 管理姓名
		/// </summary>
		public string AccountName
		{
			get
			{
				try
				{
					return this.Request.QueryString["accountName"].ToString();;
				}
				catch(System.Exception )
				{
					return "";
				}
			}
		}

		/// <summary>
		/// 管理员ID
		/// </summary>
		public int AccountID
		{
			get
			{
				try
				{
					// A missing or non-numeric userId reads as 0.
					return Convert.ToInt32(this.Request.QueryString["userId"].ToString());
				}
				catch(System.Exception )
				{
					return 0;
				}
			}
		}
		#endregion

	}
}
