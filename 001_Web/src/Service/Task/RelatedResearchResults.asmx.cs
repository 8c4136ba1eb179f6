/*
 * Script-callable web service that reads and edits the related research results of one task. Each
 * method first calls Init with the menu id and returns a failure value if it fails, then looks up
 * the task through the inherited Search. The writing methods also need the matching edit, delete
 * or add right in MenuPurviewData, and a task status that allows change. Failures come back as
 * null, false or 0 rather than as faults.
 */
namespace Web.Service.Task
{
    using DataAccess.Model.Task;
    using System;
    using System.ComponentModel;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.Script.Services;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    [WebService(Namespace = "http://www.vendor.example/service/task/RelatedResearchResults.asmx/"), WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1), ScriptService, ToolboxItem(false)]
    public class RelatedResearchResults : Base
    {
        /// <summary>
        /// Builds a model holding only the id and hands it to Tasks.Search with the task id. The
        /// model is returned only when the task exists and that call returns true; otherwise the
        /// result is null.
        /// </summary>
        [WebMethod(EnableSession = true), ScriptMethod]
        public DataAccess.Model.Task.RelatedResearchResults Search(int menuID, int tid, int id)
        {
            if (!base.Init(menuID))
            {
                return null;
            }
            DataAccess.Model.Task.Tasks task = base.Search(menuID, tid);
            DataAccess.Model.Task.RelatedResearchResults results;
            if (task != null)
            {
                results = new DataAccess.Model.Task.RelatedResearchResults {
                    ID = id
                };
                if (DataAccess.Model.Task.Tasks.Search(results, tid))
                {
                    return results;
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Returns the task's own RelatedResearchResults collection, or null when Init fails or the
        /// task is not found.
        /// </summary>
        [WebMethod(EnableSession = true), ScriptMethod]
        public DataAccess.Model.Task.RelatedResearchResults[] List(int menuID, int tid)
        {
            if (!base.Init(menuID))
            {
                return null;
            }
            DataAccess.Model.Task.Tasks task = base.Search(menuID, tid);
            if (task != null)
            {
                return task.RelatedResearchResults;
            }
            return null;
        }

        /// <summary>
        /// Edits an existing result in place. It is fetched through this class's Search, which
        /// repeats Init and the task lookup, then its fields are overwritten and saved through
        /// Tasks.Update. A publishersTime that Convert.ToDateTime cannot parse is caught and gives
        /// false, as does an unknown id.
        /// </summary>
        [ScriptMethod, WebMethod(EnableSession = true)]
        public bool Update(int menuID, int tid, int id, string name, string author, string resultsForm, string publicationOfJournalsOrPublishers, string publishersTime)
        {
            if (!base.Init(menuID))
            {
                return false;
            }
            if (!base.MenuPurviewData.CanEdit)
            {
                return false;
            }
            DataAccess.Model.Task.Tasks tasks = base.Search(menuID, tid);
            if (tasks == null)
            {
                return false;
            }
            // A task whose status forbids change is refused before any result is touched.
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(tasks))
            {
                return false;
            }
            try
            {
                DataAccess.Model.Task.RelatedResearchResults results = this.Search(menuID, tid, id);
                if (results != null)
                {
                    results.Name = name;
                    results.Author = author;
                    results.ResultsForm = resultsForm;
                    results.PublicationOfJournalsOrPublishers = publicationOfJournalsOrPublishers;
                    results.PublishersTime = Convert.ToDateTime(publishersTime);
                    return DataAccess.Model.Task.Tasks.Update(results, tid);
                }
            }
            catch
            {
                return false;
            }
            return false;
        }

        /// <summary>
        /// Deletes by id alone: the model carries only the id and goes to Tasks.Delete with the
        /// task id, without first fetching the result.
        /// </summary>
        [ScriptMethod, WebMethod(EnableSession = true)]
        public bool Delete(int menuID, int tid, int id)
        {
            if (!base.Init(menuID))
            {
                return false;
            }
            if (!base.MenuPurviewData.CanDelete)
            {
                return false;
            }
            DataAccess.Model.Task.Tasks tasks = base.Search(menuID, tid);
            if (tasks == null)
            {
                return false;
            }
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(tasks))
            {
                return false;
            }
            DataAccess.Model.Task.RelatedResearchResults results = new DataAccess.Model.Task.RelatedResearchResults {
                ID = id
            };
            return DataAccess.Model.Task.Tasks.Delete(results, tid);
        }

        /// <summary>
        /// Adds a result and returns whatever Tasks.Insert returns. 0 signals any failure,
        /// including missing rights, an unchangeable task or an unparsable publishersTime.
        /// </summary>
        [ScriptMethod, WebMethod(EnableSession = true)]
        public int Insert(int menuID, int tid, string name, string author, string resultsForm, string publicationOfJournalsOrPublishers, string publishersTime)
        {
            if (!base.Init(menuID))
            {
                return 0;
            }
            if (!base.MenuPurviewData.CanAdd)
            {
                return 0;
            }
            DataAccess.Model.Task.Tasks tasks = base.Search(menuID, tid);
            if (tasks == null)
            {
                return 0;
            }
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(tasks))
            {
                return 0;
            }
            try
            {
                DataAccess.Model.Task.RelatedResearchResults model = new DataAccess.Model.Task.RelatedResearchResults {
                    Name = name,
                    Author = author,
                    ResultsForm = resultsForm,
                    PublicationOfJournalsOrPublishers = publicationOfJournalsOrPublishers,
                    PublishersTime = Convert.ToDateTime(publishersTime)
                };
                return DataAccess.Model.Task.Tasks.Insert(model, tid);
            }
            catch
            {
                return 0;
            }
        }
    }
}
