/*
 * Holds one user's voting record as plain integer fields plus a school name, and turns query
 * results into these records. The static list and detail methods each create a new GetData and
 * return its DataSet unchanged, so SchoolVote keeps no state between calls. Deserialize maps a
 * DataRow, or every row of a DataTable, onto instances by column name, which lets callers convert
 * the rows those queries return.
 */
namespace DataAccess.Model {
    using System;
    using System.Data;

    public class SchoolVote {
        
        /// <summary>
        /// Each backing field is filled by Deserialize from the column of the same name without the
        /// underscore; until set, the ints stay 0 and SchoolName stays null.
        /// </summary>
        private int _UserId;
        
        private int _SchoolId;
        
        private int _CanVoteFirst;
        
        private int _CanVoteSecond;
        
        private int _FirstSchoolInfo;
        
        private int _First;
        
        private int _Second;
        
        private int _Third;
        
        private int _Forth;
        
        private int _Fifth;
        
        private int _Sixth;
        
        private int _SecondResear;
        
        private int _Department;
        
        private int _IsAdmin;
        
        private string _SchoolName;
        
        public int UserId {
            get { return this._UserId; }
            set { this._UserId = value; }
        }
        
        public int SchoolId {
            get { return this._SchoolId; }
            set { this._SchoolId = value; }
        }
        
        public int CanVoteFirst {
            get { return this._CanVoteFirst; }
            set { this._CanVoteFirst = value; }
        }
        
        public int CanVoteSecond {
            get { return this._CanVoteSecond; }
            set { this._CanVoteSecond = value; }
        }
        
        public int FirstSchoolInfo {
            get { return this._FirstSchoolInfo; }
            set { this._FirstSchoolInfo = value; }
        }
        
        public int First {
            get { return this._First; }
            set { this._First = value; }
        }
        
        public int Second {
            get { return this._Second; }
            set { this._Second = value; }
        }
        
        public int Third {
            get { return this._Third; }
            set { this._Third = value; }
        }
        
        public int Forth {
            get { return this._Forth; }
            set { this._Forth = value; }
        }
        
        public int Fifth {
            get { return this._Fifth; }
            set { this._Fifth = value; }
        }
        
        public int Sixth {
            get { return this._Sixth; }
            set { this._Sixth = value; }
        }
        
        public int SecondResear {
            get { return this._SecondResear; }
            set { this._SecondResear = value; }
        }
        
        public int Department {
            get { return this._Department; }
            set { this._Department = value; }
        }
        
        public int IsAdmin {
            get { return this._IsAdmin; }
            set { this._IsAdmin = value; }
        }
        
        public string SchoolName {
            get { return this._SchoolName; }
            set { this._SchoolName = value; }
        }
        
        /// <summary>
        /// Used by Deserialize, which then sets every property one by one.
        /// </summary>
        public SchoolVote() {
        }
        
        /// <summary>
        /// Parameter names shadow the properties, so every assignment needs this. to reach the
        /// property. Fourteen int parameters sit side by side, so a swapped argument still compiles
        /// and silently stores the value in the wrong field.
        /// </summary>
        public SchoolVote(int UserId, int SchoolId, int CanVoteFirst, int CanVoteSecond, int FirstSchoolInfo, int First, int Second, int Third, int Forth, int Fifth, int Sixth, int SecondResear, int Department, int IsAdmin, string SchoolName) {
            this.UserId = UserId;
            this.SchoolId = SchoolId;
            this.CanVoteFirst = CanVoteFirst;
            this.CanVoteSecond = CanVoteSecond;
            this.FirstSchoolInfo = FirstSchoolInfo;
            this.First = First;
            this.Second = Second;
            this.Third = Third;
            this.Forth = Forth;
            this.Fifth = Fifth;
            this.Sixth = Sixth;
            this.SecondResear = SecondResear;
            this.Department = Department;
            this.IsAdmin = IsAdmin;
            this.SchoolName = SchoolName;
        }
        
        /// <summary>
        /// pageCount and recordCount are passed by ref so GetData can write totals back into the
        /// caller's variables; this method only forwards them.
        /// </summary>
        public static DataSet ListFirstResear(int pageSize, int pageIndex, ref int pageCount, ref int recordCount) {
            GetData getData = new GetData();
            return getData.SchoolUserVoteListFirstResear(pageSize, pageIndex, ref pageCount, ref recordCount);
        }
        
        /// <summary>
        /// Same forwarding as ListFirstResear, but against the second-round query.
        /// </summary>
        public static DataSet ListSecondResear(int pageSize, int pageIndex, ref int pageCount, ref int recordCount) {
            GetData getData = new GetData();
            return getData.SchoolUserVoteListSecondResear(pageSize, pageIndex, ref pageCount, ref recordCount);
        }
        
        /// <summary>
        /// Returns the DataSet untouched; a table from it can be passed to Deserialize(DataTable).
        /// </summary>
        public static DataSet SchoolUserDetails(int UserId) {
            GetData getData = new GetData();
            DataSet details = getData.SchoolUserDetails(UserId);
            return details;
        }
        
        /// <summary>
        /// A null row yields null rather than an empty record.
        /// </summary>
        public static SchoolVote Deserialize(DataRow dr) {
            if (dr == null) {
                return null;
            }
            SchoolVote vote = new SchoolVote();
            // Every column is looked up by name, so a column missing from the row throws, and a
            // DBNull value makes Convert.ToInt32 throw InvalidCastException; the read order does
            // not matter.
            vote.UserId = Convert.ToInt32(dr["UserId"]);
            vote.SchoolId = Convert.ToInt32(dr["SchoolId"]);
            vote.IsAdmin = Convert.ToInt32(dr["IsAdmin"]);
            vote.FirstSchoolInfo = Convert.ToInt32(dr["FirstSchoolInfo"]);
            vote.First = Convert.ToInt32(dr["First"]);
            vote.Second = Convert.ToInt32(dr["Second"]);
            vote.Third = Convert.ToInt32(dr["Third"]);
            vote.Forth = Convert.ToInt32(dr["Forth"]);
            vote.Fifth = Convert.ToInt32(dr["Fifth"]);
            vote.Sixth = Convert.ToInt32(dr["Sixth"]);
            vote.SecondResear = Convert.ToInt32(dr["SecondResear"]);
            vote.CanVoteFirst = Convert.ToInt32(dr["CanVoteFirst"]);
            vote.CanVoteSecond = Convert.ToInt32(dr["CanVoteSecond"]);
            vote.Department = Convert.ToInt32(dr["Department"]);
            // ToString turns a DBNull school name into an empty string instead of throwing, unlike
            // the integer columns above.
            vote.SchoolName = dr["SchoolName"].ToString();
            return vote;
        }
        
        /// <summary>
        /// A null table yields null, while a table with zero rows yields an empty array, so callers
        /// must tell the two apart.
        /// </summary>
        public static SchoolVote[] Deserialize(DataTable dt) {
            if (dt == null) {
                return null;
            }
            // The array is sized to the row count and filled in row order, e.g. three rows give
            // votes[0..2] matching Rows[0..2].
            SchoolVote[] votes = new SchoolVote[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++) {
                votes[i] = Deserialize(dt.Rows[i]);
            }
            return votes;
        }
    }
}
