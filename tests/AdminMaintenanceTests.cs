/*
 * Drives the site's administration pages end to end, mostly over HTTP and once in process through
 * PageSteps, covering backup, template and shared packages, closed pages, the database-log
 * password, remarks and registrations, navigation and static pages, editor uploads and the sign-up
 * field library. Most tests sign in through AdminSiteTests.SignIn, load a page with site.Get so
 * its hidden fields are in site.Html, and then post back with site.PostBack or the multipart
 * Upload helper. They read the outcome from the alert text or the returned HTML. Created data
 * carries 8001 or 8002 so assertions can find it, and files, rows and settings are put back in
 * finally blocks or in closing steps.
 */
using System;
using System.Configuration;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using DataAccess;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Backup packages, static and navigation pages, remote images, the editor's uploads and the
    /// network disk, registered services, contribution remarks, column associations, the sign-up field
    /// library and the database-log login.
    /// </summary>
    public class AdminMaintenanceTests
    {
        // a multipart post of the last page's form with one file, as a browser sends it
        internal static string Upload(Site site, string path, string fileField, string fileName, byte[] file, params string[] fields)
        {
            // The boundary has to be a string that does not occur inside the parts. Adding the
            // current ticks in hex makes each call's boundary different, and it is reused for
            // every part separator and in the Content-Type header.
            string boundary = "----8001" + DateTime.Now.Ticks.ToString("x");
            MemoryStream body = new MemoryStream();
            // The hidden inputs are read from the last page the session loaded. That is why every
            // caller does site.Get on the same page first; otherwise the post would carry another
            // page's state.
            var form = Site.HiddenFields(site.Html);
            // The extra fields are name/value pairs and override hidden inputs of the same name.
            // For ("uploadName", "备份8001", "upload", "上传"), the loop runs with i = 0 and i = 2.
            // The i + 1 bound drops a trailing name that has no value.
            for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            foreach (var field in form)
            {
                // Each text field becomes its own part. Values are written raw in UTF-8, which
                // lets Chinese names reach the server as they are.
                byte[] part = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field.Key + "\"\r\n\r\n" + field.Value + "\r\n");
                body.Write(part, 0, part.Length);
            }
            // The file part goes last and is sent as application/octet-stream, so the server gets
            // the bytes unchanged. The filename's extension is what the upload pages check.
            byte[] head = Encoding.UTF8.GetBytes("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName
                + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(head, 0, head.Length);
            body.Write(file, 0, file.Length);
            // The CRLF before the closing boundary ends the file's bytes, and the trailing "--"
            // marks the end of the body.
            byte[] end = Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");
            body.Write(end, 0, end.Length);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Site.Url(path));
            // Sharing the session's cookie container sends the post as the signed-in user and
            // keeps any cookies the answer sets.
            request.CookieContainer = site.Cookies;
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            byte[] data = body.ToArray();
            // The whole body is built in memory first and then written in one go to the request
            // stream.
            using (Stream stream = request.GetRequestStream()) stream.Write(data, 0, data.Length);
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // The answer replaces site.Html, so a later HiddenFields or PostBack call works on
                // the page that answered the upload.
                site.Html = reader.ReadToEnd();
                return site.Html;
            }
        }

        // a package as Admin/Backup/operate.aspx makes one: privilio.ini (sn, versionId, the unit's
        // information, the backup type) and the tables' XML under Images/DataBase; with privilio, a
        // system template package as operateSys.aspx makes one (its unit, no type, the encrypted last line); the
        // unit's columns filled to their 100 characters, so the file is longer than one read of 2048 bytes
        static byte[] Package(string name, string privilio = null)
        {
            // The archive is built entirely in memory. Its bytes are returned so that a test can
            // upload them and later compare the download with them.
            MemoryStream zip = new MemoryStream();
            ZipOutputStream s = new ZipOutputStream(zip);
            s.PutNextEntry(new ZipEntry("Images/privilio.ini"));
            string unit = "";
            // Six unit columns of 100 three-byte UTF-8 characters each give 1800 bytes. With the
            // 300-byte siteName line, the ini is past 2048 bytes before the other lines are even
            // counted.
            foreach (string column in new string[] { "unitAddress", "Phone", "mailName", "mail", "copyright", "version" }) unit += column + "=" + new string('长', 100) + "\r\n";
            // A backup package gets the local unit name, the padded unit lines and a backupType
            // line. A template package gets the template unit name and the unit lines without a
            // backupType. Both carry the package name and a creation time, and a template also
            // gets its privilio string encrypted with des. A name that contains CRLF splits the
            // name line in two.
            byte[] ini = Encoding.UTF8.GetBytes("sn=galvador\r\nversionId=v1.0\r\nsiteName=" + new string('网', 100) + "\r\nsiteUrl=http://localhost/\r\nunitName="
                + (privilio == null ? "本机测试单位\r\n" + unit + "backupType=数据备份" : "浙大网络系统模板包\r\n" + unit.TrimEnd()) + "\r\n创建压缩包名称=" + name + "\r\n压缩包创建时间=2026-12-13 10:00:00\r\n"
                + (privilio == null ? "" : "privilio=" + new SystemFramework.des().Encrypto(privilio) + "\r\n"));
            s.Write(ini, 0, ini.Length);
            // A table file with an empty NewDataSet gives the package its Images/DataBase part
            // without any rows.
            s.PutNextEntry(new ZipEntry("Images/DataBase/DynamicTable.xml"));
            byte[] xml = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" standalone=\"yes\"?>\r\n<NewDataSet />\r\n");
            s.Write(xml, 0, xml.Length);
            // Finish writes the zip's central directory, which the bytes need in order to open as
            // an archive. ToArray still works on a MemoryStream after it is closed.
            s.Finish();
            s.Close();
            return zip.ToArray();
        }

        static string Alert(string html)
        {
            return AdminSiteTests.Alert(html);
        }

        [Fact]
        public void BackupPackageIsUploadedListedRemarkedDownloadedAndDeleted()
        {
            Site site = AdminSiteTests.SignIn();
            byte[] package = Package("备份8001");
            site.Get("Admin/Backup/operate.aspx");
            // A well-formed backup package is accepted, and 备份8001 becomes its listed name.
            Assert.Equal("上传备份文件成功！", Alert(Upload(site, "Admin/Backup/operate.aspx", "uploadfile", "b.zip", package, "uploadName", "备份8001", "upload", "上传")));
            site.Get("Admin/Backup/operate.aspx");
            // Bytes that are not a zip at all get the damaged-package alert.
            Assert.Equal("此数据包不是ZDSoft网站生成系统备份数据包或者数据包已经损坏！",
                Alert(Upload(site, "Admin/Backup/operate.aspx", "uploadfile", "c.zip", Encoding.ASCII.GetBytes("not a zip"), "uploadName", "坏包8001", "upload", "上传")));
            site.Get("Admin/Backup/operate.aspx");
            // A package whose name line is broken by a line break gets the same alert as a
            // non-zip.
            Assert.Equal("此数据包不是ZDSoft网站生成系统备份数据包或者数据包已经损坏！",
                Alert(Upload(site, "Admin/Backup/operate.aspx", "uploadfile", "e.zip", Package("断行8001\r\n第二行"), "uploadName", "断行8001", "upload", "上传")));

            // from a URL on this machine: the network disk's stand-in serves the package
            MemoryStream post = new MemoryStream();
            // A hand-built multipart body with a fixed boundary, x8001, that has only the file
            // part and no page fields.
            byte[] head = Encoding.UTF8.GetBytes("--x8001\r\nContent-Disposition: form-data; name=\"fileItems\"; filename=\"p8001.zip\"\r\n\r\n");
            byte[] end = Encoding.UTF8.GetBytes("\r\n--x8001--\r\n");
            post.Write(head, 0, head.Length);
            post.Write(package, 0, package.Length);
            post.Write(end, 0, end.Length);
            WebClient disk = new WebClient();
            disk.Headers.Add("Content-Type", "multipart/form-data; boundary=x8001");
            // The network disk's answer, trimmed, is taken as the address of the stored package
            // and posted back as the url field.
            string stored = Encoding.UTF8.GetString(disk.UploadData(ConfigurationManager.AppSettings["NetDiskUploadUrl"], post.ToArray())).Trim();
            site.Get("Admin/Backup/operate.aspx");
            Assert.Equal("远程上传备份文件成功！", Alert(site.PostBack("Admin/Backup/operate.aspx", "urlName", "远程8001", "url", stored, "downLoad", "远程上传")));
            // An "x" after the stored address points at nothing, so the remote upload has to fail.
            Assert.Equal("远程上传备份文件失败！", Alert(site.PostBack("Admin/Backup/operate.aspx", "urlName", "远程缺8001", "url", stored + "x", "downLoad", "远程上传")));

            site.Get("Admin/Backup/operate.aspx");
            // The package id is read from the list row whose name cell is 备份8001. It is needed by
            // the info, remark, download and delete pages.
            int pkId = Convert.ToInt32(Regex.Match(site.Html, "<td>(\\d+)</td><td[^>]*>备份8001</td>").Groups[1].Value);
            Assert.Contains("<td title=\"远程8001\">远程8001</td>", site.Html);
            Assert.Contains("创建压缩包名称=备份8001", site.Get("Admin/Backup/showInfo.aspx?pkId=" + pkId));
            site.Get("Admin/Backup/ShowRemark.aspx?pkId=" + pkId + "&edit=true");
            Assert.Contains("添加说明成功", site.PostBack("Admin/Backup/ShowRemark.aspx?pkId=" + pkId + "&edit=true", "RemarkTextBox", "说明8001", "UpdateButton", "保存"));
            Assert.Contains("说明8001", site.Get("Admin/Backup/ShowRemark.aspx?pkId=" + pkId));
            // A fresh Site has no cookies, so these pages must send it to exceedPowers without
            // showing any of the package's details.
            foreach (string page in new string[] { "ShowRemark.aspx?pkId=" + pkId + "&edit=true", "showInfo.aspx?pkId=" + pkId })
            {
                Site visitor = new Site();
                Assert.DoesNotContain("8001", visitor.Get("Admin/Backup/" + page));
                Assert.Contains("exceedPowers", visitor.Reached.AbsolutePath);
            }
            // The download has to return the uploaded bytes exactly, which proves the package is
            // stored unchanged.
            Assert.Equal(package, site.GetBytes("Admin/Backup/down.aspx?pkId=" + pkId));

            foreach (string name in new string[] { "备份8001", "远程8001" })
            {
                site.Get("Admin/Backup/operate.aspx");
                // Target finds the postback target of the row's "dell" control. Posting that
                // target as __EVENTTARGET fires its click, which deletes the package.
                site.PostBack("Admin/Backup/operate.aspx", "__EVENTTARGET", AdminSiteTests.Target(site.Html, name, "dell"), "__EVENTARGUMENT", "");
                Assert.DoesNotContain(name, site.Html);
            }
        }

        // a system template package, uploaded on the backup page, is listed and edited on its own page
        [Fact]
        public void SystemTemplatePackageIsUploadedListedAndEdited()
        {
            Site site = AdminSiteTests.SignIn();
            site.Get("Admin/Backup/operate.aspx");
            // uploadName is left empty, so the name, info and system value come from the privilio
            // string, whose fields are separated by @.
            Assert.Equal("上传备份文件成功！", Alert(Upload(site, "Admin/Backup/operate.aspx", "uploadfile", "s.zip",
                Package("模板8001", "name=模板8001@info=说明8001@system=2"), "uploadName", "", "upload", "上传")));
            site.Get("Admin/Backup/operateSys.aspx");
            site.PostBack("Admin/Backup/operateSys.aspx", "__EVENTTARGET", AdminSiteTests.Target(site.Html, "模板8001", "EditLinkButton"), "__EVENTARGUMENT", "");
            Assert.Contains("value=\"说明8001\"", site.Html);
            // The selected option 2 shows that the system=2 value from the package was read back
            // into the edit form.
            Assert.Contains("<option selected=\"selected\" value=\"2\">", site.Html);
            Assert.Equal("修改成功!", Alert(site.PostBack("Admin/Backup/operateSys.aspx", "bannerName", "模板8002", "InfoTextBox", "说明8002", "EditButton", "修改")));
            site.Get("Admin/Backup/operateSys.aspx");
            Assert.Contains("<td title=\"模板8002\">模板8002</td>", site.Html);
            Assert.Contains("说明8002</span>", site.Html);
            // the administrator may not delete a system package on this page
            DataRow row = new GetData().BackupInfo().Tables[0].Select("name='模板8002'")[0];
            new DeleteData().BackupInfo(Convert.ToInt32(row["pkId"]));
            File.Delete(Path.Combine(AdminSiteTests.SiteFolder(), "Backup", row["zipName"].ToString()));
        }

        [Fact]
        public void SharedPackageIsFetchedFromTheMainSiteOnce()
        {
            // the main site's stand-in shares the packages put in .run/sharebackup
            string file = Path.Combine(AdminSiteTests.SiteFolder(), "..", "..", ".run", "sharebackup", "p8001.zip");
            // The package is written where the shared list reads it; the finally block removes it
            // even if an assertion fails.
            File.WriteAllBytes(file, Package("共享8001"));
            try
            {
                Site site = AdminSiteTests.SignIn();
                // the list read three times: each reading gives its connection to the main site back (Mono
                // keeps two a host), else the fetch waits for one
                string list = "";
                for (int i = 0; i < 3; i++) list = WebUtility.HtmlDecode(site.Get("Admin/Backup/ShareBackup.aspx"));
                // HtmlDecode turns escaped characters back so the regex can match the link to
                // DownToServer.aspx next to the package's name.
                string link = "Admin/Backup/" + Regex.Match(list, "href=\"(DownToServer.aspx[^\"]*)\"[^>]*>共享8001<").Groups[1].Value;
                // The first fetch copies the package to the local server; the second has to report
                // that it already exists.
                Assert.Contains("alert('共享模板包“共享8001”已经下载到本地服务器上！", site.Get(link));
                Assert.Equal("共享模板包“共享8001”在本地服务器上已经存在！", Alert(site.Get(link)));
                site.Get("Admin/Backup/operate.aspx");
                Assert.Contains("<td title=\"共享8001\">共享8001</td>", site.Html);
                // The fetched package is listed on the backup page like an uploaded one and is
                // deleted the same way.
                site.PostBack("Admin/Backup/operate.aspx", "__EVENTTARGET", AdminSiteTests.Target(site.Html, "共享8001", "dell"), "__EVENTARGUMENT", "");
                Assert.DoesNotContain("共享8001", site.Html);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void PagesTheLicenceOrTheirCodeCloseStayClosed()
        {
            Site site = AdminSiteTests.SignIn();
            // the super administrator's gate reads the licence's date, which the refusing stand-in leaves empty
            foreach (string page in new string[] { "Admin/generate.aspx", "Admin/manageRegService.aspx", "Admin/contributePostil.aspx" })
            {
                site.Get(page);
                // All three pages land on the exceedPowers page inside the Admin folder; the %20
                // is the encoded space in that file name.
                Assert.Equal("/Admin/exceedPowers%20.htm", site.Reached.AbsolutePath);
            }
            site.Get("Admin/sqlLogin.aspx");
            // sqlLogin.aspx sends the user to the exceedPowers page at the site root, not the one
            // in Admin.
            Assert.Equal("/exceedPowers%20.htm", site.Reached.AbsolutePath);
            // the remote-image dialog sends every request to the home page first
            site.Get("Admin/GetRemoteFiles.aspx");
            Assert.Equal("/index.aspx", site.Reached.AbsolutePath);
        }

        [Fact]
        public void DatabaseLogPasswordChangedIsTheOneItsLoginTakes()
        {
            // Changing the password rewrites this file. Its bytes are kept here and written back
            // in finally so that later runs start from the first password.
            string file = Path.Combine(AdminSiteTests.SiteFolder(), "Admin", "sqlLoginInfo.dll");
            byte[] before = File.ReadAllBytes(file);
            try
            {
                // PageSteps.Run runs the steps below with "sql7001" as PageSteps.Argument, and the
                // session value they store has to be "caldero".
                Assert.Equal("caldero", PageSteps.Run(ChangeDatabaseLogPassword, "sql7001"));
            }
            finally
            {
                File.WriteAllBytes(file, before);
            }
        }

        // Admin/changePWD.aspx's save from the first password, then Admin/sqlLogin.aspx's login with the new one
        static void ChangeDatabaseLogPassword()
        {
            // The change page is driven in process: its text boxes are replaced by ones holding
            // the old and new password, and then its save handler is called.
            web.Admin.changePwd change = PageSteps.Page<web.Admin.changePwd>("Admin/changePWD.aspx", "", true);
            PageSteps.Set(change, "txtOldPwd", new System.Web.UI.WebControls.TextBox { Text = "PASSWORD_PLACEHOLDER" });
            PageSteps.Set(change, "txtNewPwd", new System.Web.UI.WebControls.TextBox { Text = PageSteps.Argument });
            PageSteps.Click(change, "btnSave_Click");
            // The login then uses the new password, so it can only succeed if the save really
            // changed it.
            web.Admin.sqlLogin login = PageSteps.Page<web.Admin.sqlLogin>("Admin/sqlLogin.aspx", "", true);
            PageSteps.Set(login, "txtUserName", new System.Web.UI.WebControls.TextBox { Text = "calderoSqlAdmin" });
            PageSteps.Set(login, "txtPassword", new System.Web.UI.WebControls.TextBox { Text = PageSteps.Argument });
            PageSteps.Click(login, "btnLogin_Click");
            // The login's session value becomes PageSteps.Result, which the test compares.
            PageSteps.Result = (string)System.Web.HttpContext.Current.Session["sqlLogin"];
        }

        [Fact]
        public void RemarksAndRegistrationsTheirClosedPagesKeepAreStored()
        {
            // NewRow on the result for pkId 0 gives a row with the table's columns. The saved row
            // is then looked up by its title to learn its real id.
            DataRow remark = new GetData().GetContributePostilByPkId(0).Tables["table"].NewRow();
            remark["pkId"] = 0; remark["title"] = "补充来源8001"; remark["content"] = "请补充来源"; remark["isSystem"] = 0;
            new ModifyData().ContributePostil(remark);
            DataRow saved = new GetData().GetAllContributePostil().Tables["table"].Select("title='补充来源8001'")[0];
            new DeleteData().ContributePostil(Convert.ToInt32(saved["pkId"]));

            DataRow service = new GetData().GetRegServiceListByPkId(0).Tables[0].NewRow();
            service["pkId"] = 0; service["serviceId"] = 1; service["regServiceCode"] = "code8001"; service["isAllowService"] = 0;
            service["regTime"] = DateTime.Now; service["auditTime"] = DateTime.Now;
            new ModifyData().RegServiceList(service);
            DataRow registered = new GetData().GetRegServiceList().Tables[0].Select("regServiceCode='code8001'")[0];
            int pkId = Convert.ToInt32(registered["pkId"]);
            // The row read back by its real id is edited and saved through the same ModifyData
            // call, and the read that follows checks that isAllowService is now 1.
            DataRow approve = new GetData().GetRegServiceListByPkId(pkId).Tables["table"].Rows[0];
            approve["isAllowService"] = 1;
            new ModifyData().RegServiceList(approve);
            Assert.Equal(1, Convert.ToInt32(new GetData().GetRegServiceListByPkId(pkId).Tables[0].Rows[0]["isAllowService"]));
            new DeleteData().RegServiceList(pkId);
            // Once the row is deleted, reading it by id returns no rows.
            Assert.Equal(0, new GetData().GetRegServiceListByPkId(pkId).Tables[0].Rows.Count);
        }

        [Fact]
        public void NavigationPageIsWrittenOnlyAsHtm()
        {
            string file = Path.Combine(AdminSiteTests.SiteFolder(), "images", "nav8001.htm");
            Site site = AdminSiteTests.SignIn();
            try
            {
                // The query string is the file name, so the page writes images/nav8001.htm.
                site.Get("Admin/creatNavigation_.aspx?nav8001.htm");
                site.PostBack("Admin/creatNavigation_.aspx?nav8001.htm", "title", "欢迎8001", "time", "0", "content1", "<h1>欢迎8001</h1>", "save", "保存");
                // The page is read as UTF-16, the encoding it is written in.
                string page = File.ReadAllText(file, Encoding.Unicode);
                Assert.Contains("<title>欢迎8001</title>", page);
                Assert.Contains("content=\"6;URL=http://127.0.0.1:", page);     // a time under 1 becomes 6
                Assert.Contains("<h1>欢迎8001</h1>", page);
                // Opening the page again shows the saved content in an input value, with its <
                // escaped.
                Assert.Contains("value=\"&lt;h1>欢迎8001&lt;/h1>\"", site.Get("Admin/creatNavigation_.aspx?nav8001.htm"));

                site.Get("Admin/creatNavigation_.aspx?nav8001.txt");
                // A .txt name is refused, so the page writes only .htm or .html files.
                Assert.Equal("只能输入扩展名为htm或者html的文件名！", Alert(site.PostBack("Admin/creatNavigation_.aspx?nav8001.txt", "title", "x", "content1", "x", "save", "保存")));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void ChannelIsWrittenAsAStaticPage()
        {
            // GenerateDefault.aspx shows the channel (behind the licence's script); its page script puts the
            // page as shown into GaldazaHidden, and Button1 writes it between generate/generatehead.txt and generatebottom.txt;
            // only for the administrator that Admin/generate.aspx lets in
            string file = Path.Combine(AdminSiteTests.SiteFolder(), "static8001.htm");
            Site site = AdminSiteTests.SignIn();
            string url = "GenerateDefault.aspx?pkId=1&filename=static8001";
            // The body is taken as the administrator sees it. It is posted back as GaldazaHidden,
            // as the page's script would do.
            string body = Regex.Match(site.Get(url), "<body>(.*)</body>", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("<title>本机测试单位－首页</title>", site.Html);
            try
            {
                Site visitor = new Site();
                visitor.Get(url);
                // The visitor has no session, so its post must write nothing, which the check on
                // the next line proves.
                visitor.PostBack(url, "GaldazaHidden", body, "Button1", "生成");
                Assert.False(File.Exists(file));
                site.PostBack(url, "GaldazaHidden", body, "Button1", "生成");
                // The written file is fetched by a fresh Site, which shows that it is served as a
                // plain page.
                string page = new Site().Get("static8001.htm");
                Assert.StartsWith("<html>", page);
                Assert.Contains("<p>版权所有　本机测试单位</p>", page);
                Assert.Contains("name=\"Button1\" style=\"display:none\"", page);
                Assert.EndsWith("</body>\n</html>\n", page);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void EditorUploadDrawsTheWatermark()
        {
            // switched on by the upload settings (read at the administrator's sign-in), which the
            // upload form takes into its watermarkUseMode
            string folder = Path.Combine(AdminSiteTests.SiteFolder(), "images", "uploadfiles");
            // The first row of the upload settings is changed to watermark text W8001 with mode 1.
            // The old text is kept so the finally block can restore it.
            DataRow upload = new GetData().UploadFilesProperty().Tables["table"].Rows[0];
            string text = upload["watermarkText"].ToString();
            upload["watermarkText"] = "W8001";
            upload["watermarkUseMode"] = 1;
            new ModifyData().uploadFilesProperty(upload);
            MemoryStream png = new MemoryStream();
            // A plain gray 200×100 image, so any pixel that is not gray after the upload is
            // counted as watermark.
            using (Bitmap gray = new Bitmap(200, 100))
            {
                using (Graphics g = Graphics.FromImage(gray)) g.Clear(Color.Gray);
                gray.Save(png, ImageFormat.Png);
            }
            string name = "";
            try
            {
                Site site = AdminSiteTests.SignIn();
                string url = "Admin/Upload.aspx?type=IMAGE&directory=uploadfiles&position=&fileId=0&uploadType=";
                site.Get(url);
                // The saved file name is read from the parent.UploadSaved call in the upload's
                // answer.
                name = Regex.Match(Upload(site, url, "uploadfile", "w8001.png", png.ToArray()), "parent.UploadSaved\\('([^']*)'\\)").Groups[1].Value;
                Assert.EndsWith("_new.PNG", name);
                int marked = 0;
                using (Bitmap saved = new Bitmap(Path.Combine(folder, name)))
                    for (int x = 0; x < saved.Width; x++)
                        for (int y = 0; y < saved.Height; y++)
                            if (saved.GetPixel(x, y).ToArgb() != Color.Gray.ToArgb()) marked++;
                // More than 50 changed pixels out of 20000 shows that text was drawn on the image.
                Assert.True(marked > 50);
            }
            finally
            {
                upload["watermarkText"] = text;
                upload["watermarkUseMode"] = 0;
                new ModifyData().uploadFilesProperty(upload);
                // Signing in again makes the site read the upload settings again, now with the
                // watermark switched off.
                AdminSiteTests.SignIn();
                if (name != "") File.Delete(Path.Combine(folder, name));
            }
        }

        [Fact]
        public void EditorUploadKeepsAllowedTypesAndCopiesToTheNetworkDisk()
        {
            string folder = Path.Combine(AdminSiteTests.SiteFolder(), "images", "uploadfiles");
            // The bytes of a font file are used as the upload, so acceptance is decided by the
            // file name's extension and not by the content.
            byte[] picture = File.ReadAllBytes(Path.Combine(AdminSiteTests.SiteFolder(), "Admin", "font", "OLORT.TTF"));
            Site site = AdminSiteTests.SignIn();
            string url = "Admin/Upload.aspx?type=IMAGE&directory=uploadfiles&position=&fileId=0&uploadType=";
            site.Get(url);
            Assert.Contains("支持的格式有（gif|jpg|jpeg|png|bmp）", Alert(Upload(site, url, "uploadfile", "a.ttf", picture)));
            // A directory of ../up8001 would leave the uploads folder, so the page refuses the
            // path.
            site.Get(url.Replace("uploadfiles", "../up8001"));
            Assert.Equal("上传路径非法!", Alert(Upload(site, url.Replace("uploadfiles", "../up8001"), "uploadfile", "a.gif", picture)));
            Site visitor = new Site();
            visitor.Get(url);
            Assert.Contains("exceedPowers", visitor.Reached.AbsolutePath);

            site.Get(url);
            // With isSynch true, the upload is also copied to the network disk.
            string html = Upload(site, url, "uploadfile", "a8001.gif", picture, "isSynch", "true");
            string name = Regex.Match(html, "parent.UploadSaved\\('([^']*)'\\)").Groups[1].Value;
            try
            {
                Assert.Equal(picture, File.ReadAllBytes(Path.Combine(folder, name)));
                // the network disk's copy comes back into the uploads
                // the disk keeps it under the site's application id (SSOConfig.xml) and the account (none here)
                DataSet sso = new DataSet();
                sso.ReadXml(Path.Combine(AdminSiteTests.SiteFolder(), "SELTARENLogin", "SSOConfig.xml"));
                // The copy's address is built from the upload address by replacing /upload with
                // /files/, the appId and 0, and then adding the saved name.
                string copy = ConfigurationManager.AppSettings["NetDiskUploadUrl"].Replace("/upload", "/files/" + sso.Tables[0].Rows[0]["appId"] + "/0/") + name;
                html = new Site().Get("Editor/Dialog/netDisk.aspx?upload=true&fileName=b.gif&fileUri=" + Uri.EscapeDataString(copy));
                string pulled = Regex.Match(html, "parent.UploadSaved\\('([^']*)'\\)").Groups[1].Value;
                // The file pulled back from the disk must match the original bytes; it is removed
                // right after the check.
                Assert.Equal(picture, File.ReadAllBytes(Path.Combine(folder, pulled)));
                File.Delete(Path.Combine(folder, pulled));
            }
            finally
            {
                File.Delete(Path.Combine(folder, name));
            }
        }

        [Fact]
        public void SignUpFieldLibraryChecksNamesAndTypes()
        {
            Site site = AdminSiteTests.SignIn();
            site.Get("Admin/ManageSignUpField.aspx");
            // Name/value pairs for the add form: index 1 is the field name and index 3 the type.
            // Later steps change only those two.
            string[] field = { "txtName", "XueHao8001", "ddlType", "varchar", "txtSize", "20", "ddlAllowNull", "0", "ddlIsOnly", "1",
                "txtShowName", "学号", "ddlShowType", "下拉框", "txtShowValue", "一年级|二年级", "add", "添 加" };
            site.PostBack("Admin/ManageSignUpField.aspx", field);
            // Posting the same form again has to be refused as a duplicate name.
            Assert.Equal("名称为“XueHao8001”的字段名已经存在，请重新命名！", Alert(site.PostBack("Admin/ManageSignUpField.aspx", field)));
            field[1] = "8001XueHao";
            // A name that starts with a digit breaks the naming rule.
            Assert.Equal("字段名称仅允许包含字母(包括中文)和数字，且必须以字母开头！", Alert(site.PostBack("Admin/ManageSignUpField.aspx", field)));
            field[1] = "KeCheng8001"; field[3] = "int";
            // A dropdown with an int type is refused, because dropdown fields must be text.
            Assert.Equal("当显示类型为“下拉框”时，字段类型必须为“文本型”", Alert(site.PostBack("Admin/ManageSignUpField.aspx", field)));

            int pkId = Convert.ToInt32(Regex.Match(site.Html, "<td>(\\d+)</td><td>XueHao8001</td>").Groups[1].Value);
            Assert.Contains("一年级|二年级", site.Get("Admin/FieldView.aspx?PkId=" + pkId));
            // an edit left open, the page opened again: 添 加 adds the new field beside the old one
            site.Get("Admin/ManageSignUpField.aspx");
            site.PostBack("Admin/ManageSignUpField.aspx", "__EVENTTARGET", AdminSiteTests.Target(site.Html, "XueHao8001", "btnEdit"), "__EVENTARGUMENT", "");
            site.Get("Admin/ManageSignUpField.aspx");
            field[3] = "varchar";
            // field[1] is still KeCheng8001 from the earlier step, so this adds KeCheng8001. The
            // list must still show XueHao8001, which proves the open edit did not turn the add
            // into an update.
            Assert.Contains("XueHao8001", site.PostBack("Admin/ManageSignUpField.aspx", field));
            foreach (string name in new[] { "XueHao8001", "KeCheng8001" })
            {
                site.Get("Admin/ManageSignUpField.aspx");
                site.PostBack("Admin/ManageSignUpField.aspx", "__EVENTTARGET", AdminSiteTests.Target(site.Html, name, "btnDel"), "__EVENTARGUMENT", "");
            }
            Assert.DoesNotContain("XueHao8001", site.Get("Admin/ManageSignUpField.aspx"));
        }

        [Fact]
        public void ColumnAssociationsAreSavedFromTheirDialogs()
        {
            Site site = AdminSiteTests.SignIn();
            // menu 8001 stands for a LatestImageNews or contribution column placed on a page
            site.Get("Admin/selectImageNewsBigClassItem.aspx?menuId=8001");
            Assert.Contains("<option value=\"2002\">图片新闻栏目</option>", site.Html);
            // d_name and d_value are comma lists in the same order, so this saves two columns,
            // 2002 and 2017.
            Assert.Contains("操作成功！", site.PostBack("Admin/selectImageNewsBigClassItem.aspx?menuId=8001", "d_name", "图片新闻栏目,幻灯新闻栏目", "d_value", "2002,2017"));
            site.Get("Admin/selectImageNewsBigClassItem.aspx?menuId=8001");
            // Saving again with only 2017 replaces the earlier choice, so exactly one association
            // has to remain.
            site.PostBack("Admin/selectImageNewsBigClassItem.aspx?menuId=8001", "d_name", "幻灯新闻栏目", "d_value", "2017");
            DataTable kept = new GetData().BigClassAssociateByMenuId(8001, 1000000).Tables[0];
            Assert.Equal(1, kept.Rows.Count);
            Assert.Equal(2017, Convert.ToInt32(kept.Rows[0]["bigClassId"]));
            new DeleteData().BigClassAssociation(8001, 2017);

            site.Get("Admin/selectContributeItem.aspx?bigClassId=8001");
            site.PostBack("Admin/selectContributeItem.aspx?bigClassId=8001", "d_name", "新闻栏目", "d_value", "2001");
            site.Get("Admin/selectContributeItem.aspx?bigClassId=8001");
            // The regex limits the check to the d_b2 list, so the saved column has to show up
            // among the chosen ones and not just anywhere on the page.
            Assert.Contains("<option value=\"2001\">新闻栏目</option>", Regex.Match(site.Html, "name=\"d_b2\".*?</select>", RegexOptions.Singleline).Value);
            // The association is removed directly so that later runs start without it.
            new DeleteData().ContributeClass(8001, 2001);
        }
    }
}
