/*
 * Maps one research-topic record between the Tasks table and an in-memory object, and offers
 * static helpers that read, write and edit it. Scalar fields map to columns one to one and enum
 * fields travel as their integer values. Each of the five array-valued collections is turned into
 * text by its element type's Serialize and rebuilt by its Deserialize. Inserts and updates go
 * through the TasksInsert and TasksUpdate stored procedures and paging goes through TasksList,
 * while single-row lookup and deletion by ID use inline SQL keyed on PKID. The collection helpers
 * at the end share one read-modify-write path: load the task with Search, let the element type
 * change its array by ref, then save the whole row again with Update.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataAccess.Model.Task.Enum;

namespace DataAccess.Model.Task
{
    /// <summary>
    /// Tasks 实体类
    /// </summary>
    public class Tasks
    {
        #region 私有字段

        /// <summary>
        /// Shared default for every date that has not been filled in; each DateTime field below
        /// starts at this value through NullTime. It lies inside the range of SqlDbType.DateTime,
        /// which DateTime.MinValue (year 1) does not, so an untouched date can still be sent as a
        /// parameter and read back without error.
        /// </summary>
        private static DateTime _nulltime = new DateTime(1970, 01, 01, 0, 0, 0);
        /// <summary>
        /// Database key (PKID column). It stays 0 on a new object: Insert does not send it but
        /// returns the key that TasksInsert hands back, while Update and both Delete paths use it
        /// to pick the row.
        /// </summary>
        private int _id;
        /// <summary>
        /// Sent as VarChar(20) and read back without Trim, unlike Title and Department.
        /// </summary>
        private string _no = ""; //课题编号
        private string _title = "";//课题名称
        private string _department = "";//课题申报单位
        /// <summary>
        /// Starts at NullTime, so a caller that never sets it writes 1970-01-01 rather than a
        /// current time; nothing in this class stamps any date automatically.
        /// </summary>
        private DateTime _jointime = NullTime; //填报时间
        private string _ADUserName1 = ""; //填报人
        private DateTime _ADUserName1Time = NullTime; //填报人时间
        /// <summary>
        /// Plain int ID with a default of 0; none of the user IDs here are checked against any
        /// other table before they are saved.
        /// </summary>
        private int _userid; //责任人ID
        private DateTime _passtime = NullTime;//审核时间
        private int _passuserid; //申报领导审核人
        private int  _leadingPassUserID;//课题组领导审核人
        private DateTime _leadingPassTime = NullTime;//课题领导组审核时间
        private DateTime _overtime = NullTime;//结题时间
        private int _overuserid; //结题领导审核人
        private string _responsiblePersons = "";//项目责任人
        /// <summary>
        /// The enum fields start at fixed members and are stored as their integer values through an
        /// (int) cast. Deserialize casts the stored integer straight back, so the numeric values of
        /// these enums must stay stable for saved rows to load as the same members.
        /// </summary>
        private Sex _rpsex = Sex.男; //性别
        private National _RPNational = National.汉族;//民族
        private DateTime _RPBirthday = NullTime;//出生日期
        private Positions _RPPositions = Positions.局长; //职务
        private Title _RPTitle = DataAccess.Model.Task.Enum.Title.其他职称; //职称
        private string _RPExpertise = "";//专业名称
        private Education _RPEducation = Education.博士; //学位
        private string _RPWorkDepartment = "";//工作单位
        private string _RPAddress = "";//通讯地址
        /// <summary>
        /// Sent as Char(6), a fixed-length type, so a shorter value comes back padded with spaces;
        /// Deserialize trims it (for example "1234" returns as "1234" plus two spaces and is
        /// trimmed back to "1234").
        /// </summary>
        private string _RPPostCode = "";//邮政编码
        private string _RPPhone = "";//联系电话
        private string _RPEmail = "";//电子邮件
        /// <summary>
        /// The five collection fields start as empty arrays, so a new task serializes empty
        /// collections and the Length checks in the MainResults and FinalResearchResults helpers
        /// can run on it. The setters accept null and keep it as given.
        /// </summary>
        private Participants[] _participants = new Participants[0];//课题参加者
        /// <summary>
        /// A single enum value, not an array like the surrounding result fields; stored as an
        /// integer column.
        /// </summary>
        private FinalResultsExpected _FinalResultsExpected = FinalResultsExpected.其它; //最终成果
        private RelatedResearchResults[] _RelatedResearchResults = new RelatedResearchResults[0]; //与本課題相关的研究酸果
        private ResearchUndertakens[] _ResearchUndertakens = new ResearchUndertakens[0]; //当前研究课题
        private string _DesignVerificationIssues = "";//课题设计论证
        private string _CompletedTheFeasibilityAnalysis = "";//可行性分析
        private MainResults[] _MainResults = new MainResults[0]; //已取得的主要成绩和初步效果
        private FinalResearchResults[] _FinalResearchResults = new FinalResearchResults[0]; //最终研究成果
        private string _TaskApplyDepartmentViews = "";//课题申报单位意见
        private string _ADUserName2 = ""; //申报单位领导人
        private DateTime _ADUserName2Time = NullTime;//时间
        private string _TotalGroupViews = "";//总课题组评审意见
        private string _TotalGroupUserName = "";
        private DateTime _TotalGroupUserNameTime = NullTime;
        private string _LeadingGroupViews = ""; //课题领导小组审核意见
        private string _LeadingGroupViewsUserName = "";
        private DateTime _LeadingGroupViewsUserNameTime = NullTime;

        /// <summary>
        /// Base name of the attachment: Delete(Tasks) builds the file path from the upload folder,
        /// this value and the ".ascx" extension. Deserialize trims it so the joined path has no
        /// padding.
        /// </summary>
        private string _docfile = ""; //附件链接
        /// <summary>
        /// Has no initializer, so a new task holds the zero value of TaskStatus until set;
        /// OnStatusCanModify decides editability from this field alone.
        /// </summary>
        private TaskStatus _status; //当前课题状态
        private int _bigClassID; //课题大类
        /// <summary>
        /// Plain int; nothing in this class checks that it holds one of the two values named in its
        /// comment.
        /// </summary>
        private int _integrity;//课题完整性 0 完整  1 缺少附件

        #endregion

        #region 公共属性
        /// <summary>
        /// Read-only access to the shared default date; there is no setter, so every instance and
        /// every field initializer sees the same value.
        /// </summary>
        public static DateTime NullTime
        {
            get { return _nulltime; }
        }
        /// <summary>
        /// No checks on set; a caller may assign any value, but Insert ignores it and only Update
        /// and Delete act on it.
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        /// <summary>
        /// 课题编号
        /// </summary>
        public string NO
        {
            set { _no = value; }
            get { return _no; }
        }
        /// <summary>
        /// 课题名称
        /// </summary>
        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }
        /// <summary>
        /// 课题申报单位
        /// </summary>
        public string Department
        {
            set { _department = value; }
            get { return _department; }
        }

        /// <summary>
        /// 填报时间
        /// </summary>
        public DateTime JoinTime
        {
            set { _jointime = value; }
            get { return _jointime; }
        }
        /// <summary>
        /// 填报人
        /// </summary>
        public string ADUserName1
        {
            set { _ADUserName1 = value; }
            get { return _ADUserName1; }
        }
        /// <summary>
        /// 填报时间
        /// </summary>
        public DateTime ADUserName1Time
        {
            set { _ADUserName1Time = value; }
            get { return _ADUserName1Time; }
        }
        /// <summary>
        /// 责任人ID
        /// </summary>
        public int UserID
        {
            set { _userid = value; }
            get { return _userid; }
        }
        /// <summary>
        /// 审核时间
        /// </summary>
        public DateTime PassTime
        {
            set { _passtime = value; }
            get { return _passtime; }
        }

        /// <summary>
        /// 申报领导审核人
        /// </summary>
        public int PassUserID
        {
            set { _passuserid = value; }
            get { return _passuserid; }
        }

        /// <summary>
        /// 课题领导组审核人
        /// </summary>
        public int LeadingPassUserID
        {
            set { _leadingPassUserID = value; }
            get { return _leadingPassUserID; }
        }
        /// <summary>
        /// 课题领导组审核时间
        /// </summary>
        public DateTime LeadingPassTime
        {
            set { _leadingPassTime = value; }
            get { return _leadingPassTime; }
        }

        /// <summary>
        /// 结题时间
        /// </summary>
        public DateTime OverTime
        {
            set { _overtime = value; }
            get { return _overtime; }
        }

        /// <summary>
        /// 结题审核人
        /// </summary>
        public int OverUserID
        {
            set { _overuserid = value; }
            get { return _overuserid; }
        }
        /// <summary>
        /// 项目责任人
        /// </summary>
        public string ResponsiblePersons
        {
            set { _responsiblePersons = value; }
            get { return _responsiblePersons; }
        }
        /// <summary>
        /// 项目责任人性别
        /// </summary>
        public Sex RPSex
        {
            set { _rpsex = value; }
            get { return _rpsex; }
        }
        /// <summary>
        /// 项目责任人民族
        /// </summary>
        public National RPNational
        {
            set { _RPNational = value; }
            get { return _RPNational; }
        }
        /// <summary>
        /// 项目责任人出生年月
        /// </summary>
        public DateTime RPBirthday
        {
            set { _RPBirthday = value; }
            get { return _RPBirthday; }
        }
        /// <summary>
        /// 项目责任人职务
        /// </summary>
        public Positions RPPositions
        {
            set { _RPPositions = value; }
            get { return _RPPositions; }
        }
        /// <summary>
        /// 项目责任人职称
        /// </summary>
        public Title RPTitle
        {
            set { _RPTitle = value; }
            get { return _RPTitle; }
        }
        /// <summary>
        /// 项目责任人专业名称
        /// </summary>
        public string RPExpertise
        {
            set { _RPExpertise = value; }
            get { return _RPExpertise; }
        }
        /// <summary>
        /// 项目责任人学位
        /// </summary>
        public Education RPEducation
        {
            set { _RPEducation = value; }
            get { return _RPEducation; }
        }
        /// <summary>
        /// 项目责任人工作单位
        /// </summary>
        public string RPWorkDepartment
        {
            set { _RPWorkDepartment = value; }
            get { return _RPWorkDepartment; }
        }
        /// <summary>
        /// 项目责任人通讯地址
        /// </summary>
        public string RPAddress
        {
            set { _RPAddress = value; }
            get { return _RPAddress; }
        }
        /// <summary>
        /// 项目责任人邮政编码
        /// </summary>
        public string RPPostCode
        {
            set { _RPPostCode = value; }
            get { return _RPPostCode; }
        }
        /// <summary>
        /// 项目责任人联系电话
        /// </summary>
        public string RPPhone
        {
            set { _RPPhone = value; }
            get { return _RPPhone; }
        }
        /// <summary>
        /// 项目责任人电子邮件
        /// </summary>
        public string RPEmail
        {
            set { _RPEmail = value; }
            get { return _RPEmail; }
        }
        /// <summary>
        /// 课题参加者
        /// </summary>
        public Participants[] Participants
        {
            // The setter stores the array reference it is given; the collection helpers below
            // replace it with the array that comes back through ref after an insert, update or
            // delete.
            set { _participants = value; }
            get { return _participants; }
        }
        /// <summary>
        /// 最终成果
        /// </summary>
        public FinalResultsExpected FinalResultsExpected
        {
            set { _FinalResultsExpected = value; }
            get { return _FinalResultsExpected; }
        }
        /// <summary>
        /// 与本課題相关的研究酸果
        /// </summary>
        public RelatedResearchResults[] RelatedResearchResults
        {
            set { _RelatedResearchResults = value; }
            get { return _RelatedResearchResults; }
        }
        /// <summary>
        /// 当前研究课题
        /// </summary>
        public ResearchUndertakens[] ResearchUndertakens
        {
            set { _ResearchUndertakens = value; }
            get { return _ResearchUndertakens; }
        }
        /// <summary>
        /// 课题设计论证
        /// </summary>
        public string DesignVerificationIssues
        {
            set { _DesignVerificationIssues = value; }
            get { return _DesignVerificationIssues; }
        }
        /// <summary>
        /// 可行性分析
        /// </summary>
        public string CompletedTheFeasibilityAnalysis
        {
            set { _CompletedTheFeasibilityAnalysis = value; }
            get { return _CompletedTheFeasibilityAnalysis; }
        }
        /// <summary>
        /// 已取得的主要成绩和初步效果
        /// </summary>
        public MainResults[] MainResults
        {
            set { _MainResults = value; }
            get { return _MainResults; }
        }
        /// <summary>
        /// 最终研究成果
        /// </summary>
        public FinalResearchResults[] FinalResearchResults
        {
            set { _FinalResearchResults = value; }
            get { return _FinalResearchResults; }
        }
        /// <summary>
        /// 课题申报单位意见
        /// </summary>
        public string TaskApplyDepartmentViews
        {
            set { _TaskApplyDepartmentViews = value; }
            get { return _TaskApplyDepartmentViews; }
        }
        /// <summary>
        /// 申报单位领导人
        /// </summary>
        public string ADUserName2
        {
            set { _ADUserName2 = value; }
            get { return _ADUserName2; }
        }
        /// <summary>
        /// 时间
        /// </summary>
        public DateTime ADUserName2Time
        {
            set { _ADUserName2Time = value; }
            get { return _ADUserName2Time; }
        }
        /// <summary>
        /// 总课题组评审意见
        /// </summary>
        public string TotalGroupViews
        {
            set { _TotalGroupViews = value; }
            get { return _TotalGroupViews; }
        }
        
        /// <summary>
        /// The property name differs from its backing field _TotalGroupUserName; the
        /// stored-procedure parameter and the column read in Deserialize both use the property's
        /// name, TotalGroupViewsUserName.
        /// </summary>
        public string TotalGroupViewsUserName
        {
            set { _TotalGroupUserName = value; }
            get { return _TotalGroupUserName; }
        }

        public DateTime TotalGroupViewsUserNameTime
        {
            set { _TotalGroupUserNameTime = value; }
            get { return _TotalGroupUserNameTime; }
        }

    
        /// <summary>
        /// 课题领导小组审核意见
        /// </summary>
        public string LeadingGroupViews
        {
            set { _LeadingGroupViews = value; }
            get { return _LeadingGroupViews; }
        }
        /// <summary>
        /// Backing field and column share this name; paired with LeadingGroupViewsUserNameTime
        /// below, which starts at NullTime like the other dates.
        /// </summary>
        public string LeadingGroupViewsUserName
        {
            set { _LeadingGroupViewsUserName = value; }
            get { return _LeadingGroupViewsUserName; }
        }

        public DateTime LeadingGroupViewsUserNameTime
        {
            set { _LeadingGroupViewsUserNameTime = value; }
            get { return _LeadingGroupViewsUserNameTime; }
        }
  

        /// <summary>
        /// 附件链接
        /// </summary>
        public string DocFile
        {
            set { _docfile = value; }
            get { return _docfile; }
        }

        /// <summary>
        /// 当前课题状态
        /// </summary>
        public TaskStatus Status
        {
            // No transition rules are applied on set; any TaskStatus value can be assigned
            // directly, and OnStatusCanModify only reads it.
            set { _status = value; }
            get { return _status; }
        }

        /// <summary>
        /// 课题大类
        /// </summary>
        public int BigClassID
        {
            set { _bigClassID = value; }
            get { return _bigClassID; }
        }

        public int Integrity
        {
            set { _integrity = value; }
            get { return _integrity; }
        }
        #endregion

        #region Public Static Methods
        /// <summary>
        /// 增加Task
        /// </summary>
        public static int Insert(Tasks task)
        {
            // Returns the new PKID, or 0 when anything fails. A null task throws at its first
            // property read, and any exception while building parameters or running TasksInsert is
            // swallowed by the catch, so the caller cannot tell these causes apart.
            try
            {
                // @PKID must stay at index 0 because the new key is read from _paras[0] after the
                // call; the other parameters are matched to TasksInsert by name. Enums go in as
                // integers, and each collection is flattened by its element type's Serialize into
                // one NText value, so the table holds one text column per collection.
                SqlParameter[] _paras =
                    {
                        Database.MakeOutParam("@PKID", SqlDbType.Int, 4), // 主键ID
                        Database.MakeInParam("@NO",SqlDbType.VarChar ,20,task.NO), //课题编号
                        Database.MakeInParam("@Title", SqlDbType.NVarChar, 100, task.Title),//课题名称
                        Database.MakeInParam("@Department", SqlDbType.NVarChar, 100, task.Department),//课题申报单位

                        Database.MakeInParam("@JoinTime", SqlDbType.DateTime, 8, task.JoinTime), //填报时间
                        Database.MakeInParam("@ADUserName1", SqlDbType.NVarChar, 20, task.ADUserName1), //填报人
                        Database.MakeInParam("@ADUserName1Time", SqlDbType.DateTime, 8, task.ADUserName1Time),//填报时间

                        Database.MakeInParam("@UserID", SqlDbType.Int , 4, task.UserID), 
                        
                        Database.MakeInParam("@PassTime", SqlDbType.DateTime , 8, task.PassTime),
                        Database.MakeInParam("@PassUserID", SqlDbType.Int , 4, task.PassUserID),

                        Database.MakeInParam("@LeadingPassUserID", SqlDbType.Int, 4, task.LeadingPassUserID),
                        Database.MakeInParam("@LeadingPassTime", SqlDbType.DateTime, 4, task.LeadingPassTime),
                        
                        Database.MakeInParam("@OverTime", SqlDbType.DateTime , 8, task.OverTime), 
                        Database.MakeInParam("@OverUserID", SqlDbType.Int, 4, task.OverUserID), 
                        
                        Database.MakeInParam("@ResponsiblePersons", SqlDbType.NVarChar ,100, task.ResponsiblePersons),//项目责任人
                        Database.MakeInParam("@RPSex", SqlDbType.Int , 4, (int)task.RPSex),//性别
                        Database.MakeInParam("@RPNational", SqlDbType.NVarChar, 20, (int)task.RPNational),//民族
                        Database.MakeInParam("@RPBirthday", SqlDbType.DateTime, 8, task.RPBirthday),//出生日期
                        Database.MakeInParam("@RPPositions", SqlDbType.NVarChar, 20, (int)task.RPPositions),//职务 
                        Database.MakeInParam("@RPTitle", SqlDbType.NVarChar, 20, (int)task.RPTitle),//职称
                        Database.MakeInParam("@RPExpertise", SqlDbType.NVarChar, 20, task.RPExpertise),//专业名称
                        Database.MakeInParam("@RPEducation", SqlDbType.NVarChar, 20, (int)task.RPEducation),//学位
                        Database.MakeInParam("@RPWorkDepartment", SqlDbType.NVarChar, 100, task.RPWorkDepartment),//工作单位
                        Database.MakeInParam("@RPAddress", SqlDbType.NVarChar, 100, task.RPAddress),//通讯地址
                        Database.MakeInParam("@RPPostCode", SqlDbType.Char, 6, task.RPPostCode),//邮政编码
                        Database.MakeInParam("@RPPhone", SqlDbType.VarChar, 20, task.RPPhone),//联系电话
                        Database.MakeInParam("@RPEmail", SqlDbType.VarChar, 100, task.RPEmail),//电子邮件

                        Database.MakeInParam("@Participants", SqlDbType.NText , 0,  DataAccess.Model.Task.Participants.Serialize(task.Participants)), //课题参加者
                        Database.MakeInParam("@FinalResultsExpected", SqlDbType.Int , 4, (int)task.FinalResultsExpected), //最终成果
                        Database.MakeInParam("@RelatedResearchResults", SqlDbType.NText , 0,  DataAccess.Model.Task.RelatedResearchResults.Serialize(task.RelatedResearchResults)), //与本課題相关的相关研究砜果
                        Database.MakeInParam("@ResearchUndertakens", SqlDbType.NText, 0,  DataAccess.Model.Task.ResearchUndertakens.Serialize(task.ResearchUndertakens)),
                        Database.MakeInParam("@DesignVerificationIssues", SqlDbType.NText, 0, task.DesignVerificationIssues), //课题设计论证
                        Database.MakeInParam("@CompletedTheFeasibilityAnalysis", SqlDbType.NText, 0, task.CompletedTheFeasibilityAnalysis), //可行性分析
                        Database.MakeInParam("@MainResults", SqlDbType.NText , 0,  DataAccess.Model.Task.MainResults.Serialize(task.MainResults)), //已取得的主要成绩和初步效果
                        Database.MakeInParam("@FinalResearchResults", SqlDbType.NText, 0,  DataAccess.Model.Task.FinalResearchResults.Serialize(task.FinalResearchResults)), //最终研究成果
                        Database.MakeInParam("@TaskApplyDepartmentViews", SqlDbType.NText, 0,  task.TaskApplyDepartmentViews), //课题申报单位意见
                        Database.MakeInParam("@ADUserName2", SqlDbType.NVarChar, 20,  task.ADUserName2),//申报单位领导人
                        Database.MakeInParam("@ADUserName2Time", SqlDbType.DateTime, 8, task.ADUserName2Time),//时间
                        Database.MakeInParam("@TotalGroupViews", SqlDbType.NText , 0,  task.TotalGroupViews), //总课题组评审意见
                        Database.MakeInParam("@TotalGroupViewsUserName", SqlDbType.NVarChar, 20,  task.TotalGroupViewsUserName),
                        Database.MakeInParam("@TotalGroupViewsUserNameTime", SqlDbType.DateTime, 8, task.TotalGroupViewsUserNameTime),
                        Database.MakeInParam("@LeadingGroupViews", SqlDbType.NText , 0,  task.LeadingGroupViews), //课题领导小组审核意见
                        Database.MakeInParam("@LeadingGroupViewsUserName", SqlDbType.NVarChar, 20,  task.LeadingGroupViewsUserName),
                        Database.MakeInParam("@LeadingGroupViewsUserNameTime", SqlDbType.DateTime, 8, task.LeadingGroupViewsUserNameTime),
                        Database.MakeInParam("@Status", SqlDbType.Int, 4, (int)task.Status), //课题状态
                        Database.MakeInParam("@DocFile", SqlDbType.NVarChar, 1000,  task.DocFile), //链接DOC文件
                       
                        Database.MakeInParam("@BigClassID", SqlDbType.Int , 4, task.BigClassID), //课题大类
                        Database.MakeInParam("@Integrity", SqlDbType.Int , 4, task.Integrity) //课题完整性 0 完整  1 缺少附件
                    };
                // Starts at 0 so that an output value which does not parse still yields the
                // failure result 0.
                int id = 0;   // 实体整型属性
                Database.ExecuteNonQuery(CommandType.StoredProcedure, "TasksInsert", _paras);
                // If the output Value is null, ToString throws and the catch returns 0; a DBNull
                // turns into an empty string, which TryParse rejects, leaving id at 0.
                int.TryParse(_paras[0].Value.ToString(), out id);
                return id;
            }
            catch
            {
                // Every failure path, including a null task, ends here with 0.
                return 0;
            }
        }

        /// <summary>
        /// 更新Task
        /// </summary>
        public static bool Update(Tasks task)
        {
            // Returns true whenever TasksUpdate runs without an exception, whether or not a row
            // with task.ID exists. Every column's value is sent, so a caller should start from a
            // fully loaded task, such as one from Search, or the defaults of unset fields are sent
            // too.
            try
            {
                // Same parameters and order as in Insert, except @PKID is an input carrying
                // task.ID, which names the row to change; a null task throws at this first read
                // and is caught below.
                SqlParameter[] _paras =
                    {
                        Database.MakeInParam("@PKID", SqlDbType.Int, 4, task.ID), // 主键ID
                        Database.MakeInParam("@NO",SqlDbType.VarChar ,20,task.NO), //课题编号
                        Database.MakeInParam("@Title", SqlDbType.NVarChar, 100, task.Title),//课题名称
                        Database.MakeInParam("@Department", SqlDbType.NVarChar, 100, task.Department),//课题申报单位

                        Database.MakeInParam("@JoinTime", SqlDbType.DateTime, 8, task.JoinTime), //填报时间
                        Database.MakeInParam("@ADUserName1", SqlDbType.NVarChar, 20, task.ADUserName1), //填报人
                        Database.MakeInParam("@ADUserName1Time", SqlDbType.DateTime, 8, task.ADUserName1Time),//填报时间

                        Database.MakeInParam("@UserID", SqlDbType.Int , 4, task.UserID), 
                        
                        Database.MakeInParam("@PassTime", SqlDbType.DateTime , 8, task.PassTime),
                        Database.MakeInParam("@PassUserID", SqlDbType.Int , 4, task.PassUserID),

                        Database.MakeInParam("@LeadingPassUserID", SqlDbType.Int, 4, task.LeadingPassUserID),
                        Database.MakeInParam("@LeadingPassTime", SqlDbType.DateTime, 4, task.LeadingPassTime),
                        
                        Database.MakeInParam("@OverTime", SqlDbType.DateTime , 8, task.OverTime), 
                        Database.MakeInParam("@OverUserID", SqlDbType.Int, 4, task.OverUserID), 
                        
                        Database.MakeInParam("@ResponsiblePersons", SqlDbType.NVarChar ,100, task.ResponsiblePersons),//项目责任人
                        Database.MakeInParam("@RPSex", SqlDbType.Int , 4, (int)task.RPSex),//性别
                        Database.MakeInParam("@RPNational", SqlDbType.NVarChar, 20, (int)task.RPNational),//民族
                        Database.MakeInParam("@RPBirthday", SqlDbType.DateTime, 8, task.RPBirthday),//出生日期
                        Database.MakeInParam("@RPPositions", SqlDbType.NVarChar, 20, (int)task.RPPositions),//职务 
                        Database.MakeInParam("@RPTitle", SqlDbType.NVarChar, 20, (int)task.RPTitle),//职称
                        Database.MakeInParam("@RPExpertise", SqlDbType.NVarChar, 20, task.RPExpertise),//专业名称
                        Database.MakeInParam("@RPEducation", SqlDbType.NVarChar, 20, (int)task.RPEducation),//学位
                        Database.MakeInParam("@RPWorkDepartment", SqlDbType.NVarChar, 100, task.RPWorkDepartment),//工作单位
                        Database.MakeInParam("@RPAddress", SqlDbType.NVarChar, 100, task.RPAddress),//通讯地址
                        Database.MakeInParam("@RPPostCode", SqlDbType.Char, 6, task.RPPostCode),//邮政编码
                        Database.MakeInParam("@RPPhone", SqlDbType.VarChar, 20, task.RPPhone),//联系电话
                        Database.MakeInParam("@RPEmail", SqlDbType.VarChar, 100, task.RPEmail),//电子邮件

                        Database.MakeInParam("@Participants", SqlDbType.NText , 0,  DataAccess.Model.Task.Participants.Serialize(task.Participants)), //课题参加者
                        Database.MakeInParam("@FinalResultsExpected", SqlDbType.Int , 4, (int)task.FinalResultsExpected), //最终成果
                        Database.MakeInParam("@RelatedResearchResults", SqlDbType.NText , 0,  DataAccess.Model.Task.RelatedResearchResults.Serialize(task.RelatedResearchResults)), //与本課題相关的相关研究砜果
                        Database.MakeInParam("@ResearchUndertakens", SqlDbType.NText, 0,  DataAccess.Model.Task.ResearchUndertakens.Serialize(task.ResearchUndertakens)),
                        Database.MakeInParam("@DesignVerificationIssues", SqlDbType.NText, 0, task.DesignVerificationIssues), //课题设计论证
                        Database.MakeInParam("@CompletedTheFeasibilityAnalysis", SqlDbType.NText, 0, task.CompletedTheFeasibilityAnalysis), //可行性分析

                        Database.MakeInParam("@MainResults", SqlDbType.NText , 0,  DataAccess.Model.Task.MainResults.Serialize(task.MainResults)), //已取得的主要成绩和初步效果
                        Database.MakeInParam("@FinalResearchResults", SqlDbType.NText, 0,  DataAccess.Model.Task.FinalResearchResults.Serialize(task.FinalResearchResults)), //最终研究成果
                        Database.MakeInParam("@TaskApplyDepartmentViews", SqlDbType.NText, 0,  task.TaskApplyDepartmentViews), //课题申报单位意见
                        Database.MakeInParam("@ADUserName2", SqlDbType.NVarChar, 20,  task.ADUserName2),//申报单位领导人
                        Database.MakeInParam("@ADUserName2Time", SqlDbType.DateTime, 8, task.ADUserName2Time),//时间
                        Database.MakeInParam("@TotalGroupViews", SqlDbType.NText , 0,  task.TotalGroupViews), //总课题组评审意见
                         Database.MakeInParam("@TotalGroupViewsUserName", SqlDbType.NVarChar, 20,  task.TotalGroupViewsUserName),
                        Database.MakeInParam("@TotalGroupViewsUserNameTime", SqlDbType.DateTime, 8, task.TotalGroupViewsUserNameTime),
                        Database.MakeInParam("@LeadingGroupViews", SqlDbType.NText , 0,  task.LeadingGroupViews), //课题领导小组审核意见
                        Database.MakeInParam("@LeadingGroupViewsUserName", SqlDbType.NVarChar, 20,  task.LeadingGroupViewsUserName),
                        Database.MakeInParam("@LeadingGroupViewsUserNameTime", SqlDbType.DateTime, 8, task.LeadingGroupViewsUserNameTime),
                        Database.MakeInParam("@Status", SqlDbType.Int, 4, (int)task.Status), //课题状态
                        Database.MakeInParam("@DocFile", SqlDbType.NVarChar, 1000,  task.DocFile), //链接DOC文件
                       
                        Database.MakeInParam("@BigClassID", SqlDbType.Int , 4, task.BigClassID), //课题大类
                        Database.MakeInParam("@Integrity", SqlDbType.Int, 4, task.Integrity) //课题完整性 0 完整  1 缺少附件
                    };

                // The procedure's affected-row count is not read, so a missing row does not change
                // the result.
                Database.ExecuteNonQuery(CommandType.StoredProcedure, "TasksUpdate", _paras);
                return true;
            }
            catch
            {
                // Any exception, including one from a null task or from a collection's Serialize,
                // becomes false here.
                return false;
            }
        }

        /// <summary>
        /// 删除Task
        /// </summary>
        /// <param name="id">主键ID</param>
        public static bool Delete(int id)
        {
            try
            {
                // id is an int, so the concatenated text holds only digits and an optional minus
                // sign.
                string strSQL = "DELETE FROM [Tasks] WHERE [PKID] = " + id.ToString();
                Database.ExecuteNonQuery(CommandType.Text, strSQL);
                // True even when no row matched the key; only an exception gives false.
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 删除Task且删除对应的附件
        /// </summary>
        public static bool Delete(Tasks task)
        {
            // MapPath runs before the null check, so this overload needs a current HTTP request
            // (HttpContext.Current) even when task is null.
            string path = System.Web.HttpContext.Current.Server.MapPath("~/images/uploadfiles/"); 
            if (task != null)
            {
                // The file is checked and removed before the row is deleted; if the row delete
                // then fails, the file is already gone and false comes back. Exceptions from
                // File.Delete are not caught here.
                if (System.IO.File.Exists(path + task.DocFile + ".ascx"))
                {
                    System.IO.File.Delete(path + task.DocFile + ".ascx");
                }
                // Hands off to the ID overload, which gives true unless the SQL command throws.
                return Delete(task.ID);
            }
            // A null task returns false without touching the database or the file system.
            return false;
        }


        /// <summary>
        /// 根据主键ID查询Task
        /// </summary>
        /// <param name="id">主键ID</param>
        public static Tasks Search(int id)
        {
            // TOP 1 keeps at most one row even if the key were not unique.
            string strSQL = "SELECT TOP 1 * FROM [Tasks] WHERE [PKID] = " + id.ToString();
            // Exceptions from the database layer are not caught in this method and reach the
            // caller.
            DataSet ds = Database.ExecuteDataset(CommandType.Text, strSQL);
            // A null result, no table or an empty table all mean no such task and lead to null.
            if ((ds != null) && (ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
            {
                // Deserialize can also return null when a column fails to convert, so callers get
                // null for both a missing row and an unreadable one.
                return Deserialize(ds.Tables[0].Rows[0]);
            }
            return null;
        }


        /// <summary>
        /// 分页列出Task
        /// </summary>
        /// <param name="pageIndex">当前页码(从1开始)</param>
        /// <param name="pageSize">每页显示条数,如果小于1系统将抛出异常</param>
        /// <param name="condition">查询语句中WHERE部分</param>
        /// <param name="sequence">查询语句中ORDER BY部分</param>
        /// <param name="recordCount">返回查询结果记录数,如果小于0系统将抛出异常</param>
        /// <param name="pageCount">返回查询结果共多少页</param>
        public static DataTable List(int pageIndex, int pageSize, string condition, string sequence, out int recordCount, out int pageCount)
        {
            // @RecordCount and @PageCount sit at indexes 5 and 6 and are read by position below,
            // so adding a parameter before them shifts those reads. condition and sequence are
            // passed to TasksList as text, and @SequenceHelp is derived from sequence by
            // Database.GetOrderString.
            SqlParameter[] _paras =
                    {
                        Database.MakeInParam("@PageIndex", SqlDbType.Int, 4, pageIndex),
                        Database.MakeInParam("@PageSize", SqlDbType.Int, 4, pageSize),
                        Database.MakeInParam("@Condition", SqlDbType.Char, 200, condition),
                        Database.MakeInParam("@Sequence", SqlDbType.Char, 100, sequence),
                        Database.MakeInParam("@SequenceHelp", SqlDbType.Char, 100, Database.GetOrderString(sequence)),
                        Database.MakeOutParam("@RecordCount", SqlDbType.Int, 4),
                        Database.MakeOutParam("@PageCount", SqlDbType.Int, 4)
                    };
            // Exceptions from the call are not caught here; the out parameters are only set when
            // it returns.
            DataSet ds = Database.ExecuteDataset(CommandType.StoredProcedure, "TasksList", _paras);
            if ((ds != null) && (ds.Tables.Count > 0))
            {
                // The record count is parsed into a local and then copied; for both counts
                // TryParse sets 0 when the output value does not parse.
                int tempCount;
                int.TryParse(_paras[5].Value.ToString(), out tempCount);
                int.TryParse(_paras[6].Value.ToString(), out pageCount);
                recordCount = tempCount;
                // Only the first table of the returned data set is used.
                return ds.Tables[0];
            }
            // C# requires out parameters to be assigned on every path, so the no-table case
            // reports zero records and zero pages along with null.
            recordCount = 0;
            pageCount = 0;
            return null;
        }

        #endregion

        #region 反序列化

        /// <summary>
        /// 数据表行转换为实体
        /// </summary>
        public static Tasks Deserialize(DataRow dr)
        {
            // Stays null for a null row, and is reset to null when any conversion fails.
            Tasks task = null;
            if (dr != null)
            {
                // Any single failure, such as a missing column or a DBNull in a date, int or enum
                // column, drops to the catch, so the result is either a fully filled task or null,
                // never a partly filled one.
                try
                {
                    task = new Tasks();
                    // The PKID column fills ID; Convert.ToInt32 throws on DBNull, so a row without
                    // a key yields null.
                    task.ID = Convert.ToInt32(dr["PKID"]);
                    // String columns use ToString, and DBNull.ToString gives an empty string, so
                    // null text columns load as "" rather than failing.
                    task.NO = dr["NO"].ToString();//课题编号
                    task.Title = dr["Title"].ToString().Trim();//课题名称
                    task.Department = dr["Department"].ToString().Trim();//课题申报单位
                    // Convert.ToDateTime throws on DBNull, so every date column must hold a value;
                    // dates never set before Insert arrive as the 1970-01-01 default.
                    task.JoinTime = Convert.ToDateTime(dr["JoinTime"]);//填报时间
                    task.ADUserName1 = dr["ADUserName1"].ToString();//填报人
                    task.ADUserName1Time = Convert.ToDateTime(dr["ADUserName1Time"]);//时间
                    task.UserID = Convert.ToInt32(dr["UserID"]);//责任人
                    task.PassTime = Convert.ToDateTime(dr["PassTime"]);//审核时间
                    task.PassUserID = Convert.ToInt32(dr["PassUserID"]);//申报领导审核人
                    task.LeadingPassTime = Convert.ToDateTime(dr["LeadingPassTime"]);//领导组审核人时间
                    task.LeadingPassUserID = Convert.ToInt32(dr["LeadingPassUserID"]);//领导组审核人
                    task.OverTime = Convert.ToDateTime(dr["OverTime"]);//结题时间
                    task.OverUserID = Convert.ToInt32(dr["OverUserID"]);//结题审核人
                    task.ResponsiblePersons = dr["ResponsiblePersons"].ToString();//项目责任人
                    // The enum casts do not check Enum.IsDefined, so an unknown stored number
                    // produces an enum value with no named member instead of an error.
                    task.RPSex = (Sex)Convert.ToInt32(dr["RPSex"]);//项目责任人性别
                    task.RPNational = (National)Convert.ToInt32(dr["RPNational"]);//项目责任人民族
                    task.RPBirthday = Convert.ToDateTime(dr["RPBirthday"]);//项目责任人出生年月
                    task.RPPositions = (Positions)Convert.ToInt32(dr["RPPositions"]);//项目责任人职务
                    task.RPTitle = (Title)Convert.ToInt32(dr["RPTitle"]);//项目责任人职称
                    task.RPExpertise = dr["RPExpertise"].ToString();//项目责任人专业名称
                    task.RPEducation = (Education)Convert.ToInt32(dr["RPEducation"]);//项目责任人学位
                    task.RPWorkDepartment = dr["RPWorkDepartment"].ToString();//项目责任人工作单位
                    task.RPAddress = dr["RPAddress"].ToString();//项目责任人通讯地址
                    // Trim removes the padding that the fixed-length Char(6) type adds to shorter
                    // postal codes.
                    task.RPPostCode = dr["RPPostCode"].ToString().Trim();//项目责任人邮政编码
                    task.RPPhone = dr["RPPhone"].ToString();//项目责任人联系电话
                    task.RPEmail = dr["RPEmail"].ToString();//项目责任人电子邮件
                    // Each collection column is handed as a string to its element type's
                    // Deserialize; a DBNull column arrives there as an empty string.
                    task.Participants = DataAccess.Model.Task.Participants.Deserialize(dr["Participants"].ToString());//课题参加者
                    task.FinalResultsExpected = (FinalResultsExpected)Convert.ToInt32(dr["FinalResultsExpected"]);//最终成果
                    task.RelatedResearchResults = DataAccess.Model.Task.RelatedResearchResults.Deserialize(dr["RelatedResearchResults"].ToString());//与本課題相关的研究酸果
                    task.ResearchUndertakens = DataAccess.Model.Task.ResearchUndertakens.Deserialize(dr["ResearchUndertakens"].ToString());
                    task.DesignVerificationIssues = dr["DesignVerificationIssues"].ToString();//课题设计论证
                    task.CompletedTheFeasibilityAnalysis = dr["CompletedTheFeasibilityAnalysis"].ToString();//可行性分析
                    task.MainResults = DataAccess.Model.Task.MainResults.Deserialize(dr["MainResults"].ToString());//已取得的主要成绩和初步效果
                    task.FinalResearchResults = DataAccess.Model.Task.FinalResearchResults.Deserialize(dr["FinalResearchResults"].ToString());//最终研究成果
                    task.TaskApplyDepartmentViews = dr["TaskApplyDepartmentViews"].ToString();//课题申报单位意见
                    task.ADUserName2 = dr["ADUserName2"].ToString();//申报单位领导人
                    task.ADUserName2Time = Convert.ToDateTime(dr["ADUserName2Time"]);//时间
                    task.TotalGroupViews = dr["TotalGroupViews"].ToString();//总课题组评审意见
                    task.TotalGroupViewsUserName = dr["TotalGroupViewsUserName"].ToString();
                    task.TotalGroupViewsUserNameTime = Convert.ToDateTime(dr["TotalGroupViewsUserNameTime"]);

                    task.LeadingGroupViews = dr["LeadingGroupViews"].ToString();//课题领导小组审核意见
                    task.LeadingGroupViewsUserName = dr["LeadingGroupViewsUserName"].ToString();
                    task.LeadingGroupViewsUserNameTime = Convert.ToDateTime(dr["LeadingGroupViewsUserNameTime"]);


                    // Stored as an integer and cast back without validation, like the other enums.
                    task.Status = (TaskStatus)Convert.ToInt32(dr["Status"]);//课题状态
                    // Trimmed so the value can be joined directly into the attachment path used by
                    // Delete(Tasks).
                    task.DocFile = dr["DocFile"].ToString().Trim();//链接DOC文件
                    task.BigClassID = Convert.ToInt32(dr["BigClassID"]);//课题大类
                    task.Integrity = Convert.ToInt32(dr["Integrity"]); //课题完整性
                }
                catch
                {
                    // Discards the half-built object so callers never see a task with only some
                    // fields loaded.
                    task = null;
                }
            }
            return task;
        }

        /// <summary>
        /// 数据表转换为实体数组
        /// </summary>
        public static Tasks[] Deserialize(DataTable dt)
        {
            // A null table gives null, which is different from the empty array returned for a
            // table with no rows.
            if (dt == null) return null;
            // The array has one slot per row, in row order; rows that fail to convert leave null
            // entries, so callers must check each element.
            Tasks[] tasks = new Tasks[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                tasks[i] = Deserialize(dt.Rows[i]);
            }
            return tasks;
        }

        #endregion

        #region 方法
        /// <summary>
        /// 判断节题当前状态是否允许修改
        /// </summary>
        public static bool OnStatusCanModify(Tasks task)
        {
            // Four statuses lock a task against editing; every other TaskStatus value counts as
            // editable. task.Status is read directly, so a null task throws
            // NullReferenceException.
            return !(task.Status == TaskStatus.待审核
                     || task.Status == TaskStatus.全教工作领导小组审核通过
                     || task.Status == TaskStatus.总课题组评审通过
                     || task.Status == TaskStatus.已结题);
        }
        /// <summary>
        /// 增加一个课题参加人
        /// </summary>
        public static int Insert(Participants participant, int tid)
        {
            int result;
            // Reloads the whole task from the database, so changes held in some other in-memory
            // copy of the task are neither seen nor kept.
            Tasks task = Search(tid);
            // -1 marks a task that could not be found or loaded.
            if (task == null) result = -1;
            else
            {
                // The array is taken out, changed by the element type through ref and put back,
                // because the helper may hand back a different array object than it received, for
                // example a longer one after an insert.
                Participants[] parArr = task.Participants;
                result = DataAccess.Model.Task.Participants.Insert(participant, ref parArr);
                task.Participants = parArr;
            }
            // Runs on both paths. With a null task, Update throws at its first property read
            // inside its own try and returns false, so nothing is written. Its return value is not
            // checked, so the result reports only the in-memory insert.
            Update(task);
            // The value from Participants.Insert is passed through as is, or -1 when the task was
            // not found.
            return result;
        }

        /// <summary>
        /// 更新一个课题参加人
        /// </summary>
        public static Boolean Update(Participants participant, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            // false covers a missing task; the element type's Update decides the other false
            // cases.
            if (task == null) result = false;
            else
            {
                Participants[] parArr = task.Participants;
                result = DataAccess.Model.Task.Participants.Update(participant, ref parArr);
                task.Participants = parArr;
            }
            // The row is saved only when the in-memory update reported success, so a participant
            // that did not match leaves the database untouched; the save result itself is not
            // checked.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 删除一个课题参加人
        /// </summary>
        public static Boolean Delete(Participants participant, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                Participants[] parArr = task.Participants;
                // Same take-change-put-back path as the update above, with the element type
                // removing the entry from the array.
                result = DataAccess.Model.Task.Participants.Delete(participant, ref parArr);
                task.Participants = parArr;
            }
            // Saved only after a successful removal; the whole task row is written again, not just
            // the participants column.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 查询一个课题参加人
        /// </summary>
        public static Boolean Search(Participants participant, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                Participants[] parArr = task.Participants;
                // Read-only: the array is searched in memory and nothing is saved, so no Update
                // call follows.
                result = DataAccess.Model.Task.Participants.Search(participant, parArr);
            }
            return result;
        }

        /// <summary>
        /// 增加一个与本课题相关的研究成果
        /// </summary>
        public static int Insert(RelatedResearchResults rrr, int tid)
        {
            int result;
            Tasks task = Search(tid);
            if (task == null) result = -1;
            else
            {
                // Same flow as the participant insert: take the array out, let the element type
                // insert through ref, put the result back.
                RelatedResearchResults[] rrrArr = task.RelatedResearchResults;
                result = DataAccess.Model.Task.RelatedResearchResults.Insert(rrr, ref rrrArr);
                task.RelatedResearchResults = rrrArr;
            }
            // Runs whether or not the task was found; with a null task the exception is caught
            // inside Update and nothing is written.
            Update(task);
            return result;
        }

        /// <summary>
        /// 更新一个与本课题相关的研究成果
        /// </summary>
        public static Boolean Update(RelatedResearchResults rrr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                RelatedResearchResults[] rrrArr = task.RelatedResearchResults;
                result = DataAccess.Model.Task.RelatedResearchResults.Update(rrr, ref rrrArr);
                task.RelatedResearchResults = rrrArr;
            }
            // Writes the task back only when the element type reported a successful update.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 删除一个与本课题相关的研究成果
        /// </summary>
        public static Boolean Delete(RelatedResearchResults rrr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                RelatedResearchResults[] rrrArr = task.RelatedResearchResults;
                result = DataAccess.Model.Task.RelatedResearchResults.Delete(rrr, ref rrrArr);
                task.RelatedResearchResults = rrrArr;
            }
            // Saved only after a successful removal from the in-memory array.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 查询一个与本课题相关的研究成果
        /// </summary>
        public static Boolean Search(RelatedResearchResults rrr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                RelatedResearchResults[] rrrArr = task.RelatedResearchResults;
                // Read-only lookup against the loaded array; no save follows.
                result = DataAccess.Model.Task.RelatedResearchResults.Search(rrr, rrrArr);
            }
            return result;
        }

        /// <summary>
        /// 增加一个当前研究课题
        /// </summary>
        public static int Insert(ResearchUndertakens ru, int tid)
        {
            int result;
            Tasks task = Search(tid);
            if (task == null) result = -1;
            else
            {
                // Same flow as the other collections, for the ResearchUndertakens array.
                ResearchUndertakens[] ruArr = task.ResearchUndertakens;
                result = DataAccess.Model.Task.ResearchUndertakens.Insert(ru, ref ruArr);
                task.ResearchUndertakens = ruArr;
            }
            // Called on both paths, as in the other insert helpers; its result is not checked.
            Update(task);
            return result;
        }

        /// <summary>
        /// 更新一个当前研究课题
        /// </summary>
        public static Boolean Update(ResearchUndertakens ru, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                ResearchUndertakens[] ruArr = task.ResearchUndertakens;
                result = DataAccess.Model.Task.ResearchUndertakens.Update(ru, ref ruArr);
                task.ResearchUndertakens = ruArr;
            }
            // Writes back only when the in-memory update succeeded.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 删除一个当前研究课题
        /// </summary>
        public static Boolean Delete(ResearchUndertakens ru, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                ResearchUndertakens[] ruArr = task.ResearchUndertakens;
                result = DataAccess.Model.Task.ResearchUndertakens.Delete(ru, ref ruArr);
                task.ResearchUndertakens = ruArr;
            }
            // Writes back only when the in-memory removal succeeded.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 查询一个当前研究课题
        /// </summary>
        public static Boolean Search(ResearchUndertakens ru, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                ResearchUndertakens[] ruArr = task.ResearchUndertakens;
                // Searches the loaded array only; the database is not written.
                result = DataAccess.Model.Task.ResearchUndertakens.Search(ru, ruArr);
            }
            return result;
        }
        /// <summary>
        /// 增加一个已取得的主要成绩和初步效果
        /// </summary>
        public static int Insert(MainResults mr, int tid)
        {
            int result;
            Tasks task = Search(tid);
            // Adds a cap of 10 entries. With 10 stored, Length is 10, 10 >= 10 holds and result is
            // -1, yet the Update below still rewrites the unchanged task; with 9 stored, the
            // element type's Insert runs. The null test comes first, so Length is never read on a
            // null task.
            if (task == null || task.MainResults.Length >= 10) result = -1;
            else
            {
                MainResults[] mrArr = task.MainResults;
                result = DataAccess.Model.Task.MainResults.Insert(mr, ref mrArr);
                task.MainResults = mrArr;
            }
            // Runs even when the cap was hit, saving the task with its existing entries.
            Update(task);
            return result;
        }

        /// <summary>
        /// 更新一个已取得的主要成绩和初步效果
        /// </summary>
        public static Boolean Update(MainResults mr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                MainResults[] mrArr = task.MainResults;
                result = DataAccess.Model.Task.MainResults.Update(mr, ref mrArr);
                task.MainResults = mrArr;
            }
            // No cap check is needed here because an update does not add entries; the row is saved
            // only when it succeeded.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 删除一个已取得的主要成绩和初步效果
        /// </summary>
        public static Boolean Delete(MainResults mr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                MainResults[] mrArr = task.MainResults;
                result = DataAccess.Model.Task.MainResults.Delete(mr, ref mrArr);
                task.MainResults = mrArr;
            }
            // Saved only when the element type removed an entry, which frees a slot under the cap
            // of 10.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 查询一个已取得的主要成绩和初步效果
        /// </summary>
        public static Boolean Search(MainResults mr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                MainResults[] mrArr = task.MainResults;
                // Read-only lookup; the cap plays no part here.
                result = DataAccess.Model.Task.MainResults.Search(mr, mrArr);
            }
            return result;
        }
        /// <summary>
        /// 增加一个最终研究成果
        /// </summary>
        public static int Insert(FinalResearchResults frr, int tid)
        {
            int result;
            Tasks task = Search(tid);
            // Adds a cap of 3 entries: with 2 stored, 2 >= 3 is false and the insert runs; with 3
            // stored, result is -1. The null test comes first, so Length is not read on a null
            // task.
            if (task == null || task.FinalResearchResults.Length >= 3) result = -1;
            else
            {
                FinalResearchResults[] frrArr = task.FinalResearchResults;
                result = DataAccess.Model.Task.FinalResearchResults.Insert(frr, ref frrArr);
                task.FinalResearchResults = frrArr;
            }
            // Runs on every path, including a refused insert and a missing task, as in the other
            // insert helpers.
            Update(task);
            return result;
        }

        /// <summary>
        /// 更新一个最终研究成果
        /// </summary>
        public static Boolean Update(FinalResearchResults frr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                FinalResearchResults[] frrArr = task.FinalResearchResults;
                result = DataAccess.Model.Task.FinalResearchResults.Update(frr, ref frrArr);
                task.FinalResearchResults = frrArr;
            }
            // Writes back only when the in-memory update succeeded.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 删除一个最终研究成果
        /// </summary>
        public static Boolean Delete(FinalResearchResults frr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                FinalResearchResults[] frrArr = task.FinalResearchResults;
                result = DataAccess.Model.Task.FinalResearchResults.Delete(frr, ref frrArr);
                task.FinalResearchResults = frrArr;
            }
            // Writes back only after a successful removal, which frees a slot under the cap of 3.
            if (result) Update(task);
            return result;
        }

        /// <summary>
        /// 查询一个最终研究成果
        /// </summary>
        public static Boolean Search(FinalResearchResults frr, int tid)
        {
            Boolean result;
            Tasks task = Search(tid);
            if (task == null) result = false;
            else
            {
                FinalResearchResults[] frrArr = task.FinalResearchResults;
                // Searches the loaded array only; nothing is saved.
                result = DataAccess.Model.Task.FinalResearchResults.Search(frr, frrArr);
            }
            return result;
        }
        #endregion

    }
}
