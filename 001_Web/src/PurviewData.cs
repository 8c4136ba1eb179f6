/*
 * Holds one user's permissions for one menu: the audit, recommend, top, add, edit and delete
 * flags, the role and management levels, and the menu's name, class, template and location. All
 * values enter through the constructor. MenuId, Role, DefaultPassed, ManageAll and MenuName have
 * no setter afterwards. The task service reads ManageAll and the add, edit and delete flags to
 * gate its operations.
 */
using System;

namespace web
{
    
    /// <summary>
    /// Marked serializable so instances can pass through serialization, for example in serialized
    /// session state.
    /// </summary>
    [Serializable()]
    public class PurviewData
    {
        /// <summary>
        /// Assigns each of the 17 fields from its argument. Passing location as null replaces the
        /// empty-string default.
        /// </summary>
        public PurviewData(int menuId, bool canAudit, bool canSetRecommend, bool canSetTop, bool canAdd, bool canEdit, bool canDelete, int role, int defaultPassed, int manageAll, string menuName, int bigClassID, int templateID, string location, bool totalGroupTasksAudit, bool leadingGroupTasksAudit, bool tasksOver)
        {
            _menuId = menuId;
            _canAudit = canAudit;
            _canSetRecommend = canSetRecommend;
            _canSetTop = canSetTop;
            _canAdd = canAdd;
            _canEdit = canEdit;
            _canDelete = canDelete;
            _role = role;
            _defaultPassed = defaultPassed;
            _manageAll = manageAll;
            _menuName = menuName;
            _bigClassID = bigClassID;
            _templateID = templateID;
            _location = location;
            _totalGroupTasksAudit = totalGroupTasksAudit;
            _leadingGroupTasksAudit = leadingGroupTasksAudit;
            _tasksOver = tasksOver;
        }

        /// <summary>
        /// Copies every field into a new instance through the constructor, so changing a flag on
        /// the copy leaves the original unchanged. The string fields refer to the same immutable
        /// strings.
        /// </summary>
        public PurviewData Clone()
        {
            PurviewData clone = new PurviewData(_menuId, _canAudit, _canSetRecommend, _canSetTop, _canAdd, _canEdit, _canDelete, _role, _defaultPassed, _manageAll, _menuName, _bigClassID, _templateID, _location, _totalGroupTasksAudit, _leadingGroupTasksAudit,_tasksOver);
            return clone;
        }


        private int _menuId;
        private bool _canAudit;
        private bool _canSetRecommend;
        private bool _canSetTop;
        private bool _canAdd;
        private bool _canEdit;
        private bool _canDelete;
        private int _role;
        private int _defaultPassed;
        /// <summary>
        /// Base.Search in the task service treats any non-zero value as access to tasks owned by
        /// other users.
        /// </summary>
        private int _manageAll;
        private string _menuName;
        private int _bigClassID;
        private int _templateID;
        private string _location = "";
        private bool _totalGroupTasksAudit;
        /// <summary>
        /// These two fields are public and are also exposed through LeadingGroupTasksAudit and
        /// TasksOver, so they can be written either way.
        /// </summary>
        public bool _leadingGroupTasksAudit;
        public bool _tasksOver;

        public int MenuId
        {
            get { return _menuId; }            
        }
        public bool CanAudit
        {
            get { return _canAudit; }
            set { _canAudit = value; }
        }

        /// <summary>
        /// Reads and writes _canSetRecommend.
        /// </summary>
        public bool CanSetRecommand
        {
            get { return _canSetRecommend; }
            set { _canSetRecommend = value; }
        }

        public bool CanSetTop
        {
            get { return _canSetTop; }
            set { _canSetTop = value; }
        }

        public bool CanAdd
        {
            get { return _canAdd; }
            set { _canAdd = value; }
        }

        public bool CanEdit
        {
            get { return _canEdit; }
            set { _canEdit = value; }
        }

        public bool CanDelete
        {
            get { return _canDelete; }
            set { _canDelete = value; }
        }

        public int Role
        {
            get { return _role; }          
        }

        public int DefaultPassed
        {
            get { return _defaultPassed; }
        }

        public int ManageAll
        {
            get { return _manageAll; }
        }

        public string MenuName
        {
            get { return _menuName; }            
        }

        public int BigClassID
        {
            get{ return _bigClassID;}
            set { _bigClassID = value; }
        }

        public int TemplateID
        {
            get { return _templateID; }
            set { _templateID = value; }
        }

        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        public bool TotalGroupTasksAudit
        {
            get { return _totalGroupTasksAudit; }
            set { _totalGroupTasksAudit = value; }
        }
        public bool LeadingGroupTasksAudit
        {
            get { return _leadingGroupTasksAudit; }
            set { _leadingGroupTasksAudit = value; }
        }
        public bool TasksOver
        {
            get { return _tasksOver; }
            set { _tasksOver = value; }
        }
    }
}
