/*
 * Shows a visit total from gd.Stat() in the Total label, styled with a CSS class name from the
 * module's big-class record. Unlike its sibling modules, Page_Load parses settings, looks up the
 * style and runs the query on every request, postbacks included. getAparams comes first because
 * GetCssName needs bigClassPkId.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace Web.Module
{
    public class VisitorsSessions : web.Module.ModuleBase
    {
        //访问量统计
        public int bigClassPkId;
        protected string visitorsSessionsCss;
        protected Label Total;

        protected void Page_Load(object sender, EventArgs e)
        {

            getAparams();
            GetCssName();
            init();
        }


        private void init()
        {
            DataAccess.GetData gd2 = new DataAccess.GetData();
            DataSet ds2 = gd2.Stat();
            // If there is no "table" table or no rows, the label shows "0" rather than failing the
            // page.
            try
            {
                DataRow row1 = ds2.Tables["table"].Rows[0];
                Total.Text = row1[0].ToString();

            }
            catch
            {
                Total.Text = "0";
            }

            this.DataBind();
        }

        private void GetCssName()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = gd.BigClassByPkId(bigClassPkId);

            // Column 7 of the first row is the class name. Nothing guards against a missing row.
            visitorsSessionsCss = ds.Tables[0].Rows[0][7].ToString();

            // Blank values fall back to "visitorsSessions".
            if (visitorsSessionsCss.Trim() == string.Empty || visitorsSessionsCss.Trim() == null)
            {
                visitorsSessionsCss = "visitorsSessions";
            }


        }

        #region 获得页面参数及默认配置
        protected TextBox itemParameters;
        private void getAparams()
        {
            string formatString = itemParameters.Text.Trim();
            string[] strArray;
            strArray = formatString.Split('@');
            int lnthArray = strArray.Length;
            string[] strArray1 = new string[lnthArray];
            string[] strArray2 = new string[lnthArray];

            for (int i = 0; i < strArray.Length; i++)
            {
                string tmpStr = strArray[i];
                string[] tmpStrArray = tmpStr.Split('=');
                strArray1[i] = tmpStrArray[0];
                strArray2[i] = tmpStrArray[1];
            }


            // Only value position 1 is read, as bigClassPkId. The loop above still throws on any
            // segment that has no '='.
            this.bigClassPkId = Convert.ToInt32(strArray2[1]);
        }

        #endregion
    }
}
