/*
 * Runs an admin upload dialog. The query string sets the file category, the target folder under
 * Images and the mode, and on postback the posted file is checked, saved, optionally watermarked
 * and optionally forwarded to a net-disk service. Page_Load first chooses which input is shown and
 * applies the access check. init then copies the category's allowed extensions and size limit into
 * fields and hidden inputs, which save reads. save runs its checks in a fixed order (empty,
 * blocked extension, allowed extension, size, path, name), writes the file, and lets addMark swap
 * it for a watermarked copy under a new name. The final name goes back to the page through script.
 */
namespace web.Admin
{
    using System;
    using System.Collections;
    using System.Configuration;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using web;
    using webBase;
    using DataAccess.Model;

    public class Upload : AdminPageBase
    {
        /// <summary>
        /// Size limit in kilobytes for the current type. A value of 0 turns the size check in save
        /// off.
        /// </summary>
        private int AllowSize;
        /// <summary>
        /// Allowed extensions as a '|'-separated list without dots, compared case-insensitively by
        /// IsExt. It stays empty when the type matches no case in init.
        /// </summary>
        private string AllowExt = "";
        protected HtmlForm myform;
        protected HtmlInputFile uploadfile;
        protected HtmlInputText netDiskUploadFile;
        protected HtmlInputHidden isSynch;
        protected HtmlInputHidden sType;
        protected HtmlInputHidden sAllowExt;
        protected HtmlInputHidden nAllowSize;
        protected HtmlInputHidden watermarkUseMode;

