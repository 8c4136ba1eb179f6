/*
 * A survey entry page that first checks sbwFunctionControle.IsSupportTasks and sends the visitor
 * to ErrorInfo.aspx when it is false. On the first request it hides the Submit button once the
 * stored closing date has passed. It also refills the form from a saved record, but only when the
 * pkId in the query string equals the pkId held in session. On submit the same check chooses
 * between updating that record and inserting a new one, then BigResearVerify is called with the
 * phone number. The result reaches the user as an alert script.
 */
using System;
using COM;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using web.Admin;


namespace web
{
    public class BigResear : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1;
        protected System.Web.UI.HtmlControls.HtmlInputText Area;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorArea;
        protected System.Web.UI.HtmlControls.HtmlInputText Address;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorAddress;
        protected System.Web.UI.HtmlControls.HtmlInputText Zipcode;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorZipcode;
        protected System.Web.UI.HtmlControls.HtmlInputText Name;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorName;
        protected System.Web.UI.HtmlControls.HtmlInputText Department;
        protected System.Web.UI.HtmlControls.HtmlInputText Duty;
        protected System.Web.UI.HtmlControls.HtmlInputText Phone;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidatorPhone;
        protected System.Web.UI.HtmlControls.HtmlInputText Datey;
        protected System.Web.UI.HtmlControls.HtmlInputText Datem;
        protected System.Web.UI.HtmlControls.HtmlInputText Dated;
        protected System.Web.UI.WebControls.Button Submit;
        protected System.Web.UI.HtmlControls.HtmlInputHidden Info;

        /// <summary>
        /// Response.Redirect with one argument ends the response, so init is not reached when the
        /// check fails.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!web.Admin.sbwFunctionControle.IsSupportTasks())
            {
                Response.Redirect("ErrorInfo.aspx");
            }
            // init runs only on the first request, so on postback the posted field values and the
            // Submit visibility kept in view state are not overwritten.
            if (!IsPostBack)
            {
                init();
            }

        }

        protected void init()
        {

            #region 判断开始时间和结束时间
                DataSet ds = new DataSet();
                DataAccess.GetData GD = new DataAccess.GetData();
                ds = GD.BigResearDate();
                // With no row, Submit keeps the visibility set in the markup.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DateTime time2 = DateTime.Now;
                    // The stored value is parsed as text with the server's current culture and
                    // compared with server local time.
                    DateTime time1 = Convert.ToDateTime(ds.Tables[0].Rows[0]["Date"].ToString());
                    // A deadline earlier than now hides Submit. A deadline equal to or later than
                    // now shows it, so the form stays open up to the exact stored moment.
                    if (time1 < time2)
                    {
                        this.Submit.Visible = false;
                    }
                    else
                    {
                        this.Submit.Visible = true;
                    }
                }
            #endregion

            #region 初始化
                // Without a matching pkId the fields stay empty, and the later submit inserts a
                // new record instead of changing someone else's.
                if (IsVerifiedPkId)//只显示本人验证过的问卷
                {
                    DataSet DS = new DataSet();
                    DataAccess.GetData GD1 = new DataAccess.GetData();
                    // The pkId text must parse as an Int32, otherwise Convert.ToInt32 throws here.
                    DS = GD1.BigResearAllInfo(Convert.ToInt32(Request.QueryString["pkId"].ToString()));
                    if (DS.Tables[0].Rows.Count > 0)
                    {
                        DataRow row = DS.Tables[0].Rows[0];
                        this.Area.Value = row["Area"].ToString();
                        this.Address.Value = row["Address"].ToString();
                        this.Zipcode.Value = row["Zipcode"].ToString();
                        this.Name.Value = row["Name"].ToString();
                        this.Department.Value = row["Department"].ToString();
                        this.Duty.Value = row["Duty"].ToString();
                        this.Phone.Value = row["Phone"].ToString();
                        this.Datey.Value = row["DateY"].ToString();
                        this.Datem.Value = row["DateM"].ToString();
                        this.Dated.Value = row["DateD"].ToString();
                        // The hidden Info field carries the answer string to the page and posts it
                        // back unchanged, so it round-trips to the database on submit.
                        this.Info.Value = row["Answer"].ToString();
                    }
                }
            #endregion

        }

        protected void Submit_Click(object sender, EventArgs e)
        {
            try
            {
                // This is the same check init used, so only a record that was loaded into the form
                // can be updated.
                if (IsVerifiedPkId)//如果问卷已存在（本人验证过）
                {
                    this.SetAllInfo(false);
                }
                else//问卷不存在
                {
                    this.SetAllInfo(true);
                }
                DataSet ds = new DataSet();
                DataAccess.GetData GD = new DataAccess.GetData();//验证电话重复
                // This call runs after the save succeeds, and its return value is not used here.
                GD.BigResearVerify(this.Phone.Value);
                Response.Write("<script>alert('提交成功，非常感谢您的参与！');window.close();</script>");
            }
            catch (Exception ex)
            {
                // JavaScriptStringEncode escapes quotes and line breaks, so the exception message
                // cannot end the alert's string literal.
                Response.Write("<script>alert('对不起，提交过程发生错误：" + HttpUtility.JavaScriptStringEncode(ex.Message) + "');</script>");
            }
        }

        //地址中的问卷是本次会话在 BigResearVerify 用电话找到的
        private bool IsVerifiedPkId
        {
            // This is an ordinal string comparison, so "07" does not match a session value of "7".
            get { return Request.QueryString["pkId"] != null && Request.QueryString["pkId"] == Convert.ToString(Session["BigResearPkId"]); }
        }

        /// <summary>
        /// A script is registered only once per key per request, so a second call with the same key
        /// does nothing. The final true makes ASP.NET wrap the block in script tags.
        /// </summary>
        protected static void ShowMessage(System.Web.UI.Page page, string scriptKey, string message)
        {
            ClientScriptManager scriptManager = page.ClientScript;
            if (!scriptManager.IsClientScriptBlockRegistered(scriptKey))
            {
                string scriptBlock = "alert('" + message + "');";
                scriptManager.RegisterClientScriptBlock(page.GetType(), scriptKey, scriptBlock, true);
            }
        }

        /// <summary>
        /// IsNew true inserts the eleven form values. False updates the row whose id is the pkId
        /// query value.
        /// </summary>
        protected DataSet SetAllInfo(bool IsNew)
        {
            DataSet ds = new DataSet();
            if (IsNew)//如果为新增
            {
                DataAccess.ModifyData MD = new DataAccess.ModifyData();
                // The arguments are positional and must follow InsertBigResear's parameter order.
                // The date arrives as three separate text parts: year, month and day.
                MD.InsertBigResear(this.Area.Value, this.Address.Value, this.Zipcode.Value, this.Name.Value, this.Department.Value, this.Duty.Value, this.Phone.Value, this.Datey.Value, this.Datem.Value, this.Dated.Value, this.Info.Value);
            }
            else
            {
                DataAccess.ModifyData MD = new DataAccess.ModifyData();
                MD.UpdateBigResear(Convert.ToInt32(Request.QueryString["pkId"].ToString()), this.Area.Value, this.Address.Value, this.Zipcode.Value, this.Name.Value, this.Department.Value, this.Duty.Value, this.Phone.Value, this.Datey.Value, this.Datem.Value, this.Dated.Value, this.Info.Value);
            }
            return ds;
        }

    }
}
