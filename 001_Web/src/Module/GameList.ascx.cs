/*
 * Renders a news list for one category as a DataGrid and fits each title into the width left after
 * the fixed parts of the row. getAparams reads a positional parameter string, GetCssName picks a
 * style name from the category, and init loads one page of news. For each row, init hides or
 * formats the date and department labels and subtracts their widths from Width. It then either
 * shows an HTML list title or truncates the plain title before appending flag images from
 * showFlag. All of this runs only on the first load.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using webBase;
using DataAccess;
using System.Drawing.Imaging;
using Image = System.Web.UI.WebControls.Image;

namespace web.Module
{
    public class GameList : ModuleBase
    {
        protected DataGrid newsGrid;
        protected HyperLink more;
        protected TextBox itemParameters;

        public string titlePic;
        public int Width;
        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        /// <summary>
        /// PageSize 0 means no paging: num records are fetched, and the more link may be shown.
        /// </summary>
        public int PageSize;
        public int layoutTemplateId;
        public int bigClassPkId;

        protected int releaseDateVar;//发布日期
        protected int releaseDepartmentVar;//发布部门
        protected int click;//点击量
        protected string newImageVar;//new标识
        protected Image Image1;
        protected string topImageVar;//top标识
        protected string topMoreInfoImageVar;//更多标识
        protected string hotImageVar;			//hot标识
        protected int userIntercept;//截取字数
        protected int interceptNums;//截取长度
        /// <summary>
        /// Style name taken from the category row, defaulting to "news".
        /// </summary>
        protected string gameCss;

        protected void Page_Load(object sender, EventArgs e)
        {

            if (!this.IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }
        }

        private void GetCssName()
        {
            GetData data = new GetData();
            DataSet ds = data.BigClassByPkId(bigClassPkId);
            // Column 7 of the first category row. A category with no rows throws here.
            gameCss = ds.Tables[0].Rows[0][7].ToString();
            if (gameCss.Trim() == string.Empty || gameCss.Trim() == null)
            {
                gameCss = "news";
            }
        }


        private void init()
        {
            // A non-empty flag picture shows grid column 0 and takes its width plus 6 from Width.
            titlePic = flagPic;
            newsGrid.Width = Width;
            Size image;
            if (titlePic != "")
            {
                image = GetPictureSize(titlePic);
                newsGrid.Columns[0].Visible = true;
                Width -= (image.Width) + 6;
            }
            GetData data = new GetData();
            DataSet ds = new DataSet();
            int page;
            // Example: PageSize 0 and num 8 fetch 8 rows of page CurrentPage, while PageSize 20
            // fetches 20.
            if (PageSize == 0)
            {
                page = num;
            }
            else
            {
                page = PageSize;
            }
            ds = data.NewsByBigClassIdAndpassed(GradeId, GateId, bigClassPkId, CurrentPage, page, 1);
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            newsGrid.DataSource = dv;
            newsGrid.DataBind();

            int i = 0;
            int count = dv.Count;

            // The more link appears only when exactly num rows came back without paging, a layout
            // template is set and a more image is configured. With fewer rows than num, it stays
            // hidden.
            if (count == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
            {
                more.Visible = true;
                more.Text = ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId + "";
            }
            string intactTitle, listTitle;
            int beautifyWidth;//见扩大文章排版宽度
            // This is the width after the flag-picture deduction. Each row starts from it and
            // subtracts its own parts, so one row's deductions never carry into the next.
            int currentWidth = this.Width;//保存文章列表的宽度
            foreach (DataGridItem item in newsGrid.Items)
            {
                Width = currentWidth;//恢复文章列表的宽度
                if (titlePic == "")
                {
                    ((Image)item.FindControl("pic")).Visible = false;
                }

                // Cell 9 equal to "1" selects the subheading as the title. Rows are matched to
                // grid items by index i, which holds because the view has no sort or filter.
                if (item.Cells[9].Text.Trim() == "1")
                {
                    intactTitle = ds.Tables["table"].Rows[i]["subheading"].ToString();
                }
                else
                {
                    intactTitle = ds.Tables["table"].Rows[i]["intactTitle"].ToString();

                }
                listTitle = ds.Tables["table"].Rows[i]["listTitle"].ToString();
                // Each visible extra (department, date, click count, flag images) takes its pixel
                // width plus 6 off the title's budget.
                if (releaseDepartmentVar == 1)
                {
                    ((Label)item.FindControl("depart")).Visible = true;
                    Width -= GetPixelOfString(((Label)item.FindControl("depart")).Text) + 6;
                }
                // releaseDateVar 0 hides the date. Any other value is passed to ConvertDate
                // together with the label text.
                if (releaseDateVar == 0)
                {
                    ((Label)(item.FindControl("time"))).Visible = false;
                }
                else
                {
                    ((Label)(item.FindControl("time"))).Text = ConvertDate(((Label)(item.FindControl("time"))).Text, releaseDateVar);
                    Width -= GetPixelOfString(((Label)(item.FindControl("time"))).Text) + 6;
                }
                beautifyWidth = 0;
                // Cell 6 equal to "1" uses the HTML list title as it is, with no truncation.
                if (item.Cells[6].Text.Trim() == "1")
                {
                    int index = -1;
                    // A title containing a marquee tag, in any letter case, gets neither the row
                    // picture nor flag images.
                    index = listTitle.ToLower().IndexOf("<marquee",0);
                    if (index != -1)
                    {
                        ((Image)item.FindControl("pic")).Visible = false;
                    }
                    else
                    {
                            string result = showFlag(Convert.ToInt32(item.Cells[4].Text.Trim()), Convert.ToDateTime(item.Cells[5].Text.Trim()), Convert.ToInt32(item.Cells[2].Text.Trim()), ref beautifyWidth);
                            listTitle += result; 
                    }
                    if (click == 1)
                    {
                        Width -= GetPixelOfString(item.Cells[2].Text) + 6;
                        listTitle = listTitle + " <font color='#cc0000'>" + item.Cells[2].Text + "</font>";
                    }
                    listTitle = Regex.Replace(listTitle, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + item.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    listTitle = Regex.Replace(listTitle, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + item.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    listTitle = Regex.Replace(listTitle, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + item.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    ((HyperLink)item.FindControl("intactTitle")).NavigateUrl = "";
                    ((HyperLink)item.FindControl("intactTitle")).Text = listTitle;

                    // Width is kept at 30 or more.
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                }
                else
                {
                    if (click == 1)
                    {
                        Width -= GetPixelOfString(item.Cells[2].Text) + 6;
                    }
                    // Flags are built before truncation so their width comes off the budget first.
                    // They are appended only after truncation, so their markup is never cut.
                    string result = showFlag(Convert.ToInt32(item.Cells[4].Text.Trim()), Convert.ToDateTime(item.Cells[5].Text.Trim()), Convert.ToInt32(item.Cells[2].Text.Trim()), ref beautifyWidth);
                    Width -= beautifyWidth;
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                    // userIntercept 1 cuts by character count; for example, interceptNums 10 and a
                    // 14-character title give the first 10 characters plus "...". Otherwise
                    // GetSubString is given Width minus 6.
                    if (userIntercept == 1)
                    {
                        if (intactTitle.Length > interceptNums)
                        {
                            intactTitle = intactTitle.Substring(0, interceptNums) + "...";
                        }
                    }
                    else
                    {
                        intactTitle = GetSubString(intactTitle, Width - 6);
                    }

                    if (click == 1)
                    {
                        intactTitle = intactTitle + " <font color='#cc0000'>" + item.Cells[2].Text + "</font>";
                    }
                    ((HyperLink)item.FindControl("intactTitle")).ToolTip = ((HyperLink)item.FindControl("intactTitle")).Text;
                    // The tooltip above is taken from the link text bound by the grid, before the
                    // next line replaces it.
                    intactTitle += result;
                    ((HyperLink)item.FindControl("intactTitle")).Text = intactTitle;
                    // Config.newsOpenMode 1 opens articles in a new window; any other value opens
                    // them in the same one.
                    if (Config.newsOpenMode == 1)
                    {
                        ((HyperLink)item.FindControl("intactTitle")).Target = "_blank";
                    }
                    else
                    {
                        ((HyperLink)item.FindControl("intactTitle")).Target = "_self";
                    }
                }
                // i advances with every grid item, so it stays aligned with the table rows.
                i++;
            }
        }

        /// <summary>
        /// Builds flag image markup in the order new, top, hot and adds each image's width plus 6
        /// to beautifyWidth. The new flag assigns rather than adds, which matches the callers
        /// passing 0. Inside this method, the click parameter hides the field of the same name and
        /// holds the item's click count.
        /// </summary>
        private string showFlag(int isTop, DateTime date, int click, ref int beautifyWidth)
        {
            string result = string.Empty;

            System.TimeSpan ts = DateTime.Now - date; //时间间隔

            // The item's age must be above zero and within Config.showNewHours. For example, with
            // 24, an item from 5 hours ago gets the new image, and a future-dated one does not.
            if (ts.TotalHours > 0 && ts.TotalHours <= System.Convert.ToDouble(Config.showNewHours) && newImageVar != "") //是否new标记！（时间内）
            {
                result = "<img src=" + PathPrefix + "images/subject/newImage/" + newImageVar + " border=0>";
                beautifyWidth = GetPictureSize(PathPrefix + "images/subject/newImage/" + newImageVar).Width + 6;
            }

            if (isTop == 1 && topImageVar != "") //是否置顶
            {
                beautifyWidth += GetPictureSize(PathPrefix + "images/subject/topImage/" + topImageVar).Width + 6;
                result = result + "<img src=" + PathPrefix + (@"images/subject/topImage/" + topImageVar) + " border=0>";
            }
            if (click >= Config.showHotClick && hotImageVar != "")		//是否推荐，click数大于规定的数时显示
            {
                beautifyWidth += GetPictureSize(PathPrefix + "images/subject/hotImage/" + hotImageVar).Width + 6;
                result = result + "<img src=" + PathPrefix + (@"images/subject/hotImage/" + hotImageVar) + " border=0>";
            }
            return result;
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before the base OnInit.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion
        /// <summary>
        /// Values are read by position and keys are ignored, so at least 18 segments are needed.
        /// Slot 13 is not read; in the string ColumnList builds, that slot is id={0}, and slot 14
        /// there is bottomMoreInfoImageVar, which is read here as topMoreInfoImageVar. Text after a
        /// second '=' in a segment is dropped.
        /// </summary>
        private void getAparams()
        {
            String aParams = itemParameters.Text.Trim();
            String[] params1 = aParams.Split('@');

            int length = params1.Length;
            String[] key = new String[length], value = new String[length];

            for (int i = 0; i < params1.Length; i++)
            {
                string[] keyAndvalue = params1[i].Split('=');
                key[i] = keyAndvalue[0];
                value[i] = keyAndvalue[1];
            }
            Width = Convert.ToInt32(value[0]);
            bigClassPkId = Convert.ToInt32(value[1]);
            num = Convert.ToInt32(value[2]);
            layoutTemplateId = Convert.ToInt32(value[3]);
            flagPic = value[4];
            // The background image is stored as a full path under the centerMiddleBackImage
            // folder.
            BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + value[5];
            CurrentPage = Convert.ToInt32(value[6]);
            PageSize = Convert.ToInt32(value[7]);
            releaseDateVar = Convert.ToInt32(value[8]);
            releaseDepartmentVar = Convert.ToInt32(value[9]);
            click = Convert.ToInt32(value[10]);
            newImageVar = value[11];
            topImageVar = value[12];
            topMoreInfoImageVar = value[14];
            hotImageVar = value[15];
            userIntercept = Convert.ToInt32(value[16]);
            interceptNums = Convert.ToInt32(value[17]);
        }
    }
}
