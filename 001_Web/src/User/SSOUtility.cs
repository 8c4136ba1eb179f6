/*
 * Pulls user changes from a remote share-data service and writes them into the local user and
 * admin tables. The constructor reads the first row of the SSO config file for the last sync time,
 * system ID and server address, and derives the service addresses from them. SynUser is the entry
 * point: GetUserList fetches users from createTime onward, and AddUsers routes each to the user or
 * admin table and raises createTime to the newest modifiedDate seen. SaveCreateTime writes that
 * time back to the config file only after every user was processed.
 */
using System;
using System.Data;
using System.Web;
using webreference;
using DataAccess;
using System.Collections.Generic;
/// <summary>
/// SSOUtility 的摘要说明
/// </summary>
namespace web.User 
{
    public class SSOUtility:web.User.UserPageBase
    {
        System.Uri baseUri;
        System.Uri loginUrl;
        System.Uri serverUri;
        System.Uri ssoUri;
        String SSOConfigFile="";
        List<webreference.User> userList;
        long createTime;//创建时间
        string sysId = "";

        /// <summary>
        /// 构建SSOUtility
        /// </summary>
        /// <param name="configFile">SSO配置文件</param>
        public SSOUtility(string configFile)
        {
            SSOConfigFile = configFile;

            //从配置文件中读取SSO信息                                   
            DataSet ds = new ManageSSOProperty(SSOConfigFile).LoadSSOConfig();
            DataRow dr = ds.Tables[0].Rows[0];

            // An empty createtime means no earlier sync and starts from 0; any other value must
            // parse as a 64-bit number or the constructor throws.
            if (dr["createtime"].ToString().Equals(String.Empty))
            {
                createTime = 0;
            }
            else
            {
                createTime = System.Convert.ToInt64(dr["createtime"].ToString().Trim());
            }

            this.sysId = dr["sysid"].ToString();
            baseUri = new System.Uri(dr["server"].ToString());

            String url = baseUri.ToString();
            // Removes one trailing separator so the fixed paths below join with a single slash;
            // System.Uri renders a bare host with a trailing '/', so this case is common.
            if (url.EndsWith("/") || url.EndsWith("\\")) 
            {
                url = url.Substring(0, url.Length - 1);
            }

            loginUrl = new System.Uri(url + "/flow/index.do");
            serverUri = new System.Uri(url + "/services/ShareDataService");
            ssoUri = new System.Uri(url + "/services/SsoService");

            userList = new List<webreference.User>();
        }

        /// <summary>
        /// 同步用户
        /// </summary>
        /// <returns>同步结果</returns>
        public string SynUser()
        {
            String result = "";
       
            // Exceptions from any step, including the remote call, become the returned text, which
            // ShareDataOld reports with code -2. Because SaveCreateTime comes last, a failure
            // part-way leaves the stored time unchanged, so the next run asks again from the old
            // point.
            try
            {
                if (this.GetUserList())
                {
                    AddUsers();
                    SaveCreateTime();
                    result = "Success";
                }
                else
                {
                    result = "No User Data";//所取得的用户数据为空	
                }
            }
            catch (Exception ex)
            {
                result = ex.Message;
            }
	        return result;
        }

        /// <summary>
        /// 获得平台传递的用户列表
        /// </summary>
        /// <returns>是否取得平台数据</returns>
        private bool GetUserList()
        {
            bool isGetList = false;

            ShareDataService service = new ShareDataService(serverUri.ToString());
            // getUsers is called outside the try, so its failures reach the catch in SynUser.
            // Inside the try, a null list throws on Length and gives false (No User Data), while
            // an empty array gives true and a Success that changes nothing.
            webreference.User[] list = service.getUsers(this.createTime);

            try
            {
                for (int i = 0; i < list.Length; i++)
                {
                    userList.Add(list[i]);
                }

                isGetList = true;
            }
            catch
            {
                isGetList = false;
            }

            return isGetList;
        }

