using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using DataAccess.Model;
using Common;
using webBase;
namespace web.User
{
	/// <summary>
	/// UserPageBase 的摘要说明。
	/// </summary>
	public class UserPageBase:PageBase
	{
		public UserPageBase()
		{
		}
        /// <summary>
        /// Splits content on the paging button marker and returns one page with its page links
        /// ("2"), or the whole content with every marker removed ("0").
        /// </summary>
        protected string manualPaging(string pageType, string content)
         {
             string retVal = string.Empty;
             // The marker regex is used both to split pages and to strip them, so changing it
             // changes both modes at once.
             Regex re=new Regex(@"<BUTTON.*?id=ZDSOFTPAGINGTAG.*?</BUTTON>");
             if(pageType=="2"){
				string[] strHTML = re.Split(content);
				int totalPage = strHTML.Length;

             // With one page or fewer, retVal stays empty and the result is the whole content
             // followed by an empty right-aligned paragraph.
             if (totalPage>1) //手动分页
			 {
				for (int i = 1;i<pageIndex;i++)
				{
					// Each link puts pkId first and pageIndex second, and the positional pkId and
					// menuId getters below read these values by that order.
					retVal = retVal + " [<a href='" + Server.HtmlEncode(Request.Path) + "?pkId=" + pkId + "&pageIndex=" + i + "'>"+i+"</a>] ";
				}
				retVal += " [<font color='red'><b>"+pageIndex+"</b></font>] ";


                for (int i = pageIndex + 1; i <= totalPage; i++)
                {
                    retVal = retVal + " [<a href='" + Server.HtmlEncode(Request.Path) + "?pkId=" + pkId + "&pageIndex=" + i + "'>" + i + "</a>] ";
                }
                retVal = retVal + "</p>";
               
			}

			// pageIndex counts from 1. A pageIndex of 0 or one above the page count throws
			// IndexOutOfRangeException. Example: two markers give 3 pages, and pageIndex 2 returns
			// the second chunk plus " [1]  [2 in red]  [3] </p>".
			retVal = strHTML[pageIndex-1]+"<p align='right'>"+retVal;
             } 
             else if(pageType=="0")
             {                
				// Any pageType other than "2" or "0" returns an empty string.
				retVal = re.Replace(content, string.Empty);
             }


			return retVal;
         }
		protected bool edit
		{
			get
			{
				// Convert.ToBoolean(null) is false, so a missing session key reads as "not
				// editing".
				return Convert.ToBoolean(Session["edit"]);
			}
			set
			{
				Session["edit"]=value;
			}
		}
		protected void SetOperationLog(string operation,string oreationResult,string remark)
		{
			// The new row is built from table 0 of this query, so its columns must match what
			// ModifyData.OperationLog expects.
			DataSet ds=(new GetData()).OperationLogByPkId(0);
			DataRow dr=ds.Tables[0].NewRow();
			dr["pkId"]=0;
			dr["operation"]=operation;
			// UserId 0 is logged under the anonymous label instead of a user name.
			dr["operationUserName"]=(UserId==0)?"匿名":this.UserName;
			dr["operationIp"]=Request.UserHostAddress;
			dr["operationTime"]=DateTime.Now;
			dr["remark"]=remark;
			dr["operationResult"]=oreationResult;
			dr["type"]=1;
			(new ModifyData()).OperationLog(dr);
		}

