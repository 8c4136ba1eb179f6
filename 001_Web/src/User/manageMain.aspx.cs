/*
 * Entry page of the user back end that sends an auditor to the first audit queue with pending
 * work. Page_Load first turns away a request without UserName. Otherwise, on first load and only
 * when PurviewSet has audit entries, it counts each queue and redirects to the first one with a
 * nonzero count. The order is news, reviews, message board, links, people, board, link gang. When
 * nothing is pending, the page itself renders.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using DataAccess;
namespace web.User
{
    /// <summary>
    /// manageMain 的摘要说明。
    /// </summary>
    public class manageMain : UserPageBase
    {
        protected HtmlForm Form1;
        protected Module.menuout MenuBack1;//左侧菜单树控件
        /// <summary>
        /// Totals for each queue, filled by reference in Page_Load.
        /// </summary>
        private int newsRecordCount = 0;
        private int reviewsRecordCount = 0;
        private int messageBoardRecordCount = 0;
        private int linkCount = 0;
        private int peopleCount = 0;
        private int boardCount = 0;
        private int linkGangCount = 0;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The script shows an alert and sends the browser to login.aspx. Response.End stops
            // the page there.
            if (string.IsNullOrEmpty(UserName))//如果没有相应的session或cookie值时，应转入登录页
            {
                Response.Write("<script>alert(\"对不起，您还没有登录或登录已超时！\");location='login.aspx'</script>");
                Response.End();
                return;
            }
            if (!Page.IsPostBack)
            {

                // An empty AuditList skips every count. GetManageAllString would produce "1<>1"
                // for it in any case.
                if (this.PurviewSet.AuditList.Count != 0)
                {
                    DataSet newsDataSet1 = new DataSet();
                    GetData getData1 = new GetData();
                    // Page 1 with size 1 is requested only to receive the total through the ref
                    // count. Each call rebuilds the condition string from PurviewSet.
                    newsDataSet1 = getData1.AuditingNewsByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref newsRecordCount);
                    DataSet newsDataSet2 = new DataSet();
                    GetData getData2 = new GetData();
                    newsDataSet2 = getData2.AuditingReviewsByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref reviewsRecordCount);
                    DataSet newsDataSet3 = new DataSet();
                    GetData getData3 = new GetData();
                    newsDataSet3 = getData3.AuditingMessageBoardByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref messageBoardRecordCount);
                    DataSet dataSet4 = new DataSet();
                    GetData getData4 = new GetData();
                    dataSet4 = getData4.AuditingLinkByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref linkCount);
                    DataSet dataSet5 = new DataSet();
                    GetData getData5 = new GetData();
                    dataSet5 = getData5.AuditingPeopleByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref peopleCount);
                    DataSet dataSet6 = new DataSet();
                    GetData getData6 = new GetData();
                    dataSet6 = getData6.AuditingBoardByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref boardCount);
                    DataSet dataSet7 = new DataSet();
                    GetData getData7 = new GetData();
                    dataSet7 = getData7.AuditingLinkGangByUserId((int)this.GradeId, -1, this.GetManageAllString(), 1, 1, this.UserId, ref linkGangCount);
                    // The first nonzero count wins, so this chain sets the priority.
                    // AuditingLinkGang.aspx redirects back here when it has no rows left, which
                    // runs this chain again.
                    if (newsRecordCount != 0)
                    {
                        Response.Redirect("AuditingNews.aspx");
                    }
                    else if (reviewsRecordCount != 0)
                    {
                        Response.Redirect("AuditingReviews.aspx");
                    }
                    else if (messageBoardRecordCount != 0)
                    {
                        Response.Redirect("AuditingMessageBoard.aspx");
                    }
                    else if (linkCount != 0)
                    {
                        Response.Redirect("AuditingLink.aspx");
                    }
                    else if (peopleCount != 0)
                    {
                        Response.Redirect("AuditingPeople.aspx");
                    }
                    else if (boardCount != 0)
                    {
                        Response.Redirect("AuditingBoard.aspx");
                    }
                    else if (linkGangCount != 0)
                    {
                        Response.Redirect("AuditingLinkGang.aspx");
                    }
                }
            }

        }
        /// <summary>
        /// Builds the same menu condition as the audit pages from PurviewSet.AuditList. Entries
        /// with ManageAll set, or contribute classes, go into an IN list; the others match only the
        /// user's own records. Example: menus 4 and 6 of the first kind alone give "n.menuId in
        /// (4,6)". Menu 2 of the second kind alone, with UserId 5, gives "( (n.menuId=2 and
        /// n.usersId=5))".
        /// </summary>
        private string GetManageAllString()//PurviewSet必须初始化后才能用！
        {
            string returnString = string.Empty;
            string tempStringWhere = string.Empty;
            string tempStringIn = string.Empty;
            for (int i = 0; i < PurviewSet.AuditList.Count; i++)
            {
                PurviewData purview = PurviewSet.AuditList[i];
                if (purview.ManageAll == 0 && !PurviewSet.IsContributeClass(purview.MenuId))
                    //如果用户类型不是管理全部栏目
                {
                    tempStringWhere = tempStringWhere + " or (n.menuId=" + purview.MenuId.ToString() + " and n.usersId=" + this.UserId.ToString() + ") ";
                }
                else
                    tempStringIn = tempStringIn + "," + purview.MenuId.ToString();
            }
            tempStringWhere = tempStringWhere.Trim();
            // After Trim the leading "or" can be cut off; one space remains in front of the first
            // clause.
            if (tempStringWhere.StartsWith("or"))
                tempStringWhere = tempStringWhere.Remove(0, 2);
            if (tempStringIn.StartsWith(","))
                tempStringIn = tempStringIn.Remove(0, 1);
            if (string.IsNullOrEmpty(tempStringWhere))
            {
                if (string.IsNullOrEmpty(tempStringIn))
                {
                    returnString = "1<>1"; //表示一条都不显示
                }
                else
                {
                    returnString = "n.menuId in (" + tempStringIn + ")";
                }
            }
            else
                if (string.IsNullOrEmpty(tempStringIn))
                {
                    returnString = "(" + tempStringWhere + ")";
                }
                else
                {
                    returnString = "(" + tempStringWhere + " or (n.menuId in (" + tempStringIn + ")))";
                }
            return returnString;
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit. It wires no handlers on this page.
        /// </summary>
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


    }
}