        /// <summary>
        /// 批量导入用户，以返回结果决定是否保存修改时间。修改SSOConfig.properties createTime字段
        /// </summary>
        private void AddUsers()
        {
            // type 1 goes to the user table and every other value to the admin table. createTime
            // ends as the largest of the starting value and every modifiedDate; for example, a
            // start of 100 with dates 90, 150 and 120 gives 150.
            foreach (webreference.User user in userList)
            {
                if (user.modifiedDate > createTime) createTime = user.modifiedDate;
                if (user.type == 1)
                {
                    AddUser(user);
                }
                else
                {
                    AddAdmin(user);
                }
            }
        }

        private void AddAdmin(webreference.User user)
        {
            // checkItem is false both for an existing name and for 'admin', so both go to
            // UpdateAdmin, which itself leaves 'admin' untouched.
            if (!checkItem(user.loginName))
            {
                UpdateAdmin(user);//修改用户
                return;
            }
            // New admins are created only when isDelete is -1; a delete for an unknown name is
            // dropped.
            if (user.isDelete != -1)
                return;

            ModifyData mySubmit = new ModifyData();
            GetData myGetData = new GetData();

            DataSet myDataSet = new DataSet();//建立数据集
            // adminByPkId(0) supplies the table layout so NewRow gets the admin columns; the new
            // row carries pkId 0.
            myDataSet = myGetData.adminByPkId(0);
            DataRow myData = myDataSet.Tables["table"].NewRow();//建立行

            myData["pkId"] = 0;
            myData["password"] = "";
            myData["allowAllAssign"] = 0;
            myData["allowEditOthersAdmin"] = 0;
            myData["isEqualAdmin"] = 0;

            if (user.isLock == "1" || user.isActive == "0" || user.isDelete != -1)
            {
                myData["allowLogin"] = 0;
            }
            else
            {
                myData["allowLogin"] = 1;
            }

            // Admin names are stored in lower case; checkItem compares ignoring case and
            // surrounding spaces, so a later record with the same name goes to UpdateAdmin.
            myData["adminName"] = user.loginName.ToLower();
            myData["fullName"] = user.nickname;
            mySubmit.admin(myData);//添加用户行
        }

        private void UpdateAdmin(webreference.User user)
        {
            if (user.loginName.ToLower() == "admin")
            {
                return;
            }
            //取得要修改的记录集
            GetData myGetData = new GetData();

            DataSet myDataSet = new DataSet();//建立数据集
            myDataSet = myGetData.adminByAdminName(user.loginName);
            DataRow myData = myDataSet.Tables["table"].Rows[0];
            // isDelete -1 keeps the admin and refreshes allowLogin and fullName. Any other value
            // deletes the admin by the number in the row's first column, and errors from that
            // delete are ignored so the remaining users are still processed.
            if (user.isDelete == -1)
            {
                //修改审核信息
                ModifyData mySubmit = new ModifyData();

                if (user.isLock == "1" || user.isActive == "0")
                {
                    myData["allowLogin"] = 0;
                }
                else
                {
                    myData["allowLogin"] = 1;
                }

                myData["fullName"] = user.nickname;
                //执行修改
                mySubmit.admin(myData);
            }
            else //执行删除
            {
                try
                {
                    DeleteData myDelete = new DeleteData();
                    myDelete.admin(Convert.ToInt32(myData[0].ToString()));
                }
                catch
                {
                }
            }
        }

        private void AddUser(webreference.User user)
        {
            // Check is true only when no user has this name, so an existing name is updated
            // instead; for a new name, only isDelete -1 creates a row.
            if (!Check(user.loginName))
            {
                UpdateUser(user);//修改用户
                return;
            }
            if (user.isDelete != -1)
                return;

            GetData myGetData = new GetData();
            ModifyData mySubmit = new ModifyData();

            DataSet myDataSet = new DataSet();//建立数据集
            myDataSet = myGetData.UsersByPkId(0);
            DataRow myData = myDataSet.Tables["table"].NewRow();//建立行

            myData["pkId"] = 0;
            myData["userName"] = user.loginName;
            myData["fullName"] = user.nickname;
            myData["password"] = user.password;
            myData["question"] = "galvador";
            myData["answer"] = "galvador";
            myData["sex"] = "男";
            myData["QQ"] = "";
            myData["email"] = user.email;
            myData["intro"] = "";
            myData["loginIp"] = null;
            myData["loginNum"] = 0;
            myData["loginTime"] = DBNull.Value;
            myData["logIp"] = "";
            myData["logTime"] = System.DateTime.Now;
            myData["tel"] = "";
            myData["photo"] = "";
            myData["departmentId"] = 1;
            myData["company"] = "";
            myData["appear"] = 0;
            myData["networkTest"] = 0;
            myData["Auditing"] = 0;
            myData["manageAll"] = 0;
            myData["born"] = Convert.ToDateTime("7/1/2005");

            // The inserted row sets no examine value; a locked or inactive account is then read
            // back by name in UpdateUser, which writes examine 0.
            mySubmit.users(myData);//添加用户行

            if (user.isLock == "1" || user.isActive == "0")
            {
                UpdateUser(user);//修改隔离用户
            }
        }