		/// <summary>
		/// Sets canManage to true first, so "admin", a menu without a template row, and a template
		/// allowed by the current version all leave it true.
		/// </summary>
		protected void authorizationUser(int menuId,ref bool canManage)
		{
			// The licence checks run before the menu check. Their Response.Write does not end the
			// request, so the code below still runs.
			authorizationUser();
			try
			{
				canManage = true;

				string userName = UserName;
				if (userName == "admin") //admin 可管理任何文章并可审核
					return;
				DataSet ds = new DataSet();
				GetData gd = new GetData();
				ds = gd.ModuleAssignByUsersIdAndMenuId(UserId, menuId);
				if (ds.Tables["table"].Rows.Count == 0)
				{

                    alert("严重警告，系统发现您正试图越权使用！");
					// Response.Redirect ends the response by throwing, and the catch below then
					// redirects to the login page again.
					Response.Redirect("login.aspx");
				}
                
				//2013-12-31 增加根据栏目和版本控制数据维护
				//只有当栏目所在的模块模板和当前版本一致才允许进行数据维护

				GetData gd1 = new GetData();
				DataSet ds1 = gd1.GetTemplateByMenuId(menuId); //根据栏目Id获得栏目对应的模块和模板
				string menuName = "";

				// With no template row for the menu, no version restriction is applied.
				if (ds1.Tables[0].Rows.Count!=0)
				{

					int templateId = (int)ds1.Tables[0].Rows[0]["templateId"];
					string templateName = ds1.Tables[0].Rows[0]["templateName"].ToString();
					menuName = ds1.Tables[0].Rows[0]["menuName"].ToString();

					GetData gd2 = new GetData();
					DataSet ds2 = new DataSet();
					ds2 = gd2.Template(); //获得全部模块列表

					DataView dv = new DataView();
					dv.Table = ds2.Tables["table"];
					dv = web.Admin.sbwFunctionControle.itemControle(dv);  //根据版本获得当前版本允许使用的模块列表


					// Only the template list that itemControle allows for this version is
					// filtered, so a template missing from that list blocks maintenance.
					dv.RowFilter = "pkId="+templateId; //判断当前栏目对应的模块是否在当前版本允许使用的模块中
					if (dv.Count==0)//栏目对应的模块不在当前版本允许使用的模块中
					{
						canManage = false;
						alert("对不起，您所使用的是网站生成系统"+GetSbwVersion()+"。\\r\\n菜单“" + menuName + "”对应的栏目不属于该版本，无法进行数据维护！");
						return;
					}

				}
			}
			catch
			{
				Response.Redirect("login.aspx");
			}
		}

        private string GetSbwVersion()
        {
            string version = "";
            string functionCode = web.Admin.sbwFunctionControle.funControlCode();
            // Reads the single digit at offset 36 of the function code (32 + 4). A code shorter
            // than 37 characters throws, and a non-digit there makes Convert.ToInt32 throw.
            string tmpstr = functionCode.Substring(32, 5);
            int versionId = Convert.ToInt32(tmpstr.Substring(4, 1));
            // Digits other than 0 to 2 leave the version name empty.
            switch (versionId)
            {
                case 0:
                    version = "标准版";
                    break;
                case 1:
                    version = "专业版";
                    break;
                case 2:
                    version = "豪华版";
                    break;
            }
            return version;
        }

