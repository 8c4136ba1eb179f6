using System;
using Coalesys.WebMenu;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataAccess;
using webBase;
using SystemFramework;

namespace web.Admin
{
    public class AdminPageBase : PageBase
    {
        #region 属性

        /// <summary>
        /// Lowercased and trimmed. Convert.ToString turns a missing entry into an empty string,
        /// which CheckSession and authorizationAdmin treat as not logged in. The comparison
        /// adminName == "admin" relies on this lowercasing.
        /// </summary>
        protected string AdminName
        {
            get
            {
                try
                {
                    return Convert.ToString(Session["AdminName"]).ToLower().Trim();
                }
                catch
                {
                    return string.Empty;
                }
            }
            set
            {
                Session["AdminName"] = value;
            }
        }

        protected string AdminPassword 
        {
            // Lowercased and trimmed the same way as AdminName.
            get { return Session["AdminPassword"].ToString().ToLower().Trim(); }
            set { Session["AdminPassword"] = value; }
        }

        /// <summary>
        /// When the session value is missing or not an integer the getter yields 1. The ownership
        /// checks below then treat records with adminId 1 as the current admin's own.
        /// </summary>
        protected int AdminId 
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Session["AdminId"].ToString());
                }
                catch
                {
                    return 1;//针对存储过程bug而作的简洁包装
                }
            }
            set { Session["AdminId"] = value; }
        }

        //0表示只允许查看自己想到执行写做操作，1表示可以查看但不可以操作，2表示可以查看和操作
        protected int AllowEditOthersAdmin
        {
            // Missing or non-numeric values read as 0, which passes none of the thresholds in the
            // checks below.
            get 
            {
                try         
                {
                    return Convert.ToInt32(Session["AllowEditOthersAdmin"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
            set { Session["AllowEditOthersAdmin"] = value; }
        }

        /// <summary>
        /// Any non-zero value grants read, edit and delete on every record in the checks below.
        /// authorizationAdmin(string) lets a value of exactly 1 pass like the admin account.
        /// Missing values read as 0.
        /// </summary>
        protected int IsEqualAdmin
        {
            get 
            {
                try
                {
                    return Convert.ToInt32(Session["IsEqualAdmin"].ToString());
                }
                catch
                {
                    return 0;
                }                
            }
            set { Session["IsEqualAdmin"] = value; }
        }

        //0表示非备用管理员，1表示是备用管理员
        protected int BackupAssign 
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Session["BackupAssign"].ToString());
                }
                catch
                {
                    return 0;
                }
            }
            set { Session["BackupAssign"] = value; }
        }

        // 是否可以编辑他人创建的资讯
        protected bool readOthersAssign()
        {
            // Without an owner id, reading others' records needs IsEqualAdmin non-zero or
            // AllowEditOthersAdmin of at least 1.
            if (IsEqualAdmin != 0) return true;
            if (AllowEditOthersAdmin > 0) return true;
            return false;
        }

        // 是否可以编辑他人创建的资讯
        protected bool readOthersAssign(int adminId)
        {
            // These three checks share one pattern. IsEqualAdmin or ownership passes at once.
            // Otherwise AllowEditOthersAdmin must exceed a threshold that rises per action: read
            // needs more than 0, edit more than 1, delete more than 2. Example: at level 2,
            // editing another admin's record passes while deleting it does not.
            if (IsEqualAdmin != 0 || adminId == AdminId) return true;
            if (AllowEditOthersAdmin > 0) return true;
            return false;
        }

        protected bool editOthersAssign(int adminId)
        {
            if (IsEqualAdmin != 0 || adminId == AdminId) return true;
            if (AllowEditOthersAdmin > 1) return true;
            return false;
        }

        protected bool delOthersAssign(int adminId)
        {
            if (IsEqualAdmin != 0 || adminId == AdminId) return true;
            if (AllowEditOthersAdmin > 2) return true;
            return false;
        }

        /// <summary>
        /// Derived pages may override this. The base getter reads the session and yields 0 for a
        /// missing or non-numeric value.
        /// </summary>
        protected virtual int pkId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Session["pkId"].ToString().ToLower().Trim());
                }
                catch
                {
                    return 0;
                }
            }
            set { Session["pkId"] = value; }
        }

        protected bool edit
        {
            // Convert.ToBoolean of a missing (null) entry gives false.
            get { return Convert.ToBoolean(Session["edit"]); }
            set { Session["edit"] = value; }
        }
        protected int pageSize
        {
            get
            {
                return Config.pageSize;
            }
        }
        #endregion 属性

        #region 引用检查
        /// <summary>
        /// Reports whether any layout template still refers to pkId under the segment tag given in
        /// control. Each template row's itemName holds comma-separated segments of the form
        /// tag?name=value@... A segment counts only if its tag equals control and it contains the
        /// search string.
        /// </summary>
        protected bool checkTransfer(string control, int pkId)
        {
            string searchString=""; ;
            switch (control)
            {
                case "001" ://查模板中是否有bannerId
                    // The trailing @ marks where the id ends. With pkId 1 the search bannerId=1@
                    // does not match inside bannerId=12@.
                    searchString = "bannerId=" + pkId.ToString() + "@";
                    break;
                case "002" ://查模板中是否有menuId
                    searchString = "menuId=" + pkId.ToString() + "@";
                    break;
                case "003" ://查模板中是否有librariesTemplateId
                    searchString = "librariesTemplateId=" + pkId.ToString();
                    break;
            }
            // For any other control value searchString stays empty. IndexOf of an empty string
            // returns 0, so the first segment tagged with control counts as a reference.
            DataSet dataSet = new DataSet();
            GetData getData = new GetData();
            dataSet = getData.LayoutTemplate();

            DataView newView = new DataView();
            // Uses the table named "table" from the DataSet that LayoutTemplate returns.
            newView.Table = dataSet.Tables["table"];

            String[] stringValue;
            String[] str;
            int indexInStringValue;
            bool stillFind = false;
            foreach (DataRowView dr in newView)
            {
                stringValue = dr["itemName"].ToString().Split(new char[] { ',' });
                foreach (string s in stringValue)
                {
                    str = s.Split(new char[] { '?' });
                    // str[0] is the text before the first '?', or the whole segment when it has
                    // none.
                    if (str[0] == control)
                    {
                        // The search runs over the whole segment s, tag included, not only the
                        // part after '?'.
                        indexInStringValue = s.IndexOf(searchString, 0);
                        if (indexInStringValue >= 0)//找到符合的信息
                        {
                            stillFind = true;
                            break;
                        }
                    }
                }
                // Leaving both loops at the first match gives the same result as a full scan, with
                // less work.
                if (stillFind == true)
                {
                    break;
                }
            }
            return stillFind;
        }

        protected bool IsBigClassTransfer(int pkId)
        {
            GetData getData = new GetData();
            DataTable table = getData.MenuByBigClassId(pkId).Tables[0];
            // True when MenuByBigClassId returns at least one row for pkId.
            return table.Rows.Count == 0 ? false : true;
        }

        /// <summary>
        /// Works like checkTransfer but is fixed to segments tagged 108 or 200 and the search
        /// string bigClassId=&lt;pkId&gt;@. With pkId 3, a segment 200?bigClassId=3@... matches
        /// while 200?bigClassId=30@ does not.
        /// </summary>
        protected bool checkItemTransfer(int pkId) 
        {
            string searchString = "";
            searchString = "bigClassId=" + pkId.ToString() + "@";
            DataSet dataSet = new DataSet();
            GetData getData = new GetData();
            dataSet = getData.LayoutTemplate();

            DataView newView = new DataView();
            newView.Table = dataSet.Tables["table"];
            bool stillFind = false;

            String[] stringValue;
            String[] str;
            int indexInStringValue;
            foreach (DataRowView dr in newView)
            {
                stringValue = dr["itemName"].ToString().Split(new char[] { ',' });
                foreach (string s in stringValue)
                {
                    str = s.Split(new char[] { '?' });
                    if (str[0] == "108" || str[0] == "200")
                    {
                        indexInStringValue = s.IndexOf(searchString, 0);
                        if (indexInStringValue >= 0)//找到符合的信息
                        {
                            stillFind = true;
                            break;
                        }
                    }
                }
                if (stillFind == true)
                {
                    break;
                }
            }
            return stillFind;
        }

        /// <summary>
        /// Builds the row source for choosing a region: two fixed rows, then one row per segment
        /// tagged 300 in regionName, in order. The arrays get itemNum + 2 slots. itemNum must
        /// therefore be at least the number of 300 segments; any slots not filled stay unset.
        /// </summary>
        protected DataView GetRegionNamesDv(string regionName, int itemNum)
        {
            itemNum = itemNum + 2;
            string[] strs = splitNames(regionName);
            string[] itemIds = new string[itemNum];
            string[] regionNames = new string[itemNum];
            string[] itemWidths = new string[itemNum];

            // The two fixed rows carry the item ids notExist and noSelected, each with width 200.
            itemIds[0] = "notExist";
            itemIds[1] = "noSelected";

            regionNames[0] = "栏目区不存在";
            regionNames[1] = "栏目区未选择";

            itemWidths[0] = "200";
            itemWidths[1] = "200";

            int regionNameInCount = 2;
            string[] str;
            for (int i = 0; i < strs.Length; i++)
            {
                str = strs[i].Split(new char[] { '?' });
                // Segments with any other tag, including an empty string, are skipped and use no
                // slot.
                switch (str[0])
                {
                    case "300" :
                        // Example: 300?itemId=5@regionName=Top@width=300 puts 5, Top and 300 into
                        // the current slot. Keys are compared lowercased and trimmed, so ItemId
                        // matches too, and unknown keys are ignored. Each @-separated part must
                        // contain '=' for the [1] index to exist.
                        string[] value = str[1].Split(new char[] { '@' });
                        int lenth = (value.Length);
                        string[] names = new string[lenth];
                        string[] namesValue = new string[lenth];
                        for (int m = 0; m < value.Length; m++)
                        {
                            names[m] = value[m].Split(new char[] { '=' })[0];
                            namesValue[m] = value[m].Split(new char[] { '=' })[1];
                            if (names[m].ToLower().Trim() == "itemid")
                            {
                                itemIds[regionNameInCount] = namesValue[m];
                            }
                            if (names[m].ToLower().Trim() == "regionname")
                            {
                                regionNames[regionNameInCount] = namesValue[m];
                            }
                            if (names[m].ToLower().Trim()=="width")
                            {
                                itemWidths[regionNameInCount] = namesValue[m];
                            }
                        }
                        // The slot advances once per 300 segment even when none of its keys
                        // matched.
                        regionNameInCount = regionNameInCount + 1;
                        break;
                    default:
                        break;
                }
            }
            return CreateDataSource(itemNum, itemIds, regionNames, itemWidths);
        }

        /// <summary>
        /// Creates one row per slot. ItemField takes the region name, NumField the item id and
        /// itemWidth the width, following the argument order passed to CreateRow.
        /// </summary>
        private DataView CreateDataSource(int num, string[] itemIds, string[] regionNames,string[] itemWidths)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("ItemField", typeof(String)));
            dt.Columns.Add(new DataColumn("NumField", typeof(String)));
            dt.Columns.Add(new DataColumn("itemWidth", typeof(String)));

            int i;
            for (i = 0; i < num; i++)
            {
                CreateRow(regionNames[i], itemIds[i], itemWidths[i], dt);
            }

            DataView dv = new DataView(dt);
            return dv;
        }

        /// <summary>
        /// Columns are set by position, so the order of the Columns.Add calls in CreateDataSource
        /// decides where each value lands.
        /// </summary>
        private void CreateRow(string Text, string Value, string Width, DataTable dt)
        {
            DataRow dr = dt.NewRow();
            dr[0] = Text;
            dr[1] = Value;
            dr[2] = Width;
            dt.Rows.Add(dr);
        }
        #endregion

        #region 字符串处理

        /// <summary>
        /// Splitting on the regex "," gives the same pieces as string.Split(','). An empty name
        /// yields one empty element.
        /// </summary>
        protected string[] splitNames(string name)
        {
            System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(",");
            string[] strSplit = reg.Split(name);
            return strSplit;
        }
        #endregion

        #region network
        /// <summary>
        /// Classifies the serial state from webBase.Config.encryptString. The values "0" and "1"
        /// decide at once, with the result depending on whether IsStandAlone returns 1. Any other
        /// value is compared with the Encrypto result of buildByAsp (as 0 or 1), CompanyName and
        /// SerialNo joined by '|'.
        /// </summary>
        protected StatusOfCheckingStandAlone CheckStandAlone()
        {
            // encryptString is loaded on first use through ReadAspProperty. The ToString calls
            // below need it to be set after that call.
            if (webBase.Config.encryptString == null)
            {
                webBase.Config.ReadAspProperty();
            }

            if (webBase.Config.encryptString.ToString() == "0")
            {
                if (sbwFunctionControle.IsStandAlone(SystemFramework.ApplicationConfiguration.SerialNo) == 1)
                {
                    return StatusOfCheckingStandAlone.SerialAuthorizationCodeInvalid;
                }
                else
                {
                    return StatusOfCheckingStandAlone.SerialValid;
                }
            }
            else if (webBase.Config.encryptString.ToString() == "1")
            {
                if (sbwFunctionControle.IsStandAlone(SystemFramework.ApplicationConfiguration.SerialNo) == 1)
                {
                    return StatusOfCheckingStandAlone.SerialNoAuthorized;
                }
                else
                {
                    return StatusOfCheckingStandAlone.ASPSerialInvalid;
                }
            }
            des bec = new des();

            // Example: with buildByAsp true, company C and serial S, the text passed to Encrypto
            // is 1|C|S.
            string tempMsgEncrypt = bec.Encrypto(Convert.ToInt32(webBase.Config.buildByAsp)+"|"+SystemFramework.ApplicationConfiguration.CompanyName+ "|"+ SystemFramework.ApplicationConfiguration.SerialNo);

            // When buildByAsp is true, a mismatch gives ASPSerialInvalid and a match gives
            // SerialNoAuthorized. Otherwise a mismatch gives SerialAuthorizationCodeInvalid and a
            // match gives SerialValid.
            if ((webBase.Config.buildByAsp == true))
            {
                if ((tempMsgEncrypt != webBase.Config.encryptString))
                {
                    return StatusOfCheckingStandAlone.ASPSerialInvalid;
                }
                else
                {
                    return StatusOfCheckingStandAlone.SerialNoAuthorized;
                }
            }
            else
            {
                if ((tempMsgEncrypt != webBase.Config.encryptString))
                {
                    return StatusOfCheckingStandAlone.SerialAuthorizationCodeInvalid;
                }
                else
                {
                    return StatusOfCheckingStandAlone.SerialValid;
                }
            }
        }
        #endregion
        #region admin
        /// <summary>
        /// Writes one operation log entry for the current admin. The DataSet for pkId 0 supplies a
        /// table whose NewRow has the log columns. The row is filled and handed to
        /// ModifyData.OperationLog without being added to that table. The time is the server's
        /// local DateTime.Now, and type is always 0.
        /// </summary>
        protected void SetOperationLog(string operation, string oreationResult, string remark)
        {
            GetData getData = new GetData();
            DataSet dataSet = getData.OperationLogByPkId(0);
            DataRow dataRow = dataSet.Tables[0].NewRow();
            dataRow["pkId"] = 0;
            dataRow["operation"] = operation;
            dataRow["operationUserName"] = AdminName;
            dataRow["operationIp"] = this.Request.UserHostAddress;
            dataRow["operationTime"] = DateTime.Now;
            dataRow["remark"] = remark;
            dataRow["operationResult"] = oreationResult;
            dataRow["type"] = 0;
            ModifyData modifyData = new ModifyData();
            modifyData.OperationLog(dataRow);
        }

        /// <summary>
        /// Response.Redirect(string) ends the current request, so code after a call to CheckSession
        /// runs only when AdminName is non-empty.
        /// </summary>
        protected void CheckSession()
        {
            if (string.IsNullOrEmpty(AdminName))
            {
                Response.Redirect("../admin/exceedPowers .htm");
            }
        }

        protected void authorizationAdmin()
        {
            CheckSession();
            // SerialValid and any other unlisted status fall through with no message.
            switch (CheckStandAlone())
            {
                case StatusOfCheckingStandAlone.ASPSerialInvalid :
                    this.alert("系统检测到您现在所使用的序列号为非法序列号，\\r\\n系统无法登录，请联系主站管理员更换！");
                    Response.Write("<script>location='login.aspx'</script>");
                    break;
                case StatusOfCheckingStandAlone.SerialAuthorizationCodeInvalid :
                    this.alert("系统检测到您现在所使用的序列号和已注册序列号不一致。\\r\\请到使用单位基本信息进行修改！");
                    break;
                case StatusOfCheckingStandAlone.SerialNoAuthorized:
                    break;
            }

            try
            {
                string adminName = AdminName;
                if (!string.IsNullOrEmpty(adminName))
                {
                    int r;
                    r = sbwFunctionControle.validateCopyright();//功能限制
                    if (r != (int)SerialInfoError.Incorrect && r != (int)SerialInfoError.Correct)
                    {
                        DateTime ct = sbwFunctionControle.GetSerialTime();
                        // Worked numbers: if GetSerialTime was 12.5 days ago, ts.Days is 12 and
                        // the notice reports 13 days. The cut-off date shown is that time plus 10
                        // days.
                        TimeSpan ts = DateTime.Now - ct;
                        int Durance = ts.Days;
                        ts = new TimeSpan(10, 0, 0, 0, 0);
                        DateTime outtime = ct + ts;
                        if (r == (int)SerialInfoError.OverTime)//判断是否过期
                        {
                            this.alert("序列号已过期，在过期10天以后将无法访问主页，请与浙大网络联系！\\n" +
                                "\\r" + "过期日期：" + ct.ToString("yyyy-MM-dd") + "\\n" +
                                "\\r" + "主页无法访问日期：" + outtime.ToString("yyyy-MM-dd") + "\\n" +
                                "\\r" + "已过期天数：" + Convert.ToString(Durance + 1) + "天");
                            Response.Write("<script>location='login.aspx'</script>");
                        }
                        else
                        {
                            Response.Write("<script>location='login.aspx'</script>");
                        }
                    }
                }
                else
                {
                    this.alert("对不起，您没有权限管理或还没有登录！");
                    Response.Write("<script>location='login.aspx'</script>");
                }
            }
            catch
            {
                // An exception anywhere in the try block only queues the login redirect script.
                Response.Write("<script>location='login.aspx'</script>");
            }
        }

        protected bool authorizationAdmin(string adminName)
        {
            CheckSession();
            switch (CheckStandAlone())
            {
                case StatusOfCheckingStandAlone.ASPSerialInvalid://已注册序列号非法（ASP版特有）
                    this.alert("系统检测到您现在所使用的序列号为非法序列号，\\r\\n系统无法登录，请联系主站管理员更换！");
                    Response.Write("<script>location='login.aspx'</script>");
                    break;
                case StatusOfCheckingStandAlone.SerialAuthorizationCodeInvalid://序列号和已注册序列号不一致，授权码无效
                    this.alert("系统检测到您现在所使用的序列号和已注册序列号不一致。\\r\\n请到使用单位基本信息进行修改！");
                    break;
                case StatusOfCheckingStandAlone.SerialNoAuthorized://已授权
                    break;
            }

            //判断是否登录
            try
            {
                adminName = AdminName;
                if (adminName == "admin" || IsEqualAdmin == 1)//admin和具有admin权限的用户都通行
                {
                    {
                        int r = sbwFunctionControle.validateCopyright();//功能限制
                        if (r != (int)SerialInfoError.Incorrect && r != (int)SerialInfoError.Correct)
                        {
                            DateTime ct = sbwFunctionControle.GetSerialTime();
                            TimeSpan ts = DateTime.Now - ct;
                            int Durance = ts.Days;
                            ts = new TimeSpan(10, 0, 0, 0, 0);
                            DateTime outtime = ct + ts;
                            if (r == (int)SerialInfoError.OverTime)//判断是否过期  
                            {
                                this.alert("序列号已过期，在过期10天以后将无法访问主页，请与浙大网络联系！\\n" +
                                    "\\r" + "过期日期：" + ct.ToString("yyyy-MM-dd") + "\\n" +
                                    "\\r" + "主页无法访问日期：" + outtime.ToString("yyyy-MM-dd") + "\\n" +
                                    "\\r" + "已过期天数：" + Convert.ToString(Durance + 1) + "天");
                                Response.Write("<script>location='login.aspx'</script>");
                            }
                            else
                            {
                                // This branch builds the login path from PathPrefix, while the
                                // OverTime branch uses a path relative to the current page.
                                Response.Write("<script>location='" + PathPrefix + "admin/login.aspx'</script>");
                            }
                        }

                        return true;
                    }
                }
                else if (adminName == "")
                {
                    this.alert("对不起，您没有权限管理或还没有登录！");
                    Response.Write("<script>location='" + PathPrefix + "admin/login.aspx'</script>");
                }
                // Non-empty names that are neither admin nor IsEqualAdmin 1 reach here without any
                // message.
                return false;
            }
            catch
            {
                Response.Write("<script>location='login.aspx'</script>");
                return false;
            }
        }


        /// <summary>
        /// Takes the five characters starting at index 32 of funControlCode and reads the last of
        /// them as a digit. 0, 1 and 2 map to edition names; any other digit gives an empty string.
        /// The code must be at least 37 characters long and that character a digit, or Substring or
        /// Convert.ToInt32 throws.
        /// </summary>
        protected string GetSbwVersion()
        {
            string regMsg = "";
            string serialCode = sbwFunctionControle.funControlCode();
            string module = serialCode.Substring(32, 5);
            int arraycontrole = Convert.ToInt32(module.Substring(4, 1));
            switch (arraycontrole)
            {
                case 0:
                    regMsg = "标准版";
                    break;
                case 1:
                    regMsg = "专业版";
                    break;
                case 2:
                    regMsg = "豪华版";
                    break;
            }
            return regMsg;
        }
        #endregion
    }

}
