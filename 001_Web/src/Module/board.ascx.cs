/*
 * Shows the approved board notices of one category as a single block of HTML. Settings come from
 * itemParameters as "key=value" pairs joined by '@' and are read by position. On the first load it
 * fetches rows for the current grade, gate and category, strips paging buttons from each content,
 * and joins the contents into one label. Height is num*24 whether or not rows exist.
 */
using System;
using System.Data;
using System.Data.OleDb;
using DataAccess;
using System.Text.RegularExpressions;

namespace web.Module
{
    public class board : ModuleBase
    {
        protected System.Web.UI.WebControls.Label Label1;
        public int Width;
        public int bigClassPkId;
        public int num;
        public int layoutTemplateId;
        public string flagPic;
        public string BgPic;
        public int CurrentPage;
        public int Department;
        public int PageSize;
        public int Height;
        protected string CtrlId;
        protected System.Web.UI.WebControls.Label aaa;
        protected System.Web.UI.WebControls.TextBox itemParameters; 

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                CtrlId = this.ID;
                getAparams();
                init();
            }
        }

        private void init()
        {
            DataSet ds = new DataSet();
            GetData getData = new GetData();
            ds = getData.BoardByBigClassIdAndPassed(GradeId, GateId, bigClassPkId);
            if (ds.Tables["table"].Rows.Count == 0)
            {
                // With no rows, the label keeps its markup text and only Height is set.
                Height = num * 24;
            }
            else
            {
                DataView dv = new DataView();
                dv.Table = ds.Tables["table"];
                aaa.Text = "";
                foreach (DataRowView rv in dv)
                {
                    // The lazy match removes each paging button separately. Matching is
                    // case-sensitive, and "." does not match a newline, so a button that spans
                    // lines is kept.
                    Regex r = new Regex("<BUTTON.*?id=ZDSOFTPAGINGTAG.*?</BUTTON>");
                    // The cleaned content is written back into the row before it is appended.
                    rv["boardContent"] = r.Replace(rv["boardContent"].ToString(), string.Empty);
                    // The first content has no separator, and later ones are joined after two line
                    // breaks.
                    if (aaa.Text == "")
                    {
                        aaa.Text = rv["boardContent"].ToString();
                    }
                    else
                    {
                        aaa.Text = aaa.Text + "<BR><BR>" + rv["boardContent"].ToString();
                    }
                }
                Height = num * 24;
            }
        }

        #region Web 窗体设计器生成的代码
        private void getAparams()
        {
            // Keys are ignored and values are used by position, so at least eight pairs are
            // needed. A piece without '=' throws IndexOutOfRangeException. For example,
            // "w=200@c=5@n=3@t=1@f=a.gif@b=bg.gif@p=1@s=10" gives Width 200, bigClassPkId 5, num 3
            // and PageSize 10.
            string[] arrayA = itemParameters.Text.Trim().Split('@');
            int lengthA = arrayA.Length;
            string[] key = new string[lengthA];
            string[] value = new string[lengthA];
            for (int i = 0; i < arrayA.Length; i++)
            {
                string s = arrayA[i];
                string[] temp = s.Split('=');
                key[i] = temp[0];
                value[i] = temp[1];
            }
            Width = Convert.ToInt32(value[0]);
            bigClassPkId = Convert.ToInt32(value[1]);
            num = Convert.ToInt32(value[2]);
            layoutTemplateId = Convert.ToInt32(value[3]);
            flagPic = value[4];
            BgPic = value[5];
            CurrentPage = Convert.ToInt32(value[6]);
            PageSize = Convert.ToInt32(value[7]);
        }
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
    }
}
