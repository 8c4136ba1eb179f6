/*
 * Reads layout settings from the hidden itemParameters text, an '@'-separated list of name=value
 * pairs, and on first load wires the homePage link to a client-side add-to-favorites script.
 * getAparams runs on every request, postbacks included, so the public Width, Height, FontColor and
 * BackgroundColor fields are set from the text before the control renders. Only the values are
 * kept, and a value's position, not its name, decides which setting it feeds.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;
namespace web.Module
{
    public class AddToFavorite : System.Web.UI.UserControl
    {
        /// <summary>
        /// Public so the .ascx markup can read them; getAparams fills them by position.
        /// </summary>
        public int Width, Height;
        public string FontColor, BackgroundColor, BackgroundPic;

        protected System.Web.UI.WebControls.HyperLink homePage;
        protected System.Web.UI.WebControls.TextBox itemParameters;

        protected void Page_Load(object sender, EventArgs e)
        {
            getAparams();
            if (!IsPostBack)
            {
                // Set only on the first request; the script bookmarks the current page address
                // under the document title.
                homePage.Attributes.Add("onclick", "window.external.AddFavorite(location.href,document.title);");
                // FromHtml accepts forms such as "#FF0000" or "red"; an empty FontColor gives
                // Color.Empty.
                homePage.ForeColor = System.Drawing.ColorTranslator.FromHtml(FontColor);
            }
        }



        /// <summary>
        /// 获取参数
        /// </summary>
        private void getAparams()
        {
            string moduleParameter = itemParameters.Text.Trim();
            // For example "Width=200@FontColor=#333@Bg=#fff@Height=30@" splits into five segments,
            // the last one empty.
            string[] paraList = moduleParameter.Split('@');

            // 参数个数
            int paraLength = paraList.Length;

            // 设定参数名称与数值数组
            string[] paraName = new string[paraLength];
            string[] paraValue = new string[paraLength];

            // 数据

            for (int i = 0; i < paraList.Length - 1; i++)
            {
                // The loop stops at Length - 1, so the last segment is never split; with a
                // trailing '@' that is the empty one. Every other segment must contain '=', or
                // para[1] throws.
                string paras = paraList[i];
                string[] para = paras.Split('=');
                paraName[i] = para[0];
                paraValue[i] = para[1];
            }
            // 标题排版
            Width = Convert.ToInt32(paraValue[0]);



            // 标题字体颜色
            FontColor = paraValue[1];

            // 标题背景
            BackgroundColor = paraValue[2];



            // 容器高度
            Height = Convert.ToInt32(paraValue[3]);



        }
        #region Web 窗体设计器生成的代码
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
        #endregion
    }
}
