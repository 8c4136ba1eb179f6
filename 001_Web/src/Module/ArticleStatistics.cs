/*
 * Shows a count of approved articles for one menu, styled with a CSS class name read from the
 * module's big-class record. On first load, Page_Load parses the '@'-separated key=value settings
 * in itemParameters into bigClassPkId and menuId, and GetCssName and init then use them, so
 * getAparams must run first. Postbacks skip all three steps.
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
    public class ArticleStatistics : web.Module.ModuleBase
    {
        //显示站内文章资源量模块
        public int bigClassPkId;
        int menuId;
        protected string articleStatisticsCss;
        int passed;
        int gradeid;
        int gateid;
        protected Label Total;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }
        }

        private void init()
        {
            // The statistics query gets fixed filters: passed = 1, gradeid = 1 and gateid = 0.
            // None of them come from itemParameters.
            passed = 1; //关键属性-已经审核的

            gradeid = 1;  //年级ID

            gateid = 0;   //关键字属性

            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = gd.ArticleStatistics(menuId, passed, gradeid, gateid);
            // If reading the first cell fails, for example because there is no "table" table or no
            // rows, the label shows "0" instead of raising.
            try
            {
                DataRow row1 = ds.Tables["table"].Rows[0];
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

            // Column 7 of the first row holds the CSS class name. Nothing catches an empty result,
            // so a missing row throws here.
            articleStatisticsCss = ds.Tables[0].Rows[0][7].ToString();

            // A blank or whitespace-only value falls back to "articlestatistics".
            if (articleStatisticsCss.Trim() == string.Empty || articleStatisticsCss.Trim() == null)
            {
                articleStatisticsCss = "articlestatistics";
            }

        }
        
        #region 获得页面参数及默认配置
        protected TextBox itemParameters;
        private void getAparams()
        {
            // Settings look like "k0=v0@k1=v1@...". Only the value at each position is kept, in
            // strArray2. A segment without '=' throws at tmpStrArray[1].
            string formatString = itemParameters.Text.Trim();
            string[] strArray;
            strArray = formatString.Split('@');
            int lnthArray = strArray.Length;
            string[] strArray1 = new string[lnthArray];
            string[] strArray2 = new string[lnthArray];

            for (int i = 0; i < lnthArray; i++)
            {
                string tmpStr = strArray[i];
                string[] tmpStrArray = tmpStr.Split('=');
                strArray1[i] = tmpStrArray[0];
                strArray2[i] = tmpStrArray[1];
            }


            // Positions are fixed: value 1 is bigClassPkId and value 19 is menuId. With fewer than
            // 20 segments this line throws IndexOutOfRangeException.
            this.bigClassPkId = Convert.ToInt32(strArray2[1]);
            this.menuId = Convert.ToInt32(strArray2[19]);
        }

        #endregion
    }
}
