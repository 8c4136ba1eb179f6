using System;
using System.Collections;
using System.Data;
using System.Web;
using DataAccess;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using web.Module;
namespace Web
{
	public class jak : System.Web.UI.Page
	{




		/// <summary>
		/// Filled by reference from DownloadFileListBypkId inside init, so it holds a real value
		/// only after init has run in the current request.
		/// </summary>
		protected int recordCount = 0;                                        
        /// <summary>
        /// Filled by init and restored from view state on postback; the next, last and go-to-page
        /// handlers read it as the upper bound for the page index.
        /// </summary>
        protected int pageCount = 0;

        public string titlePic;
        public int Width;
        public int num;
        public string flagPic;
        public string BgPic;
        public static int CurrentPage;
        public int PageSize;
        public int layoutTemplateId;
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
        //每个访问者自己的搜索条件
        protected string SearchStr
        {
            // Kept in the session rather than in a field so the filter built by submit1_Click
            // still applies when a later postback changes the page. Convert.ToString turns a
            // missing entry into an empty string.
            get { return Convert.ToString(Session["jakSearchStr"]); }
            set { Session["jakSearchStr"] = value; }
        }

        /// <summary>
        /// These hold the search choices for this request only. submit1_Click sets them before
        /// calling init, so the dropdown builders can reselect them after rebinding.
        /// </summary>
        protected string gradeselected;
        protected string subjectselected;
        protected string autotypeselected;

        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.WebControls.Label Title;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox keywords;
        protected System.Web.UI.WebControls.Label GradeText;
        protected System.Web.UI.WebControls.DropDownList grade;
        protected System.Web.UI.WebControls.Label SubjectText;
        protected System.Web.UI.WebControls.DropDownList subject;
        protected System.Web.UI.WebControls.Label AutoTypeText;
        protected System.Web.UI.WebControls.DropDownList AutoType;
        protected System.Web.UI.WebControls.Button submit1;
        protected System.Web.UI.WebControls.Button reset1;
        protected System.Web.UI.WebControls.Label ResultText;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DataShow;
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.LinkButton main;
        protected System.Web.UI.WebControls.LinkButton lastPage;
        protected System.Web.UI.WebControls.LinkButton nextPage;
        protected System.Web.UI.WebControls.LinkButton over;
        protected System.Web.UI.WebControls.Label pageindex;
        protected System.Web.UI.WebControls.Label Totalpage;
        protected System.Web.UI.WebControls.Label rowcount;
        protected System.Web.UI.WebControls.TextBox gotopage;
        protected System.Web.UI.WebControls.Button GO;

        protected void Page_Load(object sender, System.EventArgs e)
        {

            if (!IsPostBack)
            {
                // A fresh, non-postback visit always resets the filter to the bare join for this
                // special, which drops any search left in the session from earlier.
                SearchStr = "ResourceList.pkId = ResourceClick.ResourceId and DownloadSpecialId=" + bigClassPkId;
                init();

            }
            else
            {
                // Without this, pageCount would be 0 on every postback, and the next and
                // go-to-page checks would reject every move.
                pageCount = Convert.ToInt32(ViewState["pageCount"]);
            }
            
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Only the grid's page-changed event is hooked up here.
        /// </summary>
        private void InitializeComponent()
        {
            this.newsGrid.PageIndexChanged += new DataGridPageChangedEventHandler(this.newsGrid_PageIndexChanged);
        }

        protected int bigClassPkId
        {
            get
            {
                 // When the value is absent, Convert.ToInt32 of a null string gives 0. A
                 // non-numeric value throws.
                 return Convert.ToInt32(Request["bigClassPkId"]);
            
            }
        
        }

        private void init()
        {
            string clientip = Request.UserHostAddress;
            long ip = IPtolong(clientip);
            long minip1 = IPtolong("172.16.0.0");
            long maxip1 = IPtolong("172.31.255.255");
            if (ip > maxip1 || ip < minip1)
            {
                Response.Write("访问受限");
                return;
            }

            GetData gd = new GetData();
            DataSet command = new DataSet();


            // Only the first returned row is used. Its GradeList, SubjectList and AutoTypeList
            // columns are '|'-separated option strings.
            command = gd.SpecialShowTypeBybigClassId(bigClassPkId);
            string orgShowList;
            string projectShowList;
            string levelShowList;
            if (command.Tables["table"].Rows.Count > 0)
            {
                Title.Text = command.Tables["table"].Rows[0]["SpecialName"].ToString();
                orgShowList = command.Tables["table"].Rows[0]["GradeList"].ToString();
                projectShowList = command.Tables["table"].Rows[0]["SubjectList"].ToString();
                levelShowList = command.Tables["table"].Rows[0]["AutoTypeList"].ToString();
                ShowGradeDropDownList(orgShowList);
                ShowSubjectDropDownList(projectShowList);
                ShowAutoTypeDropDownList(levelShowList);
            }
            else
            {
                // When the special has no settings row, the three filter dropdowns are hidden.
                // Their text labels are left as they are.
                grade.Visible = false;
                subject.Visible = false;
                AutoType.Visible = false;
            }
            titlePic = flagPic;
            this.newsGrid.Width = this.Width;

            GetData gd1 = new GetData();
            DataSet command1 = new DataSet();

            // The grid index starts at 0 and the data call's page number starts at 1, hence the
            // +1. The page size is fixed at 13. This call also fills recordCount and pageCount.
            command1 = gd1.DownloadFileListBypkId(SearchStr, this.newsGrid.CurrentPageIndex + 1, 13, ref recordCount, ref pageCount);

            this.Totalpage.Text = Convert.ToString(pageCount);
            // This stores the count that Page_Load reads back on postback.
            ViewState["pageCount"] = pageCount;
            this.rowcount.Text = Convert.ToString(recordCount);
            DataView myDataView = new DataView();
            myDataView.Table = command1.Tables["table"];

            foreach (DataRow dr in myDataView.Table.Rows)
            {
                // Trims padding from each file path before binding, so links built from FilePath
                // carry no stray spaces.
                dr["FilePath"] = dr["FilePath"].ToString().Trim();
              
            }

            newsGrid.DataSource = myDataView;
            newsGrid.DataBind();

            foreach (DataGridItem dgi in newsGrid.Items)
            {
                try
                {
                    // The third column is turned into thousands by integer division: "2500"
                    // becomes "2" and "999" becomes "0". Text that is not an integer leaves the
                    // cell blank.
                    dgi.Cells[2].Text = Convert.ToInt32(dgi.Cells[2].Text.Trim()) / 1000 + "";
                }
                catch (Exception ex)
                {
                    dgi.Cells[2].Text = "";
                
                }
            
            }

          
            // With no matching records the whole result block is hidden, grid and pager included.
            if (recordCount == 0)
            {
                this.DataShow.Visible = false;
            }
            else
            {
                this.DataShow.Visible = true;
            }
        }




        //下面是分页代码....






        protected void newsGrid_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // The new index must be set before init, because init reads CurrentPageIndex to choose
            // which page to fetch.
            newsGrid.CurrentPageIndex = e.NewPageIndex;
            init();
        }

