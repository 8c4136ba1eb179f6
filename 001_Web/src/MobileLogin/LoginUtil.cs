/*
 * Talks to a single sign-on server for mobile logins and turns its answer into a local user
 * account. The constructor reads the service addresses and type from SSOConfig.xml. GetUser calls
 * the SSO service with a session id and parses the XML reply into a MobileUser, and AddUser writes
 * a new users row from that object through ModifyData. A LoginUtil must be created during a web
 * request, because the constructor maps the config path through HttpContext.Current.
 */
using System;
using System.Web;
using System.Xml;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using DataAccess;
using web.Admin;

namespace Web.MobileLogin
{
    /// <summary>
    /// Each instance keeps the addresses its constructor read; GetUser builds its request from
    /// webServiceUrl.
    /// </summary>
    public class LoginUtil
    {
        private string webServiceUrl;//SSO程序服务器的地址

        /// <summary>
        /// Starts at 3 and is replaced by the config's type value in the constructor.
        /// </summary>
        private int type = 3;

        private string webServerUrl; // SSO的http服务器地址

        public LoginUtil()
        {
            string xmlFile = HttpContext.Current.Server.MapPath("~/SELTARENLogin/SSOConfig.xml");
            DataSet sconfig = new ManageSSOProperty(xmlFile).LoadSSOConfig();
            // Only the first row of the first table is read; a config with no rows throws here.
            DataRow row = sconfig.Tables[0].Rows[0];
            this.type = Convert.ToInt32(row["type"].ToString());
            webServerUrl = row["server"].ToString();
            string serviceUrl = row["serviceUrl"].ToString();            
            // One trailing slash or backslash is trimmed from each address, so a path can be
            // appended with a single slash.
            if (webServerUrl.EndsWith("/") || webServerUrl.EndsWith("\\"))
            {
                webServerUrl = webServerUrl.Substring(0, webServerUrl.Length - 1);
            }
            // Only one character is trimmed. Example: a serviceUrl of base/ gives webServiceUrl
            // base/sso, while base// gives base//sso.
            if (serviceUrl.EndsWith("/") || serviceUrl.EndsWith("\\"))
            {
                serviceUrl = serviceUrl.Substring(0, serviceUrl.Length - 1);
            }
            webServiceUrl = serviceUrl + "/sso";
        }

        //通过SSO的sessionId来获取用户信息
        public MobileUser GetUser(string sessionId)
        {
            // Each property stays null when the reply does not carry that field.
            MobileUser user = new MobileUser();
            //获取用户信息的地址
            string url = webServiceUrl + "?action=authc&ssoid=" + sessionId;
            //创建请SSO服务器的请求结果,读取结果并且转错xml的结果数据
            HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            // The session id is appended to the query as given, without URL encoding. An error
            // status makes GetResponse throw WebException, which is not caught here.
            HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse();
            Stream responseStream = httpWebResponse.GetResponseStream();
            StreamReader sr = new StreamReader(responseStream, Encoding.GetEncoding("UTF-8"));
            string result = sr.ReadToEnd();//结果内容
            httpWebResponse.Close();//不关闭则连接不还给连接池，两次之后对移动平台的请求都等不到连接
            XmlDocument doc = new XmlDocument();
            // With no resolver, DTDs or external entities named in the reply are not fetched;
            // LoadXml still throws on malformed text.
            doc.XmlResolver = null;
            doc.LoadXml(result);
            //解析结果中的用户信息
            XmlNode node = doc.FirstChild;
            // Fields are read only when the document's first node is a result element, with the
            // name compared case-insensitively. If the reply begins with an XML declaration,
            // FirstChild is that declaration and an empty user is returned.
            if (node != null && node.Name.ToLower().Trim() == "result")
            {
                XmlNodeList nodes = node.ChildNodes;
                foreach (XmlNode n in nodes)
                {
                    // Unknown child elements are ignored, and a repeated element overwrites the
                    // earlier value.
                    switch (n.Name.ToLower().Trim())
                    {
                        case "ssoid":
                            {
                                user.SSOId = n.InnerText;
                            }
                            break;
                        case "userid":
                            {
                                user.UserId = n.InnerText;
                            }
                            break;
                        case "username":
                            {
                                user.UserName = n.InnerText;
                            }
                            break;
                        case "realname":
                            {
                                user.RealName = n.InnerText;
                            }
                            break;
                    }
                }
            }
            return user;
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="user"></param>
        public DataRow AddUser(MobileUser user)
        {
            GetData dg = new GetData();
            DataSet ds = new DataSet();
            // Key 0 is queried only to get the users table schema for NewRow.
            ds = dg.UsersByPkId(0);
            ModifyData mfd = new ModifyData();
            DataRow r = ds.Tables["table"].NewRow();
            // Only UserName and RealName come from the SSO user; every other column gets a fixed
            // value, and pkId 0 is the key passed for a new user.
            r["pkId"] = 0;
            r["userName"] = user.UserName;
            r["fullName"] = user.RealName;
            r["password"] = "DEFAULT_PASSWORD_PLACEHOLDER";
            r["question"] = "example";
            r["answer"] = "example";
            r["sex"] = "男";
            r["QQ"] = "";
            r["email"] = "";
            r["intro"] = "";
            r["loginIp"] = null;
            r["loginNum"] = 0;
            r["loginTime"] = DBNull.Value;
            r["logIp"] = null;
            r["logTime"] = DateTime.Now;
            r["tel"] = "";
            r["photo"] = "";
            r["departmentId"] = 1;
            r["company"] = "";
            r["appear"] = 0;
            r["networkTest"] = 0;
            r["Auditing"] = 1;
            r["manageAll"] = 0;
            r["born"] = Convert.ToDateTime("7/1/2005");
            r["isSbwUser"] = 1;
            r["isDel"] = 0;
            r["gradeId"] = 1;
            r["TopRight"] = 0;
            r["RecommandRight"] = 0;
            r["ReadInfoType"] = 0;
            mfd.users(r);
            // The returned row is the one handed to mfd.users; it was never added to the fetched
            // table.
            return r;
        }
    }


    /// <summary>
    /// Holds the four values GetUser copies from the SSO reply.
    /// </summary>
    public class MobileUser
    {
        public MobileUser()
        {
        }

        /// <summary>
        /// SSO的sessionid
        /// </summary>
        public string SSOId { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string UserId { get; set; }
        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 真实名
        /// </summary>
        public string RealName { get; set; }
    }

}
