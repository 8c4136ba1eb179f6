/*
 * Shows a paged grid of contribution statistics and links each row's unit to a detail page. On the
 * first request getAparams reads the width, column, count, layout template and paging values by
 * position from itemParameters. init then binds one page of data and renders the pager into
 * lblPage through the base class's turnOverPage. Last, it rewrites each row's linkUnit hyperlink.
 * The url property gives the pager the current address without any existing page index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataAccess;
using webBase;

namespace web.Module
{
    public class contributeMore : ModuleBase
    {
        public int Width, num, CurrentPage, PageSize, layoutTemplateId, bigClassPkId;

        protected System.Web.UI.WebControls.GridView gvStatResult;
        protected System.Web.UI.WebControls.Label lblPage;
        protected System.Web.UI.WebControls.TextBox itemParameters;

        #region 页面初始化

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                //获取参数
                getAparams();
                //初始化数据
                init();
            }
        }
        #endregion

        /// <summary>
        /// 获取参数设定
        /// </summary>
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
                string paras = paraList[i];
                string[] para = paras.Split('=');
                paraName[i] = para[0];
                paraValue[i] = para[1];
            }
            Width = Convert.ToInt32(paraValue[0]);
            bigClassPkId = Convert.ToInt32(paraValue[1]);
            num = Convert.ToInt32(paraValue[2]);
            layoutTemplateId = Convert.ToInt32(paraValue[3]);
            CurrentPage = Convert.ToInt32(paraValue[6]);
            // A page size of 0 falls back to Config.pageSize.
            PageSize = (Convert.ToInt32(paraValue[7]) == 0) ? Config.pageSize : Convert.ToInt32(paraValue[7]);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void init()
        {
            gvStatResult.Width = Width;

            GetData getData = new GetData();

            DataSet dsContribute = new DataSet();

            // Passed by ref so that GetContributeByPage can set it before the pager reads it.
            int TotalPageSize = 0;

            //如果不是来自数据总库的访问
            dsContribute = getData.GetContributeByPage(CurrentPage, PageSize, ref TotalPageSize, 0);

            this.gvStatResult.DataSource = dsContribute;
            this.gvStatResult.DataBind();

            turnOverPage(CurrentPage, TotalPageSize, PageSize, url, lblPage);

            // The row fix-ups need the bound rows, so they run after DataBind.
            foreach (GridViewRow gvr in this.gvStatResult.Rows)
            {
                HyperLink linkUnit = (HyperLink)gvr.FindControl("linkUnit");

                // NavigateUrl arrives holding the unit id from row binding and is wrapped into the
                // moreInfo.aspx address; e.g. unit 15, template 2 and class 7 give
                // "../moreInfo.aspx?layoutTemplateId=2&bigClassPkId=7&unitId=15".
                linkUnit.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId.ToString()
                                        + "&bigClassPkId=" + bigClassPkId.ToString() + "&unitId=" + linkUnit.NavigateUrl.ToString();

                // The tooltip keeps the full text before any shortening.
                linkUnit.ToolTip = linkUnit.Text;

                // Allows 12 pixels per character against the width less 36. With Width 300, texts
                // longer than 22 characters are cut to (300-45)/15 = 17 characters plus "...".
                if (linkUnit.Text.Trim().Length * 12 > Width - 36)
                {
                    linkUnit.Text = linkUnit.Text.Trim().Substring(0, (Width - 45) / 15) + "...";
                }
                // Config.newsOpenMode 1 opens the link in a new window; any other value opens it
                // in the parent frame.
                linkUnit.Target = (Config.newsOpenMode == 1) ? "_blank" : "_parent";
            }
        }

        /// <summary>
        /// Cuts the current URL at "&amp;currentPageIndex" so the pager can append its own index
        /// without repeating it; e.g. "a.aspx?x=1&amp;currentPageIndex=3" becomes "a.aspx?x=1".
        /// </summary>
        private string url
        {
            get
            {
                //url

                int index = Request.Url.ToString().IndexOf("&currentPageIndex");

                if (index != -1)
                {
                    return Request.Url.ToString().Substring(0, index);
                }
                return Request.Url.ToString();
            }
        }
    }
}