        protected StatusOfCheckingStandAlone CheckStandAlone()
        {
            // buildByAsp must be set first because it is part of the string encrypted below.
            Config.buildByAsp = Convert.ToBoolean(web.Admin.sbwFunctionControle.IsStandAlone());
            // An encryptString of "0" or "1" skips the DES comparison; only the serial-number
            // check decides the result.
            if (Config.encryptString.ToString() == "0")
            {
                if (web.Admin.sbwFunctionControle.IsStandAlone(SystemFramework.ApplicationConfiguration.SerialNo) == 1) //注册表中的序列号计算得到的usn与保存到usn中的usn相同
                    return StatusOfCheckingStandAlone.Unauthenticated_Build_By_Designer;//build by designer
                return StatusOfCheckingStandAlone.Unauthenticated_Build_By_User;//build by user

            }
            if (Config.encryptString.ToString() == "1")
            {
                if (web.Admin.sbwFunctionControle.IsStandAlone(SystemFramework.ApplicationConfiguration.SerialNo) == 1) //注册表中的序列号计算得到的usn与保存到usn中的usn相同
                    return StatusOfCheckingStandAlone.Authenticated_Build_By_Designer;//build by designer
                return StatusOfCheckingStandAlone.Authenticated_Build_By_User;//build by user
            }
            SystemFramework.des newDes = new SystemFramework.des();
            // The compared text is "<0 or 1>|<UserName>|<SerialNo>". For example, buildByAsp true
            // gives "1|name|serial" before encryption.
            string str = newDes.Encrypto(Convert.ToInt32(Config.buildByAsp)
                                         + "|" + SystemFramework.ApplicationConfiguration.UserName + "|" +
                                         SystemFramework.ApplicationConfiguration.SerialNo); //检查使用序列号计算得到的sn与保存到sn中的sn相同
            // When buildByAsp is true, a match gives Authenticated_Build_By_Designer and a
            // mismatch gives Authenticated_Build_By_User. When it is false, a mismatch gives
            // Unauthenticated_Build_By_Designer and a match gives Unauthenticated_Build_By_User.
            if (Config.buildByAsp == true)
            {
                if (str != Config.encryptString)
                    return StatusOfCheckingStandAlone.Authenticated_Build_By_User;
                return StatusOfCheckingStandAlone.Authenticated_Build_By_Designer;
            }
            if (str != Config.encryptString)
                return StatusOfCheckingStandAlone.Unauthenticated_Build_By_Designer;
            return StatusOfCheckingStandAlone.Unauthenticated_Build_By_User;
        }


		protected void authorizationUser()
		{
            int sbwVersion = web.Admin.sbwFunctionControle.validateCopyright(SystemFramework.ApplicationConfiguration.SerialNo, SystemFramework.ApplicationConfiguration.CompanyName, SystemFramework.ApplicationConfiguration.UserName);
            // Any result other than -5 sends the browser to error type 5 and skips the remaining
            // checks.
            if (sbwVersion != -5)
            {
                Response.Write("<script>location='ErrorInfo.aspx?type=5'</script>");
                return;
            }
            // Unauthenticated_Build_By_User has no case and falls through to the date check.
            switch (CheckStandAlone())
            {
                case StatusOfCheckingStandAlone.Authenticated_Build_By_User:
                    Response.Write("<script>location='ErrorInfo.aspx?type=3'</script>");
                    break;
                case StatusOfCheckingStandAlone.Unauthenticated_Build_By_Designer:
                    Response.Write("<script>location='ErrorInfo.aspx?type=4'</script>");
                    break;
                case StatusOfCheckingStandAlone.Authenticated_Build_By_Designer:
                    break;

            }
            try
            {
                DateTime lastValidateTime = web.Admin.sbwFunctionControle.GetSerialTime();
                TimeSpan now = DateTime.Now - lastValidateTime;
                int dayCount = now.Days;
                int copyrightStatus = web.Admin.sbwFunctionControle.validateCopyright();
                // Statuses -5 and 1 pass. Status -2 also passes while under 10 days. Ten or more
                // days since the last validation always shows the error page, whatever the status.
                if (copyrightStatus != -5 && copyrightStatus != 1 && dayCount < 10)
                {
                    if (copyrightStatus != -2)
                        Response.Write("<script>location='ErrorInfo.aspx'</script>");//未注册提示
                }
                else if (dayCount >= 10) //10天无连接提示
                {
                    Response.Write(
                        "<script>location='ErrorInfo.aspx'</script>");
                }
            }
            catch (Exception)
            {
                // Any failure while reading the serial time or the status also sends the browser
                // to the error page.
                Response.Write("<script>location='ErrorInfo.aspx'</script>");
            }
		}

		protected string ConvertUrl(string content)
		{//converts every belowing thing into relation mode
			// Every occurrence of PathPrefix is replaced, including ones inside attribute values
			// and text.
			content = content.Replace(PathPrefix,"./");
			return content;
		}

