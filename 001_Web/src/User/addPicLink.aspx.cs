/*
 * Lets a user add or edit a picture link: a name, target URL, uploaded picture path, size, grade,
 * gate and top flag. The page flow matches the text link page. Page_Load checks permission, binds
 * the grade list and, in edit mode, loads the row and renders a preview of the stored picture.
 * add_Click refuses to save until the hidden pic field holds a path. It then calls saveRow, clears
 * RubbishFileNames and redirects to success.aspx. Rows are saved through ModifyData.link with
 * IsPicLink set to 1.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;

using DataAccess;
namespace web.User
{
	public class addPicLink : UserPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
		public int fileId;
		private bool canManage;
		protected System.Web.UI.HtmlControls.HtmlForm addNews;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox url;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.CheckBox isTop;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button cancel;
		/// <summary>
		/// Carries the picture path between requests; editlink fills it from the stored row, and
		/// add_Click requires it to be non-empty.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden pic;
		#region 初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.next=Request.Url.ToString();
            // Permission is checked against the menu id taken from the second query value.
            this.authorizationUser( this.menuId, ref this.canManage );
			if(!IsPostBack)
			{
				this.init();
				this.add.Text = "添 加";
				this.add.Enabled=this.canManage;
				// With three query values the third is the pkId of the link being edited.
				if(this.edit && Request.QueryString.Count == 3)
				{
					this.editlink();
					this.add.Text = "更 新";
				}
                // A single query value is taken as the pkId, and edit is forced on so add_Click
                // updates instead of inserting.
                if (Request.QueryString.Count == 1)
                {
                    this.edit=true;
                    this.editlink();
                    this.add.Text = "更 新";
                }
				// The top checkbox is locked unless TopRight is 1.
				if(this.TopRight != 1)
					isTop.Enabled = false ; 			}
		}
		#endregion

		private void init()
		{
			DataSet gradeDS = new DataSet();
			GetData gradeData = new GetData();
			gradeDS = gradeData.Grade();
			DataView gradeDV = new DataView();
			gradeDV.Table = gradeDS.Tables["table"];
			// Only grades whose pkId does not exceed the user's GradeId are offered.
			gradeDV.RowFilter = "pkId<="+this.GradeId;
			grade.DataSource = gradeDV;
			// This binds the whole page, so any data-binding expressions in the markup are
			// evaluated as well as the grade list.
			this.DataBind();
		}

		private void editlink()
		{
			GetData getData = new GetData();
			DataSet ds = new DataSet();
			ds = getData.LinkByPkId( this.pkId ,this.GradeId,this.backGateId);
			// The form and preview are filled only when exactly one row comes back.
			if( ds.Tables["table"].Rows.Count == 1 )
			{
				DataRow dr = ds.Tables["table"].Rows[0];
				name.Text = dr["name"].ToString();
				url.Text = dr["url"].ToString();
				// Width and height are shown as stored and are also reused below to size the
				// preview.
				width.Text = dr["width"].ToString();
				height.Text = dr["height"].ToString();
				// External picture addresses get an IMG tag built here, with the address
				// HTML-encoded and an onload script that shrinks the image to the screen width
				// minus 333 pixels. Local paths are rendered by ConvertString.htmlString using the
				// path prefix and the upload folder setting.
				if(this.IsOuterLink(dr["pic"].ToString()))
				{
					this.pho.InnerHtml = "<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='"+HttpUtility.HtmlEncode(dr["pic"].ToString())+"' height="+Convert.ToInt32(dr["height"])+" width="+Convert.ToInt32(dr["width"])+" border=0>";
				}
				else
					this.pho.InnerHtml = ConvertString.htmlString(this.PathPrefix,dr["pic"].ToString(),Convert.ToInt32(dr["height"]),Convert.ToInt32(dr["width"]),Config.uploadUploadFiles);
				// The stored path goes into the hidden field so an unchanged picture is saved
				// again on update.
				this.pic.Value = dr["pic"].ToString();
				
				this.dropDown( this.grade,dr["grade"].ToString());
				this.gate.SelectedIndex = -1;
				// The gate number is used as the list position, so gate 0 selects the first item.
				this.gate.SelectedIndex =Convert.ToInt32(dr["gate"].ToString());
				if( Convert.ToInt32( dr["isTop"].ToString() ) == 1 )
				{
					this.isTop.Checked = true;
				}
				else
				{
					this.isTop.Checked = false;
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{

		}
		#endregion

		#region 获取管理级数相关属性
		#region 获取要修改内容的id，在编辑状态使用
		public int pkId
		{
			get
			{
				if( this.Request.QueryString.Count == 3 )
				{
					return Convert.ToInt32( Request.QueryString[2] );
				}
				else if(Request.QueryString.Count == 1)
				{
					return Convert.ToInt32(Request.QueryString[0]);
				}
				else
				{
					return 0;
				}
			}
		}
		#endregion

		#region bigClassId
		protected int bigClassId
		{
			get
			{
				return Convert.ToInt32( Request.QueryString[0] );
			}
		}
		#endregion

		#region menuId
		protected int menuId
		{
			get
			{
				return Convert.ToInt32( Request.QueryString[1] );
			}
		}
		#endregion
		#endregion

		#region 按钮事件
		#region 添加按钮
		protected void add_Click(object sender, System.EventArgs e)
		{
			// An empty pic value means nothing was uploaded; a script alert is written and the
			// save is skipped.
			if( this.pic.Value == "" )
			{
				string strJavaScript = "<script>alert(\"对不起，链接图片没有上传！\")</script>";
				Response.Write( strJavaScript );
				return;
			}
			if( this.edit )
			{
				this.saveRow( this.pkId );
			}
			else
			{
				this.saveRow( 0 );
			}

			// RubbishFileNames is cleared only after a successful save and before leaving the
			// page.
			this.RubbishFileNames="";
			Response.Redirect("success.aspx?bigClassId="+this.bigClassId.ToString()+"&menuId="+this.menuId.ToString());
		}
		#endregion

		#region 保存数据
		/// <summary>
		/// With pkId 0 the lookup only provides the column layout for NewRow; otherwise the first
		/// returned row is changed in place.
		/// </summary>
		private void saveRow( int pkId )
		{
			DataSet ds = new DataSet();
			GetData getData = new GetData();
			ModifyData modifyData = new ModifyData();
			ds = getData.LinkByPkId( pkId ,this.GradeId,this.backGateId);
			DataRow dr;
			if( pkId == 0 )
			{
				dr = ds.Tables["table"].NewRow();
				// Order, approval state, menu and class are set only for new rows, so an edit
				// keeps them.
				dr["pkId"] = 0;
				dr["ordering"] = 0;
				dr["passed"] = this.passed;
				dr["MenuId"] = this.menuId;
				dr["bigClassId"] = this.bigClassId;
				SetOperationLog("图片链接管理：新增图片链接","操作成功","新增图片链接："+name.Text);
			}
			else
			{
				dr = ds.Tables["table"].Rows[0];
				SetOperationLog("图片链接管理：编辑图片链接","操作成功","编辑图片链接："+name.Text);
			}			
			dr["name"] = name.Text.Trim();
			dr["url"] = url.Text.Trim();
			// Convert.ToInt32 throws a FormatException when the width or height text is not a
			// whole number, so these fields must hold digits.
			dr["width"] = Convert.ToInt32(width.Text.Trim());
			dr["height"] = Convert.ToInt32(height.Text.Trim());
			// The path is taken from the hidden field, not from the preview.
			dr["pic"] = pic.Value.Trim();
			dr["gate"] = Convert.ToInt32( gate.SelectedItem.Value );
			dr["GradeId"] = Convert.ToInt32( grade.SelectedItem.Value );
			dr["updateTime"] = System.DateTime.Now;
			dr["updateIp"] = Request.UserHostAddress;
			dr["isTop"] = isTop.Checked?1:0;
			dr["userId"]=this.UserId;
			// IsPicLink 1 marks a picture link, as opposed to the 0 written by the text link page.
			dr["IsPicLink"]=1;
			modifyData.link( dr );
		}
		#endregion

		#region 取消按钮
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect(this.ret);
		}
		#endregion
		#endregion


	}
}
