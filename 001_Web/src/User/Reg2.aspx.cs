/*
 * Code-behind for a self-registration page that creates a user account and can also assign a role.
 * Page_Load and Save_Click both check the allowReg switch from regUserInfo, and registration is
 * refused when the switch is off or cannot be read. The first load stores a five-character
 * verification code in Session. Save_Click compares the typed code with it, replaces it at once,
 * checks name, password and uniqueness, then inserts the user row and, for any department other
 * than 1, a UsersInRoles link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;
using DataAccess.Model;

namespace web.User
{
    public partial class Reg2 : UserPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // authorizationUser runs on every request, postback or not, before anything else.
            authorizationUser();
            if (!Page.IsPostBack)
            {

                if (!checkUserRegState())
                {
                    Response.Write("<html><head><script>alert('系统不允许新用户注册!');window.close();</script></head></html>");
                    return;
                }

                // The code is set only on the first load; after that, Save_Click issues each
                // following code.
                Session["verifycode"] = ConvertString.RndString(5);
            }
        }
        private bool checkUserRegState()
        {
            GetData GetData = new GetData();
            DataSet userInfo_ds = new DataSet();
            userInfo_ds = GetData.regUserInfo();
            int allowReg = 0;
            try
            {
                // A missing table or row, or a non-numeric value, throws and leaves allowReg at 0,
                // which closes registration.
                allowReg = Convert.ToInt32(userInfo_ds.Tables["table"].Rows[0]["allowReg"].ToString());
            }
            catch
            { }
            if (allowReg == 0)
            {
                return false;
            }
            return true;
        }
        protected void Save_Click(object sender, EventArgs e)
        {
            int err = 0;
            string errText = "";

            // Checked again on submit, so a form opened while registration was allowed cannot be
            // posted once it is off.
            if (!checkUserRegState())
            {
                Response.Write("<html><head><script>alert('系统不允许新用户注册!');window.close();</script></head></html>");
                return;
            }



            string verifycode = (string)Session["verifycode"];
            // The stored code is replaced before the comparison, so each code serves one
            // submission, whether it matched or not.
            Session["verifycode"] = ConvertString.RndString(5);
            string txtVerifycode = TxtVerifyCode.Text.Trim();
            string userName = TxtUserName.Text.Trim();
            string passwrod = TxtPassword.Text.Trim();
            string passwrod2 = TxtPasswrod2.Text.Trim();
            string fullName = TxtFullName.Text.Trim();
            int depId;
            // TryParse leaves 0 when the selection is empty or not numeric.
            int.TryParse(TxtDepartment.SelectedValue, out depId);
            int roleId;
            int.TryParse(TxtRoles.SelectedValue, out roleId);
            string company = TxtCompany.Text.Trim();
            string address = TxtAddress.Text.Trim();
            string postCode = TxtPostCode.Text.Trim();
            string email = TxtEmail.Text.Trim();
            string fax = TxtFax.Text.Trim();



            // Each failed check adds its own bit: 1 for the code, 2 for an empty name, 4 for an
            // empty or mismatched password, 8 for a name already taken.
            if (verifycode != txtVerifycode)
            {
                err = err + 1;
            }
            if (string.IsNullOrEmpty(userName))
            {
                err = err + 2;
            }
            if (string.IsNullOrEmpty(passwrod) || passwrod != passwrod2)
            {
                err = err + 4;
            }
            if (!Check(userName))
            {
                err = err + 8;
            }

            if (err > 0)
            {
                // Only the lowest set bit is reported. A wrong code plus a taken name gives 9, and
                // the code message is shown.
                if ((err & 1) > 0) { errText = "对不起,验证码不正确!"; }
                else if ((err & 2) > 0) { errText = "对不起,用户名非法!"; }
                else if ((err & 4) > 0) { errText = "对不起,密码输入不正确!"; }
                else
                { errText = "对不起,此用户已经存在!"; }
                Response.Write("<html><head><script>alert('" + errText + "');history.go(-1);</script></head></html>");
                return;

            }

            GetData GetData = new GetData();
            DataSet users_ds = new DataSet();
            // Fetching pkId 0 supplies the users table's columns for NewRow.
            users_ds = GetData.UsersByPkId(0);
            ModifyData ModifyData = new ModifyData();
            DataRow dr = users_ds.Tables["table"].NewRow();
            dr["pkId"] = 0;
            dr["userName"] = userName;
            dr["fullName"] = fullName;
            dr["password"] = passwrod;
            dr["question"] = "";
            dr["answer"] = "";
            dr["sex"] = "";
            dr["QQ"] = "";
            dr["email"] = email;
            dr["intro"] = "";
            dr["loginIp"] = null;
            dr["loginNum"] = 0;
            dr["loginTime"] = DBNull.Value;
            dr["logIp"] = Request.UserHostAddress;
            dr["logTime"] = System.DateTime.Now;
            dr["tel"] = "";
            dr["photo"] = "";
            dr["departmentId"] = depId;
            dr["company"] = company;
            dr["appear"] = 0;
            dr["networkTest"] = 0;
            dr["Auditing"] = 0;
            dr["manageAll"] = 0;
            dr["born"] = DateTime.Now;
            dr["isSbwUser"] = 1;
            dr["isDel"] = 0;
            dr["postcode"] = postCode;
            dr["address"] = address;
            dr["fax"] = fax;
            int newUserId = ModifyData.users(dr);

            // Department 1 gets no role row; any other department links the new user to the
            // selected role.
            if (depId != 1)
            {
                UsersInRoles ur = new UsersInRoles();
                ur.RoleID = roleId;
                ur.UserID = newUserId;
                UsersInRoles.Insert(ur);
            }

            this.RubbishFileNames = "";

            Response.Write("<html><head><script>alert('帐号注册成功！');window.close();</script></head></html>");
        }

        private bool Check(string user)
        {

            GetData GetData = new GetData();
            DataSet users_ds = new DataSet();
            users_ds = GetData.UsersByName(user);
            // Returns false when any user row already has that name.
            if (users_ds.Tables["table"].Rows.Count != 0)
            {
                return false;
            }
            return true;
        }
    }
}
