/*
 * Serves a page for a logged-in user around one record, loaded by the pkId query value, showing
 * its title and HTML-encoded memo. The page also lets users listed on the record download its
 * shared file or upload their own file with the matching extension. Both button handlers re-read
 * the record through GXSFW and find the caller by comparing user names case-insensitively against
 * the record's Users list. A successful upload is saved in the record's folder under the user's
 * SchoolName, and that user's submit flag and time are stored with Update. Every reply is a small
 * HTML page whose script shows an alert and may close the window or go back.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.IO;
using web.User;

namespace web.Customize.GarneTia
{
    public class CymeVo : UserPageBase
    {
        protected HtmlForm form1;
        protected System.Web.UI.WebControls.Label GXTitle;
        protected System.Web.UI.WebControls.Label GXMemo;
        protected System.Web.UI.WebControls.Button DownloadFile;
        protected System.Web.UI.WebControls.FileUpload AddFile;
        protected System.Web.UI.WebControls.Button AddSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A UserId of zero or less counts as not logged in: the script sends the opener window
            // to the login page and closes this one, and Response.End stops the request.
            if (UserId <= 0)
            {
                Response.Write("<html><head><script>alert('请先登录');window.opener.location.href = '../../../user/login.aspx';window.close();</script></head></html>");
                Response.End();
                return;
            }
            DataAccess.Model.CymeVo sfw = this.GXSFW;
            // A record marked Over stops the page here, so the title and memo are not filled.
            if (sfw.IsOver == DataAccess.Model.CymeVoIsOver.Over)
            {
                Response.Write("<html><head><script>alert('已经结束!');window.close();</script></head></html>");
                Response.End();
                return;
            }
            GXTitle.Text = this.GXSFW.Title;
            // Memo is HTML-encoded before it goes into the Label, while Title is assigned as
            // stored.
            GXMemo.Text = Server.HtmlEncode(this.GXSFW.Memo);
        }
        /// <summary>
        /// Sends the file as an attachment, with a URL-encoded name and a Content-Length taken from
        /// the file size. Only ".doc" and ".xls" get their own content type, and the switch is
        /// case-sensitive, so ".DOC" gets application/octet-stream.
        /// </summary>
        private void Download(string filepath)
        {
            FileInfo file = new FileInfo(filepath);
            Response.Clear();
            Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(file.Name));
            Response.AppendHeader("Content-Length", file.Length.ToString());
            Response.Charset = "gb2312";

            switch (file.Extension)
            {
                case ".doc":
                    Response.ContentType = "application/msword";
                    break;
                case ".xls":
                    Response.ContentType = "application/msexcel";
                    break;
                default:
                    Response.ContentType = "application/octet-stream";
                    break;
            }
            Response.TransmitFile(file.FullName);
            Response.End();
            Response.Write("<script>window.close();</script>");
        }
        /// <summary>
        /// Reads pkId from the query string; a missing or non-numeric value leaves TryParse's
        /// result at 0.
        /// </summary>
        public int PKID
        {
            get
            {
                int id;
                int.TryParse(Request.QueryString["pkId"], out id);
                return id;
            }
        }
        /// <summary>
        /// Loads the record again on every read and returns null when PKID is not positive, so each
        /// handler holds its own copy.
        /// </summary>
        private DataAccess.Model.CymeVo GXSFW
        {
            get
            {
                DataAccess.Model.CymeVo sfw = null;
                int pkID = this.PKID;
                if (pkID > 0)
                {
                    sfw = DataAccess.Model.CymeVo.Get(pkID);
                }
                return sfw;
            }
        }
        protected void DownloadFile_Click(object sender, EventArgs e)
        {
            DataAccess.Model.CymeVo sfw = this.GXSFW;
            if (sfw != null)
            {
                foreach (DataAccess.Model.CymeVoUsers u in sfw.Users)
                {
                    // Both names are lowercased before comparing, and the first matching user ends
                    // the search.
                    if (u.UserName.ToLower() == UserName.ToLower())
                    {
                        // For example, ID 12, FileName "form" and FileExtension "doc" give the
                        // mapped images/CymeVo folder plus "12/form.doc".
                        string filepath = Server.MapPath("~/images/CymeVo/") + sfw.ID.ToString() + "/" + sfw.FileName + "." + sfw.FileExtension;
                        Download(filepath);
                        return;
                    }
                }
            }
            // Reached when the record is null or no entry in Users matches the caller.
            Response.Write("<html><head><script>alert('您无权下载此文件!');</script></head></html>");
        }
        protected void AddSave_Click(object sender, EventArgs e)
        {
            DataAccess.Model.CymeVo sfw = this.GXSFW;
            if (sfw != null)
            {
                foreach (DataAccess.Model.CymeVoUsers u in sfw.Users)
                {
                    if (u.UserName.ToLower() == this.UserName.ToLower())
                    {
                        string filePath = Server.MapPath("~/images/CymeVo/") + sfw.ID.ToString() + "/";
                        // The extension is the text after the last dot, lowercased, so
                        // "Report.DOC" gives "doc"; a name with no dot yields the whole name,
                        // because LastIndexOf returns -1 and Substring starts at 0.
                        string fileExtension = this.AddFile.FileName.Substring(this.AddFile.FileName.LastIndexOf('.') + 1).ToLower();
                        // The record's extension is lowercased too, so a difference in case alone
                        // does not reject the upload.
                        if (fileExtension == sfw.FileExtension.ToLower())
                        {
                            // The path depends only on the record ID and SchoolName, so a later
                            // upload for the same school targets the same file.
                            this.AddFile.SaveAs(filePath + u.SchoolName + "." + fileExtension);
                            u.IsSubmit = true;
                            u.SubmitTime = DateTime.Now;
                            // Saves the whole record, which carries this user's changed IsSubmit
                            // and SubmitTime.
                            DataAccess.Model.CymeVo.Update(sfw);
                            Response.Write("<html><head><script>alert('上传成功!');window.close();</script></head></html>");
                        }
                        else
                        {
                            // On a wrong extension nothing is saved and the script goes back one
                            // page.
                            Response.Write("<html><head><script>alert('文件格式不正确!');history.go(-1);</script></head></html>");
                        }
                        return;
                    }
                }
            }
            Response.Write("<html><head><script>alert('您无权上传文件!');</script></head></html>");
        }
    }

}
