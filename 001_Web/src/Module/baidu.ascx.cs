/*
 * Renders an iframe that loads ./module/baidu.htm at the module's configured width. On the first
 * request, getAparams parses the same eight positional parameters the other modules use, then init
 * appends the iframe markup to the iframe label. Of the parsed values, only Width reaches the
 * output.
 */
namespace web.Module 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Baidu 的摘要说明。
	/// </summary>
	public partial class Baidu : ModuleBase
	{
		public String titlePic;   // $titlePic$    --> <img src='$module.path$blueTop2.gif'  >
		public int Width;  //$Width$  --> width = '$Width$'  

		public int bigClassPkId;
        
		public int num;   //  每行显示的数量
		public string flagPic;  // 标志图片
		public string BgPic;   // 中央中间的背景图片
		public int CurrentPage;   // 不是个数,而是 当前页 1 表示是第一页
		public int Department;
		public int PageSize;

		public int layoutTemplateId ;
 	
		// 以下的定制行用于控件装入 
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Only the first request builds the iframe; postbacks add nothing.
			if(!IsPostBack)
			{
                getAparams();
				init();
			}
		}

		private void init () 
		{            
            // Appends to the label's existing text rather than replacing it. Width 250 yields
            // width=250; no height attribute is written.
            iframe.Text = iframe.Text + "<iframe src='./module/baidu.htm' width=" + Width.ToString() + "  frameborder=no  scrolling=no></iframe>";
		}

        private void getAparams()
        {
            // All eight values must parse even though only Width is used. A non-numeric PageSize,
            // for example, still throws FormatException before the iframe is built.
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

            CurrentPage = Convert.ToInt32(paramsValue[6]);
            PageSize = Convert.ToInt32(paramsValue[7]);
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
