/*
 * Admin page for the message board's shared settings. It loads the first settings row into seven
 * radio lists and a list-width text box, and saves the edited values back. Page_Load checks the
 * "admin" right and fills the controls only on the first request, so posted selections reach the
 * save handler unchanged. Saving fetches the settings again, reuses the first row or builds a new
 * one, copies the control values into it and passes it to ModifyData.MessageBoardProperty. Reset
 * reloads the stored values.
 */
namespace web.Admin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using DataAccess;

    public class ManageMessageBoardProperty : AdminPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm system;
        protected System.Web.UI.WebControls.RadioButtonList IsAllowAnonymityAppear;
        protected System.Web.UI.WebControls.RadioButtonList IsAllowAnonymityAppearSecrecy;
        protected System.Web.UI.WebControls.RadioButtonList IsRegisterAuditing;
        protected System.Web.UI.WebControls.RadioButtonList IsAnonymityAuditing;
        protected System.Web.UI.WebControls.RadioButtonList IsShowIp;
        protected System.Web.UI.WebControls.RadioButtonList SuspendUseMessageBoard;
        protected System.Web.UI.WebControls.RadioButtonList IsShowRespondFlag;
        protected System.Web.UI.WebControls.TextBox ListWidthTextBox;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
        protected System.Web.UI.WebControls.Button editSystem;
        protected System.Web.UI.WebControls.Button reset;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Response.Redirect with only a URL ends the response, so nothing below runs for users
            // who lack the "admin" right.
            if (!authorizationAdmin("admin"))
            {
                Response.Redirect("exceedPowers .htm");
            }

            //删除垃圾文件
            base.delRubbishFiles();
            // On a postback the controls hold the user's choices, and reloading here would
            // overwrite them before editSystem_Click reads them.
            if (!IsPostBack)
            {
                init();
            }
        }

        #region 初始化界面风格
        private void init()
        {
            GetData getdata = new GetData();
            DataSet ds = new DataSet();
            ds = getdata.MessageBoardProperty();

            // With no stored row, every control keeps the value set in its markup.
            if (ds.Tables["table"].Rows.Count != 0)
            {
                DataRow dr = ds.Tables["table"].Rows[0];
                // Assigning SelectedValue throws ArgumentOutOfRangeException if the stored text
                // matches no list item, so the column values must equal the radio item values.
                IsAllowAnonymityAppear.SelectedValue = dr["allowAnonymityAppear"].ToString();
                IsAllowAnonymityAppearSecrecy.SelectedValue = dr["isAllowAnonymityAppearSecrecy"].ToString();
                IsRegisterAuditing.SelectedValue = dr["isRegisterAuditing"].ToString();
                IsAnonymityAuditing.SelectedValue = dr["isAnonymityAuditing"].ToString();
                IsShowIp.SelectedValue = dr["isShowIp"].ToString();
                SuspendUseMessageBoard.SelectedValue = dr["suspendUseMessageBoard"].ToString();
                IsShowRespondFlag.SelectedValue = dr["isShowRespondFlag"].ToString();
                ListWidthTextBox.Text = dr["showParticularListWidth"].ToString();
            }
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

        //提交绑定的窗体
        protected void editSystem_Click(object sender, System.EventArgs e)
        {
            GetData getdata = new GetData();
            ModifyData mf = new ModifyData();
            DataSet ds = new DataSet();
            // The row is fetched again instead of kept from init, because page fields are not kept
            // between requests.
            ds = getdata.MessageBoardProperty();
            DataRow dr;
            if (ds.Tables["table"].Rows.Count == 0)
            {
                // NewRow gives a row with the table's columns but does not add it to the table's
                // Rows.
                dr = ds.Tables["table"].NewRow();
                dr["pkId"] = 0;
            }
            else
            {
                // Only the first row is edited, the same one init displays.
                dr = ds.Tables["table"].Rows[0];
            }
            dr["allowAnonymityAppear"] = IsAllowAnonymityAppear.SelectedValue;
            dr["isAllowAnonymityAppearSecrecy"] = IsAllowAnonymityAppearSecrecy.SelectedItem.Value;
            dr["isRegisterAuditing"] = IsRegisterAuditing.SelectedItem.Value;
            dr["isAnonymityAuditing"] = IsAnonymityAuditing.SelectedItem.Value;
            dr["isShowIp"] = IsShowIp.SelectedItem.Value;
            dr["suspendUseMessageBoard"] = SuspendUseMessageBoard.SelectedItem.Value;
            dr["isShowRespondFlag"] = IsShowRespondFlag.SelectedValue;
            // The width is trimmed before saving; RequiredFieldValidator1 and RangeValidator1
            // check this box's input before the click handler runs.
            dr["showParticularListWidth"] = ListWidthTextBox.Text.Trim();
            // The log entry and the success alert follow this call, so they are only reached if
            // the save call returns without throwing.
            mf.MessageBoardProperty(dr);
            alert("保存成功!");
            SetOperationLog("留言本公用属性设置", "操作成功", "");
        }

        /// <summary>
        /// 单击取消绑定时处理的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void reset_Click(object sender, System.EventArgs e)
        {
            // Re-reading the stored row discards any unsaved changes in the controls.
            init();
        }
    }
}
