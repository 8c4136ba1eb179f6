/*
 * Serves paged vote lists as a script-callable web method that returns counts and items together.
 * List picks one of two data queries by category, and the queries fill the page and record counts
 * through ref parameters. List then wraps the deserialized rows and both counts in a
 * SchoolVoteList.
 */
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using DataAccess.Model;

namespace Web.Service.WebResear
{
    /// <summary>
    /// SchoolVote 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class SchoolVote : System.Web.Services.WebService
    {
        [WebMethod]
        [System.Web.Script.Services.ScriptMethod]
        public SchoolVoteList List(int pageSize, int pageIndex,int category)
        {
            int pageCount = 0;
            int recordCount = 0;
            DataAccess.Model.SchoolVote[] Datalist;
            // Category 1 uses the first list query with pageSize; any other value uses the second
            // query with twice pageSize.
            if (category == 1)
            {
                //微博第一列表，，第一行的三个新闻，除第一个新闻有缩略图
                Datalist = DataAccess.Model.SchoolVote.Deserialize(DataAccess.Model.SchoolVote.ListFirstResear(pageSize, pageIndex, ref pageCount, ref recordCount).Tables[0]);
            }
            else
            {
                //微博第二个列表,第一行有四个新闻
                Datalist = DataAccess.Model.SchoolVote.Deserialize(DataAccess.Model.SchoolVote.ListSecondResear(pageSize *2, pageIndex, ref pageCount, ref recordCount).Tables[0]);
            }
                // pageCount and recordCount hold whatever the chosen query wrote through ref, or 0
                // if it wrote nothing.
                return new SchoolVoteList(pageCount, recordCount, Datalist);
        }
    }

/// <summary>
/// Carrier for the result. The empty constructor lets serializers create the object before setting
/// its properties.
/// </summary>
public class SchoolVoteList
    {
        private DataAccess.Model.SchoolVote[] _list;
        private int _pagecount;
        private int _recordcount;

        public int PageCount {
            get {
                return _pagecount;
            }
            set
            {
                _pagecount=value;
            }
        }

        public int RecordCount
        {
            get
            {
                return _recordcount;
            }
            set
            {
                _recordcount = value;
            }
        }

        public DataAccess.Model.SchoolVote[] List {
            get {
                return _list;
            }
            set
            {
                _list=value;
            }
        }

        public SchoolVoteList()
        {
        }

        public SchoolVoteList(int pageCount, int recordCount, DataAccess.Model.SchoolVote[] list)
        {
            PageCount = pageCount;
            RecordCount = recordCount;
            List=list;
        }
    }
}
