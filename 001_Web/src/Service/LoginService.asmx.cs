 /*
  * Web service methods, callable from script, sign users and administrators in and out through the
  * ASP.NET session, report who is signed in, and return filtered, sorted lists of categories and
  * users for pickers. CheckUserLogin queries GetData and stores a PurviewUtility under the
  * "purviewSet" session key, which the private PurviewSet and UserName properties read back for
  * CheckUserIsLogin. CheckAdminLogin consumes a "verifycode" value that must already be in session
  * and writes the Admin* keys that CheckAdminIsLogin reads. The list methods load whole tables,
  * narrow them with DataView row filters whose text values pass through EscapeFilterValue, and map
  * each row to ItemModel or ItemModelTrueUserName.
  */
 using DataAccess;
using System.Data;
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using webBase;
using web;
using System.Web.Script.Serialization;
namespace Web.Service
{
    /// <summary>
    /// LoginService 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.Web.Script.Services.ScriptService]
    [ToolboxItem(false)]
    public class LoginService : System.Web.Services.WebService
    {
        [WebMethod(EnableSession = true),System.Web.Script.Services.ScriptMethod]
        public void LogOut()
        {
            // Abandoning the session drops every key at once, so both "purviewSet" and the Admin*
            // keys are gone after the request ends.
            Session.Abandon();
        }

        /// <summary>
        /// 检查用户登录
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="userPwd">登录密码</param>
        /// <returns>登录结果 1登录成功，2未审核成功，3密码或用户名错误</returns>
        [System.Web.Script.Services.ScriptMethod]
        [WebMethod(EnableSession = true)]
        public int CheckUserLogin(string userName, string userPwd)
        {

            // Starts at success and is only ever lowered, so each later check can overwrite an
            // earlier code.
            int result = 1;
            DataSet ds = new DataSet();
            ds = (new GetData()).regUserInfo();
            // Stays 0 if the row, column or number conversion fails, because the empty catch
            // swallows the error, and a 0 here turns into result 0.
            int allowLoginFlag = 0;
            try
            {
                //防止未升级原系统
                allowLoginFlag = System.Convert.ToInt32(ds.Tables["table"].Rows[0]["allowLogin"].ToString());
            }
            catch
            {
            }
            // A 0 is not final: if the user is not found it becomes 3, and if found but not
            // examined it becomes 2. For example, flag 0 plus an examined user returns 0, while
            // flag 0 plus no match returns 3.
            if (allowLoginFlag == 0)
            {
                result = 0;
            }

            string strName = userName.ToLower().Trim();
            // The password is lowercased and trimmed like the name before the lookup, so the query
            // receives both values in that normalised form together with the caller's host
            // address.
            string strPassword = userPwd.ToLower().Trim();
            ds = (new GetData()).UsersByNameAndPassword(strName, strPassword, System.Web.HttpContext.Current.Request.UserHostAddress);
            int cntTemp = ds.Tables["table"].Rows.Count;
            if (cntTemp != 0)
            {
                // Only the first matching row is used, even if the query returns several.
                DataRow Row = ds.Tables["table"].Rows[0];
                if (Convert.ToInt32(Row["examine"]) == 0)
                {
                    result = 2;
                }
                // Every listed column is converted with Convert.ToInt32, so a missing column or
                // non-numeric value throws out of the method instead of returning a code.
                PurviewUtility s = new PurviewUtility(Convert.ToInt32(Row["pkId"]), userName.ToLower().Trim(),
                    Convert.ToInt32(Row["gradeId"]),
                    Convert.ToInt32(Row["networkTest"]),
                    Convert.ToInt32(Row["manageAll"]),
                    Convert.ToInt32(Row["Auditing"]),
                    Convert.ToInt32(Row["TopRight"]),
                    Convert.ToInt32(Row["RecommandRight"]),
                    Convert.ToInt32(Row["ReadInfoType"]),
                    Convert.ToInt32(Row["departmentId"]));

                // only a login that succeeds signs the user in (logins forbidden or not yet passed do not)
                if (result == 1)
                {
                    // This is the only place the user session is set, and CheckUserIsLogin relies
                    // on it through the UserName property.
                    Session["purviewSet"] = s;
                }
            }
            else
            {
                result = 3;
            }
            return result;
        }