        protected string ConvertUrl2(string content)
        {//converts every belowing thing into relation mode
            // A fresh GUID temporarily stands in for the prefix after "vcastr_file=", so that
            // parameter keeps its absolute path while everything else becomes relative.
            String guid = Guid.NewGuid().ToString();

            content = content.Replace("vcastr_file="+PathPrefix, "vcastr_file=" + guid);
		    content = ConvertUrl(content);
		    content = content.Replace("vcastr_file=" + guid,"vcastr_file=" + PathPrefix);	
            return content;
        }
		protected string RConvertUrl(string content)
		{//escapes every belowing thing into absolute mode
			// Every "./" is replaced, including the tail of "../".
			content = content.Replace("./",PathPrefix);
			return content;
		}
		protected string next
		{
			get{
				return (Session["next"]==null)?null:Convert.ToString(Session["next"]);
			}
			set{
				Session["next"]=value;
			}
		}
		protected string ret
		{
			get{
				return (Session["ret"]==null)?null:Convert.ToString(Session["ret"]);
			}
			set{
				Session["ret"]=value;
			}
		}
		protected int backGateId
		{
			get
			{
				// Always -1.
				return -1;
			}
		}

		public string UserName
		{
			get{
				return PurviewSet.UserName;
			}
		}

		protected int UserId
		{
			get{
				return PurviewSet.UserId;
			}
		}

		protected int NetworkTest
		{
			get{
				return PurviewSet.NetWorkTest;
			}
		}
		protected int Auditing
		{
			get
			{
				// A missing purview session or menu entry throws here and is reported as 0 (no
				// right).
				try{
					return (MenuPurviewData.CanAudit)?1:0;
				}
				catch
				{
					return 0;
				}
			}
		}
		protected int ManageAll
		{
			get
			{
				try
				{
					return MenuPurviewData.ManageAll;
				}
				catch
				{
					return 0;
				}
			}
		}
		protected int ReadInfoType
		{
			get{
				return PurviewSet.ReadInfoType;
			}
		}
		protected int TopRight
		{
			get{
				try{
					return (MenuPurviewData.CanSetTop)?1:0;
				}
				catch
				{
					return 0;
				}
			}
		}
		protected int RecommandRight
		{
			get{
				try{
					return (MenuPurviewData.CanSetRecommand)?1:0;
				}
				catch
				{
					return 0;
				}
			}
		}
		protected int GradeId
		{
			get{
				try{
					return PurviewSet.GradeId;
				}
				catch
				{
					// Falls back to grade 1 when the purview session is missing.
					return 1;
				}
			}
		}
		protected int GateId
		{
			get{
				// NetworkTest 1 forces -1. Otherwise 2 is returned when internalNetwork reports
				// the client address as internal (1), and 1 for anything else.
				if(NetworkTest==1)
				{
					return -1;
				}
				int n=Common.Utility.internalNetwork(Request.UserHostAddress);
				if(n==1) return 2;
				else return 1;
			}
		}

		protected int passed
		{
			get{
                // A global defaultPassed of 0 overrides the menu's own setting.
                if (Config.defaultPassed == 0)
				{
					return 0;
				}
				else{
					try{
						return MenuPurviewData.DefaultPassed;
					}
					catch
					{
						return 0;
					}
				}
			}
		}
		protected int pageSize
		{
			get
			{
				return Config.pageSize;
			}
		}

		protected bool sendMail(string mailTo,string mailSubject,string mailBody)
		{
			System.Web.Mail.MailMessage myMail = new System.Web.Mail.MailMessage();
			myMail.To = mailTo;
			myMail.From = "support@galvador.net";
			myMail.Subject =mailSubject;
			myMail.BodyFormat = System.Web.Mail.MailFormat.Html;
			myMail.Priority = System.Web.Mail.MailPriority.Low;
			myMail.Body = mailBody;
			try
			{
				// Any send failure is swallowed and reported only as false.
				System.Web.Mail.SmtpMail.Send(myMail);
				return true;
			}
			catch
			{
				return false;
			}
		}