        protected void main_Click(object sender, System.EventArgs e)
        {
            // Jumps to the first page. With no pages at all it shows "0" as the current page and
            // fetches nothing.
            if (pageCount > 0)
            {
                newsGrid.CurrentPageIndex = 0;
                init();
                pageindex.Text = (newsGrid.CurrentPageIndex + 1).ToString();
            }
            else
                pageindex.Text = "0";
        }

        protected void lastPage_Click(object sender, System.EventArgs e)
        {
            // The move is ignored when the grid is already on the first page.
            if (newsGrid.CurrentPageIndex > 0)
            {
                newsGrid.CurrentPageIndex--;
                init();
                pageindex.Text = (newsGrid.CurrentPageIndex + 1).ToString();
            }
        }

        protected void nextPage_Click(object sender, System.EventArgs e)
        {
            // The upper bound comes from the restored pageCount. With pageCount 5, the index can
            // rise no further than 4.
            if (newsGrid.CurrentPageIndex < pageCount - 1)
            {
                newsGrid.CurrentPageIndex++;
                init();
                pageindex.Text = (newsGrid.CurrentPageIndex + 1).ToString();
            }
        }

        protected void over_Click(object sender, System.EventArgs e)
        {
            if (pageCount > 0)
            {
                // Jumps to the last page, whose index is pageCount minus 1.
                newsGrid.CurrentPageIndex = pageCount-1;
                init();
                pageindex.Text = (newsGrid.CurrentPageIndex + 1).ToString();
            }
        }
        protected void GO_Click(object sender, System.EventArgs e)
        {
            try
            {
                // This first conversion only checks that the text is an integer. Any non-numeric
                // input ends the handler without changing the page.
                Convert.ToInt32(gotopage.Text);
            }
            catch
            {
                return;
            }
            // Accepts page numbers 1 through pageCount. With pageCount 5, "5" goes to index 4,
            // while "6" or "0" is ignored.
            if (Convert.ToInt32(gotopage.Text) - 1 >= pageCount || Convert.ToInt32(gotopage.Text) - 1 < 0)
                return;
            newsGrid.CurrentPageIndex = Convert.ToInt32(gotopage.Text) - 1;
            init();
            pageindex.Text = (newsGrid.CurrentPageIndex + 1).ToString();
        }




