        /// <summary>
        /// 管理员登录检查
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="userPwd">密码</param>
        /// <param name="verifyCode">验证码</param>
        /// <returns>1为成功   2为验证码错误   3为用户名错误   4为密码错误  5断用户审核未通过 0为验证码失效</returns>
        [WebMethod(EnableSession = true)]
        public int CheckAdminLogin(string userName, string userPwd, string verifyCode)
        {
            // Codes: 0 verify code missing, 2 verify code wrong, 3 no matching admin, 4 name or
            // hash differ, 5 not approved, 1 success.
            int result = 1;
            string rand = ( string )Session["verifycode"];
            // Removed before comparing, so each verify code can be tried once and a second attempt
            // gets 0 until a new code is put into session.
            Session.Remove("verifycode");
            if ( rand == null || rand == "" )
            {
                result = 0;
            }
            else if ( rand != verifyCode )
            {
                result = 2;
            }
            else
            {
                DataSet ds = new DataSet();
                GetData gd = new GetData();
                // The lookup and the later comparison both use this MD5 hex hash of the raw,
                // untrimmed password.
                string pwd = FormsAuthentication.HashPasswordForStoringInConfigFile(userPwd, "MD5");
                string name = userName.ToLower().Trim();
                //验证用户名密码
                ds = gd.adminByAdminNameAndPassword(name, pwd);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    result = 3;
                }
                else if ( userName != ds.Tables[0].Rows[0][1].ToString() || pwd != ds.Tables[0].Rows[0][3].ToString() )
                {
                    result = 4;
                }
                else if( 1 != Convert.ToInt32( ds.Tables[0].Rows[0][7].ToString() ) )
                {
                    result = 5;
                }
                else
                {
                    //设置权限到session中
                    setGradeId();
                    //网站目录路径
                    DateTime newtime = DateTime.Now;
                    string path = HttpContext.Current.Request.Url.AbsolutePath;
                    // Keeps the directory part of the request path, e.g. "/a/b/c.asmx" becomes
                    // "/a/b/", so both cookies are sent only under that directory.
                    path = path.Substring( 0, path.LastIndexOf( "/" ) + 1 );

                    //Cookie用于防止重复登入
                    HttpCookie cookie = new HttpCookie( "newsMember" );
                    // Both cookies expire one hour after login, independently of the session
                    // timeout.
                    cookie.Expires = newtime.AddHours( 1 );
                    cookie.Path = path;
                    cookie["adminName"] = userName;
                    cookie["password"] = pwd;
                    HttpContext.Current.Response.Cookies.Add( cookie );
                    //用于填充权限Cookie的内容
                    HttpCookie fillCookie = new HttpCookie( "newsAdmin" );
                    fillCookie.Expires = newtime.AddHours( 1 );
                    fillCookie.Path = path;
                    fillCookie.Value = "y";
                    HttpContext.Current.Response.Cookies.Add( fillCookie );

                    Session["AdminName"] = userName;
                    // The session keeps the trimmed entered password, while the cookie holds the
                    // MD5 hash of the untrimmed one.
                    Session["AdminPassword"] = userPwd.Trim();
                    Session["AdminId"] = Convert.ToInt32( ds.Tables[0].Rows[0][0].ToString() );
                    // These three columns are read by name, unlike the positional columns above,
                    // and each must convert to an integer or the method throws after the cookies
                    // are already added.
                    Session["BackupAssign"] = Convert.ToInt32( ds.Tables[0].Rows[0]["allowAllAssign"].ToString() );
                    Session["AllowEditOthersAdmin"] = Convert.ToInt32( ds.Tables[0].Rows[0]["allowEditOthersAdmin"].ToString() );
                    Session["IsEqualAdmin"] = Convert.ToInt32( ds.Tables[0].Rows[0]["isEqualAdmin"].ToString() );
                }
            }
            return result;
        }

