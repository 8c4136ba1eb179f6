/*
 * Add and edit page for an advertisement. Page_Load checks the user's rights into canManage, which
 * enables the add button, fills the grade list and, when the query string names an ad, loads that
 * ad into the form. pkId, bigClassId and menuId are read by position from the query string.
 * add_Click calls saveRow, which starts a new row or loads the existing one and deletes that ad's
 * old file. It then copies the form into the row, stores it through ModifyData.Ad and redirects to
 * success.aspx.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.User
{
	//广告管理
	public class addAd : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm adform;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.HtmlControls.HtmlSelect adtype;
		protected System.Web.UI.WebControls.TextBox title;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator7;
		protected System.Web.UI.WebControls.TextBox showUrl;
		protected System.Web.UI.WebControls.Image pic;
		protected System.Web.UI.WebControls.Image swf1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator8;
		protected System.Web.UI.WebControls.TextBox url;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.CheckBox isTop;
		protected System.Web.UI.WebControls.TextBox dating;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.WebControls.TextBox timing;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator3;
		protected System.Web.UI.WebControls.TextBox right;
		protected System.Web.UI.WebControls.TextBox top;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator4;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator5;
		protected System.Web.UI.WebControls.TextBox speed;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator6;
		protected System.Web.UI.WebControls.CheckBox ShowCloseCheckBox;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button cancel;
		public int fileId;
		protected System.Web.UI.WebControls.TextBox explain;
		protected System.Web.UI.WebControls.CheckBox CheckBox1;
		protected System.Web.UI.WebControls.TextBox AdPic;
		protected System.Web.UI.WebControls.DropDownList goodAd;
		/// <summary>
		/// Filled by reference in authorizationUser; here it only sets add.Enabled.
		/// </summary>
		private bool canManage;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			this.authorizationUser(this.menuId,ref canManage);
			if(!IsPostBack)
			{
				init();
				this.add.Text="添 加";
				add.Enabled=canManage;
				// With three query values the ad is loaded only if edit is already set. With one
				// value, edit is forced on and that value is the ad id.
				if(edit && Request.QueryString.Count==3)
				{

					editAd();
					this.add.Text="更 新";
				}
				if(Request.QueryString.Count==1)
				{
					edit=true;
					editAd();
					this.add.Text="更 新";
				}
				// Only a TopRight of 1 lets the user mark an ad as top.
				if(this.TopRight!=1)
				{
					isTop.Enabled=false;
				}
			}
		
		}
		private void init()
		{
			pic.ImageUrl=PathPrefix+"user/images/Image.gif";

			DataSet ds=new DataSet();
			DataAccess.GetData getDataObject=new DataAccess.GetData();
			ds=getDataObject.Grade();
			DataView ds1=new DataView();
			ds1.Table = ds.Tables["table"];
			// Lists only grades whose pkId is at most the user's GradeId.
			ds1.RowFilter = "pkId<="+GradeId;
			grade.DataSource=ds1;
			grade.DataBind();
		}

		private void editAd()
		{
			DataAccess.GetData getDataObject=new DataAccess.GetData();

			DataSet ds=new DataSet();
			ds=getDataObject.AdByPkId(pkId,GradeId,backGateId);
			// The form is filled only when exactly one row comes back.
			if(ds.Tables["table"].Rows.Count==1)
			{
				DataRow dr=ds.Tables["table"].Rows[0];
				showUrl.Text=dr["showUrl"].ToString();
				url.Text=dr["url"].ToString();
				title.Text=dr["title"].ToString();
				width.Text=dr["width"].ToString();
				height.Text=dr["height"].ToString();
				right.Text=dr["righter"].ToString();
				speed.Text=dr["speed"].ToString();
				top.Text=dr["toper"].ToString();
				dating.Text=dr["dating"].ToString();
				timing.Text=dr["timing"].ToString();
				// Type codes 1, 2, 4, 7, 8 and 9 map to option indexes 0 to 5; any other code
				// leaves the selection as it was.
				switch(Convert.ToInt32(dr["type"].ToString()))
				{
					case 1:
						this.adtype.SelectedIndex=0;
						break;
					case 2:
						this.adtype.SelectedIndex=1;
						break;
					case 4:
						this.adtype.SelectedIndex=2;
						break;
					case 7:
						this.adtype.SelectedIndex=3;
						break;
					case 8:
						this.adtype.SelectedIndex=4;
						break;

                    case 9:
                        this.adtype.SelectedIndex = 5;
                        break;

				}
				dropDown(grade,dr["grade"].ToString());
				this.gate.SelectedIndex=-1;
				// The stored gate value is used directly as the index, so gate values 0, 1 and 2
				// must match the list order. Setting -1 first clears the earlier selection.
				this.gate.SelectedIndex=Convert.ToInt32(dr["gate"].ToString());
				if(dr["isTop"].ToString()=="0")
				{
					isTop.Checked=false;
				}
				else
				{
					isTop.Checked=true;
				}
				if(dr["gate"].ToString()=="0")
				{
					gate.Items.FindByText("无限制");
				}
				else if(dr["gate"].ToString()=="1")
				{
					gate.Items.FindByText("内网");
				}
				else
				{
					gate.Items.FindByText("外网");
				}

                /**广告关闭字段**/
                if (dr["showClose"].ToString() == "0")
                {
                    this.ShowCloseCheckBox.Checked = false;
                }
                else
                {
                    this.ShowCloseCheckBox.Checked = true;
                }
			}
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{

		}
		#endregion

		protected void add_Click(object sender, System.EventArgs e)
		{
			// Any exception from saveRow, such as a blank or non-numeric size field, writes an
			// alert and stays on the page.
			try
			{
				saveRow(this.pkId,url.Text.Trim());
			}
			catch
			{
				string s="<script>alert(\"输入有错误,请重新校对 ！\")</script>";
				Response.Write(s);
				return;
			}
			// Clearing RubbishFileNames and redirecting happen only after a save that did not
			// throw.
			RubbishFileNames="";
			Response.Redirect("success.aspx?bigClassId="+bigClassId.ToString()+"&menuId="+menuId.ToString());
		}

		private void saveRow(int pkId,String fileName)
		{
			DataSet ds=new DataSet();
			DataAccess.GetData getDataObject=new DataAccess.GetData();
			DataAccess.ModifyData editObject=new DataAccess.ModifyData();

			ds=getDataObject.AdByPkId(pkId,GradeId,backGateId);
			DataRow dr;
			// pkId 0 means a new ad: a fresh row from the table schema gets zero clicks, the
			// passed state and the current menu and big class.
			if(pkId==0)
			{
				dr=ds.Tables["table"].NewRow();
				dr["pkId"]=0;
				dr["click"]=0;
				dr["passed"]=passed;
				dr["MenuId"]=menuId;
				dr["bigClassId"]=bigClassId;
				next = Request.Url.ToString();
				SetOperationLog("广告管理：新增广告","操作成功","新增广告："+title.Text);
			}
			else
			{
				dr=ds.Tables["table"].Rows[0];

				String uploadpath=Server.MapPath("..\\images\\uploadfiles");
                /*删除广告文件*/
				try
				{
					// GetFullPath resolves any ".." in url1 before the prefix check. A name that
					// leaves the uploads folder, such as "..\\web.config", throws and goes to the
					// failure alert without deleting. The trailing backslash stops a sibling
					// folder like "uploadfilesX" from matching.
					string uploadRoot=System.IO.Path.GetFullPath(uploadpath).TrimEnd('\\')+"\\";
					string adFile=System.IO.Path.GetFullPath(uploadpath+"\\"+dr["url1"].ToString().Trim());
					if(!adFile.StartsWith(uploadRoot,StringComparison.OrdinalIgnoreCase))
					{
						throw new UnauthorizedAccessException();
					}
					System.IO.File.Delete(adFile);
					string s="<script>alert(\"删除文件成功！\")</script>";
					Response.Write(s);	
				}
				catch
				{
					string s="<script>alert(\"删除文件失败！\")</script>";
					Response.Write(s);	
				}
				SetOperationLog("广告管理：编辑广告","操作成功","编辑广告："+title.Text);
			}
			
			// adtype.Value and each size and position box must hold whole numbers, otherwise
			// Convert.ToInt32 throws into add_Click's catch. insertNews and ordering are always
			// reset to 0.
			dr["type"]=Convert.ToInt32(adtype.Value);	
			dr["url"]=url.Text.Trim();	
			dr["title"]=title.Text.Trim();	
			dr["insertNews"]=0;
			dr["ordering"]=0;
			dr["showUrl"]=showUrl.Text.ToString().Trim();
			dr["width"]=Convert.ToInt32(width.Text.ToString());
			dr["speed"]=Convert.ToInt32(speed.Text.ToString());
			dr["height"]=Convert.ToInt32(height.Text.ToString());
			dr["dating"]=Convert.ToInt32(dating.Text.ToString());
			dr["timing"]=Convert.ToInt32(timing.Text.ToString());
			dr["righter"]=Convert.ToInt32(right.Text);
			dr["toper"]=Convert.ToInt32(top.Text);
			dr["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
			dr["GradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
			dr["menuId"]=menuId;
			dr["updateTime"]=DateTime.Now;
			dr["updateIp"]=Request.UserHostAddress;
			// Checkboxes are stored as 1 or 0 flags.
			dr["isTop"]=isTop.Checked==true?1:0;
			dr["userId"]=UserId;
            dr["showClose"] = this.ShowCloseCheckBox.Checked == true ? 1 : 0;
			editObject.Ad(dr);
		}
		/// <summary>
		/// Three query values give the third as the ad id, one value gives the first, and any other
		/// count gives 0, which saveRow treats as a new ad.
		/// </summary>
		public int pkId
		{
			get
			{
				if(Request.QueryString.Count==3)
					return Convert.ToInt32(Request.QueryString[2]);
				else if(Request.QueryString.Count==1)
					return Convert.ToInt32(Request.QueryString[0]);
				else return 0;
			}
		}
		/// <summary>
		/// bigClassId and menuId read positions 0 and 1, so they assume the three-value query form.
		/// </summary>
		protected int bigClassId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0]);
			}
		}
		protected int menuId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1]);
			}
		}
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			// ret supplies the return address; nothing is saved.
			Response.Redirect(ret);
		}
	}
}
