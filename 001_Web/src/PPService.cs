/*
 * Connects the site to a central sign-on platform. The constructor reads the first row of
 * SSOConfig.xml for the app id, password, login type and the server and service URLs, then builds
 * a web-service proxy on the account service path. Login, logout and ticket checks each send an
 * auth value: the lowercase MD5 hex of the app password and app id concatenated with
 * request-specific values. Logout also removes the ticket from the application-wide "Ticket" list
 * and ends the session. AddUser and ModifyUser copy a platform account into the local users table
 * when it is not already there.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using DataAccess;
using PassPort;

public class PPService
{
    private string webServiceUrl;
    private string webServerUrl;
    private PassPort.AccountService ppwsproxy;
    private int appId;//网站ID
    private string appPwd;//功能模块密码
    /// <summary>
    /// Compared against LoginType.Complex (0) and LoginType.Individuation (1).
    /// </summary>
    private int type;//0表示SSO登录方式，1表示CAS登录方式
    /// <summary>
    /// 登录方式，与 Type 比较
    /// </summary>
    public static class LoginType
    {
        public const int Complex = 0;//SSO登录方式
        public const int Individuation = 1;//CAS登录方式
    }
    public PPService()
    {
        // Needs a live HttpContext, so it can only be built during a request.
        string dot = HttpContext.Current.Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
        ManageSSOProperty mssop = new ManageSSOProperty(dot);
        DataSet dataset = mssop.LoadSSOConfig();
        DataRow row = dataset.Tables[0].Rows[0];
        appId = Convert.ToInt32(row["appId"].ToString());
        // Publishes the app id in application state so other code can read it without building
        // this class.
        HttpContext.Current.Application["ApplicationID"] = appId;
        appPwd = row["appPwd"].ToString();
        type = Convert.ToInt32(row["type"].ToString());
        webServerUrl = row["server"].ToString();
        string servicePath = row["serviceUrl"].ToString();
        if (webServerUrl.EndsWith("/") || webServerUrl.EndsWith("\\"))
        {
            webServerUrl = webServerUrl.Substring(0, webServerUrl.Length - 1);
        }
        if (servicePath.EndsWith("/") || servicePath.EndsWith("\\"))
        {
            servicePath = servicePath.Substring(0, servicePath.Length - 1);
        }
        webServiceUrl = servicePath + "/service/accountV1";
        ppwsproxy = new AccountService(webServiceUrl);

    }
    #region 统一平台方法
    /// <summary>
    /// 检查是否登录统一平台，没有登录则转跳到统一平台登录页面
    /// </summary>
    public void CheckSeltarenLogin()
    {
        // root is 1 when the application runs at the site root and 0 when it runs under a virtual
        // directory.
        int root = 1;
        string url = HttpContext.Current.Request.Url.ToString();
        if (HttpContext.Current.Request.ApplicationPath == "/")
        {
            root = 1;
        }
        else
        {
            root = 0;
        }
        string auth = "";
        // The hash covers the raw URL; it is encoded afterwards only for the query string.
        auth = appPwd + appId + url + root;
        url = HttpContext.Current.Server.UrlEncode(url);
        // This helper returns uppercase hex, so the value is lowercased before use.
        auth = FormsAuthentication.HashPasswordForStoringInConfigFile(auth, "MD5").ToLower();

        HttpContext.Current.Response.Redirect(webServerUrl + "/login?server=" + appId + "&url=" + url + "&root=" + root + "&auth=" + auth);
    }
    /// <summary>
    /// 统一平台注销功能
    /// </summary>
    public void SeltarenLogout()
    {
        string ticket = Convert.ToString(HttpContext.Current.Session["Ticket"]);
        // The lock stops concurrent requests from interleaving their read-modify-write of the
        // shared ticket list.
        HttpContext.Current.Application.Lock();
        IList<string> list = HttpContext.Current.Application["Ticket"] as IList<string>;
        if (list.Contains(ticket))
        {
            list.Remove(ticket);
        }
        HttpContext.Current.Application["Ticket"] = list;
        HttpContext.Current.Application.UnLock();

        string url = "";
        string auth = "";
        url = "http://" + HttpContext.Current.Request.ServerVariables["SERVER_NAME"] + HttpContext.Current.Request.ApplicationPath + "/index.aspx";
        // For logout the concatenation order is password, id, ticket, then the return URL to
        // index.aspx.
        auth = appPwd + appId + ticket + url;
        auth = FormsAuthentication.HashPasswordForStoringInConfigFile(auth, "MD5").ToLower();

        // The session is cleared and abandoned before the redirect, so nothing after Redirect can
        // depend on it.
        HttpContext.Current.Session.Clear();
        HttpContext.Current.Session.Abandon();
        HttpContext.Current.Response.Redirect(webServerUrl + "/logout?server=" + appId + "&ticket=" + ticket + "&url=" + url + "&auth=" + auth);
    }
    /// <summary>
    /// 获得用户当前登录信息
    /// </summary>
    /// <param name="ticket"></param>
    /// <returns></returns>
    public Account GetUserByTicket(string ticket)
    {
        // Password, id and ticket are hashed in this order; the proxy's checkTicket returns the
        // account for the ticket.
        string auth = appPwd + appId + ticket;
        auth = FormsAuthentication.HashPasswordForStoringInConfigFile(auth, "MD5").ToLower();
        Account account = ppwsproxy.checkTicket(appId, ticket, auth);
        return account;
    }
    /// <summary>
    /// 根据当前统一平台登录用户，判断当前用户是否已存在，不存在则添加该用户到功能模块数据库
    /// </summary>
    /// <param name="user"></param>
    public DataRow AddUser(Account user)
    {
        GetData getData = new GetData();
        DataSet ds = new DataSet();
        // Queries by pkId 0 to get a table with the users schema, then builds a new row from it.
        ds = getData.UsersByPkId(0);
        ModifyData ad = new ModifyData();
        DataRow dr = ds.Tables["table"].NewRow();
        dr["pkId"] = 0;
        dr["userName"] = user.username;
        dr["fullName"] = user.realName;
        dr["password"] = user.password;
        dr["question"] = "galvador";
        dr["answer"] = "galvador";
        // A sex value of 1 maps to the male label; every other value maps to female.
        dr["sex"] = user.sex == 1 ? "男" : "女";
        dr["QQ"] = user.qq;
        dr["email"] = user.email;
        dr["intro"] = "";
        dr["loginIp"] = null;
        dr["loginNum"] = 0;
        dr["loginTime"] = DBNull.Value;
        dr["logIp"] = null;
        dr["logTime"] = DateTime.Now;
        dr["tel"] = "";
        dr["photo"] = "";
        dr["departmentId"] = 1;
        dr["company"] = "";
        dr["appear"] = 0;
        dr["networkTest"] = 0;
        dr["Auditing"] = 1;
        dr["manageAll"] = 0;
        dr["born"] = Convert.ToDateTime("7/1/2005");
        dr["isSbwUser"] = 1;
        dr["isDel"] = 0;
        dr["gradeId"] = 1;
        dr["TopRight"] = 0;
        dr["RecommandRight"] = 0;
        dr["ReadInfoType"] = 0;
        // Stores the filled row through ModifyData.users; the same row is returned to the caller.
        ad.users(dr);
        return dr;

    }
    /// <summary>
    /// Adds the account only when no local user has that user name; an existing user is left
    /// unchanged, and both paths return true.
    /// </summary>
    public bool ModifyUser(Account user)
    {
        GetData getData = new GetData();
        DataSet ds = new DataSet();
        ds = getData.UsersByName(user.username);

        if (ds.Tables[0].Rows.Count == 0)
        {
            AddUser(user);
            return true;
        }
        return true;

    }
    #endregion
    public int Type
    {
        get
        {
            return type;
        }
    }
    public string WebServerUrl
    {
        get
        {
            return webServerUrl;
        }
    }
    public int AppId
    {
        get
        {
            return appId;
        }
    }

}