        /// <summary>
        /// 用户是否已经登录新闻系统
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public string[] CheckUserIsLogin()
        {
            // Element 0 is "1" or "0" for signed in or not, and element 1 is the name or an empty
            // string.
            string[] result = new string[2];
            // UserName yields an empty string when no PurviewUtility is in session, so this branch
            // needs CheckUserLogin to have returned 1 in the same session.
            if( UserName != null && UserName != "" )
            {
                result[0] = "1";
                result[1] = UserName;
            }
            else
            {
                result[0] = "0";
                result[1] = "";
            }
            return result;
        }

        /// <summary>
        /// 管理员是否已经登录新闻系统
        /// </summary>
        /// <returns></returns>
        [WebMethod(EnableSession = true)]
        public string[] CheckAdminIsLogin()
        {
            string[] result = new string[2];
            // Reads the key written only by a successful CheckAdminLogin, so a user login alone
            // never counts here.
            if ( Session["AdminName"] != null && Session["AdminName"].ToString() != "" )
            {
                result[0] = "1";
                result[1] = Session["AdminName"].ToString();
            }
            else
            {
                result[0] = "0";
                result[1] = "";
            }
            return result;
        }

        /// <summary>
        /// 得到模板的大类
        /// </summary>
        /// <param name="templateId"></param>
        /// <returns></returns>
        [WebMethod]
        public List<ItemModel> GetBigClassByTemplate( int templateId, string searchName )
        {
            List<ItemModel> list = new List<ItemModel>();
            GetData gd = new GetData();
            // Loads the full category table and filters in memory, so the cost grows with the
            // whole table, not with the match count.
            DataSet bigClass = gd.BigClass();
            DataView bigClassView = new DataView();
            bigClassView.Table = bigClass.Tables["table"];
            bigClassView.Sort = "name";
            // Doubling single quotes keeps the value inside the quoted literal; a null search
            // becomes "" and the pattern '%%' then matches every name.
            searchName = EscapeFilterValue( searchName );
            // A templateId of 0 means no template restriction: only the name pattern filters.
            if ( templateId != 0 )
            {
                bigClassView.RowFilter = "templateId=" + templateId + "and name like '%" + searchName + "%'";
            }
            else {
                bigClassView.RowFilter = "name like '%"+searchName+"%'";
            }
            for ( int i = 0; i < bigClassView.Count; i++ )
            {
               ItemModel item =  new ItemModel( Convert.ToInt32( bigClassView[i]["pkId"] ), bigClassView[i]["name"].ToString() );
               list.Add( item );
            }
            return list;
        }


        [WebMethod]
        public List<ItemModel> GetBigClassByS(int templateId, string searchName)
        {
            List<ItemModel> list = new List<ItemModel>();
            GetData gd = new GetData();
            DataSet bigClass = gd.BigClass();
            DataView bigClassView = new DataView();
            bigClassView.Table = bigClass.Tables["table"];
            bigClassView.Sort = "name";
            searchName = EscapeFilterValue(searchName);

            // Limits results to categories whose code is one of these six literal values; the
            // parentheses in both filters below keep the OR list grouped against the surrounding
            // ANDs.
            string query = "code = 'news' or code = 'picNews' or code = 'scrollPicNews' or code = 'scrollFlashNews' or code = 'PicNews1' or code = 'PicNews2'";
            if (templateId != 0)
            {
                bigClassView.RowFilter = "templateId=" + templateId + "and (" + query + ") and name like '%" + searchName + "%'";
            }
            else
            {
                bigClassView.RowFilter = " name like '%" + searchName + "%' and (" + query + ")";
            }
            for (int i = 0; i < bigClassView.Count; i++)
            {
                ItemModel item = new ItemModel(Convert.ToInt32(bigClassView[i]["pkId"]), bigClassView[i]["name"].ToString());
                list.Add(item);
            }
            return list;
        }

