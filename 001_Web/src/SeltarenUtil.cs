/*
 * Adds single sign-on handling to a user page base. InitSELTARENLogin checks a signed-in user's
 * ticket against an application-wide list and sends anonymous visitors to the sign-on login
 * address. Logout ends the session at the sign-on service or through PPService. A session flag
 * lets the request after a login redirect pass through once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using webBase;
using web.User;
using System.Web;
using System.Web.UI;
using COM;
using System.IO;

namespace web
{
    public class SeltarenUtil : web.User.UserPageBase
    {

        /// <summary>
        /// 检查登录
        /// </summary>
        public void InitSELTARENLogin()
        {
            String sConfigPath = HttpContext.Current.Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
            SSOUtilityNew ssoUtility = new SSOUtilityNew(sConfigPath);
            if (UserName != null && UserName != String.Empty)
                CheckLogin();

            // The flag is set just before redirecting to login, so the next request clears it and
            // returns. An anonymous visitor coming back is therefore not redirected again at once.
            if (SELTARENLogin == 1)
            {
                SELTARENLogin = 0;
                return;
            }

            if (UserName == null || UserName == "")
            {
                SELTARENLogin = 1;
                // Only type 0 performs the redirect, but the flag is set for every type.
                if (ppService.Type == 0)
                {
                    String service = PathPrefix + "SeltarenLogin/login.aspx";
                    HttpContext.Current.Response.Redirect(ssoUtility.LoginUrl + "?sysID=" + ssoUtility.SysId + "&service=" + service + "&mustlogin=0&fromSmallLogin=1");

                }
            }
        }

        private PPService ppService = new PPService();
        /// <summary>
        /// 退出
        /// </summary>
        public void Logout()
        {

            String sLogoutUrl = "";

            // Type 0 ends the ticket with an HTTP GET to the sign-on service and only closes the
            // response. Other types delegate to PPService.
            if (ppService.Type == 0)
            {
                String sConfigPath = HttpContext.Current.Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
                SSOUtilityNew ssoUtility = new SSOUtilityNew(sConfigPath);
                sLogoutUrl = ssoUtility.BaseUrl + "/seltaren/login/logoutByApp.action?ticketid=" + this.Ticket;
                WebRequest logoutRequest = WebRequest.Create(sLogoutUrl);
                WebResponse logoutResponse = logoutRequest.GetResponse();
                logoutResponse.Close();
            }
            else
            {
                ppService.SeltarenLogout();
            }

        }


        /// <summary>
        /// Session value under key fpflogin; a missing or non-numeric value reads as 0.
        /// </summary>
        private int SELTARENLogin
        {
            get
            {
                try
                {
                    return Convert.ToInt32(HttpContext.Current.Session["fpflogin"]);
                }
                catch
                { return 0; }
            }
            set
            {
                HttpContext.Current.Session["fpflogin"] = value;
            }
        }
        private string Ticket
        {
            get
            {
                try
                {
                    return HttpContext.Current.Session["Ticket"].ToString();
                }
                catch
                { return string.Empty; }
            }
        }

        /// <summary>
        /// A signed-in user whose session ticket is not in the application-wide list is sent to the
        /// quit page. An absent session ticket reads as an empty string.
        /// </summary>
        private void CheckLogin()
        {
            IList<string> strTickets = HttpContext.Current.Application["Ticket"] as IList<string>;
            if (!strTickets.Contains(this.Ticket))
                HttpContext.Current.Response.Redirect(this.PathPrefix + "/quit.aspx");
        }
    }
}
