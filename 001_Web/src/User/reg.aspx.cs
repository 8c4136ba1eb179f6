/*
 * Registers a new user account. On the first request the page reads the allowReg setting, and
 * either fills the department and birth date lists or alerts and closes. It also stores a
 * five-character verification code in the session. ok_Click rechecks the validators, compares the
 * entered code with the session code and confirms that the lower-cased name is unused. It then
 * fills a new user row and rejects impossible birth dates. Finally it saves the row through
 * ModifyData.users, renews the code and switches from the form panel to the confirmation panel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.User
{
	public class reg : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm user;
		protected System.Web.UI.WebControls.Panel regPanel;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label nameExit;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.TextBox password1;
		protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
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
		protected System.Web.UI.WebControls.TextBox intro;
		protected System.Web.UI.WebControls.TextBox VerifyCode;
		protected System.Web.UI.WebControls.Label VerifyCodeLabel;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
		protected System.Web.UI.WebControls.Panel okPanel;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator7;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		/// <summary>
		/// Holds the department data bound in init; ok_Click uses its own local DataSet.
		/// </summary>
		protected System.Data.DataSet ds;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			this.authorizationUser( );
			if(!IsPostBack)
			{
				// Whether the register button can be used is decided by
				// sbwFunctionControle.IsEditUser.
				this.ok.Enabled=web.Admin.sbwFunctionControle.IsEditUser();
				if( this.checkUserRegState()  )
				{
					this.init();
				}
				else
				{
					this.alert("系统不允许新用户注册!");
					this.close();
				}
				// A new code is stored on every first load, whether or not registration is
				// allowed.
				Session["verifycode"] = webBase.ConvertString.RndString(5);
			}
		}
		/// <summary>
		/// Registration is allowed only when allowReg in the first row is a non-zero number. A
		/// missing table or row, or a non-numeric value, is caught and leaves 0, which refuses
		/// registration.
		/// </summary>
		private bool checkUserRegState()
		{
			GetData getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.regUserInfo();
			int i = 0;
			try
			{
				i=	Convert.ToInt32( ds.Tables["table"].Rows[0]["allowReg"].ToString());
			}
			catch{}
			if( i == 0 )
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		private void init()
		{
			GetData getData = new GetData();
			ds = getData.Department();
			department.DataSource = ds;
			this.department.DataBind();
			string[] lis = new string[150];
			// Fills years 1900 to 2049, 150 entries.
			for(int i=0;i<150;i++)
			{
				int year = 1900 + i;
				lis[i] = year.ToString();
			}
			this.born1.DataSource=lis;
			this.born1.DataBind();
			string[] mon = new string[12];
			for(int j=1;j<13;j++)
			{
				mon[j - 1] = j.ToString();
			}
			this.born2.DataSource = mon;
			this.born2.DataBind();
			string[] day = new string[31];
			for(int k=1;k<32;k++)
			{
				day[k - 1] = k.ToString();
			}
			this.born3.DataSource = day;
			this.born3.DataBind();
			// Index 71 preselects 1971, since the list starts at 1900.
			this.born1.SelectedIndex = 71;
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

		}
		#endregion

		#region	按钮
		protected void ok_Click(object sender, System.EventArgs e)
		{
			// The validators are checked again on the server before anything else.
			if( !Page.IsValid )
			{
				return;
			}
			#region 验证码检查
			string rand = (string)Session["verifycode"];
			// A missing code, for example after the session has expired, stops the registration
			// with a message.
			if(rand==null || rand=="")
			{
				VerifyCodeLabel.Text = "<a href=?>"+"验证码已过期，请重新登录"+"</a>";
				VerifyCode.Text="";
				return;
			}
			// The comparison is exact and case-sensitive. On a mismatch a new code replaces the
			// old one, so the same code cannot be tried twice.
			if ( rand!=VerifyCode.Text) 
			{
				VerifyCodeLabel.Text = "验证码错误，请重新输入" ;
				VerifyCode.Text="";
				Session["verifycode"] = webBase.ConvertString.RndString(5);
				return;
			}
			#endregion
			// The name is lower-cased and trimmed both for this check and for storage, so "Tom "
			// and "tom" count as the same name.
			if( ! Check( name.Text.ToLower().Trim() ) )
			{
				nameExit.Visible = true;
				return;
			}
			GetData getData = new GetData();
			DataSet ds = new DataSet();
			// Looking up pkId 0 is used to get the user table's columns for NewRow.
			ds = getData.UsersByPkId(0);
			ModifyData modifyData = new ModifyData();
			DataRow dr = ds.Tables["table"].NewRow();  
			dr["pkId"] = 0;
			dr["userName"] = name.Text.ToLower().Trim();
			dr["fullName"] = fullName.Text.Trim();
			dr["password"] = password.Text.Trim();
			dr["question"] = question.Text.Trim();
			dr["answer"] = answer.Text.Trim();
			dr["sex"] = sex.SelectedItem.Text.Trim();
			dr["QQ"] = qq.Text.Trim();
			dr["email"] = email.Text.Trim();
			dr["intro"] = intro.Text.Trim();
			dr["loginIp"] = null;
			dr["loginNum"] = 0;
			dr["loginTime"] = System.DBNull.Value;
			dr["logIp"] = Request.UserHostAddress;
			dr["logTime"] = System.DateTime.Now;
			dr["tel"] = tel.Text.Trim();
			dr["photo"] = "";
			dr["departmentId"] = department.SelectedItem.Value;
			dr["company"] = company.Text.Trim();
			// New accounts start with appear, networkTest, Auditing and manageAll all set to 0.
			dr["appear"] =0;
			dr["networkTest"] =0;
			dr["Auditing"] =0;
			dr["manageAll"] = 0 ;
			int bornYear = Convert.ToInt32(born1.SelectedItem.Value);
			int bornMonth = Convert.ToInt32(born2.SelectedItem.Value);
			int bornDay = Convert.ToInt32(born3.SelectedItem.Value);
			// The lists allow any day from 1 to 31 in any month, so impossible dates are caught
			// here before anything is saved. For 1971-2-30, DaysInMonth gives 28 and the date is
			// rejected.
			if( bornDay > DateTime.DaysInMonth(bornYear, bornMonth) )
			{
				this.alert("出生日期无效!");
				return;
			}
			dr["born"] = new DateTime(bornYear, bornMonth, bornDay);
			dr["isCalderoUser"]=1;
			dr["isDel"]=0;
			modifyData.users( dr );
			// The code is renewed after a successful save so it cannot be reused for another
			// registration.
			Session["verifycode"] = webBase.ConvertString.RndString(5);
			RubbishFileNames="";
			// The form is hidden and the confirmation panel shown in its place.
			this.regPanel.Visible = false;
			this.okPanel.Visible = true;
		}

		/// <summary>
		/// Returns true when no user with that name exists, meaning the name is free.
		/// </summary>
		private bool Check( string user )
		{
			GetData getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.UsersByName( user );
			if( ds.Tables["table"].Rows.Count == 0 )		//没有此项
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion
	}
}
