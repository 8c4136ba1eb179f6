/*
 * Shows and saves the signed-in user's own profile. On first load the OK button is set from a
 * config flag. When UserId is non-zero, the user row is loaded and the controls are filled,
 * including year, month and day lists for the birth date. On submit the same row is read again by
 * UserId and the edited fields are copied back. The password changes only when the allow box is
 * checked, and the birth date is validated before ModifyData.users writes the row.
 * allow_CheckedChanged switches the password boxes and their validators together.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace web.User {
	public class editUser11 : UserPageBase {
	    protected System.Web.UI.HtmlControls.HtmlForm user;
	    protected System.Web.UI.WebControls.Label name;
	    protected System.Web.UI.WebControls.CheckBox allow;
	    protected System.Web.UI.WebControls.TextBox password;
	    protected System.Web.UI.WebControls.TextBox password1;
	    protected System.Web.UI.WebControls.CompareValidator vpass2;
	    protected System.Web.UI.WebControls.RequiredFieldValidator vpass1;
	    protected System.Web.UI.WebControls.TextBox fullName;
	    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
	    protected System.Web.UI.WebControls.TextBox question;
	    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
	    protected System.Web.UI.WebControls.TextBox answer;
	    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
	    protected System.Web.UI.WebControls.DropDownList sex;
	    protected System.Web.UI.WebControls.DropDownList born1;
	    protected System.Web.UI.WebControls.DropDownList born2;
	    protected System.Web.UI.WebControls.DropDownList born3;
	    protected System.Web.UI.WebControls.TextBox company;
	    protected System.Web.UI.WebControls.DropDownList department;
	    protected System.Web.UI.WebControls.TextBox tel;
	    protected System.Web.UI.WebControls.TextBox qq;
	    protected System.Web.UI.WebControls.TextBox email;
	    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator6;
	    protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
	    protected System.Web.UI.WebControls.TextBox photo;
	    protected System.Web.UI.WebControls.Image pic;
	    protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
	    protected System.Web.UI.WebControls.TextBox intro;
	    protected System.Web.UI.WebControls.Button ok;
	    protected DataSet ds;
	    protected void Page_Load(object sender, System.EventArgs e) {
	        if(!IsPostBack) {
	            initSELTAREN();
	            checkUser();
	        }
	    }
	
	    /// <summary>
	    /// The OK button is disabled whenever webBase.Config.isControlForSELTAREN is true.
	    /// </summary>
	    private void initSELTAREN(){
	        ok.Enabled = !webBase.Config.isControlForSELTAREN;
	    }
	
	    private void init(DataRow row) {
	        GetData gd = new GetData();
	        ds = gd.Department();
	        department.DataSource = ds;
	        department.DataBind();
	
	        // Builds years 1900 to 2049: i=0 gives 1900 and i=149 gives 2049. Index 70 (1970) is
	        // only a default that base.dropDown below can replace with the stored year.
	        string[] rows = new string[150];
	        for(int i=0;i<150;i++) {
	            int j=1900+i;
	            rows[i]=j.ToString();
	        }
	        born1.DataSource = rows;
	        born1.DataBind();
	        born1.SelectedIndex = 70;
	
	        string[] rows1 = new string[12];
	        for(int i=1;i<13;i++) {
	            rows1[i-1]=i.ToString();
	        }
	        born2.DataSource = rows1;
	        born2.DataBind();
	
	        string[] rows2 = new string[31];
	        for(int i=1;i<32;i++) {
	            rows2[i-1]=i.ToString();
	        }
	        born3.DataSource = rows2;
	        born3.DataBind();
	
	        name.Text = row["userName"].ToString();
	        fullName.Text = row["fullName"].ToString();
	        // The box is read-only in the form, but ok_Click still copies its text back into the
	        // row.
	        fullName.ReadOnly =true; 
	        question.Text = row["question"].ToString();
	        answer.Text = row["answer"].ToString();
	        base.dropDown(sex,row["sex"].ToString());
	        // All three birth-date lists are set from the one stored date, so row["born"] must
	        // convert to a DateTime or this throws.
	        base.dropDown(born1,Convert.ToDateTime(row["born"]).Year.ToString());
	        base.dropDown(born2,Convert.ToDateTime(row["born"]).Month.ToString());
	        base.dropDown(born3,Convert.ToDateTime(row["born"]).Day.ToString());
	        company.Text = row["company"].ToString();
	        base.dropDown(department,Convert.ToInt32(row["departmentId"].ToString()));
	        tel.Text = row["tel"].ToString();
	        qq.Text = row["qq"].ToString();
	        email.Text = row["email"].ToString();
	        photo.Text = row["photo"].ToString();
	        intro.Text = row["intro"].ToString();
	        // An empty or whitespace-only photo name shows the placeholder image; otherwise the
	        // stored name is attribute-encoded into an uploads path.
	        if(row["photo"].ToString().Trim()=="")
	            pho.InnerHtml = "<img src=../editor/buttonimage/noUserPhoto.jpg  />";
	        else
	            pho.InnerHtml = "<img src=\"../images/uploadfiles/" +HttpUtility.HtmlAttributeEncode(row["photo"].ToString())+ "\" /  height=80>";
	        ViewState["pkId"] = row["pkId"].ToString();
	    }
	
	    private void checkUser() {
	        // With UserId 0 nothing is loaded, so the lists are not bound and the fields stay
	        // empty.
	        if(UserId !=0)
	        {
	            DataSet ds = new DataSet();
	            GetData gd = new GetData();
	            ds = gd.UsersByPkId(UserId);
	            DataRow row = ds.Tables["table"].Rows[0];
	            init(row);
	        }    
	    }
	
#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent(){    
	
		}
#endregion
	
	    protected void ok_Click(object sender, System.EventArgs e) {
	        // Checked again on submit, since the fields are written back to the row looked up by
	        // UserId.
	        if(UserId == 0) {
	            alert("修改用户资料错误！");
	            return;
	        }
	        ModifyData md = new ModifyData();
	        DataRow row;
	        DataSet ds = new DataSet();
	        GetData gd = new GetData();
	        ds = gd.UsersByPkId(UserId);
	        // Starts from the current database row, so any column this handler does not set keeps
	        // its stored value.
	        row = ds.Tables["table"].Rows[0];
	        row["fullName"] = fullName.Text.Trim();
	        // When allow is unchecked the stored password is left as it was, and the password
	        // validators are off (see allow_CheckedChanged).
	        if(allow.Checked) {
	            row["password"] = password.Text.Trim();
	        }
	        row["question"] = question.Text.Trim();
	        row["answer"] = answer.Text.Trim();
	        row["sex"] = sex.SelectedItem.Text.Trim();
	        row["QQ"] = qq.Text.Trim();
	        row["email"] = email.Text.Trim();
	        row["intro"] = intro.Text.Trim();
	        // Each profile save clears loginTime to DBNull.
	        row["loginTime"] = System.DBNull.Value;
	        row["tel"] = tel.Text.Trim();
	        row["photo"] = photo.Text.Trim();
	        row["departmentId"] = department.SelectedItem.Value;
	        row["company"] = company.Text.Trim();
	        int bornYear = Convert.ToInt32(born1.SelectedItem.Value);
	        int bornMonth = Convert.ToInt32(born2.SelectedItem.Value);
	        int bornDay = Convert.ToInt32(born3.SelectedItem.Value);
	        // Rejects dates such as year 2001, month 2, day 30: DaysInMonth returns 28, so the
	        // user is alerted before new DateTime would throw ArgumentOutOfRangeException.
	        if(bornDay > DateTime.DaysInMonth(bornYear, bornMonth)) {
	            alert("出生日期错误！");
	            return;
	        }
	        row["born"] = new DateTime(bornYear, bornMonth, bornDay);
	        md.users(row);
	        // Cleared only after md.users has saved the row.
	        RubbishFileNames = "";
	        string sss = "<script>alert(\"恭喜您，用户资料修改成功！\")</script>";
	        Response.Write(sss);
	        close();
	    }
	
	    /// <summary>
	    /// Enables or disables both password boxes and both validators as one group, so an
	    /// unchecked box neither shows nor validates a new password.
	    /// </summary>
	    protected void allow_CheckedChanged(object sender, System.EventArgs e) {
	        if(allow.Checked) {
	            password.Enabled = true;
	            password1.Enabled = true;
	            vpass1.Enabled = true;
	            vpass2.Enabled = true;
	        } else {
	           password.Enabled = false;
	           password1.Enabled = false;
	           vpass1.Enabled = false;
	           vpass2.Enabled = false;
	        }
	    }
	}
}
