/*
 * Binds a repeater of recent image news for one column. Only on the first request, Page_Load
 * parses positional '@'-separated parameters, looks up the column's CSS class name and then
 * fetches and binds the news. The GradeId and GateId values used in the query come from the
 * ModuleBase base class.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;
namespace Web.Module
{
    public class LatestImageNews : web.Module.ModuleBase
    {
        public int bigClassPkId, num, CurrentPage, PageSize;
        /// <summary>
        /// Read from parameter position 19 and passed as the last argument of LatestNewsByPassed.
        /// </summary>
        private int menuId;

        /// <summary>
        /// Read by the markup; it falls back to "latestImageNews" when the column's stored name is
        /// blank.
        /// </summary>
        protected string latestImageNewsCss;

        protected System.Web.UI.WebControls.Repeater newsRepeater;
        protected System.Web.UI.WebControls.TextBox itemParameters;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                //获取参数
                getAparams();
                GetCssName();
                //初始化数据
                init();
            }
        }

        private void GetCssName()
        {
            GetData gd = new GetData();
            DataSet ds = gd.BigClassByPkId(bigClassPkId);
            // Column 7 of the first row holds the CSS name. An unknown bigClassPkId throws here,
            // because Rows[0] does not exist.
            latestImageNewsCss = ds.Tables[0].Rows[0][7].ToString();
            if (latestImageNewsCss.Trim() == string.Empty || latestImageNewsCss.Trim() == null)
            {
                latestImageNewsCss = "latestImageNews";
            }
        }

        private void init()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            int perShowNum;
            // A page size of 0 means the display count is used instead; e.g. num 6 with PageSize 0
            // fetches 6 items, and with PageSize 10 it fetches 10.
            if (PageSize == 0)
            {
                perShowNum = num;
            }
            else
            {
                perShowNum = PageSize;
            }
            ds = gd.LatestNewsByPassed(this.GradeId, GateId, CurrentPage, perShowNum, 1, menuId);
            newsRepeater.DataSource = ds;
            newsRepeater.DataBind();
        }

        private void getAparams()
        {
            string moduleParameter = itemParameters.Text.Trim();
            string[] paraList = moduleParameter.Split('@');
            // 参数个数
            int paraLength = paraList.Length;
            // 设定参数名称与数值数组
            string[] paraName = new string[paraLength];
            string[] paraValue = new string[paraLength];
            // 数据
            for (int i = 0; i < paraList.Length; i++)
            {
                // Every segment is split, so each one needs an '=' and at least 20 segments must
                // be present for position 19 to be read.
                string paras = paraList[i];
                string[] para = paras.Split('=');
                paraName[i] = para[0];
                paraValue[i] = para[1];
            }

            // 栏目ID
            bigClassPkId = Convert.ToInt32(paraValue[1]);
            // 显示条数
            num = Convert.ToInt32(paraValue[2]);
            // 当前页面
            CurrentPage = Convert.ToInt32(paraValue[6]);
            // 每页显示条数
            PageSize = Convert.ToInt32(paraValue[7]);
            //获取显示图片滚动新闻的表的PkId
            menuId = Convert.ToInt32(paraValue[19]);
        }
    }
}
