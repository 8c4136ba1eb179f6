/*
 * Holds three record types, each with a set of static helpers that keep a list of records in an
 * array and store that array as one delimited string. Serialize writes each record's fields joined
 * by "{$}" and joins records with "{$$}", with dates as yyyy-MM-dd. Deserialize splits such a
 * string back into new objects, falling back to 0 for a bad ID and to the current time for a bad
 * date. Insert, Update, Delete and Search find records by ID and take the array by ref where they
 * may replace it. A caller typically deserializes a stored string, edits the array with these
 * helpers, then serializes it again.
 */
using System;
using System.Collections.Generic;

namespace DataAccess.Model.Task
{
    /// <summary>
    /// One research result record with six fields. Its serialized field order is ID, Name, Author,
    /// ResultsForm, PublicationOfJournalsOrPublishers, PublishersTime; Serialize and Deserialize
    /// must keep that order in step.
    /// </summary>
    public class RelatedResearchResults
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        private int _id;
        /// <summary>
        /// 项目ID
        /// </summary>
        public int ID
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        /// <summary>
        /// 学术论文名称
        /// </summary>
        private string _name = "";
        /// <summary>
        /// 学术论文名称
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 教研文章作者
        /// </summary>
        private string _author = "";
        /// <summary>
        /// 教研文章作者
        /// </summary>
        public string Author
        {
            get { return _author; }
            set { _author = value; }
        }
        /// <summary>
        /// 成果形式
        /// </summary>
        private string _resultsForm = "";
        /// <summary>
        /// 成果形式
        /// </summary>
        public string ResultsForm
        {
            get { return _resultsForm; }
            set { _resultsForm = value; }
        }
        /// <summary>
        /// 刊物/出版社
        /// </summary>
        private string _publicationOfJournalsOrPublishers = "";
        /// <summary>
        /// 刊物/出版社
        /// </summary>
        public string PublicationOfJournalsOrPublishers
        {
            get { return _publicationOfJournalsOrPublishers; }
            set { _publicationOfJournalsOrPublishers = value; }
        }
        /// <summary>
        /// 发表时间
        /// </summary>
        private DateTime _publishersTime = DateTime.Now;
        /// <summary>
        /// 发表时间
        /// </summary>
        public DateTime PublishersTime
        {
            get { return _publishersTime; }
            set { _publishersTime = value; }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public static bool Clone(RelatedResearchResults rrr1, RelatedResearchResults rrr2)
        {
            // Copies every field from the second argument into the first, so the direction
            // matters: rrr1 is the target and rrr2 the source. The result is true whenever the
            // copy completes; a null argument throws instead.
            rrr1.ID = rrr2.ID;
            rrr1.Author = rrr2.Author;
            rrr1.Name = rrr2.Name;
            rrr1.PublicationOfJournalsOrPublishers = rrr2.PublicationOfJournalsOrPublishers;
            rrr1.PublishersTime = rrr2.PublishersTime;
            rrr1.ResultsForm = rrr2.ResultsForm;

            return true;
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        public static RelatedResearchResults[] Deserialize(string rrr)
        {
            RelatedResearchResults[] rrrs = null;
            try
            {
                // RemoveEmptyEntries drops empty record segments, so an empty input string gives a
                // zero-length array and a trailing "{$$}" adds no blank record. A null input
                // throws here and ends in the catch below.
                string[] temps = rrr.Split(new string[] { "{$$}" }, StringSplitOptions.RemoveEmptyEntries);
                rrrs = new RelatedResearchResults[temps.Length];
                for (int i = 0; i < temps.Length; i++)
                {
                    string temp = temps[i];
                    // StringSplitOptions.None keeps empty fields so each value stays at its fixed
                    // position; an empty Author still occupies index 2. A record with fewer than
                    // six parts throws at the first missing index, and the catch then replaces the
                    // whole result, not just that record.
                    string[] values = temp.Split(new string[] { "{$}" }, StringSplitOptions.None);
                    rrrs[i] = new RelatedResearchResults();
                    int id;
                    // When the text is not a number, TryParse leaves id at 0, so the record is
                    // still built, with ID 0.
                    int.TryParse(values[0], out id);
                    rrrs[i].ID = id;
                    rrrs[i].Name = values[1];
                    rrrs[i].Author = values[2];
                    rrrs[i].ResultsForm = values[3];
                    rrrs[i].PublicationOfJournalsOrPublishers = values[4];
                    DateTime d;
                    // A date that does not parse is replaced by the current time rather than
                    // failing the record.
                    if (!DateTime.TryParse(values[5], out d))
                    {
                        d = DateTime.Now;
                    }
                    rrrs[i].PublishersTime = d;
                }
            }
            catch
            {
                // Any exception, including one from a single malformed record, yields an empty
                // array, so callers get an empty array and not null.
                rrrs = new RelatedResearchResults[0];
            }
            return rrrs;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        public static string Serialize(RelatedResearchResults[] rrrs)
        {
            string temp = "";
            try
            {
                for (int i = 0; i < rrrs.Length; i++)
                {
                    // Fields are written in the same order Deserialize reads them. Only the date
                    // part of PublishersTime is kept, so a value read back has a time of midnight.
                    // A field that itself contains "{$}" or "{$$}" would shift or split fields on
                    // the next Deserialize.
                    temp += rrrs[i].ID.ToString() + "{$}" + rrrs[i].Name + "{$}" + rrrs[i].Author + "{$}" + rrrs[i].ResultsForm + "{$}" + rrrs[i].PublicationOfJournalsOrPublishers + "{$}" + rrrs[i].PublishersTime.ToString("yyyy-MM-dd");
                    // The record separator goes only between records; for three records the string
                    // has exactly two "{$$}" markers and none at the end.
                    if (i != (rrrs.Length - 1))
                    {
                        temp += "{$$}";
                    }
                }
            }
            catch
            {
                // A null array or a null element throws above and the result becomes "", the same
                // output as for an empty array.
                temp = "";
            }
            return temp;
        }
        /// <summary>
        /// 插入
        /// </summary>
        public static int Insert(RelatedResearchResults rrr, ref RelatedResearchResults[] rrrs)
        {
            try
            {
                // The first record in an empty array gets ID 1.
                if (rrrs.Length == 0)
                {
                    rrr.ID = 1;
                }
                else
                {
                    // The new ID is based on the last element, not the largest one. For IDs [1, 2,
                    // 3] the new ID is 4; for [5, 2] it is 3. After deleting the last record its
                    // ID is handed out again.
                    rrr.ID = rrrs[rrrs.Length - 1].ID + 1;
                }
                // Array.Resize builds a new, larger array and stores it through the ref parameter,
                // which is how the caller's variable sees the added record.
                Array.Resize<RelatedResearchResults>(ref rrrs, rrrs.Length + 1);
                rrrs[rrrs.Length - 1] = rrr;
                // The ID written into rrr is also returned; the object itself, not a copy, goes
                // into the array.
                return rrr.ID;
            }
            catch
            {
                // 0 signals failure, for example when the array is null.
                return 0;
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(RelatedResearchResults rrr, ref RelatedResearchResults[] rrrs)
        {
            bool result = false;
            // Replaces the first element whose ID matches with the given object itself, so later
            // changes to rrr also show in the array. With no match the array is left as it was and
            // false is returned.
            for (int i = 0; i < rrrs.Length; i++)
            {
                if (rrrs[i].ID == rrr.ID)
                {
                    rrrs[i] = rrr;
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary> 
        public static bool Delete(RelatedResearchResults rrr, ref RelatedResearchResults[] rrrs)
        {
            bool result = false;
            for (int i = 0; i < rrrs.Length; i++)
            {
                if (rrrs[i].ID == rrr.ID)
                {
                    // Shifts every later element one place left, then drops the last slot. For IDs
                    // [1, 2, 3], deleting 2 gives [1, 3, 3] and then [1, 3]. Only the first match
                    // is removed.
                    for (int j = i; j < (rrrs.Length - 1); j++)
                    {
                        rrrs[j] = rrrs[j + 1];
                    }
                    Array.Resize<RelatedResearchResults>(ref rrrs, rrrs.Length - 1);
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 查询
        /// </summary>
        public static bool Search(RelatedResearchResults rrr, RelatedResearchResults[] rrrs)
        {
            bool result = false;
            for (int i = 0; i < rrrs.Length; i++)
            {
                // rrr serves as both key and output: only its ID is compared, and on a match Clone
                // fills all its fields from the stored record. With no match rrr keeps its own
                // values.
                if (rrrs[i].ID == rrr.ID)
                {
                    Clone(rrr, rrrs[i]);
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 列表
        /// </summary>
        public static RelatedResearchResults[] List(RelatedResearchResults[] rrrs)
        {
            // Returns the same array reference, so changes made through the result affect the
            // caller's array.
            return rrrs;
        }
    }

     /// <summary>
     /// A project record with seven fields. The serialized order is ID, NO, StartTime, EndTime,
     /// ResultsName, ResultsForm, Name, so a stored record needs seven "{$}"-separated parts.
     /// </summary>
     public class FinalResearchResults
    {
         /// <summary>
         /// 项目ID
         /// </summary>
        private int _ID;
        /// <summary>
         /// 项目ID
        /// </summary>
         public int ID
         {
             get
             {
                 return _ID;
             }
             set
             {
                 _ID = value;
             }
         }
         /// <summary>
         /// 课题编号
         /// </summary>
         private string _no = "";
        /// <summary>
        /// 课题编号
        /// </summary>
         public string NO
         {
             get { return _no; }
             set { _no = value; }
         }
        /// <summary>
         /// 起止时间
        /// </summary>
         private DateTime _startTime = DateTime.Now;
         /// <summary>
         /// 起止时间
         /// </summary>
         private DateTime _endTime = DateTime.Now;
         /// <summary>
         /// 起止时间
         /// </summary>
         public DateTime StartTime
         {
             get { return _startTime; }
             set { _startTime = value; }
         }
         /// <summary>
         /// 起止时间
         /// </summary>
         public DateTime EndTime
         {
             get { return _endTime; }
             set { _endTime = value; }
         }
        /// <summary>
         /// 成果名称
         /// </summary>
         private string _resultsName = "";
        /// <summary>
        /// 成果名称
        /// </summary>
        public string ResultsName
         {
             get { return _resultsName; }
             set { _resultsName = value; }
         }
        /// <summary>
         /// 成果形式
        /// </summary>
        private string _resultsForm = "";
        /// <summary>
        /// 成果形式
        /// </summary>
        public string ResultsForm
        {
            get { return _resultsForm; }
            set { _resultsForm = value; }
        }
        /// <summary>
         /// 姓名
        /// </summary>
        private string _name = "";
        /// <summary>
        /// 姓名
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public static bool Clone(FinalResearchResults frr1, FinalResearchResults frr2)
        {
            // Copies all seven fields from frr2 into frr1; frr1 is the target.
            frr1.ID = frr2.ID;
            frr1.NO = frr2.NO;
            frr1.StartTime = frr2.StartTime;
            frr1.EndTime = frr2.EndTime;
            frr1.ResultsName = frr2.ResultsName;
            frr1.ResultsForm = frr2.ResultsForm;
            frr1.Name = frr2.Name;
            return true;
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        public static FinalResearchResults[] Deserialize(string frr)
        {
            FinalResearchResults[] frrs = null;
            try
            {
                // Same framing as the other Deserialize methods: empty input gives an empty array,
                // and any failure yields an empty array.
                string[] temps = frr.Split(new string[] { "{$$}" }, StringSplitOptions.RemoveEmptyEntries);
                frrs = new FinalResearchResults[temps.Length];
                for (int i = 0; i < temps.Length; i++)
                {
                    string temp = temps[i];
                    // Indexes 2 and 3 hold the start and end dates; fewer than seven parts throws
                    // and empties the whole result.
                    string[] values = temp.Split(new string[] { "{$}" }, StringSplitOptions.None);
                    frrs[i] = new FinalResearchResults();
                    int id;
                    int.TryParse(values[0], out id);
                    frrs[i].ID = id;
                    frrs[i].NO = values[1];
                    DateTime d1;
                    // Each date that fails to parse falls back to the current time on its own, so
                    // one bad date does not affect the other.
                    if (!DateTime.TryParse(values[2], out d1))
                    {
                        d1 = DateTime.Now;
                    }
                    frrs[i].StartTime = d1;
                    DateTime d2;
                    if (!DateTime.TryParse(values[3], out d2))
                    {
                        d2 = DateTime.Now;
                    }
                    frrs[i].EndTime = d2;
                    frrs[i].ResultsName = values[4];
                    frrs[i].ResultsForm = values[5];
                    frrs[i].Name = values[6];
                }
            }
            catch 
            {
                frrs = new FinalResearchResults[0];
            }
            return frrs;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        public static string Serialize(FinalResearchResults[] frrs)
        {
            string temp = "";
            try
            {
                for (int i = 0; i < frrs.Length; i++)
                {
                    // Both dates are written as yyyy-MM-dd only, matching the indexes Deserialize
                    // reads; their time of day is lost on a round trip.
                    temp += frrs[i].ID.ToString() + "{$}" + frrs[i].NO + "{$}" + frrs[i].StartTime.ToString("yyyy-MM-dd") + "{$}" + frrs[i].EndTime.ToString("yyyy-MM-dd") + "{$}" + frrs[i].ResultsName + "{$}" + frrs[i].ResultsForm + "{$}" + frrs[i].Name;
                    if (i != (frrs.Length - 1))
                    {
                        temp += "{$$}";
                    }
                }
            }
            catch 
            {
                temp = "";
            }
            return temp;
        }
        /// <summary>
        /// 插入
        /// </summary>
        public static int Insert(FinalResearchResults frr, ref FinalResearchResults[] frrs)
        {
            try
            {
                if (frrs.Length == 0)
                {
                    frr.ID = 1;
                }
                else
                {
                    // As in the other Insert methods, the new ID is the last element's ID plus
                    // one; for [2, 7] the new ID is 8.
                    frr.ID = frrs[frrs.Length - 1].ID + 1;
                }
                // The resized array replaces the caller's variable through ref; the record's ID is
                // overwritten before it is stored.
                Array.Resize<FinalResearchResults>(ref frrs, frrs.Length + 1);
                frrs[frrs.Length - 1] = frr;
                return frr.ID;
            }
            catch 
            {
                return 0;
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(FinalResearchResults frr, ref FinalResearchResults[] frrs)
        {
            bool result = false;
            for (int i = 0; i < frrs.Length; i++)
            {
                if (frrs[i].ID == frr.ID)
                {
                    // The given object itself takes the matched slot; no copy is made.
                    frrs[i] = frr;
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary> 
        public static bool Delete(FinalResearchResults frr, ref FinalResearchResults[] frrs)
        {
            bool result = false;
            for (int i = 0; i < frrs.Length; i++)
            {
                if (frrs[i].ID == frr.ID)
                {
                    // Shifting then resizing keeps the remaining order; deleting the only record
                    // leaves a zero-length array, not null.
                    for (int j = i; j < (frrs.Length - 1); j++)
                    {
                        frrs[j] = frrs[j + 1];
                    }
                    Array.Resize<FinalResearchResults>(ref frrs, frrs.Length - 1);
                    result = true;
                    break;

                }
            }
            return result;
        }
        /// <summary>
        /// 查询
        /// </summary>
        public static bool Search(FinalResearchResults frr, FinalResearchResults[] frrs)
        {
            bool result = false;
            for (int i = 0; i < frrs.Length; i++)
            {
                if (frrs[i].ID == frr.ID)
                {
                    // Fills frr from the stored record with the same ID, overwriting all its
                    // fields.
                    Clone(frr, frrs[i]);
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 列表
        /// </summary>
        public static FinalResearchResults[] List(FinalResearchResults[] frrs)
        {
            return frrs;
        }
    }

    /// <summary>
    /// A record for an undertaken project with six fields. The serialized order is ID, Name,
    /// Category, PassTime, Department, Status, so the date sits at index 3, unlike
    /// RelatedResearchResults where it is last.
    /// </summary>
    public class ResearchUndertakens
    {
        /// <summary>
        /// 项目ID
        /// </summary>
        private int _ID;
        /// <summary>
        /// 课题名称
        /// </summary>
        private string _name = "";
        /// <summary>
        /// 项目类别
        /// </summary>
        private string _category = "";
        /// <summary>
        /// 立项时间
        /// </summary>
        private DateTime _passtime = DateTime.Now;
        /// <summary>
        /// 管理部门
        /// </summary>
        private string _department = "";
        /// <summary>
        /// 任务进度
        /// </summary>
        private string _status = "";
        /// <summary>
        /// 项目ID
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
        /// <summary>
        /// 课题名称
        /// </summary> 
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// 项目类别
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }
        /// <summary>
        /// 立项时间
        /// </summary> 
        public DateTime PassTime
        {
            get { return _passtime; }
            set { _passtime = value; }
        }
        /// <summary>
        /// 管理部门
        /// </summary>
        public string Department
        {
            get { return _department; }
            set { _department = value; }
        }
        /// <summary>
        /// 任务进度
        /// </summary>
        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// 克隆
        /// </summary>
        public static bool Clone(ResearchUndertakens ru1, ResearchUndertakens ru2)
        {
            // Copies all six fields from ru2 into ru1; ru1 is the target.
            ru1.ID = ru2.ID;
            ru1.Category = ru2.Category;
            ru1.Department = ru2.Department;
            ru1.Name = ru2.Name;
            ru1.PassTime = ru2.PassTime;
            ru1.Status = ru2.Status;
            return true;
        }
        /// <summary>
        /// 反序列化
        /// </summary>
        public static ResearchUndertakens[] Deserialize(string ru)
        {
            ResearchUndertakens[] rus = null;
            try
            {
                // Empty input gives a zero-length array; empty segments between "{$$}" markers are
                // skipped.
                string[] temps = ru.Split(new string[] { "{$$}" }, StringSplitOptions.RemoveEmptyEntries);
                rus = new ResearchUndertakens[temps.Length];
                for (int i = 0; i < temps.Length; i++)
                {
                    string temp = temps[i];
                    // A record needs six parts; a shorter one throws and the catch returns an
                    // empty array for the whole input.
                    string[] values = temp.Split(new string[] { "{$}" }, StringSplitOptions.None);
                    rus[i] = new ResearchUndertakens();
                    int id;
                    int.TryParse(values[0], out id);
                    rus[i].ID = id;
                    rus[i].Name = values[1];
                    rus[i].Category = values[2];
                    DateTime d;
                    // PassTime falls back to the current time when index 3 does not parse.
                    if (!DateTime.TryParse(values[3], out d))
                    {
                        d = DateTime.Now;
                    }
                    rus[i].PassTime = d;
                    rus[i].Department = values[4];
                    rus[i].Status = values[5];
                }
            }
            catch
            {
                rus = new ResearchUndertakens[0];
            }
            return rus;
        }
        /// <summary>
        /// 序列化
        /// </summary>
        public static string Serialize(ResearchUndertakens[] rus)
        {
            string temp = "";
            try
            {
                for (int i = 0; i < rus.Length; i++)
                {
                    // The order written here must match the indexes read in Deserialize; only the
                    // date part of PassTime is stored.
                    temp += rus[i].ID.ToString() + "{$}" + rus[i].Name + "{$}" + rus[i].Category  + "{$}" + rus[i].PassTime.ToString("yyyy-MM-dd")+ "{$}" + rus[i].Department  + "{$}" + rus[i].Status ;
                    if (i != (rus.Length - 1))
                    {
                        temp += "{$$}";
                    }
                }
            }
            catch
            {
                temp = "";
            }
            return temp;
        }
        /// <summary>
        /// 插入
        /// </summary>
        public static int Insert(ResearchUndertakens ru, ref ResearchUndertakens[] rus)
        {
            try
            {
                if (rus.Length == 0)
                {
                    ru.ID = 1;
                }
                else
                {
                    // The next ID comes from the last element only; for [3, 1] it is 2.
                    ru.ID = rus[rus.Length - 1].ID + 1;
                }
                Array.Resize<ResearchUndertakens>(ref rus, rus.Length + 1);
                rus[rus.Length - 1] = ru;
                return ru.ID;
            }
            catch 
            {
                // A null array lands here and returns 0 instead of an ID.
                return 0;
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(ResearchUndertakens ru, ref ResearchUndertakens[] rus)
        {
            bool result = false;
            for (int i = 0; i < rus.Length; i++)
            {
                if (rus[i].ID == ru.ID)
                {
                    // Only the first matching ID is replaced, and the passed object is stored by
                    // reference.
                    rus[i] = ru;
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 删除
        /// </summary> 
        public static bool Delete(ResearchUndertakens ru, ref ResearchUndertakens[] rus)
        {
            bool result = false;
            for (int i = 0; i < rus.Length; i++)
            {
                if (rus[i].ID == ru.ID)
                {
                    // The shift-left and shrink remove only the first record with that ID.
                    for (int j = i; j < (rus.Length - 1); j++)
                    {
                        rus[j] = rus[j + 1];
                    }
                    Array.Resize<ResearchUndertakens>(ref rus, rus.Length - 1);
                    result = true;
                    break;

                }
            }
            return result;
        }
        /// <summary>
        /// 查询
        /// </summary>
        public static bool Search(ResearchUndertakens ru, ResearchUndertakens[] rus)
        {
            bool result = false;
            for (int i = 0; i < rus.Length; i++)
            {
                if (rus[i].ID == ru.ID)
                {
                    // Copies the stored record into ru; the return value tells whether any ID
                    // matched.
                    Clone(ru, rus[i]);
                    result = true;
                    break;
                }
            }
            return result;
        }
        /// <summary>
        /// 列表
        /// </summary>
        public static ResearchUndertakens[] List(ResearchUndertakens[] rus)
        {
            // Returns the array it was given, not a copy.
            return rus;
        }
    }
}
