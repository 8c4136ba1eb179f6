/*
 * Reads the installation's license through a native serial library and turns it into feature
 * switches for the site. GetFunction1 fills a byte buffer for a serial number. funControlCode
 * decodes that buffer into a string of flag characters, and most other methods read single
 * positions of it, with "0" meaning off. itemControle removes rows for switched-off modules from a
 * DataView by their code column. setRegInfo writes registration data to the config file and also
 * stores an encrypted copy in the database row that IsStandAlone reads back. Nothing is cached, so
 * each check calls the native library again.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using System.Xml;

namespace web.Admin
{
	/// <summary>
	/// sbwFunctionControle 的摘要说明。
	/// </summary>
	public class sbwFunctionControle
	{
		public sbwFunctionControle()
		{
		}

		#region Dll
		/// <summary>
		/// These kernel32 imports pass module handles and addresses as int. GetAddress uses them to
		/// turn an export into a callable delegate.
		/// </summary>
		[DllImport("Kernel32",EntryPoint="GetProcAddress")]
		public static extern int GetProcAddress(int handle, string funcname);
		[DllImport("Kernel32",EntryPoint="LoadLibrary")]
		public static extern int LoadLibrary(string funcname);
		[DllImport("Kernel32",EntryPoint="FreeLibrary")]
		public static extern int FreeLibrary(int handle);

		[DllImport("jserial3.dll",EntryPoint="GetFunction1")]
		public static extern int GetFunction1(string sSerial, byte[] sFunction);

		[DllImport("jserial3.dll",EntryPoint="GetTime1")]
		public static extern int GetTime1(string sSerial, byte[] sDate);

		[DllImport("jserial3.dll",EntryPoint="VerifySerial1")]
		public static extern int VerifySerial1(string sSerial , string sProdID , string sName , string sUserID);
		#endregion

		/// <summary>
		/// Looks up funcname in a module handle from LoadLibrary and returns null when the export
		/// is not found (address 0). Otherwise it wraps the address as a delegate of type t, which
		/// must be a delegate type matching the export.
		/// </summary>
		private static Delegate GetAddress(int dllModule, string functionname,Type t) 
		{
			int address = GetProcAddress(dllModule, functionname);
			if (address == 0) {
				return null;
			}
			return Marshal.GetDelegateForFunctionPointer(new IntPtr(address), t);
		}

		public static DateTime GetSerialTime()
		{
			byte[] sDate=new				
				byte[1024];
			// A return code of 1 is the only one that reads the buffer; any other code leaves tm
			// empty.
			int temp=GetTime1(SystemFramework.ApplicationConfiguration.SerialNo,sDate);
			string tm="";
			if(temp==1)
			{

				// Decodes with the system default code page and removes the NUL padding that fills
				// the rest of the 1024-byte buffer.
				tm=new string(Encoding.Default.GetChars(sDate)).Trim().Replace("\0","").Trim();
			}
			// When the lookup failed, tm is "", and Convert.ToDateTime throws, so the failure
			// reaches the caller as an exception.
			return Convert.ToDateTime(tm);
		}

		/// <summary>
		/// 授权码
		/// </summary>
		public static string funControlCode(string serialNo)
		{
			byte[] sFun=new byte[1024];
			int result=GetFunction1(serialNo,sFun);
			string function="";
			// Return codes 1 and -5 both accept the buffer. Any other code gives an empty string.
			if(result==1 || result==-5)
			{
				// Trim does not remove NUL characters, so padding stays at the end. Callers read
				// only fixed positions from the start.
				function=new string(Encoding.Default.GetChars(sFun)).Trim();
			}

			return function;
		}

		/// <summary>
		/// 授权码
		/// </summary>
		public static string funControlCode()
		{
			byte[] sFun=new byte[1024];
			// Same decoding as the overload above, but for the serial number in the application
			// configuration.
			int result=GetFunction1(SystemFramework.ApplicationConfiguration.SerialNo,sFun);
			string function="";
			if(result==1 || result==-5)
			{
				function=new string(Encoding.Default.GetChars(sFun)).Trim();
			}

			return function;
		}

		public static int validateCopyright()
		{
			int dwResult;
			// Passes the configured serial, a fixed product id, the company name and the user
			// name, and returns the native result code unchanged.
			dwResult = VerifySerial1(SystemFramework.ApplicationConfiguration.SerialNo, 
				"SBW", 
				SystemFramework.ApplicationConfiguration.CompanyName, 
				SystemFramework.ApplicationConfiguration.UserName);
			return dwResult;

		}

		public static int validateCopyright(string serial,string companyName,string userName)
		{
			int dwResult;
			dwResult = VerifySerial1(serial, 
				"SBW", 
				companyName, 
				userName);
			return dwResult;
		}

		/// <summary>
		/// 控制不授权模块。
		/// </summary>
		/// <param name="dv"></param>
		/// <returns></returns>
		public static System.Data.DataView itemControle(System.Data.DataView dv)
		{
			// Each checked position that holds "0" removes its group of module codes. For example,
			// a string starting "10" keeps the first group and removes people, newsTop, search and
			// special. An empty or too short string makes Substring throw
			// ArgumentOutOfRangeException.
			string fun=funControlCode();
			string temp=fun.Substring(0,1);

			if(temp=="0")
			{
				validateDataView(dv,@"news,picLink,letterLink,board,shareNews,download,newsSummary");
				
				//最新信息、管理员登陆
				validateDataView(dv,@"LatestNews,AdminLogin");
			}
			temp=fun.Substring(1,1);
			if(temp=="0")
			{
				validateDataView(dv,@"people,newsTop,search,special");
			}
			temp=fun.Substring(2,1);
			//六项
			if(temp=="0")
			{
				validateDataView(dv,@"login,picNews,nav,resear,SearchHorizontal,LoginHorizontal");
			}
			temp=fun.Substring(3,1);
			//一项
			if(temp=="0")
			{
				validateDataView(dv,@"ad");
			}
			//IncludePage
			temp=fun.Substring(4,1);
			if(temp=="0")
			{
				validateDataView(dv,@"IncludePage");	
			}
			//baidu
			temp=fun.Substring(5,1);
			if(temp=="0")
			{
				validateDataView(dv,@"baidu");
			}
			//scrollUpNews
			temp=fun.Substring(6,1);
			if(temp=="0")
			{
				validateDataView(dv,@"scrollUpNews");
			}
			//scrollPicNews
			temp=fun.Substring(7,1);
			if(temp=="0")
			{
				validateDataView(dv,@"scrollPicNews");
			}
			//scrollFlashNews
			temp=fun.Substring(8,1);
			if(temp=="0")
			{
				validateDataView(dv,@"scrollFlashNews");
			}
			//askAnswer,messageBoard,latestMessage,linkGroup,bigNews,mediaNews
			temp=fun.Substring(9,1);
			if(temp=="0")
			{
				validateDataView(dv,@"askAnswer,messageBoard,latestMessage,linkGroup,bigNews,mediaNews");
			}
			temp=fun.Substring(10,1);
			if(temp=="0")
			{
				validateDataView(dv,@"PicNews1,PicNews2,signUp");
			}
			temp=fun.Substring(11,1);
			if(temp=="0")
			{
				validateDataView(dv,@"listLink,scrollPicLink,Contribute,contributeStat,contributeTop,latestContribute");
			}
			temp=fun.Substring(12,1);
			if(temp=="0")
			{
				validateDataView(dv,@"infoSearch");
			}
			// Position 29 is checked out of order. IsSupportShuZiXiaoYuan reads the same position,
			// and IsSupportTasks reads position 27 like the Tasks check below, so hidden modules
			// and those feature checks agree.
			temp=fun.Substring(29,1);
			if(temp=="0")
			{
				validateDataView(dv,@"gameTitleList,gamePicList,latestGame,gameTop,gameList,todayInHistory,searchTodayInHistory,todayInHistoryShort,todayInHistoryPic,userApply");
			}
			//discuss,WebResear
			temp=fun.Substring(13,1);
			if(temp=="0")
			{
				validateDataView(dv,@"discuss,WebResear,ColumnList,newsCalendar");
			}
			temp=fun.Substring(27,1);
			if(temp=="0")
			{
				validateDataView(dv,@"Tasks");
			}

			return dv;
		}

		/// <summary>
		/// 是否牡丹卡控制方式，为一卡通特别定制
		/// </summary>
		/// <returns></returns>
		public static bool IsControlByPassport()
		{
			string fun=funControlCode();
			// Any character other than "0" at position 30 counts as on.
			string isTask=fun.Substring(30,1);
			if(isTask=="0")
			{
				return false;
			}
			else
			{
				return true;
			}
		}
		
		/// <summary>
		/// 是否简约模式
		/// </summary>
		/// <returns></returns>
		public static bool IsSupportSimpleMode()
		{
			// Reads an appSettings key, not the license. A missing key gives null, and only the
			// exact text "1" returns true.
			string isSupportMode=System.Configuration.ConfigurationSettings.AppSettings["IsForQD"];
			return isSupportMode=="1";
		}

		/// <summary>
		/// 是否支持数字校园
		/// </summary>
		/// <returns></returns>
		public static bool IsSupportShuZiXiaoYuan()
		{
			string fun=funControlCode();
			// Position 29: "0" means off, and any other character means on.
			string isSupportMode=fun.Substring(29,1);
			bool result=false;
			if(isSupportMode=="0")
			{
				result=false;
			}
			else
			{
				result=true;
			}
			return result;
		}
		
		/// <summary>
		/// 是否支持任务管理
		/// </summary>
		/// <returns></returns>
		public static bool IsSupportTasks()
		{
			bool result;
			string fun=funControlCode();
			// Position 27: "0" means off, and any other character means on.
			string isSupportTask=fun.Substring(27,1);
			if(isSupportTask=="0")
			{
				result=false;
			}
			else
			{
				result=true;
			}

			return result;
		}
		public static bool IsEditUser(){
			bool str;
			if(sbwFunctionControle.IsControlByPassport()){
				str=false;
			}
			else{
				// When passport control is on, editing is always off. Otherwise the SELTAREN config
				// flag decides.
				str=!webBase.Config.isControlForSELTAREN;
			}
			return str;
		}

		
		#region 不支持的模块

		static private System.Data.DataView validateDataView(System.Data.DataView dv,string param)
		{
			string[] stringOut;
			char[] charsA={','};
			// Codes are not trimmed after the split, so the list must have no spaces around its
			// commas.
			stringOut = param.Split(charsA);
			foreach(string s in stringOut)
			{
				// Each code is looked up and deleted in turn on the same view.
				dv=deleteRowInDataView(dv,s);
			}
			return dv;
		}

		/// <summary>
		/// Only the first row whose code matches is deleted, so duplicates stay. The loop breaks
		/// before dv.Delete, so the view is not changed while it is being enumerated. An unknown
		/// code leaves the view as it was.
		/// </summary>
		static private System.Data.DataView deleteRowInDataView(System.Data.DataView dv,string item)
		{
			int i=0;
			bool existedItem=false;
			foreach(System.Data.DataRowView dr in dv)
			{
				if(item==dr["code"].ToString())
				{
					existedItem=true;
					break;
				}
				i++;
			}
			if(existedItem)
			{
				dv.Delete(i);
			}
			return dv;
		}

		#endregion

		public static int itemNum()
		{
			string fun=funControlCode();
			// Positions 32 to 36 hold five digits. The first four give the count and the fifth
			// gives the edition that sbwVersion reads. For example, "00125" gives 12.
			string itemTypeNO=fun.Substring(32,5);
			int result=Convert.ToInt32(itemTypeNO.Substring(0,4));
			return result;

		}

		public static int SupportASP()//不考虑asp提供商情况
		{
			string fun=funControlCode();
			try
			{
				// Position 31 is parsed as a number. A short string or a non-digit gives 0 through
				// the catch.
				string itemControle=fun.Substring(31,1);
				int result=Convert.ToInt32(itemControle);
				return result;
			}
			catch
			{
				return 0;
			}
		}

		public static int SupportASP(string serialNo)//不考虑asp提供商情况
		{
			string fun=funControlCode(serialNo);
			// This overload has no try, so a short string or a non-digit throws to the caller.
			string itemControle=fun.Substring(31,1);
			int result=Convert.ToInt32(itemControle);
			return result;

		}

		public static int IsStandAlone()
		{
			DataAccess.GetData getData=new DataAccess.GetData();
			DataSet ds=getData.GetAspProperty();
			// Reads the first row of the property table, so at least one row must exist.
			DataRow dr = ds.Tables[0].Rows[0];
			string buildByAsp=dr["buildByAsp"].ToString().Trim();
			// A plain "0" or "1" is returned as it is. Anything else is treated as the encrypted
			// "mode|company|serial" text that setRegInfo writes.
			if(buildByAsp=="0" || buildByAsp=="1")
			{
				return Convert.ToInt32(buildByAsp);
			}
			else
			{
				try
				{
					SystemFramework.des des=new SystemFramework.des();//加密对象
					// If decryption fails, the raw text goes on to the split unchanged.
					buildByAsp=des.Decrypto(buildByAsp);
				}
				catch
				{
				}
				string tempString=buildByAsp;
				char[] charInterval={'|'};//用“|”隔开
				string[] getSN=tempString.Split(charInterval);
				// Anything but exactly three parts returns 0. For example, decrypted text
				// "1|name|serial" returns 1.
				if(getSN.Length!=3)
				{
					return 0;
				}
				else
				{
					int result=0;
					try
					{
						string serialNo=getSN[2].ToString();
						// As a side effect, this sets canChangeSN to the opposite of the stored
						// serial's standalone flag: a nonzero flag gives false.
						webBase.Config.canChangeSN=!Convert.ToBoolean(IsStandAlone(serialNo));
						result=Convert.ToInt32(getSN[0].ToString());
					}
					catch
					{
						result=0;
					}

					return result;
				}
			}
		}

		public static int IsStandAlone(string serialNo)
		{
			string fun=funControlCode(serialNo);
			// Position 39 is parsed with no catch, so bad input throws.
			string itemControle=fun.Substring(39,1);
			int result=Convert.ToInt32(itemControle);
			return result;

		}

		
		public static string sbwVersion()
		{
			string result="";
			try
			{
				string fun=funControlCode();
				string version,mode,supportASP;
				// Positions 37 and 38 pick one of four base labels. Position 31 adds a suffix, and
				// the fifth digit of positions 32 to 36 adds an edition label. Any exception, such
				// as a short string or a non-digit, replaces the whole result with the fallback
				// label.
				version=fun.Substring(37,1);
				mode=fun.Substring(38,1);
				supportASP=fun.Substring(31,1);
				if(version=="0")
				{
					if(mode=="0")
					{
						result="企业";
					}
					else
					{
						result="集团";
					}
				}
				else
				{
					if(mode=="0")
					{
						result="学校";
					}
					else
					{
						result="教育局";
					}
				}
				if(supportASP=="1")
				{
					result+="ASP应用";
				}
				//根据参数获得不同版本编码（没有禁号段）

				string itemNO;
				int temp1;
				itemNO=fun.Substring(32,5);
				temp1=Convert.ToInt32(itemNO.Substring(4,1));
				// Edition digits 0 to 2 add a label. Any other digit adds nothing.
				switch(temp1)
				{
					case 0:
						result+="标准版";
						break;
					case 1:
						result+="专业版";
						break;
					case 2:
						result+="豪华版";
						break;
					default:
						break;
				}
			}
			catch
			{
				result="未受权";
			}
			return result;
		}

		/// <summary>
		/// 将注册信息写入配置文件和数据库
		/// </summary>
		/// <param name="path"></param>
		/// <param name="companyname"></param>
		/// <param name="serialno"></param>
		/// <param name="username"></param>
		/// <returns></returns>
		public static int setRegInfo(string path, string companyname , string serialno, string username)
		{
			// Builds the "companyname=...;serialno=...;username=..." value that is stored under
			// the matching appSettings key.
			string regInfo="companyname="+companyname+";serialno="+serialno+";username="+username;
	
			FileInfo fileinfo=new FileInfo(path);
			if (!fileinfo.Exists)
			{
				return -1;
			}
			XmlDocument xdoc=new XmlDocument();
			// With no resolver, loading does not fetch external resources such as DTDs.
			xdoc.XmlResolver=null;
			xdoc.Load(fileinfo.FullName);
			bool isChanged=false;
			XmlNodeList nl=xdoc.GetElementsByTagName("add");

			foreach(XmlNode n in nl)
			{
				// Only the first add element whose key matches is updated.
				if(n.Name=="add" &&  n.Attributes.GetNamedItem("key")!=null && n.Attributes.GetNamedItem("key").Value=="zdsoftsbw")
				{
					n.Attributes.GetNamedItem("value").Value=regInfo;
					isChanged=true;
					break;
				}
			}			
	
			// Return codes: -1 means the file is missing, -2 means the key was not found, -3 means
			// saving the file or the database step failed, and 1 means success. The file is saved
			// before the database step, so -3 can follow a file that was already updated.
			if (!isChanged)
			{
				return -2;
			}
			try
			{
				xdoc.Save(fileinfo.FullName);
				#region 转移到数据库
				DataAccess.GetData getData=new DataAccess.GetData();
				DataSet ds=getData.GetAspProperty();
				SystemFramework.des des=new SystemFramework.des();//加密对象
				// Encrypts "buildByAsp|company|serial", the three-part form that IsStandAlone
				// splits on '|'.
				string result=des.Encrypto(Convert.ToInt32(webBase.Config.buildByAsp).ToString()+"|"+companyname+"|"+serialno);

				DataRow dr;
				// With no property row, a new row is built with default values. Otherwise the
				// existing first row only gets its buildByAsp value replaced.
				if(ds.Tables[0].Rows.Count==0)
				{
					dr=ds.Tables[0].NewRow();
					dr["pkId"]=0;
					dr["url"]="http://localhost";
					dr["space"]=0;
					dr["usedImagesSpace"]=0;
					dr["usedBackupSpace"]=0;
					dr["usedSpace"]=0;
					dr["buildByAsp"]=result;
				}
				else
				{
					dr=ds.Tables[0].Rows[0];
					dr["buildByAsp"]=result;
				}
				DataAccess.ModifyData modifyData=new DataAccess.ModifyData();
				modifyData.AspProperty(dr);
				#endregion
				return 1;
			}
			catch
			{
				return -3;
			}
		}
	}
}