        [WebMethod]
        public List<ItemModel> GetBigClassBySX(int templateId, string searchName, string templates, string userId, string bigclassId)
        {
            List<ItemModel> list = new List<ItemModel>();
            GetData gd = new GetData();
            GetData gd1 = new GetData();

            DataSet bigclassDataSet = gd.BigClass();

            DataSet bigClassIdSet = new DataSet();
            // Expects comma-separated integers such as "3,7"; any empty or non-numeric part makes
            // Convert.ToInt32 throw.
            String[] ts = templates.Split(',');
            int[] its = new int[ts.Length];
            for (int i = 0; i < ts.Length; i++)
            {
                its[i] = System.Convert.ToInt32(ts[i]);
            }
            // The first template's result seeds the set and each further template is merged into
            // it, so with "3,7" the rows for template 3 come first and template 7's follow.
            bigClassIdSet = gd1.GetDuplicateBigClassByUserIdAndTemplateId(System.Convert.ToInt32(userId), its[0]);
            for (int j = 1; j < ts.Length; j++)
            {
                GetData itgd = new GetData();
                DataSet itds = new DataSet();
                itds = itgd.GetDuplicateBigClassByUserIdAndTemplateId(System.Convert.ToInt32(userId), its[j]);
                bigClassIdSet.Merge(itds);
            }
            String bigClassId = "";
            for (int i = 0; i < bigClassIdSet.Tables[0].Rows.Count; i++)
            {
                // Builds a list such as "12,15,20," whose trailing comma is cut below.
                bigClassId = bigClassId + bigClassIdSet.Tables[0].Rows[i]["pkId"].ToString() + ",";
            }
            // With no matching categories the method returns before bigclassId is parsed, avoiding
            // an empty "in()" filter.
            if (bigClassId == "")
            {
                return list;
            }
            bigClassId = bigClassId.Substring(0, bigClassId.Length - 1);
            // bigclassId must parse as an integer; that category is excluded from the result in
            // both branches.
            int excludedId = System.Convert.ToInt32(bigclassId);
            searchName = EscapeFilterValue(searchName);


            DataView bigClassView = new DataView();
            bigClassView.Table = bigclassDataSet.Tables["table"];
            // Sorting by templateId first groups results by template, then by name.
            bigClassView.Sort = "templateId, name";
            if (templateId != 0)
            {
                bigClassView.RowFilter = "templateId=" + templateId + "and pkId in(" + bigClassId + ") and pkId<>" + excludedId + " and name like '%" + searchName + "%'";
            }
            else
            {
                // With templateId 0 the name pattern is not applied, so every category of the
                // user's templates except the excluded one is returned.
                bigClassView.RowFilter = " pkId in(" + bigClassId + ") and pkId<>" + excludedId;
            }
            for (int i = 0; i < bigClassView.Count; i++)
            {
                ItemModel item = new ItemModel(Convert.ToInt32(bigClassView[i]["pkId"]), bigClassView[i]["name"].ToString());
                list.Add(item);
            }

            return list;
        }



        /// <summary>
        /// 得到用户
        /// </summary>
        /// <param name="searchName"></param>
        /// <returns></returns>
        [WebMethod]
        public List<ItemModel> GetUserByFilter( string searchName )
        {
            List<ItemModel> list = new List<ItemModel>();
            GetData gd = new GetData();
            DataSet users = gd.Users();
            DataView userView = new DataView();
            userView.Table = users.Tables["table"];
            userView.Sort = "userName";
            // Matches any user name containing the search text; results come back sorted by user
            // name.
            userView.RowFilter = "userName like '%"+EscapeFilterValue(searchName)+"%'";
            for ( int i = 0; i < userView.Count; i++ )
            {
                ItemModel item = new ItemModel( Convert.ToInt32( userView[i]["pkId"] ), userView[i]["userName"].ToString() );
                list.Add( item );
            }
            return list;
        }


