/*
 * Holds a list of development results in an array and turns it to and from one delimited string,
 * in which records are joined by "{$$}" and the seven fields of each record by "{$}". Insert,
 * Update, Delete and Search work on the array by ID, taking it by ref where its length can change.
 * Clone copies fields from one object into another. Callers deserialize, change the array, then
 * serialize it again.
 */
#region
using System;
using System.Collections.Generic;
#endregion

namespace DataAccess.Model.Task
{
    /// <summary>
    /// 主要成果
    /// </summary>
    public class MainResults
    {
        private int _ID;
        public int ID{get{return _ID;}set{_ID=value;}}

        //编号
        private string _no = "";
        public string NO{get{return _no;}set{_no=value;}}

        /// <summary>
        /// Both dates start at the time the object is constructed.
        /// </summary>
        private DateTime _startTime = DateTime.Now;
        public DateTime StartTime{get{return _startTime;}set{_startTime=value;}}

        private DateTime _endTime = DateTime.Now;
        public DateTime EndTime{get{return _endTime;}set{_endTime=value;}}

        //开发成果名称
        private string _resultsName = "";
        public string ResultsName{get{return _resultsName;}set{_resultsName=value;}}

        //开发成果形式
        private string _resultsForm = "";
        public string ResultsForm{get{return _resultsForm;}set{_resultsForm=value;}}

        //名称
        private string _name = "";
        public string Name{get{return _name;}set{_name=value;}}

        /// <summary>
        /// 克隆方法
        /// </summary>
        /// <param name="mr1">原始已存在对象</param>
        /// <param name="mr2">被克隆对象</param>
        /// <returns></returns>
        public static bool Clone(MainResults mr1,MainResults mr2)
        {
            // Copies every field from mr2 into mr1 and always returns true. mr1 must not be null.
            mr1.ID=mr2.ID;
            mr1.NO=mr2.NO;
            mr1.StartTime=mr2.StartTime;
            mr1.EndTime=mr2.EndTime;
            mr1.ResultsName=mr2.ResultsName;
            mr1.ResultsForm=mr2.ResultsForm;
            mr1.Name=mr2.Name;
            return true;
        }
         #region 字符串转化为对象

        /// <summary>
        /// 字符串转化为对象
        /// </summary>
        /// <param name="mr">MainResults</param>
        /// <returns>MainResults对象集合</returns>
        public static MainResults[] Deserialize(string mr)
        {
            MainResults[] mts = null;
            try
            {
                // Empty records are dropped, so an empty input gives an empty array. A null input
                // throws and lands in the catch.
                string[] smr = mr.Split(new string[] { "{$$}" }, StringSplitOptions.RemoveEmptyEntries);
                mts = new MainResults[smr.Length];
                for(int i = 0;i<smr.Length;i++)
                {
                    string[] strMainResults = smr[i].Split(new string[] { "{$}" }, StringSplitOptions.None);
                    mts[i] = new MainResults();
                    int _out = 0;
                    // A non-numeric ID becomes 0.
                    int.TryParse(strMainResults[0], out _out);
                    mts[i].ID = _out;
                    // If any record has fewer than seven fields, this throws, and the catch then
                    // returns an empty array for the whole input, not just for that record.
                    mts[i].NO = strMainResults[1];
                    DateTime _dtOut;
                    // A date that does not parse becomes the current time.
                    if (!DateTime.TryParse(strMainResults[2], out _dtOut))
                        _dtOut = DateTime.Now;
                    mts[i].StartTime = _dtOut;
                    if (!DateTime.TryParse(strMainResults[3], out _dtOut))
                        _dtOut = DateTime.Now;
                    mts[i].EndTime = _dtOut;                    
                    mts[i].ResultsName = strMainResults[4];
                    mts[i].ResultsForm = strMainResults[5];
                    mts[i].Name = strMainResults[6];
                }
            }
            catch
            {
                mts = new MainResults[0];
            }
            return mts;
        }