        private void UpdateUser(webreference.User user)
        {
            //取得要修改的记录集
            GetData myGetData = new GetData();

            DataSet myDataSet = new DataSet();//建立数据集
            myDataSet = myGetData.UsersByName(user.loginName);
            DataRow myData = myDataSet.Tables["table"].Rows[0];
            ModifyData mySubmit = new ModifyData();

            // Unlike admins, users are not deleted here: deleted, locked or inactive accounts get
            // examine 0 and the rest get 1, and password, name and email are overwritten from the
            // remote record.
            if (user.isLock == "1" || user.isActive == "0" || user.isDelete != -1)
            {
                myData["examine"] = 0;
            }
            else
            {
                myData["examine"] = 1;
            }
            myData["password"] = user.password;
            myData["fullName"] = user.nickname;
            myData["email"] = user.email;
            mySubmit.users(myData);
        }

        private void SaveCreateTime()
        {
            // Reloads the config file instead of reusing the constructor's copy, so only
            // createtime changes and every other value keeps what the file holds now.
            DataSet ds = new ManageSSOProperty(SSOConfigFile).LoadSSOConfig();
            DataRow dr = ds.Tables[0].Rows[0];

            dr["createtime"] = this.createTime;
            new ManageSSOProperty(SSOConfigFile).SaveSSOConfig(ds);
        }

        private bool Check(string user)
        {
            GetData myGetData = new GetData();
            DataSet myData = new DataSet();

            myData = myGetData.UsersByName(user);
            if (myData.Tables["table"].Rows.Count != 0)
            {
                return false;
            }
            return true;
        }

        private bool checkItem(string adminName)
        {
            // Returns true only when the name is free: 'admin' in any case, or any existing admin
            // name compared after Trim while ignoring case, gives false.
            if (adminName.ToLower() == "admin")
            {
                return false;
            }
            GetData myGetData = new GetData();
            DataSet myData = new DataSet();
            myData = myGetData.admin();
            DataView myDataView = new DataView();
            myDataView.Table = myData.Tables["table"];
            foreach (DataRowView row in myDataView)
            {
                if (String.Equals(row["adminName"].ToString().Trim(), adminName.Trim(), StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 获取服务器的链接
        /// </summary>
        public string ServiceUrl
        {
            get
            {
                // ShareDataOld passes this address to InvokeWebservice for the endSync call.
                return serverUri.ToString();
            }
        }

        /// <summary>
        /// SSO链接
        /// </summary>
        public string SSOUrl
        {
            get
            {
                return this.ssoUri.ToString();
            }
        }

        /// <summary>
        /// 获取当前应用跳转链接
        /// </summary>
        public string LoginUrl
        {
            get
            {
                return loginUrl.ToString();
            }
        }

        /// <summary>
        /// 获取平台的基础链接
        /// </summary>
        public string BaseUrl
        {
            get
            {
                return baseUri.ToString();
            }
        }

        /// <summary>
        /// 获取当前应用的系统ID
        /// </summary>
        public string SysId
        {
            get
            {
                return sysId;
            }
        }

        public webreference.User GetUser(int index)
        {
            // userList is filled by GetUserList, so this returns null before SynUser has run and
            // for an index at or past the end.
            if (index < userList.Count)
            {
                return userList[index];
            }

            return null;
        }
    }
}