        //以下为搜索代码。。。。。。。。。
        protected void submit1_Click(object sender, EventArgs e)
        {
            string a;
            if (keywords.Text == "")
            {
                a = "";
            }
            else
            {
                // Single quotes are doubled before the keyword is placed in the SQL text. The
                // surrounding % signs make it a substring match on FileName.
                a = "and FileName like '%" + keywords.Text.Replace("'", "''") + "%' ";
            }
            string b;
            if (grade.SelectedValue == "")
            {
                b = "";
            }
            else
            {
                b = "and grade like '%" + grade.SelectedValue.Replace("'", "''") + "%' ";
            }
            string c;
            if (subject.SelectedValue == "")
            {
                c = "";
            }
            else
            {
                c = "and subject like '%" + subject.SelectedValue.Replace("'", "''") + "%' ";
            }
            string d;
            if (AutoType.SelectedValue == "")
            {
                d = "";
            }
            else
            {
                // Unlike grade and subject, which use substring LIKE matches, the type filter
                // needs an exact match.
                d = "and autotype = '" + AutoType.SelectedValue.Replace("'", "''") + "' ";
            }

            gradeselected = grade.SelectedValue;
            subjectselected = subject.SelectedValue;
            autotypeselected = AutoType.SelectedValue;
            // The clauses are joined in the order grade, subject, type, keyword. Each clause
            // starts with "and" and ends with a space.
            SearchStr = "ResourceList.pkId = ResourceClick.ResourceId and DownloadSpecialId=" + bigClassPkId + b + c + d + a;

            // A new filter always starts again from the first page.
            newsGrid.CurrentPageIndex = 0;
            init();

            // recordCount is read here after init has filled it for the new filter.
            if (recordCount == 0)
            {
                this.pageindex.Text = "0";
                this.ResultText.Text = "没有找到合适的记录";
            }
            else
            {
                this.pageindex.Text = "1";
                this.ResultText.Text = "";
            }
        }


        protected void ShowGradeDropDownList(string GradeShow)
        {
            String gradestring = GradeShow;

            String[] gradestr;
            char[] splitchar = { '|' };
            // A string with no '|', including an empty one, splits into a single entry, and the
            // control is then hidden. "a|b|" gives three items, the last of them empty.
            gradestr = gradestring.Split(splitchar);

            //根据分隔符分隔
            if (gradestr.Length == 1)
            {
                this.GradeText.Visible = false;
                this.grade.Visible = false;
                return;
            }
            System.Collections.ArrayList lt = new System.Collections.ArrayList();

            for (int j = 0; j < gradestr.Length; j++)
            {
                lt.Add(gradestr[j]);
            }


            //下拉菜单项更新
            grade.DataSource = lt;
            grade.DataBind();

            // This restores the choice made in submit1_Click, because DataBind has just replaced
            // the items and reset the selection.
            if (gradeselected != "")
            {
                grade.SelectedValue = gradeselected;
            }       
        }





        protected void ShowSubjectDropDownList(string SubjectShow)
        {
            String subjectstring = SubjectShow;

            String[] subjectstr;
            char[] splitchar = { '|' };
            // This uses the same '|' splitting and hiding rule as the grade list.
            subjectstr = subjectstring.Split(splitchar);

            //根据分隔符分隔
            if (subjectstr.Length == 1)
            {
                this.SubjectText.Visible = false;
                this.subject.Visible = false;
                return;
            }
            System.Collections.ArrayList lt = new System.Collections.ArrayList();

            for (int j = 0; j < subjectstr.Length; j++)
            {
                lt.Add(subjectstr[j]);
            }


            //下拉菜单项更新
            subject.DataSource = lt;
            subject.DataBind();
            // This reselects the subject chosen in the current search request after rebinding.
            if (subjectselected != "")
                subject.SelectedValue = subjectselected;
        }

        protected void ShowAutoTypeDropDownList(string AutoTypeShow)
        {
            String Autotypestring = AutoTypeShow;

            String[] Autotypestr;
            char[] splitchar = { '|' };
            // This uses the same '|' splitting and hiding rule as the grade list.
            Autotypestr = Autotypestring.Split(splitchar);

            //根据分隔符分隔
            if (Autotypestr.Length == 1)
            {
                this.AutoTypeText.Visible = false;
                this.AutoType.Visible = false;
                return;
            }

            System.Collections.ArrayList lt = new System.Collections.ArrayList();

            for (int j = 0; j < Autotypestr.Length; j++)
            {
                lt.Add(Autotypestr[j]);
            }


            //下拉菜单项更新
            AutoType.DataSource = lt;
            AutoType.DataBind();
            // This reselects the type chosen in the current search request after rebinding.
            if (autotypeselected != "")
                AutoType.SelectedValue = autotypeselected;
        }

        protected void reset1_Click(object sender, EventArgs e)
        {
            // Only the controls are cleared here. The session filter stays unchanged, so the grid
            // keeps its last filter until the search button is pressed again.
            gradeselected = "";
            subjectselected = "";
            autotypeselected = "";

            this.grade.SelectedValue = gradeselected;
            this.subject.SelectedValue = subjectselected;
            this.AutoType.SelectedValue = autotypeselected;

            keywords.Text = "";
        }
        protected long IPtolong(string IP)
        {
            long ipnum = 0;
            long hundredmillion = 1000000000;
            long tenmillion = 1000000;
            long hundredthousand = 1000;
            string[] numip = IP.Split('.');
            // An input that does not have exactly four dot-separated parts returns 0.
            if (numip.Length != 4)
                return 0;
            // A part that is not numeric makes Convert.ToInt32 throw, and the method does not
            // catch it.
            ipnum = Convert.ToInt32(numip[0]) * hundredmillion + Convert.ToInt32(numip[1]) * tenmillion + Convert.ToInt32(numip[2]) * hundredthousand + Convert.ToInt32(numip[3]);
            return ipnum;
        }
   
	}
}
