/*
 * Lists top contributions in a GridView, with an optional "more" link and shortened, tool-tipped
 * unit links in each row. On first load, getAparams fills the layout fields from itemParameters,
 * GetCssName picks a CSS class, and init queries page 1 and binds it. Postbacks skip all three, so
 * the grid is not rebound then.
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

namespace web.Module
{
    public class contributeTop :  ModuleBase
    {
        protected GridView viewContributeTop;
        protected HyperLink more;

        public string titlePic;
        public int Width;
        public int Department;
        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int department;
        public int PageSize;
        public int layoutTemplateId;
        public int bigClassPkId;

        protected string topMoreInfoImageVar;
        protected string contributeTopCss;
        /// <summary>
        /// The sort order passed to GetContributeByPage, read from value position 20.
        /// </summary>
        private int contributeSortType;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }
        }

        private void GetCssName()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = gd.BigClassByPkId(bigClassPkId);

            // The class name is column 7 of the first big-class row; blank values fall back to
            // "news".
            contributeTopCss = ds.Tables[0].Rows[0][7].ToString();

            if (contributeTopCss.Trim() == string.Empty || contributeTopCss.Trim() == null)
            {
                contributeTopCss = "news";
            }
        }

        private void init()
        {
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();

            int PageSizeReal;
            int totalSize = 0;

            // A PageSize of 0 means num is used as the page size; num = 8 with PageSize = 0 gives
            // 8 rows. Any other PageSize wins.
            if (PageSize == 0)
            {
                PageSizeReal = num;
            }
            else //不等于0时采用页面参数传入的大小
            {
                PageSizeReal = PageSize;
            }

            // The query always asks for page 1. totalSize is filled by reference with the total
            // count, which decides the more link below.
            ds = gd.GetContributeByPage(1, PageSizeReal, ref totalSize, contributeSortType);

            DataView view1 = new DataView(); //创建dataview视图对象   

            view1.Table = ds.Tables["table"];

            viewContributeTop.DataSource = view1; //获取表格视图对象数据

            viewContributeTop.DataBind();  //绑定视图数据

            viewContributeTop.Width = Unit.Pixel(Width);
            // The link is shown only when more rows exist than num, for example totalSize 20 with
            // num 8. Otherwise this code leaves it untouched.
            if (totalSize > num)
            {
                more.Visible = true;
                // The link text is built from topMoreInfoImageVar under the
                // subject/bottomMoreInfoImage/ folder.
                more.Text = webBase.ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
            }

            HyperLink linkUnit;
            // For each row, whatever was bound into linkUnit's NavigateUrl is appended as unitId
            // to a moreInfo.aspx URL for this layout and class.
            foreach (GridViewRow i in viewContributeTop.Rows)
            {                
                linkUnit = (HyperLink)i.FindControl("linkUnit");
                linkUnit.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId.ToString() + "&bigClassPkId=" + bigClassPkId.ToString() + "&unitId=" + linkUnit.NavigateUrl.ToString();
                linkUnit.ToolTip = linkUnit.Text;


                // Text is cut when about 12 pixels per character exceeds Width - 36. With Width
                // 300, 22 characters fit; a longer title keeps (300-45)/15 = 17 characters plus
                // "...". The full text stays in the tooltip.
                if (linkUnit.Text.Trim().Length * 12 > Width - 36)
                {
                    linkUnit.Text = linkUnit.Text.Trim().Substring(0, (Width - 45) / 15) + "...";
                }

                // A newsOpenMode of 1 opens a new window; any other value targets the parent
                // frame.
                linkUnit.Target = (webBase.Config.newsOpenMode == 1 ? "_blank" : "_parent");
            }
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

        #region 获得页面参数及默认配置
        protected TextBox itemParameters;
        private void getAparams()
        {
            // Values are kept by position from the '@'-separated key=value list. At least 21
            // segments are needed because position 20 is read.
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



            // Position map: 0 Width, 1 bigClassPkId, 2 num, 3 layoutTemplateId, 4 flagPic, 5
            // BgPic, 6 CurrentPage, 7 PageSize, 8 department, 14 more-link image, 20 sort type.
            this.Width = Convert.ToInt32(strArray2[0]);
            this.bigClassPkId = Convert.ToInt32(strArray2[1]);

            this.num = Convert.ToInt32(strArray2[2]);
            this.layoutTemplateId = Convert.ToInt32(strArray2[3]);

            this.flagPic = strArray2[4];
            this.BgPic = strArray2[5];

            this.CurrentPage = Convert.ToInt32(strArray2[6]);
            this.PageSize = Convert.ToInt32(strArray2[7]);
            this.department = Convert.ToInt32(strArray2[8]);
            this.topMoreInfoImageVar = strArray2[14];
            contributeSortType = Convert.ToInt32(strArray2[20]);
        }

        #endregion
    }
}
