/*
 * Lists news related to the current article. Keywords from the seventh parameter, separated by
 * '|', become LIKE conditions on title and subheading. The query also filters by grade, gate,
 * approval and duplicate flag, excludes the current article, and takes the newest num rows. The
 * grid is shown when rows come back and hidden otherwise.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;

namespace web.Module
{
	public class correlation : ModuleBase
	{
		public int width;
        public string fontcolor;
        public string backgroundcolor;
        public string backgroundpic;
        public int height;
        /// <summary>
        /// num is the TOP limit for the query and is never changed from 7; newsId is the article to
        /// exclude and is overwritten by getAparams.
        /// </summary>
        public int num = 7;
        public int newsId = 10;
        protected string aboutInfo1;
        protected Label xian;
        protected DataGrid aboutInfo;
        protected Label noAboutInfo;
        protected TextBox itemParameters;
        
		protected void Page_Load(object sender, EventArgs e)
		{
			getAparams();
            about(aboutInfo1);		
		}

        void about(string aboutInfo)
        {
            DataSet dsAbout = new DataSet();
            DataAccess.GetData GetAboutNews = new DataAccess.GetData();
            dsAbout = GetAboutNews.NewsByAbout(getAboutSql(aboutInfo));
            // This local num shadows the field and holds the returned row count.
            int num = dsAbout.Tables["table"].Rows.Count;
            DataView dvAbout = new DataView();
            dvAbout.Table = dsAbout.Tables["table"];
            if (num != 0)
            {
                this.aboutInfo.DataSource = dvAbout;               
                // Setting the page size to the row count puts every result on a single page.
                this.aboutInfo.PageSize = num;
                // The "no related info" label is hidden only when rows exist; in the empty case
                // the grid is hidden instead.
                noAboutInfo.Visible = false;
                this.aboutInfo.DataBind();
            }
            else
            {
                this.aboutInfo.Visible = false;
            }
        }
        string getAboutSql(string aboutInfo)
        {
            string CorrelationInfo = aboutInfo;
            string[] aboutInfo_arr = CorrelationInfo.Split('|');
            string whereCondition = "";
            foreach (string i in aboutInfo_arr)
            {
                // Blank pieces are skipped, so "a||b" yields two terms.
                if (i.Trim() != "")
                {
                    if (whereCondition != "")
                    {
                        whereCondition += " or ";
                    }
                    // Each single quote is doubled per SQL literal rules, so O'Neil becomes
                    // O''Neil inside the pattern.
                    whereCondition += " intactTitle like '%" + i.Trim().Replace("'", "''") + "%' or intactTitle like '%" + i.Trim().Replace("'", "''") + "%' or subheading like '%" + i.Trim().Replace("'", "''") + "%'";
                }
            }
            if (whereCondition.Trim() != "")
            {
                aboutInfo = "select top " + this.num + " * from news where (" + whereCondition + ") and gradeId<=" + GradeId + " and gate<>" + GateId + " and passed=1 and pkId<>" + this.newsId + " and isDuplicated<>1 order by pkId desc";
            }
            else
            {
                // With no usable terms, TOP 0 returns an empty set, which takes the hidden-grid
                // path in about.
                aboutInfo = "select top " + 0 + " * from news where gradeId<=" + GradeId + " and gate<>" + GateId + " and passed=1 and pkId<>" + this.newsId + " and isDuplicated<>1 order by pkId desc";
            }
            return aboutInfo;
        }
        
        private void getAparams()
        {
            string parameters = itemParameters.Text.Trim();

            string[] parameters_arr;
            int len;
            string[] k, v;
            parameters_arr = parameters.Split('@');
            len = parameters_arr.Length;
            k = new string[len];
            v = new string[len];

            // The final segment is skipped, so seven values followed by a trailing '@' are
            // expected.
            for (int i = 0; i < parameters_arr.Length - 1; i++)
            {
                string[] para = parameters_arr[i].Split('=');
                k[i] = para[0];
                v[i] = para[1];
            }
            width = Convert.ToInt32(v[0]);
            fontcolor = v[1];
            backgroundcolor = v[2];
            backgroundpic = v[3];
            height = Convert.ToInt32(v[4]);
            this.newsId = Convert.ToInt32(v[5]);
            aboutInfo1 = v[6];
            xian.ForeColor = ColorTranslator.FromHtml(fontcolor);
        }

		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
	}
}
