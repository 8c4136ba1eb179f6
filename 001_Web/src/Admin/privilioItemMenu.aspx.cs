/*
 * Fills the menuset drop-down from the menu-set data, but only on the first request. It then
 * passes the list and the id read from the query string to the base-class dropDown helper.
 */
namespace web.Admin
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using webBase;

    public class privilioItemMenu : AdminPageBase
    {
        protected HtmlForm myform;
        protected DropDownList menuset;

        private void init()
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            set = data.MenuSet();
            this.menuset.DataSource = set;
            this.menuset.DataBind();
            base.dropDown(this.menuset, this.pkId);
        }

        private void InitializeComponent()
        {
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Binding is skipped on postback, so the list keeps whatever state the control carried
            // over from the first request.
            if (!base.IsPostBack)
            {
                this.init();
            }
        }

        /// <summary>
        /// Reads the first query-string value, whatever its key, as an integer. An empty query
        /// string or a value that does not parse is caught and yields 0.
        /// </summary>
        private int pkId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(base.Request.QueryString[0].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
