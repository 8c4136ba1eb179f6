/*
 * Code-behind for a page that lets the user pick other big classes and save search options for the
 * current big class. The big class id arrives once through Session, or else through the query
 * string, and is kept in ViewState across postbacks. On first load, initSelect fills the d_b1 list
 * with the user's big classes for a fixed set of template ids, leaving out the current one. It
 * also copies any saved option names and values into hidden fields. Submit_Click writes those
 * hidden field values back for the same big class id.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.User
{
    public partial class managesearchSelectBigClass : UserPageBase
    {
        private int bigClassId
        {
            get { return ViewState["bigClassId"] == null ? 0 : (int)ViewState["bigClassId"]; }
            set { ViewState["bigClassId"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            bool canEdit = true;
            if (menuId != -1)
            {
                authorizationUser(menuId, ref canEdit);
            }

            if (!IsPostBack)
            {
                bigClassId = Convert.ToInt32(Session["bigClassId"] ?? Request.QueryString["bigClassId"]);
                // Removing the Session entry makes a later request fall back to the query string
                // instead of reusing this id.
                Session.Remove("bigClassId");
                initSelect();
            }
            // This runs after initSelect, so a failed authorization disables Submit even when the
            // query string's canEdit flag enabled it; here canEdit is the local bool, not the
            // property below.
            if (!canEdit)
                Submit.Enabled = false;
        }

        private void initSelect()
        {
            // The flag is parsed as an integer, and any nonzero value becomes true; a missing
            // canEdit key throws at ToString.
            bool canEdit = Convert.ToBoolean(Convert.ToInt32(Request.QueryString["canEdit"].ToString()));
            Submit.Enabled = canEdit;

            
            DataSet ds = new DataSet();            
            int[] emplates = new int[11] { 1, 43, 49, 50, 53, 54, 12,26,27,24,25};
            ds = GetDuplicateBigClass(emplates);
            if (ds.Tables.Count > 0)
            {
                DataView dv = ds.Tables[0].DefaultView;
                dv.Sort = "templateId, name";
                // This leaves out the current big class; for example, bigClassId 5 gives the
                // filter pkId<>5.
                dv.RowFilter = "pkId<>" + bigClassId.ToString();
                d_b1.DataSource = dv;
                d_b1.DataTextField = "name";
                d_b1.DataValueField = "pkId";
                d_b1.DataBind();

                DataAccess.GetData gd = new DataAccess.GetData();
                DataSet dssearch = new DataSet();
                dssearch = gd.searchOptions(bigClassId);
                d_b2.Items.Clear();
                if (dssearch.Tables["table"].Rows.Count > 0)
                {
                        String value = dssearch.Tables["table"].Rows[0]["OptionsValue"].ToString();
                        hiddenValue.Value = value;
                        String name = dssearch.Tables["table"].Rows[0]["OptionsName"].ToString();
                        hiddenName.Value = name;
                }
            }  

        }

        private DataSet GetDuplicateBigClass(int[] templates)
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.GetDuplicateBigClassByUserIdAndTemplateId(UserId, templates[0]);

            // The first template's result seeds ds, and each later result is merged into it, so
            // one table holds the rows for every template id.
            for (int i = 1; i < templates.Length; i++)
            {
                DataAccess.GetData gd_i = new DataAccess.GetData();
                DataSet ds_i = new DataSet();
                ds_i = gd_i.GetDuplicateBigClassByUserIdAndTemplateId(UserId, templates[i]);

                ds.Merge(ds_i);

            }

            return ds;
        }

        protected override void OnInit(EventArgs e)
        {            
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {

        }

        protected void Submit_Click(object sender, EventArgs e)
        {
            DataAccess.ModifyData MyClass = new DataAccess.ModifyData();
            MyClass.SearchOptions(bigClassId, hiddenName.Value, hiddenValue.Value);
        
        }
        /// <summary>
        /// 权限设置
        /// </summary>
        protected int canEdit
        {
            get
            {
                return Convert.ToInt32(MenuPurviewData.CanEdit);
            }
        }
    }
}