        /// <summary>
        /// Kept in session so it lasts across requests. The as cast yields null when the entry is
        /// missing or holds another type.
        /// </summary>
        protected PurviewUtility PurviewSet
        {
            set { Session["purviewSet"] = value; }
            get { return Session["purviewSet"] as PurviewUtility; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only one input is shown: the text box when uploadType is given, otherwise the file
            // picker.
            if (isNetDiskUpload)
            {
                netDiskUploadFile.Visible = true;
                uploadfile.Visible = false;
            }
            else
            {
                netDiskUploadFile.Visible = false;
                uploadfile.Visible = true;
            }
            // The redirect runs only when every pass is absent: no admin name in session, no
            // purview user name, a directory that is not a sign-up folder, and a fourth query
            // value that is not 1.
            if ((Session["AdminName"] == null) && ((PurviewSet == null || string.IsNullOrEmpty(PurviewSet.UserName)) && (!IsSignUp() && (this.fileId != 1))))
            {
                this.Response.Redirect("../admin/exceedPowers .htm");
            }
            // init runs on every request, postbacks included. save relies on AllowExt and
            // AllowSize, which are plain fields and are not kept between requests.
            this.init();
            if (!base.IsPostBack)
            {
                // Lets the parent page react as soon as a file is chosen.
                this.uploadfile.Attributes["onchange"] = "parent.WindowResize(0,this.value);";
                this.watermarkUseMode.Value = Config.watermarkUseMode.ToString();
                int count = Request.QueryString.Count;
                string str = Request.QueryString[0];
                string str2 = Request.QueryString[1];
                string str3 = Request.QueryString[2];
                string str4 = Request.QueryString[3];
                string str5 = Request.QueryString[4];
            }
            else
            {
                // Any postback is treated as an upload submission.
                this.save();
            }
        }

        private bool IsSignUp()
        {
            // Only the first path segment of directory is compared, lowercased and trimmed, so
            // "SignUpUploadFiles/a" counts as a sign-up upload.
            if (directory.Split('/')[0].ToLower().Trim() == "signupuploadfiles")
            {
                return true;
            }
            return false;
        }

        private void init()
        {
            sType.Value = type;
            // Any other type leaves AllowExt empty and AllowSize 0. IsExt then rejects every file,
            // while the size check stays off.
            switch (sType.Value)
            {
                case "FILE":
                    AllowExt = Config.otherType;
                    AllowSize = Config.otherSize;
                    break;

                case "MEDIA":
                    AllowExt = Config.mediaType;
                    AllowSize = Config.mediaSize;
                    break;

                case "FLASH":
                    AllowExt = Config.flashType;
                    AllowSize = Config.flashSize;
                    break;

                case "IMAGE":
                    AllowExt = Config.picType;
                    AllowSize = Config.picSize;
                    break;
            }
            // Echoed into hidden inputs so client script sees the same limits.
            sAllowExt.Value = AllowExt;
            nAllowSize.Value = AllowSize.ToString();
        }

        private void save()
        {
            string fileName = uploadfile.PostedFile.FileName.ToLower();
            // A zero-length post is refused with an alert before any extension check.
            if (uploadfile.PostedFile.ContentLength == 0)
            {
                string msg = "上传文件大小不能为0字节！";
                alert(msg);
                return;
            }

            string extension = System.IO.Path.GetExtension(uploadfile.PostedFile.FileName).Trim().ToLower();
            // A name with no extension gives an empty string here, and the Substring call in IsExt
            // throws on it. Such an upload ends in an exception instead of an alert.
            if (!isSecureExt(extension))
            {
                string msg = "该扩展名文件禁止上传！";
                alert(msg);
                return;
            }
            if (!IsExt(extension, AllowExt))
            {
                string msg = "提示：\\r\\n请选择一个有效的文件，\\r\\n支持的格式有（" + AllowExt + "）！";
                alert(msg);
                return;
            }
            // The integer division rounds down. With AllowSize 200, a 205,000-byte file gives 200
            // and passes, while a 206,000-byte file gives 201 and is refused.
            if (((uploadfile.PostedFile.ContentLength / 1024) > AllowSize) && (AllowSize != 0))
            {
                string msg = "上传文件大小限定在" + AllowSize.ToString() + "K以内。";
                alert(msg);
                return;
            }
            // name always returns "time", so only the single-argument rename runs.
            if (name == "time")
            {
                fileName = ConvertString.FileName(fileName);
            }
            else
            {
                fileName = ConvertString.FileName(fileName, name);
            }
            string directory = this.directory;
            // directory comes straight from the query string and may hold ".." segments.
            // IsInsideFolder resolves them before comparing.
            string str3 = Server.MapPath(@"..\Images\" + directory);
            if (!IsInsideFolder(str3, Server.MapPath(@"..\Images\")))
            {
                alert("上传路径非法!");
                return;
            }
            // A missing folder is created only if EnableUploadPathNameList allows that directory
            // name. Existing folders inside Images need no such approval.
            if (!Directory.Exists(str3))
            {
                if (!EnableUploadPathNameList.IsEnable(directory))
                {
                    alert("上传路径非法!");
                    return;
                }
                Directory.CreateDirectory(str3);
            }

            try
            {
                // Checked after the rename, so it applies to the generated name, not the client's.
                if (!IsValidFileName(fileName))
                {
                    string msg = "提示：\\r\\n该文件名称包括特殊字符，不支持上传！";
                    alert(msg);
                    return;
                }
                // The upload is written first. addMark then works on this saved copy.
                uploadfile.PostedFile.SaveAs(str3 + @"\" + fileName);
                try
                {
                    // When it watermarks, addMark returns a new timestamped name and has already
                    // deleted the first file, so later steps use the returned name.
                    fileName = addMark(fileName);
                }
                catch (Exception)
                {
                    // Reached only if addMark itself throws. Its two helpers catch their own
                    // errors and return the unchanged name.
                    File.Delete(str3 + @"\" + fileName);
                }
                // The saved file is also posted to the net-disk URL only when the hidden isSynch
                // input is "true".
                if (isSynch.Value == "true")
                {
                    UploadFile(str3 + @"\" + fileName);
                }
                // The try/catch lets the dialogArguments call fail quietly where no dialog
                // arguments exist. UploadSaved is then called on the parent.
                Response.Write("<script>try {dialogArguments.addFileNames('" + fileName +
                    "'); } catch(e){}</script>");
                Response.Write("<script>parent.UploadSaved('" + fileName + "');</script>");
                // Receives the full physical path of the saved file.
                RubbishFileNames = str3 + @"\" + fileName;
            }
            catch (Exception)
            {
            }
        }

        private static bool IsInsideFolder(string path, string baseFolder)
        {
            // GetFullPath resolves "." and ".." and trailing separators are trimmed, so
            // "C:\site\Images\" and "C:\site\Images" compare equal.
            string full = System.IO.Path.GetFullPath(path).TrimEnd('\\', '/');
            string root = System.IO.Path.GetFullPath(baseFolder).TrimEnd('\\', '/');
            // Requiring a separator after the root stops a sibling such as "C:\site\Images2" from
            // passing as a prefix of "C:\site\Images". Case is ignored, as on Windows paths.
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + System.IO.Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Searches the lowercased name for each ".token" anywhere, not only at the end. For
        /// example, "a.asp.jpg" is refused because ".asp" occurs inside it.
        /// </summary>
        public bool IsValidFileName(string fileName)
        {
            fileName = fileName.ToLower();
            string str = "asp|asa|cdx|cer|htr|php|aspx|ascx|asmx|asax|cs|idc|svc";
            bool flag = true;
            foreach (string str2 in str.Split('|'))
            {
                if (fileName.IndexOf("." + str2) >= 0)
                {
                    flag = false;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Drops the first character of ext (the dot from Path.GetExtension) and looks for an
        /// exact, case-insensitive match among the '|' parts of value. ".JPG" against "jpg|gif" is
        /// true, while ".jpeg" is false. ext must be at least one character long, or Substring
        /// throws.
        /// </summary>
        private bool IsExt(string ext, string value)
        {
            bool flag = false;
            ext = ext.Substring(1, ext.Length - 1);
            foreach (string str in value.Split('|'))
            {
                if (ext.ToLower() == str.ToLower())
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// Turns the image size (x, y) and watermark size (wx, wy) into a top-left drawing point
        /// chosen by Config.watermarkPlace. Positions sit at 10%, 50% or 90% of each dimension, and
        /// the watermark size is subtracted only in some cases. For an 800x600 image with a 100x40
        /// mark, "RB" gives (620, 500) and "MM" gives (350, 300).
        /// </summary>
        protected int[] watermarkPlace(int x, int y, int wx, int wy)
        {
            // Any other value leaves x and y as the full width and height, the image's
            // bottom-right corner.
            switch (Config.watermarkPlace)
            {
                case "LT":
                    x = (int)(x * 0.1);
                    y = (int)(y * 0.1);
                    break;

                case "LM":
                    x = (int)(x * 0.1);
                    y = (int)(y * 0.5);
                    break;

                case "LB":
                    x = (int)(x * 0.1);
                    y = (int)(y * 0.9);
                    break;

                case "TM":
                    x = (int)((x * 0.5) - (wx * 0.5));
                    y = (int)(y * 0.1);
                    break;

                case "MM":
                    x = (int)((x * 0.5) - (wx * 0.5));
                    y = (int)(y * 0.5);
                    break;

                case "BM":
                    x = (int)((x * 0.5) - (wx * 0.5));
                    y = (int)(y * 0.9);
                    break;

                case "RT":
                    x = (int)((x * 0.9) - wx);
                    y = (int)(y * 0.1);
                    break;

                case "RM":
                    x = (int)((x * 0.9) - wx);
                    y = (int)((y * 0.5) - (wy * 0.5));
                    break;

                case "RB":
                    x = (int)((x * 0.9) - wx);
                    y = (int)((y * 0.9) - wy);
                    break;
            }
            int[] numArray = new int[2];
            numArray[0] = x;
            numArray[1] = y;
            return numArray;
        }

        protected string addMark(string fileName)
        {
            // The match is a substring search in the upper-cased picType string, not a whole-token
            // compare.
            string str = System.IO.Path.GetExtension(fileName).ToUpper();
            str = str.Replace(".", "");
            int num = -1;
            num = Config.picType.ToUpper().IndexOf(str, 0);
            if (num == -1)
            {
                return fileName;
            }
            // The hidden input is filled from Config.watermarkUseMode on first load. Watermarking
            // needs it to be "1"; watermarkStat 0 then selects text, and any other value selects
            // an image.
            if (this.watermarkUseMode.Value.Trim() == "1")
            {
                if (Config.watermarkStat == 0)
                {
                    return addFontMark(fileName);
                }
                return addPicMark(fileName);
            }
            return fileName;
        }

        protected string addFontMark(string fileName)
        {
            try
            {
                string path;
                string str = System.IO.Path.GetExtension(fileName).ToUpper();
                // The new name is a timestamp to the second, then "_new", then the upper-cased
                // extension.
                string str3 = DateTime.Now.ToString("yyyyMMddhhmmss") + "_new" + str;
                string str4 = Server.MapPath(@"..\Images\" + directory);
                path = Path.Combine(str4, str3);
                str4 = Path.Combine(str4, fileName);
                // Image.FromFile keeps the source file open until Dispose, which is why the image
                // is disposed before the original is deleted.
                Image image = Image.FromFile(str4);
                Graphics graphics = Graphics.FromImage(image);
                graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                int x = image.Width;
                int y = image.Height;
                // Text width is estimated as font size times character count. For example, size 14
                // with 6 characters gives 84 pixels; the height is the font size.
                int wx = Config.watermarkFontSize * Config.watermarkText.Length;
                int wy = Config.watermarkFontSize;
                int[] numArray = new int[2];
                numArray = watermarkPlace(x, y, wx, wy);
                x = numArray[0];
                y = numArray[1];
                Font font = new Font(Config.watermarkFont, Config.watermarkFontSize);
                Brush brush = new SolidBrush(ColorTranslator.FromHtml(Config.watermarkFontColor));
                Brush brush2 = new SolidBrush(ColorTranslator.FromHtml(Config.watermarkShadowColor));
                string s = Config.watermarkText;
                graphics.DrawString(s, font, brush, (float)x, (float)y);
                // The shadow copy is drawn second, offset by watermarkShadowSize on both axes.
                x += Config.watermarkShadowSize;
                y += Config.watermarkShadowSize;
                graphics.DrawString(s, font, brush2, (float)x, (float)y);
                graphics.Dispose();
                // Saved under the new name, after which the original upload is deleted and the new
                // name returned. If any step throws, the catch returns the name unchanged.
                image.Save(path);
                image.Dispose();
                if (File.Exists(str4))
                {
                    File.Delete(str4);
                }
                fileName = str3;
            }
            catch (Exception)
            {
            }
            return fileName;
        }

        private string addPicMark(string fileName)
        {
            try
            {
                System.Drawing.Image img;
                string extension = System.IO.Path.GetExtension(fileName).ToUpper();
                string newFileName = DateTime.Now.ToString("yyyyMMddhhmmss") + "_new" + extension;
                string path = Server.MapPath(@"..\Images\" + directory);
                string newFilePath = Path.Combine(path, newFileName);
                path = Path.Combine(path, fileName);
                // watermarkClarity is read on a tenths scale: 7 gives an alpha factor of 0.7 in
                // the matrix's fourth row, leaving colour channels unchanged.
                float num = (float)(Config.watermarkClarity * 0.1);
                float[][] newColorMatrix = new float[][] {
                    new float[] {1f, 0f, 0f, 0f, 0f}, new float[] {0f, 1f, 0f, 0f, 0f}, new float[] {0f, 0f, 1f, 0f, 0f}, new float[] {0f, 0f, 0f, num, 0f},
                    new float[] {0f, 0f, 0f, 0f, 1f}
                 };
                ColorMatrix matrix = new ColorMatrix(newColorMatrix);
                ImageAttributes imageAttr = new ImageAttributes();
                imageAttr.SetColorMatrix(matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                System.Drawing.Image image = System.Drawing.Image.FromFile(path);
                // The mark comes from images\watermark, named by Config.watermarkPic.
                System.Drawing.Image watermark = System.Drawing.Image.FromFile(Path.Combine(Server.MapPath(@"..\images\watermark\"), Config.watermarkPic));
                try
                {
                    Graphics graphics = Graphics.FromImage(image);
                    int x = image.Width;
                    int y = image.Height;
                    int wy = watermark.Height;
                    int wx = watermark.Width;
                    int[] numArray2 = new int[2];
                    numArray2 = watermarkPlace(x, y, wx, wy);
                    x = numArray2[0];
                    y = numArray2[1];
                    // The whole watermark is drawn at its own size at the computed point, with
                    // alpha scaled by imageAttr.
                    graphics.DrawImage(watermark, new System.Drawing.Rectangle(x, y, watermark.Width, watermark.Height), 0, 0, watermark.Width, watermark.Height, GraphicsUnit.Pixel, imageAttr);
                    graphics.Dispose();
                    image.Save(newFilePath);
                    image.Dispose();
                    if (System.IO.File.Exists(path))
                    {
                        System.IO.File.Delete(path);
                    }
                    fileName = newFileName;
                }
                catch
                {
                    // Both images are disposed so their files are released. The error then goes to
                    // the outer catch, which returns the original name.
                    image.Dispose();
                    watermark.Dispose();
                    throw;
                }
            }
            catch (Exception)
            {
            }
            return fileName;
        }

        public void UploadFile(string path)
        {
            // Sends the saved file to the NetDiskUploadUrl app setting as three fields joined by
            // CreateBytes: serverId from PPService.AppId, accountId from session, and the file
            // bytes under fileItems with the full path and a generic binary content type.
            int appId = new PPService().AppId;
            string accountId = "";
            try
            {
                // A missing session entry throws on ToString, and the catch sends an empty
                // accountId instead.
                accountId = Session["AccountId"].ToString();
            }
            catch (Exception)
            {
                accountId = "";
            }
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
            string contentType = "application/octet-stream";
            byte[] buffer = new byte[stream.Length];
            stream.Read(buffer, 0, Convert.ToInt32(stream.Length));
            web.CreateBytes createBytes = new CreateBytes();
            ArrayList list = new ArrayList();
            list.Add(createBytes.CreateFieldData("serverId", appId.ToString()));
            list.Add(createBytes.CreateFieldData("accountId", accountId));
            list.Add(createBytes.CreateFieldData("fileItems", path, contentType, buffer));
            byte[] postData = createBytes.JoinBytes(list);
            byte[] b;
            createBytes.UploadData(ConfigurationManager.AppSettings["NetDiskUploadUrl"].ToString(), postData, out b);
        }

        /// <summary>
        /// 第几个文件上传块(如word文件印章上移)
        /// </summary>
        private string position
        {
            get
            {
                return (Request.QueryString["position"].ToString());
            }
        }

        /// <summary>
        /// 资源存放文件夹
        /// </summary>
        private string directory
        {
            get
            {
                // Raw query value, and a missing parameter makes ToString throw. IsSignUp reads it
                // in Page_Load on every request.
                return (Request.QueryString["directory"].ToString());
            }
        }

        private string name
        {
            get
            {
                return "time";
            }
        }

        private int fileId
        {
            get
            {
                // Read by position, not by key: the fourth query-string value, whatever its name.
                // A missing or non-numeric value yields 0.
                try
                {
                    string str = Request.QueryString[3].ToString();
                    return Convert.ToInt32(Request.QueryString[3].ToString());

                }
                catch
                {
                    return 0;
                }

            }
        }

        private string type
        {
            get
            {
                // Upper-cased and trimmed so "image " matches the IMAGE case in init. A missing
                // type throws.
                return (Request.QueryString["type"].ToString().ToUpper().Trim());
            }
        }


        /// <summary>
        /// 检查扩展名是否合法
        /// </summary>
        /// <param name="ext"></param>
        /// <returns></returns>
        protected bool isSecureExt(string ext)
        {

            // Returns false when the extension exactly matches one of these server-side types.
            // This list lacks "svc", which IsValidFileName does block.
            string value = "asp|asa|cdx|cer|htr|php|aspx|ascx|asmx|asax|cs|idc";
            return !IsExt(ext, value);

        }

        /// <summary>
        /// 是否为附件编辑中上传所用
        /// </summary>
        public bool isNetDiskUpload
        {
            get
            {
                try
                {
                    // A missing uploadType makes ToString throw, and the catch turns that into
                    // false. Only a non-empty value returns true.
                    if ((Request.QueryString["uploadType"].ToString() != null) && (Request.QueryString["uploadType"].ToString() != ""))
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// 用户编号
        /// </summary>
        public int baseUserId
        {
            get
            {
                try
                {
                    // Session AccountId parsed as an int, or 0 when it is missing or not numeric.
                    return Convert.ToInt32(Session["AccountId"].ToString());
                }
                catch (Exception)
                {
                    return 0;
                }
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // The designer hook runs before the base OnInit.
            base.OnInit(e);
        }

        private void InitializeComponent()
        {

        }
        #endregion
    }
}
