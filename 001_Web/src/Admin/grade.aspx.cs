/*
 * Provides the admin page that lists grade records in a DataGrid and lets an administrator add,
 * rename or delete them through one name box. The ok button's text doubles as the mode flag: "添加"
 * adds and "更新" updates, and editRow, cancel_Click and init switch between the two. pkId, declared
 * outside this class, carries the selected row's id from editGrade to ok_Click and delRow; init
 * resets it to 0 after each rebind. Every change to the data ends in a call to init, which reloads
 * the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
    /// <summary>
    /// 管理员级别
    /// </summary>
    public class grade : AdminPageBase
    {
        protected HtmlAnchor departmentLink;
        protected DataGrid dg;
        protected TextBox name;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected Button ok;
        protected Button cancel;

        /// <summary>
        /// 页面加载方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load( Object sender, EventArgs e )
        {
            //检查是否是固有级别
            if(!authorizationAdmin("admin"))
            {
                // Response.Redirect with a single argument ends the response, so a non-admin never
                // reaches init.
                Response.Redirect("exceedPowers .htm");
            }

            if(!IsPostBack)
            {
                // Postbacks skip this; the handlers that change data call init themselves
                // afterwards.
                init();
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        private void init()
        {
            // Rebinds the grid from the full grade list each time.
            DataAccess.GetData list = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = list.Grade();
            dg.DataSource = ds;
            dg.DataBind();

            ok.Text = "添加";
            name.Text = "";

            cancel.Enabled = false;
            // Clearing pkId makes delRow do nothing until editGrade selects a row again.
            pkId = 0;

            // The department link is hidden whenever IsSupportTasks returns true.
            if(sbwFunctionControle.IsSupportTasks())
            {
                departmentLink.Visible = false;
            }

            // Column 0 holds the row id. The row with id 1 has its delete link disabled; every
            // other row gets a confirmation naming the grade taken from the link's
            // CommandArgument.
            foreach(DataGridItem item in dg.Items)
            {
                if(Convert.ToInt32(item.Cells[0].Text) != 1)
                {
                    confirm((LinkButton)item.FindControl("LinkButton2"),"你确定要删除“" + ((LinkButton)item.FindControl("LinkButton2")).CommandArgument.ToString() + "”吗？");
                }
                else
                {
                    ((LinkButton)item.FindControl("LinkButton2")).Enabled = false;
                }
            }
        }
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {	
        }
        /// <summary>
        /// 添加或更新过程
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ok_Click( Object sender, EventArgs e )
        {
            // checkItem returns false when the trimmed name matches an existing one. The script is
            // then written straight into the response and nothing is saved.
            if(!checkItem())
            {
                string js = "<script>alert('名称已存在，请重新输入！');</script>";
                Response.Write(js);
                return;
            }
            DataAccess.ModifyData modify = new DataAccess.ModifyData();
            DataAccess.GetData list = new DataAccess.GetData();
            DataSet ds = new DataSet();
            // The fetched data is used only for its schema: NewRow returns an empty, detached row
            // with the columns of "table", which is filled in and passed to modify.grade.
            ds = list.GradeByPkId(pkId);

            DataRow dr = ds.Tables["table"].NewRow();
            string tmp = dr["name"].ToString();
            dr["name"] = name.Text.Trim();
            // The mode is read from the button text set by editRow, cancel_Click or init.
            if(ok.Text == "更新")
            {
                dr["pkId"] = pkId;		//从编辑版块中获得
                //记录系统日志
                SetOperationLog("网站等级设置：更新网站等级", "操作成功", "更新网站等级：" + tmp + "-->" + dr["name"].ToString());
            }
            else
            {
                // The add branch always passes pkId 0; the update branch passes the id chosen in
                // editGrade.
                dr["pkId"] = 0;
                //记录系统日志
                SetOperationLog("网站等级设置：新增网站等级", "操作成功", "新增网站等级：" + name.Text.Trim());
            }

            modify.grade(dr);
            // init rebinds the grid, returns the form to add mode and clears pkId.
            init();	//重新绑定

            pkId = 0;
        }

        /// <summary>
        /// 操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void editGrade( Object sender, DataGridCommandEventArgs e )
        {
            // Cells 0 and 1 hold id and name. pkId is set before the switch, so any command,
            // recognised or not, changes the selection.
            pkId = Convert.ToInt32(e.Item.Cells[0].Text);
        
            string tempName = e.Item.Cells[1].Text;
            switch(e.CommandName)
            {
                case "edit":this.editRow(tempName);
                    break;
                case "del":this.delRow(tempName);
                    break;
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="name"></param>
        private void delRow(string name)
        {
            try
            {
                // Skips the delete when pkId is still the 0 left by init.
                if(pkId != 0)
                {
                    DataAccess.DeleteData list = new DataAccess.DeleteData();
                    list.grade(pkId);
                    //记录系统日志
                    SetOperationLog("网站等级设置：删除网站等级", "操作成功", "删除网站等级：" + name);
                }
            }
            catch
            {
                // Any exception from the delete is reported as the grade being linked to other
                // data and is logged as a failure. The grid is rebound either way.
                alert("此项数据已与其它数据相关联不能删除！");
                //记录系统日志
                SetOperationLog("网站等级设置：删除网站等级", "操作失败", "删除网站等级：" + name + "  此项数据已与其它数据相关联不能删除");
            }
            init();
        }
        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="name"></param>
        private void editRow(string name)
        {
            // Only the form changes here; the id to update is already in pkId from editGrade.
            this.name.Text = name;
            ok.Text = "更新";
            cancel.Enabled = true;
        }
        /// <summary>
        /// 取消
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void cancel_Click( Object sender, EventArgs e )
        {
            // pkId is left as it is. Adding still works because ok_Click writes 0 in the add
            // branch.
            cancel.Enabled = false;
            name.Text = "";	//清空
            ok.Text = "添加";
        }
        /// <summary>
        /// 检查是否已经存在
        /// </summary>
        /// <returns></returns>
        private bool checkItem()
        {
            // Reloads every grade and compares trimmed names with case-sensitive ordinal equality.
            // An empty table yields true.
            DataAccess.GetData list = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = list.Grade();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            foreach (DataRowView temp in dv)
			{
                if(temp["name"].ToString().Trim() == name.Text.Trim())
				{
                    return false;
				}
			}
            
            return true;
        }
    }
}
