/*
 * Shows a registration application form. On first load it reads width, column id, template id and
 * background image from the '@'-separated parameter string, and resolves a CSS class from the
 * column record. On postbacks neither runs, so those fields keep their defaults. The save button
 * copies the trimmed form values into a UserApply model and inserts it. It then writes an alert
 * and a script that either reloads the current URL on success or steps back in history on failure.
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
using DataAccess.Model;

namespace web.Module
{
    public class userApply : ModuleBase
    {
        protected System.Web.UI.WebControls.TextBox itemParameters;
        protected System.Web.UI.HtmlControls.HtmlTable UserApplyTable;
        protected System.Web.UI.WebControls.TextBox UnitName;
        protected System.Web.UI.WebControls.TextBox IBE;
        protected System.Web.UI.WebControls.TextBox UserName;
        protected System.Web.UI.WebControls.TextBox Password;
        protected System.Web.UI.WebControls.TextBox Province;
        protected System.Web.UI.WebControls.TextBox City;
        protected System.Web.UI.WebControls.TextBox County;
        protected System.Web.UI.WebControls.DropDownList UnitType;
        protected System.Web.UI.WebControls.TextBox Phone;
        protected System.Web.UI.WebControls.TextBox Email;
        protected System.Web.UI.WebControls.RadioButtonList AllowSendSms;
        protected System.Web.UI.WebControls.RadioButtonList AllowSmsRemind;
        protected System.Web.UI.WebControls.TextBox Memo;
        protected System.Web.UI.WebControls.Button UserApplySave;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator8;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator3;
        /// <summary>
        /// Style class for the form, taken from the column record with a fallback default.
        /// </summary>
        protected string css = "";
        protected int width = 0;
        protected string BgPic = "";
        protected int bigClassPkId = 0;
        protected int layoutTemplateId = 0;
        protected string condition = "";
        protected string menuname = "";
        /// <summary>
        /// Parameter parsing and style lookup run only on the first GET, not on the save postback.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
            }
        }

        /// <summary>
        /// 初始化页面加载
        /// </summary>
        protected void init()
        {

        }
        //获得角色css样式
        private void GetCssName()
        {
            GetData data = new GetData();
            DataSet ds = data.BigClassByPkId(bigClassPkId);
            // Takes column index 7 of the first row of the column record. A blank or whitespace
            // value falls back to the default class.
            css = ds.Tables[0].Rows[0][7].ToString();
            if (css.Trim() == string.Empty || css.Trim() == null)
            {
                css = "userApply";
            }
        }
        /// <summary>
        /// Same '@' and '=' splitting as the questionnaire module. Only positions 0, 1, 3 and 5 are
        /// read, so the string needs at least six pairs.
        /// </summary>
        private void getAparams()
        {
            string strTheItemParameters;
            strTheItemParameters = itemParameters.Text.Trim();
            string[] pairs;
            int num1;
            string[] parameterName;
            string[] parameterValue;
            char[] conStr = new char[] { '@' };
            pairs = strTheItemParameters.Split(conStr);
            num1 = pairs.Length;
            parameterName = new string[num1];
            parameterValue = new string[num1];
            for (int i = 0; i < num1; i++)
            {
                string item = pairs[i];
                char[] conStr1 = new char[] { '=' };
                string[] pair = item.Split(conStr1);
                parameterName[i] = pair[0];
                parameterValue[i] = pair[1];
            }
            width = Convert.ToInt32(parameterValue[0]);//获取宽度
            bigClassPkId = Convert.ToInt32(parameterValue[1]);//角色
            layoutTemplateId = Convert.ToInt32(parameterValue[3]);
            BgPic = parameterValue[5];
            // Turns the file name into a path under the menu image folder. For example, "bg.gif"
            // becomes PathPrefix followed by "images/menu/bg.gif".
            BgPic = PathPrefix + "images/menu/" + BgPic;
        }

        protected void UserApplySave_Click(object sender, EventArgs e)
        {
            // The full current address, reused after a successful save to reload the same page.
            string webpath = PathPrefix + Request.RawUrl;
            string unitName = UnitName.Text.Trim();
            string IBE0 = IBE.Text.Trim();
            string userName = UserName.Text.Trim();
            string password = Password.Text.Trim();

            string province = Province.Text.Trim();
            string city = City.Text.Trim();
            string county = County.Text.Trim();
            // A non-numeric or empty selection leaves unitType at 0.
            int unitType; int.TryParse(UnitType.SelectedValue.Trim(), out unitType);

            string phone = Phone.Text.Trim();
            string email = Email.Text.Trim();


            // Only the value "1" maps to 1; any other selection, including none, stores 0.
            int allowSendSms = AllowSendSms.SelectedValue.Trim() == "1" ? 1 : 0;
            int allowSmsRemind = AllowSmsRemind.SelectedValue.Trim() == "1" ? 1 : 0;

            string memo = Memo.Text.Trim();


            UserApply userApplyMode = new UserApply();
            userApplyMode.UnitName = unitName;
            userApplyMode.IBE = IBE0;
            userApplyMode.UserName = userName;
            userApplyMode.Password = password;

            userApplyMode.Province = province;
            userApplyMode.City = city;                ;
            userApplyMode.County = county;
            userApplyMode.UnitType = unitType;

            userApplyMode.Phone = phone;
            userApplyMode.Email = email;
            userApplyMode.AllowSendSms = allowSendSms;
            userApplyMode.AllowSmsRemind = allowSmsRemind;

            userApplyMode.Memo = memo;

            // A positive return counts as success; zero or a negative value takes the failure
            // path.
            int result = UserApply.Insert(userApplyMode);

            if (result > 0)
            {
                alert("保存成功!");
                // JavaScriptStringEncode escapes the path so it can sit inside the single-quoted
                // script string.
                Response.Write("<script>location.href='" + HttpUtility.JavaScriptStringEncode(webpath) + "';</script>");
            }
            else
            {
                alert("保存失败!");
                // Steps back one page so the user returns to the filled-in form.
                Response.Write("<script>history.go(-1);</script>");
            }

        }
    }
}
