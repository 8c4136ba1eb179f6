/*
 * Adds a new image news item, or edits an existing one, from a single form. Page_Load gets the
 * manage right for the menu, fills the drop-downs through init and, in edit mode, loads the stored
 * row through editNews and GetDuplicatedInfo. On submit, ok_Click validates the inputs and hands
 * off to saveRow, which writes the main row through DataAccess.ModifyData. saveRow then syncs
 * copies of the item into the other big classes listed in the pipe-separated hiddenValue field,
 * through InsertDuplicatedInfo or UpdateDuplicatedInfo. The query string is read by position
 * rather than by name: bigClassId from index 0, menuId from index 1, and pkId from index 2 or
 * index 0 depending on the count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


namespace web.User
{
	/// <summary>
	/// This class is not partial, so members it uses without declaring them come from UserPageBase
	/// or its ancestors. These include edit, GradeId, GateId, backGateId, passed, UserId, UserName,
	/// TopRight, RecommandRight, alert, dropDown, ConvertUrl, RConvertUrl, SetOperationLog, ret and
	/// next.
	/// </summary>
	public class addPicNews1 : UserPageBase
	{
		#region 声明控件
	
		protected System.Web.UI.HtmlControls.HtmlForm addNews;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DropDownList special1;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.DropDownList department;
		protected System.Web.UI.WebControls.DropDownList itemType;
		protected System.Web.UI.WebControls.TextBox intactTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox subheading;
		protected System.Web.UI.WebControls.CheckBox useSubHeading;
		protected System.Web.UI.HtmlControls.HtmlGenericControl pho;
		protected System.Web.UI.WebControls.TextBox width;
		protected System.Web.UI.WebControls.TextBox height;
		protected System.Web.UI.WebControls.CheckBox isRecommand;
		protected System.Web.UI.WebControls.CheckBox isTop;
		/// <summary>
		/// editNews maps stored validDays onto this list by index: 0 for a negative value, 1 for a
		/// positive value, 2 for zero.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList ValidDaysOption;
		protected System.Web.UI.WebControls.TextBox ValidDays;
		protected System.Web.UI.WebControls.TextBox author;
		/// <summary>
		/// 输入来源
		/// </summary>
		protected HtmlGenericControl div_old;
		/// <summary>
		/// 输入来源
		/// </summary>
		protected TextBox copyFrom;
		/// <summary>
		/// 选择来源
		/// </summary>
		protected HtmlGenericControl div_new;
		protected Label Label1;
		protected HtmlSelect DLunittype;
		protected Label Label2;
		protected HtmlSelect DLarticlesource;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtsource;
		protected System.Web.UI.WebControls.TextBox authorMail;
		protected System.Web.UI.WebControls.TextBox copyFromLink;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_Duplicate;
		protected System.Web.UI.WebControls.TextBox txtDuplicateBigClass;
		protected System.Web.UI.WebControls.TextBox about;
		protected System.Web.UI.WebControls.DropDownList pageType;
		protected System.Web.UI.WebControls.TextBox autoPageCharNum;
		protected System.Web.UI.WebControls.Panel ReadPointPanel;
		protected System.Web.UI.WebControls.TextBox readPoint;
		protected System.Web.UI.WebControls.TextBox defaultClick;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.TextBox DescriptTextBox;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;
	    /// <summary>
	    /// Carries the article body HTML. editNews fills it through RConvertUrl, and saveRow stores
	    /// it back through ConvertUrl.
	    /// </summary>
	    protected System.Web.UI.HtmlControls.HtmlInputHidden content1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden imageName;
	    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenName;
	    /// <summary>
	    /// Pipe-separated big class ids that the item should be copied into, for example
	    /// "2|23|45|". It is read by saveRow and UpdateDuplicatedInfo.
	    /// </summary>
	    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenValue;
	    /// <summary>
	    /// Snapshot of hiddenValue as it was when the item was loaded. UpdateDuplicatedInfo
	    /// compares the two to decide which copies to update, insert or delete.
	    /// </summary>
	    protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenOldValue;
	    protected System.Web.UI.HtmlControls.HtmlInputHidden listTitle;	
		#endregion
	
		#region 变量
		public int fileId;
		/// <summary>
		/// Filled by authorizationUser through ref and used to enable the submit button. It stays
		/// false when menuId is -1 because the check is skipped.
		/// </summary>
		private bool canManage = false; //是否可管理
		/// <summary>
		/// Set only by saveRow when writing width or height into the row throws. ok_Click checks it
		/// to skip the success redirect. A new page instance is created per request, so it starts
		/// false each time.
		/// </summary>
		private bool saveFailed = false; //保存是否失败
		#endregion
		
		#region 页面装载
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// menuId comes from query index 1. A value of -1 skips the rights check entirely.
			if (menuId != -1)
			{
				this.authorizationUser (menuId, ref canManage);
			}
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				// init must run before editNews, because dropDown can only select values once the
				// lists have been bound.
				init();
                ok.Text = "添 加";
				ok.Enabled = canManage;
				// With three query values, pkId is taken from index 2.
				if ( edit && Request.QueryString.Count == 3)
				{
					editNews();
                    ok.Text = "更 新";				
				}		
				// A single query value forces edit mode even when the edit flag was not set.
				if (Request.QueryString.Count == 1)
				{
					edit = true;
					editNews();
                    ok.Text = "更 新";	
				}
				// The checkboxes are disabled after editNews has run, so a stored top or recommend
				// state still shows but cannot be changed without the right.
				if (TopRight != 1)
				{
					isTop.Enabled = false;
				}
				if (RecommandRight != 1)
				{
					isRecommand.Enabled = false;
				}
			}
		}
		#endregion
		
		#region 初始化
		/// <summary>
		/// Binds every lookup list the form needs, applies the default click count and menu
		/// template, and chooses which source input is visible.
		/// </summary>
		private void init()
		{
			//专题
			DataAccess.GetData sp=new DataAccess.GetData();
			DataSet spds = new DataSet();
			spds=sp.Special();
			special1.DataSource=spds;			
			special1.DataBind();

			// 权限
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet gateds = new DataSet();
			gateds=gd.Grade();		
			DataView gdv=new DataView();
			gdv.Table=gateds.Tables["table"];
			// Limits the grade choices to ids at or below the user's own grade; for example, a
			// GradeId of 3 keeps rows with pkId 1, 2 and 3.
			gdv.RowFilter="pkId<="+this.GradeId;
			grade.DataSource=gdv;			
			grade.DataBind();

			// 部门
			DataAccess.GetData aa=new DataAccess.GetData();
			DataSet daa = new DataSet();
			daa=aa.Department();		
			department.DataSource=daa;			
			department.DataBind();			
					
			//样式
			itemType.DataSource=this.itemTypeDv();
			itemType.DataBind();

			//默认点击数
			defaultClick.Text = webBase.Config.newsDefaultClick.ToString();
			// A template id of 0 leaves the itemType list on its first bound entry.
			int templateId = GetNewsInfoTemplateIdByMenuId();
			if (templateId != 0)
				itemType.SelectedValue = templateId.ToString();

            //来源
            if (webBase.Config.IsShowSource)
            {
                this.div_old.Visible = false;
                this.div_new.Visible = true; 
            }
            else
            {
                this.div_old.Visible = true;
                this.div_new.Visible = false;
            }
		}
		#endregion
		 
		#region 栏目DataView
		/// <summary>
		/// Returns the menus for the user's grade and gate, keeping only rows whose modeId is 1.
		/// </summary>
		private System.Data.DataView channeldv()
		{
			DataAccess.GetData ge=new DataAccess.GetData();
			DataSet channeld = new DataSet();
			channeld=ge.MenuByGate(this.GradeId,this.GateId);		
			DataView channelv=new DataView();
			channelv.Table=channeld.Tables["table"];
			channelv.RowFilter="modeId="+1;
			return channelv;
		}
		#endregion

		#region 样式DataView
		/// <summary>
		/// Returns layout templates with layoutTemplateType 0. The ids in these rows are the values
		/// later stored in itemType.
		/// </summary>
		private System.Data.DataView itemTypeDv()
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet itemTyped = new DataSet();
			itemTyped=gd.LayoutTemplate();	
			DataView itemTypev=new DataView();
			itemTypev.Table=itemTyped.Tables["table"];
			itemTypev.RowFilter="layoutTemplateType="+0;
			return itemTypev;
		}
		#endregion
			
		#region 编辑
		/// <summary>
		/// Fills the form from the stored news row. Nothing is filled unless exactly one row comes
		/// back for pkId, the user's grade and the gate.
		/// </summary>
		private void editNews()
		{
			int copyFromNum = 0;
			DataAccess.GetData edit=new DataAccess.GetData();
			DataSet editd = new DataSet();
			editd=edit.NewsByPkId(pkId,this.GradeId,this.backGateId);
			if (editd.Tables["table"].Rows.Count==1)
			{
				DataRow dr=editd.Tables["table"].Rows[0];
				this.dropDown(special1,Convert.ToInt32(dr["specialId"].ToString()));
				this.dropDown(grade,Convert.ToInt32(dr["GradeId"].ToString()));
				// The stored gate value is used as a list position, not as an item value, so it
				// must match the order of the gate items.
				gate.SelectedIndex=Convert.ToInt32(dr["gate"].ToString());
				this.dropDown(department,Convert.ToInt32(dr["departmentId"].ToString()));		
				subheading.Text=dr["subheading"].ToString();
				intactTitle.Text=dr["intactTitle"].ToString();

                // A numeric CopyFrom is treated as a source unit id. If parsing fails, copyFromNum
                // stays 0.
                int.TryParse(dr["CopyFrom"].ToString().Trim(), out copyFromNum);

				if (dr["isRecommand"].ToString().Trim()=="1")
				{
					isRecommand.Checked=true;
				}
				if (dr["isTop"].ToString()=="1")
				{
					isTop.Checked=true;
				}
				if (dr["useSubHeading"].ToString()=="1")
				{
					useSubHeading.Checked=true;
				}
				author.Text=dr["author"].ToString();
				authorMail.Text=dr["AuthorMail"].ToString();


                //来源
                if (webBase.Config.IsShowSource)
                {
                    // For example, a CopyFrom of "12" shows the picker with txtsource set to "12".
                    // An empty CopyFrom shows the picker with "0". Any non-numeric text shows the
                    // free-text box instead.
                    if (copyFromNum > 0 || dr["CopyFrom"].ToString().Trim() == "")
                    {
                        this.div_old.Visible = false;
                        this.div_new.Visible = true;
                        this.txtsource.Text = copyFromNum.ToString();
                    }
                    else
                    {
                        this.div_old.Visible = true;
                        this.div_new.Visible = false;
                        copyFrom.Text = dr["CopyFrom"].ToString();
                    }
                    // txttype is derived from the chosen source id through
                    // Common.BrineRia.ContainNodes.
                    this.txttype.Text = Common.BrineRia.ContainNodes(this.txtsource.Text.Trim());
                }
                else
                {
				copyFrom.Text=dr["CopyFrom"].ToString();
                }

				copyFromLink.Text=dr["copyFromLink"].ToString();
				about.Text=dr["about"].ToString();
				this.dropDown(pageType,Convert.ToInt32(dr["pageType"].ToString()));		
				autoPageCharNum.Text=dr["autoPageCharNum"].ToString();
				readPoint.Text=dr["readPoint"].ToString();
				this.dropDown(itemType,Convert.ToInt32(dr["itemType"].ToString()));		
				content1.Value = this.RConvertUrl(dr["content"].ToString());
				imageName.Value=dr["imageName"].ToString();
				DescriptTextBox.Text=dr["descript"].ToString();
				
				//点击数
				defaultClick.Text=dr["click"].ToString();

				int validDays = -1;
				// TryParse sets the value to 0 when parsing fails, so an empty or non-numeric
				// stored value lands in the zero branch, not the negative one.
				Int32.TryParse(dr["validDays"].ToString(), out validDays);
				if (validDays < 0)
				{
					ValidDaysOption.SelectedIndex = 0;
				}
				else if (validDays == 0)
				{
					ValidDaysOption.SelectedIndex = 2;
				}
				else
				{
					ValidDaysOption.SelectedIndex = 1;
					//延时1秒显示
					Response.Write("<script>setTimeout(function(){document.getElementById('ValidDays').style.display='';}, 1000);</script>");
				}
				ValidDays.Text = validDays.ToString();
				// Copies the day count into a custom attribute so client script can read it.
				ValidDays.Attributes.Add("validDays", validDays.ToString());
					
				// This local ok shadows the submit button field. It only records whether
				// converting the picture size failed.
				bool ok=false;
				try
				{
					// The preview needs numeric height and width. An empty or non-numeric value
					// throws before the width and height boxes are filled, so both stay blank and
					// an alert is shown.
					pho.InnerHtml = webBase.ConvertString.htmlString (this.PathPrefix, dr["imageName"].ToString(), Convert.ToInt32(dr["height"].ToString()), Convert.ToInt32(dr["width"].ToString()), webBase.Config.uploadUploadFiles);					
					width.Text=dr["width"].ToString();
					height.Text=dr["height"].ToString();
				}
				catch
				{
					ok=true;
				}
				if (ok)
				{
					this.alert("高度宽度参数错误！");
				}
				// Re-selects the special from specialId1 and selects the department again. Any
				// conversion failure is swallowed, which leaves the selections made earlier in
				// place.
				try
				{
					this.dropDown(special1,Convert.ToInt32(dr["specialId1"].ToString()));		
					this.dropDown(department,Convert.ToInt32(dr["departmentId"].ToString()));
				}
				catch
				{
				}
				// Loads the copy targets so that hiddenOldValue holds the starting list for a
				// later update.
				GetDuplicatedInfo(pkId);
			}
		}
		
		/// <summary>
		/// returnValue[0] is display text shown in txtDuplicateBigClass and hiddenName.
		/// returnValue[1] is the pipe-separated id list, written both to hiddenValue and to
		/// hiddenOldValue as the baseline to compare against.
		/// </summary>
		private void GetDuplicatedInfo(int pkId)
	    {
	        DataAccess.GetData getData = new DataAccess.GetData();
	        string[] returnValue = getData.GetDuplicatedBigClassInfoForNews(pkId);
	        hiddenName.Value = returnValue[0];
	        hiddenValue.Value = returnValue[1];
	        hiddenOldValue.Value = returnValue[1];
	        txtDuplicateBigClass.Text = returnValue[0];
	    }
		#endregion
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the form ID "addNews" is in place
			// before base initialisation.
			base.OnInit(e);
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
		
		#region 副标题处理
		/// <summary>
		/// Removes uppercase paragraph and line-break tags. The whole
		/// "&lt;P&gt;&amp;nbsp;&lt;/P&gt;" pattern is removed first so an empty paragraph
		/// disappears completely instead of leaving "&amp;nbsp;" behind. Matching is
		/// case-sensitive, so lowercase tags are kept.
		/// </summary>
		private string checkListTitle(string title)
		{
			// 除去<P></P>		
			title=System.Text.RegularExpressions.Regex.Replace(title,"<P>&nbsp;</P>","");
			title=System.Text.RegularExpressions.Regex.Replace(title,"<P>","");
			title=System.Text.RegularExpressions.Regex.Replace(title,"</P>","");
			title=System.Text.RegularExpressions.Regex.Replace(title,"<BR>","");
			return title;
		}
		private string unMarqeeListTitle(string title)
		{
			// "[leftright]+" is a character class, so it accepts any run of the letters l, e, f,
			// t, r, i, g and h; both "left" and "right" match. The tag must use exactly these
			// single-quoted attributes in this order.
			title=System.Text.RegularExpressions.Regex.Replace(title,"<marquee behavior='scroll' direction='[leftright]+' scrollAmount='[0-9]+'>","");
			title=System.Text.RegularExpressions.Regex.Replace(title,"</marquee>","");		
			return title;
		}
		#endregion
		
		#region 确定
		/// <summary>
		/// Validates the form in order and stops at the first failure with an alert. Only when
		/// every check passes does it save and redirect.
		/// </summary>
		protected void ok_Click(object sender, System.EventArgs e)
		{			
			// Rejects related info that contains any of * ? " ' . ( ) ,; for example, "a,b" is
			// refused.
			if (System.Text.RegularExpressions.Regex.IsMatch(about.Text.Trim(),"[\\*\\?\"'\\.\\(\\)\\,]+"))
			{
				Response.Write("<script>alert('相关信息不能包括\"\\'\\*\\?\\,\\.\\(\\)等特殊字符')</script>");
				return;
			}

			if (useSubHeading.Checked && subheading.Text.Trim() == "")
                {
                    this.alert("使用副标题选中时，副标题不能为空！");
				return;
			}

            //来源
            if (webBase.Config.IsShowSource)
            {
                try
                {
                    // A source of "0" with the picker shown means no unit was chosen.
                    if (this.txtsource.Text.Trim() == "0" && this.div_new.Visible==true)
                    {
                        this.alert("请选择单位！");
                        return;
                    } 
                }
            catch
            {
                return;
            }
            }

			int num;
			try
			{
				// Convert.ToInt32 throws on empty or non-numeric text, which is reported as "must
				// be a number". A negative number is reported separately.
				num=Convert.ToInt32(readPoint.Text.Trim());
				if (num<0)
				{
					this.alert("必须大于等于零!");
					return;
				}
			}
			catch
			{
				this.alert("必须输入数字类型!");
				return;
			}

			// 分页字符数
			int pageCharNum;
			try
			{
				pageCharNum=Convert.ToInt32(autoPageCharNum.Text.Trim());
				// Values below 1000 are refused and 1000 itself is accepted.
				if (pageCharNum<1000)
				{
					this.alert("必须大于1000!");
					return;
				}
			}
			catch
			{
				this.alert("必须输入数字类型!");
				return;
			}
			
			// 有效天数
            int validDays = -1;
			// Any integer is accepted. Negative, zero and positive values map to the three
			// ValidDaysOption cases used by editNews.
			if (!Int32.TryParse(ValidDays.Text.Trim(), out validDays))
			{
				this.alert("必须输入数字类型!");
				return;
			}

			// saveRow treats a pkId of 0 as an insert and any other value as an update.
			if(edit)
			{							
				this.saveRow(pkId,validDays);
			}
			else
			{				
				this.saveRow(0,validDays);
			}
			// When saving fails, the page is returned with the alert and without redirecting.
			if (saveFailed)
			{
				return;
			}
            // Cleared only after a successful save, just before leaving the page.
            RubbishFileNames = "";
			Response.Redirect("success.aspx?bigClassId="+this.bigClassId.ToString ()+"&menuId="+this.menuId.ToString()); 
			
		}
		#endregion
		
		#region 插入图文与编辑图文SQL操作
		/// <summary>
		/// pkId 0 inserts a new row; any other value updates the stored row. validDays has already
		/// been parsed by ok_Click.
		/// </summary>
		private void saveRow(int pkId, int validDays)
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet newsd = new DataSet();
			DataAccess.ModifyData md= new DataAccess.ModifyData();
		
			// For an insert, this query is used for its table schema, so NewRow gets the right
			// columns.
			newsd=gd.NewsByPkId(pkId,this.GradeId,this.backGateId);
			//增加或修改			
			int rows= newsd.Tables["table"].Rows.Count;							
			if (pkId==0)
			{
				//增加
				DataRow dr=newsd.Tables["table"].NewRow();
				// Placeholder id for the new row. md.news takes pkId by ref, and the value pkId
				// holds afterwards is what each copy records as its duplicatedPkId.
				dr["pkId"]=0;
				dr["isReview"]=0;
				dr["click"]=0;
				dr["passed"]=this.passed;
				dr["MenuId"]=menuId;
				dr["bigClassId"]=this.bigClassId;
				dr["usersId"]=UserId;
				dr["listTitle"]="";
				dr["intactTitle"]=intactTitle.Text.Trim();
				dr["subheading"]=subheading.Text.Trim();
				if (isRecommand.Checked)
				{
					dr["isRecommand"]=1;
				}
				else
				{
					dr["isRecommand"]=0;
				}
				if (isTop.Checked)
				{
					dr["isTop"]=1;
				}
				else
				{
					dr["isTop"]=0;
				}
				dr["useListTitle"]=0;
				dr["showReviewLink"]=0;
				dr["author"]=author.Text.Trim();
				dr["AuthorMail"]=authorMail.Text.Trim();

                //来源
                if (webBase.Config.IsShowSource)
                {
                    if (this.div_old.Visible)
                    {
                        dr["CopyFrom"] = copyFrom.Text.Trim();
                    }
                    else
                    {
                        dr["CopyFrom"] = this.txtsource.Text.Trim();
                    }
                }
                else
                {
				dr["CopyFrom"]=copyFrom.Text.Trim();
                }

				dr["copyFromLink"]=copyFromLink.Text.Trim();
				dr["about"]=about.Text.Trim();
				dr["pageType"]=Convert.ToInt32(pageType.SelectedValue);		
				dr["autoPageCharNum"]=Convert.ToInt32(autoPageCharNum.Text.Trim());
				dr["readPoint"]=Convert.ToInt32(readPoint.Text.Trim());
				dr["itemType"]=Convert.ToInt32(itemType.SelectedValue);		
				dr["content"] = this.ConvertUrl(content1.Value);
				dr["descript"]=DescriptTextBox.Text.Trim();
				dr["editor"]=dr["editor"]+","+UserName;
				dr["specialId"]=Convert.ToInt32(special1.SelectedItem.Value);
				dr["GradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
				if (isTop.Checked)
				{
					dr["isTop"]=1;
				}
				else
				{
					dr["isTop"]=0;
				}			
				dr["updateTime"]=DateTime.Now;
				dr["updateIp"]=Request.UserHostAddress;
				dr["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
				dr["isImageNews"]=1;
				dr["imageName"]=imageName.Value;
				dr["validDays"]=validDays;
				if (useSubHeading.Checked)
				{
					dr["useSubHeading"]=1;
				}
				else
				{
						dr["useSubHeading"]=0;
				}
					
					
				// 宽度高度 ---------
				try
				{
					// If assigning the size text to the row throws, saveFailed is set and the
					// method returns before md.news, so nothing is written.
					dr["width"]=width.Text.Trim();
					dr["height"]=height.Text.Trim();
				}
				catch
				{
					this.alert("高度、宽度输入应为数字，且不能为空！");
					saveFailed = true;
					return;
				}
				//点击数
				dr["click"]=defaultClick.Text.Trim();
				dr["departmentId"]=Convert.ToInt32(department.SelectedItem.Value);
				dr["AuditUserID"] = 0;
				md.news(dr,ref pkId);
												
				//插入集束稿
				//增加重发时操作带出的BigClassId选择集，隐藏变量中存储带出选择的栏目BigClassId集，如：2|23|45|
				string duplicateTypes = this.hiddenValue.Value.ToString().Trim();
				
				// "2|23|45|" splits into "2", "23", "45" and a trailing empty entry, which
				// InsertDuplicatedInfo ignores.
				string[] duplicateTypeArray = duplicateTypes.Split(new char[] { '|' });
				for (int i = 0; i < duplicateTypeArray.Length; i++)
				{
					//插入各个集束稿
					InsertDuplicatedInfo(duplicateTypeArray[i], pkId, dr["editor"].ToString(), validDays);
				}
				// next is set to the current URL after an insert.
				next=Request.Url.ToString();
				this.SetOperationLog("图文介绍(上下排列)管理："+"新增图文介绍","操作成功","新增图文介绍："+intactTitle.Text);
			}
			else
			{	
				//编辑
				DataRow dr=newsd.Tables["table"].Rows[0];
		
				dr["listTitle"]="";
				dr["intactTitle"]=intactTitle.Text.Trim();
				dr["subheading"]=subheading.Text.Trim();
				if (isRecommand.Checked)
				{
					dr["isRecommand"]=1;
				}
				else
				{
					dr["isRecommand"]=0;
				}
				if (isTop.Checked)
				{
					dr["isTop"]=1;
				}
				else
				{
					dr["isTop"]=0;
				}
				dr["useListTitle"]=0;
				dr["showReviewLink"]=0;
				dr["author"]=author.Text.Trim();
				dr["AuthorMail"]=authorMail.Text.Trim();

                //来源
                if (webBase.Config.IsShowSource)
                {
                    if (this.div_old.Visible)
                    {
                        dr["CopyFrom"] = copyFrom.Text.Trim();
                    }
                    else
                    {
                        dr["CopyFrom"] = this.txtsource.Text.Trim();
                    }
                }
                else
                {
				dr["CopyFrom"]=copyFrom.Text.Trim();
                }

				dr["copyFromLink"]=copyFromLink.Text.Trim();
				dr["about"]=about.Text.Trim();
				dr["pageType"]=Convert.ToInt32(pageType.SelectedValue);		
				dr["autoPageCharNum"]=Convert.ToInt32(autoPageCharNum.Text.Trim());
				dr["readPoint"]=Convert.ToInt32(readPoint.Text.Trim());
				dr["itemType"]=Convert.ToInt32(itemType.SelectedValue);		
				dr["content"] = this.ConvertUrl(content1.Value);
				dr["descript"]=DescriptTextBox.Text.Trim();
				dr["editor"]=dr["editor"]+","+UserName;
				dr["specialId"]=System.Convert.ToInt32(special1.SelectedItem.Value);
				dr["GradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
				if (isTop.Checked)
				{
					dr["isTop"]=1;
				}
				else
				{
					dr["isTop"]=0;
				}
				//图文
				dr["isImageNews"]=0;
				dr["updateIp"]=Request.UserHostAddress;
				dr["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
				dr["isImageNews"]=1;
				dr["imageName"]=imageName.Value;
				dr["validDays"]=validDays;
				if (useSubHeading.Checked)
				{
					dr["useSubHeading"]=1;
				}
				else
				{
					dr["useSubHeading"]=0;
				}
			
				// 宽度高度 ---------
				try
				{
					dr["width"]=width.Text.Trim();
					dr["height"]=height.Text.Trim();
				}
				catch
				{
					this.alert("高度、宽度输入应为数字，且不能为空！");
					saveFailed = true;
					return;
				}
				//点击数
				dr["click"]=defaultClick.Text.Trim();
				dr["departmentId"]=System.Convert.ToInt32(department.SelectedItem.Value);
				
				//编辑当前稿件
				md.news(dr);
				
				//检查集束稿
				this.UpdateDuplicatedInfo(this.pkId, dr["editor"].ToString(), validDays);

				this.SetOperationLog("图文介绍(上下排列)管理："+"编辑图文介绍","操作成功","编辑图文介绍："+this.intactTitle.Text);
			}
		}
		/// <summary>
		/// 编辑集束稿
		/// </summary>
		/// <param name="duplicatedPkId"></param>
		private void UpdateDuplicatedInfo(int duplicatedPkId, string editor, int validDays)
	    {
		    //更新重发时操作带出的BigClassId选择集，隐藏变量中存储带出选择的栏目BigClassId集，
		    //增加:操作前栏目列表 如：2|23|45|
			//如为增加则为空|
		    string duplicateTypesOfNow = this.hiddenValue.Value.ToString().Trim();
		    //新增：操作前栏目列表 如：2|4|5|6|	
			//如为增加则为空|
		    string duplicateTypesOfBeforeTemp = this.hiddenOldValue.Value.ToString().Trim();
			    
			//将栏目列表的字符串转化为数组
		    string[] nowTypeArray = duplicateTypesOfNow.Split(new char[] { '|' });
		    string[] beforeTypeArray = duplicateTypesOfBeforeTemp.Split(new char[] { '|' });
			// Empty entries, such as the one after a trailing pipe, are dropped from both lists
			// before comparing.
			ArrayList nowTypeInfos = new ArrayList();
			foreach (string type in nowTypeArray)
			{
				if (type.Trim() != string.Empty)
				{
					nowTypeInfos.Add(type);
				}
			}	
			ArrayList beforeTypeInfos = new ArrayList();
			foreach (string type in beforeTypeArray)
			{
				if (type.Trim() != string.Empty)
				{
					beforeTypeInfos.Add(type);
				}
			}	    

		    //如果在操作前的栏目集中存在要操作的栏目，首先将该内容更改为和现在添加的内容一致，然后将其从操作前的栏目集中删除
		    //那么 操作前的栏目集中剩下的栏目就是要通过删除来进行操作的
		    for (int i = 0; i < nowTypeInfos.Count; i++)
		    {
				//如果在操作前存在，在操作后也存在
				// IndexOf -1 no found
				if (beforeTypeInfos.IndexOf(nowTypeInfos[i]) != -1)
				{
					//添加栏目的栏目Id
					string duplicatedTypeId = nowTypeInfos[i].ToString();

				    //1.查询记录是否已经存在
				    DataAccess.GetData getData = new DataAccess.GetData();
				    // Looks for a board-type copy of this item in the class. Only its grade, gate
				    // and update stamp are refreshed.
				    DataSet boardData = getData.BoardByBigClassIdAndDuplicatedPkId(Convert.ToInt32(nowTypeInfos[i]), duplicatedPkId, "news");

				    if (boardData.Tables[0].Rows.Count != 0)
				    {
						DataRow duplicatedBoardRow = boardData.Tables[0].Rows[0];
					    //2.1在相应栏目表中更新相应记录	  
						duplicatedBoardRow["gradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
						duplicatedBoardRow["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
						duplicatedBoardRow["updateIp"] = Request.UserHostAddress;
						duplicatedBoardRow["updateTime"] = DateTime.Now;
						//添加集束稿操作（修改）
						DataAccess.ModifyData mdBoard = new DataAccess.ModifyData();
						mdBoard.board(duplicatedBoardRow);
				    }

				    DataAccess.GetData getNews = new DataAccess.GetData();
				    DataAccess.GetData getMenu = new DataAccess.GetData();
				    DataSet dsMenu = getMenu.BigClassByPkId(Convert.ToInt32(nowTypeInfos[i]));
					// Looks for a news-type copy in the same class and, if one exists, overwrites
					// its shared fields with the current form values.
					DataSet duplicatedNewsData = getNews.NewsByBigClassIdAndDuplicatedPkId(Convert.ToInt32(nowTypeInfos[i]), duplicatedPkId, "news");
				    if (duplicatedNewsData.Tables[0].Rows.Count != 0)
				    {
					    DataRow duplicatedNewsRow = duplicatedNewsData.Tables[0].Rows[0];
					    //2.1在相应栏目表中更新相应记录
					    duplicatedNewsRow["isRecommand"] = isRecommand.Checked ? 1 : 0;
					    duplicatedNewsRow["isTop"] = isTop.Checked ? 1 : 0;
					    duplicatedNewsRow["author"] = author.Text.Trim();
					    duplicatedNewsRow["AuthorMail"] = authorMail.Text.Trim();

                        //来源
                        if (webBase.Config.IsShowSource)
                        {
                            if (this.div_old.Visible)
                            {
					    duplicatedNewsRow["CopyFrom"] = copyFrom.Text.Trim();
                            }
                            else
                            {
                                duplicatedNewsRow["CopyFrom"] = this.txtsource.Text.Trim();
                            }
                        }
                        else
                        {
					    duplicatedNewsRow["CopyFrom"] = copyFrom.Text.Trim();
                        }

					    duplicatedNewsRow["copyFromLink"] = copyFromLink.Text.Trim();
					    duplicatedNewsRow["about"] = about.Text.Trim();
					    duplicatedNewsRow["pageType"] = Convert.ToInt32(pageType.SelectedValue);
					    duplicatedNewsRow["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
					    duplicatedNewsRow["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
					    duplicatedNewsRow["itemType"] = Convert.ToInt32(itemType.SelectedValue);
					    duplicatedNewsRow["editor"] = editor + "," + UserName;
					    duplicatedNewsRow["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
					    duplicatedNewsRow["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
					    duplicatedNewsRow["isTop"] = isTop.Checked ? 1 : 0;
					    duplicatedNewsRow["updateTime"] = DateTime.Now;
					    duplicatedNewsRow["updateIp"] = Request.UserHostAddress;
					    duplicatedNewsRow["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
					    duplicatedNewsRow["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
						duplicatedNewsRow["validDays"] = validDays;

						// Templates 1, 12, 23 and 36 mark the copy as plain news, and 24 to 27
						// mark it as image news. Any other template leaves isImageNews as stored.
						int currentTemplateId = Convert.ToInt32(dsMenu.Tables[0].Rows[0]["templateId"].ToString());
						switch (currentTemplateId)
						{
							case 1:
							case 12:
							case 23:
							case 36:
								duplicatedNewsRow["isImageNews"] = 0;//不是图文
								break;
							case 24:
							case 25:
							case 26:
							case 27:
								duplicatedNewsRow["isImageNews"] = 1;//是图文
								break;
						}

						//添加集束稿操作（修改）
					    DataAccess.ModifyData mdDuNews = new DataAccess.ModifyData();
					    mdDuNews.news(duplicatedNewsRow);
				    }				
					
					//移除对已经新添加的集束稿更新后的栏目列表开始项						
					beforeTypeInfos.Remove(nowTypeInfos[i]);
				}
				else
				{
					//否则进行插入操作 
					//添加集束稿操作（插入）
					InsertDuplicatedInfo(nowTypeInfos[i].ToString(), duplicatedPkId, editor, validDays);
				}

		    }		  
			//删除集束稿操作
			for (int j = 0; j < beforeTypeInfos.Count; j++)
			{
				if (beforeTypeInfos[j].ToString() != string.Empty)
				{
				    DataAccess.DeleteData delete = new DataAccess.DeleteData();
    				// Deletes the news or board copy of this item in each class that is no longer
    				// selected.
    				delete.DeleteDuplicatedNewsOrBoardByNewsPkIdAndBigClassId(duplicatedPkId, Convert.ToInt32(beforeTypeInfos[j].ToString()));
				}
			}
		}

		/// <summary>
		/// 添加集束稿
		/// </summary>
		/// <param name="bigClassId"></param>
		/// <param name="duplicatedPkId"></param>
		private void InsertDuplicatedInfo(string bigClassId, int duplicatedPkId, string editor, int validDays)
		{
			// Empty ids are skipped, which covers the trailing entry produced by splitting "…|".
			if (bigClassId.Trim() != string.Empty)
			{
				DataAccess.GetData getData = new DataAccess.GetData();
				DataSet ds = new DataSet();
				DataAccess.ModifyData md = new DataAccess.ModifyData();
				DataAccess.GetData getMenu = new DataAccess.GetData();
				// Rows[0] assumes the class exists. Its templateId decides whether a news copy or
				// a board copy is created.
				DataSet dsMenu = getMenu.BigClassByPkId(Convert.ToInt32(bigClassId));

				//判断类型
				//不是留言板类型就为文章类型
				if (dsMenu.Tables[0].Rows[0]["templateId"].ToString() != "5")
				{
					//新闻类型查询条件
					ds = getData.NewsByPkId(0, GradeId, this.backGateId);

					DataRow dr = ds.Tables[0].NewRow();
					// The copy carries empty title, content, description and image, and points
					// back to the source item through isDuplicated, duplicateFrom and
					// duplicatedPkId.
					dr["pkId"] = 0;
					dr["isReview"] = 0;
					dr["click"] = 0;
					dr["passed"] = this.passed;
					dr["MenuId"] = menuId;
					dr["bigClassId"] = bigClassId;
					dr["usersId"] = UserId;
					dr["listTitle"] = "";
					dr["intactTitle"] = "";
					dr["subheading"] = "";

					dr["isRecommand"] = isRecommand.Checked ? 1 : 0;
					dr["isTop"] = isTop.Checked ? 1 : 0;
					
					dr["useListTitle"] = 0;
					dr["showReviewLink"] = 0;
					dr["author"] = author.Text.Trim();
					dr["AuthorMail"] = authorMail.Text.Trim();

                    //来源
                    if (webBase.Config.IsShowSource)
                    {
                        if (this.div_old.Visible)
                        {
					dr["CopyFrom"] = copyFrom.Text.Trim();
                        }
                        else
                        {
                            dr["CopyFrom"] = this.txtsource.Text.Trim();
                        }
                    }
                    else
                    {
						dr["CopyFrom"] = copyFrom.Text.Trim();
                    }

					dr["copyFromLink"] = copyFromLink.Text.Trim();
					dr["about"] = about.Text.Trim();
					dr["pageType"] = Convert.ToInt32(pageType.SelectedValue);
					dr["autoPageCharNum"] = Convert.ToInt32(autoPageCharNum.Text.Trim());
					dr["readPoint"] = Convert.ToInt32(readPoint.Text.Trim());
					dr["itemType"] = Convert.ToInt32(itemType.SelectedValue);
					dr["content"] = "";
					dr["descript"] = "";
					dr["editor"] = editor + "," + UserName;
					dr["specialId"] = Convert.ToInt32(special1.SelectedItem.Value);
					dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
					dr["isTop"] = isTop.Checked ? 1 : 0;
					dr["updateTime"] = DateTime.Now;
					dr["updateIp"] = Request.UserHostAddress;
					dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
					dr["imageName"] = "";
					dr["departmentId"] = Convert.ToInt32(department.SelectedItem.Value);
					dr["click"] = defaultClick.Text.Trim();
					dr["validDays"] = validDays;

					// Uses the same template-to-isImageNews mapping as UpdateDuplicatedInfo. Other
					// templates leave the column unset on the new row.
					int currentTemplateId = Convert.ToInt32(dsMenu.Tables[0].Rows[0]["templateId"].ToString());
					switch(currentTemplateId)
					{
						case 1:
						case 12:
						case 23:
						case 36:
							dr["isImageNews"]=0;//不是图文
							break;
						case 24:
						case 25:
						case 26:
						case 27:
							dr["isImageNews"]=1;//是图文
							break;
					}

					dr["isDuplicated"] = 1;
					dr["duplicateFrom"] = "news";
					dr["duplicatedPkId"] = duplicatedPkId;
					md.news(dr);
				}
					//留言板类型
				else
				{
					// Gets the board table schema for a new row, in the same way NewsByPkId(0, …)
					// does for news.
					ds = getData.BoardByPkId(0, GradeId, backGateId);

					DataRow dr = ds.Tables[0].NewRow();
					dr["pkId"] = 0;
					dr["passed"] = passed;
					dr["ordering"] = 0;
					dr["bigClassId"] = bigClassId;
					dr["name"] = "";
					dr["GradeId"] = Convert.ToInt32(grade.SelectedItem.Value);
					dr["IsTop"] = isTop.Checked ? 1 : 0;
					dr["gate"] = Convert.ToInt32(gate.SelectedItem.Value);
					dr["updateTime"] = DateTime.Now;
					dr["updateIp"] = Request.UserHostAddress;
					dr["boardContent"] = "";
					dr["userId"] = UserId;
					// Board copies are created with a fixed showDay of 7 and an empty name and
					// content.
					dr["showDay"] = 7;
					dr["isDuplicated"] = 1;
					dr["duplicateFrom"] = "news";
					dr["duplicatedPkId"] = duplicatedPkId;
					md.board(dr);
				}
			}
		}
		#endregion
		
		#region 取消

		/// <summary>
		/// Leaves the page for the return target without saving anything.
		/// </summary>
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			Response.Redirect(ret);
		}
		#endregion
		
		#region 属性
		/// <summary>
		/// With three query values, pkId is taken from index 2; with two, from index 0; otherwise
		/// it is 0. For example, ?a=5&amp;b=8&amp;c=40 gives 40.
		/// </summary>
		public int pkId
		{
			get
			{
				if ( Request.QueryString.Count == 3)
				{
					return Convert.ToInt32(Request.QueryString[2]);
				}
				else if (Request.QueryString.Count == 2)
				{
					return Convert.ToInt32(Request.QueryString[0]);

				}
				return 0;
			}
		}
		/// <summary>
		/// Read from query index 0, whatever that parameter is named.
		/// </summary>
		protected int bigClassId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0]);
			}				
		}
		/// <summary>
		/// Read from query index 1; Page_Load compares this value with -1.
		/// </summary>
		protected int menuId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1]);
			}	
		}
	
		#endregion
		
	}
}
