/*
 * Base user control that holds helpers the news modules call while rendering. Permission values
 * come from a PurviewUtility stored in session under purviewSet, and GateId combines it with the
 * client address to pick a reading level. Text width is estimated at 12 px for characters in a
 * listed CJK and full-width set and 6 px for any other character. GetSubString uses the same rule
 * to cut titles to a pixel budget. Other helpers format dates by numeric code, build absolute URLs
 * from the request, read picture sizes from disk and emit paging HTML.
 */
namespace web.Module
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using System.Text.RegularExpressions;
    using System.Drawing;
    using System.Text;

	/// <summary>
	///直接继承System.Web.UI.UserControl。
	/// CreateChildControls调用基类的方法来创建子控件。
	/// 要避免出现空子控件，应该先检查子控件的计数，然后再决定是否调用基类的方法。
	/// 它们包含在Panel控件和PlaceHolder控件中。
	/// </summary>
	public class ModuleBase:System.Web.UI.UserControl
	{
		#region  消息
		/// <summary>
		/// 消息提示
		/// </summary>
		/// <param name="message"></param>
		protected  void alert(string message)
		{
			// The message is placed verbatim inside a double-quoted JavaScript string and written
			// straight to the response.
			string strScript = "<script>alert(\"" + message + "\")</script>";
			Response.Write(strScript);

		
		}
		#endregion
		#region  权限
		/// <summary>
		/// 管理权限实体
		/// </summary>
		protected PurviewUtility PurviewSet
		{
			get
			{
				// The as cast yields null when nothing is stored under the key. The properties
				// below that dereference it without a try then throw a NullReferenceException.
				return 	Session["purviewSet"] as PurviewUtility;
			}
			set
			{
				Session["purviewSet"]=value;
			}
		}

		/// <summary>
		///  判断菜单权限
		/// </summary>
		protected PurviewData MenuPurviewData
		{
			get
			{
				// The -1 argument is passed unchanged. Auditing, ManageAll, TopRight and
				// RecommandRight all read from this result.
				PurviewData purviewData=PurviewSet.GetPurView(-1);
				return purviewData;
			}
		}
		/// <summary>
		///用户名
		/// </summary>
		protected string UserName
		{
			get
			{
				return PurviewSet.UserName; 
			}
		}
		/// <summary>
		///用户ID
		/// </summary>
		protected int UserId
		{
			get
			{
				// Any exception, including a missing session object, yields 0 instead of failing.
				try
				{
					return PurviewSet.UserId;

				}
				catch
				{
					return 0; //返回虚拟Id
				}

			}
		}
		/// <summary>
		/// 广域网 内部网权限
		/// </summary>
		protected int NetworkTest
		{
			get
			{
				return PurviewSet.NetWorkTest;//PurviewUtility 广域网还是内部网权限
			}
		}
		/// <summary>
		/// 是否有审核权限
		/// </summary>
		protected int Auditing
		{
			get
			{
				// The boolean flag is turned into 1 or 0 for callers that expect integers, as in
				// TopRight and RecommandRight.
				if(!MenuPurviewData.CanAudit)
				{
					return 0;
				}
				return 1;
			}
		}

		/// <summary>
		/// 信息管理权限
		/// </summary>
		protected int ManageAll
		{
			get
			{
				return MenuPurviewData.ManageAll;
			}
		}

		/// <summary>
		/// 阅读权限()
		/// </summary>
		protected int ReadInfoType
		{
			get
			{
				return PurviewSet.ReadInfoType;
			}
		}
		
		
		
		/// <summary>
		/// 置顶权限
		/// </summary>
		protected int TopRight
		{
			get
			{
				if(!MenuPurviewData.CanSetTop)
				{
					return 0;
				}
				return 1;
			}
		}
		/// <summary>
		/// 置荐权限
		/// </summary>
		protected int RecommandRight
		{
			get
			{
				if(!MenuPurviewData.CanSetRecommand)
				{
					return 0;
				}
				return 1;
			}
		}


		/// <summary>
		/// 弹出用户页面,得到用户名
		/// </summary>
		protected int GradeId
		{
			get
			{
				// Falls back to grade 1 on any exception, so reading works without a session
				// object.
				try
				{
					return PurviewSet.GradeId;
				}
				catch
				{
					return 1;
				}
			}
		}
       /// <summary>
       /// 根据用户类型和设置判断阅读权限
       /// 用户权限设置优先
       /// </summary>
		protected int GateId
		{
			get
			{
				// NetworkTest has no fallback, so a PurviewUtility must be in session. A setting
				// of 1 gives -1. Otherwise the client address decides: 2 when internalNetwork
				// returns 1, and 1 for any other result.
				if(NetworkTest==1)
				{
					return -1;
				}
				else
				{
					if(Common.Utility.internalNetwork(Request.UserHostAddress)==1)
						return 2;
					else
						return 1;
				}
			}

		}
		#endregion
		#region  日期
		/// <summary>
		/// 日期转换
		/// </summary>
		/// <param name="dateString">日期字符串</param>
		/// <param name="releaseDateVar">转换类型</param>
		/// <returns></returns>
		protected string ConvertDate(string dateString,int releaseDateVar)
		{
			// Parses the text under the current culture and throws on unparsable input. Codes 6 to
			// 10 pad month and day to two digits, while 11 to 15 do not. Codes 1 and 4 use the
			// culture's long patterns. Any code outside 1 to 15, including 0, returns the input
			// unchanged.
			DateTime t=Convert.ToDateTime(dateString);
			switch(releaseDateVar)
			{
				case 1:
					//完整的年月日
					dateString=t.ToLongDateString();
					break;
				case 2:
					//年月
					dateString=t.Year.ToString()+"年"+t.Month.ToString()+"月";
					break;
				case 3:
					//月日
					dateString=t.Month.ToString()+"月"+t.Day.ToString()+"日";
					break;
				case 4:
					//完整格式   年月日 时分
					dateString=t.ToLongDateString()+" "+t.ToLongTimeString();
					break;
				case 5:
					//月日时分
					dateString=t.Month.ToString()+"月"+t.Day.ToString()+"日 "+t.ToShortTimeString();
					break;
				case 6:
					dateString=t.ToString("yyyy-MM-dd");
					break;
				case 7:
					dateString=t.ToString("yyyy-MM");
					break;
				case 8:
					dateString=t.ToString("MM-dd");
					break;
				case 9:
					dateString=t.ToString("yyyy-MM-dd HH:mm:ss");
					break;
				case 10:
					dateString=t.ToString("MM-dd HH:mm:ss");
					break;
				case 11:
					dateString=t.Year.ToString()+"/"+t.Month.ToString()+"/"+t.Day.ToString();
					break;
				case 12:
					dateString=t.Year.ToString()+"/"+t.Month.ToString();
					break;
				case 13:
					dateString=t.Month.ToString()+"/"+t.Day.ToString();
					break;
				case 14:
					dateString=t.Year.ToString()+"/"+t.Month.ToString()+"/"+t.Day.ToString()+" "+t.Hour.ToString()
						+":"+t.Minute.ToString()+":"+t.Second.ToString();
					break;
				case 15:
					dateString=t.Month.ToString()+"/"+t.Day.ToString()
						+" "+t.Hour.ToString()+":"+t.Minute.ToString()+":"+t.Second.ToString();
					break;
			}
			return dateString;
		}
		#endregion
		#region 图片
		
		/// <summary>
		/// 获得路径前缀 格式为http://主机名/应用程序名/ 
		/// </summary>
		protected string PathPrefix
		{
			get
			{
				string appname= this.Context.Request.ApplicationPath;
				int webPort=this.Context.Request.Url.Port;

				if(appname=="/")
				{
					appname="";	
				}
				string webUri;
				if(this.Context.Request.Url.IsDefaultPort)
				{
					webUri=this.Context.Request.Url.Host+appname;
				}
				else
				{
					webUri=this.Context.Request.Url.Host+":"+webPort.ToString()+appname;
				}

				string _connectString=this.Context.Request.Url.Scheme+"://"+webUri+"/";
				return _connectString; 

			}
		}


		/// <summary>
		/// 获得字符串在网页上的像素
		/// </summary>
		/// <param name="subString">子串</param>
		/// <returns>字符串在网页上的像素</returns>		
		protected int GetPixelOfString(string subString)
		{
			int pixelNums=0;   //长度
			// A character counts 12 px if it falls in the class (CJK ideographs, full-width
			// punctuation and letters, spaces) and 6 px otherwise. Two ideographs and three ASCII
			// letters therefore measure 42. The regex is built on every call.
			Regex chineseRegex=new Regex("[一-龥（）［］｛｝《》〈〉＜＞！？，。；、．“”＂＂‘’＇·…：—￥～＠＃＄％︿＆＊／ＡＢＣＤＥＦＧＨＩＧＫＬＩＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ　 ]+",RegexOptions.Compiled);
			char[] subChar=subString.ToCharArray();
			for(int i=0;i<subChar.Length;i++)
			{
				//如果是中文，一个中文长12个像素				
				if(chineseRegex.IsMatch(subChar[i].ToString()))
				{
					pixelNums+=12;
				}
				else
				{
					pixelNums+=6;
				}
			}
			return pixelNums;
		}

		#region 缩短路径
		/// <summary>
		/// 得到缩短的路径
		/// </summary>
		/// <param name="path">路径</param>
		/// <param name="width">像素宽度</param>
		/// <returns>截取路径</returns>
		protected string GetShortPath(string path,int width)
		{
			// The path must contain a backslash, and fileName keeps its leading one. Trailing
			// directories are dropped while the directory text is wider than width, stopping once
			// a single backslash remains. For example, C:\a\b\c\f.txt shrunk to C:\a returns
			// C:\a\..\f.txt.
			string fileName=path.Substring(path.LastIndexOf("\\"));  //文件名
			string directoryName=path.Remove(path.LastIndexOf("\\"));  //文件目录
			bool isFinded=false;
			while(GetPixelOfString(directoryName)>width)
			{
				isFinded=true;
				directoryName=directoryName.Remove(directoryName.LastIndexOf("\\"));
				if(directoryName.LastIndexOf("\\")==directoryName.IndexOf("\\"))
				{
					break;
				}
			}

			if(!isFinded)
				return path;
			else
				return directoryName+"\\.."+fileName;

		}
		#endregion
		#region 字符串截取
		/// <summary>
		/// 返回一个截取过的字符串
		/// </summary>
		/// <param name="stringToSub">需要截取的字符串</param>
		/// <param name="width">需要截取的像素宽度</param>
		/// <returns>截取过的字符串</returns>
		protected  string GetSubString(string stringToSub,int width)
		{
			
			// Adds 12 or 6 px per character. result keeps the characters whose running total stays
			// within width-18, which leaves room for the 18 px of "...". myStringBuilder keeps the
			// characters within width, and the loop stops once the total passes width. With width
			// 60 and 12 ASCII characters, result holds 7, the loop stops at the eleventh
			// character, and the output is those 7 plus "...".
			Regex chineseRegex=new Regex("[一-龥（）［］｛｝《》〈〉＜＞！？，。；、．“”＂＂‘’＇·…：—￥～＠＃＄％︿＆＊／ＡＢＣＤＥＦＧＨＩＧＫＬＩＭＮＯＰＱＲＳＴＵＶＷＸＹＺａｂｃｄｅｆｇｈｉｊｋｌｍｎｏｐｑｒｓｔｕｖｗｘｙｚ　 ]+",RegexOptions.Compiled); 
			char[] subChar=stringToSub.ToCharArray();
			StringBuilder myStringBuilder=new StringBuilder();
			StringBuilder result=new StringBuilder();
			int nums=0;
			for(int i=0;i<subChar.Length;i++)
			{
						
				if(chineseRegex.IsMatch(subChar[i].ToString()))
				{
					nums+=12;
				}
				else
				{
					nums+=6;
				}
				if(nums<=(width-18))
				{
					result.Append(subChar[i]);
				}
				if(nums>width)
					break;
				myStringBuilder.Append(subChar[i]);
			}
			if(myStringBuilder.ToString()!=stringToSub)
			{
				result.Append("...");
				return result.ToString();
			}
			else
			{
				// Reached only when every character fit within width, so the whole string comes
				// back unchanged; an empty input gives "".
				return myStringBuilder.ToString();
			}
			
		}
		#endregion
		//  '得到图片的大小
		/// <summary>
		/// 得到图片的宽高
		/// </summary>
		/// <param name="picWebUrl">传图片的网页全路径   如  http://{0}/web/subject/subject.aspx?subjectID=4</param>
		/// <returns></returns>
		protected Size GetPictureSize(string picWebUrl)
		{
			Size picSize=new Size(0,0);
			try
			{
				// The URL is mapped back to a file by stripping PathPrefix, so a URL under another
				// prefix fails to map. Any failure leaves the 0x0 size.
				System.Drawing.Image img=System.Drawing.Image.FromFile(Server.MapPath(picWebUrl.Replace(PathPrefix,string.Empty)));
				picSize=new Size(img.Width,img.Height);  
				img.Dispose();
			}
			catch
			{}
			return picSize;
		}
		#endregion
		#region fuctionlib
		#region 过滤可执行代码
		/// <summary>
		/// 过滤可执行代码
		/// </summary>
		/// <param name="html">要过滤的字符串</param>
		/// <returns>返回通过过滤的字符串</returns>
		protected  string FilterJavaScript(string html)
		{ 
			// Carriage returns become <br> before encoding, and the encoded &lt;br&gt; is then
			// restored case-insensitively. As a result, <br> tags are the only markup left live.
			html=html.Replace("\r","<br>");

			string Str;
			Str=Server.HtmlEncode(html);

			Regex r=new Regex("&lt;br&gt;",RegexOptions.IgnoreCase);
			return r.Replace(Str,"<br>");
		}
		#endregion
		#region 分页显示（共有10个按钮）
		/// <summary>
		/// 通用的静态分页
		/// </summary>
		/// <param name="currentPageIndex">当前页面索引</param>
		/// <param name="recordCount">记录总数(记录集的总数量)</param>
		/// <param name="pageSize">一个页面的记录数 </param>
		/// <param name="url">传过来的url,最后一个参数不要带＂?＂号</param>
		/// <param name="showPage">承载此函数的label</param>
		protected  void turnOverPage(int currentPageIndex,int recordCount, int pageSize,string url,Label showPage) 
		{  
			int pageCount,star;  
			//计算总页数   
			if(recordCount%pageSize==0)
			{
				pageCount=recordCount/pageSize;
			}
			else
			{
				pageCount=(recordCount/pageSize+1);//向下舍入可以用C math类的 floor()函数
			}
			//计算打印按钮的起始值
			star=currentPageIndex-9;
			// Links cover up to 9 pages on each side of the current page, clamped to 1 and
			// pageCount; page 15 of 30 lists pages 6 to 24.
			if(star<1)
			{
				star=1;
			}
			//计算打印按钮的结束值
			int end=currentPageIndex+9;			
			if(end>pageCount)
			{	
				end=pageCount;
			}
			// The script checks that the typed number lies between 1 and pageCount, then navigates
			// to url plus &currentPageIndex=N. The url must therefore already carry a query
			// string.
			string pagescript="<script language=\"Javascript\">"
				+"function doCheck(el){"
				+"var r=new RegExp(\"^\\\\s*(\\\\d+)\\\\s*$\");"
				+"if(r.test(el.value)){"
				+"if(RegExp.$1<1||RegExp.$1>"+pageCount+"){alert(\"页数必须介于1和"+pageCount+"之间!\");"
				+"document.all['pager_input'].select();return false;}"
				+"location.href=\""+url+"&currentPageIndex=\"+document.all['pager_input'].value;return true;}alert(\"输入的页索引无效！\");"
				+"document.all['pager_input'].select();"
				+"return false;}"
				+"</script>"
				;//定义自己的脚本进行页面跳转
			showPage.Text=pagescript;
			int i;
			showPage.Text+="<TABLE ><TR><TD>";
			//如果当前页不是第一页
			if(currentPageIndex!=1)
			{//定义"首页"和"前一页"的跳转
				showPage.Text+=pageUrl(1,"首页",url);
				showPage.Text+=pageUrl((currentPageIndex-1),"上一页",url);
			}
			//从start到end打印按钮
			for(i=star;i<=end;i++)
			{
				// The current page is shown as red bold text instead of a link. With no records,
				// pageCount is 0, this loop runs zero times, and the next and last links are
				// skipped.
				if(currentPageIndex!=i)
				{
					showPage.Text+=" " + pageUrl(i,i.ToString(),url) +" ";
				}
				else
				{
					showPage.Text+=" " + pageFont(i) +" ";
				}		
			}		
			//如果当前页不是最后一页
			if(currentPageIndex!=pageCount && pageCount!=0)
			{//定义"下一页"和"尾页"的跳转
				showPage.Text+= pageUrl(currentPageIndex+1,"下一页",url);
				showPage.Text+= pageUrl(pageCount,"尾页",url);
			}
			//  '添加备注信息
			showPage.Text+="</TD></TR><TR><TD>"+"主题数："+pageFont(recordCount)+" 页数：" + pageFont(pageCount) + " 每页："+pageFont(pageSize)+" 当前页：" + pageFont(currentPageIndex) +" 跳转到：" ;
			showPage.Text+="<INPUT type=\"text\" size=\"2\" name=\"pager_input\" onkeydown=\"if(event.keyCode==13){document.all['buttongo'].focus();return doCheck(document.all['pager_input']);}\">页"
				+"<INPUT  type=\"button\" value=\"跳转\" name=\"buttongo\" onclick=\"doCheck(document.all['pager_input'])\">";
			showPage.Text+="</TD></TR></TABLE>";
		}  
		/// <summary>
		/// 设置颜色
		/// </summary>
		/// <param name="i">颜色索引</param>
		/// <returns></returns>		
		private string pageFont(int i)
		{  
			return "<font color=red><b>"+i.ToString()+"</b></font>";//pageFont函数供自己定义页面显示的颜色
		}  
		/// <summary>
		/// 不显示总页数的超级链接
		/// </summary>
		/// <param name="i">页数</param>
		/// <param name="explain">信息注解</param>
		/// <param name="url">传过来的url,最后一个参数不要带＂?＂号</param>
		/// <returns></returns>
		private string pageUrl(int i,string explain,string url)
		{  
			string pageurl;
			// Adds currentPageIndex to the query string the same way the jump script does.
			pageurl=" <a href="+url+"&currentPageIndex="+i+">"+explain+"</a>";
			return pageurl;
		} 
		#endregion
		#region 在class中转换内容图片中的路径（注意：只能转换./格式的）
		/// <summary>
		/// 对内容进行格式转换
		/// </summary>
		/// <param name="content">正文</param>
		/// <returns></returns>
		protected  string RConvertUrl(string content)
		{
			// Every occurrence of ./ anywhere in the content is replaced by the absolute prefix.
			content=content.Replace("./",PathPrefix);
			return content;
		}
		#endregion
		#region 判断链接是否是外部链接
		protected bool IsOuterLink(string link)
		{
			if(link.StartsWith("http://",true,null))
				return true;
			else
				return false;
			
		}
		#endregion
		#endregion
	}
}
