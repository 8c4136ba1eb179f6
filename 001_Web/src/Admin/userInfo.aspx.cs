/*
 * Shows a read-only profile for the user whose id is the first query-string value, loaded once on
 * the first request by primary key. Each column is copied into a label; the photo becomes an img
 * tag and the birth date is formatted as year, month and day. When task groups are supported, the
 * department id is mapped to a group name and the user's first role is shown. Otherwise the stored
 * department text is used.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
	/// <summary>
	/// userInfo 的摘要说明。
	/// </summary>
	public partial class userInfo : AdminPageBase
	{
        /// <summary>
        /// Filled by init on the first load only; on postback it stays null.
        /// </summary>
        protected DataSet ds;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            if (!IsPostBack)
                this.init();
		}

        private void init()
        {
            // Positional read, so the user id must be the first query parameter; Rows[0] below
            // throws if no user matches.
            int userId = Convert.ToInt32(Request.QueryString[0]);
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.UsersByPkId(userId);
            DataRow dr = ds.Tables["table"].Rows[0];
            name.Text = dr["userName"].ToString();
            fullName.Text = dr["fullName"].ToString();
            // An empty or whitespace-only photo column shows the placeholder image; otherwise the
            // stored file name is put, unquoted, into the src under images/uploadfiles.
            if (dr["photo"].ToString().Trim() == "")
            {
                pho.InnerHtml = "<img src=../editor/buttonimage/noUserPhoto.jpg />";
            }
            else
            {
                pho.InnerHtml = "<img src=..\\images\\uploadfiles\\" + dr["photo"].ToString() + " />";
            }
            sex.Text = dr["sex"].ToString();
            // born must parse as a date; month and day are not zero-padded, so month 3 day 5 shows
            // as 3月5日.
            DateTime born = Convert.ToDateTime(dr["born"].ToString());
            this.born.Text = born.Year.ToString() + "年" + born.Month.ToString() + "月" + born.Day.ToString() + "日";
            this.company.Text = dr["company"].ToString();

            //若支持课题（组）功能，则转换下所在编辑部/课题组
            if (sbwFunctionControle.IsSupportTasks())
            {
                LblDepartment.Text = "所在组";
                // departmentId 1 maps to the expert group and 3 to the overall task group; every
                // other value, including empty, shows the sub-task group.
                if (dr["departmentId"].ToString() == "1")
                    //专家组成员
                    department.Text = "专家组";
                else if (dr["departmentId"].ToString() == "3")
                    //总课题成员
                    department.Text = "总课题组";
                else
                    //子课题成员
                    department.Text = "子课题组";

                //添加角色
                DataAccess.Model.UsersInRoles[] uirs = DataAccess.Model.UsersInRoles.Deserialize(DataAccess.Model.UsersInRoles.SearchWithUserID(Convert.ToInt32(dr["pkId"])));
                // Only the first role is shown, and the role row stays hidden when the user has
                // none.
                if (uirs != null && uirs.Length > 0)
                {
                    this.RoleBox.Visible = true;
                    LblRole.Text = DataAccess.Model.Roles.Search(uirs[0].RoleID).RoleName;
                }
            }
            else
                this.department.Text = dr["department"].ToString();

            this.logTime.Text = dr["logTime"].ToString();
            this.logIp.Text = dr["logIp"].ToString();
            this.loginTime.Text = dr["loginTime"].ToString();
            this.loginIp.Text = dr["loginIp"].ToString();
            this.loginNum.Text = dr["loginNum"].ToString();
            this.appear.Text = dr["appear"].ToString();
            this.tel.Text = dr["tel"].ToString();
            this.qq.Text = dr["qq"].ToString();
            this.email.Text = dr["email"].ToString();
            this.intro.Text = dr["intro"].ToString();
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN : 该调用是 ASP.NET Web 窗体设计器所必需的。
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