        /// <summary>
        /// 对象序列化为字符串
        /// </summary>
        /// <param name="mrs">MainResults对象集合</param>
        /// <returns>字符串</returns>
        public static string Serialize(MainResults[] mrs)
        {
            string mr = "";
            try
            {
                for (int i = 0; i < mrs.Length; i++)
                {
                    mr += mrs[i].ID.ToString() + "{$}";
                    mr += mrs[i].NO + "{$}";
                    // Only the date part is written, so the time of day is lost on the round trip
                    // and comes back as midnight.
                    mr += mrs[i].StartTime.ToString("yyyy-MM-dd") + "{$}";
                    mr += mrs[i].EndTime.ToString("yyyy-MM-dd") + "{$}";
                    mr += mrs[i].ResultsName + "{$}";
                    mr += mrs[i].ResultsForm + "{$}";
                    mr += mrs[i].Name;

                    // The separator goes only between records: two records give
                    // "1{$}...{$}x{$$}2{$}..." with no trailing "{$$}".
                    if (i != mrs.Length - 1)
                        mr += "{$$}";
                }
            }
            catch
            {
                // A null array or a null element ends in the catch and gives an empty string.
                mr = "";
            }
            return mr;
        }

        #endregion

        /// <summary>
        /// 添加一条MainResults
        /// </summary>
        /// <param name="mr">MainResults</param>
        /// <param name="mrs">MainResults集合</param>
        /// <returns>MainResultsID</returns>
        public static int Insert(MainResults mr, ref MainResults[] mrs)
        {
            try
            {
                // The new ID is the last element's ID plus one, not the largest: for IDs 1, 5, 3
                // it is 4. An empty array starts at 1.
                if (mrs.Length == 0)
                    mr.ID = 1;
                else
                    mr.ID = mrs[mrs.Length - 1].ID + 1;
                // Array.Resize puts a new, longer array into the ref variable, so the caller's
                // variable sees the added element.
                Array.Resize<MainResults>(ref mrs, mrs.Length + 1);
                mrs[mrs.Length - 1] = mr;

                return mr.ID;
            }
            catch
            {
                // A null array throws and gives 0.
                return 0;
            }
        }

        /// <summary>
        /// 编辑MainResults
        /// </summary>
        /// <param name="mr">MainResults</param>
        /// <param name="mrs">MainResults集合</param>
        /// <returns>T:成功,F:不成功</returns>
        public static bool Update(MainResults mr, ref MainResults[] mrs)
        {
            bool _isOperate = false;
            for (int i = 0; i < mrs.Length; i++)
            {
                if (mrs[i].ID == mr.ID)
                {
                    // The matching element is replaced by the given object itself. Only the first
                    // element with that ID is changed.
                    mrs[i] = mr;
                    _isOperate = true;
                    break;
                }
            }
            return _isOperate;
        }

        /// <summary>
        /// 删除MainResults
        /// </summary>
        /// <param name="mr">MainResults</param>
        /// <param name="mrs">MainResults集合</param>
        /// <returns>T:成功,F:不成功</returns>
        public static bool Delete(MainResults mr, ref MainResults[] mrs)
        {
            bool _isOperate = false;
            for (int mri = 0; mri < mrs.Length; mri++)
            {
                if (mrs[mri].ID == mr.ID)
                {
                    // Later elements shift down one place over the match, then the array shrinks
                    // by one: for IDs 1, 2, 3, deleting 2 leaves 1, 3.
                    for (int i = mri; i < mrs.Length - 1; i++)
                    {
                        mrs[i] = mrs[i + 1];
                    }
                    Array.Resize<MainResults>(ref mrs, mrs.Length - 1);
                    _isOperate = true;
                    break;
                }
            }
            return _isOperate;
        }

        /// <summary>
        /// 查询MainResults
        /// </summary>
        /// <param name="mr">MainResults</param>
        /// <param name="mrs">MainResults集合</param>
        /// <returns>T:成功,F:不成功</returns>
        public static bool Search(MainResults mr, MainResults[] mrs)
        {
            bool _isOperate = false;
            for (int i = 0; i < mrs.Length; i++)
            {
                if (mrs[i].ID == mr.ID)
                {
                    // On a match, the found element's fields are copied into mr, which is how the
                    // result reaches the caller.
                    Clone(mr, mrs[i]);
                    _isOperate = true;
                    break;
                }
            }
            return _isOperate;
        }

        /// <summary>
        /// 获取MainResults列表
        /// </summary>
        /// <param name="mrs">MainResults集合</param>
        /// <returns>MainResults集合</returns>
        public static MainResults[] List(MainResults[] mrs)
        {
            // Returns the same array reference it was given.
            return mrs;
        }
    }
}
