/*
 * Exposes an ASMX web service through which registered outside systems get a ticket, register for
 * a service listed in ServiceList.xml, read that service's categories, and post or update articles
 * in the news table. GetTicket stores an encrypted ticket in the static table ht, keyed by
 * registration code and timestamp. RegisterService, GetServiceClassList and both posting methods
 * then run Auth, which decrypts the text the client sends back, rebuilds that key and compares it
 * with the stored ticket. A failed Auth removes the ticket and yields NoAuth. Posting checks the
 * category, resolves or creates the user, appends downloaded attachments to the body and writes
 * the news row. GetServiceList, GetForwardMessagesByAccountId and GetOnlineAccountIds take no
 * ticket.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Data;
using System.Text;
using SystemFramework;
using DataAccess;


namespace web.Service
{
    [WebService(Namespace = "http://www.galdaza.com/WebService")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class CommonService : System.Web.Services.WebService
    {
        /// <summary>
        /// Status codes are all negative, so PostArticle can return either a positive article id or
        /// one of these values in the same int.
        /// </summary>
        enum OperateSts
        {
            Sueccess = -1,//操作成功
            Error = -2,
            NoUser = -3,
            NoAuth = -4,
            DownLoadError = -5,//附件下载失败
            ServiceIsReg = -6, //已经注册
            NoService = -7, //指定的服务不存在
            NoRegister = -8, //没有注册该项服务
            NotPass = -9,  //没有通过审核
        }

        /// <summary>
        /// 会话列表,保存门户授权码,上级单位名为键,认证码为值
        /// </summary>
        private static Hashtable ht = new Hashtable();

        /// <summary>
        /// Static, so one instance serves every request. GetTicket encrypts with it, and
        /// RemoveTicket and Auth read tickets back through its Decrypto.
        /// </summary>
        private static SystemFramework.CryptionData desCrypt = new SystemFramework.CryptionData();


        /// <summary>
        /// 获取门户授权码
        /// </summary>
        /// <param name="regServiceCode">注册代码</param>
        /// <returns>门户授权码</returns>
        [WebMethod]
        public string GetTicket(string regServiceCode)
        {
            // The timestamp text goes into both the table key and the ticket plaintext, and Auth
            // later recovers it from the ticket to rebuild the key. Example: registration code R1
            // and timestamp text T give key "R1@T" and a ticket that encrypts "SBW@T".
            string datetime = System.DateTime.Now.ToString();
            string key = regServiceCode.ToString() + "@" + datetime;
            string ticket = "SBW@" + datetime;
            ticket = CommonService.desCrypt.Encrypto(ticket);
            // Removing first lets a later call with the same key replace the old ticket, since
            // Hashtable.Add would throw on a duplicate key.
            if (ht.Contains(key))
            {
                ht.Remove(key);
            }
            ht.Add(key, ticket);
            return ticket;
        }

        /// <summary>
        /// 取消门户授权码
        /// </summary>
        /// <param name="ticket">门户授权码</param>
        [WebMethod]
        public void RemoveTicket(string ticket)
        {
            string key = "";
            string[] temp;
            string[] temp2;
            string[] temp3;
            // Parses the decrypted text the same way Auth does: "A@T,R@x" gives key "R@T". Any
            // other shape leaves key empty, and removing a key that is absent from a Hashtable
            // does nothing.
            string temp1 = CommonService.desCrypt.Decrypto(ticket);

            temp = temp1.Split(',');
            if (temp.Length == 2)
            {
                temp2 = temp[1].Split('@');
                if (temp2.Length == 2)
                {
                    temp3 = temp[0].Split('@');
                    if (temp3.Length == 2)
                    {
                        key = temp2[0] + '@' + temp3[1];
                    }
                }

            }
            ht.Remove(key);
        }

        /// <summary>
        /// 获取服务列表
        /// </summary>
        /// <returns>服务列表格式如下:ServiceCode=BBSInput,ServiceName=论坛内容@ServiceCode=ArticleInput,ServiceName=文章录入</returns>
        [WebMethod]
        public string GetServiceList()
        {
            string ret = "";
            System.Data.DataSet ds = new System.Data.DataSet();
            // The service catalogue comes from an XML file, not the database, and the first table
            // of the loaded DataSet holds one row per service.
            ds.ReadXml(Server.MapPath("~/Service/ServiceList.xml"));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Records are joined with '@' and fields with ','. Two rows give
                // "ServiceCode=A,ServiceName=a@ServiceCode=B,ServiceName=b", and an empty table
                // gives an empty string.
                if (ret == "")
                {
                    ret = "ServiceCode=" + dr["ServiceCode"].ToString() +
                        ",ServiceName=" + dr["ServiceName"].ToString();
                }
                else
                {
                    ret = ret + "@ServiceCode=" + dr["ServiceCode"].ToString() +
                        ",ServiceName=" + dr["ServiceName"].ToString();
                }

            }
            return ret;

        }

        /// <summary>
        /// 注册第三方服务
        /// </summary>
        /// <param name="serviceCode">服务代码,例如:ArticleInput</param>
        /// <returns>-1:操作成功, -4:没有通过授权, -7:指定的服务不存在, -9:没有通过审核, -6:已经注册该项服务, -2:系统发生错误</returns>
        [WebMethod]
        public int RegisterService(string serviceCode, string ticket)
        {
            OperateSts ret = OperateSts.Sueccess;
            string regServiceCode = "";
            // Auth also fills regServiceCode from the ticket, and that value identifies the caller
            // in the registration table.
            if (!Auth(ticket, ref regServiceCode))
            {
                //没有通过授权,客户端需重新获取授权码
                this.RemoveTicket(ticket);
                ret = OperateSts.NoAuth;
            }
            else
            {
                int serviceId;
                serviceId = this.GetServiceId(serviceCode);
                // GetServiceId returns 0 when the code is missing from ServiceList.xml or its id
                // cannot be read; -1 arises only if the file itself stores a ServiceId of -1.
                if (serviceId == 0)
                {
                    ret = OperateSts.NoService;
                    return (int)ret;//指定的服务不存在
                }
                if (serviceId == -1)
                {
                    ret = OperateSts.NotPass;
                    return (int)ret;//没有通过审核
                }


                GetData GetData = new GetData();
                ModifyData ModifyData = new ModifyData();
                DataSet dsRegServiceList = GetData.GetRegServiceListByRegServiceCodeAndServiceId(regServiceCode, serviceId);
                // A registration for this code and service already exists, approved or not, so a
                // second request is answered with ServiceIsReg (-6).
                if (dsRegServiceList.Tables[0].Rows.Count != 0)
                {
                    ret = OperateSts.ServiceIsReg;
                    return (int)ret;
                }
                // The query result doubles as a schema source: NewRow takes the returned table's
                // columns even when it has no rows.
                DataRow dr = dsRegServiceList.Tables[0].NewRow();
                dr["pkId"] = 0;
                dr["serviceId"] = serviceId;
                dr["regServiceCode"] = regServiceCode;
                // New registrations start unapproved; GetRegServiceListId accepts one only once
                // isAllowService reads "1".
                dr["isAllowService"] = 0;
                dr["regTime"] = System.DateTime.Now;
                // A failure while writing the row is reported as Error (-2) instead of reaching
                // the SOAP caller as an exception.
                try
                {
                    ModifyData.RegServiceList(dr);
                }
                catch
                {
                    ret = OperateSts.Error;
                }

            }
            // On success ret still holds -1, the value of Sueccess.
            return (int)ret;
        }

        /// <summary>
        /// 获取服务的分类
        /// </summary>
        /// <param name="serviceCode">服务代码</param>
        /// <returns>具体服务分类,如文章类型,格式如:类型名称1,类型id@类型名称2,类型id@类型名称n,类型id;则分类过程中出错则返回错误号</returns>
  
        [WebMethod]
        public string GetServiceClassList(string serviceCode, string ticket)
        {
            // Status codes are returned as their number text, such as "-8", in place of the
            // category list.
            string ret = "";
            string regServiceCode = "";
            if (!Auth(ticket, ref regServiceCode))
            {
                //没有通过授权,客户端需重新获取授权码
                this.RemoveTicket(ticket);
                ret = ((int)OperateSts.NoAuth).ToString();
            }
            else
            {
                int serviceId = this.GetServiceId(serviceCode);
                // GetRegServiceListId returns 0 for no registration, -1 for one awaiting approval,
                // or the registration pkId. Any non-zero value is passed on to MenuByRegServiceId.
                int regServiceId = this.GetRegServiceListId(regServiceCode, serviceId);
                if (regServiceId == 0)
                {
                    ret = ((int)OperateSts.NoRegister).ToString();//没有注册该项服务
                }
                else
                {

                    try
                    {
                        GetData GetData = new GetData();
                        DataSet ClassList_ds = GetData.MenuByRegServiceId(regServiceId);
                        // Example: menus ("News", 12) and ("Notice", 15) give "News,12@Notice,15",
                        // and no menus give an empty string.
                        foreach (DataRow dr in ClassList_ds.Tables[0].Rows)
                        {
                            if (ret == "")
                            {
                                ret = dr["name"].ToString() + "," + dr["bigClassId"].ToString();
                            }
                            else
                            {
                                ret = ret + "@" + dr["name"].ToString() + "," + dr["bigClassId"].ToString();
                            }
                        }
                    }
                    catch
                    {
                        ret = ((int)OperateSts.Error).ToString();
                    }
                }
            }
            return ret;
        }
     
        /// <summary>
        /// 发布文章
        /// </summary>
        /// <returns>-4:没有通过授权, -2:类型非法或保存失败, -3:发布人非法, 否则返回文章Id</returns>
        [WebMethod]
        public int PostArticle(string serviceCode, string ticket, string title, string body, string annex, string username, int id, string datetime, int classId)
        {
            // The body arrives Base64-encoded and is decoded with the server's default ANSI code
            // page. Invalid Base64 throws FormatException here, before the ticket is checked.
            byte[] bytes = Convert.FromBase64String(body);
            body = Encoding.Default.GetString(bytes);
            int ret = 0;
            bool IsRightClass=false;
            int userId=0;
            string regServiceCode = "";
            if (!this.Auth(ticket, ref regServiceCode))
            {
                //没有通过授权,客户端需重新获取授权码
                this.RemoveTicket(ticket);
                ret = (int)OperateSts.NoAuth;
            }
            else
            {
                // GetServiceClassList runs Auth again with the same ticket and returns "name,id"
                // records. With no categories, RemoveEmptyEntries leaves an empty array, so
                // IsRightClassId returns false and the post fails with Error.
                string[] classList = GetServiceClassList(serviceCode, ticket).Split(new Char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                IsRightClass = IsRightClassId(classId, classList);
                if (!IsRightClass)
                {
                    ret = (int)OperateSts.Error;
                }
                else
                {
                    // 0 means no user has that name, and it maps to NoUser (-3).
                    userId = GetUserByUsername(username);
                    if (userId == 0)
                    {
                        ret = (int)OperateSts.NoUser;
                    }
                    else
                    {
                        DateTime NewsPostTime;
                        // An unparsable datetime, including an empty string, falls back to the
                        // current server time instead of failing the post.
                        try
                        {
                            NewsPostTime = Convert.ToDateTime(datetime);
                        }
                        catch
                        {
                            NewsPostTime = DateTime.Now;
                        }
                        // Attachments are fetched before saving, so their links become part of the
                        // stored body.
                        body = this.SaveRemoteFile(annex, body);
                        // Returns the new or updated article id, or Error (-2) if saving failed.
                        ret = this.SaveArticle(id, title, body, NewsPostTime, classId, userId, username);
                    }
                }
            }
            return ret;
        }
        /// <summary>
        /// Builds an absolute base address from the current request: scheme, host, the port when it
        /// is not the scheme's default, and the application path with a trailing slash. Example:
        /// host h, port 8080 and application path /portal give "h:8080/portal/", prefixed with the
        /// scheme and "://".
        /// </summary>
        public static string PathPrefix
        {
            get
            {
                string path = HttpContext.Current.Request.ApplicationPath;
                int port = HttpContext.Current.Request.Url.Port;
                // The site root "/" is blanked so that adding the trailing slash cannot produce a
                // doubled slash.
                if (path == "/")
                {
                    path = "";
                }
                string url;

                if (HttpContext.Current.Request.Url.IsDefaultPort)
                {
                    url = HttpContext.Current.Request.Url.Host + path;
                }
                else
                {
                    url = HttpContext.Current.Request.Url.Host + ":" + port.ToString() + path;
                }
                string root = url + "/";
                // Replace runs before the scheme is prepended, so the "//" after the scheme is
                // never collapsed.
                root = root.Replace("//", "/");
                root = HttpContext.Current.Request.Url.Scheme + "://" + root;
                return root;
            }
        }

        /// <summary>
        /// Follows the same flow as PostArticle, except that an unknown username is created on the
        /// fly from the supplied password, real name and sex. The save also records unit and
        /// department and can set the list title.
        /// </summary>
        [WebMethod]
        public int PostArticleForOffice(string serviceCode
            , string ticket
            , string title
            , string body
            , string annex
            , string username
            , int id
            , string datetime
            , int classId
            , string userpwd
            , string realname
            , int sex
            , string unitName
            , string departmentName
            , int isListTitle
            )
        {
            byte[] bytes = Convert.FromBase64String(body);
            body = Encoding.Default.GetString(bytes);
            int ret = 0;
            bool IsRightClass = false;
            int userId = 0;
            string regServiceCode = "";
            if (!this.Auth(ticket, ref regServiceCode))
            {
                //没有通过授权,客户端需重新获取授权码
                this.RemoveTicket(ticket);
                ret = (int)OperateSts.NoAuth;
            }
            else
            {
                string[] classList = GetServiceClassList(serviceCode, ticket).Split(new Char[] { '@' }, StringSplitOptions.RemoveEmptyEntries);
                IsRightClass = IsRightClassId(classId, classList);
                if (!IsRightClass)
                {
                    ret = (int)OperateSts.Error;
                }
                else
                {
                    userId = GetUserByUsername(username);
                    if (userId == 0)
                    {
                        // AddUser returns the id from the insert, so the post continues under the
                        // new account instead of failing with NoUser.
                        userId = this.AddUser(username, userpwd, realname, sex);
                    }
                    DateTime NewsPostTime;
                    try
                    {
                        NewsPostTime = Convert.ToDateTime(datetime);
                    }
                    catch
                    {
                        NewsPostTime = DateTime.Now;
                    }
                    body = this.SaveRemoteFile(annex, body);
                    // isListTitle 1 stores the raw title as the list title, and unitName and
                    // departmentName are stored together as the source text "unit,department".
                    ret = this.SaveArticleForOffice(id, title, body, NewsPostTime, classId, userId, username, unitName, departmentName,isListTitle,realname);
                }
            }
            return ret;
        }

        /// <summary>
        /// 由帐户ID获取转发消息（多个）
        /// </summary>
        /// <param name="AccountName">帐户名称（归档系统）</param>
        /// <param name="Status">状态值</param>
        /// <returns>返回多条转发消息，包含链接（#隔开）</returns>
        [WebMethod]
        public string GetForwardMessagesByAccountId(string AccountName, int Status)
        {
            int Count = 0;
            int menuId = 0;
            int bigClassId = 0;
            string name = "";
            int cnt = 0;
            string exp = "";
            StringBuilder strb = new StringBuilder();

            DataSet ds = new DataSet();
            ds = new GetData().MessageForwardByUserName(AccountName, Status, ref Count);
            // Each row becomes "name&bigClassId&count&link@". The '@' follows every record,
            // including the last, and no rows give an empty string.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                menuId = Convert.ToInt32(dr["menuId"].ToString());
                bigClassId = Convert.ToInt32(dr["bigClassId"].ToString());
                name = dr["name"].ToString();
                cnt = Convert.ToInt32(dr["count"].ToString());
                // The link is URL-encoded so its own '&' and '=' characters cannot be mistaken for
                // the '&' field separators. The authority value is the MD5 hex digest of a fixed
                // string, so it is the same for every row.
                exp = HttpUtility.UrlEncode("http://localhost/user/managemessageBoard.aspx?type=" + bigClassId + "&menuId=" + menuId + "&authority=" + FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRights", "MD5"));
                strb.Append(name + "&" + bigClassId + "&" + cnt + "&" + exp + "@");
            }

            return strb.ToString();

        }
        /// <summary>
        /// 添加用户
        /// </summary>
        /// <returns>返回用户ID</returns>
        private int AddUser(string username,string pwd, string realname, int sex) {
            GetData GetData = new GetData();
            DataSet users_ds = new DataSet();
            // Fetching pkId 0 is used for the users table's columns, which NewRow needs to build
            // an empty row.
            users_ds = GetData.UsersByPkId(0);
            ModifyData ModifyData = new ModifyData();
            DataRow dr = users_ds.Tables["table"].NewRow();
            dr["pkId"] = 0;
            dr["userName"] = username;
            dr["fullName"] = realname;
            dr["password"] = pwd;
            dr["question"] = "galvador";
            dr["answer"] = "galvador";
            // sex 1 is stored as the male label, and every other value as the female label.
            dr["sex"] = sex == 1 ? "男" : "女";
            dr["QQ"] = "";
            dr["email"] = "";
            dr["intro"] = "";
            dr["loginIp"] = null;
            dr["loginNum"] = 0;
            dr["loginTime"] = DBNull.Value;
            dr["logIp"] = "";
            dr["logTime"] = System.DateTime.Now;
            dr["tel"] = "";
            dr["photo"] = "";
            dr["departmentId"] = 1;
            dr["company"] = "";
            dr["appear"] = 0;
            dr["networkTest"] = 0;
            dr["Auditing"] = 0;
            dr["manageAll"] = 0;
            dr["born"] = Convert.ToDateTime("7/1/2005");
            dr["isSbwUser"] = 1;
            dr["isDel"] = 0;
            dr["gradeId"] = 0;
            dr["TopRight"] = 0;
            dr["RecommandRight"] = 0;
            dr["ReadInfoType"] = 0;
            // The value returned by users(dr) becomes the user id that PostArticleForOffice saves
            // with the article.
            return ModifyData.users(dr);
        }

        /// <summary>
        /// RemoteFileUrls holds '@'-separated "url,displayName" pairs. Each file is downloaded into
        /// the upload folder and a right-aligned link is appended to body. Example:
        /// "u1,a.doc@u2,b.xls" appends two links, with the Word and Excel icons respectively.
        /// </summary>
        private string SaveRemoteFile(string RemoteFileUrls, string body)
        {
            string[] attachs;
            // An empty string still splits into one empty entry; reading its missing second field
            // throws inside the inner try, so nothing is appended.
            attachs = RemoteFileUrls.Split('@');
            try
            {
                for (int i = 0; i < attachs.Length; i++) //循环读取每一个文件
                {
                    // Per-file exceptions are swallowed, so a malformed entry or failed download
                    // skips only that file. HTML is appended only after DownloadFile returns.
                    try
                    {
                        string[] url_fileName = attachs[i].Split(',');
                        string localFile;
                        string Spath;
                        string fileName;
                        // The local name is a timestamp plus the current millisecond plus the
                        // display name's extension; the display name itself is kept only as link
                        // text.
                        fileName = DateTime.Now.ToString("yyyyMMddhhmmss") + DateTime.Now.Millisecond.ToString() + Path.GetExtension(url_fileName[1]);
                        //服务器端文件存放路径
                        localFile = Server.MapPath("..\\Images\\uploadfiles\\") + fileName;
                        //服务器端文献,图片等文件存放目录(转换为门户管理的路径)
                        Spath = CommonService.PathPrefix + "images/uploadfiles/" + fileName;

                        //客户端相应文件(远程文件)
                        System.Net.WebClient client = new System.Net.WebClient();
                        // The file is written to localFile on disk, while the link uses Spath, the
                        // public address built from PathPrefix for the same file name.
                        client.DownloadFile(url_fileName[0], localFile);//保存远程文件					
                        body = body + "<br><div align='right'>";
                        //图标
                        if (Path.GetExtension(url_fileName[1]).ToLower() == ".doc")
                        {
                            body = body + "<IMG src=\"/editor/sysimage/file/doc.gif\" border=0>";
                        }
                        if (Path.GetExtension(url_fileName[1]).ToLower() == ".xls")
                        {
                            body = body + "<IMG src=\"/editor/sysimage/file/xls.gif\" border=0>";
                        }

                        body = body + "<A href=\"" + Spath + "\" target=_blank>" + url_fileName[1] + "</A></div>";  //在正文显示文件连接

                    }
                    catch
                    {
                    }

                }//for循环枚举每一个文件
            }//try
            catch
            {
            }
            return body;
        }


        /// <summary>
        /// id 0 inserts a new news row and returns the generated id. Any other id updates the
        /// class, user, editor, title, time and content of that existing row and returns the same
        /// id. Every failure, including a missing special or a missing row, returns Error (-2).
        /// </summary>
        private int SaveArticleForOffice(int id, string title, string body, DateTime datetime, int classId, int userId, string username, string unitName, string departmentName, int isListTitle, string realName)
        {
            try
            {
                // Removes anything matching <...> non-greedily, so "<b>Hi</b>" becomes "Hi" in the
                // full title.
                string strFilterTitle = System.Text.RegularExpressions.Regex.Replace(title, "<.*?>", string.Empty, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                GetData GetData = new GetData();
                DataSet news_ds = new DataSet();
                ModifyData ModifyData = new ModifyData();
                // For id 0 the query serves only to supply the news table's columns for NewRow.
                news_ds = GetData.NewsByPkId(id, int.MaxValue, int.MaxValue);
                if (id == 0)
                {
                    int specialId = GetSpecial();
                    // -1 means no special exists or the lookup failed; throwing sends it into the
                    // catch and so to Error.
                    if (specialId == -1)
                    {
                        throw new Exception();
                    }
                    DataRow dr = news_ds.Tables["table"].NewRow();
                    dr["pkId"] = 0;
                    dr["isReview"] = 0;
                    dr["click"] = 0;
                    dr["passed"] = 0;
                    // MenuID gives 0 when the class has no menu.
                    dr["MenuId"] = this.MenuID(classId);
                    dr["bigClassId"] = classId;
                    dr["usersId"] = userId;
                    if (isListTitle == 1)
                    {
                        dr["listTitle"] = title;
                    }
                    else
                    {
                        dr["listTitle"] = "";
                    }
                    dr["intactTitle"] = strFilterTitle;
                    dr["subheading"] = "";
                    dr["isRecommand"] = 0;
                    dr["isTop"] = 0;
                    if (isListTitle == 1)
                    {
                        dr["useListTitle"] = 1;
                    }
                    else
                    {
                        dr["useListTitle"] = 0;
                    }
                    dr["showReviewLink"] = 0;
                    dr["author"] = realName;
                    dr["AuthorMail"] = "";
                    dr["CopyFrom"] = unitName + "," + departmentName;
                    dr["copyFromLink"] = "";
                    dr["about"] = "";
                    dr["pageType"] = 0;
                    dr["autoPageCharNum"] = 0;
                    dr["readPoint"] = 0;
                    // itemType is the first layout template's pkId, or 0 when there is none.
                    dr["itemType"] = this.ItemType();
                    dr["content"] = body;
                    dr["descript"] = "";
                    dr["editor"] = username;
                    dr["specialId"] = specialId;
                    dr["GradeId"] = 1;
                    dr["isTop"] = 0;
                    dr["isImageNews"] = 0;
                    dr["updateTime"] = datetime;
                    dr["updateIp"] = HttpContext.Current.Request.UserHostAddress;
                    dr["gate"] = 0;
                    dr["isImageNews"] = 0;
                    dr["imageName"] = "";
                    dr["departmentId"] = 1;
                    dr["useSubHeading"] = 0;
                    dr["click"] = 0;
                    dr["isDuplicated"] = 0;
                    dr["duplicateFrom"] = "";
                    dr["duplicatedPkId"] = 0;
                    dr["validDays"] = -1;
                    dr["AuditUserID"] = 0;
                    // news(dr, ref id) writes the generated key back into id, which is what the
                    // method returns.
                    ModifyData.news(dr, ref id);
                }
                else
                {
                    // Rows[0] throws when no article has this id, and the catch turns that into
                    // Error.
                    DataRow dr = news_ds.Tables[0].Rows[0];
                    dr["bigClassId"] = classId;
                    dr["usersId"] = userId;
                    dr["editor"] = username;
                    dr["intactTitle"] = title;
                    dr["updateTime"] = datetime;
                    dr["content"] = body;
                    ModifyData.news(dr);
                }
            }
            catch
            {
                return (int)OperateSts.Error;
            }
            return id;
        }
        /// <summary>
        /// Performs the same insert-or-update as SaveArticleForOffice, but stores the title as
        /// given and leaves author, source and list title empty.
        /// </summary>
        private int SaveArticle(int id, string title, string body, DateTime datetime, int classId, int userId, string username)
        {
            try
            {
                GetData GetData = new GetData();
                DataSet news_ds = new DataSet();
                ModifyData ModifyData = new ModifyData();
                news_ds = GetData.NewsByPkId(id, int.MaxValue, int.MaxValue);
                if (id == 0)
                {
                    int specialId = GetSpecial();
                    if (specialId == -1)
                    {
                        throw new Exception();
                    }
                    DataRow dr = news_ds.Tables["table"].NewRow();
                    dr["pkId"] = 0;
                    dr["isReview"] = 0;
                    dr["click"] = 0;
                    dr["passed"] = 0;
                    dr["MenuId"] = this.MenuID(classId);
                    dr["bigClassId"] = classId;
                    dr["usersId"] = userId;
                    dr["listTitle"] = "";
                    dr["intactTitle"] = title;
                    dr["subheading"] = "";
                    dr["isRecommand"] = 0;
                    dr["isTop"] = 0;
                    dr["useListTitle"] = 0;
                    dr["showReviewLink"] = 0;
                    dr["author"] = "";
                    dr["AuthorMail"] = "";
                    dr["CopyFrom"] = "";
                    dr["copyFromLink"] = "";
                    dr["about"] = "";
                    dr["pageType"] = 0;
                    dr["autoPageCharNum"] = 0;
                    dr["readPoint"] = 0;
                    dr["itemType"] = this.ItemType();
                    dr["content"] = body;
                    dr["descript"] = "";
                    dr["editor"] = username;
                    dr["specialId"] = specialId;
                    dr["GradeId"] = 1;
                    dr["isTop"] = 0;
                    dr["isImageNews"] = 0;
                    dr["updateTime"] = datetime;
                    dr["updateIp"] = HttpContext.Current.Request.UserHostAddress;
                    dr["gate"] = 0;
                    dr["isImageNews"] = 0;
                    dr["imageName"] = "";
                    dr["departmentId"] = 1;
                    dr["useSubHeading"] = 0;
                    dr["click"] = 0;
                    dr["isDuplicated"] = 0;
                    dr["duplicateFrom"] = "";
                    dr["duplicatedPkId"] = 0;
                    dr["validDays"] = -1;
                    dr["AuditUserID"] = 0;
                    ModifyData.news(dr, ref id);
                }
                else
                {
                    DataRow dr = news_ds.Tables[0].Rows[0];
                    dr["bigClassId"] = classId;
                    dr["usersId"] = userId;
                    dr["editor"] = username;
                    dr["intactTitle"] = title;
                    dr["updateTime"] = datetime;
                    dr["content"] = body;
                    ModifyData.news(dr);
                }

            }
            catch
            {
                return (int)OperateSts.Error;
            }
            return id;
        }

        /// <summary>
        /// Returns the pkId of the first NewsLayoutTemplate row, or 0 when the query returns null
        /// or no rows.
        /// </summary>
        private int ItemType()
        {
            DataSet ds = new DataSet();
            GetData GetData = new GetData();
            ds = GetData.NewsLayoutTemplate();
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt32(ds.Tables[0].Rows[0]["pkId"]);
            }
            return 0;

        }
        /// <summary>
        /// Returns the pkId of the first menu found for the class, or 0 when there is none.
        /// </summary>
        private int MenuID(int bci)
        {
            GetData GetData = new GetData();
            DataSet ds = GetData.MenuByBigClassId(bci);
            if (ds.Tables[0].Rows.Count > 0)
            {
                return Convert.ToInt32(ds.Tables[0].Rows[0]["pkId"]);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Prefers the special whose name is '无' and otherwise takes the table's first row. An
        /// empty table or any exception gives -1, which both save methods treat as failure.
        /// </summary>
        private int GetSpecial()
        {
            try
            {
                GetData GetData = new GetData();
                DataSet ds = GetData.Special();
                DataView dv = new DataView();
                dv.Table = ds.Tables[0];
                dv.RowFilter = "name='无'";
                if (dv.Count > 0)
                {
                    return Convert.ToInt32(dv[0]["pkId"]);
                }
                else
                {
                    dv.Table = ds.Tables[0];
                    dv.Sort = "pkId asc";
                    if (dv.Table.Rows.Count > 0)
                    {
                        return Convert.ToInt32(dv.Table.Rows[0]["pkId"]);
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch
            {
                return -1;
            }

        }
        /// <summary>
        /// 检查分类是否合法
        /// </summary>
        /// <param name="classId">分类Id</param>
        /// <param name="classList">分类Id列表</param>
        private bool IsRightClassId(int classId, string[] classList)
        {
            bool ret = false;
            for (int i = 0; i < classList.Length; i++)
            {
                // Compares as text against the id field of each "name,id" record. Example: classId
                // 15 against ["News,12","Notice,15"] matches the second record.
                if (classId.ToString() == classList[i].Split(',')[1])
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// 由用户名获取用户编号
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns>用户编号</returns>
        private int GetUserByUsername(string username)
        {
            // Returns the first matching row's pkId, or 0 when the query returns null or no rows.
            int UserId = 0;
            GetData GetData = new GetData();
            DataSet users_ds = GetData.UsersByName(username);
            if (users_ds != null && users_ds.Tables[0].Rows.Count > 0)
            {
                UserId = Convert.ToInt32(users_ds.Tables[0].Rows[0]["pkId"]);
            }
            return UserId;
        }

        /// <summary>
        /// 授权检查
        /// </summary>
        /// <param name="ticket">授权码</param>
        /// <param name="regServiceCode">注册代码</param>
        private bool Auth(string ticket, ref string regServiceCode)
        {
            string Key;
            string serviceCode;
            string temp;
            string[] temp1;
            string[] temp2;
            string[] temp3;


            // The expected plaintext is "<stored ticket plaintext>,<registration
            // code>@<anything>". Example: a ticket stored under key "R1@T" with plaintext "SBW@T"
            // is matched by "SBW@T,R1@x", which yields regServiceCode "R1" and key "R1@T".
            temp = CommonService.desCrypt.Decrypto(ticket);
            temp1 = temp.Split(',');
            if (temp1.Length != 2)
            {
                return false;
            }
            serviceCode = temp1[0];
            temp2 = temp1[1].Split('@');
            if (temp2.Length != 2)
            {
                return false;
            }
            // regServiceCode is assigned before the remaining checks, so it can be filled even
            // when Auth later returns false.
            regServiceCode = temp2[0];

            temp3 = temp1[0].Split('@');
            if (temp3.Length != 2)
            {
                return false;
            }
            Key = temp2[0] + "@" + temp3[1];

            if (CommonService.ht.Contains(Key))
            {
                // The case-insensitive comparison requires the first part to equal the stored
                // ticket's plaintext, which ties the request to the timestamp its ticket was
                // issued for.
                if (serviceCode.ToLower() == CommonService.desCrypt.Decrypto(CommonService.ht[Key].ToString()).ToLower())
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// 获取注册的服务列表Id
        /// </summary>
        /// <param name="regServiceCode">注册号码</param>
        /// <param name="serviceId">服务Id</param>
        /// <returns>大于0:注册Id=返回值;等于0:没有注册该服务;小于0:没有通过审核</returns>
        private int GetRegServiceListId(string regServiceCode, int serviceId)
        {
            // Returns 0 when not registered, the row's pkId when isAllowService reads "1", and -1
            // for any other value.
            DataSet GetRegServiceListByRegServiceCodeAndServiceId_ds = new GetData().GetRegServiceListByRegServiceCodeAndServiceId(regServiceCode, serviceId);
            if (GetRegServiceListByRegServiceCodeAndServiceId_ds.Tables[0].Rows.Count == 0)
            {
                return 0;
            }
            else if (GetRegServiceListByRegServiceCodeAndServiceId_ds.Tables[0].Rows[0]["isAllowService"].ToString() == "1")
            {
                return Convert.ToInt32(GetRegServiceListByRegServiceCodeAndServiceId_ds.Tables[0].Rows[0]["pkId"]);
            }
            else
            {
                return -1;
            }
        }
        /// <summary>
        /// 获取服务的Id
        /// </summary>
        /// <param name="serviceCode">服务代码</param>
        /// <returns>返回0服务不存在</returns>
        private int GetServiceId(string serviceCode)
        {
            //获取服务Id
            DataSet ds = new System.Data.DataSet();
            ds.ReadXml(Server.MapPath("~/Service/ServiceList.xml"));
            DataTable dt = ds.Tables[0];
            try
            {
                // Single quotes are doubled so the code stays one literal in the filter; "a'b"
                // becomes 'a''b'. With no match, GetValue(0) on the empty array throws and the
                // catch returns 0.
                DataRow dr = (DataRow)dt.Select("[ServiceCode] = '" + serviceCode.ToString().Replace("'", "''") + "'").GetValue(0);
                if (dr != null)
                {
                    return Convert.ToInt32(dr["ServiceId"]);
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取当前在线用户账号Id
        /// </summary>
        [WebMethod]
        public string GetOnlineAccountIds()
        {
            // Reads an application-wide dictionary stored under "OnlineAccountIds" and returns
            // only its values, comma-joined. Values "7" and "9" give "7,9".
            Dictionary<string, string> onlineList = Application["OnlineAccountIds"] as Dictionary<string, string>;
            if (onlineList == null)
            {
                return string.Empty;
            }
            else
            {
                string[] ids = new string[onlineList.Count];
                onlineList.Values.CopyTo(ids, 0);
                return string.Join(",", ids);
            }
        }
    }
}