        /// <summary>
        /// 得到用户
        /// </summary>
        /// <param name="searchName"></param>
        /// <returns></returns>
        [WebMethod]
        public List<ItemModelTrueUserName> GetUserTrueNameByFilter(string searchName)
        {
            List<ItemModelTrueUserName> list = new List<ItemModelTrueUserName>();
            GetData gd = new GetData();
            DataSet users = gd.Users();
            foreach (DataRow user in users.Tables[0].Rows)
            {
                // Rows with this one fixed user name are marked deleted; a DataView shows current
                // rows by default, so they drop out of the list built below.
                if (user["userName"].ToString() == "galvador")
                {
                    user.Delete();
                }
            }
            DataView userView = new DataView();
            userView.Table = users.Tables["table"];
            userView.Sort = "fullName";
            // Filters and sorts on full name, while each returned item also carries the login
            // name.
            userView.RowFilter = "fullName like '%" + EscapeFilterValue(searchName) + "%'";
            for (int i = 0; i < userView.Count; i++)
            {
                ItemModelTrueUserName item = new ItemModelTrueUserName(userView[i]["userName"].ToString(), userView[i]["fullName"].ToString());
                list.Add(item);
            }
            return list;
        }


        #region Private Method
        /// <summary>
        /// Shares the "purviewSet" session key with CheckUserLogin; the getter yields null when the
        /// key is missing or holds another type.
        /// </summary>
        private PurviewUtility PurviewSet
        {
            get
            {
                return Session["purviewSet"] as PurviewUtility;
            }
            set
            {
                Session["purviewSet"] = value;
            }
        }

        /// <summary>
        /// 取得用户Name
        /// </summary>
        private string UserName
        {
            get
            {
                try
                {
                    // With no PurviewUtility in session this dereferences null, and the catch
                    // turns that into an empty string.
                    return PurviewSet.UserName;
                }
                catch
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Stores the pkId of the first row GradeByAdmin returns as "gradeId"; any failure, such as
        /// an empty table, falls back to 1000000.
        /// </summary>
        void setGradeId()
        {
            try
            {
                //得到最高级别的权限
                DataSet ds = new DataSet();
                GetData gd = new GetData();
                ds = gd.GradeByAdmin();
                DataRow dRow = ds.Tables["table"].Rows[0];
                Session["gradeId"] = Convert.ToInt32( dRow["pkId"].ToString() );
            }
            catch
            {
                Session["gradeId"] = 1000000;
            }
        }

        /// <summary>
        /// 转义行筛选表达式中的字符串值
        /// </summary>
        private static string EscapeFilterValue( string value )
        {
            // Doubles single quotes for a DataColumn expression literal, e.g. it's becomes it''s;
            // null becomes an empty string.
            return value == null ? "" : value.Replace( "'", "''" );
        }
        #endregion Private Method
    }





    /// <summary>
    /// Id and display-name pair returned by the category and user list methods.
    /// </summary>
    public class ItemModel
    {
        private int pkId;
        private string name;

        public int PkId
        {
            get { return pkId; }
            set { pkId = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public ItemModel( int pkId, string name  )
        {
            this.pkId = pkId;
            this.name = name;
        }

        /// <summary>
        /// A public parameterless constructor lets the web service's XML serializer create
        /// instances.
        /// </summary>
        public ItemModel()
        {
        }

    }
    /// <summary>
    /// Login name and full name pair returned by GetUserTrueNameByFilter.
    /// </summary>
    public class ItemModelTrueUserName
    {
        private string userName;
        private string fullName;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        public string FullName
        {
            get { return fullName; }
            set { fullName = value; }
        }

        public ItemModelTrueUserName(string userName, string fullName)
        {
            this.userName = userName;
            this.fullName = fullName;
        }

        /// <summary>
        /// Needed, like ItemModel's, for XML serialization of the returned list.
        /// </summary>
        public ItemModelTrueUserName()
        {
        }

    }

}
