/*
 * Holds one expert's details and provides static helpers that keep a list of experts both as a
 * Participants array and as a delimited string. Serialize writes eight fields per expert joined by
 * {$}, with enum values as integer codes and the birthday as yyyy-MM-dd, and separates experts
 * with {$$}; Deserialize reverses this. Insert, Update, Delete and Search work on an array the
 * caller passes in and match experts by ID. Insert and Delete replace that array through ref.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
namespace DataAccess.Model.Task
{
    /// <summary>
    /// 专家
    /// </summary>
    public class Participants
    {
        private int _ID = 0;
        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            get { return _ID; }
            set { this._ID = value; }
        }
        private string _name = "";
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { this._name = value; }
        }
        /// <summary>
        /// Defaults to the current time when the object is created, which is also the fallback
        /// Deserialize uses for a birthday it cannot parse.
        /// </summary>
        private DateTime _birthday = DateTime.Now;
        /// <summary>
        /// 生日
        /// </summary>
        public DateTime Birthday
        {
            get { return _birthday; }
            set { this._birthday = value; }
        }
        private Enum.Title _title = Enum.Title.其他职称;
        /// <summary>
        /// 职称
        /// </summary>
        public Enum.Title Title
        {
            get { return _title; }
            set { this._title = value; }
        }
        private Enum.Positions _positions = Enum.Positions.局长;
        /// <summary>
        /// 行政职务
        /// </summary>
        public Enum.Positions Positions
        {
            get { return _positions; }
            set { this._positions = value; }
        }
        private Enum.Education _education = Enum.Education.博士;
        /// <summary>
        /// 文化程度
        /// </summary>
        public Enum.Education Education
        {
            get { return _education; }
            set { this._education = value; }
        }
        private string _expertise = "";
        /// <summary>
        /// 专长
        /// </summary>
        public string Expertise
        {
            get { return _expertise; }
            set { this._expertise = value; }
        }
        private string _department = "";
        /// <summary>
        /// 单位
        /// </summary>
        public string Department
        {
            get { return _department; }
            set { this._department = value; }
        }

        #region 克隆
        /// <summary>
        /// 克隆 Participant
        /// </summary>
        /// <param name="p1">DateAccess.Model.Task.Participant</param>
        /// <param name="p2">DateAccess.Model.Task.Participant</param>
        public static bool Clone(Participants p1,Participants p2)
        {
            // Copies every property of p2 onto p1 one by one and returns true. p1 stays a separate
            // object, and a null argument throws NullReferenceException.
            p1.ID = p2.ID;
            p1.Name = p2.Name;
            p1.Birthday = p2.Birthday;
            p1.Title = p2.Title;
            p1.Positions = p2.Positions;
            p1.Education = p2.Education;
            p1.Expertise = p2.Expertise;
            p1.Department = p2.Department;
            return true;
        }
        #endregion

        #region 反序列
        /// <summary>
        /// 反序列 
        /// </summary>
        /// <param name="participant">字符串</param>
        public static Participants[] Deserialize(string participant)
        {
            Participants[] workses = null;
            try
            {
                // Experts are split on {$$} with empty pieces dropped, so an empty string yields
                // an empty array, and a null string reaches the catch and also yields one.
                string[] source = participant.Split(new string[] {"{$$}"},StringSplitOptions.RemoveEmptyEntries);
                workses = new Participants[source.Length];
                for (int i = 0; i < source.Length; i++)
                {
                    // Each expert needs at least eight {$}-separated fields in Serialize's order.
                    // Fewer fields make an index throw, and any throw, including a non-numeric
                    // enum code, empties the whole result rather than just that expert. Text
                    // containing {$} or {$$} shifts or splits fields.
                    string[] _participants = source[i].Split(new string[] {"{$}"},StringSplitOptions.None);
                    workses[i] = new Participants();
                    int id;
                    // A non-numeric ID becomes 0 instead of failing.
                    int.TryParse(_participants[0], out id);
                    workses[i].ID = id;
                    workses[i].Name = _participants[1];
                    DateTime birthday;
                    if (!DateTime.TryParse(_participants[2], out birthday))
                    {
                        birthday = DateTime.Now;
                    }
                    workses[i].Birthday = birthday;
                    // Enum codes are cast without a range check, so an unknown integer becomes an
                    // enum value with no name.
                    workses[i].Title = (Enum.Title)Convert.ToInt32(_participants[3]);
                    workses[i].Positions = (Enum.Positions)Convert.ToInt32(_participants[4]);
                    workses[i].Education = (Enum.Education)Convert.ToInt32(_participants[5]);
                    workses[i].Expertise = _participants[6];
                    workses[i].Department = _participants[7];
                }
            }
            catch
            {
                workses = new Participants[0];
            }
            return workses;
        }
        #endregion

        #region 序列化
        /// <summary>
        /// 序列化
        /// </summary>
        /// <param name="participants">DateAccess.Model.Task.Participants 数组</param>
        public static string Serialize(Participants[] participants)
        {
            string _result = "";
            try
            {
                for (int i = 0; i < participants.Length; i++)
                {
                    // Writes ID, name, birthday, the three enum codes, expertise and department.
                    // The birthday keeps only its date part, so the time of day is lost on the way
                    // back through Deserialize, and a null string field adds nothing to the text.
                    _result = _result
                    + participants[i].ID + "{$}" + participants[i].Name + "{$}"
                    + participants[i].Birthday.ToString("yyyy-MM-dd") + "{$}"
                    + (int)participants[i].Title + "{$}" + (int)participants[i].Positions + "{$}" + (int)participants[i].Education + "{$}"
                    + participants[i].Expertise + "{$}" + participants[i].Department;
                    // {$$} goes only between experts, so two experts give first{$$}second with no
                    // trailing separator.
                    if (i != participants.Length - 1)
                    {
                        _result += "{$$}";
                    }
                }
            }
            catch
            {
                // A null array or null element ends in an empty result rather than a partial
                // string.
                _result = "";
            }
            return _result;
        }
        #endregion

        #region 专家增删改查
        /// <summary>
        /// 添加专家
        /// </summary>
        /// <param name="participant">专家对象</param>
        /// <param name="participants">专家数组</param>
        /// <returns>返回id</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public static int Insert(Participants participant,ref Participants[] participants)
        {
            // MethodImpl Synchronized makes concurrent Insert calls run one at a time by locking
            // the type. The new ID is the last element's ID plus 1, not the maximum, so IDs stay
            // unique only while the array is in ascending ID order, which appending here and
            // order-keeping Delete preserve. For example, IDs 1, 2, 5 give 6, but after deleting 5
            // the next Insert gives 3.
            try
            {
                //得到最大id
                if (participants.Length == 0)
                {
                    participant.ID = 1;
                }
                else
                {
                    participant.ID = participants[participants.Length - 1].ID + 1;
                }
                //插入
                Array.Resize(ref participants,participants.Length + 1);
                participants[participants.Length - 1] = participant;

                return participant.ID;
            }
            catch
            {
                // A null array or null last element ends up here and returns 0.
                return 0;
            }
        }
        /// <summary>
        /// 修改专家
        /// </summary>
        /// <param name="participant">专家对象</param>
        /// <param name="participants">专家数组</param>
        public static bool Update(Participants participant, ref Participants[] participants)
        {
            bool _result = false;
            // Puts the passed object itself, not a copy, in place of the first element with a
            // matching ID, so later changes to participant show in the array. Returns false when
            // no ID matches.
            for (int i = 0; i < participants.Length; i++)
            {
                if (participants[i].ID == participant.ID)
                {
                    participants[i] = participant;
                    _result = true;
                    break;
                }
            }
            return _result;
        }
        /// <summary>
        /// 删除专家
        /// </summary>
        /// <param name="participant">专家对象</param>
        /// <param name="participants">专家数组</param>
        public static bool Delete(Participants participant, ref Participants[] participants)
        {
            bool _result = false;
            for (int i = 0; i < participants.Length; i++)
            {
                if (participants[i].ID == participant.ID)
                {
                    // Shifts later experts left over the match and drops the last slot, keeping
                    // the rest in order. Only the first match is removed.
                    for (int c = i; c < participants.Length - 1; c++)
                    {
                        participants[c] = participants[c + 1];
                    }
                    Array.Resize(ref participants, participants.Length - 1);
                    _result = true;
                    break;
                }
            }
            return _result;
        }
        /// <summary>
        /// 查找专家
        /// </summary>
        /// <param name="participant">专家对象</param>
        /// <param name="participants">专家数组</param>
        public static bool Search(Participants participant, Participants[] participants)
        {
            bool _result = false;
            for (int i = 0; i < participants.Length; i++)
            {
                if (participants[i].ID == participant.ID)
                {
                    // Fills the caller's participant with the matching expert's fields via Clone,
                    // so only ID needs to be set on input and the array element is not shared.
                    Participants.Clone(participant, participants[i]);
                    _result = true;
                    break;
                }
            }
            return _result;
        }
        /// <summary>
        /// 专家列表
        /// </summary>
        /// <param name="participants">专家数组</param>
        public static Participants[] List(Participants[] participants)
        {
            // Returns the same array reference, not a copy.
            return participants;
        }
        #endregion
    }
}
