/*
 * Synchronizes user accounts from a remote sharing service into the local user tables. The
 * constructor reads a single-row SSO config through ManageSSOProperty, keeping the last sync stamp
 * and building the login and service addresses from two base URLs. SynUser sends that stamp to the
 * service and buffers the returned users in userList. It then creates, updates or deletes local
 * users for entries of type 2, raising the stamp to the newest updatestamp seen, and saves the
 * stamp to the config only after all of that succeeds. Admin accounts follow a parallel add,
 * update and delete path keyed on the admin name, which leaves the account named admin untouched.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using webreferenceNew;
using DataAccess;


namespace web.User
{
    public class SSOUtilityNew : UserPageBase
    {
        
        private string SSOConfigFile = "";
        private string sysId = "";
        private Uri baseUri;
        private Uri loginUrl;
        private Uri serverUri;
        private Uri ssoUri;
        private Uri indexUrl;
        private Uri serviceBaseUrl;
        /// <summary>
        /// Filled by GetUserList and read by AddUsers and GetUser; entries are only ever added.
        /// </summary>
        private List<UserDto> userList;
        /// <summary>
        /// Highest updatestamp synchronized so far. It is sent as the starting point of the next
        /// request, and AddUsers raises it.
        /// </summary>
        private Int64 createTime;

        /// <summary>
        /// 和临时系统交互
        /// </summary>
        /// <param name="configFile">SSO配置文件</param>
        public SSOUtilityNew(string configFile)
        {
            SSOConfigFile = configFile;
            DataSet ds = new ManageSSOProperty(SSOConfigFile).LoadSSOConfig();
            // Only the first config row is read, and the constructor throws if the table has none.
            DataRow dr = ds.Tables[0].Rows[0];
            // An empty createtime is treated as stamp 0.
            if (dr["createtime"].ToString().Equals(string.Empty))
            {
                createTime = 0;
            }
            else
            {
                createTime = Convert.ToInt64(dr["createtime"].ToString().Trim());
            }
            sysId = dr["sysid"].ToString();
            baseUri = new Uri(dr["server"].ToString());
            serviceBaseUrl = new Uri(dr["serviceUrl"].ToString());

            // One trailing slash or backslash is removed before the fixed paths are added, so a
            // base with or without a final '/' gives the same addresses.
            string server = baseUri.ToString();
            if (server.EndsWith("/") || server.EndsWith("\\")) server = server.Substring(0, server.Length - 1);
            string serviceUrl = serviceBaseUrl.ToString();
            if (serviceUrl.EndsWith("/") || serviceUrl.EndsWith("\\")) serviceUrl = serviceUrl.Substring(0, serviceUrl.Length - 1);


            // The login and index pages are built on the server base; the two service endpoints
            // below are built on the separate service base.
            loginUrl = new Uri(server + "/seltaren/login/login.action");
            indexUrl = new Uri(server + "/seltaren/login/index.action");
            serverUri = new Uri(serviceUrl + "/services/ShareData20Service");
            ssoUri = new Uri(serviceUrl + "/services/Sso20Service");
            userList = new List<UserDto>();
        }


        /// <summary>
        /// 同步用户
        /// </summary>
        /// <returns></returns>
        public string SynUser(ShareDataParamDto param)
        {
            string result = "";
            try
            {
                param.updatestamp = createTime;//上次更新时间			


                // A false result means GetUserList failed while copying the response, for example
                // when the service returns null. Errors from the service call itself reach the
                // catch below and become the returned message.
                if (GetUserList(param))
                {
                    AddUsers();

                    // The stamp is saved only after AddUsers finishes. If any user fails, the
                    // catch skips this, so the stored stamp stays as it was and the next sync
                    // sends the old stamp again.
                    SaveCreateTime();

                    result = "Success";
                }
                else
                {
                    result = "No User Data";
                }

            }
            catch (Exception e)
            {
                result = e.Message;
            }
            return result;
        }

        /// <summary>
        /// 取得用户列表
        /// </summary>
        /// <param name="param"></param>
        /// <returns></returns>
        private bool GetUserList(ShareDataParamDto param)
        {
            bool result = false;

            webreferenceNew.ShareData20Service service = new webreferenceNew.ShareData20Service(serverUri.ToString());
            // The call sits outside the try, so its exceptions pass to the caller. An empty array
            // still returns true.
            webreferenceNew.UserDto[] userArr = service.getUsers(param);
            try
            {
                // A null array throws here, and the catch turns that into false.
                for (int i = 0; i < userArr.Length; i++)
                {
                    userList.Add(userArr[i]);
                }
                result = true;
            }
            catch
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        private void AddUsers()
        {
            foreach (UserDto user in userList)
            {
                // The stamp is raised for every returned user, whatever its type. For example,
                // stamps 120 and 150 over a stored 100 leave 150.
                if (user.updatestamp > createTime)
                {
                    createTime = user.updatestamp;  //记录同步后的用户最后更新时间
                }

                //公共用户
                if (user.type == 2)
                {
                    // Only type 2 users are written locally; the others only move the stamp
                    // forward.
                    AddUser(user);
                }
            }
        }

        /// <summary>
        /// checkItem returns false for an admin name that already exists, so existing admins are
        /// updated. New admins are inserted unless they are marked deleted.
        /// </summary>
        private void AddAdmin(UserDto user)
        {
            if (!checkItem(user.name))
            {
                UpdateAdmin(user);
            }
            else
            {
                if (user.isdeleted == 1)
                {
                    return;
                }
                ModifyData mydata = new ModifyData();
                GetData getdata = new GetData();
                DataSet ds = new DataSet();
                // The id 0 query supplies the table whose NewRow gives the column layout. The
                // detached row goes straight to mydata.admin with pkId 0.
                ds = getdata.adminByPkId(0);

                DataRow dr = ds.Tables["table"].NewRow();
                dr["pkId"] = 0;// pkId;
                dr["password"] = "";

                dr["allowAllAssign"] = 0;
                dr["allowEditOthersAdmin"] = 0;
                dr["isEqualAdmin"] = 1;
                // mark 1 allows login and any other mark blocks it. Admin names are stored in
                // lower case.
                if (user.mark == 1)
                {
                    dr["allowLogin"] = 1;
                }
                else
                {
                    dr["allowLogin"] = 0;
                }
                dr["adminName"] = user.name.ToLower();
                dr["fullName"] = user.realname;
                dr["isSbwAdmin"] = CheckIsSbwUser(user.exField1) ? 1 : 0;

                mydata.admin(dr);
            }
        }

        /// <summary>
        /// 修改管理员
        /// </summary>
        /// <param name="user"></param>
        private void UpdateAdmin(UserDto user)
        {
            // Protects the built-in admin account, which checkItem also sends here.
            if (user.name.ToLower() == "admin")
            {
                return;
            }
            GetData getdata = new GetData();
            DataSet ds = new DataSet();
            ds = getdata.adminByAdminName(user.name);

            DataRow dr = ds.Tables["table"].Rows[0];

            if (user.isdeleted == 0)
            {
                ModifyData mydata = new ModifyData();
                if (user.mark == 1)
                {
                    dr["allowLogin"] = 1;
                }
                else
                {
                    dr["allowLogin"] = 0;
                }
                dr["fullName"] = user.realname;
                dr["isSbwAdmin"] = CheckIsSbwUser(user.exField1) ? 1 : 0;

                mydata.admin(dr);
            }
            else
            {
                //可删除
                try
                {
                    DeleteData deldata = new DeleteData();
                    // Deletes by the value in the first column. Errors are ignored, so one failed
                    // delete does not stop the sync.
                    deldata.admin(Convert.ToInt32(dr[0].ToString()));
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="user"></param>
        private void AddUser(UserDto user)
        {
            // Check returns true when the name is still free, so the negation means the user
            // exists and is updated in place.
            if (!Check(user.name))
            {
                UpdateUser(user);
                return;
            }
            else
            {

                // Deleted users that have no local row are skipped instead of created.
                if (user.isdeleted == 1)
                {
                    return;
                }

                GetData getdata = new GetData();
                DataSet ds = new DataSet();
                ds = getdata.UsersByPkId(0);
                
                ModifyData mydata = new ModifyData();

                    DataRow dr = ds.Tables["table"].NewRow();
                    dr["pkId"] = 0;// pkId;
                    dr["userName"] = user.name;
                    dr["fullName"] = user.realname;
                    dr["password"] = user.password;
                    dr["question"] = "galvador";
                    dr["answer"] = "galvador";

                    dr["sex"] = "男";
                    dr["QQ"] = "";
                    dr["email"] = user.email;
                    dr["intro"] = "";
                    dr["loginIp"] = null;
                    dr["loginNum"] = 0;
                    dr["loginTime"] = System.DBNull.Value;
                    dr["logIp"] = "";
                    dr["logTime"] = DateTime.Now;
                    dr["tel"] = "";
                    dr["photo"] = "";
                    dr["departmentId"] = 1;
                    dr["company"] = "";
                    dr["appear"] = 0;
                    dr["networkTest"] = 0;
                    dr["Auditing"] = 0;
                    dr["manageAll"] = 0;
                    dr["born"] = Convert.ToDateTime("7/1/2005");
                    dr["isSbwUser"] = CheckIsSbwUser(user.exField1) ? 1 : 0;
					dr["isDel"] = 0;
                    mydata.users(dr);
                // The new row never sets examine. For a mark other than 1, UpdateUser reloads the
                // just-stored row by name and writes examine 0 along with the other synced fields.
                if (user.mark != 1)
                {
                    UpdateUser(user);
                }
            }
        }

        /// <summary>
        /// 更新一般用户
        /// </summary>
        /// <param name="user"></param>
        private void UpdateUser(UserDto user)
        {
            GetData getdata = new GetData();
            DataSet ds = new DataSet();
            ds = getdata.UsersByName(user.name);

            // Callers get here only when the name exists, so row 0 is present.
            DataRow dr = ds.Tables["table"].Rows[0];

            ModifyData mydata = new ModifyData();

            // A user who has posted news is kept but renamed and flagged isDel, which frees the
            // name, so a later sync of that name creates a fresh row. A user with no news is
            // removed outright.
            if (user.isdeleted == 1)
            {
                //可删除
                if (IsAddNewsByUserId(Convert.ToInt32(dr["pkId"])))
                {
                    dr["userName"] = dr["userName"].ToString() +"_Delete_"+DateTime.Now.ToString("yyyyMMddmmss");
                    dr["isDel"] = 1;
                    mydata.users(dr);
                }
                else
                {
                    DeleteData deldata = new DeleteData();
                    deldata.users(Convert.ToInt32(dr["pkId"]));
                }
            }
            else
            {

                // mark 1 sets examine to 1 and anything else sets 0. Password, full name, email
                // and the sbw flag are overwritten from the service on every update.
                if (user.mark == 1)
                {
                    dr["examine"] = 1;
                }
                else
                {
                    dr["examine"] = 0;
                }
                dr["password"] = user.password;
                dr["fullName"] = user.realname;
                dr["email"] = user.email;
                dr["isSbwUser"] = CheckIsSbwUser(user.exField1) ? 1 : 0;
                mydata.users(dr);
            }
        }

        /// <summary>
        /// 判断用户是否发过新闻
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        private bool IsAddNewsByUserId(int userId)
        {
            int pagecount = 0;
            int recordcount = 0;
            bool result = false;
            string strWhere = "[usersId]=" + userId;

            // A single page of one row is enough; any row with this usersId means the user has
            // posted news.
            DataSet ds = new GetData().NewsByPage(strWhere, 1, 1, ref recordcount, ref pagecount);
            
            if (ds.Tables[0].Rows.Count != 0)
            {
                result = true;
            }
            return result;
        }

        private void SaveCreateTime()
        {
            // Reloads the config instead of reusing the constructor's copy, and changes only
            // createtime before saving it back.
            DataSet ds = new ManageSSOProperty(SSOConfigFile).LoadSSOConfig();
            ds.Tables[0].Rows[0]["createtime"] = createTime;
            new ManageSSOProperty(SSOConfigFile).SaveSSOConfig(ds);
        }
        /// <summary>
        /// 判断用户是否存在
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool Check(string user)
        {
            GetData getdata = new GetData();
            DataSet ds = new DataSet();
            ds = getdata.UsersByName(user);

            // Returns true when no user has this name, that is, when the name is free.
            if (ds.Tables["table"].Rows.Count != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 检查是否三板斧用户
        /// </summary>
        /// <param name="exField1"></param>
        /// <returns></returns>
        private bool CheckIsSbwUser(string exField1)
        {
            bool result = false;
            // A null value counts as an sbw user. Otherwise any comma-separated entry equal to sbw
            // after trimming and lower-casing qualifies, so ' SBW ,x' is true and an empty string
            // is false.
            if (exField1 == null)
            {
                result = true;
            }
            else
            {
                string[] str = exField1.Split(',');
                foreach (string s in str)
                {
                    if (s.Trim().ToLower() == "sbw")
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        private bool checkItem(string adminName)
        {
            // The built-in admin is reported as existing, so AddAdmin sends it to UpdateAdmin,
            // which returns without changes.
            if (adminName.ToLower() == "admin")
            {
                return false;
            }

            GetData gdate = new GetData();
            DataSet ds = new DataSet();
            ds = gdate.admin();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];

            foreach (DataRowView drv in dv)
            {
                // Trimmed names are compared ignoring case, so 'Editor' and 'editor ' count as the
                // same admin.
                if (String.Equals(drv["adminName"].ToString().Trim(), adminName.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }
            return true;
        }

        public string ServiceUrl
        {
            get
            {
                return serverUri.ToString();
            }
        }

        public string SSOUrl
        {
            get
            {
                return ssoUri.ToString();
            }
        }

        public string LoginUrl
        {
            get
            {
                return loginUrl.ToString();
            }
        }

        public string IndexUrl
        {
            get
            {
                return indexUrl.ToString();
            }
        }

        public string BaseUrl
        {
            get
            {
                return baseUri.ToString();
            }
        }

        public string SysId
        {
            get
            {
                return sysId;
            }
        }

        public UserDto GetUser(int index)
        {
            // An index past the buffered users returns null instead of throwing.
            if (index < userList.Count)
            {
                return userList[index];
            }
            return null;
        }
    }
}
