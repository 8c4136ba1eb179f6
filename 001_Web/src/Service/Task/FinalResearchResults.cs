/*
 * Exposes a task's final research result records as session-enabled web service methods that
 * script can call. Every method first runs Init with the menu ID and returns null, false or 0 if
 * Init fails, then resolves the parent task through the inherited Search(menuID, tid). Update,
 * Delete and Insert also need the matching CanEdit, CanDelete or CanAdd flag and a passing
 * Tasks.OnStatusCanModify on that task. Records are read, changed and stored through static Tasks
 * methods keyed by the task ID, and Update uses this class's own Search to load a record before
 * overwriting its fields.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;

namespace Web.Service.Task
{
    [WebService(Namespace = "http://www.galdaza.com/service/task/FinalResearchResults.asmx")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [ToolboxItem(false)]
    public class FinalResearchResults : Base
    {

        /// <summary>
        /// Builds a new object whose only set field is the ID, passes it with the task ID to the
        /// static Tasks.Search, and returns that same object only when the call reports true; an
        /// unknown task or a false result gives null.
        /// </summary>
        [WebMethod(EnableSession=true)]
        [System.Web.Script.Services.ScriptMethod]
        public DataAccess.Model.Task.FinalResearchResults Search(int menuID, int tid,int id)
        {
            if (!Init(menuID))
            {
                return null;
            }

            DataAccess.Model.Task.Tasks t = this.Search(menuID, tid);
            if (t != null)
            {
                DataAccess.Model.Task.FinalResearchResults ret = new DataAccess.Model.Task.FinalResearchResults();
                ret.ID = id;
                if (DataAccess.Model.Task.Tasks.Search(ret,tid))
                {
                    return ret;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Returns the array held by the resolved task object as it stands; reading needs only a
        /// successful Init, with no add, edit or delete flag checked.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod]
        public DataAccess.Model.Task.FinalResearchResults[] List(int menuID, int tid)
        {
            if (!Init(menuID))
            {
                return null;
            }
            DataAccess.Model.Task.Tasks t = this.Search(menuID, tid);
            if (t != null)
            {
                return t.FinalResearchResults;
            }

            return null;
        }
        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod]
        public bool Update(int menuID, int tid, int id, String no, String starttime, String endtime, String resultsname, String resultsform, String name)
        {
            if (!Init(menuID))
            {
                return false;
            }
            if (!this.MenuPurviewData.CanEdit)
            {
                return false;
            }
            DataAccess.Model.Task.Tasks t = this.Search(menuID, tid);
            if (t == null)
            {
                return false;
            }
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(t))
            {
                return false;
            }
            try
            {
                // This Search repeats Init and the task lookup, then loads the stored record, so
                // the ID and any field not assigned below come from the stored record.
                DataAccess.Model.Task.FinalResearchResults ret = this.Search(menuID, tid, id);
                if (ret != null)
                {
                    ret.NO = no;
                    // Convert.ToDateTime throws FormatException on text it cannot parse, and the
                    // catch turns that into false; a null string gives DateTime.MinValue instead
                    // of throwing.
                    ret.StartTime = Convert.ToDateTime(starttime);
                    ret.EndTime = Convert.ToDateTime(endtime);
                    ret.ResultsName = resultsname;
                    ret.ResultsForm = resultsform;
                    ret.Name = name;
                    return DataAccess.Model.Task.Tasks.Update(ret,tid);
                }
            }
            catch
            {
                return false;
            }
            // Reached when no record with this id is found for the task.
            return false;
        }

        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod]
        public bool Delete(int menuID, int tid, int id)
        {
            if (!Init(menuID))
            {
                return false;
            }
            if (!this.MenuPurviewData.CanDelete)
            {
                return false;
            }
            DataAccess.Model.Task.Tasks t = this.Search(menuID, tid);
            if (t == null)
            {
                return false;
            }
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(t))
            {
                return false;
            }
            // Only ID is set, so the delete is keyed by that ID and the task ID without loading
            // the record first.
            DataAccess.Model.Task.FinalResearchResults result = new DataAccess.Model.Task.FinalResearchResults(); 
            result.ID = id;
            return DataAccess.Model.Task.Tasks.Delete(result,tid);
        }

        /// <summary>
        /// 添加的方法
        /// </summary>
        /// <param name="menuID">栏目ID</param>
        /// <returns>0失败或没有权限 其他为成功插入的编号</returns>
        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod]
        public int Insert(int menuID , int tid, String no, String starttime, String endtime, String resultsname, String resultsform, String name)
        {
            if (!Init(menuID))
            {
                return 0;
            }
            if (!this.MenuPurviewData.CanAdd)
            {
                return 0;
            }
            DataAccess.Model.Task.Tasks t = this.Search(menuID, tid);
            if (t == null)
            {
                return 0;
            }
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(t))
            {
                return 0;
            }

            try
            {
                DataAccess.Model.Task.FinalResearchResults one = new DataAccess.Model.Task.FinalResearchResults();
                one.NO = no;
                one.StartTime = Convert.ToDateTime( starttime);
                one.EndTime = Convert.ToDateTime(endtime);
                one.ResultsName = resultsname;
                one.ResultsForm = resultsform;
                one.Name = name;
                // The value from Tasks.Insert is returned as it is; any exception while building
                // or inserting, such as an unparsable date, yields 0, the same value as a refused
                // request.
                return DataAccess.Model.Task.Tasks.Insert(one,tid);
            }
            catch
            {
                return 0;
            }
        }
    }
}
