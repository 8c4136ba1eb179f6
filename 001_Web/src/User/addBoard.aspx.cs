/*
 * Adds or edits a board row under a big class and keeps copy rows under other big classes in step
 * with it. Page_Load checks menu rights. On first load it fills the grade list and, when editing,
 * fills the form and the copy-target fields from the stored row. ok_Click calls saveRow, which
 * inserts or updates the main row. saveRow then inserts, updates or deletes copy rows by comparing
 * the pipe-separated big class ids in hiddenValue with those in hiddenOldValue. A failed copy
 * insert sets duplicateFailed, which blocks the redirect to the success page.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.User
{
	/// <summary>
	/// addBoard 的摘要说明。
	/// </summary>
	public class addBoard :web.User.UserPageBase
	{
		#region 参数
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		public int fileId;
		/// <summary>
		/// Reads the first query-string value by position, not by key, so callers must keep the
		/// parameter order; a missing or non-numeric value throws.
		/// </summary>
		protected int bigClassId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0]);
			}
		}	
		/// <summary>
		/// Second query-string value by position; -1 makes Page_Load skip authorizationUser,
		/// leaving canManage false.
		/// </summary>
		protected int menuId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1]);
			}
		}	
		/// <summary>
		/// Depends only on the count of query values: three gives the third, exactly one gives the
		/// first, any other count gives 0, which saveRow treats as a new row. Example:
		/// ?a=5&amp;b=7&amp;c=12 gives 12, ?a=5&amp;b=7 gives 0.
		/// </summary>
		public int pkId
		{
			get
			{
				if (Request.QueryString.Count==3)
				{
					return Convert.ToInt32(Request.QueryString[2]);
				}
				else 
				{
					if (Request.QueryString.Count==1)
					{
						return Convert.ToInt32(Request.QueryString[0]);
					}
				}
				return 0;
			}
		}	

		/// <summary>
		/// Filled by authorizationUser through ref and used only to enable the ok button on first
		/// load.
		/// </summary>
		private bool canManage=false;
		/// <summary>
		/// Set by InsertDuplicatedInfo when a copy insert throws, and read by ok_Click after
		/// saveRow returns.
		/// </summary>
		private bool duplicateFailed=false;
		#endregion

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
			this.ID = "addNews";
		}
		#endregion

		protected System.Web.UI.HtmlControls.HtmlForm addNews;
		protected web.Module.menuout MenuBack1;
		protected System.Web.UI.WebControls.DropDownList grade;
		protected System.Web.UI.WebControls.DropDownList gate;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.CheckBox IsTop;
		protected System.Web.UI.WebControls.TextBox showDay;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator2;
		protected System.Web.UI.HtmlControls.HtmlTableRow tr_Duplicate;
		protected System.Web.UI.WebControls.TextBox txtDuplicateBigClass;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;
		protected System.Web.UI.HtmlControls.HtmlInputHidden content1;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenName;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenValue;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenDuplicate;
        protected System.Web.UI.HtmlControls.HtmlInputHidden hiddenOldValue;
		/// <summary>
		/// authorizationUser runs on every request, but the button text and state are set only on
		/// first load; edit mode also needs exactly three query values, so that pkId resolves to
		/// the stored row.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于设置页面的用户代码
			if(menuId!=-1)
				this.authorizationUser(menuId,ref canManage);
			if (!IsPostBack)
			{
				init();
				ok.Text="添 加" ;
				ok.Enabled=canManage;
				if (edit && Request.QueryString.Count==3)
				{
					editBoard();
					ok.Text="更 新";
				}
				// Users whose TopRight is not 1 cannot change the top flag, though a loaded value
				// still shows.
				if (TopRight!=1)
					IsTop.Enabled=false;
			}
		}
		/// <summary>
		/// Stores fileId in ViewState and binds the grade list to grade rows whose pkId is not
		/// above the user's GradeId. Example: GradeId 3 keeps rows with pkId 3 or lower.
		/// </summary>
		private void init()//初始化 
		{
			ViewState["fileId"]=fileId;
			//初始化级别 
			DataSet newsClass=new DataSet();
			GetData get=new GetData();
			newsClass=get.Grade();
			DataView myDataView=new DataView();
			myDataView.Table=newsClass.Tables["table"];
			myDataView.RowFilter="pkId<="+GradeId;
			grade.DataSource=myDataView;

			grade.DataBind();
			//显示
			DataBind();
		}
		/// <summary>
		/// Fills the form only when the lookup returns exactly one row; otherwise the controls keep
		/// their defaults.
		/// </summary>
		private void editBoard()//修改信息 
		{
			GetData get=new GetData();
			DataSet myDataSet=new DataSet();
			myDataSet=get.BoardByPkId(pkId,GradeId,backGateId);
			if(myDataSet.Tables["table"].Rows.Count==1)
			{
				DataRow theRow=myDataSet.Tables["table"].Rows[0];
				content1.Value=RConvertUrl(theRow["boardContent"].ToString());
				showDay.Text=theRow["showDay"].ToString();
				//初始化下拉框 
				dropDown(grade,theRow["grade"].ToString());
				//权限
				gate.SelectedIndex=Convert.ToInt32(theRow["gate"].ToString());
				name.Text=theRow["name"].ToString();
				if(Convert.ToInt32(theRow["IsTop"].ToString())==1)
					this.IsTop.Checked=true;
				else
					this.IsTop.Checked=false;

                // Loads the current copy targets so that a later save can tell added targets from
                // removed ones.
                this.GetDuplicatedInfo(this.pkId);
			}
		}

        #region 获取复制站点的信息
        /// <summary>
        /// The first returned element goes to the visible text box and hiddenName. The second goes
        /// to both hiddenValue and hiddenOldValue; hiddenOldValue keeps the list as loaded for
        /// UpdateDuplicatedInfo to compare against.
        /// </summary>
        private void GetDuplicatedInfo(int pkId)
        {
            GetData get = new GetData();
            string[] retValue = get.GetDuplicatedBigClassInfoForBoard(pkId);
            this.hiddenName.Value = retValue[0];
            this.hiddenValue.Value = retValue[1];
            this.hiddenOldValue.Value = retValue[1];
            this.txtDuplicateBigClass.Text = retValue[0];
        }
        #endregion

		/// <summary>
		/// The edit flag picks update of pkId or insert through 0.
		/// </summary>
		protected void ok_Click(object sender, System.EventArgs e)
		{
			//添加信息
			
				if (edit)
					saveRow(pkId);
				else
					saveRow(0);
			RubbishFileNames="";
			// Stays on the page after a failed copy insert so that the alert written by
			// InsertDuplicatedInfo is shown.
			if (duplicateFailed)
				return;
			
			Response.Redirect("success.aspx?bigClassId="+bigClassId.ToString()+"&menuId="+menuId.ToString());////重定向 
		}
		/// <summary>
		/// BoardByPkId runs with the same pkId either way; for 0 it only supplies the table schema
		/// for NewRow, otherwise the first row is updated.
		/// </summary>
		private void saveRow(int pkId)//添加信息到数据库 
		{
			GetData get=new GetData();
			DataSet myDataSet=new DataSet();
			ModifyData modify=new ModifyData();
			myDataSet=get.BoardByPkId(pkId,GradeId,backGateId);
			if(pkId==0)
			{
				// The source row has isDuplicated 0, an empty duplicateFrom and duplicatedPkId 0,
				// unlike the copies made by InsertDuplicatedInfo.
				DataRow newrow=myDataSet.Tables["table"].NewRow();
				newrow["pkId"]=0;
				newrow["passed"]=passed;
				newrow["ordering"]=0;
				newrow["bigClassId"]=bigClassId;
				newrow["name"]=name.Text.Trim();
				newrow["GradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
				newrow["IsTop"]=this.IsTop.Checked?1:0;
				newrow["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
				newrow["updateTime"]=DateTime.Now;
				newrow["updateIp"]=Request.UserHostAddress;
				newrow["boardContent"]=ConvertUrl(content1.Value);
				newrow["userId"]=UserId;
				newrow["showDay"]=Convert.ToInt32(showDay.Text.Trim());
				newrow["isDuplicated"]=0;
				newrow["duplicateFrom"]="";
				newrow["duplicatedPkId"]=0;
				// The ref overload returns the new key in pkId, which the copy loop below passes
				// on as duplicatedPkId.
				modify.board(newrow,ref pkId);

                //插入复制的站点信息
                string strNames = this.hiddenValue.Value.ToString().Trim();
                // Blank parts, from an empty value or a trailing pipe, are skipped inside
                // InsertDuplicatedInfo. Example: "3|8|" gives "3", "8" and "", so two copies are
                // made.
                string[] arrNames = strNames.Split(new char[] { '|' });
                for (int i = 0; i < arrNames.Length; i++)
                {
                    this.InsertDuplicatedInfo(pkId, Convert.ToInt32(grade.SelectedItem.Value), Convert.ToInt32(gate.SelectedItem.Value), this.IsTop.Checked ? 1 : 0, Convert.ToInt32(this.showDay.Text.Trim()), arrNames[i]);
                }

				SetOperationLog("站点公告管理：新增站点公告","操作成功","新增站点公告："+newrow["name"].ToString());
				next=Request.Url.ToString();
			}
			else
			{
				//pkId!=0
				DataRow theRow=myDataSet.Tables["table"].Rows[0];
				theRow["name"]=name.Text.Trim();
				theRow["GradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
				theRow["IsTop"]=this.IsTop.Checked?1:0;
				theRow["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
				theRow["updateTime"]=DateTime.Now;
				theRow["updateIp"]=Request.UserHostAddress;
				theRow["boardContent"]=ConvertUrl(content1.Value);
				theRow["userId"]=UserId;
				theRow["showDay"]=Convert.ToInt32(showDay.Text.Trim());
				// Copies are then synced with the same grade, gate, top flag and showDay, but not
				// with the name or content.
				modify.board(theRow);
				SetOperationLog("站点公告管理：编辑站点公告","操作成功","编辑站点公告："+theRow["name"].ToString());

                //插入复制的站点信息
                this.UpdateDuplicatedInfo(pkId, Convert.ToInt32(grade.SelectedItem.Value), Convert.ToInt32(gate.SelectedItem.Value),
                                           this.IsTop.Checked ? 1 : 0, Convert.ToInt32(this.showDay.Text.Trim()));
			}
		}

        #region 复制站点更新
        /// <summary>
        /// Three-way compare of the new and the loaded id lists. Example: old "3|8", new "8|12": 8
        /// is in both, so its copy is updated and removed from al1; 12 is new, so it is inserted; 3
        /// is left in al1 and deleted.
        /// </summary>
        private void UpdateDuplicatedInfo(int duplicatedPkId, int gradeId, int gateId, int isTop, int showDay)
        {
            string strNames = this.hiddenValue.Value.ToString().Trim();
            string[] arrNames = strNames.Split(new char[] { '|' });

            string strOldNames = this.hiddenOldValue.Value.ToString().Trim();
            string[] arrOldNames = strOldNames.Split(new char[] { '|' });

            ArrayList al = new ArrayList();
            foreach (string strName in arrNames)
            {
                if (strName.Trim() != string.Empty)
                {
                    al.Add(strName);
                }
            }
            //al 保存的内容比较老的增加了内容

            ArrayList al1 = new ArrayList();
            foreach (string strOldName in arrOldNames)
            {
                if (strOldName.Trim() != string.Empty)
                {
                    al1.Add(strOldName);
                }
            }


            for (int i = 0; i < al.Count; i++)
            {
                // IndexOf compares strings, so "08" and "8" count as different ids.
                if (al1.IndexOf(al[i]) != -1)
                {
                    //表示此ID在原来的复制ID中存在
                    ModifyData modifyData=new ModifyData();
                    GetData getData=new GetData();

                    //跟新复制的信息
                    DataSet ds = getData.BoardByBigClassIdAndDuplicatedPkId(Convert.ToInt32(al[i]),duplicatedPkId,"board");
                    // When no copy row is found, nothing is recreated, but the id is still removed
                    // from al1 and so is not deleted.
                    if(ds.Tables[0].Rows.Count!=0)
                    {
                        DataRow theRow = ds.Tables[0].Rows[0];
                        theRow["gradeId"]=gradeId;
                        theRow["gate"] = gateId;
                        theRow["isTop"] = isTop;
                        theRow["showDay"] = showDay;
                        theRow["updateIp"] = Request.UserHostAddress.ToString();
                        theRow["updateTime"] = DateTime.Now;
                        modifyData.board(theRow);
                    }

                    // After the loop, al1 holds only the ids dropped from the list.
                    al1.Remove(al[i]);
                }
                else
                {
                    //如果不存在则增加
                    this.InsertDuplicatedInfo(duplicatedPkId, gradeId, gateId, isTop, showDay, al[i].ToString());
                }
            }


            //AL1中剩下的是需要删除的 
            for (int j = 0; j < al1.Count; j++)
            {
                if (al1[j].ToString() != string.Empty)
                {
                    DeleteData deleteData = new DeleteData();
                    deleteData.DeleteDuplicatedBoardByBoardPkIdAndBigClassId(duplicatedPkId, Convert.ToInt32(al1[j]));
                }
            }
        }

        #endregion

        #region 插入复制站点的信息
        /// <summary>
        /// Skips blank ids. A copy row has an empty name and content, isDuplicated 1, duplicateFrom
        /// "board" and duplicatedPkId pointing at the source row. An exception is caught, sets
        /// duplicateFailed and alerts its message, so the remaining targets are still tried.
        /// </summary>
        private void InsertDuplicatedInfo(int duplicatedPkId, int gradeId, int gateId, int isTop, int showDay, string bigClassId)
        {
            if (bigClassId.Trim() != string.Empty)
            {
                try
                {

                    GetData get = new GetData();
                    DataSet myDataSet = new DataSet();
                    ModifyData modify = new ModifyData();
                    // Key 0 is used only to get a table for NewRow.
                    myDataSet = get.BoardByPkId(0, GradeId, backGateId);
                    DataRow newrow = myDataSet.Tables[0].NewRow();
                    newrow["pkId"] = 0;
                    newrow["passed"] = passed;
                    newrow["ordering"] = 0;
                    newrow["bigClassId"] = bigClassId;
                    newrow["name"] = "";
                    newrow["GradeId"] = gradeId;
                    newrow["IsTop"] = isTop;
                    newrow["gate"] = gateId;
                    newrow["updateTime"] = DateTime.Now;
                    newrow["updateIp"] = Request.UserHostAddress;
                    newrow["boardContent"] = "";
                    newrow["userId"] = UserId;
                    newrow["showDay"] = showDay;
                    newrow["isDuplicated"] = 1;
                    newrow["duplicateFrom"] = "board";
                    newrow["duplicatedPkId"] = duplicatedPkId;
                    modify.board(newrow);
                }
                catch (Exception ex)
                {
                    duplicateFailed = true;
                    alert(ex.Message);
                }
            }
        }
        #endregion

		/// <summary>
		/// Returns to the address held in ret without saving.
		/// </summary>
		protected void cancel_Click(object sender, System.EventArgs e)
		{
			//按取消 
			Response.Redirect(ret);
		}

	}
}
