/*
 * Renders the downloadable files of one group as a multi-column DataList user control; the group
 * is the one whose DownloadSpecialId equals bigClassPkId. On the first request it parses its
 * settings from the itemParameters text box, then reads the group's CSS class, then queries and
 * binds the file rows. Last, it may show a link to more items. The fields that getAparams fills
 * are shared state read by GetCssName and init, so those three calls must run in that order.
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
    public class download : ModuleBase
    {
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
        protected int columnNum;
        protected string newsCss;
        protected System.Web.UI.WebControls.DataList dlContent;
        protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.WebControls.TextBox itemParameters;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Settings are parsed and rows bound only on the first request; on postback nothing is
            // queried again.
            if (!IsPostBack)
            {

                getAparams();
                GetCssName();
                init();
            }
        }
        private void GetCssName()
        {
            GetData d = new GetData();
            DataSet ds = d.BigClassByPkId(bigClassPkId);
            // Column 7 of the first row returned for bigClassPkId holds the CSS class name, and a
            // blank value falls back to "news". An empty result makes Rows[0] throw.
            this.newsCss = ds.Tables[0].Rows[0][7].ToString();
            if (this.newsCss.Trim() == string.Empty || this.newsCss.Trim() == null)
            {
                newsCss = "news";
            }


        }
        private void init()
        {
            titlePic = flagPic;

            // The DataList is given the full configured Width here, before Width is narrowed
            // below.
            dlContent.Width = Width;
            Size s;
            if (titlePic != "")
            {
                s = GetPictureSize(titlePic);
                // Width loses the title picture's width plus 6 pixels of gap; e.g. 300 with a
                // 20-pixel picture leaves 274.
                Width = Width - s.Width - 6;
            }

            GetData test = new GetData();
            DataSet dataset = new DataSet();
            int pagesize;
            // A PageSize of 0 means paging is off, and num rows per column are requested instead.
            if (PageSize == 0)
                pagesize = num;
            else
                pagesize = PageSize;
            int unreadNum = 0;
            int count = 0;
            // Asks for one page of pagesize * columnNum rows, e.g. 5 per column in 2 columns
            // requests 10. The filter text joins each resource to its click record and keeps only
            // this group. unreadNum and count come back by reference but are not read afterwards.
            dataset = test.DownloadFileListBypkId("ResourceList.pkId = ResourceClick.ResourceId and DownloadSpecialId=" + bigClassPkId, 1, pagesize * this.columnNum, ref unreadNum, ref count);

            DataView dataview = new DataView();
            dataview.Table = dataset.Tables["table"];

            foreach (DataRow dr in dataview.Table.Rows)
            {
                // Each row's FilePath is trimmed in place, so the bound rows carry it without
                // surrounding whitespace.
                dr["FilePath"] = dr["FilePath"].ToString().Trim();
            }
            dlContent.DataSource = dataview;
            dlContent.DataBind();
            // columnNum sets how many items each rendered row holds, the same factor used to size
            // the query.
            dlContent.RepeatColumns = this.columnNum;

            int num1 = dataview.Count;

            // The more link shows only when the list came back full (exactly num rows per column),
            // paging is off, a layout is set and a more image is configured.
            if (num1 == num * this.columnNum && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
            {
                more.Visible = true;
                // The more link goes to jak.aspx with this group's id.
                more.NavigateUrl = "../jak.aspx?bigClassPkId=" + bigClassPkId;
            }
        }

        /// <summary>
        /// Builds the badge image tags for one item and reports their total width through
        /// beautifyWidth. The new badge sets it to the image width plus 6, while the top and hot
        /// badges add to it. E.g. a 20-pixel new badge and a 16-pixel hot badge give 26 + 22 = 48.
        /// </summary>
        private string showFlag(int isTop, DateTime date, int click, ref int beautifyWidth)
        {
            string flag = string.Empty;
            TimeSpan temp = DateTime.Now - date;

            // An item counts as new when its date is in the past and no more than
            // Config.showNewHours hours old; a future date gives a negative span and no badge.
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
            // An item counts as hot once its click count reaches Config.showHotClick.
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
            // Settings arrive as name=value pairs joined by '@'. Only the value side is kept and
            // values are taken by position, so the order of the pairs matters and the names do
            // not. Every pair must contain '=', or sa1[1] throws.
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

            // At least 19 pairs are needed because values[18] is read, and Convert.ToInt32 throws
            // on non-numeric text in any integer slot.
            Width = Convert.ToInt32(values[0]);
            bigClassPkId = Convert.ToInt32(values[1]);
            num = Convert.ToInt32(values[2]);
            layoutTemplateId = Convert.ToInt32(values[3]);
            flagPic = values[4];
            // The background value is a file name placed under the subject background image
            // folder.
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
            columnNum = Convert.ToInt32(values[18]);


        }
    }

}
