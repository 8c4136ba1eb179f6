/*
 * Script-callable web service that reports, for one calendar column and month, how many news items
 * fall on each day. GetNewsCountByDay queries from the first day of the month up to the first day
 * of the next. It returns the rows as day|count@ pieces, and any exception leaves whatever was
 * built so far.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Data;
using DataAccess;

namespace Web.Service
{
    /// <summary>
    /// CanlendarService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class CanlendarService : System.Web.Services.WebService
    {
        [WebMethod(EnableSession = true)]
        [System.Web.Script.Services.ScriptMethod]
        public string GetNewsCountByDay(int NewCanlendarBigClassId, int month, int year)
        {
            string output = "";
            try
            {
                DateTime fromDate = Convert.ToDateTime(year + "-" + month + "-1");
                // AddMonths rolls month 12 into the next year, so December's range ends on the
                // first day of the following January.
                DateTime toDate = fromDate.AddMonths(1);
                DataSet itemDs = new GetData().NewsCalendarByDaySearch(NewCanlendarBigClassId, 1, 1, fromDate, toDate, 0);

                foreach (DataRow dr in itemDs.Tables[0].Rows)
                {
                    DateTime itemDate = Convert.ToDateTime(dr[0].ToString());
                    int itemCount = Convert.ToInt32(dr[1].ToString());
                    // Each row adds a piece such as 5|3@, so the result ends with '@' and is empty
                    // when no rows come back.
                    output += ""+itemDate.Day + "|" + itemCount+"@";
                }


            }
            catch (Exception) { }

            return output;
        }
    }
}
