/*
 * Shows a big class's picture links in a horizontal DataList. On the first request, getAparams
 * parses the positional module parameters, and init loads the link rows. init rewrites each row's
 * picture column into IMG markup carrying alt text, and prefixes relative link targets with
 * PathPrefix. It then filters the view to passed rows, binds it, and sets Height from the row
 * count and the tallest picture height.
 */
namespace web.Module 
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using webBase;

	/// <summary>
	///		scrollPicLink 的摘要说明。
	/// </summary>
    
    public partial class scrollPicLink : ModuleBase
	{
        public int Width;  //$Width$  --> width = '$Width$'  
        /// <summary>
        /// Set by init to visible row count times the largest height in column 15.
        /// </summary>
        protected int  Height;  //$Height$  --> height = '$Height$'  

        public int bigClassPkId;
        
        public int num;   //  每行显示的数量
        public string flagPic;  // 标志图片
        public string BgPic;   // 中央中间的背景图片
        public int currentPage;   // 不是个数,而是 当前页 1 表示是第一页
        public int department;
        public int pageSize;

        public int layoutTemplateId ;

        // 以下的定制行用于控件装入 
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();

                init();
            }
        }

        private void init()
        {
            ScrollPicLinkDataList.RepeatDirection = RepeatDirection.Horizontal;
            ScrollPicLinkDataList.CellSpacing = 4;
            // num is the number of pictures per row: num 4 with 10 links lays out rows of 4, 4 and
            // 2.
            ScrollPicLinkDataList.RepeatColumns = num;
            DataAccess.GetData GetData = new DataAccess.GetData();
            DataSet ds = GetData.LinkByBigClassId(GradeId, GateId, bigClassPkId, 1, 100);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            string showPic;
            string strTem;
            int temp=0;
            // Every row is rewritten before the passed filter is applied, so hidden rows are also
            // changed and their heights count toward temp.
            foreach (DataRowView drv in dv)
            {
                // strTem opens an IMG tag with the HTML-encoded title from column 1. It is swapped
                // in for the exact text "<IMG " below, so only tags written with that spelling
                // receive the alt attribute.
                strTem = "<IMG alt=\"" + HttpUtility.HtmlAttributeEncode(drv[1].ToString()) + "\"";
                // Outer links use column 2 as the src directly, with an onload that shrinks images
                // wider than the screen minus 333 pixels. Other pictures go through
                // ConvertString.htmlString with the upload folder. In both cases columns 15 and 16
                // must hold integer text.
                if (IsOuterLink(drv[2].ToString()))
                {
                    showPic = "<IMG onload='javascript:if(this.width>screen.width-333)this.width=screen.width-333' src='"+HttpUtility.HtmlAttributeEncode(drv[2].ToString())+"' height="+Convert.ToInt32(drv[15].ToString())+" width="+ Convert.ToInt32(drv[16].ToString()) +" border=0>";
                }
                else
                {
                    showPic = webBase.ConvertString.htmlString(PathPrefix, drv[2].ToString(),Convert.ToInt32(drv[15].ToString()),Convert.ToInt32(drv[16].ToString()), webBase.Config.uploadUploadFiles);
                }
                showPic = showPic.Replace("<IMG ", strTem);
                // Writing back into the view changes the underlying DataTable, so the bound list
                // receives markup instead of the stored path.
                drv[2] = showPic;
                if (drv[3].ToString().IndexOf(":/", 0) == -1 && !drv[3].ToString().ToLower().StartsWith("mailto:"))
                {
                    drv[3] = PathPrefix + drv[3];
                }
                // The direct cast requires column 15 to be stored as Int32; any other stored type
                // throws InvalidCastException.
                if (temp < (int)drv[15])
                {
                    temp = (int)drv[15];
                }
            }
           
            // Filtering happens only after the rewrite loop, so the list shows only rows whose
            // passed value is 1.
            dv.RowFilter = "passed=1";
            ScrollPicLinkDataList.DataSource = dv;
            ScrollPicLinkDataList.DataBind();
            // Three visible rows with a tallest height of 80 give 240.
            Height = (dv.Count * temp);
            ScrollPicLinkDataList.Width = Width;
           

        }

        /// <summary>
        /// Reads eight '@'-separated name=value segments by position; a segment without '=' throws.
        /// </summary>
        private void getAparams()
        {
            string itemParametersValue = itemParameters.Text.Trim();

            string[] params1 = itemParametersValue.Split('@');
            int it = params1.Length;

            string[] paramsName = new String[it];
            string[] paramsValue = new String[it];

            for (int i = 0; i < params1.Length; i++)
            {
                string itemValue = params1[i];

                string[] paramName = itemValue.Split('=');
                paramsName[i] = paramName[0];
                paramsValue[i] = paramName[1];
            }
            Width = Convert.ToInt32(paramsValue[0]);
            bigClassPkId = Convert.ToInt32(paramsValue[1]);
            num = Convert.ToInt32(paramsValue[2]);
            layoutTemplateId = Convert.ToInt32(paramsValue[3]);
            flagPic = paramsValue[4];
            BgPic = paramsValue[5];

            currentPage = Convert.ToInt32(paramsValue[6]);
            pageSize = Convert.ToInt32(paramsValue[7]);
        }

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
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
    }
}
