/*
 * A page for adding or editing a person or item introduction. Page_Load checks the user's rights
 * for the menu, fills the grade list, and on an edit request with three query values loads the
 * record into the form. ok_Click passes the form to saveRow, which gets the row through
 * GetData.PeopleByPkId, either a new row for id 0 or the fetched one, copies the fields into it
 * and hands it to ModifyData.people. After that it clears RubbishFileNames and redirects. The
 * query-string properties read values by position, not by name, so the number of values decides
 * which id is used.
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

namespace web.User
{
	public class addPeople : UserPageBase
	{
		/// <summary>
		/// Saved into ViewState by init.
		/// </summary>
		public int fileId;//文件ID 非管理员编辑记录时用,用于和登录时在contentInfo 记录的id作比较
		/// <summary>
		/// Filled by authorizationUser; it decides whether the save button is enabled.
		/// </summary>
		bool canManage;
		protected System.Web.UI.HtmlControls.HtmlForm addNews;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.DropDownList sex;
		protected System.Web.UI.WebControls.TextBox department;
		protected System.Web.UI.WebControls.TextBox honorType;
		protected System.Web.UI.WebControls.TextBox honorGrade;
		protected System.Web.UI.HtmlControls.HtmlSelect introduceType;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.CheckBox isTop;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden infoBody;
		protected System.Web.UI.HtmlControls.HtmlInputHidden imageName;
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;

		protected void Page_Load( object sender, EventArgs e )
		{			
			// This runs on every request, postbacks included, before any form setup.
			authorizationUser( menuId, ref canManage );
			if ( !IsPostBack )
			{
				init();
				ok.Text = "添 加";
				ok.Enabled = canManage;
				// A record is loaded only when the base class reports edit mode and exactly three
				// query values are present, since pkId then reads the third.
				if ( edit && Request.QueryString.Count == 3 )
				{
					editPeople();
					ok.Text = "更 新";
				}
				// Only a TopRight value of 1 lets the user set the top flag.
				if (TopRight!=1)
				{
					isTop.Enabled=false;
				}
			}
		}
		
		/// <summary>
		/// 初始化
		/// </summary>
		private void init()
		{
			ViewState["fileId"] = fileId;
			GetData gd = new GetData();
			DataSet grades = new DataSet();
			GetData gd2 = new GetData();
			grades = gd2.Grade();
			DataView grade = new DataView();
			grade.Table = grades.Tables["table"];
			// Only grades whose pkId is at or below the user's GradeId are offered; with GradeId
			// 3, grades 1, 2 and 3 appear.
			grade.RowFilter = "pkId<=" + GradeId;
			this.grade.DataSource = grade;
			this.grade.DataBind();			
			// Binds the whole page after the grade list has its filtered source.
			DataBind();
		}

		/// <summary>
		/// 编辑人物介绍
		/// </summary>
		private void editPeople()
		{
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			ds = gd.PeopleByPkId( pkId, GradeId, backGateId );
			// The form is filled only when exactly one row matches the id, grade and gate;
			// otherwise it stays blank.
			if ( ds.Tables["table"].Rows.Count == 1 )
			{
				DataRow dRow = ds.Tables["table"].Rows[0];
				content1.Value = RConvertUrl(dRow["introduce"].ToString());
				name.Text = dRow["name"].ToString();
				// Sex is selected only for introduction type 0; other types clear the selection.
				if (dRow["introduceType"].ToString() == "0")
				{
					dropDown(sex, dRow["sex"].ToString());
				}
				else
				{
					sex.SelectedIndex=-1;
				}
				department.Text = dRow["department"].ToString();
				honorType.Text = dRow["honorType"].ToString();
				honorGrade.Text = dRow["honorGrade"].ToString();
				// Both introduceType and gate are chosen by position from the stored number, while
				// saveRow stores gate from SelectedItem.Value, so the two agree only when each
				// gate item's value equals its index.
				introduceType.SelectedIndex = Convert.ToInt32(dRow["introduceType"]);
				dropDown( grade, dRow["grade"].ToString() );
				gate.SelectedIndex = Convert.ToInt32(dRow["gate"]);
				isTop.Checked = Convert.ToInt32(dRow["isTop"]) == 1;
				// Builds the image preview markup from the stored file name and size, and keeps
				// the file name in imageName so that saving without a new upload keeps the same
				// picture.
				pho.InnerHtml = webBase.ConvertString.htmlString(PathPrefix, dRow["pic"].ToString(), Convert.ToInt32(dRow["height"]), Convert.ToInt32(dRow["width"]), Config.uploadUploadFiles);
				imageName.Value = dRow["pic"].ToString();
				width.Text = dRow["width"].ToString();
				height.Text = dRow["height"].ToString();
			}
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit( EventArgs e )
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit( e );
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ID = "addNews";
		}
		#endregion

		protected void ok_Click ( object sender, EventArgs e )
		{
			// In edit mode the id comes from the query string; otherwise 0 tells saveRow to create
			// a row.
			if ( edit )
				saveRow( pkId );
			else
				saveRow( 0 );

			// Cleared only after the save has finished, just before the redirect.
			RubbishFileNames = "";
			Response.Redirect( "success.aspx?bigClassId=" + bigClassId.ToString() + "&menuId=" + menuId.ToString() );
		}

		/// <summary>
		/// 保存记录
		/// </summary>
		private void saveRow ( int pkId )
		{
			// This pkId is the parameter, which hides the property with the same name.
			GetData gd = new GetData();
			DataSet ds = new DataSet();
			ds = gd.PeopleByPkId( pkId, GradeId, backGateId );
			DataRow dRow;
			if ( pkId == 0 )
			{
				// A new row gets id 0, ordering 0 and the current menu and class, and writing next
				// here also records the current page URL.
				dRow = ds.Tables["table"].NewRow();
				dRow["pkId"] = 0;
				dRow["ordering"] = 0;
				dRow["passed"] = passed;
                dRow["MenuId"] = menuId;//当pkid为0时菜单id传入值
                dRow["bigClassId"] = bigClassId;
				next = Request.Url.ToString();
				SetOperationLog("人物或事物介绍管理：新增人物或事物介绍","操作成功", "新增人物或事物介绍："+name.Text);//内容管理操作日志
			}
			else
			{
				// An existing record is expected to be the first fetched row; if no row matched,
				// this index throws.
				dRow = ds.Tables["table"].Rows[0];
				SetOperationLog("人物或事物介绍管理：编辑人物或事物介绍", "操作成功", "编辑人物或事物介绍：" + name.Text);//内容管理操作日志
			}
			dRow["name"] = name.Text.Trim();
			// The form must have a sex, grade and gate item selected, because SelectedItem.Value
			// is read from each.
			dRow["sex"] = sex.SelectedItem.Value;
			dRow["department"] = department.Text.Trim();
			dRow["honorType"] = honorType.Text.Trim();
			dRow["honorGrade"] = honorGrade.Text.Trim();
			dRow["pic"] = imageName.Value.Trim();
			dRow["GradeId"] = Convert.ToInt32( grade.SelectedItem.Value );
			dRow["isTop"] = isTop.Checked ? 1 : 0;
			dRow["gate"] = Convert.ToInt32( gate.SelectedItem.Value );
			dRow["updateTime"] = DateTime.Now;
			dRow["updateIp"] = Request.UserHostAddress;
			// Introduction text is stored through ConvertUrl, and editPeople reverses it with
			// RConvertUrl when loading.
			dRow["introduce"] = ConvertUrl(content1.Value);
			dRow["userId"] = UserId;
			// Width and height are stored as the trimmed text from the boxes, with no number check
			// here.
			dRow["width"] = width.Text.Trim();
			dRow["height"] = height.Text.Trim();
			// The introduction type is stored as its list position, which editPeople uses to
			// select it again.
			dRow["introduceType"] = introduceType.SelectedIndex;
			ModifyData md = new ModifyData();			
			md.people( dRow );
		}
		
		protected void cancel_Click ( object sender, EventArgs e )
		{
			Response.Redirect( ret );
		}


		#region Variable

		/// <summary>
		/// 待修改的人物编号
		/// </summary>
		public int pkId
		{
			get
			{
				// Three query values mean the id is the third; a single value means the id is that
				// value, which bigClassId also reads; any other count gives 0.
				if ( Request.QueryString.Count == 3 )
					return Convert.ToInt32( Request.QueryString[2] );
				else if ( Request.QueryString.Count == 1 )
					return Convert.ToInt32( Request.QueryString[0] );
				else
					return 0;
			}
		}

		/// <summary>
		/// 大类编号
		/// </summary>
		protected int bigClassId
		{
			get
			{
				// The first query value by position, whatever its name; it fails when the query
				// string is empty or not numeric.
				return Convert.ToInt32( Request.QueryString[0] );
			}
		}

		/// <summary>
		/// 菜单编号
		/// </summary>
		protected int menuId
		{
			get
			{
				// The second query value by position, so at least two values must be present.
				return Convert.ToInt32( Request.QueryString[1] );
			}
		}
		#endregion
	}
}
