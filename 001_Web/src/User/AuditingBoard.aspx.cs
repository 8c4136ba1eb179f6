/*
 * Lists the board items that the signed-in user may audit, one page at a time, and lets them
 * change, move up or delete each row. GetManageAllString turns the user's audit list into a SQL
 * filter fragment. Page_Load passes that fragment to the grid query and to the pending-count
 * queries in initNav. On the first request Page_Load binds the grid, which also fills recordCount,
 * and only then builds the page links from that count. save_Click walks the grid that was kept
 * from the previous request, saves or deletes each row, writes a log entry and then redirects.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI;
using DataAccess;
using webBase;
namespace web.User
{
	/// <summary>
	/// AuditingBoard 的摘要说明。
	/// </summary>
	public class AuditingBoard : UserPageBase
	{
		protected string[] pageUrl;
		protected string[] menuSet;
		protected int menuNum;
		/// <summary>
		/// Grade rows filtered to the current user's grade or lower; filled in newsGridDataBind and
		/// public so it can be reached from outside the class.
		/// </summary>
		public  DataView dv;

		/// <summary>
		/// Set by reference from AuditingBoardByUserId during newsGridDataBind; the page links and
		/// the empty-result redirect both read it afterwards.
		/// </summary>
		int recordCount;

		protected web.Module.menuout MenuBack1;

		/// <summary>
		/// A missing or non-numeric currentPageIndex makes the conversion throw, and the catch
		/// falls back to page 1, for example "?currentPageIndex=abc" gives 1.
		/// </summary>
		protected int currentPageIndex
		{
			get
			{
				try
				{
					int currentPageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString() );
					return currentPageIndex;
				}
				catch
				{
					return 1;
				}
			}
		}

		string currentUrl
		{
			get
			{
				// Base link for the page links, so each page link keeps the current value of a.
				return PathPrefix + "user/AuditingBoard.aspx?a=" + a;
			}
		}

		int a
		{
			get
			{
				try
				{
					// Reads the first query-string value by position, not by name:
					// "?a=3&currentPageIndex=2" gives 3, while "?currentPageIndex=2&a=3" gives 2.
					return Convert.ToInt32(Request.QueryString[0]);
				}
				catch
				{                   
					return 0;
				}
			}
		}

		protected  System.Web.UI.WebControls.HyperLink newsHyper;
		protected  System.Web.UI.WebControls.HyperLink messageHyper;
		protected  System.Web.UI.WebControls.HyperLink reviewsHyper;
		protected  System.Web.UI.WebControls.HyperLink hyLink;
		protected  System.Web.UI.WebControls.HyperLink hyPeople;
		protected  System.Web.UI.WebControls.HyperLink hyBoard;
		protected  System.Web.UI.WebControls.HyperLink hyLinkGang;
		protected  System.Web.UI.WebControls.DataGrid linkGrid;
 
		protected  System.Web.UI.WebControls.Label showPage;
		protected  System.Web.UI.WebControls.Button save;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			ret =  Request.Url.ToString();
			delRubbishFiles();
			// The grid is bound only on the first request; save_Click reads the rows that were
			// kept from that binding.
			if( ! IsPostBack)
			{
				if( UserId != 0 )
				{
					// Binding must come first because it fills recordCount, which turnOverPage
					// reads.
					newsGridDataBind(currentPageIndex);
					turnOverPage(currentPageIndex,recordCount,Config.pageSize,currentUrl,showPage);
					initNav();
				}
				else
    				Response.Redirect( PathPrefix + "user/manageMain.aspx?count=0");
			}

		}
		/// <summary>
		/// Menus with ManageAll 0 that are not contribute classes are limited to the user's own
		/// rows, and all other menus go into one IN list. For example, menu 5 of the first kind
		/// plus menus 7 and 8 with user 42 gives "((n.menuId=5 and n.usersId=42) or (n.menuId in
		/// (7,8))))".
		/// </summary>
		private string GetManageAllString()
		{
			string leftString=String.Empty;
			string left1String=String.Empty;
			string rightString=String.Empty;
			for(int i=0;i<PurviewSet.AuditList.Count;i++)
			{
				PurviewData menuData=(PurviewData)PurviewSet.AuditList[i];
				if(menuData.ManageAll==0 && !PurviewSet.IsContributeClass(menuData.MenuId))
				{
                    left1String += " or (n.menuId=" + menuData.MenuId.ToString() + " and n.usersId=" + UserId.ToString() + ") ";
				}
				else
				{
					rightString+=","+menuData.MenuId.ToString();
				}
			}
			// Each clause begins with " or ", so after trimming, the first two characters are that
			// leading "or" and are removed.
			left1String=left1String.Trim();
			if(left1String.StartsWith("or"))
			{
    				left1String=left1String.Remove(0,2);
			}
			if(rightString.StartsWith(","))
			{
				rightString=rightString.Remove(0,1);
			}
			if(String.IsNullOrEmpty(left1String))
			{
				if(String.IsNullOrEmpty(rightString))
				{
					// With no menus at all, this condition is always false, so the query matches
					// no rows.
					leftString="1<>1";
				}
				else
				{
					leftString="n.menuId in ("+rightString+")";
				}
			}
			else
			{
				if(String.IsNullOrEmpty(rightString))
				{
					leftString="("+left1String+")";
				}
				else
				{
					leftString="("+left1String+" or (n.menuId in ("+rightString+")))";
				}
			}
			return leftString;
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
            linkGrid.ItemCommand += new DataGridCommandEventHandler(newsGrid_ItemCommand);
		}
		#endregion
		/// <summary>
		/// Loads one page of board rows under the permission filter and binds them. It leaves for
		/// manageMain.aspx when there are no rows or no audit rights. Otherwise it fits each row's
		/// controls to the permissions of that row's menu.
		/// </summary>
		private void newsGridDataBind(int currentPage)
		{
			DataSet ds=new DataSet();
			DataSet gradeds=new DataSet();
			GetData gd=new GetData();
			GetData gdGrade=new GetData();
			gradeds=gdGrade.Grade();
			dv=new DataView();
			dv.Table=gradeds.Tables["table"];
			dv.RowFilter="pkId<="+GradeId.ToString();
			ds=gd.AuditingBoardByUserId( GradeId,-1,GetManageAllString(),currentPage,pageSize,UserId,ref recordCount);
			linkGrid.DataSource=ds;
			linkGrid.DataBind();
			// Response.Redirect ends the response here, so the per-row setup below runs only when
			// there are rows.
			if(recordCount==0 || PurviewSet.AuditList.Count==0)
			{
				Response.Redirect("manageMain.aspx");
			}
			DropDownList pass;
			DropDownList isTop;
			LinkButton edit;
			CheckBox del;
			PurviewData MenuPvSet;
			// Each title keeps its full text as the tooltip; a title longer than 15 characters is
			// shown as its first 9 characters plus "...", so a 20-character title becomes 12
			// characters.
			foreach(DataGridItem di in linkGrid.Items)
			{
				((HyperLink)di.FindControl("title")).ToolTip=((HyperLink)di.FindControl("title")).Text;
				if( ((HyperLink)di.FindControl("title")).Text.Length>15)
				{
					((HyperLink)di.FindControl("title")).Text=((HyperLink)di.FindControl("title")).Text.Substring(0,9)+"...";
				}
				pass=(DropDownList)di.FindControl("pass");
				isTop=(DropDownList)di.FindControl("isTop");
				edit=(LinkButton)di.FindControl("edit");
				del=(CheckBox)di.FindControl("del");
				// Cell 11 holds the menu id and cell 10 the big class id; when the user has no
				// permission entry for the menu, the first menu of that big class is used instead.
				MenuPvSet=GetMenuPurviewData(Convert.ToInt32(di.Cells[11].Text.Trim()));
				if(MenuPvSet==null)
				{
					DataSet BigClassIdDs=new GetData().MenuByBigClassId(Convert.ToInt32(di.Cells[10].Text.Trim()));
					int MenuId=Convert.ToInt32(BigClassIdDs.Tables[0].Rows[0]["pkId"]);
					MenuPvSet=GetMenuPurviewData(MenuId);
				}
				// Each drop-down is rebuilt from its current value, and the permissions decide
				// which states it may offer.
				IC.InitStateDropDownList(pass,Convert.ToInt32(pass.SelectedValue),PowerType.审核,MenuPvSet);
				IC.InitStateDropDownList(isTop,Convert.ToInt32(isTop.SelectedValue),PowerType.信息锁定,MenuPvSet);
				IC.InitEditLinkButton(edit,MenuPvSet);
				IC.InitDelCheckBox(del,MenuPvSet);
			}
		}

		/// <summary>
		/// Each row is either deleted, if its box is checked, or saved with its four drop-down
		/// values. An exception from saveRow is caught so that the loop goes on to the next row.
		/// The titles of deleted rows are joined with &lt;br&gt; for the log entry.
		/// </summary>
		protected void save_Click(object sender, System.EventArgs e)
		{
			int pkId,pass,isTop,gate,grade;
			bool del;
			string DelString="";
			string title;
			foreach(DataGridItem di in linkGrid.Items)
			{
				del=((CheckBox)di.FindControl("del")).Checked;
				pkId=Convert.ToInt32(di.Cells[0].Text);
				title=((HyperLink)di.FindControl("title")).Text;
				if(!del)
				{
					pass=Convert.ToInt32(((DropDownList)di.FindControl("pass")).SelectedItem.Value);
					grade=Convert.ToInt32(((DropDownList)di.FindControl("gradeDrop")).SelectedItem.Value);
					isTop=Convert.ToInt32(((DropDownList)di.FindControl("isTop")).SelectedItem.Value);
					gate=Convert.ToInt32(((DropDownList)di.FindControl("gate")).SelectedItem.Value);
					try
					{
						saveRow(pkId,pass,grade,isTop,gate);
					}
					catch
					{
                        ;
					}
				}
				else		
				{
					delRow(pkId);
					DelString=DelString+"<br>"+title;
				}
			}
			SetOperationLog("站点公告管理：保存删除","操作成功","保存删除："+DelString);
            // The redirect keeps a but not currentPageIndex, so the list opens again at page 1.
            string url ="AuditingBoard.aspx?a=" + a;
			Response.Redirect( url);
		}

		/// <summary>
		/// Reloads the row by pkId, limited by GradeId and backGateId, and writes four columns back
		/// through ModifyData.board; Rows[0] throws when no row matches.
		/// </summary>
		private void saveRow(int pkId,int pass,int grade,int isTop,int gate)
		{
			GetData gd=new GetData();
			DataSet ds=new DataSet();
			ds=gd.BoardByPkId(pkId, GradeId, backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
			dr["passed"]=pass;
			dr["GradeId"]=grade;
			dr["isTop"]=isTop;
			dr["gate"]=gate;

			ModifyData md=new ModifyData();
			md.board(dr);
		}

		private void delRow(int pkId)
		{
			GetData gd=new GetData();
			DataSet ds=new DataSet();
			ds=gd.BoardByPkId(pkId, GradeId, backGateId);
			DataRow dr=ds.Tables["table"].Rows[0];
			// The content is read before the row is deleted, so that delRubbishFiles still gets it
			// afterwards.
			string content=dr["boardContent"].ToString();
			DeleteData dd=new DeleteData();
			dd.Board(pkId);
			delRubbishFiles(content);
		}

		private void newsGrid_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			int pkId=Convert.ToInt32(e.Item.Cells[0].Text);
			string mClassId=e.Item.Cells[10].Text;
			string mId=e.Item.Cells[11].Text;
			string p=e.Item.Cells[12].Text;
			
			string Url="#";
			// Only the edit command builds a target; for any other command, location.href is
			// written as an empty string.
			switch(e.CommandName)
			{
				case "edit":                                               //mClassId menuId  mId
					// A value of "1" in cell 12 marks a copied entry, and the alert script is
					// written before the navigation script so it shows first.
					if(p=="1")
                        Response.Write("<script>alert('这条是抄送信息，修改操作将会影响原信息！');</script>");
                    Url = PathPrefix + "user/addBoard.aspx?bigClassId=" + mClassId + "&menuId=" + mId + "&pkId=" + pkId;
					Session["edit"]=true;
					break;
				default:Url="";
					break;
			}
			Response.Write("<script>location.href='"+Url+"';</script>");
		}
		/// <summary>
		/// Each count query asks for page 1 with a page size of 1, only to get the total back
		/// through the ref argument; the returned DataSet is overwritten each time. A link shows
		/// only when its count is not zero.
		/// </summary>
		private void initNav()
		{
			int newsNum=0;
			int reviewsNum=0;
			int boardNum=0;
			int linkNum=0;
			int peopleNum=0;
			int boardLink=0;
			int boardLinkGang=0;
			DataSet ds=new DataSet();
			ds=new GetData().AuditingNewsByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref  newsNum);
			ds=new GetData().AuditingReviewsByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref reviewsNum);
			ds=new GetData().AuditingMessageBoardByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref boardNum);
			ds=new GetData().AuditingLinkByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref linkNum);
			ds=new GetData().AuditingPeopleByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref peopleNum);
			ds=new GetData().AuditingBoardByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref boardLink);
			ds=new GetData().AuditingLinkGangByUserId(GradeId,-1,GetManageAllString(),1,1,UserId,ref boardLinkGang);

			if(newsNum!=0)
			{
				newsHyper.Visible=true;
				newsHyper.Text="您还有"+newsNum.ToString()+"条信息需要审核！";			
			}
			if(reviewsNum!=0)
			{
				reviewsHyper.Visible=true;
				reviewsHyper.Text="您还有"+reviewsNum.ToString()+"条信息的评论需要审核！";	
			}
			if(boardNum!=0)
			{
				messageHyper.Visible=true;
				messageHyper.Text="您还有"+boardNum.ToString()+"条留言需要审核！";	
			}
			if(linkNum!=0)
			{
				hyLink.Visible=true;
				hyLink.Text="您还有"+linkNum.ToString()+"条链接需要审核！";	
			}
			if(peopleNum!=0)
			{
				hyPeople.Visible=true;
				hyPeople.Text="您还有"+peopleNum.ToString()+"条人物事物介绍需要审核！";	
			}
			if(boardLinkGang!=0)
			{
				hyLinkGang.Visible=true;
				hyLinkGang.Text="您还有"+boardLinkGang.ToString()+"条列表链接需要审核！";	
			}
		}
	}
}
