/*
 * Shows one task on first load. The task id is parsed from itemParameters, and the response ends
 * if no task has that id. Visitors without a positive UserId are sent back when the task has one
 * of five statuses. The checkbox list is then ticked from the task's FinalResultsExpected number.
 */
using System;
using DataAccess.Model.Task;

namespace web.Module
{
    /// <summary>
    /// 任务详细显示
    /// </summary>
    public class TaskDetail : ModuleBase
    {
        protected System.Web.UI.WebControls.TextBox itemParameters;
        protected System.Web.UI.WebControls.CheckBoxList TxtFinalResultsExpected;
        public DataAccess.Model.Task.Tasks _task = null;
        public int _tid;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                init();
            }
        }
        protected void init()
        {
            // Ending the response here means nothing else of the page is sent when the id is
            // unknown.
            _task = DataAccess.Model.Task.Tasks.Search(_tid);
            if (_task == null)
            {
                Response.End();
                return;
            }
            // For these five statuses, script sends a visitor with UserId at or below 0 back one
            // page, and the response ends.
            if (_task.Status == DataAccess.Model.Task.Enum.TaskStatus.申报中 || _task.Status == DataAccess.Model.Task.Enum.TaskStatus.待审核 || _task.Status == DataAccess.Model.Task.Enum.TaskStatus.总课题组评审未通过 || _task.Status == DataAccess.Model.Task.Enum.TaskStatus.全教工作领导小组审核未通过 || _task.Status == DataAccess.Model.Task.Enum.TaskStatus.总课题组评审通过)
            {
                if (UserId <= 0)
                {
                    Response.Write("<script>history.go(-1);</script>");
                    Response.End();
                }
            }
            InitCheckBoxList(this.TxtFinalResultsExpected, (int)_task.FinalResultsExpected);
        }
        /// <summary>
        /// Character i of the binary string sets item b.Length-1-i, so the string is applied in
        /// reverse: with three characters, character 0 sets item 2 and character 2 sets item 0. The
        /// list needs at least b.Length items, and any further items are left as they are.
        /// </summary>
        public void InitCheckBoxList(System.Web.UI.WebControls.CheckBoxList checkBoxList, int p)
        {
            char[] b = Common.StringHelper.DecimalToBinary(p);
            for (int i = 0; i < b.Length; i++)
            {
                checkBoxList.Items[b.Length - i - 1].Selected = b[i] == '1' ? true : false;
            }
        }
        private void getAparams()
        {
            // The text has the form "name=value@name=value"; only the first value is used, as the
            // task id. "tid=42@x=1" gives 42. Each segment must contain '=', or temp[1] is out of
            // range.
            string[] Parameters = itemParameters.Text.Trim().Split('@');
            int outParametersCount = Parameters.Length;
            string[] paramName = new string[outParametersCount], paramValue = new string[outParametersCount];
            for (int i = 0; i < outParametersCount; i++)
            {
                string[] temp = Parameters[i].Split('=');
                paramName[i] = temp[0];
                paramValue[i] = temp[1];
            }
            _tid = Convert.ToInt32(paramValue[0]);
        }
    }
}
