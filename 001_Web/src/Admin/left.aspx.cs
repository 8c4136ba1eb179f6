/*
 * Builds the admin left-hand menu by showing or hiding table rows according to feature switches,
 * configuration flags and the logged-in administrator. Page_Load calls authorizationAdmin first.
 * On the first request only, init reads the ASP property configuration and sets the share-backup
 * and unit-management rows. On every request, sbwFunctionControle checks adjust the add-user link
 * and the department, domain-layout and ASP rows, the name and role labels are filled, and
 * ControlSignUp decides the sign-up row. ASP_Click sends the administrator's name and password to
 * a web service and then redirects to the ASP management page.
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

using webBase;

namespace web.Admin
{
    public class left : AdminPageBase
    {
        protected HtmlForm Form1;
        public string reg;
        protected HtmlTableRow TrDomainToLayout;
        protected HtmlTableRow DepartmentBox;
        protected HtmlTableRow UnitManage;
        protected HtmlTableRow trSignUp;
        protected HtmlAnchor LinkAdminAddUser;
        protected HtmlTableRow trAsp;
        protected System.Web.UI.WebControls.Image ASPImage;
        protected HyperLink HyperLink1;
        protected HtmlTableRow trShareBackup;
        protected HyperLink manageName;
        protected Label managerType;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before any menu row is touched.
            authorizationAdmin();
            if (!Page.IsPostBack)
            {
                //读配置文件
                init();
            }
            // Any exception in this block is caught and discarded, so a failure part-way leaves
            // the later rows as they were and skips ControlSignUp.
            try
            {
                //支持任务功能时的需求
                if (sbwFunctionControle.IsSupportTasks())
                {
                    // With tasks supported, the add-user link points to adminAddUsers2.aspx and
                    // the department row is hidden; otherwise neither is changed here.
                    LinkAdminAddUser.HRef = "adminAddUsers2.aspx";
                    DepartmentBox.Visible = false;
                }

                //开通微地市需求
                if (sbwFunctionControle.IsSupportShuZiXiaoYuan())
                {
                    TrDomainToLayout.Visible = true;
                }
                else
                {
                    TrDomainToLayout.Visible = false;
                }

                // The ASP image, link and row show together only for the account named "admin" and
                // only when SupportASP returns exactly 1; any other value hides all three.
                if (AdminName == "admin" && sbwFunctionControle.SupportASP() == 1)
                {
                    ASPImage.Visible = true;
                    HyperLink1.Visible = true;
                    trAsp.Visible = true;
                }
                else
                { 
                    ASPImage.Visible = false;
                    HyperLink1.Visible = false;
                    trAsp.Visible = false;
                }
              
                switch (AdminName)
                {
                    // An empty admin name leaves reg unset and both labels untouched.
                    case "":

                        break;
                    default:
                        // reg holds a script call with the reg.aspx path under PathPrefix; with
                        // PathPrefix "/site/" it becomes openHomePageReg('/site/reg.aspx').
                        reg = "openHomePageReg('" + PathPrefix + "reg.aspx')";
                        manageName.Text = AdminName;
                        // Only an IsEqualAdmin value of exactly 1 gives the super-administrator
                        // label; every other value gives the ordinary-administrator label.
                        if (IsEqualAdmin == 1)
                        {
                            managerType.Text = "超级管理员";
                        }
                        else
                        {
                            managerType.Text = "普通管理员";
                        }
                        break;
                }

                this.ControlSignUp();
            }
            catch { }
        }

        /// <summary>
        /// 控制报名角标
        /// </summary>
        private void ControlSignUp()
        {
            GetData gd = new GetData();
            DataView dvTemplate = gd.Template().Tables[0].DefaultView;
            // The first table of the template data set goes through itemControle, and the view it
            // returns is the one filtered below.
            dvTemplate = sbwFunctionControle.itemControle(dvTemplate);
            dvTemplate.RowFilter = "code='signUp'";
            // The row shows only when exactly one template has code 'signUp'; zero matches or
            // duplicates both hide it.
            if (dvTemplate.Count == 1)
            {
                trSignUp.Visible = true;
            }
            else
            {
                trSignUp.Visible = false;
            }
        }

        #region Web Form 设计器生成的代码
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

        #region 读ASP属性配置文件， 并决定是否显示共享发布
        private void init()
        {
            // buildByAsp and IsShowSource are read only after ReadAspProperty, and only on the
            // first request, because init is not called on postback.
            webBase.Config.ReadAspProperty();
            if (webBase.Config.buildByAsp)
            {
                trShareBackup.Visible = true;
            }
            else
            {
                trShareBackup.Visible = false;
            }
            if (webBase.Config.IsShowSource)
            {
                this.UnitManage.Visible = true;
            }
            else
            {
                this.UnitManage.Visible = false;
            }
        }
        #endregion

        #region ASP
        private void ASP_Click(object sender, System.EventArgs e)
        {
            string webServiceAddress;
            try
            {
                // The name and password are passed in that order as the two positional arguments
                // of LoginASP on validateService.
                webServiceAddress = PathPrefix + "/AspApp/validateService.asmx";
                //帐户验证
                object[] obj = new object[2];
                obj[0] = AdminName;
                obj[1] = AdminPassword;
                object result = PageBase.InvokeWebservice(webServiceAddress, "WebApp", "validateService", "LoginASP", obj);
                // A result that is not a boxed int makes this cast throw, and the catch below
                // handles it.
                int loginResult = (int)result;
            }
            catch
            {
                alert("error");
            }

            // The redirect sits outside the try, so it runs whether the service call succeeded or
            // threw.
            Response.Redirect(PathPrefix + "/AspApp/admin/manageSystem.aspx");
        }
        #endregion
    
    }
}
