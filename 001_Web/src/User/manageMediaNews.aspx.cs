/*
 * Lets a user manage the video news items of one big class. Each request checks the user's right
 * on the menu, clears leftover files and, on the first request, builds a breadcrumb and binds one
 * page of news to a grid whose rows carry state dropdowns. The save button walks the grid rows,
 * updating or deleting each one, logs the deleted titles, then redirects. Grid commands either
 * redirect to the edit page or open a review window. Ids come from query values by position, and
 * canManage must be set before binding because it gates the add button and the edit links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using System.Text.RegularExpressions;


namespace web.User
{
	public class manageMediaNews:UserPageBase
	{
		protected HtmlForm newsMange;
		protected Module.menuout MenuBack1;
		protected DataList menuNav;
		protected DataGrid newsGrid;
		protected Label showPage;
		protected Button save;
		protected Button cancel;
		protected Button ok;		

		protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;

		public DataView dv;

		/// <summary>
		/// Stays false when menuId is 0, since authorizationUser is only called for a nonzero menu.
		/// The add button and edit links then stay disabled.
		/// </summary>
		private bool canManage=false;
	
		protected void Page_Load(object sender, EventArgs e)
		{
			ret=this.Request.Url.ToString();
			if(menuId!=0)
			{
				authorizationUser(menuId,ref canManage);	
			}
		

            // Runs on every request, postbacks included, before any binding.
            this.delRubbishFiles();
			if(!IsPostBack)
			{
				if(bigClassId!=0)
				{
					menuNavDataBind();

					newsGridDataBind(currentPageIndex);
				}
				else
				{
                    Response.Redirect(this.PathPrefix + "user/manageInfos.aspx");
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
			this.newsGrid.ItemCommand+=new DataGridCommandEventHandler(newsGrid_ItemCommand);
		}
		#endregion			


		protected int bigClassId
		{
			get
			{
				if(Request.QueryString.Count!=0)
				{
					// Reads the first query value by position, whatever its key. currentUrl puts
					// bigClassId first. A non-numeric value makes Convert.ToInt32 throw.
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
				if(Request.QueryString.Count!=0)
				{
					// Reads the second query value by position, so any query string here needs at
					// least two values.
					return Convert.ToInt32(Request.QueryString[1]);
				}
				else
				{
					return 0;
				}
			}
		}

		protected int currentPageIndex
		{
			get
			{
				// A missing key (null before ToString) or a non-number both fall into the catch,
				// which returns page 1.
				try
				{
					//得到制定的页号
					int page=Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return page;
				}
				catch
				{
					//有异常返回1
					return 1;
				}
			}
		}

		private string currentUrl
		{
			get
			{
				// Base URL passed to turnOverPage for the paging links.
				return PathPrefix + "user/manageMediaNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId;
			}
		}

		private void newsGridDataBind(int currentPage)
		{
			this.IC.InitAddButton(this.ok,this.MenuPurviewData);

			// The add button ends enabled only if IC enabled it and canManage is true.
			this.ok.Enabled=(this.ok.Enabled)?this.canManage:false;  

			DataSet newsData=new DataSet ();
			DataSet gradeData=new DataSet();
			GetData get=new GetData();
			GetData getGrade=new GetData();

			gradeData=getGrade.Grade();
			dv=new DataView();
			dv.Table=gradeData.Tables["table"];
			// Keeps grade rows whose pkId is at most the user's GradeId. For example, GradeId 3
			// keeps rows 1, 2 and 3.
			dv.RowFilter="pkId<="+GradeId;
			// Without ManageAll the user sees only their own news. The count is also filtered by
			// UserId, so the page total matches the rows shown.
			if(this.ManageAll==1)//可以管理所有
			{
				newsData=get.NewsByBigClassId(GradeId,backGateId,bigClassId,currentPage,pageSize);
				turnOverPage(currentPageIndex,DataAccess.ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,"news",0),webBase.Config.pageSize,currentUrl,showPage);
			}
			else
			{
				//可以管理属于自己的
				newsData=get.NewsByBigClassIdAndUserId(GradeId,backGateId,bigClassId,currentPage,pageSize,UserId);
				turnOverPage(currentPageIndex,DataAccess.ModifyData.newsBigClassIdCount(bigClassId,GradeId,GateId,UserId,"news"),webBase.Config.pageSize,currentUrl,showPage);
			}

			this.newsGrid.DataSource=newsData;
			this.newsGrid.DataBind();

			foreach(DataGridItem i in newsGrid.Items)
			{
				// Cells are read by position: 10 holds the grade, 11 a title-mode flag, 12 HTML
				// text and 0 the news pkId.
				dropDown((DropDownList)i.FindControl("gradeDrop"),i.Cells[10].Text.Trim());

				//显示标题
				if(Convert.ToInt32(i.Cells[11].Text.Trim())==0)
				{
					((HyperLink)i.FindControl("intactTitle")).ToolTip=((HyperLink)i.FindControl("intactTitle")).Text;
					// Plain titles longer than 10 characters are cut to their first 9 plus "...".
					// A 15-character title becomes 12 characters, and the tooltip keeps the full
					// text.
					if(((HyperLink)i.FindControl("intactTitle")).Text.Length>10)
					{
						((HyperLink)i.FindControl("intactTitle")).Text=((HyperLink)i.FindControl("intactTitle")).Text.Substring(0,9)+"...";
					}
				}
				else
				{
					// The whole HTML is lowercased, then the "currenturl" placeholder becomes a
					// newinfo.aspx link for this row. The hyperlink's own target is cleared.
					string strOut=i.Cells[12].Text.Trim().ToLower();
					strOut=Regex.Replace(strOut,"currenturl",PathPrefix+"newinfo.aspx?pkId="+i.Cells[0].Text.Trim());
					((HyperLink)i.FindControl("intactTitle")).NavigateUrl="";
					((HyperLink)i.FindControl("intactTitle")).Text=strOut;
				}

				DropDownList pass=(DropDownList)i.FindControl("pass");
				DropDownList isTop=(DropDownList)i.FindControl("isTop");
				DropDownList isRecommand=(DropDownList)i.FindControl("isRecommand");
				LinkButton edit=(LinkButton)i.FindControl("edit");
				CheckBox del=(CheckBox)i.FindControl("del");

				// Each state dropdown is re-initialised from its bound value and the menu purview.
				IC.InitStateDropDownList(pass,Convert.ToInt32(pass.SelectedValue),1,this.MenuPurviewData);
				this.IC.InitStateDropDownList(isTop,Convert.ToInt32(isTop.SelectedValue),3,this.MenuPurviewData);
				IC.InitStateDropDownList(isRecommand,Convert.ToInt32(isRecommand.SelectedValue),2,this.MenuPurviewData);
				IC.InitEditLinkButton(edit,this.MenuPurviewData);
				IC.InitDelCheckBox(del,this.MenuPurviewData);

				// Edit links get the same canManage gating as the add button.
				edit.Enabled=(edit.Enabled)?this.canManage:false; 
			}
		}

		/// <summary>
		/// Recursively follows parent ids: column 1 holds the parent and column 2 the name, stored
		/// at menuNum. It stops at parent 0. menuSet holds at most 20 levels.
		/// </summary>
		private void menuNavBuild(int pkId)
		{
			DataSet ds=new DataSet();
			ds=new DataAccess.GetData().MenuByPkId(pkId,1000000);
			int parentId=Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			menuSet[menuNum]=ds.Tables["table"].Rows[0][2].ToString();
			if(parentId==0)
				return;
			menuNum++;
			menuNavBuild(parentId);
		}

		private void menuNavDataBind()
		{			
			menuSet=new string[20];
			menuNavBuild(menuId);

			// Reverses the leaf-first chain so the root comes first. For example, menuNum 2 with
			// [leaf, mid, root] gives [root, mid, leaf].
			string[] temp=new string[menuNum+1];

			int i=0;
			while(i<=menuNum)
			{
				temp[i]=menuSet[menuNum-i];
				i++;
			}

			menuNav.DataSource=temp;
			menuNav.DataBind();

			int z=0;
			foreach(DataListItem j in menuNav.Items)
			{
				((Label)j.FindControl("menuName")).Text=temp[z];
				z++;
			}	
		}


		protected void ok_Click(object sender, EventArgs e)
		{
			edit=false;
			string url;
			// Omits pkId, so the add page opens for a new item.
			url=this.PathPrefix + "user/addMediaNews.aspx?bigClassId="+bigClassId+"&menuId="+menuId;
			Response.Redirect(url);
		}

		protected void save_Click(object sender, EventArgs e)
		{
			int newsId;
			int newstypeId;
			int passed;
			int recommend;
			int bigClass;
			int gate;
			bool del;
			string delLog="";
			string title;
			// A checked delete box removes the row and adds its title to the log. Otherwise the
			// five dropdown values are saved.
			foreach(DataGridItem i in newsGrid.Items)
			{
				del=((CheckBox)i.FindControl("del")).Checked;
				newsId=Convert.ToInt32(i.Cells[0].Text);
				// This is the displayed text, so the log may hold a shortened or rewritten title.
				title=((HyperLink)i.FindControl("intactTitle")).Text;
				if(!del)
				{
					recommend=Convert.ToInt32(((DropDownList)i.FindControl("isRecommand")).SelectedItem.Value);
					passed=Convert.ToInt32(((DropDownList)i.FindControl("pass")).SelectedItem.Value);
					bigClass=Convert.ToInt32(((DropDownList)i.FindControl("gradeDrop")).SelectedItem.Value);
					newstypeId=Convert.ToInt32(((DropDownList)i.FindControl("isTop")).SelectedItem.Value);
					gate=Convert.ToInt32(((DropDownList)i.FindControl("gate")).SelectedItem.Value);
					saveRow(newsId,recommend,passed,bigClass,newstypeId,gate);
				}
				else
				{
					delRow(newsId);
					delLog=delLog+"<br>"+title;
				}
			}
            // Written once after all rows, even when nothing was deleted.
            SetOperationLog("视频新闻管理：保存删除", "操作成功", "保存删除：" + delLog);

			Response.Redirect("manageMediaNews.aspx?type="+bigClassId+"&menuId="+menuId);
		}

		private void saveRow(int pkId,int isRecommand,int pass,int grade,int isTop,int gate)
		{
			GetData get=new GetData();
			DataSet ds=new DataSet();

			// Reloads the stored row, overwrites the edited fields and hands it to Medianews.
			ds=get.NewsByPkId(pkId,GradeId,backGateId);
			DataRow row=ds.Tables["table"].Rows[0];
			if(MenuPurviewData.CanAudit)
			{
				int bPassed;
				try
				{
					bPassed=Convert.ToInt32(row["passed"]);
				}
				catch
				{
					// An unreadable passed value becomes -1000, so any submitted value counts as a
					// change.
					bPassed=-1000;
				}
				// The auditor is recorded only when the user can audit and the pass state actually
				// changed.
				if(bPassed!=pass)
				{
					row["AuditUserID"]=this.UserId;
				}
			}	
			row["isRecommand"]=isRecommand;
			row["passed"]=pass;
			row["GradeId"]=grade;
			row["isTop"]=isTop;
			row["gate"]=gate;
			ModifyData modify=new ModifyData();

			modify.Medianews(row);
		}

		private void delRow(int pkId)
		{
			GetData get=new GetData();
			DataSet ds=new DataSet();
			ds=get.NewsByPkId(pkId,GradeId,backGateId);
			DataRow row=ds.Tables["table"].Rows[0];
            // Built from the row before the record is deleted, because the row data is needed for
            // the path.
            string filePath = row["content"].ToString() + "images/uploadfiles/" + row["imageName"].ToString();

            DataAccess.DeleteData delete = new DataAccess.DeleteData();
            delete.News(pkId);

            delRubbishFiles(filePath);
		}

		private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int newsId=Convert.ToInt32(e.Item.Cells[0].Text);
			string response="";
			int sign=0;
			switch(e.CommandName)
			{
				case "edit":
                    response = this.PathPrefix + "user/addMediaNews.aspx?bigClassId=" + bigClassId + "&menuId=" + menuId + "&pkId=" + newsId;
					// Session flag the edit page can read along with pkId.
					Session["edit"]=true;
					sign=1;
					break;
				case "review":
					// Review writes a script that opens a new window, instead of redirecting.
					response="<script>window.open('manageReview.aspx?newsId="+newsId+"')</script>";
					sign=2;
					break;
			}
			if(sign==1)
			{
				Response.Redirect(response);
			}
			else if(sign==2)
			{
				Response.Write(response);
			}
		}
	}
}
