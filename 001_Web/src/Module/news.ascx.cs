/*
 * Renders one page of approved news items for a category as a DataGrid user control, fitting each
 * title into the configured width. On the first load, getAparams fills the shared settings fields
 * and GetCssName picks the CSS class. init then queries and binds the items, walks the grid items
 * alongside the source table rows, and sets badges, dates, departments, click counts and title
 * text for each. Width works as a running budget: each row starts from the width left after the
 * title picture and loses the measured width of every extra element before the title is cut to
 * fit. GetNewListTitle strips tags so that HTML titles can be measured.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;

namespace web.Module
{
    public class news : ModuleBase
    {
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        public string titlePic;
        public int Width;

        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int PageSize;
        public int layoutTemplateId;
        public int bigClassPkId;
        protected int releaseDateVar;
        protected int releaseDepartmentVar;
        protected int click;
        protected string newImageVar;
        protected System.Web.UI.WebControls.Image Image1;
        protected string topImageVar;
        protected string topMoreInfoImageVar;
        protected string hotImageVar;
        protected int userIntercept;
        protected int interceptNums;
        protected string type;
        protected string newListTitle;
        protected string newsCss;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {

                // Settings must be parsed first, because GetCssName and init read the fields
                // getAparams fills.
                getAparams();              
                GetCssName();
                init();
            }
        }
        private void GetCssName()
        {
            GetData d = new GetData();
            DataSet ds = d.BigClassByPkId(bigClassPkId);
            // Column 7 of the category row gives the CSS class, and a blank value falls back to
            // "news".
            this.newsCss = ds.Tables[0].Rows[0][7].ToString();
            if (this.newsCss.Trim() == string.Empty || this.newsCss.Trim() == null)
            {
                newsCss = "news";
            }


        }
        private void init()
        {

            titlePic = flagPic;

            newsGrid.Width = Width;
            Size s;
            if (titlePic != "")
            {
                s = GetPictureSize(titlePic);
                // With a title picture, grid column 0 is shown and the budget shrinks by the
                // picture width plus 6.
                newsGrid.Columns[0].Visible = true;
                Width = Width - s.Width - 6;
            }

            GetData test = new GetData();
            DataSet dataset = new DataSet();
            int pagesize;
            // A PageSize of 0 means paging is off and num rows are requested.
            if (PageSize == 0)
                pagesize = num;
            else
                pagesize = PageSize;

            dataset = test.NewsByBigClassIdAndpassed(GradeId, -1, bigClassPkId, CurrentPage, pagesize, 1);
            DataView dataview = new DataView();
            dataview.Table = dataset.Tables["table"];
            newsGrid.DataSource = dataview;
            newsGrid.DataBind();
            int dataGridRowIndex = 0;

            int num1 = dataview.Count;

            // The more link appears only when the page came back full (num rows), paging is off, a
            // layout is set and a more image is configured. It points to moreInfo.aspx with the
            // layout and category.
            if (num1 == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
            {
                more.Visible = true;
                more.Text = ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
            }

            string NewsPkId = null;
            // Width1 keeps the budget left after the picture, so each row can restart from it at
            // the top of the loop.
            int Width1 = Width;
            // dataGridRowIndex walks the table rows in step with the grid items. This holds only
            // while the grid shows every table row in the same order.
            foreach (DataGridItem dgi in newsGrid.Items)
            {
                NewsPkId = "";

                ////判断有没有最新页面
                DateTime intactTitleIssueTime = Convert.ToDateTime(dgi.Cells[5].Text.Trim());
                TimeSpan timeSpacetemp = DateTime.Now - intactTitleIssueTime;

                // Items dated in the past and within showNewHours get " laTest" appended to the
                // link's existing CssClass; NewsPkId holds only that class string.
                if (timeSpacetemp.TotalHours > 0 && timeSpacetemp.TotalHours <= Convert.ToDouble(webBase.Config.showNewHours) )
                {
                    NewsPkId = ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).CssClass;
                    ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).CssClass = NewsPkId +" laTest";
                }



                Width = Width1;

                if (titlePic == "")
                {

                    ((System.Web.UI.WebControls.Image)dgi.FindControl("pic")).Visible = false;
                }
                string displayTitle;
                // When cell 9 is "1" the subheading is the displayed title; otherwise the full
                // title is used.
                if (dgi.Cells[9].Text.Trim() == "1")
                {
                    displayTitle = dataset.Tables["table"].Rows[dataGridRowIndex]["subheading"].ToString();
                }
                else
                {
                    displayTitle = dataset.Tables["table"].Rows[dataGridRowIndex]["intactTitle"].ToString();

                }

                string listTitle = dataset.Tables["table"].Rows[dataGridRowIndex]["listTitle"].ToString().Trim();


                if (releaseDepartmentVar == 1)
                {
                    ((System.Web.UI.WebControls.Label)dgi.FindControl("depart")).Visible = true;
                    // Each shown label takes its measured width plus 6 from the budget, e.g. 274
                    // minus a 60-pixel department leaves 208.
                    Width -= GetPixelOfString(((System.Web.UI.WebControls.Label)dgi.FindControl("depart")).Text) + 6;
                }

                // A releaseDateVar of 0 hides the date. Any other value is passed to ConvertDate
                // with the date text, and the result's width plus 6 comes off the budget.
                if (releaseDateVar == 0)
                {
                    ((System.Web.UI.WebControls.Label)dgi.FindControl("time")).Visible = false;
                }
                else
                {
                    ((System.Web.UI.WebControls.Label)dgi.FindControl("time")).Text = ConvertDate(((System.Web.UI.WebControls.Label)dgi.FindControl("time")).Text, releaseDateVar);
                    Width -= GetPixelOfString(((System.Web.UI.WebControls.Label)dgi.FindControl("time")).Text) + 6;
                }
                int beautifyWidth = 0;

                // When cell 6 is "1", the row's listTitle is HTML shown as is, and its link's
                // NavigateUrl is later cleared. Other rows show the plain title, cut to fit.
                if (dgi.Cells[6].Text.Trim() == "1")
                {
                    int num2 = -1;
                    // Titles containing a marquee tag get no picture and no badges.
                    num2 = listTitle.ToLower().IndexOf("<marquee", 0);
                    if (num2 != -1)
                    {
                        ((System.Web.UI.WebControls.Image)dgi.FindControl("pic")).Visible = false;
                    }
                    else
                    {
                        // Cells 4, 5 and 2 supply the top flag, issue time and click count for the
                        // badges.
                        string sFlag = this.showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()), Convert.ToDateTime(dgi.Cells[5].Text.Trim()), Convert.ToInt32(dgi.Cells[2].Text.Trim()), ref beautifyWidth);
                        this.Width -= beautifyWidth;
                        ((System.Web.UI.WebControls.Label)dgi.FindControl("lbFlag")).Text = sFlag;

                    }
                    if (click == 1)
                    {
                        Width = Width - GetPixelOfString(dgi.Cells[2].Text.Trim()) - 6;
                        // The click count is appended in red after its width has already come off
                        // the budget.
                        listTitle = listTitle + " <font color='#cc0000'>" + dgi.Cells[2].Text.Trim() + "</font>";

                    }
                    listTitle = System.Text.RegularExpressions.Regex.Replace(listTitle, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    listTitle = System.Text.RegularExpressions.Regex.Replace(listTitle, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    listTitle = System.Text.RegularExpressions.Regex.Replace(listTitle, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                    if (listTitle != "" && listTitle != null)
                    {
                        // A title without tags is measured directly. If its width is under
                        // interceptNums, the div is exactly as wide as the text; otherwise the
                        // text is first passed to GetSubString with the budget minus 6.
                        if (listTitle.IndexOf('<') < 0)
                        {




                            if (GetPixelOfString(listTitle) < interceptNums)
                            {
                                listTitle = "<div style=\"width:" + GetPixelOfString(listTitle) + "px; text-align:left; overflow:hidden;float:left; text-overflow:ellipsis; white-space:nowrap;\">" + listTitle + "</div>";
                            }
                            else
                            {

                                listTitle = this.GetSubString(listTitle, this.Width - 6);
                                listTitle = "<div style=\"width:" + GetPixelOfString(listTitle) + "px; text-align:left; overflow:hidden;float:left; text-overflow:ellipsis; white-space:nowrap;\">" + listTitle + "</div>";
                            }


                        }
                        else
                        {

                            // For HTML titles, the tag-free text in newListTitle decides the div
                            // width, but the div still holds the full HTML listTitle.
                            GetNewListTitle(listTitle);
                            if (GetPixelOfString(newListTitle) < interceptNums)
                            {
                                listTitle = "<div style=\"width:" + GetPixelOfString(newListTitle) + "px; text-align:left; overflow:hidden;float:left; text-overflow:ellipsis; white-space:nowrap;\">" + listTitle + "</div>";
                            }
                            else
                            {
                                newListTitle = this.GetSubString(newListTitle, this.Width - 6);
                                listTitle = "<div style=\"width:" + GetPixelOfString(newListTitle) + "px; text-align:left; overflow:hidden;float:left; text-overflow:ellipsis; white-space:nowrap;\">" + listTitle + "</div>";
                            }
                        }
                    }
                    ((HyperLink)dgi.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)dgi.FindControl("intactTitle")).Text = listTitle;
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                }
                else
                {
                    if (click == 1)
                    {
                        Width = Width - GetPixelOfString(dgi.Cells[2].Text) - 6;
                    }
                    string sFlag = this.showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()), Convert.ToDateTime(dgi.Cells[5].Text.Trim()), Convert.ToInt32(dgi.Cells[2].Text.Trim()), ref beautifyWidth);
                    this.Width -= beautifyWidth;
                    // The budget is floored at 30 before the title is cut, so GetSubString is
                    // never given less than 24 (30 - 6).
                    if (Width < 30)
                    {
                        Width = 30;
                    }


                    if (userIntercept == 1)
                    {

                        // With userIntercept 1 the cut is by characters: a 15-character title with
                        // interceptNums 10 becomes its first 10 characters plus "...". Otherwise
                        // the remaining budget decides the cut.
                        if (displayTitle.Length > interceptNums)
                        {
                            displayTitle = displayTitle.Substring(0, interceptNums) + "...";
                        }
                    }
                    else
                    {
                        displayTitle = GetSubString(displayTitle, Width - 6);
                    }

                    if (click == 1)
                    {
                        // The click count is added after cutting, so it is never cut off itself.
                        displayTitle = displayTitle + " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
                    }


                    // With IsShowinfo, the tooltip lists publish time, author and visit count.
                    // Otherwise it copies the link's Text, read before displayTitle is assigned
                    // below, so it holds the bound text rather than the cut title.
                    if (webBase.Config.IsShowinfo)
                    {
                        ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).ToolTip = "发表时间：" + dgi.Cells[5].Text.Trim() + "  作者：" + dataset.Tables["table"].Rows[dataGridRowIndex]["Author"].ToString() + "  访问次数：" + dgi.Cells[2].Text.Trim();
                    }
                    else
                    {

                        ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).ToolTip = ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Text;
                    }
                    ((System.Web.UI.WebControls.Label)dgi.FindControl("lbFlag")).Text = sFlag;
                    ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Text = displayTitle;

                    // A newsOpenMode of 1 opens the item in a new window; any other value opens it
                    // in the same window.
                    if (webBase.Config.newsOpenMode == 1)
                    {
                        ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Target = "_blank";
                    }
                    else
                    {
                        ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Target = "_self";
                    }


                }
                // Advanced at the end of every item in both branches, so it stays aligned with the
                // grid.
                dataGridRowIndex++;
            }
        }

        /// <summary>
        /// Same badge logic as the download list. The new badge sets beautifyWidth while the top
        /// and hot badges add to it, and the caller subtracts the total from Width.
        /// </summary>
        private string showFlag(int isTop, DateTime date, int click, ref int beautifyWidth)
        {
            string flag = string.Empty;
            TimeSpan temp = DateTime.Now - date;

            if (temp.TotalHours > 0 && temp.TotalHours <= Convert.ToDouble(webBase.Config.showNewHours) && newImageVar != "")
            {
                flag = "<img src=" + PathPrefix + "images/subject/newImage/" + newImageVar + " border=0>";
                beautifyWidth = GetPictureSize(PathPrefix + "images/subject/newImage/" + newImageVar).Width + 6;
            }

            if (isTop == 1 && topImageVar != "")
            {
                beautifyWidth += GetPictureSize(PathPrefix + "images/subject/topImage/" + topImageVar).Width + 6;
                flag = flag + "<img src=" + PathPrefix + "images/subject/topImage/" + topImageVar + " border=0>";
            }
            if (click >= Config.showHotClick && hotImageVar != "")
            {
                beautifyWidth += GetPictureSize(PathPrefix + "images/subject/hotImage/" + hotImageVar).Width + 6;
                flag = flag + "<img src=" + PathPrefix + "images/subject/hotImage/" +
                    hotImageVar + " border=0>";
            }

            return flag;

        }
         override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }
        private void getAparams()
        {
            string[] aparam;
            string[] names, values;
            string s;
            s = itemParameters.Text.Trim();
            // Uses the same positional name=value format; at least 18 pairs are needed because
            // values[17] is read.
            aparam = s.Split('@');
            int length = aparam.Length;

            // 宣告 StringName[] 的大小
            names = new string[length];
            // 宣告 StringPart[] 的大小
            values = new string[length];

            // 利用 for 迴圈將等號前後的值，分別存入宣告好的陣列內
            for (int i = 0; i < aparam.Length; i++)
            {
                string s1 = aparam[i];
                string[] sa1 = s1.Split('=');
                names[i] = sa1[0];
                values[i] = sa1[1];
            }

            Width = Convert.ToInt32(values[0]);
            bigClassPkId = Convert.ToInt32(values[1]);
            num = Convert.ToInt32(values[2]);
            layoutTemplateId = Convert.ToInt32(values[3]);
            flagPic = values[4];
            BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + values[5];
            CurrentPage = Convert.ToInt32(values[6]);
            PageSize = Convert.ToInt32(values[7]);
            releaseDateVar = Convert.ToInt32(values[8]);
            releaseDepartmentVar = Convert.ToInt32(values[9]);
            click = Convert.ToInt32(values[10]);
            newImageVar = values[11];
            topImageVar = values[12];
            topMoreInfoImageVar = values[14];
            hotImageVar = values[15];
            userIntercept = Convert.ToInt32(values[16]);
            interceptNums = Convert.ToInt32(values[17]);

        }
        protected string GetCss(int num)
        {

            // Yields a class token with a leading space, so it can be appended to other classes;
            // e.g. newsCss "news" and num 2 give " news_2".
            string css = " " + this.newsCss + "_" + num.ToString();
            return css;

        }
        private int startIndex;
        private int endIndex;
        private string startListTitle;
        private string endListTitle;
        /// <summary>
        /// startIndex through result are instance fields shared by every call of GetNewListTitle,
        /// including its recursive calls. result starts true, and nothing here sets it back.
        /// </summary>
        bool result = true;
        /// <summary>
        /// Removes each "&lt;...&gt;" span in turn and leaves the text in newListTitle. A '&lt;'
        /// with no '&gt;' after it ends the cut and stays in the text.
        /// </summary>
        public   void GetNewListTitle(string title)
        {
            while (title.IndexOf('<') > -1)
            {
                startIndex = title.IndexOf('<');
                endIndex = title.IndexOf('>', startIndex);
                if (endIndex < 0)
                {
                    break;
                }
                startListTitle = title.Substring(0, startIndex);
                // Keeps Length - 1 - endIndex characters from endIndex + 1. For "Hi</b>x", with
                // '>' at 5, that is 7 - 1 - 5 = 1 character, "x".
                endListTitle = title.Substring(endIndex + 1, title.Length - 1 - endIndex);
                title = (startListTitle + endListTitle).ToString();

                if (title.IndexOf('<') == -1)
                {
                    // Once no '<' remains, result becomes false and the loop ends; because result
                    // is a field, later calls skip the recursive step.
                    result = false;
                    break;
                }
                // While result is true and tags remain, the shortened title goes to a nested call
                // that writes its own newListTitle. The outer loop then continues on its own copy
                // and writes last. E.g. with "<b>Hi</b>", the outer pass leaves "Hi</b>" and the
                // nested call reaches "Hi" and sets result false. The outer loop then also reaches
                // "Hi".
                if (result)
                {
                    GetNewListTitle(title);
                }
            }
            newListTitle = title;
        }
    }
}
