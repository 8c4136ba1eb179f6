/*
 * Renders one news column as a DataGrid of linked titles, sized to fit a pixel width and decorated
 * with optional date, department, click count and flag images. On first load, getAparams unpacks
 * the settings string from itemParameters into the public and protected fields. GetCssName and
 * init then read the big class chosen there, so getAparams must run first. init binds the news
 * rows and walks each grid item, starting from the configured Width and subtracting the pixels
 * used by every extra element, so the title gets what is left. showFlag builds the new, top and
 * hot image markup and reports the width that markup takes.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using DataAccess;
using webBase;
using System.Text.RegularExpressions;


namespace web.Module
{

    public class newsSummary : ModuleBase
    {
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.WebControls.TextBox itemParameters;

        /// <summary>
        /// Copied from flagPic in init; when non-empty, the first grid column is shown and the
        /// picture's width is taken out of Width.
        /// </summary>
        public string titlePic;
        /// <summary>
        /// Starts as the configured total width; init reuses it as the pixel width still left for a
        /// title, reducing it per row and resetting it from a saved copy at the start of each row.
        /// </summary>
        public int Width;
        /// <summary>
        /// Number of rows to fetch when PageSize is 0; also compared with the bound count to decide
        /// whether to show the more link.
        /// </summary>
        public int num;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int PageSize;
        public int layoutTemplateId;
        public int bigClassPkId;
        /// <summary>
        /// 0 hides the time label; any other value is passed to ConvertDate as the display mode.
        /// </summary>
        protected int releaseDateVar;
        protected int releaseDepartmentVar;
       
        /// <summary>
        /// 1 appends each item's click count in red after the title and reserves its pixel width.
        /// </summary>
        protected int click;
        protected string newImageVar;
        protected System.Web.UI.WebControls.Image Image1;
        protected string topImageVar;
        protected string topMoreInfoImageVar;
        protected string hotImageVar;
        /// <summary>
        /// 1 cuts titles to interceptNums characters; any other value cuts them by pixel width.
        /// </summary>
        protected int userIntercept;
        protected int interceptNums; 
        protected string _className;

        protected string newsCss;

        protected void Page_Load(object sender, System.EventArgs e)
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
            GetData getData = new GetData();

            // Column 7 of the first row of the class record holds the style name; an empty class
            // result would throw here.
            DataSet ds = getData.BigClassByPkId(bigClassPkId);
            newsCss = ds.Tables[0].Rows[0][7].ToString();

            // A blank or whitespace-only style name falls back to "news".
            if (newsCss.Trim() == string.Empty || newsCss.Trim() == null)
            {
                newsCss = "news";
            }

        }

        private void init()
        {

            titlePic = flagPic;
            // The grid keeps the full configured width; only the text budget in Width shrinks. For
            // example, Width 400 with a 20 px title picture leaves 400 - 20 - 6 = 374.
            this.newsGrid.Width = this.Width;
            Size s;
            if (titlePic != "")
            {
                s = GetPictureSize(titlePic);
                this.newsGrid.Columns[0].Visible = true;
                this.Width = this.Width - s.Width - 6;
            }

            GetData getData = new GetData();
            DataSet command = new DataSet();
            int size;
            // A PageSize of 0 means the summary view, which fetches num rows; otherwise PageSize
            // rows are fetched.
            if (PageSize == 0)
            {
                size = num;
            }
            else
            {
                size = PageSize;
            }
            DataSet ds = new DataSet();
            try
            {
                ds = new GetData().BigClassByPkId(bigClassPkId);
                ClassName = ds.Tables[0].Rows[0]["name"].ToString();
            }
            catch (Exception)
            {
                ClassName = "";
            }

            string strid="";

            // Only these four class names map to a pipe-delimited id list for the query; any other
            // name sends an empty list.
            switch (ClassName)
            {
               case "江北教育动态栏目":
                    strid = "|112|217|";
                    break;
                case "教育局通知文件栏目":
                    strid = "|210|273|359|";
                    break;
                case "教育教研信息栏目":
                    strid = "|211|213|212|214|266519|";
                    break;
                case "教育党建信息栏目":
                    strid = "|266585|266586|266587|";
                    break;

            }
            command = getData.NewsByBigClassIds(strid, size);
           
          

            DataView myDataView = new DataView();
            myDataView.Table = command.Tables["table"];

            newsGrid.DataSource = myDataView;
            newsGrid.DataBind();

            int nr;
        
            // The more link appears only when the summary view came back full (count equals num),
            // a layout template is set and a more-info image is configured.
            int count = Convert.ToInt32(myDataView.Count);

            nr = 0;
           

            //如果处于显示更多栏目记录页，则不显示更多按钮
            if (count == num && PageSize == 0)
            {
                if (layoutTemplateId != 0)
                {
                    if (topMoreInfoImageVar != "")
                    {
                        more.Visible = true;
                        more.Text = ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                        more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
                    }
                }
            }

            int oldWidth = Width;
            // Grid items and table rows are walked in step through nr, so row nr of the data set
            // must belong to the current item.
            foreach (DataGridItem dgi in newsGrid.Items)
            {
                string if_s;
                string title;
                this.Width = oldWidth;

                if (titlePic == "")
                {
                    System.Web.UI.WebControls.Image im = (System.Web.UI.WebControls.Image)dgi.FindControl("pic");
                    im.Visible = false;
                }

                // Cell 9 chooses the link text: "1" takes the subheading, anything else takes the
                // full title.
                if (dgi.Cells[9].Text.Trim() == "1")
                {
                    if_s = command.Tables["table"].Rows[nr]["subheading"].ToString();
                }
                else
                {
                    if_s = command.Tables["table"].Rows[nr]["intactTitle"].ToString();
                }
                title = command.Tables["table"].Rows[nr]["listTitle"].ToString();

                if (releaseDepartmentVar == 1)
                {
                    ((Label)dgi.FindControl("depart")).Visible = true;
                    // Each visible extra element takes its measured text width plus a 6 px gap.
                    // For example, 374 left and a department label measuring 48 px leaves 374 - 48
                    // - 6 = 320.
                    this.Width = this.Width - this.GetPixelOfString(((Label)dgi.FindControl("depart")).Text) - 6;
                }
                if (releaseDateVar == 0)
                {
                    ((Label)dgi.FindControl("time")).Visible = false;
                }
                else
                {
                    ((Label)dgi.FindControl("time")).Text = this.ConvertDate(((Label)dgi.FindControl("time")).Text, releaseDateVar);
                    this.Width = this.Width - this.GetPixelOfString(((Label)dgi.FindControl("time")).Text) - 6;
                }

                int flagWidth = 0;
                // Cell 6 set to "1" treats listTitle as ready-made HTML shown whole in a clipping
                // div; other rows get the plain title, cut to fit.
                if (dgi.Cells[6].Text.Trim() == "1")
                {
                    int i = -1;
                    // A title containing a marquee tag hides the picture and gets no flag images.
                    i = title.ToLower().IndexOf("<marquee", 0);
                    if (i != -1)
                    {
                        ((System.Web.UI.WebControls.Image)dgi.FindControl("pic")).Visible = false;
                    }
                    else
                    {
                        // The cell arguments are the top marker (4), the release time (5) and the
                        // click count (2).
                        string flagTitle = this.showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()), Convert.ToDateTime(dgi.Cells[5].Text.Trim()), Convert.ToInt32(dgi.Cells[2].Text.Trim()), ref flagWidth);
                        ((Label)dgi.FindControl("lbFlag")).Text = flagTitle;
                    }
                    if (this.click == 1)
                    {
                        this.Width = this.Width - this.GetPixelOfString(dgi.Cells[2].Text) - 6;
                        title = title + " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
                    }

                   
                    title = Regex.Replace(title, "http://currenturl/", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    title = Regex.Replace(title, "http://currenturl", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);
                    title = Regex.Replace(title, "currenturl", PathPrefix + "newsinfo.aspx?pkId=" + dgi.Cells[7].Text.Trim(), RegexOptions.IgnoreCase);

                    if (title != "" && title != null)
                    {
                        // The div fixes the width to the remaining pixels and lets the browser
                        // clip overflow with an ellipsis rather than wrap.
                        title = "<div style=\"width:" + this.Width + "px; text-align:left; overflow:hidden; text-overflow:ellipsis; white-space:nowrap;\">" + title + "</div>";
                    }
                    ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).NavigateUrl = "";
                    ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Text = title;
                  
                    //强制最小宽度为30，防止部分浏览器异常处理
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                }
                else
                {
                    if (this.click == 1)
                    {
                        this.Width = this.Width - GetPixelOfString(dgi.Cells[2].Text) - 6;
                    }

                    String flagTitle = this.showFlag(Convert.ToInt32(dgi.Cells[4].Text.Trim()), Convert.ToDateTime(dgi.Cells[5].Text.Trim()), Convert.ToInt32(dgi.Cells[2].Text.Trim()), ref flagWidth);
                    // Only this branch subtracts the flag images' width, because here the images
                    // sit beside text that is cut to fit.
                    this.Width -= flagWidth;
                    //强制最小宽度为30，防止部分浏览器异常处理
                    if (Width < 30)
                    {
                        Width = 30;
                    }
                    if (userIntercept == 1)
                    {
                        // For example, interceptNums 10 and a 15-character title give its first 10
                        // characters followed by "...".
                        if (if_s.Length > interceptNums)
                        {
                            if_s = if_s.Substring(0, interceptNums) + "...";
                        }
                    }
                    else
                    {
                        // Pixel-based cut with a 6 px margin; the clamp above keeps the width
                        // passed here at least 24.
                        if_s = GetSubString(if_s, Width - 6);
                    }

                    if (this.click == 1)
                    {
                        if_s = if_s + " <font color='#cc0000'>" + dgi.Cells[2].Text + "</font>";
                    }

                    ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).ToolTip = ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Text;
                    ((Label)dgi.FindControl("lbFlag")).Text = flagTitle;
                    ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Text = if_s;
                    // Config.newsOpenMode 1 opens articles in a new window; any other value opens
                    // them in the same one.
                    if (Config.newsOpenMode == 1)
                    {
                        ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Target = "_blank";
                    }
                    else
                    {
                        ((System.Web.UI.WebControls.HyperLink)dgi.FindControl("intactTitle")).Target = "_self";
                    }
                }
                // Advances to the table row that matches the next grid item.
                nr++;
            }

        }

        /// <summary>
        /// Returns image markup for the new, top and hot conditions, in that order, and adds each
        /// image's width plus 6 to beautifyWidth. The new image assigns rather than adds, which is
        /// the same as adding because callers pass in 0. For example, a 24 px new image and a 20 px
        /// top image give 30 + 26 = 56.
        /// </summary>
        private string showFlag(int isTop, DateTime date, int click, ref int beautifyWidth)
        {
            string title = string.Empty;
            TimeSpan ts = DateTime.Now - date;

            // Only items released within the last Config.showNewHours hours count as new. A
            // release time in the future gives a negative span and no new image.
            if (ts.TotalHours > 0 && ts.TotalHours <= Convert.ToDouble(Config.showNewHours) && this.newImageVar != "")
            {
                title = "<img src=" + this.PathPrefix + "images/subject/newImage/" + this.newImageVar + " border=0>";
                beautifyWidth = this.GetPictureSize(PathPrefix + "images/subject/newImage/" + this.newImageVar).Width + 6;
            }

            if (isTop == 1 && this.topImageVar != "")
            {
                beautifyWidth = beautifyWidth + this.GetPictureSize(PathPrefix + "images/subject/topImage/" + this.topImageVar).Width + 6;
                title = title + "<img src=" + this.PathPrefix + "images/subject/topImage/" + this.topImageVar + " border=0>";
            }

            // Hot means the click count reached Config.showHotClick and a hot image is configured.
            if (click >= Config.showHotClick && this.hotImageVar != "")
            {
                beautifyWidth = beautifyWidth + this.GetPictureSize(PathPrefix + "images/subject/hotImage/" + this.hotImageVar).Width + 6;
                title = title + "<img src=" + this.PathPrefix + "images/subject/hotImage/" + this.hotImageVar + " border=0>";
            }

            return title;
        }

        #region Web Form 设计器生成的代码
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
        /// <summary>
        /// Splits the settings on '@' into name=value pairs and assigns the values by position.
        /// There must be at least 18 pairs, each containing '=', or indexing throws. The value at
        /// position 13 is not read.
        /// </summary>
        private void getAparams()
        {
            string pa = itemParameters.Text.Trim();

            String[] itemnames = pa.Split('@');
            Int32 nums = itemnames.Length;
            String[] tempvalue = new String[nums];
            String[] tempname = new String[nums];

            for (int i = 0; i < itemnames.Length; i++)
            {
                String tempitem = itemnames[i];
                String[] nameif_s = tempitem.Split('=');
                tempname[i] = nameif_s[0];
                tempvalue[i] = nameif_s[1];
            }

            this.Width = Convert.ToInt32(tempvalue[0]);
            this.bigClassPkId = Convert.ToInt32(tempvalue[1]);
            num = Convert.ToInt32(tempvalue[2]);
            layoutTemplateId = Convert.ToInt32(tempvalue[3]);
            flagPic = tempvalue[4];
            // The background image is stored as a full path under the site prefix, not as the bare
            // file name.
            this.BgPic = PathPrefix + "images/subject/centerMiddleBackImage/" + tempvalue[5];
            CurrentPage = Convert.ToInt32(tempvalue[6]);
            PageSize = Convert.ToInt32(tempvalue[7]);
            releaseDateVar = Convert.ToInt32(tempvalue[8]);
            releaseDepartmentVar = Convert.ToInt32(tempvalue[9]);

            click = Convert.ToInt32(tempvalue[10]);
            this.newImageVar = tempvalue[11];
            this.topImageVar = tempvalue[12];

            topMoreInfoImageVar = tempvalue[14];
            this.hotImageVar = tempvalue[15];
            userIntercept = Convert.ToInt32(tempvalue[16]);
            interceptNums = Convert.ToInt32(tempvalue[17]);
        }

        /// <summary>
        /// Holds the big class name that init reads and uses to pick the id list.
        /// </summary>
        public string ClassName
        {
            set
            {
                this._className = value;
            }
            get
            {
                return _className;
            }
        }
    }
}
