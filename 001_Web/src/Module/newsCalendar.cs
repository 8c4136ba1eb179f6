/*
 * A calendar module whose LinkUrl points to moreInfo.aspx with a search string for searchType 4
 * and newsType 0. On first load, getAparams reads Width, bigClassPkId and layoutTemplateId from
 * itemParameters before LinkUrl is built, because the URL uses the last two. init does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace web.Module
{
    public class newsCalendar : ModuleBase
    {
        public int Width;
        public int layoutTemplateId;
        public int bigClassPkId;
        public string LinkUrl { get; set; }


        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                // For example, layoutTemplateId 2 and bigClassPkId 5 give
                // "moreInfo.aspx?layoutTemplateId=2&bigClassPkId=5&search=@searchType=4@newsType=0".
                // The property is set only on first load, so it stays null on postbacks.
                LinkUrl = "moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId + "&search=@searchType=" + 4 + "@newsType=" + 0;
                init();
            }
        }



        private void init()
        {
        }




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


        protected RadioButtonList viewSelect;
        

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


            // Positions 0, 1 and 3 are read. The loop above throws on any segment without '='.
            this.Width = Convert.ToInt32(strArray2[0]);
            this.bigClassPkId = Convert.ToInt32(strArray2[1]);
            this.layoutTemplateId = Convert.ToInt32(strArray2[3]);
        }

        #endregion
    }
}
