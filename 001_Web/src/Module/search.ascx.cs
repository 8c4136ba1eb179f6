/*
 * Renders a search box for one column and sends the query to moreInfo.aspx as a packed search
 * parameter. Page_Load reads the column parameters on every request; on the first load it also
 * attaches the client-side check to the button and fills the category list, either from the
 * column's saved options or from the news-like columns. Button1_Click rejects text that contains
 * any entry of a fixed word list and otherwise redirects with the search type, category and
 * URL-encoded text.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DataAccess;
namespace web.Module
{
    public class search : ModuleBase
    {
        protected string BgPic;
        protected int width;
        public int layoutTemplateId;
        public int bigClassPkId;
        protected string keyId;
        protected string searchCss;
        protected DropDownList type;
        protected DropDownList newsType;
        protected TextBox content;
        protected Button Button1;
        protected TextBox itemParameters;
        protected Label SignLabel;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The button's client ID is stored wrapped in single quotes, ready to drop into a
            // script as a string literal.
            keyId = "'" + Button1.ClientID + "'";

            getAparams();
            // The onclick script and the category list are set only once; on postback, view state
            // restores them.
            if (!IsPostBack)
            {
                Button1.Attributes["onClick"] += "javascript:return validSearch('" + this.ClientID + "')";
                GetCssName();
                init();
            }
            // GetCssName runs on every load, so on the first load it runs twice. searchCss is a
            // plain field and is not kept between requests.
            GetCssName();
            type.DataBind();
            Button1.DataBind();
            content.DataBind();
        }
        //获得样式的名称
        private void GetCssName()
        {
            GetData gd = new GetData();
            DataSet ds = gd.BigClassByPkId(bigClassPkId);

            // Column index 7 of the column's row gives the CSS name; a blank value falls back to
            // "search".
            searchCss = ds.Tables[0].Rows[0][7].ToString();
            if (searchCss.Trim() == string.Empty || searchCss.Trim() == null)
            {
                searchCss = "search";
            }
        }
        private void init()
        {
            GetData gd = new GetData();
            DataSet ds = new DataSet();
            ds = gd.searchOptions(bigClassPkId);
            if (ds.Tables[0].Rows.Count > 0)//该栏目选项中定义新闻类型
            {
                // Names and values are parallel pipe-separated lists, and s2 must have at least as
                // many pieces as s1.
                string[] s1 = ds.Tables[0].Rows[0]["OptionsName"].ToString().Split('|');
                string[] s2 = ds.Tables[0].Rows[0]["OptionsValue"].ToString().Split('|');
                newsType.Items.Clear();
                ListItem li1 = new ListItem();
                li1.Text = "全部类别";
                li1.Value = "0";
                li1.Selected = true;//默认被选中   
                newsType.Items.Insert(0, li1);
                // The loop skips the first and last pieces. For example, "|A|B|" splits into "",
                // "A", "B", "" and yields items A and B at positions 1 and 2, after "all
                // categories".
                for (int i = 1; i < s1.Length - 1; i++)//增加外部可选类别
                {
                    ListItem li = new ListItem();
                    li.Text = s1[i];
                    li.Value = s2[i];
                    newsType.Items.Insert(i, li);
                }
            }
            else//未进行选项定义，显示所有的新闻类型
            {
                GetData getd = new GetData();
                DataSet dsBcTable = getd.BigClass();
                DataView dv = new DataView();
                dv.Table = dsBcTable.Tables["table"];
                // The column list is filtered to rows whose code is one of a fixed set of news,
                // picture and game list types.
                dv.RowFilter = "code='news' or code='medianews' or code='picnews' or code='picnews1' or code='picnews2' or code='scrollpicnews' or code = 'scrollflashnews' or code='gameTitleList' or code='gamePicList' or code='gameList' or code='todayInHistory'";
                newsType.DataSource = dv;
                newsType.DataBind();
                ListItem li1 = new ListItem();
                li1.Text = "全部类别";
                li1.Value = "0";
                li1.Selected = true;//默认被选中
                newsType.Items.Insert(0, li1);
            }
        }

        #region Web 窗体设计器生成的代码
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
        #endregion

        private void ok_ServerClick(object sender, System.EventArgs e)
        {

        }
        /// <summary>
        /// 检查特定字符
        /// </summary>
        /// <param name="Str">检查对象字符串</param>
        /// <param name="outStr">输出检查出的结果</param>
        /// <returns>true正常，false非法(包含特定字符的其中之一)</returns>
        private bool ProcessSqlStr(string Str, ref string outStr)
        {
            bool ReturnValue = true;
            try
            {
                // An empty string returns true without any search.
                if (Str != "")
                {
                    string SqlStr = @"'|and |exec |insert |select |delete |update |count | * |chr |mid |master |truncate |char |declare ";
                    string[] anySqlStr = SqlStr.Split('|');
                    // Each entry is searched as written, so the trailing space in "and " keeps it
                    // from matching a longer word that merely starts with "and". The entry goes into outStr.
                    foreach (string ss in anySqlStr)
                    {
                        // The input is URL-decoded before matching, so an encoded apostrophe such
                        // as %27 is also found. The first matching entry wins.
                        if (HttpUtility.UrlDecode(Str).IndexOf(ss) >= 0)
                        {
                            ReturnValue = false;
                            outStr = ss;
                            break;
                        }
                    }
                }
            }
            catch
            {
                // Any exception during decoding or matching counts as a failed check.
                ReturnValue = false;
            }
            return ReturnValue;
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            string outStr = "";
            // On a match, the alert names the matched entry and the page reloads its own URL; no
            // redirect follows.
            if (!ProcessSqlStr(content.Text.Trim(), ref outStr))
            {
                Response.Write("<script language=\"javascript\">alert(\"检测到搜索内容中包含非法字符“" + EncodeJsString(outStr) + "”，请重新输入搜索内容！\");location.href=\"" + EncodeJsString(Request.Url.ToString()) + "\"</script>");
                return;
            }
            // The search value packs type, category and text with '@' and '=', like
            // itemParameters. Server.UrlEncode turns any '@' or '=' in the user's text into
            // escapes, so the text cannot add or split pairs.
            string path = "moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId + "&search=@searchType=" + type.SelectedItem.Value + "@newsType=" + newsType.SelectedItem.Value + "@content=" + Server.UrlEncode(content.Text.Trim());
            Response.Redirect(path);
        }
        /// <summary>
        /// 转义用于脚本字符串中的文本
        /// </summary>
        private static string EncodeJsString(string value)
        {
            // Backslashes are escaped first so the escapes added later are not doubled. Angle
            // brackets and U+2028 and U+2029 are escaped so the text cannot end the script tag or
            // the string literal.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"")
                .Replace("<", "\\x3c").Replace(">", "\\x3e").Replace("\r", "\\r").Replace("\n", "\\n")
                .Replace("\u2028", "\\u2028").Replace("\u2029", "\\u2029");
        }
        /// <summary>
        /// 获取传入栏目的参数
        /// </summary>
        private void getAparams()
        {
            // Same '@'-separated "key=value" format as SignUp: only position counts, and at least
            // 6 segments, each containing '=', are needed.
            string wg = itemParameters.Text.Trim();
            string[] ah = wg.Split('@');
            int length = ah.Length;
            string[] aj = new string[length];
            string[] ak = new string[length];
            for (int i = 0; i < length; i++)
            {
                string item = ah[i];
                string[] itea = item.Split('=');
                aj[i] = itea[0];
                ak[i] = itea[1];
            }
            width = Convert.ToInt32(ak[0]);
            BgPic = ak[5];
            // The background picture name is made into a path under images/menu/ after PathPrefix.
            BgPic = PathPrefix + "images/menu/" + BgPic;
            bigClassPkId = Convert.ToInt32(ak[1]);
            layoutTemplateId = Convert.ToInt32(ak[3]);
        }
    }
}
