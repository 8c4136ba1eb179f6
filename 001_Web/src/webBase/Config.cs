using System;
using System.Configuration;
using System.Data;
using System.Web;
using DataAccess;

namespace webBase
{
	/// <summary>
	/// 网站设置。各值取自属性表（网站基本属性、网站其它属性、上传文件属性、使用单位信息、ASP应用属性）
	/// 和 ~/SELTARENLogin/SSOConfig.xml。init(0) 在程序启动时读取全部设置，管理页保存某项设置后
	/// 调用对应的 configXxx() 重新读取。读取前各值为下面的缺省值。
	/// </summary>
	public class Config
	{
		#region 网站基本属性 GetSiteBasicProperty
		public static int defaultPassed = 1;	//0：新信息默认不发布
		public static int review = 1;			//0：不允许评论，1：允许，2：只允许会员
		public static int showIp = 0;			//1：显示评论者IP
		public static int reviewCheck = 1;		//写入评论的passed，1：直接发布
		public static string reviewFiltrate = "<script|<iframe";	//评论过滤词，用“|”分隔
		public static int showClick = 1;		//1：显示点击数
		public static int navGate = 0;			//0：任何来访者都进入导航页
		public static string navPage = "";		//images下的导航页文件名
		public static int pageSize = 20;
		public static string shareNewsUrl = "";	//信息共享网站地址，末尾不带“/”
		public static int shareNewsLayoutTemplateID = 0;
		public static int outputCacheTime = 0;	//首页等输出缓存的秒数
		public static int newsOpenMode = 0;		//1：在新窗口打开信息
		public static int isAllowContribute = 0;
		public static int isAllowCopy = 1;		//0：禁止右键复制
		public static bool SensitiveWordMonitorEnable = false;
		public static bool SensitiveWordMonitorPostPlatform = false;
		public static string SensitiveWordMonitorPostPlatformServiceUrl = "";
		#endregion

		#region 网站其它属性 GetSiteOtherProperty
		public static int newsDefaultClick = 0;
		public static int showNewHours = 24;	//发布多少小时内的信息显示“新”
		public static int showHotClick = 100;	//点击数达到多少显示“热”
		#endregion

		#region 上传文件属性 GetUploadFilesProperty（大小以K计，0为不限）
		public static int picSize = 0;
		public static int flashSize = 0;
		public static int mediaSize = 0;
		public static int otherSize = 0;
		public static int remoteSize = 0;
		public static string picType = "gif|jpg|jpeg|png|bmp";
		public static string flashType = "swf";
		public static string mediaType = "mp3|wma|wmv|avi|flv|mpg";
		public static string otherType = "doc|xls|ppt|zip|rar|txt|pdf";
		public static string remoteType = "gif|jpg|jpeg|png|bmp";
		public static int watermarkStat = 0;	//0：文字水印，其它：图片水印
		public static string watermarkText = "";
		public static string watermarkFontColor = "#FFFFFF";
		public static string watermarkShadowColor = "#000000";
		public static int watermarkShadowSize = 1;
		public static int watermarkFontSize = 12;
		public static string watermarkFont = "Arial";
		public static string watermarkPic = "";	//images/watermark下的图片
		public static string watermarkPlace = "RB";
		/// <summary>
		/// 10 means fully opaque (10 × 0.1 = 1.0), and 5 means 0.5.
		/// </summary>
		public static int watermarkClarity = 10;	//透明度，乘0.1
		public static int watermarkUseMode = 0;	//0：关闭，1：开启
		#endregion

		#region 使用单位信息 GetUnitInfo
		public static string siteName = "";
		public static string versionId = "v1.0";
		#endregion

		#region ASP应用属性 GetAspProperty
		public static string shareUrl = "";		//主站地址
		public static int space = 0;			//分配空间，0为不限
		public static double imageSpace = 0;
		public static double backupSpace = 0;
		public static double usedSpace = 0;
		/// <summary>
		/// AspProperty.buildByAsp 的原值："0"、"1" 或加密的“标记|单位|序列号”；ReadAspProperty() 读取前为 null。
		/// </summary>
		public static string encryptString = null;
		/// <summary>
		/// 是否由ASP应用生成，由 sbwFunctionControle.IsStandAlone() 得出后写入。
		/// </summary>
		public static bool buildByAsp = false;
		/// <summary>
		/// 能否更换序列号，sbwFunctionControle.IsStandAlone() 读到加密的属性时写入。
		/// </summary>
		public static bool canChangeSN = true;
		#endregion

