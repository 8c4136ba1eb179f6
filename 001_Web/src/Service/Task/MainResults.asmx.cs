/*
 * Exposes a task's main-result records to browser script as session-aware web methods that search,
 * list, update, delete and insert them. Every method first calls Init with the menu ID and stops
 * with null, false or 0 when it fails. It then loads the parent task through the two-argument
 * Search from the base class. The three write methods also check the matching CanEdit, CanDelete
 * or CanAdd flag and Tasks.OnStatusCanModify on the task before touching data. Failures come back
 * as those null, false or 0 values rather than exceptions, so callers must check the return.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using DataAccess.Model.Task;

namespace Web.Service.Task
{
    /// <summary>
    /// 任务管理 MainResults 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://www.vendor.example/service/task/MainResults.asmx")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class MainResults : Base
    {
        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public DataAccess.Model.Task.MainResults Search(int menuID, int tid, int id)
        {
            // Init runs first in each method, and a false result ends the call before any task or
            // record is read.
            if (!Init(menuID))
                return null;
            // The record is read only after the parent task is found through the base-class
            // lookup; otherwise null is returned.
            if (Search(menuID,tid) != null)
            {
                // Only ID is set here. Tasks.Search fills the rest of the model for task tid, and
                // a false result gives null.
                DataAccess.Model.Task.MainResults m = new DataAccess.Model.Task.MainResults();
                m.ID = id;
                if (DataAccess.Model.Task.Tasks.Search(m, tid))
                    return m;
                return null;
            }
            return null;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public DataAccess.Model.Task.MainResults[] List(int menuID, int tid)
        {
            if (!Init(menuID))
                return null;
            // The task's MainResults array is returned as it came with the task, and no separate
            // record query is made.
            DataAccess.Model.Task.Tasks task = Search(menuID, tid);
            if (task != null)
                return task.MainResults;
            return null;
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public bool Update(
            int menuID, int tid, int id,
            string no, string starttime, string endtime,
            string resultsname, string resultsform, string name)
        {
            if (!Init(menuID))
                return false;
            if (!MenuPurviewData.CanEdit)
                return false;
            DataAccess.Model.Task.Tasks task = Search(menuID, tid);
            if (task == null)
                return false;
            // Writes are refused while the task's status does not allow changes, even when the
            // user holds the edit right.
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(task))
                return false;
            try
            {
                // This reuses the Search web method, which repeats Init and the task lookup, to
                // load the current record, so model fields not set below keep their stored values.
                DataAccess.Model.Task.MainResults m = Search(menuID, tid, id);
                if (m != null)
                {
                    m.NO = no;
                    // Convert.ToDateTime throws on text it cannot parse, and a null string gives
                    // DateTime.MinValue. The throw lands in the catch below, so the call returns
                    // false.
                    m.StartTime = Convert.ToDateTime(starttime);
                    m.EndTime = Convert.ToDateTime(endtime);
                    m.ResultsName = resultsname;
                    m.ResultsForm = resultsform;
                    m.Name = name;
                    return DataAccess.Model.Task.Tasks.Update(m, tid);
                }
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public bool Delete(int menuID, int tid, int id)
        {
            if (!Init(menuID))
                return false;
            if (!MenuPurviewData.CanDelete)
                return false;
            DataAccess.Model.Task.Tasks task = Search(menuID, tid);
            if (task == null)
                return false;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(task))
                return false;

            // Only the ID is set, and the bool from Tasks.Delete for record id in task tid is
            // returned as is.
            DataAccess.Model.Task.MainResults m = new DataAccess.Model.Task.MainResults();
            m.ID = id;
            return DataAccess.Model.Task.Tasks.Delete(m,tid);
        }

        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public int Insert(
            int menuID, int tid,
            string no, string starttime, string endtime,
            string resultsname, string resultsform, string name)
        {
            if (!Init(menuID))
                return 0;
            if (!MenuPurviewData.CanAdd)
                return 0;
            DataAccess.Model.Task.Tasks task = Search(menuID, tid);
            if (task == null)
                return 0;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(task))
                return 0;
            try
            {
                DataAccess.Model.Task.MainResults m = new DataAccess.Model.Task.MainResults();
                m.NO = no;
                m.StartTime = Convert.ToDateTime(starttime);
                m.EndTime = Convert.ToDateTime(endtime);
                m.ResultsName = resultsname;
                m.ResultsForm = resultsform;
                m.Name = name;
                // The int from Tasks.Insert is passed straight back, while 0 also stands for every
                // refusal and error above.
                return DataAccess.Model.Task.Tasks.Insert(m, tid);
            }
            catch
            {
                return 0;
            }
        }
    }
}
