/*
 * Registers a new user account from the admin area. On the first request the page refuses with an
 * alert and closes the window when the allowReg setting is 0. Otherwise it stores a five-character
 * random string in session under "verifycode". Save_Click checks the name and password, rejects a
 * name that already exists, fills a users row with the form values and defaults, and saves it
 * through ModifyData.users. It then links the new user id to the chosen role, except for
 * department 1. Failures and success are both reported by writing alert scripts into the response.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using COM;
using DataAccess.Model;



namespace web.Admin
{
    public class reg2 : AdminPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox TxtUserName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox TxtPassword;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.TextBox TxtPasswrod2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.TextBox TxtFullName;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.DropDownList TxtDepartment;
        protected System.Web.UI.WebControls.DropDownList TxtRoles;
        protected System.Web.UI.WebControls.TextBox TxtCompany;
        protected System.Web.UI.WebControls.TextBox TxtAddress;
        protected System.Web.UI.WebControls.TextBox TxtPostCode;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.TextBox TxtEmail;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.TextBox TxtFax;
        protected System.Web.UI.WebControls.Button Save;

        protected void Page_Load(object sender, EventArgs e)
        {
            authorizationAdmin();
            if (Page.IsPostBack == false)
            {
                delRubbishFiles();
                // New accounts can only be created while checkUserRegState reads a nonzero
                // allowReg.
                if (!checkUserRegState())
                {
                    Response.Write("<script>alert('系统不允许新用户注册!');window.close();</script>");
                    return;
                }
                Session["verifycode"] = webBase.ConvertString.RndString(5);
            }
        }

        /// <summary>
        /// Reads allowReg from the first row of regUserInfo. A missing row, a null or a non-numeric
        /// value is swallowed and leaves 0, which blocks registration; for example "1" returns true
        /// and "abc" returns false.
        /// </summary>
        private bool checkUserRegState() {
            DataAccess.GetData GD = new DataAccess.GetData();
            DataSet myDataSet = new DataSet();
            myDataSet = GD.regUserInfo();
            int allowReg = 0;
            try {
                allowReg = Convert.ToInt32(myDataSet.Tables["table"].Rows[0]["allowReg"].ToString());
            }
            catch{
            }

            if (allowReg == 0) {
                return false;
            }
            return true;
        }


        protected void Save_Click(object sender, EventArgs e)
        {
            int mark = 0;
            string str = "";
            string user = TxtUserName.Text.Trim();
            string psw = TxtPassword.Text.Trim();
            string psw1 = TxtPasswrod2.Text.Trim();
            string realName = TxtFullName.Text.Trim();

            int depId;
            // TryParse yields 0 when the selected value is empty or not a number, so depId or
            // roleId can reach the save as 0.
            int.TryParse(TxtDepartment.SelectedValue, out depId);

            int roleId;
            int.TryParse(TxtRoles.SelectedValue, out roleId);

            string company = TxtCompany.Text.Trim();
            string address = TxtAddress.Text.Trim();
            string postcode = TxtPostCode.Text.Trim();
            string email = TxtEmail.Text.Trim();
            string fax = TxtFax.Text.Trim();
            
            // mark collects failures as bit flags: 2 for an empty name, 4 for an empty or
            // mismatched password, 8 for a name that is already taken.
            if (string.IsNullOrEmpty(user)) {
                mark = mark + 2;
            }

            if (string.IsNullOrEmpty(psw) || psw != psw1) {
                mark = mark + 4;
            }

            if (!Check(user)) {
                mark = mark + 8;
            }

            // The message follows a fixed priority: name, then password, then duplicate. For
            // example, a taken name with mismatched passwords gives mark 12; bit 4 is set, so the
            // password message is shown.
            if (mark > 0) {
                if ((mark & 2) > 0) {
                    str = "对不起,用户名非法!";
                }
                else if ((mark & 4) > 0) {
                    str = "对不起,密码输入不正确!";
                }
                else {
                    str = "对不起,此用户已经存在!";
                }
                // history.go(-1) sends the browser back to the filled form, and the return skips
                // all database work.
                Response.Write("<html><head><script>alert('" + str + "');history.go(-1);</script></head></html>");
                return;
            }

            DataAccess.GetData GD = new DataAccess.GetData();
            DataSet myDataSet = new DataSet();
            // Asking for key 0 is used only to get the schema of "table" for NewRow.
            myDataSet = GD.UsersByPkId(0);

            DataAccess.ModifyData MD = new DataAccess.ModifyData();
            DataRow myRow = myDataSet.Tables["table"].NewRow();
            myRow["pkId"] = 0;
            myRow["userName"] = user;
            myRow["fullName"] = realName;
            myRow["password"] = psw;
            myRow["question"] = "";
            myRow["answer"] = "";
            myRow["sex"] = "";
            myRow["QQ"] = "";
            myRow["email"] = email;
            myRow["intro"] = "";
            myRow["loginIp"] = null;
            myRow["loginNum"] = 0;
            myRow["loginTime"] = DBNull.Value;
            myRow["logIp"] = Request.UserHostAddress;
            myRow["logTime"] = DateTime.Now;
            myRow["tel"] = "";
            myRow["photo"] = "";
            myRow["departmentId"] = depId;
            myRow["company"] = company;
            myRow["appear"] = 0;
            myRow["networkTest"] = 0;
            myRow["Auditing"] = 0;
            myRow["manageAll"] = 0;
            myRow["born"] = DateTime.Now;
            myRow["isSbwUser"] = 1;
            myRow["isDel"] = 0;
            myRow["postcode"] = postcode;
            myRow["address"] = address;
            myRow["fax"] = fax;
            // The id returned by MD.users becomes the UserID of the role link below.
            int userId = MD.users(myRow);
            // Department 1 gets no role row. Any other department links the new user to roleId,
            // which is 0 if the role list had no number selected.
            if (depId != 1) {
                UsersInRoles ur = new UsersInRoles();
                ur.RoleID = roleId;
                ur.UserID = userId;
                UsersInRoles.Insert(ur);
            }

            RubbishFileNames = "";
            // After a successful save the browser is alerted and then sent to manageUsers.aspx.
            Response.Write("<html><head><script>alert('帐号注册成功！');location.href='manageUsers.aspx';</script></head></html>");
          
        }

        /// <summary>
        /// Returns true only when UsersByName finds no rows, meaning the name is still free.
        /// </summary>
        private bool Check(string user)
        {
            DataAccess.GetData GD = new DataAccess.GetData();
            DataSet myDataSet = new DataSet();
            myDataSet = GD.UsersByName(user);
            if (myDataSet.Tables["table"].Rows.Count != 0)
            {
                return false;
            }
            return true;
        }

        private void initSELTAREN() { }

        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
        }

    }
}
