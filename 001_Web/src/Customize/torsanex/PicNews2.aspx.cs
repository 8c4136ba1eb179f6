/*
 * Fetches image news for one category for the page markup. Page_Load reads BigClassID and PageSize
 * from the query string, and Initialize passes them to a stored procedure and keeps the first
 * result table in the public table field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

using DataAccess;

namespace Web.Customize.torsanex
{
    public class PicNews2 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        public DataTable table;

        protected void Page_Load(object sender, EventArgs e)
        {
            int classID = BigClassID;
            int pageSize = PageSize;
            // TryParse leaves 0 for a missing or non-numeric value, so the query runs only when
            // both values are positive; otherwise table stays null.
            if ((classID > 0) && (pageSize > 0))
            {
                Initialize(classID, pageSize);
            }
        }

        private void Initialize(int bigClassID, int pageSize)
        {
            SqlParameter[] parameters = new SqlParameter[]{
                Database.MakeInParam("@bigClassId", SqlDbType.Int, 4, bigClassID),
                Database.MakeInParam("@pageSize",SqlDbType.Int,4,pageSize)
                };

            DataSet ds = Database.ExecuteDataset(CommandType.StoredProcedure, "GetNewsByBigClassIdAndisImageNewsAndPassed2", parameters);

            // When the call yields no data set or one with no tables, table is left as it was,
            // which is null on a fresh request.
            if ((ds != null) && (ds.Tables.Count > 0))
            {
                this.table = ds.Tables[0];
            }

        }

        public int BigClassID
        {
            get
            {
                int classID = 0;
                int.TryParse(Request.QueryString["BigClassID"], out classID);
                return classID;
            }
        }

        public int PageSize
        {
            get
            {
                int pageSize = 0;
                int.TryParse(Request.QueryString["PageSize"], out pageSize);
                return pageSize;
            }
        }
    }
}
