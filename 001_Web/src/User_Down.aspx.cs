/*
 * On first load, this page takes a folder and a file name from the first two query-string values.
 * It sends that file as an attachment only if it exists directly inside the site's Backup folder,
 * and then deletes it. If either value is missing, the page shows an alert instead of sending a
 * file.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text.RegularExpressions;
using web.User;
using System.IO;
using DataAccess;

public class User_Down : UserPageBase
{
    protected HtmlForm form1;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Only the initial request starts the download; postbacks do nothing.
        if (!IsPostBack)
        {
            if (FileName != string.Empty && Path != string.Empty)
            {
                downBackup(FileName, Path);
            }
            else {
                alert("传入的参数有误！");
            }
        }
        
    }

    private string Path
    {
        get
        {
            try
            {
                // The value is read by position, not by key, so the folder must come first in the
                // query string; with no values the indexer throws and the folder becomes empty.
                return Request.QueryString[0];
            }
            catch { return string.Empty; }
        }
    }

    private string FileName
    {
        get
        {
            try
            {
                // The file name must be the second query value; with fewer than two values it
                // becomes empty.
                return Request.QueryString[1];
            }
            catch { return string.Empty; }
        }
    }

    private void downBackup(string fileName,string filePath)
    {
       // The mapped path is accepted only if the file exists, the name has no slash or backslash,
       // and its parent folder matches the mapped Backup folder, ignoring case and trailing
       // separators.
       string path = Server.MapPath("~/" + filePath + "/" + fileName);
       
        
           //只发送导出目录 Backup 中的文件
           if (!File.Exists(path) || fileName.IndexOfAny(new char[] { '/', '\\' }) >= 0
               || !string.Equals(System.IO.Path.GetDirectoryName(path), Server.MapPath("~/Backup").TrimEnd('/', '\\'), StringComparison.OrdinalIgnoreCase)) {
               alert("文件不存在，请重新导出！");
                Response.Write("<script>window.close();</script>");
                return;
           }

            FileInfo file = new FileInfo(path);
        
            string extension = file.Extension; //文件后缀
            
            // This strips the extension text so only the base name is URL-encoded; for example,
            // "db.bak" gives "db", and the header gets "db" plus ".bak".
            string name = Regex.Replace(fileName, extension, string.Empty, RegexOptions.IgnoreCase);
           
            Response.Clear();
            Response.AppendHeader("Content-Disposition","attachment;filename="+ HttpUtility.UrlEncode(name) + extension);
            Response.AppendHeader("Content-Length",file.Length.ToString());
            Response.Charset = "gb2312";
            switch(extension)
	            {
	                 case ".mp3":
                        Response.ContentType = "audio/mpeg3";
                        break;
	                case ".mpeg":
                        Response.ContentType = "video/mpeg";
	                    break;
                    case ".jpg" :
                        Response.ContentType = "image/jpeg";
                        break;
                    case "........等等":
                        Response.ContentType = "....";
                        break;
                    default:
                        Response.ContentType = "application/octet-stream";
                        break;
	            }
            
            Response.TransmitFile(file.FullName);
            // Flushing sends the file before the deletion below, so each backup can be downloaded
            // once; a repeat request falls into the not-found branch.
            Response.Flush();
            //删除备份文件
            if (File.Exists(path)) {
               File.Delete(path);
            }
    }

}
