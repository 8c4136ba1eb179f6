/*
 * Loads one page of task records for display. On every request, including postbacks, Page_Load
 * first reads the module settings from itemParameters by position. It then asks Tasks.List for
 * page currentPage, with recordNum rows per page, filtered by Condition and ordered by PKID
 * descending. The result is deserialized into tasks, and the totals are written to recordCount and
 * pageCount.
 */
namespace web.Module
{
    using System;
    using System.Configuration;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Security.Cryptography;

    using Configuration = webBase.Config;
    using ConvertString = webBase.ConvertString;
    using DataAccess.Model.Task;

    public class Tasks : ModuleBase
    {
        public int bigClassID;
        public int layoutTemplateId;
        public int recordNum;                           // 栏目容量, 来自 itemParameters
        public int recordCount;                         //记录总数
        public int pageCount;                           //目总数
        public int width;
        public string bottomMoreInfoImageVar;
        public string titlepic;
        public bool userIntercept;      // 是否截取
        /// <summary>
        /// Stays 10 unless truncation is switched on and position 17 supplies a length.
        /// </summary>
        public int interceptNums = 10;  // 栏目截取长度
        public int currentPage;         // 当前页
        public int pageSize;            // 页大小
        public DataAccess.Model.Task.Tasks[] tasks;
        protected System.Web.UI.WebControls.TextBox itemParameters;

        protected void Page_Load(object sender, EventArgs e)
        {
            getAparams();
            // recordNum, taken from position 2, is used as the page size here, not pageSize.
            tasks = DataAccess.Model.Task.Tasks.Deserialize(DataAccess.Model.Task.Tasks.List(currentPage, recordNum, Condition, "[PKID] DESC", out recordCount, out pageCount));
        }

        private void getAparams()
        {
            string iph = itemParameters.Text.Trim();
            string[] iphArray = iph.Split(new char[] { '@' });
            int fd = iphArray.Length;
            string[] substr = new string[fd];
            string[] substr1 = new string[fd];

            // Same positional "name=value@..." format; positions up to 16 are read, so fewer than
            // 17 pairs throws.
            for (int i = 0; i < iphArray.Length; i += 1)
            {
                string sss = iphArray[i];
                string[] sssArray = sss.Split(new char[] { '=' });
                substr[i] = sssArray[0];
                substr1[i] = sssArray[1];
            }

            bigClassID = Convert.ToInt32(substr1[1]);   // 栏目 ID
            layoutTemplateId = Convert.ToInt32(substr1[3]);
            recordNum = Convert.ToInt32(substr1[2]);
            width = Convert.ToInt32(substr1[0]);
            titlepic = substr1[4];
            bottomMoreInfoImageVar = substr1[14];       // 更多栏目
            
            // Any value other than exactly "0" switches truncation on, and then position 17 must
            // exist and be numeric. For example, "...@a=1@b=20" gives interceptNums 20.
            userIntercept = substr1[16] == "0" ? false : true;

            if (userIntercept)
            {
                interceptNums = Convert.ToInt32(substr1[17]);
            }

            currentPage = Convert.ToInt32(substr1[6]);
            pageSize = Convert.ToInt32(substr1[7]);
        }

        private string Condition
        {
            get
            {
                // Builds a SQL condition from the integer values of the Passed and Published enum
                // members, so only tasks in either of those states are listed.
                string returnValue = "    [Status] = " + (int)DataAccess.Enum.TaskStatus.Passed
                                    + " OR [Status] = " + (int)DataAccess.Enum.TaskStatus.Published;

                return returnValue;
            }
        }
    }
}
