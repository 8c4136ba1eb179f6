/*
 * Exposes script-callable web methods that read and change the participants of a task, with access
 * decided by the permission set kept in session. Base.Init must run first on each call. It reads
 * the user id from the session's PurviewUtility and loads that user's PurviewData for the menu.
 * Base.Search then uses that data to allow a task only to its owner or to users with ManageAll.
 * Each Participants method calls Init, checks the matching add, edit or delete flag, and finds the
 * task through Search. Any change also requires Tasks.OnStatusCanModify before the data layer is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Web.Script.Services;
using System.ComponentModel;

using DataAccess.Model.Task;

namespace Web.Service.Task
{
    public class Base : WebService
    {
        //菜单权限信息
        public web.PurviewData MenuPurviewData;
        public int UserID;
        public web.PurviewUtility PurviewSet
        {
            // Null when the session has no purviewSet entry.
            get { return Session["purviewSet"] as web.PurviewUtility; }
            set { Session["purviewSet"] = value; }
        }
        private int _UserID
        {
            get
            {
                // When the purview set is missing, the property access throws, which maps to user
                // id 0, meaning not logged in.
                try
                {
                    return PurviewSet.UserId;
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// Sets UserID and MenuPurviewData for the rest of the request. Search and the permission
        /// checks read these fields, so they are valid only after Init returns true.
        /// </summary>
        public bool Init(int menuID)
        {   
            UserID = _UserID;
            //必须登录
            if (UserID == 0)
            {
                return false;
            }
            //获得某个菜单的权限
            MenuPurviewData = PurviewSet.GetPurView(menuID);
            return true;
        }
        /// <summary>
        /// Returns null both when the task does not exist and when the caller may not see it, so
        /// callers cannot tell the two cases apart.
        /// </summary>
        public DataAccess.Model.Task.Tasks Search(int menuID, int id)
        {
            //加载内容
            DataAccess.Model.Task.Tasks tasks = DataAccess.Model.Task.Tasks.Search(id);
            if(tasks==null)
                return null;
            //权限
            if (MenuPurviewData.ManageAll != 0)
                return tasks;
            if (tasks.UserID == UserID)
                return tasks;
            return null;
        }
    }

    [WebService(Namespace = "http://www.vendor.example/service/task/Participants.asmx")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
     [System.Web.Script.Services.ScriptService]
    public class Participants : Base
    {
        /// <summary>
        /// EnableSession makes Session, and therefore PurviewSet, available inside the method.
        /// </summary>
        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public DataAccess.Model.Task.Participants Search(int menuID, int tid, int id)
        {
            if (!Init(menuID))
                return null;
            //加载内容
            DataAccess.Model.Task.Tasks tasks = this.Search(menuID, tid);
            if (tasks != null)
            {
                DataAccess.Model.Task.Participants participants = new DataAccess.Model.Task.Participants();
                participants.ID = id;
                // Tasks.Search fills the object in place from its ID within task tid, and a false
                // result yields null.
                if (DataAccess.Model.Task.Tasks.Search(participants, tid))
                    return participants;
                return null;
            }
            return null;
            
        }
        [ScriptMethod]
        [WebMethod(EnableSession = true)]
        public DataAccess.Model.Task.Participants[] List(int menuID, int tid)
        {
            if (!Init(menuID))
            {
                return null;
            }
            //加载内容
            DataAccess.Model.Task.Tasks tasks = this.Search(menuID, tid);
            if (tasks != null)
            {
                return tasks.Participants;
            }
            return null;
        }
        [ScriptMethod]
        [WebMethod(EnableSession = true)]
        public bool Update(int menuID, int tid, int id, string name, String birthday, int title, int positions, int education, string expertise,string department)
        {
            if (!Init(menuID))
            {
                return false;
            }
            // The checks run in order: logged in, edit flag, task visible to the user, task status
            // allows changes. The first failure returns false.
            if (!MenuPurviewData.CanEdit)
            {
                return false;
            }
            //加载内容
            DataAccess.Model.Task.Tasks tasks = Search(menuID, tid);
            if (tasks == null)
                return false;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(tasks))
                return false;
            try
            {
                // Runs Init and the task lookup again through the three-argument Search before the
                // existing participant is changed.
                DataAccess.Model.Task.Participants participants = Search(menuID, tid, id);
                if (participants != null)
                {
                    participants.Name = name;
                    // A birthday string that Convert.ToDateTime cannot parse throws
                    // FormatException, which the catch below turns into false.
                    participants.Birthday = Convert.ToDateTime(birthday);
                    // Integer casts to these enums accept any value, including values with no
                    // named member.
                    participants.Title = (DataAccess.Model.Task.Enum.Title)title;
                    participants.Positions = (DataAccess.Model.Task.Enum.Positions)positions;
                    participants.Education = (DataAccess.Model.Task.Enum.Education)education;
                    participants.Expertise = expertise;
                    participants.Department = department;
                    return DataAccess.Model.Task.Tasks.Update(participants, tid);
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        [ScriptMethod]
        [WebMethod(EnableSession = true)]
        public bool Delete(int menuID, int tid, int id)
        {
            if (!Init(menuID))
            {
                return false;
            }
            if (!MenuPurviewData.CanDelete)
            {
                return false;
            }
            //加载内容
            DataAccess.Model.Task.Tasks tasks = Search(menuID, tid);
            if (tasks == null)
                return false;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(tasks))
                return false;
            // Deletes by ID alone with no prior lookup of the participant, so the data layer's
            // result decides success.
            DataAccess.Model.Task.Participants participants = new DataAccess.Model.Task.Participants();
            participants.ID = id;
            return DataAccess.Model.Task.Tasks.Delete(participants, tid);
        }
        [WebMethod(EnableSession = true)]
        [ScriptMethod]
        public int Insert(int menuID, int tid, string name, String birthday, int title, int positions, int education, string expertise, string department)
        {
            // Returns 0 on every refusal and on any exception; otherwise it returns whatever
            // Tasks.Insert returns.
            if (!Init(menuID))
            {
                return 0;
            }
            if (!MenuPurviewData.CanAdd)
            {
                return 0;
            }
            //加载内容
            DataAccess.Model.Task.Tasks tasks = Search(menuID, tid);
            if (tasks == null)
                return 0;
            if (!DataAccess.Model.Task.Tasks.OnStatusCanModify(tasks))
                return 0;
            try
            {
                DataAccess.Model.Task.Participants participants = new DataAccess.Model.Task.Participants();
                participants.Name = name;
                participants.Birthday = Convert.ToDateTime(birthday);
                participants.Title = (DataAccess.Model.Task.Enum.Title)title;
                participants.Positions = (DataAccess.Model.Task.Enum.Positions)positions;
                participants.Education = (DataAccess.Model.Task.Enum.Education)education;
                participants.Expertise = expertise;
                participants.Department = department;
                return DataAccess.Model.Task.Tasks.Insert(participants, tid);
            }
            catch
            {
                return 0;
            }
        }
    }
}
