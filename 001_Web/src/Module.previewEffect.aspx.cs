/*
 * Renders a layout template as a preview page. The template HTML comes either from a stored layout
 * row, when the query string carries one value, or from posted form fields. It is split into
 * literal layout chunks and module entries, which are written in order into the left placeholder.
 * Each module entry is a code, optionally followed by ? and @-separated name=value parameters. The
 * code selects a user control under ./Module/, a block of sample HTML, or the decoration path
 * through the inherited ArtDesign members. All markup goes through show, so the order of the calls
 * is the order of the output.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using webBase;
using DataAccess;
using web;

namespace web
{
    /// <summary>
    ///    简介：用于布局预览
    /// </summary>
    public class previewEffect : ArtDesign
    {
        /// <summary>
        /// Background image path: in edit mode the background folder under PathPrefix plus the
        /// stored file name, in preview mode the raw posted sWidths value.
        /// </summary>
        protected string bgpic;//背景图片
        /// <summary>
        /// A value of 1 selects the art-design branch in beautifyItem. init sets it from the stored
        /// row or to 0, and beautifyItem overwrites it with the first parameter of each decoration
        /// module.
        /// </summary>
        protected int isArtDesign;//艺术方案
        
        //Web 窗体设计器所必需的
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        /// <summary>
        /// Shows the number of code-300 entries once layout finishes, and is left untouched when
        /// there are none.
        /// </summary>
        protected System.Web.UI.WebControls.Label explain;
        /// <summary>
        /// Receives every show call and, through the inherited parent field set in layout, every
        /// module control that showItem loads.
        /// </summary>
        protected System.Web.UI.WebControls.PlaceHolder left;

        //　简介：在此对页面进行初始化		
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                init();
            }
           else
            {
                // A postback re-requests the same URL as a GET, so init runs on a fresh request
                // and the posted control state is discarded.
                Response.Redirect(Request.Url.ToString());               
            }
        }

        //Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
		
        //简介：设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        private void InitializeComponent()
        {    
        }
        //简介：进行初始化
        private void init()
        {
            // Exactly one query-string value means edit mode with a stored layout id. Any other
            // count, including none, means a preview of posted content.
            int count = Request.QueryString.Count;
            string layContent;
            string itemNames;
            if (count == 1)//修改布局使用
            {
                // Throws when no layout row exists for the id, including the 0 that
                // layoutTemplateId returns for a non-numeric value.
                DataRow table = GetLayoutTemplate(layoutTemplateId);
                layContent = table["template"].ToString();
                layContent = ConvertString.contentToFullUrl(layContent, this.PathPrefix);//把相对路径置换为绝对路径
                ///简介： 判断是不是tab栏按钮页，然后给按钮加上链接
                FilterTabButton(ref layContent);              
                itemNames = table["itemName"].ToString();
                // The stored isArtDesign column must hold an integer string, or Convert.ToInt32
                // throws.
                isArtDesign = Convert.ToInt32(table["isArtDesign"].ToString());
                bgpic = this.PathPrefix + "images/background/" + table["bgpic"].ToString();
            }
            else//预览使用
            {
                try
                {
                    // If sContent or sWidths is missing, ToString is called on null and throws.
                    // The catch then returns, and the page renders with nothing added to the
                    // placeholder.
                    layContent = Request.Form["sContent"].ToString();
                    FilterTabButton(ref layContent);
                    bgpic = Request.Form["sWidths"].ToString();
                }
                catch
                {
                    return;
                }
                // In preview mode the module list is rebuilt from the button tags in the posted
                // HTML, because there is no stored itemName column to read.
                itemNames = getItemNames(layContent);
                isArtDesign = 0;
            }            
            // layout indexes all three arrays by the same position: names[i] pairs with layout
            // chunk i and with getItems entry i.
            string[] names = splitNames(itemNames);
            string[] layoutItem = splitItem(layContent);
            layout(names, layoutItem, getItems(layContent));
        }
        //简介：获取有效的模块名称，其他内容如绝对路径名均去掉
        private string getItemNames(string template)
        {
            System.Text.RegularExpressions.Regex r;       
            // Lazily matches each BUTTON tag that carries this id, ending at the first > after it.
            r = new System.Text.RegularExpressions.Regex("<BUTTON.*?id=QXNSY2005.*?>");            
            System.Text.RegularExpressions.Match m = r.Match(template);            
            string _itemName = "";
            string itemName = "";
            while (m.Success)
            {
                // The pattern has no capture groups, so Groups holds only the whole match and this
                // loop runs once per tag.
                foreach (System.Text.RegularExpressions.Group g in m.Groups)
                {
                    // Removes everything up to name=, leaving the rest of the tag through its
                    // closing >, for example 300?x=1>.
                    _itemName = System.Text.RegularExpressions.Regex.Replace(g.Value, "<BUTTON.*?id=QXNSY2005.*?name=", "");                    
                    itemName += _itemName;
                }                
                m = m.NextMatch();
            }
            // Drops the trailing > of the last tag, and the remaining > separators then become
            // commas. Example: tags named 001 and 300?x=1 give 001>300?x=1>, then 001>300?x=1,
            // then 001,300?x=1. With no tags the result is empty.
            if (itemName.Trim().Length>1)
            {
                itemName=itemName.Substring(0, itemName.Length - 1);
            }
            itemName = itemName.Replace(">", ",");
           
            return itemName;
        }
       
        //简介:显示模块布局 itemNames是带参数的，如“001？id=12@top=14，如果只是代码则itemName与layoutItem里相对应，有参数的那项则不同
        private void layout(string[] itemNames, string[] layoutItems, string[] buttom)
        {
            //是否是tab标签页模板是的话则计数
            parent = left;

            // Counts the code-300 entries for the explain label.
            int number=0;            
            
            //显示每个模块
            for (int i = 0; i < itemNames.Length; i++)
            {
                // Layout chunk i is the HTML that comes before module i, so it is written before
                // the module itself.
                string str1 = layoutItems[i];

                show(str1);
                string str = itemNames[i];

                 string[] itemName = str.Split('?');//向模块传递参数都使用?,在?前面的是模块名，后面的相当于传递给用户控件的参数
                string itemId = itemName[0];
               
                // An entry without ? emits only its preceding chunk. Codes 300, 201 and 105 emit
                // their getItems entry. Every other code goes to LoadModule with the text after
                // the first ?, and any later ? parts are dropped.
                if (itemName.Length != 1)
                {
                    switch (itemId)
                    {
                        case "300":
                            number++;
                            string str2=buttom[i];
                            show(str2);
                            break;
                        case "201":
                        case "105":
                            show(buttom[i]);
                            break;

                        default:
                            LoadModule(itemId, itemName[1]);
                            break;
                    }
                   
                }
            }
            //最后显示结尾代码
            try
            {
                // The chunk after the last module closes the template. If splitItem returned no
                // such chunk, the index error is swallowed.
                show(layoutItems[itemNames.Length]);
            }
            catch { }
            if (number != 0)
            {
                explain.Text = "共有" + number.ToString() + "个频道栏目区";
            }
        }
        //简介: 动态模块加载
        private void LoadModule(string itemName, string aParams)//
        {
            string moduleName = "";
 
            // Maps a code to a user control through showItem, to sample HTML through showFont,
            // showTitle or showLockStepNews, or to beautifyItem. Codes 105 and 201, and any code
            // not listed, add nothing here.
            switch (itemName)
            {
                case "000"://网站统计
                    moduleName = "stat";
                    showItem(moduleName, aParams);
                    break;
                case "001"://Banner
                    moduleName = "banner";
                    showItem(moduleName, aParams);
                    break;
                case "002"://菜单导航
                    moduleName = "menuLayout";
                    showItem(moduleName, aParams);
                    break;
                case "003"://最佳网站
                    moduleName = "library";
                    showItem(moduleName, aParams);
                    break;
                case "004"://添加收藏夹
                    moduleName = "AddToFavorite";
                    showItem(moduleName, aParams);
                    break;
                case "005"://当前日期
                    moduleName = "CurrentDate";
                    showItem(moduleName, aParams);
                    break;
                case "006"://当前流程
                    moduleName = "CurrentFlow";
                    showItem(moduleName, aParams);
                    break;
                case "007"://设为主页
                    moduleName = "SetHomePage";
                    showItem(moduleName, aParams);
                    break;
                case "100"://内容详细导航
                    moduleName = "itemNav";
                    aParams += "@menuId=" + 0;//预览版没有该参数值
                    showItem(moduleName, aParams);
                    break;
                case "109"://标题图片
                    showTitle("副标题", aParams);
                    break;
                case "101"://内容详细标题
                    showTitle("详细标题", aParams);
                    break;
                case "111"://单项新闻翻页
                    showLockStepNews(aParams);
                    break;
                case "102"://作者
                    string author = "GalvaDor";
                    string email = "support@vendor.example";
                    // Output is skipped when the author is empty, and the name becomes a mailto
                    // link only when an e-mail is set.
                    if (author == "") return;
                    if (email != "")
                        author = "<a href=\"mailto:" + email + "\">" + author + "</a>";
                    author = "作者：" + author;
                    showFont(author, aParams);
                    break;
                case "103"://发表日期
                    // Uses the server's current time in the default culture format.
                    string date = "发表时间：" + DateTime.Now.ToString();
                    showFont(date, aParams);
                    break;
                case "104"://浏览次数
                    string count = "访问次数：10000";
                    showFont(count, aParams);
                    break;
                case "110"://信息来源
                    string source = "ZDSoft网站生成系统";
                    string url = "http://www.vendor.example";
                    if (source == "") return;
                    if (url != "")
                        source = "<a href=\"" + url + "\">" + source + "</a>";
                    source = "来源：" + source;
                    showFont(source, aParams);
                    break;                
                case "105"://收藏夹
                case "201"://稿件回顶
                    break;
                case "106":
                    moduleName = "itemReview";
                    // Appends a fixed newsId of 0 as one more @ pair before the control receives
                    // its parameters.
                    aParams += "@newsId=0";
                    showItem(moduleName, aParams);
                    break;
                case "107":
                    moduleName = "correlation";
                    aParams += "@newsId=0@about=ZDSoft网站生成系统";
                    showItem(moduleName, aParams);
                    break;
                case "108":
                case "200"://文章翻顶   
                    // Decoration modules accept only integer parameter values; see beautifyItem.
                    beautifyItem(aParams);
                    break;
                case "112"://设为大字
                    moduleName = "set_font";
                    showItem(moduleName, aParams);
                    break;
                case "113"://打印
                    moduleName = "set_print";
                    showItem(moduleName, aParams);
                    break;
                case "114"://关闭窗口
                    moduleName = "set_close";
                    showItem(moduleName, aParams);
                    break;
                case "115"://自动滚屏
                    moduleName = "set_scroll";
                    showItem(moduleName, aParams);
                    break;
                case "116"://显示比例调整
                    moduleName = "set_zoom";
                    showItem(moduleName, aParams);
                    break;
            }
        }
        /// <summary>
        /// 简介：文章向前只能显示1条
        /// </summary>
        /// <param name="itemParameters"></param>
        /// <returns></returns>
        private void showLockStepNews(string itemParameters)
        {
            // Parameters are read by position, not by name: color, face, size, showType. Every @
            // segment must contain =, and there must be at least four segments, or the indexing
            // throws.
            string param = itemParameters.Trim(); //参数

            string[] edit_ItemParamNameValue = param.Split('@');//存储参数
            int lengths = edit_ItemParamNameValue.Length;

            string[] ItemParamName = new string[lengths];
            string[] ItemParamValue = new string[lengths];
            for (int i = 0; i < edit_ItemParamNameValue.Length; i++)
            {
                string[] st = edit_ItemParamNameValue[i].Split('=');
                ItemParamName[i] = st[0];
                ItemParamValue[i] = st[1];
            }
            string color = ItemParamValue[0];
            string face = ItemParamValue[1];
            string size = ItemParamValue[2];
            string showType = ItemParamValue[3];

            // Both the previous and the next link point back to the current request URL.
            string url = Request.Url.ToString();
            String itemHTML = string.Empty;
            switch (showType)
            {
                case "0":
                // Any showType other than 1 or 2, including 0, renders the two links side by side.
                default:
                    itemHTML = "<a href=\"" + url + "\" target=\"_self\" title=\"上一条新闻标题\"><font color=" + color + " face=" + face + " size=" + size + ">上一条</font></a>&nbsp;&nbsp;<a href=\"" + url + "\" target=\"_self\" title=\"下一条新闻标题\"><font color=" + color + " face=" + face + " size=" + size + ">下一条</font></a>";
                    break;
                case "1":
                    // Cell padding grows with font size: size 3 gives 3*4-8 = 4. The size must
                    // parse as an integer.
                    itemHTML = "<TABLE cellSpacing=0 cellPadding=" + (((Convert.ToInt32(size)) * 4) - 8) + " border=0><tr><td align=\"left\" valign='top'><a href=\"" + url + "\" target=\"_self\" title=\"上一条新闻标题\"><font color=" + color + " face=" + face + " size=" + size + ">上一条</font></a></td></tr><tr><td align=\"left\" valign='bottom' ><a href=\"" + url + "\" target=\"_self\" title=\"下一条新闻标题\"><font color=" + color + " face=" + face + " size=" + size + ">下一条</font></a></td></tr></table>";

                    break;
                case "2":
                    itemHTML = "<TABLE cellSpacing=0 cellPadding=" + (((Convert.ToInt32(size)) * 4) - 8) + " border=0><tr><td align=\"left\" valign='top'><font color=" + color + " face=" + face + " size=" + size + ">上一条：</font><a href=\"" + url + "\"target=\"_self\" title=\"上一条新闻标题\" ><font color=" + color + " face=" + face + " size=" + size + ">新闻标题</font></a></td></tr><ttr><td><font color=" + color + " face=" + face + " size=" + size + ">下一条：</font><a href=\"" + url + "\"target=\"_self\" title=\"下一条新闻标题\" ><font color=" + color + " face=" + face + " size=" + size + ">新闻标题</font></a></td></tr></table>";
                    break;

            }
            show(itemHTML);
        }
        /// <summary>
        ///作者、出处、浏览数、发表时间
        /// </summary>
        private void showFont(string str, string itemParameters)
        {
            // Uses the same positional parsing as showLockStepNews but reads only the first three
            // values: color, face, size.
            string param = itemParameters.Trim(); //参数

            string[] edit_ItemParamNameValue = param.Split('@');//存储参数
            int lengths = edit_ItemParamNameValue.Length;

            string[] ItemParamName = new string[lengths];
            string[] ItemParamValue = new string[lengths];
            for (int i = 0; i < edit_ItemParamNameValue.Length; i++)
            {
                string[] st = edit_ItemParamNameValue[i].Split('=');
                ItemParamName[i] = st[0];
                ItemParamValue[i] = st[1];
            }
            string color = ItemParamValue[0];
            string face = ItemParamValue[1];
            string size = ItemParamValue[2];
            // str is inserted as raw HTML, so the anchors built in LoadModule render as links.
            string itemHTML = "<font color=" + color + " face=" + face + " size=" + size + ">" + str.Trim() + "</font>";
            show(itemHTML);
        }
        private void showTitle(string title, string itemParameters)
        {
            string param = itemParameters.Trim(); //参数

            string[] edit_ItemParamNameValue = param.Split('@');//存储参数
            int lengths = edit_ItemParamNameValue.Length;

            string[] ItemParamName = new string[lengths];
            string[] ItemParamValue = new string[lengths];
            for (int i = 0; i < edit_ItemParamNameValue.Length; i++)
            {
                string[] st = edit_ItemParamNameValue[i].Split('=');
                ItemParamName[i] = st[0];
                ItemParamValue[i] = st[1];
            }

            // Positional values: width, color, face, size.
            string width = ItemParamValue[0];
            string color = ItemParamValue[1];
            string face = ItemParamValue[2];
            string size = ItemParamValue[3];
            // Cell height is 70 divided by size using integer division, so size 3 gives 23 and
            // size 0 throws DivideByZeroException.
            show("<TABLE cellSpacing=0 cellPadding=0 border=0  width=" + width + " > <TBODY> <TR><TD class='title' align=center height=" + 70 / Convert.ToInt32(size) + "> ");//图片
            string itemHTML = ("<font color=" + color + " face=" + face + " size=" + size + " >" + title.Trim() + "</font>");
            show(itemHTML);
            show("</TD></TR></TBODY></TABLE>");
        }

        /// <summary>
        /// 简介：加载内容模块
        /// </summary>
        /// <param name="item"></param>
        private void showItem(string item, string aParams)
        {
            const string rootDir = "./Module/";

            string ucName = rootDir + item + ".ascx";
            // Every module control must contain a TextBox with ID itemParameters. Otherwise
            // FindControl yields null and setting Text throws.
            Control ctl = Page.LoadControl(ucName);
            // The control is added to parent before ClientID is read, because ClientID depends on
            // the naming container the control sits in.
            parent.Controls.Add(ctl);
            string ctlName = ctl.ClientID.ToString();
            // Appends this control instance's ClientID as the id pair, so the parameter string
            // identifies the rendered control.
            aParams += "@id=" + ctlName;
            ((TextBox)(ctl.FindControl("itemParameters"))).Text = aParams;
        }
        private DataRow GetLayoutTemplate(int layoutTemplateId)
        {
            DataSet ds = new DataSet();
            GetData getData=new GetData();
            ds = getData.LayoutTemplateByPkId(layoutTemplateId);
            // Expects a table named table with at least one row, so an unknown id throws.
            DataRow _layoutTemplate = ds.Tables["table"].Rows[0];			
			return _layoutTemplate;
        }

        /// <summary>
        /// 简介：在布局中添加指定的控件
        /// </summary>
        /// <param name="code"></param>       
        protected void show(string code)
        {
            // LiteralControl writes the code unencoded, and controls render in the order they are
            // added.
            left.Controls.Add(new LiteralControl(code));
        }

        /// <summary>
        /// 判断从首页参数
        /// </summary>
        private int layoutTemplateId
        {
            get
            {
                try
                {
                    // Reads the first query-string value whatever its key. A missing or
                    // non-numeric value yields 0.
                    return Convert.ToInt32(Request.QueryString[0].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// 简介：装饰性功能块
        /// </summary>
        private void beautifyItem(string itemParameters)
        {

            // Every segment must be name=integer. Values are read by position as isArtDesign,
            // width, templateId, bigClassId and recorderNum, and a non-integer throws
            // FormatException.
            string param = itemParameters.Trim(); //参数

            string[] edit_ItemParamNameValue = param.Split('@');//存储参数
            int lengths = edit_ItemParamNameValue.Length;

            string[] ItemParamName = new string[lengths];
            int[] ItemParamValue = new int[lengths];
            for (int i = 0; i < edit_ItemParamNameValue.Length; i++)
            {
                string[] st = edit_ItemParamNameValue[i].Split('=');
                ItemParamName[i] = st[0];
                ItemParamValue[i] = Convert.ToInt32(st[1]);
            }
            // Overwrites the page-level isArtDesign that init set.
            this.isArtDesign = ItemParamValue[0];
            int width = ItemParamValue[1];         
            int templateId = ItemParamValue[2];
            int bigClassId = ItemParamValue[3];
            int recorderNum = ItemParamValue[4];

            // As a side effect, this also sets the inherited name field before artDesign runs.
            this.item = GetTemplateCodeByBigClassId(bigClassId);
            // Builds a new parameter string, for example
            // width=500@bigClassId=7@recorderNum=10@layoutTemplateId=0, and stores it in
            // itemParams before artDesign is called.
            itemParameters = "width=" + width + "@bigClassId=" + bigClassId + "@recorderNum=" + recorderNum + "@layoutTemplateId=" + layoutTemplateId;
            itemParams=itemParameters;
            artDesign(templateId, true);//装饰组件
            
            
            // A value of 1 takes the art-design output path; any other value loads the function
            // module.
            if (isArtDesign == 1)//艺术方案
            {
                string str= name;
                name = str;
                outTable();
            }
            else//功能模块
            {           
                loadMoudle();
            }
        }
        protected string GetTemplateCodeByBigClassId(int id)
        {           
            DataSet ds = new DataSet();
            GetData getData = new GetData();
            ds = getData.BigClassByPkId(id);
		
            DataRow table = ds.Tables["table"].Rows[0];			
            // Reads only the first row and throws if there is none. It stores the row's name in
            // the inherited name field and returns the trimmed code.
            name = table["name"].ToString();
            string template = table["code"].ToString().Trim();			
            return template;
        }
    }
}