		#region 单点登录 SSOConfig.xml
		public static bool isControlForSELTAREN = false;
		#endregion

		#region 固定设置
		public static readonly string uploadUploadFiles = "uploadfiles/";	//images下的上传文件夹
		public static readonly string uploadMenu = "menu/";				//images下的菜单图片文件夹
		public static readonly string HMpath = "~/config/edu_unitinfo.xml";	//来源单位列表
		public static string shareNewsUrlAddress { get { return shareNewsUrl + "/shareNews.asmx"; } }	//信息共享服务(shareNews)的asmx地址，在信息共享网站地址下
		public static readonly bool IsShowSource = false;	//来源按单位编号选择
		public static readonly bool IsShowinfo = false;		//标题提示显示发表时间、作者和访问次数
		public static readonly int showDate = 1;			//0：专题列表不显示日期
		/// <summary>
		/// 登录页写入的 Images 文件夹物理路径（以“\”结尾）。
		/// </summary>
		public static string path = "";

		/// <summary>
		/// 是否集群部署（各台共用 memcached）。取 web.config 的 appSettings "IsCluster"，缺省为 false。
		/// </summary>
		public static bool IsCluster
		{
			get
			{
				string value = ConfigurationManager.AppSettings["IsCluster"];
				// Case and surrounding spaces are ignored, so " TRUE " counts. "1" or "yes" do
				// not.
				return value != null && value.Trim().ToLower() == "true";
			}
		}
		#endregion

		#region 读取
		/// <summary>
		/// Discards the result. A failed read leaves earlier values in place without notice.
		/// </summary>
		public static void init()
		{
			init(0);
		}

