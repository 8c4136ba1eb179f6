/*
 * Web service that returns the latest weather text stored in a local Access database.
 * GetNewestWeather opens tqyb.mdb through the Jet OLE DB provider, reads the tqyb column of the
 * row with the highest id and returns it as a string. ScriptService lets browser script call the
 * method.
 */
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Data.OleDb;
using System.Text;
namespace Web.Service
{
    /// <summary>
    /// GetWeatherOfTorsaNex 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class GetWeatherOfTorsaNex : System.Web.Services.WebService
    {
        [WebMethod]
        public string GetNewestWeather()
        { 
            string connectionString = "Provider=Microsoft.Jet.OLEDB.4.0;   Data Source=" + Server.MapPath("..\\Customize\\torsanex\\tqyb.mdb");
            StringBuilder sb = new StringBuilder();
            using (OleDbConnection conn = new OleDbConnection(connectionString))
            {
                // "top 1 ... order by id desc" picks the newest row by id.
                OleDbCommand cmd = new OleDbCommand("select top 1 tqyb from tq order by id desc", conn);
                conn.Open();
                using (OleDbDataReader sdr = cmd.ExecuteReader())
                {
                    // With no rows Read returns false and GetString throws
                    // InvalidOperationException, so the call fails instead of returning an empty
                    // string.
                    sdr.Read();
                    sb.Append(sdr.GetString(0));
                }
            }
            return sb.ToString();
        }

    }
}
