/*
 * Serves an admin page for editing one stylesheet, images/CSS/bigClass.css, which sits one folder
 * above this page. On the first request Page_Load fills the text box through ReadCssFile.
 * ReadCssFile creates the folder if needed and, when the file is absent, first writes the default
 * rules from GenerateCss and then reads the file back. SaveButton_Click later replaces the whole
 * file with the trimmed text box contents, logs the operation and closes the page. ReadCssFile and
 * SaveButton_Click each build the file path themselves, so a change to the location must be made
 * in both.
 */
using System;
using System.IO;
using DataAccess;
using System.Web.UI;
using System.Web.UI.WebControls;
using ICSharpCode.SharpZipLib;

namespace web.Admin
{
    public class editCss : AdminPageBase 
    {
        /// <summary>
        /// Controls bound by ID from the page markup; renaming a field without changing the markup
        /// leaves it unbound.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlForm frmEditCss;
        /// <summary>
        /// Holds the stylesheet text. It is filled from the file on first load and read back on
        /// save as the file's new content.
        /// </summary>
        protected TextBox cssTextBox;
        protected Button SaveButton;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, before the text box is touched.
            authorizationAdmin();
            // The file is loaded only on the first request. On a postback the text box keeps what
            // the user typed; reloading here would overwrite those edits before SaveButton_Click
            // reads them.
            if (!Page.IsPostBack)
            {
                // Viewing the page for the first time can create both the folder and the file as a
                // side effect.
                cssTextBox.Text=ReadCssFile();
            }
        }
        /// <summary>
        /// 读取内容
        /// </summary>
        /// <returns></returns>
        private string ReadCssFile()
        {
            // Stays null only until the read below, so a successful call never returns null.
            string content = null;
            // MapPath resolves the relative path against this page's folder. With the page in
            // Admin, ".." climbs to Admin's parent, so the file lands in images/CSS beside Admin,
            // not under it.
            string filePath = Server.MapPath("..\\images\\CSS\\bigClass.css");
            string pathDir = Server.MapPath("..\\images\\CSS");
            // The folder must exist before the file can be created in it; File.AppendAllText
            // throws DirectoryNotFoundException for a missing folder.
            DirectoryInfo di = new DirectoryInfo(pathDir);
            if (!di.Exists)
                di.Create();
            // Default rules are written only when the file is missing. An existing file, even an
            // empty one, is returned as it is, so later changes to GenerateCss never reach a site
            // that already has the file.
            if (!File.Exists(filePath))
                File.AppendAllText(filePath, GenerateCss(), System.Text.Encoding.GetEncoding("utf-8"));
            // File.OpenText reads as UTF-8, matching the encoding used whenever this page writes
            // the file.
            StreamReader stream = File.OpenText(filePath);
            content = stream.ReadToEnd();
            stream.Close();
            return content;
        }
        /// <summary>
        /// 获得文件内容
        /// </summary>
        /// <returns></returns>
        private string GenerateCss()
        {
            // Builds the default stylesheet as one string with CRLF line endings, in groups:
            // login, admin login, search, link group, resear, message board, latest message,
            // latest news and news links, review, information search, WebResear, site search, the
            // question-and-answer guestbook, and a run of empty per-template classes. Most text
            // rules share a Tahoma-first font list at 9pt in black.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.Append(".login_font {\r\n");
	        sb.Append("  font-family: \"Tahoma"+"\", \"宋\u4f53\";\r\n");
	        sb.Append("  font-size: 9pt; color: #000000;\r\n");
	        sb.Append("  font-weight:normal\r\n");
            sb.Append("}\r\n");
            // Empty rules such as .login{} declare the class name with no properties. Elements
            // using it get default styling until an administrator fills the rule in through the
            // text box.
            sb.Append(".login{}\r\n");
            sb.Append(".login_button {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt; color: #000000;\r\n");
	        sb.Append("  width:37px\r\n");
            sb.Append("}\r\n");
            sb.Append(".login_input {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt;\r\n");
	        sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n");
            sb.Append("\r\n");

            sb.Append(".AdminLogin{}\r\n");
            sb.Append(".adminLogin_font {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt; color: #000000;\r\n");
	        sb.Append("  font-weight:normal\r\n");
            sb.Append("}\r\n");
            sb.Append(".adminLogin_button {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt; color: #000000;\r\n");
	        sb.Append("  width:37px\r\n");
            sb.Append("}\r\n");
            sb.Append(".adminLogin_input {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt;\r\n");
	        sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n"); 
            sb.Append(".adminLogin_select {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  color: #000000;\r\n");
            
            sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");
          
            sb.Append("\r\n");

            sb.Append(".search{}\r\n");
            sb.Append(".searchhorizontal{}\r\n");
            sb.Append(".search_button {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt; color: #000000;\r\n");
            sb.Append("  width:37px\r\n");
            sb.Append("}\r\n");
            sb.Append(".search_input {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  font-style: normal;\r\n");
            sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n");
            sb.Append(".search_select {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  color: #000000;\r\n");
            
            sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");

            sb.Append("\r\n");
            sb.Append(".linkGroup_select {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  color: #000000;\r\n");
            
            sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");
            sb.Append("\r\n");
 
            // Uses a 60px width, wider than the 37px given to the other small buttons above.
            sb.Append(".resear_button {\r\n");
            sb.Append("  font-family:\"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt; color: #000000;\r\n");
	        sb.Append("  CURSOR: hand;\r\n");
	        sb.Append("  width:60px;\r\n");
	        sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");
            sb.Append("\r\n");
            
            sb.Append(".resear_font {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt; color: #000000;\r\n");
	        sb.Append("  font-weight:normal\r\n");
            sb.Append("}\r\n");
            sb.Append(".resear_select {\r\n");
	        sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
	        sb.Append("  font-size: 9pt;\r\n");
	        sb.Append("  color: #000000;\r\n");
	        
	        sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");

            sb.Append("\r\n");
            // The link states are written in link, visited, hover, active order. At equal
            // specificity the later matching rule wins, so hover (#ff6600) takes effect over
            // visited while the pointer is on a link.
            sb.Append("a.messageBoard:link {color: #000000;}\r\n");
            sb.Append("a.messageBoard:visited {color: #000000;}\r\n");
            sb.Append("a.messageBoard:hover{color: #ff6600;}\r\n");
            sb.Append("a.messageBoard:active {color: #000000;}\r\n");
            sb.Append(".messageBoard_font {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt; color: #ff6600;\r\n");
            sb.Append("  font-weight:normal\r\n");
            sb.Append("}\r\n");
            sb.Append(".messageBoard_button {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\"; \r\n");
            sb.Append("  font-size: 9pt; color: #000000;\r\n");
            sb.Append("  width:37px\r\n");
            sb.Append("}\r\n");
            sb.Append(".messageBoard_input {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n");
            sb.Append(".messageBoard_select {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  color: #000000;\r\n");
            sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");
            sb.Append("\r\n");

            sb.Append(".latestMessage_class {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt; color: #000000;\r\n");
            sb.Append("  font-weight:normal\r\n");
            sb.Append("}\r\n");
            sb.Append("a.latestMessage:link {color: #000000;}\r\n");
            sb.Append("a.latestMessage:visited {color: #000000;}\r\n");
            sb.Append("a.latestMessage:hover{color: #ff6600;}\r\n");
            sb.Append("a.latestMessage:active {color: #000000;}\r\n");
            
            sb.Append("\r\n");
            sb.Append("\r\n");

            sb.Append(".latestNews_class {\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt; color: #000000;\r\n");
            sb.Append("  font-weight:normal\r\n");
            sb.Append("}\r\n");
            sb.Append("a.latestNews:link {color: #000000;}\r\n");
            sb.Append("a.latestNews:visited {color: #000000;}\r\n");
            sb.Append("a.latestNews:hover{color: #ff6600;}\r\n");
            sb.Append("a.latestNews:active {color: #000000;}\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            // Unlike the black-only groups above, a.news gives each state its own colour, so
            // visited and active links can be told apart.
            sb.Append("a.news:link {color: #000000;}\r\n");
            sb.Append("a.news:visited {color: #333333;}\r\n");
            sb.Append("a.news:hover{color: #ae0927;}\r\n");
            sb.Append("a.news:active {color: #0000ff;}\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            // The CSS comment written here tells editors not to rename the review_ classes that
            // follow.
            sb.Append("/*以下是评论样式，请不要修改其名称*/\r\n");
            sb.Append(".review_Title\r\n");
            sb.Append("{\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  font-style: normal;\r\n");
            sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n");
            sb.Append(".review_Content\r\n");
            sb.Append("{\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  font-style: normal;\r\n");
            sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n");
            sb.Append(".review_Input\r\n");
            sb.Append("{\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  font-style: normal;\r\n");
            sb.Append("  color: #000000\r\n");
            sb.Append("}\r\n");
            sb.Append(".review_Button\r\n");
            sb.Append("{\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt; color: #000000;\r\n");
            sb.Append("  width:56px\r\n");
            sb.Append("}\r\n");
            sb.Append(".review_Check\r\n");
            sb.Append("{\r\n");
            sb.Append("  font-family: \"Tahoma\", \"宋体\";\r\n");
            sb.Append("  font-size: 9pt;\r\n");
            sb.Append("  color: #000000;\r\n");
            
            sb.Append("  font-style: normal\r\n");
            sb.Append("}\r\n");
            sb.Append("\r\n");
            sb.Append("/*以下是信息查询栏目的样式设置*/\r\n\r\n");
            sb.Append(".infoSearch_Label {\r\n");
	        // For the infoSearch_ rules the font-family line is assembled by concatenating
	        // character casts with literals rather than written as one literal, and these rules
	        // indent with tabs instead of two spaces.
	        sb.Append("\tfont-family: "+((char)0x0022)+"Tahoma"+((char)0x0022)+", "+((char)0x0022)+ ((char)0x5b8b)+ ((char)0x4f53)+((char)0x0022)+";\r\n");
	        sb.Append("\tfont-size: 9pt;\r\n");
	        sb.Append("\tfont-style: normal;\r\n");
            sb.Append("\tcolor: #000000;\r\n");
	        // Fixed width, line-height equal to height, and overflow hidden give the label a
	        // single 28px-tall box. Text that does not fit is clipped rather than growing the box.
	        sb.Append("\twidth:65px;\r\n");
	        sb.Append("\toverflow: hidden;\r\n");
	        sb.Append("\tline-height: 28px;\r\n");
	        sb.Append("\theight: 28px;\r\n");
	        sb.Append("\ttext-align: right;\r\n");
	        sb.Append("\tword-break: break-all;\r\n");
	        sb.Append("\tword-wrap: break-word;}\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(".infoSearch_Input {\r\n");
	        sb.Append("\tfont-family: "+((char)0x0022)+"Tahoma"+((char)0x0022)+", "+((char)0x0022)+ ((char)0x5b8b)+ ((char)0x4f53)+((char)0x0022)+";\r\n");
	        sb.Append("\tfont-size: 9pt;\r\n");
	        sb.Append("\theight:20px;\r\n");
	        sb.Append("\tcolor: #ff0000;\r\n");
            sb.Append("\twidth:85px;}\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(".infoSearch_button {\r\n");
	        sb.Append("\tfont-family: "+((char)0x0022)+"Tahoma"+((char)0x0022)+", "+((char)0x0022)+ ((char)0x5b8b)+ ((char)0x4f53)+((char)0x0022)+";\r\n");
	        sb.Append("\tfont-size: 9pt;\r\n");
            sb.Append("\tcolor: #000000;\r\n");
            sb.Append("\twidth:57px }\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(".infoSearch_Container{\r\n");
	        sb.Append("\tpadding-left:0px; }\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(".infoSearch_Condition {\r\n");
	        sb.Append("\tfloat:left;\r\n");
	        sb.Append("\tpadding-left:5px;\r\n");
	        sb.Append("\tpadding-right:5px; }\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(".newsContent {\r\n");
	        sb.Append("\tline-height: 30px; }\r\n");
            sb.Append("\r\n");
            sb.Append("\r\n");


            sb.Append("/*以下是问卷调查栏目的样式设置*/\r\n\r\n");
            sb.Append(".WebResear_Submit1{\r\n");
	        // display:none hides, by default, any element carrying .WebResear_Submit1 or
	        // .WebResear_VoteView1.
	        sb.Append("\tdisplay:none;\r\n");
            sb.Append("\r\n}");
            sb.Append("\r\n");
            sb.Append("\r\n");
            sb.Append(".WebResear_VoteView1{\r\n");
            sb.Append("\tdisplay:none;\r\n");
            sb.Append("\r\n}");
            sb.Append("\r\n");
            sb.Append("\r\n");

            sb.Append("/*以下是网站搜索栏目的样式设置*/\r\n\r\n");
            // nowrap keeps each header cell of a .SearchResult table on one line.
            sb.Append(".SearchResult TH{\r\n");
	        sb.Append("\twhite-space:nowrap;");
            sb.Append("\r\n}");
            sb.Append("\r\n");
            sb.Append("\r\n");
 
            // The askAnswer_ classes give fixed heights and widths, so an element with no text
            // still has room to show its background image.
            sb.Append("/*以下是留言本(问答形式)栏目的样式设置*/\r\n\r\n");
            sb.Append(".askAnswer_Ask{\r\n");
            sb.Append("height:22px;\r\n");
            sb.Append("width:87px;\r\n");
            sb.Append("vertical-align:top;\r\n");
            // The url is resolved relative to the stylesheet, not the page. From
            // images/CSS/bigClass.css, ../../ climbs to the folder that holds images, then
            // descends into Admin/Images. The url and its parenthesised path are appended
            // separately but join into one token.
            sb.Append("background-image:url");
            sb.Append("(../../Admin/Images/newAsk.gif);");
            sb.Append("\r\n}\r\n\r\n");
            sb.Append(".askAnswer_question{\r\n");
            sb.Append("height:15px;\r\n");
            sb.Append("width:20px;\r\n");
            sb.Append("background-image:url");
            sb.Append("(../../Admin/Images/question.gif);");
            sb.Append("\r\n}\r\n\r\n");
            sb.Append("/*留言本问答形式(答案)*/\r\n");
            sb.Append(".askAnswer_answer{\r\n");
            sb.Append("height:15px;\r\n");
            sb.Append("width:20px;\r\n");
            sb.Append("background-image:url");
            sb.Append("(../../Admin/Images/answer.gif);");
            sb.Append("\r\n}");


            // Each template gets a CSS comment naming it and an empty class that serves as a hook
            // for custom styling.
            sb.Append("/*百度搜索引擎模板*/\r\n");
            sb.Append(".baidu{}\r\n\r\n");
            sb.Append("/*横幅广告*/\r\n");
            sb.Append(".banner{}\r\n\r\n");
            sb.Append("/*站点公告模板*/\r\n");
            sb.Append(".board{}\r\n\r\n");
            sb.Append("/*文字链接模板*/\r\n");
            sb.Append(".letterLink{}\r\n\r\n");
            sb.Append("/*水平登录模板*/\r\n");
            sb.Append(".LoginHorizontal{}\r\n\r\n");
            sb.Append("/*视频新闻模板*/\r\n");
            sb.Append(".mediaNews{}\r\n\r\n");
            sb.Append("/*新闻搜索结果模板*/\r\n");
            sb.Append(".newsSearchResult{}\r\n\r\n");
            sb.Append("/*新闻下载排行模板*/\r\n");
            sb.Append(".newsTop{}\r\n\r\n");
            sb.Append("/*人物或事物介绍(图)模板*/\r\n");
            sb.Append(".people{}\r\n\r\n");
            sb.Append("/*图片链接模板*/\r\n");
            sb.Append(".picLink{}\r\n\r\n");
            sb.Append("/*图文信息模板*/\r\n");
            sb.Append(".picNews{}\r\n\r\n");
            sb.Append("/*图文介绍(上下排列)模板*/\r\n");
            sb.Append(".picNews1{}\r\n\r\n");
            sb.Append("/*图文介绍(左右排列)模板*/\r\n");
            sb.Append(".picNews2{}\r\n\r\n");
            sb.Append("/*滚动图片链接模板*/\r\n");
            sb.Append(".scrollPicLink{}\r\n\r\n");
            sb.Append("/*图文滚动模板*/\r\n");
            sb.Append(".scrollpicnews{}\r\n\r\n");
            sb.Append("/*滚动公告模板*/\r\n");
            sb.Append(".scrollupnews{}\r\n\r\n");
            sb.Append("/*自定义表单模板*/\r\n");
            sb.Append(".SignUp{}\r\n\r\n");
            sb.Append("/*专题文章模板*/\r\n");
            sb.Append(".special{}\r\n\r\n");
            sb.Append("/*专题新闻模板*/\r\n");
            sb.Append(".specialnews{}\r\n\r\n");
            sb.Append("/*stat模板*/\r\n");
            sb.Append(".stat{}\r\n\r\n");
            sb.Append("/*新闻页正文字体设置模板*/\r\n");
            sb.Append(".set_font{}\r\n\r\n");
            sb.Append("/*打印按钮模板*/\r\n");
            sb.Append(".Set_Print{}\r\n\r\n");
            sb.Append("/*关闭页面按钮模板*/\r\n");
            sb.Append(".Set_Close{}\r\n");
            // From here on each rule ends with a single CRLF instead of a blank line.
            sb.Append("/*栏目列表相关样式*/\r\n");
            sb.Append(".ColumnList{}\r\n");
            sb.Append(".ColumnListMenu{}\r\n");
            sb.Append(".ColumnListContent{}\r\n");
            sb.Append(".ColumnListContentHead{}\r\n");
            sb.Append(".ColumnListContentHead .title{}\r\n");
            sb.Append(".ColumnListContentHead .more{}\r\n");
            return sb.ToString();
        }
        /// <summary>
        /// InitializeComponent runs before base.OnInit raises the Init event, so any wiring it adds
        /// is in place first; here it adds none.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法。
        /// </summary>
        private void InitializeComponent()
        {
        }
        /// <summary>
        /// 单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void SaveButton_Click(object sender, EventArgs e)
        {
            // A button click always arrives as a postback, so the body runs on every click.
            if (Page.IsPostBack)
            {
                // Trimming first means a box holding only whitespace is rejected like an empty
                // one. The user gets a prompt and the file is left unchanged.
                if (cssTextBox.Text.Trim() == string.Empty || cssTextBox.Text.Trim() == null)
                {
                    alert("请先编辑栏目CSS样式！");
                    return ;
                }
                // This is the same path ReadCssFile uses. The folder is not created here, so
                // saving relies on it having been created when the page was first viewed. Deleting
                // and then appending amounts to a full overwrite in UTF-8, and the trimmed text is
                // stored, so leading and trailing whitespace is dropped.
                string filePath=Server.MapPath("..\\images\\CSS\\bigClass.css");
                //删除栏目以前的css样式
                if (File.Exists(filePath))
                    File.Delete(filePath);
                //增加新的css样式
                File.AppendAllText(filePath, cssTextBox.Text.Trim(), System.Text.Encoding.GetEncoding("utf-8"));
                // The prompt, the log entry and close run only after the write returns. If the
                // delete or the write throws, none of them run.
                alert("保存成功！");
                // Logged with an empty detail argument, unlike the grade page, which records the
                // changed name.
                SetOperationLog("编辑栏目CSS文件", "操作成功", "");
                close();
            }
        }
    }
}
