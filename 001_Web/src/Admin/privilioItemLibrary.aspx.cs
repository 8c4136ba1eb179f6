/*
 * Fills one admin drop-down with library templates on the first load only. readOthersAssign()
 * decides whether it lists every template or only those of the current AdminId, and the template
 * whose id is the first query-string value is preselected.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.Admin
{
    public class privilioItemLibrary : AdminPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm myform;

        protected System.Web.UI.WebControls.DropDownList d_banner;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                init();
            }
        }

        private void init()
        {
            DataAccess.GetData getData = new DataAccess.GetData();
            DataSet ds = new DataSet();
            if (readOthersAssign())
            {
                ds = getData.LibrariesTemplate();
            }
            else
            {
                ds = getData.LibrariesTemplateByAdminId(AdminId);
            }
            d_banner.DataSource = ds;
            d_banner.DataBind();
            // dropDown runs after binding so the items exist. If there is no numeric first query
            // value, bannerId is 0.
            dropDown(d_banner, bannerId);
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
        private int bannerId
        {
            get
            {
                try
                {
                    // Reads the first query parameter by position, whatever its name. A missing or
                    // non-numeric value throws inside the try, and the getter returns 0.
                    string id = Request.QueryString[0].ToString();
                    return Convert.ToInt32(id);
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
