/*
 * Script-callable web service for a flash game. It returns a ranking list or one user's total
 * score from the data layer, and it stores or clears the game user in session. GetRank and
 * GetScore catch every exception and return an empty string or 0.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Services;
using System.Data;
using System.Text;
using DataAccess;

namespace Web.Service
{
    /// <summary>
    /// FlashGameGetRankService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
     [System.Web.Script.Services.ScriptService]
    public class FlashGameGetRankService : System.Web.Services.WebService
    {
        [WebMethod]
        public string GetRank(int GameId,int topNumber)
        {
            StringBuilder output = new StringBuilder("");
            try
            {
                DataSet ds = new GetData().FlashGameGetRank(GameId,topNumber);
                DataTable dateTable = ds.Tables["table"];
                if (dateTable.Rows.Count > 0)
                {
                    foreach (DataRow dr in dateTable.Rows)
                    {
                        // Each row becomes userId@userName@TotalScore plus a line break.
                        output.AppendLine(dr["userId"].ToString() + "@" + dr["userName"].ToString() + "@" + dr["TotalScore"].ToString());
                    }
                }
                // Line breaks become spaces, so records come out space-separated with a trailing
                // space, e.g. "1@a@10 2@b@8 ".
                return output.ToString().Replace(Environment.NewLine, " ");
            }
            catch (Exception) { }
            return "";
        }

        [WebMethod]
        public int GetScore(int GameId, string userName)
        {
            int point = 0;
            try
            {

                DataSet ds = new GetData().FlashGameGetScore(GameId, userName);
                DataTable dateTable = ds.Tables["table"];

                if (dateTable.Rows.Count > 0)
                {
                        // Only the first row's TotalScore is used; with no rows the score stays 0.
                        point=Convert.ToInt32(dateTable.Rows[0]["TotalScore"].ToString());
                }
            }
            catch (Exception) { return 0; }
            return point;
        }

        [WebMethod(EnableSession = true)]
        public int SetFlashUserLogin(string userName,string userId)
        {

            Session["flashUserName"] = userName;
            Session["flashUserId"] = userId;
            // The timeout applies to the whole session, not just these two keys.
            Session.Timeout = 90;//单位是分钟
            // Returns 0 in every case.
            return 0;
        }

        [WebMethod(EnableSession = true)]
        public void SetFlashUserLogout()
        {

            Session.Remove("flashUserName");
            Session.Remove("flashUserId");
        }
    }
}
