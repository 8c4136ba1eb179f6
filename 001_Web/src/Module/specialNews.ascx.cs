/*
 * Shows one column's news items as a DataGrid user control. Page_Load first calls getAparams,
 * which reads the '@'-separated name=value string in itemParameters into the public fields by
 * position. It then calls init, which uses those fields, so the order matters. init picks the
 * visible grid columns from Width and Department, fetches the current page of items for
 * bigClassPkId and binds them. It then walks each row, taking the space used by click, department
 * and time text off a width budget. It shortens the title link to fit, appends flag images from
 * showFlag and sets the link target.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.Module {
    /// <summary>
    ///		specialNews 的摘要说明。
    /// </summary>
    public class specialNews : ModuleBase {
        protected HyperLink more;
        /// <summary>
        /// 该栏目的宽度
        /// </summary>
        public int Width;
        /// <summary>
        /// 所选栏目编号
        /// </summary>
        public int bigClassPkId;
        /// <summary>
        /// 显示数量
        /// </summary>
        public int num;
        /// <summary>
        /// 标题图片地址
        /// </summary>
        public string titlePic;
        /// <summary>
        /// 列表标题前图片URL
        /// </summary>
        public string flagPic;
        /// <summary>
        /// 背景图片URL
        /// </summary>
        public string BgPic;
        /// <summary>
        /// 所选页码
        /// </summary>
        public int CurrentPage;
        /// <summary>
        /// 所选部门文件夹编号
        /// </summary>
        public int Department;
        /// <summary>
        /// 每页大小
        /// </summary>
        public int PageSize;
        public int specialId;
        /// <summary>
        /// Filled from the value at index 3 by getAparams.
        /// </summary>
        public int layoutTemplateId;

        /// <summary>
        /// Copy of Width taken at the end of getAparams, before init narrows Width.
        /// </summary>
        protected int width;
        //翻译设置字段（相应咨询栏目中设置的对应参数的值）
        protected int releaseDateVar;
        protected int releaseDepartmentVar;
        protected int click;  //当值为1时，表示显示发布时间,为2时表示显示点击数
        /// <summary>
        /// These hold image file names only; showFlag puts PathPrefix and an images/subject folder
        /// in front, and an empty name means that image is not shown.
        /// </summary>
        protected string newImageVar;
        protected string topImageVar;
        protected string hotImageVar;
        protected int userIntercept;
        protected int interceptNums;
        /// <summary>
        /// Holds the configuration string read by getAparams, shaped like name=value@name=value;
        /// values are taken by position and names are ignored.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox itemParameters;
        /// <summary>
        /// Columns and cells are used by index: column 0 holds the title picture, columns 3 and 4
        /// are shown on demand, and cells 2, 5, 6 and 7 are read as click count, subheading switch,
        /// top flag and date.
        /// </summary>
        protected System.Web.UI.WebControls.DataGrid newsGrid;

        protected void Page_Load(object sender, System.EventArgs e) {
            getAparams();
            init();
        }

        #region 函数

        private void init() {
            bool ShowFlagPart1 = false;
            bool ShowPart2 = false;
            titlePic = flagPic;
            // The department column (index 3) appears only at width 310 or more with Department
            // equal to 1; width 320 with Department 0 leaves it hidden.
            if (Width >= 310 && Department == 1) {
                ShowPart2 = true;
                newsGrid.Columns[3].Visible = true;
            }
            // Column 4 is shown from width 250 up, so at 310 or more both extra columns can be
            // visible.
            if (Width >= 250) {
                ShowFlagPart1 = true;
                newsGrid.Columns[4].Visible = true;
            }
            // A title picture shows column 0 and costs its width plus 6; e.g. Width 300 with a
            // 16-wide picture leaves 278.
            if (titlePic != "") {
                System.Drawing.Size size = GetPictureSize(titlePic);
                newsGrid.Columns[0].Visible = true;
                Width = Width - size.Width - 6;
            }
            GetData dt = new GetData();
            DataSet ds = new DataSet();
            // The result table is named "table", and its row order must match newsGrid.Items,
            // because the loop below reaches rows through index i.
            ds = dt.NewsBySpecialAndPassed(GradeId, GateId, bigClassPkId, CurrentPage, Config.pageSize, 1);
            DataView myDataView = new DataView();
            myDataView.Table = ds.Tables["table"];
            newsGrid.DataSource = myDataView;
            newsGrid.DataBind();
            int i = 0;
            string temp;
            // Budget after the column changes; each row starts again from it because Width is
            // reduced per row.
            int width_int = Width;
            string flag;
            int iemCount = myDataView.Count;
            foreach (DataGridItem item in newsGrid.Items) {
                Width = width_int;
                // Cell 5 equal to "1" chooses the subheading as the text used when clicks are
                // shown; otherwise the full title is used.
                if (item.Cells[5].Text.Trim() == "1") {
                    temp = ds.Tables["table"].Rows[i]["subheading"].ToString();
                } else {
                    temp = ds.Tables["table"].Rows[i]["intactTitle"].ToString();
                }

                // Each extra piece shown costs its text width plus 6; e.g. budget 278 with click
                // text 20 and time text 70 gives 278-26-76=176, and the title is then cut to 170.
                if (Config.showClick == 1) {
                    Width = Width - GetPixelOfString(item.Cells[2].Text) - 6;
                }
                if (ShowPart2) {
                    Width = Width - GetPixelOfString(((Label)item.FindControl("depart")).Text) - 6;
                }
                if (ShowFlagPart1) {
                    Width = Width - GetPixelOfString(((Label)item.FindControl("time")).Text) - 6;
                }
                ((HyperLink)item.FindControl("title")).ToolTip = ((HyperLink)item.FindControl("title")).Text;
                ((HyperLink)item.FindControl("title")).Text = GetSubString(((HyperLink)item.FindControl("title")).Text, Width - 6);
                // With click display on, the shortened title is replaced by the chosen title or
                // subheading, followed by the click count in red.
                if (Config.showClick == 1) {
                    ((HyperLink)item.FindControl("title")).Text = temp + " " + "<font color='#cc0000'>" + item.Cells[2].Text + "</font>";
                }
                if (Config.showDate == 0) {
                    ((Label)item.FindControl("time")).Visible = false;
                }
                // Cells 6, 7 and 2 must parse as integer, date and integer; a cell that does not
                // parse throws here.
                flag = showFlag(Convert.ToInt32(item.Cells[6].Text.Trim()), Convert.ToDateTime(item.Cells[7].Text.Trim()), Convert.ToInt32(item.Cells[2].Text.Trim()));
                ((HyperLink)item.FindControl("title")).Text = ((HyperLink)item.FindControl("title")).Text + flag;
                // Department label width is 12 per character plus 5; a 4-character name gives 53.
                temp = ds.Tables["table"].Rows[i]["department"].ToString();
                ((Label)item.FindControl("depart")).Width = temp.Length * 12 + 5;

                // Value 1 opens the link in a new window; any other value keeps the same window.
                if (Config.newsOpenMode == 1) {
                    ((HyperLink)item.FindControl("title")).Target = "_blank";
                } else {
                    ((HyperLink)item.FindControl("title")).Target = "_self";
                }
                i++;

            }
        }

        /// <summary>
        /// 显示Flag(只返回要显示出来的)
        /// </summary>
        /// <returns></returns>
        private string showFlag(int isTop, DateTime date, int click) {
            // Builds the flag HTML from at most one of the new or top images, with the hot image
            // added after it. The new image wins over top even when isTop is 1.
            string output = "";
            TimeSpan ts = DateTime.Now - date;
            // A future date gives negative TotalHours and is never new; with showNewHours 24, an
            // item 5 hours old gets the new image.
            if (ts.TotalHours > 0 && ts.TotalHours <= Convert.ToDouble(Config.showNewHours)) {
                output = newImageVar;
                if (output != "") {
                    output = "<img src=" + PathPrefix + "images/subject/newImage/" + output + " border=0>";
                }
            } else if (isTop == 1) {
                output = topImageVar;
                if (output != "") {
                    output = "<img src=" + PathPrefix + "images/subject/topImage/" + output + " border=0>";
                }
            }
            // Hot depends only on click count and can follow either earlier image; with
            // showHotClick 100, a top item with 150 clicks gets both images.
            if (click >= Config.showHotClick) {
                if (hotImageVar != "") {
                    if (output == "") {
                        output = "<img src=" + PathPrefix + "images/subject/hotImage/" + hotImageVar + " border=0>";
                    } else {
                        output = output + "<img src=" + PathPrefix + "images/subject/hotImage/" + hotImageVar + " border=0>";
                    }
                }
            }
            return output;
        }

        protected override void OnInit(EventArgs e) {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent() {
        }

        /// <summary>
        /// Each '@' part must contain '=' or ss[1] throws, and at least 17 parts are needed because
        /// index 16 is read. Only the text between the first and second '=' is kept.
        /// </summary>
        private void getAparams() {
            string tempStr = itemParameters.Text.Trim();
            string[] tempArr = tempStr.Split('@');
            int paramsLenth = tempArr.Length;
            string[] paramName = new string[paramsLenth];
            string[] paramValue = new string[paramsLenth];
            for (int i = 0; i < tempArr.Length; i++) {
                string s = tempArr[i];
                string[] ss = s.Split('=');
                paramName[i] = ss[0];
                paramValue[i] = ss[1];
            }
            // Values are assigned by position: 0 width, 2 num, 3 layout template, 4 column id, 5
            // flag picture, 6 background, 7 page, 8 page size, 9 to 13 display settings, 16 hot
            // image.
            this.Width = Convert.ToInt32(paramValue[0]);
            this.bigClassPkId = Convert.ToInt32(paramValue[4]);
            this.num = Convert.ToInt32(paramValue[2]);
            this.layoutTemplateId = Convert.ToInt32(paramValue[3]);
            this.flagPic = paramValue[5];
            this.BgPic = paramValue[6];
            this.CurrentPage = Convert.ToInt32(paramValue[7]);
            this.PageSize = Convert.ToInt32(paramValue[8]);
            this.releaseDateVar = Convert.ToInt32(paramValue[9]);
            this.releaseDepartmentVar = Convert.ToInt32(paramValue[10]);
            this.click = Convert.ToInt32(paramValue[11]);
            this.newImageVar = paramValue[12];
            this.topImageVar = paramValue[13];
            this.hotImageVar = paramValue[16];
            width = Width;
        }
        #endregion


    }
}