		protected string FilterJavaScript(string html)
		{
			// The whole text is HTML-encoded and then only "<br>" (any case) is restored. For
			// example, "<BR><b>" becomes "<br>&lt;b&gt;", while "<br/>" stays encoded.
			string strTmp = Server.HtmlEncode(html);
			
			Regex re = new Regex("&lt;br&gt;",RegexOptions.IgnoreCase);
			return re.Replace(strTmp,"<br>");
		}

		/// <summary>
		/// 根据算法计算字符像素宽度
		/// </summary>
		/// <param name="subString">需要计算字符串</param>
		/// <returns></returns>
		protected int GetPixelOfString(string subString)
		{
			int pixel = 0;
			// Characters in this set, including the ASCII space at the end, count 12 pixels; all
			// others count 6. For example, "ab中" gives 6 + 6 + 12 = 24.
			Regex re = new Regex("[一-龥（）［］｛｝《》〈〉＜＞！？，。；、．“”＂＂‘’＇·…：—￥～＠＃＄％︿＆＊／ＡＢＣＤＥＦＧＨＩＧＫＬＩＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ　 ]+",RegexOptions.Compiled);
			char[] chrGBK = subString.ToCharArray();
			for(int i=0;i<chrGBK.Length;i++)
			{
				if(re.IsMatch(chrGBK[i].ToString()))
				{
					pixel += 12;
				}
				else
				{
					pixel += 6;
				}
			}
			return pixel;
		}

