/*
 * Admin page that lists the site's top-level columns in a grid and lets an administrator add, edit
 * and delete them. On the first request Page_Load fills the template-type, template, preview and
 * CSS lists, loads the default page size from the site properties, and binds the grid. Grid
 * commands reach editBigClass through the handler wired in InitializeComponent. It sends "edit" to
 * editRow and "del" to delRow. Edit mode is kept in Session["edit"] and Session["pkId"]: editRow
 * sets them, revert clears them, and add_Click reads them to choose between an update and an
 * insert in saveRow. Deleting a column first removes its sign-up table and its info-search table,
 * then the column record, then rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;
using DataAccess.Model;
using System.Data.SqlClient;
using web.Admin;
using ICSharpCode.SharpZipLib.Zip;

namespace web.Admin
{
	/// <summary>
    /// bigclass 的摘要说明。
	/// </summary>
    public class manageBigClass : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm bigClass;
		protected System.Web.UI.WebControls.DropDownList ddlTemplate;
        protected System.Web.UI.WebControls.DataGrid bigClassGrid;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox remark;
        protected System.Web.UI.WebControls.DropDownList itemPreview;
        protected System.Web.UI.WebControls.DropDownList ddlTemplateType;
		protected System.Web.UI.WebControls.DropDownList template;
		protected System.Web.UI.WebControls.TextBox cssTextBox;
        protected System.Web.UI.WebControls.TextBox txt_pagesize;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Button rewrite;
		/// <summary>
		/// Bound with the same kind of template view as the template list. Its item values (the
		/// code column) are read by position to fill cssTextBox, so its item order must follow the
		/// template list.
		/// </summary>
		protected System.Web.UI.WebControls.DropDownList cssDropDownList;
		/// <summary>
		/// Shows the number of grid items counted at the end of bigClassDataBind.
		/// </summary>
		protected System.Web.UI.WebControls.Label totalItem;

		protected void Page_Load(object sender, System.EventArgs e)
		{  
            // Runs on every request, postbacks included, before any binding.
            authorizationAdmin();
			if(! IsPostBack)
			{
				GetData bc=new GetData();
				GetData tt=new GetData();
				DataSet ds=bc.GetTemplateType();
				this.ddlTemplateType.DataSource=ds;
				this.ddlTemplateType.DataTextField="type";
				this.ddlTemplateType.DataValueField="pkId";
				this.ddlTemplateType.DataBind();
                ListItem item = new ListItem();
                item.Text = "全部栏目";
                item.Value = "-1";
                // Inserted after DataBind so binding does not remove it.
                // ddlTemplateType_SelectedIndexChanged detects this entry by SelectedIndex 0, not
                // by its value -1.
                this.ddlTemplateType.Items.Insert(0, item);
				
				
				this.BindTemplate();
				// A DropDownList with items reports index 0 even when nothing was chosen, so -1
				// here only means the template list is empty.
				if(template.SelectedIndex >-1)
				{
					cssTextBox.Text=this.cssDropDownList.Items[this.template.SelectedIndex].Value.ToString();
				}
				else
				{
					cssTextBox.Text=string.Empty;
				}
				GetData siteBasicPropertyDs=new GetData();
				DataSet ds2=new DataSet();
				ds2=siteBasicPropertyDs.SiteBasicProperty();
				// Only the first row of the site properties is read, so at least one row is
				// expected.
				DataRow ds2_dr=ds2.Tables["table"].Rows[0];
				// An empty pageSize is shown as 0 in the page-size box.
				if(ds2_dr["pageSize"].ToString()=="" || ds2_dr["pageSize"].ToString()==null)
				{
					this.txt_pagesize.Text="0";
				}
				else
				{
					this.txt_pagesize.Text=ds2_dr["pageSize"].ToString();
				}

				// Bound last so that ddlTemplate already has its "0" item at index 0. That item is
				// selected by default, so the first load applies no template filter.
				bigClassDataBind();
            }
		}

		/// <summary>
		/// Loads every template and binds the preview list and the CSS list to a view passed
		/// through two filter calls. The template list and ddlTemplate are bound to the full
		/// dataset instead.
		/// </summary>
		private void BindTemplate()
		{
            //获取页面模板
			GetData template_getDs=new GetData();
			DataSet templateDs=new DataSet();

			// The same dataset stays as template.DataSource; editRow later casts that DataSource
			// back to DataSet.
			templateDs=template_getDs.Template();
			this.template.DataSource=templateDs;

			//根据版本筛选出需要的模板
			DataView templatedv=new DataView();
			// Each filter call returns the view used by the next step, so the assignment order on
			// the following lines matters.
			templatedv.Table=templateDs.Tables["table"];

            //在获取系统模板时需要获取全部的[系统模板]与[OEM定制模板]

			templatedv=sbwFunctionControle.itemControle(templatedv);  //获取系统模板
            templatedv = SystemFramework.CustomizeFunctionControle.ItemControle(templatedv); //获取OEM模板
			
			//栏目模板效果预览下拉框绑定数据
			itemPreview.DataSource=templatedv;
			itemPreview.DataBind();

			//绑定控件与筛选模板
			this.template.DataBind();

           // This list only filters the grid. Its "0" entry tells bigClassDataBind to apply no
           // filter.
           this.ddlTemplate.DataSource=templateDs;
			this.ddlTemplate.DataBind();
			this.ddlTemplate.Items.Insert(0,new ListItem("全部栏目","0"));

			//模板预览下拉列表
			ListItem lItem=new ListItem();
			lItem.Text="栏目模板效果预览";
			lItem.Value="0";
			lItem.Selected=true;
			// Placeholder put at index 0 and selected, so the preview list opens on it rather than
			// on a real template.
			itemPreview.Items.Insert(0,lItem);

            // Text is typeId and value is code. Only the value is read, by index, when filling
            // cssTextBox.
            this.cssDropDownList.DataSource = templatedv;
            this.cssDropDownList.DataTextField = "typeId";
            this.cssDropDownList.DataValueField = "code";
            this.cssDropDownList.DataBind();
		}

		/// <summary>
		/// Picks all column records when readOthersAssign() is true, otherwise only those for
		/// AdminId. It filters them by ddlTemplate and binds the grid. It then walks the bound
		/// items to set delete buttons, confirm prompts and RSS links, and counts them.
		/// </summary>
		private void bigClassDataBind()
		{   	
			DataSet ds=new DataSet();

            GetData bigClass = new GetData();
            if (Session["gradeId"] != null)
            {
                int gradeId = Convert.ToInt32(Session["gradeId"]);
            }
            if (readOthersAssign())
            {
                ds = bigClass.BigClass();
            }
            else
            {
                ds = bigClass.BigClassByAdminId(AdminId);
            }
			
			DataView bigClassDv=new DataView();
			// Uses the first table of the result, whatever its name.
			bigClassDv.Table=ds.Tables[0];
			

			if(ddlTemplate.SelectedValue!="0")
			{
				// Builds a filter such as "templateId=5" from the selected value.
				bigClassDv.RowFilter="templateId="+ddlTemplate.SelectedValue;
			}

			this.bigClassGrid.DataSource=bigClassDv;
			this.bigClassGrid.DataBind();
            int numRecord = 0;
			
			// Relies on fixed column positions. Cell 0 holds the pkId that editBigClass and
			// CheckExistBigClass read, cell 1 the name, cell 8 the value passed to
			// delOthersAssign, and cell 9 the interface code.
			foreach (DataGridItem dDataGridItem in bigClassGrid.Items)
			{
                HyperLink hyRss = (HyperLink)dDataGridItem.FindControl("hyRss");//对应Rss
                string bcInterFace = dDataGridItem.Cells[9].Text;

                // Rows marked as system columns can never be deleted. Other rows are enabled or
                // disabled by delOthersAssign with the cell 8 value.
                if (((Label)dDataGridItem.FindControl("isSystemItem")).Text.Trim() == "是")//系统栏目则删除按钮禁翻
                {
                    ((LinkButton)dDataGridItem.FindControl("LinkButton2")).Enabled = false;
                }
                else
                {
                    ((LinkButton)dDataGridItem.FindControl("LinkButton2")).Enabled = delOthersAssign(Convert.ToInt32(dDataGridItem.Cells[8].Text.Trim()));
                }
                // Confirm prompts are attached only to enabled delete buttons. Sign-up columns get
                // the longer warning that sign-up records and uploaded files are removed too.
                if (((LinkButton)dDataGridItem.FindControl("LinkButton2")).Enabled)
                {
                    if (dDataGridItem.Cells[9].Text.Trim().ToLower() == "signup")
                    {
                        confirm(((LinkButton)dDataGridItem.FindControl("LinkButton2")), "该栏目为报名栏目，删除时将会删除栏目下面的所有信息，包括报名记录以及报名上传的文件！你确定要删除“" + dDataGridItem.Cells[1].Text + "”吗？");
                    }
                    else
                    {
                        confirm(((LinkButton)dDataGridItem.FindControl("LinkButton2")), "删除栏目将会删除栏目下面的所有信息！你确定要删除“" + dDataGridItem.Cells[1].Text + "”吗？");
                    }
                }

                // The RSS link is shown only for these seven interface codes, compared in lower
                // case, so "News" also matches.
                if (bcInterFace.ToLower() == "news" || bcInterFace.ToLower() == "picnews" || bcInterFace.ToLower() == "picnews1" || bcInterFace.ToLower() == "picnews2" || bcInterFace.ToLower() == "scrollupnews" || bcInterFace.ToLower() == "scrollpicnews" || bcInterFace.ToLower() == "scrollflashnews")
                {
                    hyRss.Visible = true;
                }
                else
                {
                    hyRss.Visible = false; 
                }

                // Ends equal to bigClassGrid.Items.Count, the number of items bound after the
                // template filter.
                numRecord = numRecord + 1;
			}
			totalItem.Text = numRecord.ToString();
		}

		//检查是否已经存在栏目
		private bool  CheckExistBigClass(int pkId)
		{
			//pkId=0是新增栏目，pkId!=0是修改栏目
			bool exist=false;
			// When pkId is 0 (a new column), any grid row with the same trimmed name counts as a
			// clash.
			if(pkId==0)
			{
				foreach(DataGridItem dItem in bigClassGrid.Items)
				{
					if(dItem.Cells[1].Text.Trim()==name.Text.Trim())
					{
						exist=true;
						break;
					}
				}
			}
			else
			{
				// When editing, the row being edited is skipped by comparing its cell 0 with pkId.
				// Example: editing pkId 7 named "News" clashes only if another row, such as pkId
				// 3, is also named "News". Only rows currently bound in the grid are checked.
				foreach(DataGridItem dItem in bigClassGrid.Items)
				{
					if(dItem.Cells[1].Text.Trim()==name.Text.Trim() && dItem.Cells[0].Text.Trim()!=pkId.ToString())
					{
						exist=true;
						break;
					}
				}
			}
			return exist;
		}
		
		private void saveRow(int pkId)
		{
			// The name check runs before the page-size check, so the name alert is shown first.
			if(CheckExistBigClass(pkId))
			{
				alert("名称为“"+name.Text.Trim()+"”的栏目已经存在，请重新命名！");
				return;
			}
			if(!IsNum(txt_pagesize.Text.Trim()))
			{
				alert("请在更多页条目数中输入数字！");
				return;
			}

			DataSet ds=new DataSet();
			GetData db=new GetData();
			// For pkId 0 the returned table is used only to create a new row with its columns.
			ds=db.BigClassByPkId(pkId);
			DataRow dr;
			if(pkId==0)
			{
				dr=ds.Tables["table"].NewRow();
				// Columns created here are always non-system, so their delete button is not locked
				// by the system-column rule.
				dr["isSystemItem"]=0;
                SetOperationLog("系统大栏目管理：新增系统大栏目管理", "操作成功", "新增系统大栏目管理：" + this.name.Text.Trim());
			}
			else
			{
				dr=ds.Tables["table"].Rows[0];
				// Logs the old name with the new one. This must happen before the name field is
				// overwritten below.
				SetOperationLog("系统大栏目管理：更新系统大栏目管理", "操作成功", "更新系统大栏目管理：" + dr["name"].ToString() + "-->" + this.name.Text.Trim());
			}
			// New rows are written with pkId 0, and ModifyData.bigClass receives the row as filled
			// here.
			dr["pkId"]=pkId;
			dr["name"]=name.Text.Trim();
			dr["remark"]=remark.Text.Trim();
			// Stores the selected template's value, which editRow later matches against
			// templateId.
			dr["templateId"]=template.SelectedItem.Value;
			dr["adminId"]=AdminId;
			dr["updateTime"]=System.DateTime.Now;
			dr["cssName"]=cssTextBox.Text.Trim();
			// Cannot fail to convert after IsNum, but a signed input such as "-5" passes IsNum and
			// is stored as is.
			dr["morePageSize"]=Convert.ToInt32(txt_pagesize.Text.Trim());

			ModifyData modifyDS=new ModifyData();
			modifyDS.bigClass(dr);
			// Re-enables the two lists that editRow disables.
			this.template.Enabled=true;
			this.ddlTemplateType.Enabled=true;
		}

		/// <summary>
		/// Leaves edit mode: it resets the button text and the Session flags, clears the inputs and
		/// refills cssTextBox for the current template.
		/// </summary>
		private void revert()
		{
			add.Text="添 加";
			Session["edit"]=false;
			Session["pkId"]=0;
			name.Text=null;
			remark.Text=null;
			this.template.Enabled=true;
			this.ddlTemplateType.Enabled=true;
			if(template.SelectedIndex >-1)
			{
				cssTextBox.Text=this.cssDropDownList.Items[this.template.SelectedIndex].Value.ToString();
			}
			else
			{
				cssTextBox.Text=string.Empty;
			}
		}

		private void editRow(int pkId)
		{
			//由于在记录栏目所需的模板ID时用的是模板库中该模板记录的pkId而不是该模板记录的TypeId所以进行编辑栏目时不用再受模板类型的约束了
            BindTemplate();
			// Binding comes first and revert second, so edit mode always starts from fresh lists
			// and a cleared form.
			revert();

			Session["edit"]=true;
			Session["pkId"]=pkId;

			DataSet ds=new DataSet();
			GetData bc=new GetData();
			ds=bc.BigClassByPkId(pkId);
			DataRow dr=ds.Tables["table"].Rows[0];

			#region 检查模板是否属于当前版本
            DataSet templateDs = new GetData().Template();	//获取模板库所有的模板
            DataView templatedv = new DataView();  //新建实例

            templatedv.Table = templateDs.Tables["table"];  //将templateTable赋值到templatedv表里
            templatedv = sbwFunctionControle.itemControle(templatedv);  //过滤出属于当前版本的模板
            templatedv = SystemFramework.CustomizeFunctionControle.ItemControle(templatedv); // 通过过滤OEM定制模板

            // Filters the version-filtered templates to the column's own templateId, for example
            // "pkId=12".
            templatedv.RowFilter = "pkId=" + dr["templateId"].ToString(); //筛选出指定模板
            // No match ends the edit with a revert, so Session["edit"] goes back to false and a
            // later add_Click inserts instead of updating.
            if (templatedv.Count == 0) //如果为空说明不属于当前版本
            {
                this.revert();
                alert("对不起，您所使用的是网站生成系统" + this.GetSbwVersion() + "。\\r\\n“" + dr["name"].ToString() + "”栏目不属于该版本，无法进行编辑！");
                return;

            }
            #endregion

			name.Text=dr["name"].ToString();
			remark.Text=dr["remark"].ToString();

			//记录栏目所需的模板名称
			this.dropDown(template,dr["template"].ToString());
			// The cast works because BindTemplate left the full template DataSet as the
			// DataSource. The view keeps only templates of the column's type.
			DataView typeTemplatedv=((DataSet)template.DataSource).Tables[0].DefaultView;
			typeTemplatedv.RowFilter="typeId="+dr["typeId"].ToString();
			template.DataSource=typeTemplatedv;
			template.DataBind();
			// Both lists are rebound from the same filtered view, so their indexes line up for the
			// CSS lookup below.
			cssDropDownList.DataSource=typeTemplatedv;
			cssDropDownList.DataBind();
			

			// An empty stored CSS name falls back to the code at the selected template's index.
			if(dr["cssName"].ToString().Trim()==string.Empty || dr["cssName"].ToString().Trim()==null)
			{
				cssTextBox.Text=this.cssDropDownList.Items[this.template.Items.IndexOf(this.template.SelectedItem)].Value.ToString();
			}
			else
			{
				cssTextBox.Text=dr["cssName"].ToString().Trim();
			}
			txt_pagesize.Text=dr["morePageSize"].ToString();

			//该边下拉框需要失效由于该下拉框只是记录栏目类型用的。
			this.template.Enabled=false;
			// The lists are disabled so the template type cannot change while editing. saveRow and
			// revert turn them back on.
			this.ddlTemplateType.SelectedValue=dr["typeId"].ToString();
			this.ddlTemplateType.Enabled=false;

			//记录栏目所需的模板ID
			this.template.SelectedIndex=this.template.Items.IndexOf(this.template.Items.FindByValue(dr["templateId"].ToString()));

			add.Text="更 改";
			// Emits a script that jumps the browser to the "#buttom" anchor so the edit form is in
			// view.
			Response.Write("<script>location=\"#buttom\"</script>");
		}

		/// <summary>
		/// Returns true only when the column and its dependent data were deleted. editBigClass
		/// reloads the page on true.
		/// </summary>
		private bool delRow(int pkId)
		{
			GetData db=new GetData();
			// Loaded before anything is deleted so the name is still available for the log
			// entries.
			DataSet ds=db.BigClassByPkId(pkId);

			//引用完整性判断
			try
			{
                // Either reference check blocks the delete. An exception in the checks also
                // returns false, with no alert and no log entry.
                if (this.checkItemTransfer(pkId) || this.IsBigClassTransfer(pkId))
				{
					alert("该栏目已经被网页模板调用，不能删除！");	
					SetOperationLog("系统大栏目管理：删除系统大栏目管理", "操作失败", "删除系统大栏目管理：" + ds.Tables[0].Rows[0]["name"].ToString() + "  [该栏目已经被网页模板调用，不能删除]");
					return false;
				}
			}
			catch
			{
				// Any exception during the reference check ends the delete here, silently.
				return false;
			}


			//删除栏目应该要先删除栏目中的信息
			//删除报名表

            DeleteSignUpTable(pkId);

            // Deletion order is the sign-up table, then the info-search table, then the column
            // record, then a grid rebind. A failed sign-up delete only raises an alert and does
            // not stop the steps after it.
            DeleteInfoSearch(pkId);
			DeleteData dd= new DeleteData();
			dd.BigClass(pkId);
			bigClassDataBind();	
			 	
			SetOperationLog("系统大栏目管理：删除系统大栏目管理", "操作成功", "删除系统大栏目管理：" + ds.Tables[0].Rows[0]["name"].ToString());
			return true;
		}
        /// <summary>
        /// Uses only the first info-search row. It deletes that row's search record, the
        /// dynamic-table entry and the physical table it names.
        /// </summary>
        private void DeleteInfoSearch(int bci)
        {
            DataAccess.GetData gdd = new DataAccess.GetData();
            DataSet ds = gdd.GetInfoSearch(bci);
            if (ds.Tables[0].Rows.Count > 0)
            {
                string tN = ds.Tables[0].Rows[0]["tablename"].ToString();
                // The id passed to the delete comes from the returned row, not from the parameter.
                int bCId = Convert.ToInt32(ds.Tables[0].Rows[0]["bigClassId"]);
                //删除信息另表
                DataAccess.DeleteData delSignUp = new DataAccess.DeleteData();
                delSignUp.DeleteInfoSearch(bCId);
                DynamicTableDelete(tN);
                DeleteTable(tN);
            }
            
        }
        private bool DeleteTable(string tableName)
        {
            // The table name travels as a parameter, object_id checks that it names an existing
            // user table (type 'U'), and quotename brackets the name inside the built drop
            // statement.
            string sql = "if exists (select 1 from  sysobjects where  id = object_id(@tableName) and   type = 'U') begin declare @dropSql nvarchar(400); set @dropSql = N'drop table ' + quotename(@tableName); exec sp_executesql @dropSql end";
            try
            {
                webBase.operateSql.ExecuteNonQuery(webBase.operateSql.SQLCON, CommandType.Text, sql, new SqlParameter[] { new SqlParameter("@tableName", tableName) });
            }
            catch
            {
                // Any SQL error becomes false. DeleteInfoSearch ignores this result.
                return false;
            }
          
            return true;
        }
		/// <summary>
		/// 删除报名表
		/// </summary>
		/// <param name="bigClassId"></param>
        private void DeleteSignUpTable( int bigClassId)
		{
            string tableName = "";
			GetData bk=new GetData();
            DataSet ds = bk.SignUpRelationByBigClassId(bigClassId);
            // A column with no sign-up relation row is left alone. Otherwise only the first row's
            // TableName is used.
            if (ds.Tables[0].Rows.Count != 0)
            {
                tableName = ds.Tables[0].Rows[0]["TableName"].ToString();
                web.User.SignUpBuild sb = new web.User.SignUpBuild(tableName);
                if (!sb.DeleteSignUpTable())
                {
                    alert("报名表结构以及报名上传文件删除失败，请手动清除！");

                }
            }


		}
		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent must run before base.OnInit so the grid handler is attached before
		/// the page lifecycle continues.
		/// </summary>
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
			this.bigClassGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.editBigClass);
			this.ID = "bigClass";

		}
		#endregion

		public void editBigClass(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The pkId comes from cell 0 of the clicked item, for both commands.
			int pkId=Convert.ToInt32(e.Item.Cells[0].Text);

			switch(e.CommandName)
			{
				case "edit":
					editRow(pkId);
					break;

				case "del":
					if(delRow(pkId)==true)
					{
						// A successful delete reloads the same URL, so the next request starts as
						// a first load rather than a postback.
						Response.Redirect(Request.Url.ToString());
					}
					break;
			}
		}

		protected void add_Click(object sender, System.EventArgs e)
		{
			// A template must be selected before anything is saved.
			if(template.SelectedIndex == -1)
			{
				this.alert("请选择模板");
				return;
			}
			else
			{
				// For the admin login template this only shows a warning and then carries on
				// saving.
				if(this.template.SelectedItem.Text.Trim()=="管理员登录")
				{
					Response.Write("<script>alert('开放管理员登录地址会带来安全隐患，请谨慎选用')</script>");
				}
			}
			// Session["edit"] set by editRow makes this an update of Session["pkId"]. Otherwise a
			// new column is inserted.
			if(	Convert.ToBoolean(Session["edit"]))
			{
				saveRow(Convert.ToInt32(Session["pkId"]));
			}
			else
			{
				//判断各版本栏目能否进行新增------------------
				int num=sbwFunctionControle.itemNum();
				// A limit of 0 means no limit. The count includes every column, not only this
				// admin's. Example: with num 10 and 10 existing columns, adding is refused.
				if(num<=this.bigClassRecorderCount() && num!=0)
				{
				
					alert("对不起，您使用的版本，只能添加"+num.ToString()+"个栏目！");
					return;
				}
				
				saveRow(0);
			}
			

			// Runs even when saveRow stopped at a validation alert, so the form is cleared and
			// edit mode ends either way.
			revert();
			bigClassDataBind();
		}
		//返回bigClass表中的记录数
		private int bigClassRecorderCount()
		{
			DataSet ds=new DataSet();
			GetData db=new GetData();
			ds=db.BigClass();
			
			// Counts all records returned by BigClass(), the same set used by the column limit in
			// add_Click.
			int bigClassRecorder=ds.Tables["table"].Rows.Count;
			return bigClassRecorder;

		}
		protected void rewrite_Click(object sender, System.EventArgs e)
		{
			revert();
		}

		private void Delete_Click(object sender, System.EventArgs e)
		{
		}

		protected void ddlTemplate_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//执行筛选、查询功能
			bigClassDataBind();
		}

		protected void ddlTemplateType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//获取页面
			GetData template_getDs=new GetData();
			DataSet templateDs=new DataSet();

			templateDs=template_getDs.Template();	//模板库中读出当前版本的所有模板

			//根据版本筛选出需要的模板
			DataView templatedv=new DataView();
			templatedv.Table=templateDs.Tables["table"]; //将全部模板都加到templetedv里，由templatedv进行数据处理

            templatedv = sbwFunctionControle.itemControle(templatedv);  //过滤出属于当前版本的模板
            templatedv = SystemFramework.CustomizeFunctionControle.ItemControle(templatedv); //获取OEM模板
            
			// Index 0 is the inserted "all" entry, so every template left by the two filters is
			// shown.
			if(ddlTemplateType.SelectedIndex==0)
			{
				//当版本需要增加新的模板时，必须更改模板加载代码控制版本的权限（模板库中的权限）
				this.template.DataSource=templatedv; //筛选后的数据
				this.template.DataBind();

				cssDropDownList.DataSource=templatedv;
				cssDropDownList.DataTextField="typeId";
				cssDropDownList.DataValueField="code";
				cssDropDownList.DataBind();

				// The template and CSS lists come from the same view, so their indexes match for
				// this lookup.
				if(template.SelectedIndex != -1)
				{
					cssTextBox.Text=cssDropDownList.Items[this.template.SelectedIndex].Value.ToString();
				}
				else
				{
					cssTextBox.Text=string.Empty;
				}
			}
			else
			{
				string T=this.ddlTemplateType.SelectedValue.ToString();
				// Filters to the chosen type, for example "typeId=3".
				templatedv.RowFilter="typeId="+T;
				this.template.DataSource=templatedv;
				this.template.DataBind();
				cssDropDownList.DataSource=templatedv;
				cssDropDownList.DataTextField="typeId";
				cssDropDownList.DataValueField="code";
				cssDropDownList.DataBind();

				if(template.SelectedIndex != -1)
				{
					cssTextBox.Text=cssDropDownList.Items[this.template.SelectedIndex].Value.ToString();
				}
				else
				{
					cssTextBox.Text=string.Empty;
				}

			}
			// Emits a script that jumps back to the form anchor after the postback.
			Response.Write("<script>location=\"#buttom\"</script>");

		}



		private void DynamicTableDelete(string tablename)
		{
			DynamicTable dtb = new DynamicTable();
			dtb.DynamicTableDelete(tablename);
		}
        /// <summary>
        /// Returns true only for text that int.TryParse accepts. For example "12" gives true, while
        /// "" and "1.5" give false.
        /// </summary>
        private bool IsNum(string str)
        {
            bool value = false;
            int o = 0;
            if (str != "" && int.TryParse(str, out o))
            {
                return value = true;
            }
            return value;
        }
	}
}
