<%@ WebService Language="C#" Class="WebApp.validateService" %>
// Stands in for validateService.asmx of the separate ASP application (AspApp/) that the back office
// calls through PageBase.InvokeWebservice: Admin/left.aspx (LoginASP) and Admin/adminPassword.aspx
// (GetAdminByAdminNameAndPassword, AdminChangePassword). It keeps that application's administrators
// (name and MD5 password, "admin"/"admin" at start) for as long as it runs.
using System.Collections.Generic;
using System.Web.Security;
using System.Web.Services;

namespace WebApp
{
    [WebService(Namespace = "http://tempuri.org/")]
    public class validateService : WebService
    {
        // the back office's adminPassword.LoginResult: notExist, wrongPwd, userForbidden, logined
        const int NotExist = 0, WrongPwd = 1, Logined = 3;

        static readonly Dictionary<string, string> admins = new Dictionary<string, string>();

        static validateService()
        {
            admins["admin"] = Hash("admin");
        }

        static string Hash(string password)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
        }

        [WebMethod]
        public int GetAdminByAdminNameAndPassword(string adminName, string password)
        {
            lock (admins)
            {
                string stored;
                if (!admins.TryGetValue(adminName.ToLower(), out stored)) return NotExist;
                return stored == Hash(password) ? Logined : WrongPwd;
            }
        }

        [WebMethod]
        public int LoginASP(string adminName, string password)
        {
            return GetAdminByAdminNameAndPassword(adminName, password);
        }

        /// <summary>0 when changed, -1 for an unknown administrator.</summary>
        [WebMethod]
        public int AdminChangePassword(string adminName, string newPassword)
        {
            lock (admins)
            {
                if (!admins.ContainsKey(adminName.ToLower())) return -1;
                admins[adminName.ToLower()] = Hash(newPassword);
                return 0;
            }
        }
    }
}
