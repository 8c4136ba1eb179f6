/*
 * Records a flash game score for the session user, awards ranking points and replies with plain
 * key=value text. Page_Load acts only when the OptionType query value is 1. The user comes from
 * the session keys flashUserId and flashUserName, and the game number and score come from the
 * posted bh and Score fields. AddScore saves the score if it beats the stored best, counts the
 * rows the rank query returns, and adds points by that rank.
 */
using System;
using System.Data;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

namespace web
{
    public class FlashGameAddScores : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string userId = "";
            string userName = "";
            if (OptionType == 1)
            {
                
                try
                {
                    // A missing session value throws here. The catch below answers that with
                    // denglu=buok.
                    userId = Session["flashUserId"].ToString();
                    userName = Session["flashUserName"].ToString();
                    // Negative scores are recorded as 0.
                    if (Score < 0)
                    {
                        AddScore(userId, userName, GameId, 0);
                    }
                    else
                    {
                        AddScore(userId, userName, GameId, Score);
                    }
                }
                catch (Exception)
                {
                    // The denglu=buok reply is the whole response; Response.End stops the page
                    // right after it.
                    Response.Write("denglu=buok");
                    Response.End();
                }
            }
        }

        public bool AddScore(string userId, string userName, int gameId, int score)
        {
            int ranking = 0;
            try
            {
                //添加分数之前先添加游戏成绩 
                //先判断是不是本来就有记录 有则判断是最高分是不是比原先的高 高则修改 否则跳过
                int oldScore = -1;
                DataAccess.GetData gd=new DataAccess.GetData();
                DataSet ds = gd.FlashGameGetScoreRecord(gameId, userName);
                // With no stored row, oldScore stays -1, so any score of 0 or more counts as an
                // improvement.
                if (ds.Tables["table"].Rows.Count > 0)
                {
                    oldScore = System.Convert.ToInt32(ds.Tables["table"].Rows[0]["score"].ToString());
                }
                if (oldScore < score)
                {
                    //修改游戏成绩
                    DataAccess.ModifyData md= new DataAccess.ModifyData();
                    // The record is written only when the new score beats the stored one. Ties and
                    // lower scores leave it unchanged.
                    md.FlashGameScoreRecord(userId, userName, gameId, score);
                }
                //获得排名
                DataSet ds2 = new DataAccess.GetData().FlashGameGetScoreRecordRankByUserName(gameId, userName);
                //计算名次
                ranking = ds2.Tables["table"].Rows.Count + 1;
                //计算增加的分数
                int addScore = 0;
                // The rank is the row count from the rank query plus one, so 2 rows give rank 3.
                // Points come only with an improved score: rank 1 earns 60, each lower rank earns
                // 5 fewer down to 15 at rank 10, and ranks beyond 10 earn nothing. Rank 3 earns
                // 50.
                if (oldScore < score)
                {
                    switch (ranking)
                    {
                        case 1:
                            addScore = 60;
                            break;
                        case 2:
                            addScore = 55;
                            break;
                        case 3:
                            addScore = 50;
                            break;
                        case 4:
                            addScore = 45;
                            break;
                        case 5:
                            addScore = 40;
                            break;
                        case 6:
                            addScore = 35;
                            break;
                        case 7:
                            addScore = 30;
                            break;
                        case 8:
                            addScore = 25;
                            break;
                        case 9:
                            addScore = 20;
                            break;
                        case 10:
                            addScore = 15;
                            break;
                        default:
                            break;
                    }
                }
                //增加分数
                DataAccess.ModifyData md2 = new DataAccess.ModifyData();
                // This call runs even when addScore is 0. Any exception in the lookups or writes
                // makes AddScore return false with nothing written to the response.
                md2.FlashGameAddScore(userId, userName, gameId, addScore);
            }
            catch (Exception)
            {
                return false;  
            }
            try
            {
                // The reply has the form "paiming=<rank>&denglu=ok", for example
                // paiming=3&denglu=ok.
                Response.Write("paiming=" + ranking
                               + "&denglu=ok");
                // CompleteRequest skips the rest of the ASP.NET pipeline once the page returns.
                System.Web.HttpContext.Current.ApplicationInstance.CompleteRequest();
            }
            catch (ThreadAbortException)
            {
            }
            return true;
        }


        private int OptionType
        {
            get
            {
                try
                {
                    // A missing value converts to 0 and a non-numeric one is caught as 0; either
                    // way Page_Load does nothing.
                    return System.Convert.ToInt32(Request.QueryString["OptionType"]);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        private int UserId
        {
            get
            {
                try
                {
                    return System.Convert.ToInt32(Request.QueryString["UserId"]);
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        private string UserName
        {
            get
            {
                try
                {
                    return Request.QueryString["UserName"];
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        private int GameId
        {
            get
            {
                try
                {
                    // A missing bh field throws on ToString and is caught, which gives game id 0.
                    return System.Convert.ToInt32(Request.Form["bh"].ToString());
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        private int Score
        {
            get
            {
                try
                {
                    // A missing or non-numeric Score gives 0.
                    return System.Convert.ToInt32(Request.Form["Score"].ToString());
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

    }
}