		/// <summary>
		/// 从各属性表的第 row 行（各表只有一行，调用处都传 0）和 SSOConfig.xml 读取全部设置。
		/// 读取失败时已读到的值保留，其余仍为原值，返回 false。
		/// </summary>
		public static bool init(int row)
		{
			// Order matters. The first section that throws stops the rest, so a missing property
			// row also leaves configSELTAREN unread.
			try
			{
				configSiteBasicProperty(row);
				configSiteOtherProperty(row);
				configUploadFilesProperty(row);
				configUnitInfo(row);
				configSELTAREN();
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// The public single-section readers have no try, so a missing row or bad value throws to
		/// the caller, unlike init.
		/// </summary>
		public static void configSiteBasicProperty()
		{
			configSiteBasicProperty(0);
		}

		private static void configSiteBasicProperty(int row)
		{
			// Throws when the table has fewer than row + 1 rows. init catches it.
			DataRow dr = new GetData().SiteBasicProperty().Tables[0].Rows[row];
			defaultPassed = Convert.ToInt32(dr["defaultPassed"]);
			review = Convert.ToInt32(dr["review"]);
			showIp = Convert.ToInt32(dr["showIp"]);
			reviewCheck = Convert.ToInt32(dr["reviewCheck"]);
			reviewFiltrate = dr["reviewFiltrate"].ToString();
			showClick = Convert.ToInt32(dr["showClick"]);
			navGate = Convert.ToInt32(dr["navGate"]);
			navPage = dr["navPage"].ToString();
			pageSize = Convert.ToInt32(dr["pageSize"]);
			// Trimmed because shareNewsUrlAddress appends "/shareNews.asmx" directly.
			shareNewsUrl = dr["shareNewsUrl"].ToString().Trim();
			shareNewsLayoutTemplateID = Convert.ToInt32(dr["shareNewsLayoutTemplateID"]);
			outputCacheTime = Convert.ToInt32(dr["outputCacheTime"]);
			newsOpenMode = Convert.ToInt32(dr["newsOpenMode"]);
			isAllowContribute = Convert.ToInt32(dr["IsAllowContribute"]);
			isAllowCopy = Convert.ToInt32(dr["IsAllowCopy"]);
			// 这三项是后加的列，可能为空
			SensitiveWordMonitorEnable = dr["SensitiveWordMonitorEnable"] != DBNull.Value && Convert.ToBoolean(dr["SensitiveWordMonitorEnable"]);
			SensitiveWordMonitorPostPlatform = dr["SensitiveWordMonitorPostPlatform"] != DBNull.Value && Convert.ToBoolean(dr["SensitiveWordMonitorPostPlatform"]);
			SensitiveWordMonitorPostPlatformServiceUrl = dr["SensitiveWordMonitorPostPlatformServiceUrl"].ToString().Trim();
		}

		public static void configSiteOtherProperty()
		{
			configSiteOtherProperty(0);
		}

		private static void configSiteOtherProperty(int row)
		{
			DataRow dr = new GetData().SiteOtherProperty().Tables[0].Rows[row];
			newsDefaultClick = Convert.ToInt32(dr["newsDefaultClick"]);
			showNewHours = Convert.ToInt32(dr["showNewHours"]);
			showHotClick = Convert.ToInt32(dr["showHotClick"]);
		}

		public static void configUploadFilesProperty()
		{
			configUploadFilesProperty(0);
		}

		private static void configUploadFilesProperty(int row)
		{
			DataRow dr = new GetData().UploadFilesProperty().Tables[0].Rows[row];
			picSize = Convert.ToInt32(dr["picSize"]);
			flashSize = Convert.ToInt32(dr["flashSize"]);
			mediaSize = Convert.ToInt32(dr["mediaSize"]);
			otherSize = Convert.ToInt32(dr["otherSize"]);
			remoteSize = Convert.ToInt32(dr["remoteSize"]);
			picType = dr["picType"].ToString().Trim();
			flashType = dr["flashType"].ToString().Trim();
			mediaType = dr["mediaType"].ToString().Trim();
			otherType = dr["otherType"].ToString().Trim();
			remoteType = dr["remoteType"].ToString().Trim();
			watermarkStat = Convert.ToInt32(dr["watermarkStat"]);
			watermarkText = dr["watermarkText"].ToString();
			watermarkFontColor = dr["watermarkFontColor"].ToString().Trim();
			watermarkShadowColor = dr["watermarkShadowColor"].ToString().Trim();
			// Converted from text. A non-numeric value throws and stops the rest of this section.
			watermarkShadowSize = Convert.ToInt32(dr["watermarkShadowSize"]);	//库中为文字
			watermarkFontSize = Convert.ToInt32(dr["watermarkFontSize"]);
			watermarkFont = dr["watermarkFont"].ToString().Trim();
			watermarkPic = dr["watermarkPic"].ToString().Trim();
			watermarkPlace = dr["watermarkPlace"].ToString().Trim();
			watermarkClarity = Convert.ToInt32(dr["watermarkClarity"]);
			watermarkUseMode = Convert.ToInt32(dr["watermarkUseMode"]);
		}

		public static void configUnitInfo()
		{
			configUnitInfo(0);
		}

		private static void configUnitInfo(int row)
		{
			DataRow dr = new GetData().UnitInfo().Tables[0].Rows[row];
			siteName = dr["siteName"].ToString().Trim();
			versionId = dr["versionId"].ToString().Trim();
		}

		/// <summary>
		/// 用户注册设置不在这里保存：登录和注册页每次直接读取 GetRegUserInfo。
		/// </summary>
		public static void configRegUserInfo()
		{
		}

		/// <summary>
		/// 强密码规则不在这里保存：~/config/StrongPassword.xml 由使用的页面直接读取。
		/// </summary>
		public static void GetStrongPassword()
		{
		}

		/// <summary>
		/// 读取单点登录设置：文件中 control 为 "1" 时由基础平台控制登录。文件不存在或不止一行、
		/// 或不在请求中（取不到网站路径）时为 false。
		/// </summary>
		public static void configSELTAREN()
		{
			// Outside a request (e.g. at startup off a request thread) there is no MapPath, so
			// single sign-on stays off.
			HttpContext context = HttpContext.Current;
			DataSet ds = context == null ? null : new ManageSSOProperty(context.Server.MapPath("~/SELTARENLogin/SSOConfig.xml")).LoadSSOConfig();
			isControlForSELTAREN = ds != null && ds.Tables[0].Rows[0]["control"].ToString().Trim() == "1";
		}

		/// <summary>
		/// 读取ASP应用属性（须有一行）。
		/// </summary>
		public static void ReadAspProperty()
		{
			// No catch here. An empty ASP property table throws to the caller.
			DataRow dr = new GetData().GetAspProperty().Tables[0].Rows[0];
			shareUrl = dr["url"].ToString().Trim();
			space = Convert.ToInt32(dr["space"]);
			imageSpace = Convert.ToDouble(dr["usedImagesSpace"]);
			backupSpace = Convert.ToDouble(dr["usedBackupSpace"]);
			usedSpace = Convert.ToDouble(dr["usedSpace"]);
			encryptString = dr["buildByAsp"].ToString().Trim();
		}
		#endregion
	}
}