        /// <summary>
        /// 根据路径算法处理短路径自适应
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="width">最大宽度</param>
        /// <returns></returns>
        protected string GetShortPath(string path, int width)
        {
            // The path must contain a backslash; without one, Substring(-1) throws.
            string retPath = path.Substring(path.LastIndexOf(@"\"));
            string cutPath = path.Remove(path.LastIndexOf(@"\"));
            bool needRecount = false;
            // Only the folder part is measured against width; the file name is added back
            // unmeasured. For example, "C:\aa\bb\cc\f.txt" with width 40 trims to "C:\aa" (30 px)
            // and returns "C:\aa\..\f.txt".
            while (GetPixelOfString(cutPath) > width)
            {
                needRecount = true;
                cutPath = cutPath.Remove(cutPath.LastIndexOf(@"\"));
                // Stops once a single backslash is left, even if the remaining part is still wider
                // than width.
                if (cutPath.LastIndexOf(@"\") == cutPath.IndexOf(@"\"))
                {
                    break;
                }
            }
            if (needRecount == false)
            {
                return path;
            }
            else
            {
                return cutPath + @"\.." + retPath;
            }
        }

        /// <summary>
        /// 根据算法取子字符
        /// </summary>
        /// <param name="stringToSub">需要截取字符</param>
        /// <param name="width">截取长度</param>
        /// <returns></returns>
        protected string GetSubString(string stringToSub, int width)
        {
            Regex re = new Regex("[一-龥（）［］｛｝《》〈〉＜＞！？，。；、．“”＂＂‘’＇·…：—￥～＠＃＄％︿＆＊／ＡＢＣＤＥＦＧＨＩＧＫＬＩＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ　 ]+", RegexOptions.Compiled);
            char[] chrGBK = stringToSub.ToCharArray();
            System.Text.StringBuilder sbSub = new System.Text.StringBuilder();
            System.Text.StringBuilder sbSubSymbol = new System.Text.StringBuilder();
            int totalCount = 0;
            for (int i = 0; i < chrGBK.Length; i++)
            {
                if (re.IsMatch(chrGBK[i].ToString()))
                {
                    totalCount += 12;
                }
                else
                {
                    totalCount += 6;
                }
                // The 18 pixels held back make room for "...", which is three 6-pixel characters.
                if (totalCount <= width - 18)
                {
                    sbSubSymbol.Append(chrGBK[i]);
                }
                if (totalCount > width)
                {
                    break;
                }

                sbSub.Append(chrGBK[i]);
            }
            // If the text was cut, the shorter prefix plus "..." is returned. For example,
            // "abcdefgh" (48 px) with width 30 gives "ab...".
            if (sbSub.ToString() != stringToSub)
            {
                sbSubSymbol.Append("...");
                return sbSubSymbol.ToString();
            }
            return sbSub.ToString();
        }

        /// <summary>
        /// 得到图片的尺寸
        /// </summary>
        /// <param name="picWebUrl">web路径类型为./xx.jpg</param>
        /// <returns></returns>
        protected Size GetPictureSize(string picWebUrl)
        {
            Size size = new Size(0, 0);
            try
            {
                // PathPrefix is stripped so MapPath receives a site-relative path such as
                // "./xx.jpg".
                using (System.Drawing.Image myimage = System.Drawing.Image.FromFile(Server.MapPath(picWebUrl.Replace(this.PathPrefix, String.Empty))))
                {
                    size = new Size(myimage.Width, myimage.Height);
                }
            }
            catch
            { }
            // A missing or unreadable image yields 0 x 0.
            return size;
        }

        /// <summary>
        /// 手动分页传递过来的参数
        /// </summary>
        protected int pageIndex
        {
            get
            {
                try
                {
                    // Request.Params also searches form, cookie and server variables. A missing or
                    // non-numeric value gives page 1.
                    return Convert.ToInt32(Request.Params["pageIndex"].ToString());
                }
                catch
                {
                    return 1;
                }
            }
        }

        public int pkId
        {
            get
            {
                // Read by position: with three query values the third is used, with one or two the
                // first, and with any other count 0. A non-numeric value throws.
                if (Request.QueryString.Count == 3)
                    return Convert.ToInt32(Request.QueryString[2]);
                else if (Request.QueryString.Count == 1 || Request.QueryString.Count == 2)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                return 0;
            }
        }


        protected int menuId
        {
            get
            {
                try
                {
                    // Read by position as the second query value; a missing or non-numeric value
                    // gives -1.
                    return Convert.ToInt32(Request.QueryString[1]);
                }
                catch
                {
                    return -1;
                }


            }
        }
        protected int bigClassId
        {
            get
            {
                try
                {
                    // Read by position as the first query value; a missing or non-numeric value
                    // gives 0.
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                catch
                {
                    return 0;
                }
            }
        }
        /// <summary>
        /// 从列表页面传递过来的记录当前页号
        /// </summary>
        protected int currentPageIndex
        {
            get
            {
                try
                {
                    int tPageIndex = Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
                    return tPageIndex;
                }
                catch
                {
                    return 1;
                }
            }
        }


        protected PurviewUtility PurviewSet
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
        /// 与用户权限有关表现,会话期
        /// </summary>
        protected PurviewData MenuPurviewData
        {
            get
            {
                // Throws when the purview session is missing; the callers above catch this.
                PurviewData pur = PurviewSet.GetPurView(menuId);
                return pur;
            }
        }

        protected PurviewData GetMenuPurviewData(int menuId)
        {
            return PurviewSet.GetPurView(menuId);
        }

        protected PurviewData GetMenuPurviewData(string menuName)
        {
            return PurviewSet.GetPurView(menuName);
        }

        protected InitControl IC
        {
            get
            {
                // A new InitControl is built on every access.
                InitControl initControl = new InitControl(menuId);
                return initControl;
            }
        }

        protected bool IsOuterLink(string link)
        {
            if (link.StartsWith("http://", true, null))
            {
                return true;
            }
            return false;
        }


        protected int GetNewsInfoTemplateIdByMenuId()
        {
            DataSet ds = new DataSet();
            GetData gData = new GetData();
            ds = gData.MenuByPkId(menuId, 10000000);

            int templateId = 0;
            // Returns displayRoot only when exactly one menu row comes back; otherwise 0.
            if (ds.Tables[0].Rows.Count == 1)
            {
                DataRow tDataRow = ds.Tables[0].Rows[0];
                templateId = Convert.ToInt32(tDataRow["displayRoot"].ToString());
            }
            return templateId;
        }
	}
}
