/*
 * Manages the options of one survey question: it lists them in a paged grid, adds, edits and
 * deletes them, and shows a breadcrumb of the menu chain above the grid. Page_Load checks
 * authorization on every request and, on the first one, binds the breadcrumb and grid when
 * bigClassId is non-zero. The grid shows the text-box and picture flags as 是/否, and the edit
 * command reads those words back to set the drop-downs and image fields. The update button's text,
 * 添 加 or 修 改, tells update_Click whether to insert through saveRow(0) or update the row whose pkId
 * the edit command stored in view state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
using System.Data;
using System.Data.SqlClient;
using SystemFramework;
using Common;
using ICSharpCode.SharpZipLib.Zip;

namespace web.User
{
    public class manageWebResearOptions : UserPageBase
    {  
        protected HtmlForm newsMange;
        protected web.Module.menuout MenuBack1;
        protected DataList menuNav;
        protected DataGrid linkGrid;
        protected HtmlTableRow trEdit;
        protected Label istextbox;
        protected DropDownList ddlIsTextbox;
        protected Label IsPic;
        protected DropDownList ddlIsPic;
        protected Label optionsname;
        protected TextBox txtName;
        protected RequiredFieldValidator RequiredFieldValidator3;
        protected HtmlGenericControl UploadImages;
        protected HtmlGenericControl pho;
        protected TextBox width;
        protected TextBox height;
        protected Button update;
        protected Button BackToQuestion;
        protected HtmlInputHidden imageName;

        public int fileId=0;
        protected string[] pageUrl;

       /// <summary>
       /// menuSet and menuNum are filled by menuNavBuild and read by menuNavDataBind; menuNum
       /// counts the levels above the starting menu.
       /// </summary>
       protected string[] menuSet;
        protected int menuNum;
        protected int questionnaireSpecialId = 0;
        public DataView dv;
        /// <summary>
        /// Filled by authorizationUser through its ref parameter on every request.
        /// </summary>
        private bool canManage;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            //在此处放置用户代码以初始化页面

            ret = Request.Url.ToString();
            // Runs on postbacks too, before any control event handler.
            authorizationUser(menuId, ref canManage);
            
            if (!IsPostBack)
            {
                delRubbishFiles();

                // Without a big class id there is no question to manage, so the user is sent to
                // the info management page.
                if (bigClassId != 0)
                {
                    menuNavDataBind();
                    linkGridDataBind();
                }
                else
                {
                    Response.Redirect(PathPrefix + "user/manageInfos.aspx");
                     
                }
            }
            
            
        }
       
        #region Web 窗体设计器生成的代码
       
        protected override void OnInit(EventArgs e)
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


            this.linkGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.linkGrid_ItemCommand);
            this.linkGrid.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.linkGrid_PageIndexChanged);

        }
        #endregion
        
        
        /// <summary>
        /// 表格绑定方法
        /// </summary>
        private void linkGridDataBind()
        {
            DataSet set = new DataSet();
            GetData get = new GetData();

            // Each bind reloads all options of the question whose id is bigClassId.
            set = get.WebResearOptionsByBigClassId(bigClassId);
            linkGrid.DataSource = set;
            linkGrid.PageSize = webBase.Config.pageSize;
            linkGrid.DataBind();
            // Set after binding to the total option count. delRow and update_Click combine it with
            // PageSize to choose the page to show.
            linkGrid.VirtualItemCount = set.Tables[0].Rows.Count;
            
            foreach (DataGridItem linkItem in linkGrid.Items)
            {
                // Cells 3 and 4 hold the text-box and picture flags. 0 and 1 become 否 and 是, the
                // words linkGrid_ItemCommand compares against, so both places must change
                // together.
                switch (linkItem.Cells[3].Text.Trim())
                {
                    case "0":
                        linkItem.Cells[3].Text = "否";
                        break;
                    case "1":
                        linkItem.Cells[3].Text = "是";
                        break;
                }
                switch (linkItem.Cells[4].Text.Trim())
                {
                    case "0":
                        linkItem.Cells[4].Text = "否";
                        break;
                    case "1":
                        linkItem.Cells[4].Text = "是";
                        // For a picture option, cell 1 holds the stored img tag and is passed
                        // through RConvertUrl before display.
                        linkItem.Cells[1].Text = RConvertUrl(linkItem.Cells[1].Text.ToString());
                        break;
                }
               LinkButton edit = (LinkButton)linkItem.FindControl("edit");
               LinkButton del=(LinkButton)linkItem.FindControl("del");
                    // The edit and delete links on each row follow the menu purview rights.
                    edit.Enabled = MenuPurviewData.CanEdit;
                    del.Enabled = MenuPurviewData.CanDelete;

               

            }
            // For type 1 the flag selectors and their labels are hidden, and saveRow always stores
            // a text-box option.
            if (type == 1)
            {
                ddlIsTextbox.Visible = false;
                IsPic.Visible = false;
                istextbox.Visible = false;
                ddlIsPic.Visible = false; 
            
            }
            
        }

        /// <summary>
        /// 生成菜单导航
        /// </summary>
        /// <param name="pkId">导航中的某个菜单的PkId</param>
        private void menuNavBuild(int pkId)
        {
            DataSet menuSetDS = new DataSet();
            DataAccess.GetData get = new DataAccess.GetData();

            // Column 1 of the menu row is the parent id and column 2 the name; a parent id of 0
            // ends the recursion.
            menuSetDS = get.MenuByPkId(pkId, 1000000);
            int parentId = Convert.ToInt32(menuSetDS.Tables["table"].Rows[0][1].ToString());

            //所有菜单的pkID和名称
            menuSet[menuNum] = menuSetDS.Tables["table"].Rows[0][2].ToString();

            if (parentId == 0)
            {
                return;
            }

            // Each level above the start uses the next slot of menuSet, which has 20 slots, so a
            // chain of more than 20 menus runs past its end.
            menuNum++;
            menuNavBuild(parentId);
        }

        /// <summary>
        /// 绑定导航菜单
        /// </summary>
        private void menuNavDataBind()
        {
            menuSet = new string[20];
            menuNavBuild(menuId);

            // The chain is stored from the current menu upward, so it is reversed here to put the
            // top menu first. For menu 7 under menu 3 under the root, menuSet holds [name7, name3]
            // with menuNum 1, and menuNavLink becomes [name3, name7].
            string[] menuNavLink = new string[menuNum + 1];
            for (int ii = 0; ii < menuNum + 1; ii++)
            {
                menuNavLink[ii] = menuSet[menuNum - ii];
            }
            this.menuNav.DataSource = menuNavLink;
            this.menuNav.DataBind();

            int jj = 0;
            // Each item's menuName label is filled from the same array by position.
            foreach (DataListItem itemNav in menuNav.Items)
            {
                ((Label)itemNav.FindControl("menuName")).Text = menuNavLink[jj];
                jj++;
            }


        }





        /// <summary>
        /// 点击添加时，表格恢复原始状态
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">EventArgs事件</param>
        protected void add_Click(object sender, System.EventArgs e)
        {

            // Resets the form to a plain text option and shows the edit row; the upload area stays
            // hidden until picture is chosen.
            ddlIsTextbox.SelectedValue = "0";
            ddlIsPic.SelectedValue = "0";

            trEdit.Visible = true;
         
            IsPic.Visible = true;
            ddlIsPic.Visible = true;
            UploadImages.Visible = false;
            optionsname.Visible = true;
            if (type == 1)
            {
                ddlIsTextbox.Visible = false;

                IsPic.Visible = false;

                optionsname.Visible = false;
                ddlIsPic.Visible = false; 
            
            }
            
            // This text is the mode flag that update_Click tests, so it must match the string
            // there exactly.
            update.Text = "添 加";
        }

        

        /// <summary>
        /// 保存添加的行或编辑后的行
        /// </summary>
        /// <param name="pkId">需编辑的行的pkId. 如果为0则为添加行</param>
        /// <returns></returns>
        private void saveRow(int pkId)
        {
            DataSet set = new DataSet();
            GetData get = new GetData();
            ModifyData modify = new ModifyData();

            // The parameter hides the pkId property; a value of 0 means a new option.
            set = get.WebResearOptionsByOptionsId(pkId);
            DataRow row;
            if (pkId == 0)
            {
                // A new row starts with pkId 0, a counter of 0 and questionId set to bigClassId,
                // which ties it to the question being managed.
                row = set.Tables["table"].NewRow();
                row["pkId"] = 0;
                row["questionId"] = bigClassId;
                row["counter"] = 0;
            }
            else
            {
                row = set.Tables["table"].Rows[0];
            }
            // For type 1 the text-box branch is always taken, whatever the hidden drop-down held.
            if (type == 1)
            {
                ddlIsTextbox.SelectedValue = "1";
            }
            // A selected value other than 0 or 1 sets no name or flag fields.
            switch (ddlIsTextbox.SelectedValue)
            {
                case "1":
                    row["IsTextBox"] = 1;
                    row["isPic"] = 0;
                    row["optionsName"] = txtName.Text.Trim();
                    row["txtName"] = txtName.Text.Trim();
                    break;
                case "0":
                    row["IsTextBox"] = 0;

                    switch (ddlIsPic.SelectedValue)
                    {
                        case "1":
                            row["isPic"] = 1;

                            // Builds the img tag that the edit command later parses: height first,
                            // then width, then a single-quoted src ending in the upload file name.
                            // With height 40, width 60 and file a.jpg, the tag holds height=40
                            // width=60 src='…images/uploadfiles/a.jpg', and an empty size box
                            // leaves its attribute empty. The whole tag passes through ConvertUrl
                            // before storage.
                            row["optionsName"] = ConvertUrl("<img  height=" + imageDimension(height.Text) + " width=" + imageDimension(width.Text) + " src='" + PathPrefix + "images/uploadfiles/" + HttpUtility.HtmlAttributeEncode(imageName.Value) + "' ALIGN='TOP'>");
                            row["txtName"] = txtName.Text.Trim();
                            break;
                        case "0":
                            row["isPic"] = 0;

                            // When the name box is hidden, the option name is stored empty, though
                            // txtName still receives the typed text.
                            row["optionsName"] = txtName.Visible ? txtName.Text.Trim(): "";
                            row["txtName"] = txtName.Text.Trim();
                            break;
                    }




                    break;

            }

           

            modify.WebResearOptions(row);

        }

        

        /// <summary>
        /// 删除一行
        /// </summary>
        /// <param name="pkId">需删除的行的pkId</param>
        private void delRow(int pkId,string name)
        {
            // A failed delete is logged with the exception message and returns before the page
            // index is changed.
            try
            {
                DeleteData del = new DeleteData();
                del.WebResearOptions(pkId);

                SetOperationLog("问卷调查管理：删除选项", "操作成功", "删除选项:" + name);
            }
            catch (Exception ex)
            {
                SetOperationLog("问卷调查管理：删除选项", "操作失败", "删除选项:" + ex.Message);
                return;
            }

            // 重新指定当前页
            if(linkGrid.VirtualItemCount % linkGrid.PageSize == 1 &&
               linkGrid.VirtualItemCount != 1) 
                {linkGrid.CurrentPageIndex = linkGrid.PageCount-2;

            }else{
                // The counts come from the last bind, made before the delete. The branch above
                // moves back a page when the deleted row was alone on the last page: with PageSize
                // 10 and 21 options, 21 % 10 is 1, so the index becomes PageCount − 2 = 1. This
                // branch keeps the last page, PageCount − 1.
                linkGrid.CurrentPageIndex = linkGrid.PageCount-1;
            }
        }
        #region 表格操作
        

        /// <summary>
        ///  datalist重新定位index
        /// </summary>
        private void linkGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // For both commands, cell 0 holds the option pkId.
            int pkId = 0;
            switch (e.CommandName)
            {
                case "edit":
                    pkId = Convert.ToInt32(e.Item.Cells[0].Text);
                    // Kept in view state so update_Click, on the next postback, saves into the
                    // same row.
                    this.ViewState["pkId"] = pkId;
                    trEdit.Visible = true;
                    // Cell 5 holds the option's text name.
                    txtName.Text = e.Item.Cells[5].Text.Trim();
                    // Compares against the words written by linkGridDataBind; 是 in cell 3 marks a
                    // text-box option.
                    switch (e.Item.Cells[3].Text.Trim())
                    {
                        case "是":
                            ddlIsTextbox.SelectedValue = "1";
                            ddlIsPic.Visible = false;
                            IsPic.Visible = false;
                            UploadImages.Visible = false;
                            if (type == 1)
                            {
                             ddlIsTextbox.Visible = false;

                             ddlIsTextbox.SelectedValue = "1";

                             IsPic.Visible = false;
                             istextbox.Visible = false;
                             ddlIsPic.Visible = false;
                            }
                            break;

                        case "否":
                            ddlIsTextbox.SelectedValue = "0";
                            ddlIsPic.Visible = true;
                            IsPic.Visible = true;
                            switch (e.Item.Cells[4].Text.Trim())
                            {
                                
                                case "是":
                                    ddlIsPic.SelectedValue = "1";

                                    UploadImages.Visible = true;
                                    // Cell 1 holds the img tag as shown in the grid. Its height
                                    // and width are parsed out, a 0 is shown as an empty box, and
                                    // its file name goes to imageName so that a save rebuilds the
                                    // same src.
                                    int imageHeight = getHeight(e.Item.Cells[1].Text.ToString().Trim());
                                    int imageWidth = getWidth(e.Item.Cells[1].Text.ToString().Trim());
                                    height.Text = imageHeight == 0 ? "" : Convert.ToString(imageHeight);
                                    width.Text = imageWidth == 0 ? "" : Convert.ToString(imageWidth);
                                    pho.InnerHtml = e.Item.Cells[1].Text.ToString();
                                    imageName.Value = Convert.ToString(getImagePath(e.Item.Cells[1].Text.ToString().Trim()));
                                    break;
                                case "否":
                                    ddlIsPic.SelectedValue = "0";
                                    UploadImages.Visible = false;
                                    break;
                            }


                            break;

                    }



                    // Switches update_Click into edit mode.
                    update.Text = "修 改";
                    break;
                case "del":
                    pkId = Convert.ToInt32(e.Item.Cells[0].Text);

                    delRow(pkId, e.Item.Cells[1].Text.Trim());

                    // Rebinds so the grid and VirtualItemCount reflect the count after the delete.
                    linkGridDataBind();
                    break;
                default:
                    break;
            }
        }
        #region 属性定义
        /// <summary>
        /// 菜单ID属性
        /// 接收查询字符串中的第2个参数并转换为整型（Int）
        /// </summary>
        protected int menuId
        {
            get
            {
                // These four properties read the query string by position, not by name, and only
                // when it has exactly five values; any other count gives 0. menuId is value 1,
                // pkId value 2, bigClassPkId value 3 and type value 4.
                if (Request.QueryString.Count == 5)
                {
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int pkId
        {
            get
            {
                if (Request.QueryString.Count == 5)
                {
                    return Convert.ToInt32(Request.QueryString[2]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int bigClassPkId
        {
            get
            {
                if (Request.QueryString.Count == 5)
                {
                    return Convert.ToInt32(Request.QueryString[3]);
                }
                else
                {
                    return 0;
                }
            }
        }
        protected int type
        {
            get
            {
                if (Request.QueryString.Count == 5)
                {
                    return Convert.ToInt32(Request.QueryString[4]);
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion
        /// <summary>
        /// 表格翻页事件
        /// </summary>
        private void linkGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The new index is set before rebinding because DataBind shows the page at
            // CurrentPageIndex.
            linkGrid.CurrentPageIndex = e.NewPageIndex;
            linkGridDataBind();
        }
        #endregion

        /// <summary>
        /// 列表更新按钮
        /// </summary>
        protected void update_Click(object sender, System.EventArgs e)
        {
            // The button text chosen by add_Click, the edit command or the end of an edit decides
            // between insert and update.
            if (update.Text == "添 加")
            {
                try
                {
                    // saveRow(0) inserts a row; the counts below come from the last bind. When the
                    // last page is full, the new option starts a new page: with PageSize 10 and 20
                    // options, 20 % 10 is 0, so the index becomes PageCount = 2, the third page.
                    // Otherwise the last page, PageCount − 1, is shown.
                    saveRow(0);

                    // 判断要不要改变当前页
                    if (linkGrid.VirtualItemCount % linkGrid.PageSize == 0 &&
                    linkGrid.VirtualItemCount != 0)
                        linkGrid.CurrentPageIndex = linkGrid.PageCount;
                    else
                        linkGrid.CurrentPageIndex = linkGrid.PageCount - 1;
                    SetOperationLog("问卷调查管理：添加选项", "操作成功", "添加选项:" + txtName.Text.Trim());


                }
                catch (Exception ex)
                {
                    SetOperationLog("问卷调查管理：添加选项", "操作失败", ex.Message);
                    // A failed add is logged and returns early, leaving the form filled and the
                    // grid unbound.
                    return;
                }
            }
            else
            {
                try
                {
                    // Uses the pkId stored by the edit command. A failed update is logged, and the
                    // method goes on to reset the form.
                    saveRow(Convert.ToInt32(this.ViewState["pkId"].ToString()));
                    SetOperationLog("问卷调查管理：修改选项", "操作成功", "修改选项:" + txtName.Text.Trim());
                }
                catch (Exception ex)
                {
                    SetOperationLog("问卷调查管理：修改选项", "操作失败", ex.Message);
                }
                // Edit mode ends after one save attempt, whether it succeeded or not.
                update.Text = "添 加";
            }



            // Clears the name, rebinds and keeps the edit row open for the next entry;
            // RubbishFileNames is then emptied.
            txtName.Text = "";
            linkGridDataBind();
            trEdit.Visible = true;
            RubbishFileNames = "";
        }

        /// <summary>
        /// 是不是文本框
        /// </summary>
        protected void ddlIsTextbox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // In text-box mode the picture selector is hidden, and a name left over from picture
            // mode is cleared. In non-text mode the upload area shows only when picture is already
            // selected.
            switch (ddlIsTextbox.SelectedValue.ToString().Trim())
            {
                case "1":
                    ddlIsPic.Visible = false;
                    IsPic.Visible = false;
                    optionsname.Visible = true;
                    if (ddlIsPic.SelectedValue.ToString().Trim() == "1")
                    {
                        txtName.Text = "";
                    }
                    UploadImages.Visible = false;
                    break;
                case "0":
                    ddlIsPic.Visible = true;
                    IsPic.Visible = true;
                    UploadImages.Visible = false;
                    switch (ddlIsPic.SelectedValue.ToString().Trim())
                    {
                        case "1":
                            optionsname.Visible = true;
                            UploadImages.Visible = true;
                            break;
                        case "0":
                            optionsname.Visible = true;
                            UploadImages.Visible = false;
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// 是不是图片
        /// </summary>
        protected void ddlIsPic_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Choosing picture shows the upload area; choosing plain text clears the name box and
            // hides the upload area.
            switch (ddlIsPic.SelectedValue.ToString().Trim())
            {
                case "1":
                    optionsname.Visible = true;
                    UploadImages.Visible = true;
                    break;
                case "0":
                    optionsname.Visible = true;
                    txtName.Text = "";
                    UploadImages.Visible = false;
                    break;
            }

        }
       /// <summary>
        /// 图片高
       /// </summary>
       /// <param name="image"></param>
       /// <returns></returns>
        protected int getHeight(string image)
        {
            string strimage1 = image;
            // Splits the tag on '=' and takes the part after the first one, which starts with the
            // height value. For <img  height=40 width=60 src='…', part 1 is "40 width", and its
            // first space-separated word, 40, is returned. An empty height gives " width", whose
            // first word is empty, so the result is 0.
            string[] imagesrc = strimage1.Split('=');

            string str1 = imagesrc[1];
         
            string[] arrSrc = str1.Split(' ');
            string value = arrSrc[0].ToString().Trim();
            int getheight = value.Length == 0 ? 0 : Convert.ToInt32(value);

            return getheight;
        }
       /// <summary>
        /// 图片宽
       /// </summary>
       /// <param name="image"></param>
       /// <returns></returns>
        protected int getWidth(string image)
        {
            string strimage1 = image;
            string[] imagesrc = strimage1.Split('=');

            // Same as getHeight but with part 2, the text after the second '=': "60 src" gives 60.
            // Both depend on no other '=' coming before the width in the tag.
            string str1 = imagesrc[2];
           
            string[] arrSrc = str1.Split(' ');
            string value = arrSrc[0].ToString().Trim();
            int getheight = value.Length == 0 ? 0 : Convert.ToInt32(value);

            return getheight;

        }

        /// <summary>
        /// 图片尺寸（整数）
        /// </summary>
        private static string imageDimension(string text)
        {
            string value = text.Trim();
            // Trims the size. An empty value stays empty; anything else must parse as an integer,
            // so " 040 " becomes "40", and non-numeric text throws, which update_Click logs as a
            // failed save.
            return value.Length == 0 ? "" : Convert.ToInt32(value).ToString();
        }

        /// <summary>
        /// 得到图片路径
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>

        protected string getImagePath(string image)
        {
            string strImagePath = image;
            // Takes the text between the first pair of single quotes, the src value, and returns
            // its last '/' segment: src '…/uploadfiles/a.jpg' gives a.jpg.
            string[] ImagePath=strImagePath.Split('\'');//单引号
            string str=ImagePath[1];
            string[] arrSrc = str.Split('/');
            return arrSrc[arrSrc.Length-1];
        }

        /// <summary>
        /// 返回问题列表
        /// </summary>
        protected void BackToQuestion_Click(object sender, System.EventArgs e)
        {
            // The link to the question page uses named parameters pkId, menuId and bigClassId, the
            // last taken from bigClassPkId.
            Response.Redirect("manageWebResearQuestion.aspx?pkId=" + pkId + "&menuId=" + menuId + "&bigClassId=" + bigClassPkId);
        }
    }
}
