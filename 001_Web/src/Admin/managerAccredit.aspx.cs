/*
 * Lets a privileged administrator choose which menu entries another administrator may use. On
 * first load it fills a checkbox list with menus of parent 0, adds a leading "popup window" item
 * with value 0, and ticks the entries already assigned to the administrator in the query string.
 * On submit it deletes that administrator's assignments, saves one row per ticked entry, alerts,
 * closes and logs the granted items.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
    public class managerAccredit : AdminPageBase
    {
        protected HtmlForm Form1;
        protected CheckBoxList assign;
        protected Button ok;

        #region 页面初始参数
        /// <summary>
        /// Read by position, not by key: the first query-string value parsed as an integer, so
        /// links to this page must keep that parameter order.
        /// </summary>
        private int adminId
        {
            get { return Convert.ToInt32(Request.QueryString[0].ToString()); }
        }
        /// <summary>
        /// The second query-string value, also read by position.
        /// </summary>
        private string name
        {
            get { return Request.QueryString[1].ToString(); }

        }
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
        }
        #endregion

        #region 取特定记录
        private DataRow GetRow()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.UsersByPkId(Convert.ToInt32(Request.QueryString[0].ToString()));
            DataRow row = ds.Tables["table"].Rows[0];
            return row;
        }

        /// <summary>
        /// Builds a new empty row with the schema of the assignment table, so ok_Click can fill and
        /// save it.
        /// </summary>
        private DataRow GetRowByAdminId()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.adminAssignByAdminId(adminId);
            DataRow row = ds.Tables["table"].NewRow();
            return row;
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //只有 admin 和具有 admin 权限的管理员可以授权，同 manageManger.aspx
            CheckSession();
            // Only the account named "admin" or an administrator whose IsEqualAdmin is 1 may
            // continue.
            if (AdminName != "admin" && IsEqualAdmin != 1)
            {
                Response.Redirect("exceedPowers .htm");
            }
            // Binding only on first load keeps the user's ticks across the postback that ok_Click
            // handles.
            if (!IsPostBack)
            {
                assignDataBind();
                initAdminAssign();
            }
        }
        private void assignDataBind()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.MenuByParentId(0, 1000000);
            assign.DataSource = ds;
            assign.DataBind();
            ListItem selectTemp = new ListItem();
            selectTemp.Text = "弹出窗口";
            selectTemp.Value = "0";
            selectTemp.Selected = false;
            // This item's value is 0, so granting it saves menuId 0.
            assign.Items.Insert(0, selectTemp);
        }
        private void initAdminAssign()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.adminAssignByAdminId(adminId);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Matches trimmed menuId text against each item value; for example menuId "12 " ticks
            // the item with value "12".
            foreach (DataRowView rowView in dv)
            {
                foreach (ListItem li in assign.Items)
                {
                    if (rowView["menuId"].ToString().Trim() == li.Value.Trim())
                    {
                        li.Selected = true;
                    }
                }
            }
        }
        protected void ok_Click(object sender, System.EventArgs e)
        {
            string tempLog = "";
            DataAccess.DeleteData dd = new DataAccess.DeleteData();
            // Existing assignments go first, so the saved set equals exactly the ticked items;
            // with nothing ticked none remain.
            dd.adminAssign(adminId);
            // One row is reused for every insert, each call overwriting its fields.
            DataRow row = GetRowByAdminId();
            foreach (ListItem li in assign.Items)
            {
                if (li.Selected)
                {
                    addAdminAssign(adminId, Convert.ToInt32(li.Value), row);
                    tempLog = tempLog + "<br>" + li.Text;
                }
            }
            alert("授权成功！");
            close();
            SetOperationLog("管理员管理：授权", "操作成功", "授权：" + Request.QueryString[1] + tempLog);
        }
        private void addAdminAssign(int adminId, int menuId, DataRow row)
        {
            row["adminId"] = adminId;
            row["menuId"] = menuId;
            row["pkId"] = 0;
            DataAccess.ModifyData md = new DataAccess.ModifyData();
            md.AdminAssign(row);
        }
    }
}
