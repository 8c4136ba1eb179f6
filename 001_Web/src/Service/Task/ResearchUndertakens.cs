/*
 * Script-callable web service for the research-undertaking records attached to a task. Every
 * method first requires Init(menuID) and then loads the parent task through the inherited lookup
 * Search(menuID, tid). The write methods also need the matching flag on MenuPurviewData and
 * Tasks.OnStatusCanModify before delegating to the static DataAccess.Model.Task.Tasks methods.
 * Refusals and errors come back as null, false or 0 instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Xml.XPath;
using System.ComponentModel;
using System.ServiceModel;
using DataAccess.Model.Task;
namespace Web.Service.Task
{
    [WebService(Namespace = "http://www.galdaza.com/service/task/ResearchUndertakens.asmx/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ResearchUndertakens : Base
    {
        /// <summary>
        /// WebMethod(true) sets EnableSession, so session state is available to Init and the base
        /// class during the call.
        /// </summary>
        [WebMethod(true)]
        [ScriptMethod]
        public DataAccess.Model.Task.ResearchUndertakens Search(int menuID, int tid, int id)
        {
            if (!Init(menuID)) return null;

            // With two ints this resolves to the task lookup inherited from Base, not to this
            // three-argument method.
            DataAccess.Model.Task.Tasks task = this.Search(menuID, tid);
            if (task != null)
            {
                DataAccess.Model.Task.ResearchUndertakens undertaken = new DataAccess.Model.Task.ResearchUndertakens();
                // Only ID is set before the call, and the object is returned only when
                // Tasks.Search reports true for this task id.
                undertaken.ID = id;
                if (DataAccess.Model.Task.Tasks.Search(undertaken, tid))
                {
                    return undertaken;
                }
                return null;
            }
            return null;
        }

        [WebMethod(true)]
        [ScriptMethod]
        public DataAccess.Model.Task.ResearchUndertakens[] List(int menuID, int tid)
        {
            if (!Init(menuID)) return null;
            DataAccess.Model.Task.Tasks task = this.Search(menuID, tid);
            if (task != null)
            {
                // The task's array is returned as is and may be null or empty.
                return task.ResearchUndertakens;
            }
            return null;
        }

        [WebMethod(true)]
        [ScriptMethod]
        public bool Update(int menuID, int tid, int id,String name, String category, String passtime ,String department, String status)
        {
            if (!Init(menuID)) return false;
            // Editing needs CanEdit on the menu permission, which is read only after Init
            // succeeded.
            if (!MenuPurviewData.CanEdit) return false;

            DataAccess.Model.Task.Tasks task = this.Search(menuID, tid);
            if (task == null) return false;
            // A task in a status that forbids changes rejects edits here, as it does deletes and
            // inserts.
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(task)) return false;
            try
            {

                // The public Search repeats Init and the task lookup before finding the record.
                // Null means no such record and leads to false below.
                DataAccess.Model.Task.ResearchUndertakens undertaken = Search(menuID, tid, id);
                if (undertaken != null)
                {
                    undertaken.Name = name;
                    undertaken.Category = category;
                    // Convert.ToDateTime throws FormatException on text such as "abc", which the
                    // catch turns into false; a null passtime becomes DateTime.MinValue.
                    undertaken.PassTime = Convert.ToDateTime(passtime);
                    undertaken.Department = department;
                    undertaken.Status = status;
                    return DataAccess.Model.Task.Tasks.Update(undertaken, tid);
                }
            }
            catch 
            {
                return false;
            }
            return false;
        }
        
        

        [WebMethod(true)]
        [ScriptMethod]
        public bool Delete(int menuID, int tid,int id)
        {
            if (!Init(menuID)) return false;
            if (!MenuPurviewData.CanDelete) return false;

            DataAccess.Model.Task.Tasks task = this.Search(menuID, tid);
            if (task == null) return false;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(task)) return false;
            // Delete does not load the record first; the outcome for a missing id is whatever
            // Tasks.Delete returns.
            DataAccess.Model.Task.ResearchUndertakens undertaken = new DataAccess.Model.Task.ResearchUndertakens();
            undertaken.ID = id;
            return DataAccess.Model.Task.Tasks.Delete(undertaken, tid);
        }

        [WebMethod(true)]
        [ScriptMethod]
        public int Insert(int menuID,int tid,String name, String category, String passtime ,String department, String status)
        {
            if (!Init(menuID)) return 0;
            // 0 signals any refusal or error; otherwise the value from Tasks.Insert is passed back
            // unchanged.
            if (!MenuPurviewData.CanAdd) return 0;

            DataAccess.Model.Task.Tasks task = this.Search(menuID, tid);
            if (task == null) return 0;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(task)) return 0;
            try
            {
                DataAccess.Model.Task.ResearchUndertakens undertaken = new DataAccess.Model.Task.ResearchUndertakens();
                undertaken.Name = name;
                undertaken.Category = category;
                undertaken.PassTime = Convert.ToDateTime(passtime);
                undertaken.Department = department;
                undertaken.Status = status;
                return DataAccess.Model.Task.Tasks.Insert(undertaken, tid);

            }
            catch
            {
                return 0;
            }
        }

    }
}
