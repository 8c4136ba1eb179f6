/*
 * Downloads a shared backup package from the central site into the local Backup folder, reads the
 * privilio.ini entry inside the zip, and records the package in the local backup table. Page_Load
 * checks admin rights and the licence, builds a random zip name and downloads the file. It then
 * has getPrivilioInfo pull the ini text, and GetPrivilioInfoByLastLine and
 * GetPrivilioInfoForBackupType parse that text. Finally saveRow inserts a row unless
 * isExistingBackupName finds the name already taken. On a duplicate name, or an exception while
 * decrypting or saving, the downloaded file is deleted and the window is closed by script.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net;
using System.IO;
using webBase;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Checksums;
namespace web.Admin
{
    public class DownToServer : AdminPageBase
    {
        protected HtmlForm form1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Two checks run first: the base-class admin check, then the licence check in
            // authorization; after that, BackupAssign 0 means the admin lacks backup rights.
            authorizationAdmin();
            authorization();
            //判断是否拥有 数据库备份 权限
            if (BackupAssign == 0)
            {
                Response.Redirect("../exceedPowers .htm");
            }
            // The download runs only on the first request, so a postback does not fetch the
            // package again.
            if (!IsPostBack)
            {
                string downLink = "";//要下载备份包的连接
                string destLink = "";//要存储到本地磁盘上的绝对路径
                string zipName = buildZipName();
                // The download URL carries PkId, which is 0 when the query string has no usable
                // pkId.
                destLink = Server.MapPath("~/Backup/" + zipName);
                downLink = webBase.Config.shareNewsUrl + "/admin/ShareBackup/down.aspx?pkId=" + PkId;

                //文件下载后保存到成员单位的backup文件夹中
                WebClient webClient = new WebClient();
                //开始下载文件，并写入backup文件夹中
                webClient.DownloadFile(downLink, destLink);
                //本地服务器上的备份包所存放的路径
                string destDir = Server.MapPath(@"..\..\Backup");
                // The ini text is parsed before the try block; the last-line field decides between
                // the encrypted new format and the old one.
                string privilioInfo = getPrivilioInfo(zipName);
                //根据文件行数获取诺信云信息行
                string privilioInfoLastLine = GetPrivilioInfoByLastLine(privilioInfo);
                //获取备份类型  0代表数据备份 1代表模板备份
                int backupType = GetPrivilioInfoForBackupType(privilioInfo);
                try
                {
                    // A non-empty last-line payload marks a new-format package whose system info
                    // is encrypted.
                    if (privilioInfoLastLine.Trim() != string.Empty)//下载的备份文件是新版共享备份包类型
                    {
                        SystemFramework.des thisDes = new SystemFramework.des();
                        string strDesSysInfo = thisDes.Decrypto(privilioInfoLastLine);
                        // The decrypted fields come back by position: index 0 is the package name,
                        // 1 the remark and 2 the system flag, as read by saveRow.
                        string[] sysInfoArray = GetSysInfo(strDesSysInfo);
                        // The duplicate check uses the decrypted name, but saveRow stores the
                        // query-string Name as the row's name.
                        if (!isExistingBackupName(sysInfoArray[0]))
                        {
                            // pkId 0 is passed so the row is saved as a new record rather than
                            // tied to an existing one.
                            saveRow(0, sysInfoArray, zipName, backupType);
                        }
                        else
                        {
                            alert("共享模板包“" + HttpUtility.JavaScriptStringEncode(Name) + "”在本地服务器上已经存在！");
                            close();
                            File.Delete(destDir + "\\" + zipName);
                            return;
                        }
                    }
                    else//旧版
                    {
                        if (!isExistingBackupName(Name))
                        {
                            saveRow(0, Name, zipName, backupType);
                        }
                        else
                        {
                            alert("共享模板包“" + HttpUtility.JavaScriptStringEncode(Name) + "”在本地服务器上已经存在！");
                            close();
                            File.Delete(destDir + "\\" + zipName);
                            return;
                        }
                    }
                    // JavaScriptStringEncode keeps quotes or line breaks in Name from ending the
                    // script string early.
                    Response.Write("<script>alert('共享模板包“" + HttpUtility.JavaScriptStringEncode(Name) + "”已经下载到本地服务器上！\\r\\n您可以通过数据备份恢复进行数据恢复操作，恢复数据前请注意数据的备份！')</script>");
                    Response.Write("<script>window.close();</script>");
                }
                catch
                {
                    alert("获取到本地服务器失败，请直接下载后通过数据备份恢复上传！");
                    try
                    {
                        File.Delete(destDir + "\\" + zipName);
                    }
                    catch
                    {
                    }
                    close();
                }
            }
        }

        /// <summary>
        /// Only licence results -5 and 1 let the page go on quietly. Result -2 shows the expiry
        /// date and a cut-off 10 days later, then sends the user to login. For example, a serial
        /// time three days ago gives 3 days expired and a cut-off seven days from now. Any other
        /// result, an empty AdminName or an exception also sends the user to login.
        /// </summary>
        private void authorization()
        {

            try
            {

                string Re = AdminName;
                if (Re != "")
                {
                    int licensed = sbwFunctionControle.validateCopyright();
                    if ((licensed != -5) && (licensed != 1))
                    {
                        DateTime dtSerial = sbwFunctionControle.GetSerialTime();
                        TimeSpan ippspan = DateTime.Now - dtSerial;
                        int ippdays = ippspan.Days;
                        ippspan = new TimeSpan(10, 0, 0, 0, 0);
                        DateTime dtCantAccessHomepage = dtSerial + ippspan;
                        switch (licensed)
                        {
                            case (-2):
                                alert("序列号已过期，在过期10天以后将无法访问主页，请与浙大网络联系！\\n\\r" + "过期日期：" + dtSerial.ToString("yyyy-MM-dd") + "\\n\\r" + "主页无法访问日期：" + dtCantAccessHomepage.ToString("yyyy-MM-dd") + "\\n\\r" + "已过期天数：" + ippdays.ToString() + "天");
                                Response.Write("<script>location='../login.aspx'</script>");
                                Response.Flush();
                                break;
                            default:
                                Response.Write("<script>location='../login.aspx'</script>");
                                Response.Flush();
                                break;
                        }
                    }
                }
                else
                {
                    alert("对不起，您没有权限管理或还没有登录！");
                    Response.Write("<script>location='../login.aspx'</script>");
                    Response.Flush();
                }
            }
            catch
            {
                Response.Write("<script>location='login.aspx'</script>");
                Response.Flush();
            }
        }

        private string buildZipName()
        {
            // The stored file name is "privilio", then two random parts from ConvertString, then
            // the value built from "a.ascx".
            string zipName = webBase.ConvertString.FileName("a.ascx");
            zipName = "privilio" + webBase.ConvertString.RndFilename(20) + webBase.ConvertString.RndString(5) + zipName;
            return zipName;
        }

        /// <summary>
        /// pkid 要更新的db备份记录的pkid
        /// sys[1] 备注
        /// sys[2] 是否系统模板
        /// </summary>
        private void saveRow(int pkId, string[] sys, string filename,int type)
        {
            DataSet ds = new DataSet();
            DataAccess.GetData dataGet = new DataAccess.GetData();
            ds = dataGet.BackupInfoByPkId(pkId);
            DataRow dr = ds.Tables["table"].NewRow();
            dr["isSystem"] = sys[2];
            dr["name"] = Name;
            dr["pkId"] = pkId;
            dr["zipName"] = filename;
            dr["updateTime"] = DateTime.Now;
            dr["remark"] = sys[1];
            dr["type"] = type;
            DataAccess.ModifyData dataModify = new DataAccess.ModifyData();
            dataModify.BackupInfo(dr);
        }
        /// <summary>
        /// Used for old-format packages, which carry no encrypted info: the row is saved as
        /// non-system with a fixed remark.
        /// </summary>
        private void saveRow(int pkId, string name, string filename, int type)
        {
            DataSet ds = new DataSet();
            DataAccess.GetData dataGet = new DataAccess.GetData();
            ds = dataGet.BackupInfoByPkId(pkId);
            DataRow dr = ds.Tables["table"].NewRow();
            dr["isSystem"] = 0;
            dr["name"] = name;
            dr["pkId"] = pkId;
            dr["zipName"] = filename;
            dr["updateTime"] = DateTime.Now;
            dr["remark"] = "主站共享模板获取";
            dr["type"] = type;
            DataAccess.ModifyData dataModify = new DataAccess.ModifyData();
            dataModify.BackupInfo(dr);
        }

        /// <summary>
        /// 数据库是否已经存在相应备份名称的备份包
        /// </summary>
        /// <param name="backupName">数据库备份名称</param>
        /// <returns>bool 是/否</returns>
        private bool isExistingBackupName(string backupName)
        {
            // The stored names are trimmed and lower-cased, the argument only lower-cased, so the
            // match ignores case; the first match stops the scan.
            bool b = false;
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet ds = dataGet.BackupInfo();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                //如果重名
                if (dr["name"].ToString().Trim().ToLower() == backupName.ToLower())
                {
                    b = true;
                    break;
                }
            }
            return b;
        }

        /// <summary>
        /// 分解系统模板包的一些信息
        /// </summary>
        private string[] GetSysInfo(string sysString)
        {
            // The string is split on '@' and then each part on '='; only the values are returned,
            // in order. For example, "n=A@r=B@s=1" gives ["A","B","1"]. A part with no '=' throws
            // IndexOutOfRangeException, and a value that itself contains '=' is cut at that sign.
            string strInfo =sysString;
            string[] split = strInfo.Split('@');
            int count = split.Length;
            string[] key = new string[count];
            string[] value = new string[count];
            for (int i = 0; i < split.Length; i++)
            {
                string s = split[i];
                string[] s1 = s.Split('=');
                key[i] = s1[0];
                value[i] = s1[1];
            }
            return value;
        }

        /// <summary>
        /// 读取备份备份类型
        /// </summary>
        private int GetPrivilioInfoForBackupType(string privilioString)
        {
            // Type 1 is the default. The loop skips the last split element, which is empty when
            // the text ends with a newline. The first line whose key, with leading spaces trimmed,
            // is backupType decides the result: "数据备份" gives 0 and any other value gives 1.
            int type = 1;//1为模板备份
            string strInfo = privilioString;
            string[] split = strInfo.Split('\n');
            int count = split.Length;
            string[] key = new string[count];
            string[] value = new string[count];
            for (int i = 0; i < split.Length - 1; i++)
            {
                string s = split[i];
                string[] s1 = s.Split('=');
                key[i] = s1[0].TrimStart();
                value[i] = s1[1];
                if (key[i] == "backupType")
                {
                    if (value[i] == "数据备份")
                    {
                        type = 0;
                        break;
                    }
                    else
                    {
                        type = 1;
                        break;
                    }
                }
            }
            return type;
        }


        /// <summary>
        /// 获取诺信云信息的最后一行
        /// </summary>
        private string GetPrivilioInfoByLastLine(string privilioString)
        {
            string strInfo = privilioString;
            string[] split = strInfo.Split('\n');
            int length = split.Length;
            // length-2 picks the last real line, on the assumption that the text ends with '\n'
            // and so the final element is empty.
            string privilioInfoLastLine = split[length-2];
            // The line must start with "privilio"; the character at index 8 is skipped as a
            // separator. For example, "privilio=XYZ" gives the payload "XYZ". A line shorter than
            // 9 characters throws ArgumentOutOfRangeException.
            string prefix = privilioInfoLastLine.Substring(0,8);
            string suffix = privilioInfoLastLine.Substring(9, privilioInfoLastLine.Length - 9);
            // The fifth line's value names the package kind, and only the one kind tested below
            // yields a payload; every other kind returns an empty string.
            string s = split[4];
            string[] s1 = s.Split('=');
            string s2 = s1[1];//新媒体集群共享备份包 /浙大网络系统模板包
            if (s2 == "浙大网络系统模板包") 
            {
                if (prefix == "privilio" && suffix != string.Empty)
                {
                    return suffix;
                }
                else
                {
                    return string.Empty;
                }
            }
            else
            {
                return string.Empty;
            }
        }





        /// <summary>
        /// 从备份包中读取信息（elvotix）
        /// </summary>
        private string getPrivilioInfo(string fileName)
        {
            // The arguments are the zip path under Backup, a base directory and the entry name to
            // look for.
            string[] s = new string[3];
            s[0] = Server.MapPath(@"..\..\Backup\") + fileName;
            s[1] = Server.MapPath(@"..\");
            s[2] = "privilio.ini";
            return getPrivilioZipInfo(s);
        }
        private string getPrivilioZipInfo(string[] args)
        {
            // Entries are read in order as a stream. The first file entry whose file name is
            // privilio.ini, in any folder, is read to its end in 2048-byte chunks and decoded as
            // UTF-8.
            ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
            String basepath = Path.GetDirectoryName(args[1]);
            ZipEntry theEntry;
            string privilioDes = "";
            try
            {
                while ((theEntry = s.GetNextEntry()) != null)
                {
                    String destinationDir = basepath + "\\" + Path.GetDirectoryName(theEntry.Name);
                    if (!theEntry.IsDirectory)
                    {
                        string siteName = Path.GetFileName(theEntry.Name);
                        string siteDir = Path.GetDirectoryName(theEntry.Name);
                        if (siteName == args[2])
                        {
                            try
                            {

                                int size = 2048;
                                byte[] data = new byte[2048];
                                MemoryStream info = new MemoryStream();
                                while (true)
                                {
                                    size = s.Read(data, 0, data.Length);
                                    if (size > 0)
                                    {
                                        info.Write(data, 0, size);
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                                System.Text.Encoding utf8 = System.Text.Encoding.UTF8;
                                privilioDes=utf8.GetString(info.ToArray());
                                break;
                            }
                            catch
                            {
                                throw;
                            }
                        }
                    }
                }
                s.Close();
            }
            catch
            {
                s.Close();
            }
            // NUL and CR characters are removed so that splitting on '\n' gives lines without
            // '\r', and prefix and value comparisons match exactly.
            privilioDes = privilioDes.Replace("\0", "");
            privilioDes = privilioDes.Replace("\r", "");
            return privilioDes;
        }
        private int PkId
        {
            get
            {
                // A missing value converts to 0. Non-numeric or overflowing input throws, which is
                // caught here, and 0 is returned.
                try
                {
                    return Convert.ToInt32((Request.QueryString["pkId"]));
                }
                catch
                {
                    return 0;
                }
            }
        }
        private string Name
        {
            get
            {
                // This is null when the query string has no name.
                return Request.QueryString["name"];
            }
        }
    }
}
