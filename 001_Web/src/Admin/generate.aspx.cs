/*
 * Admin page that writes, deletes or checks for a static .htm file in the site root, named by the
 * text box plus ".htm". Page_Load requires the "admin" authorization. On first load, init also
 * requires a flag from the function-control code, or it hides the generate and delete buttons and
 * redirects. Generating prepends an HTML 4.0 doctype to the markup posted in the hidden field,
 * normalizes its line breaks and rewrites the file. All three actions resolve the target through
 * PagePath, which refuses names that leave the root, and they report the outcome in InfoLabel.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using System.Text.RegularExpressions;
using System.IO;
namespace web.Admin
{
	public class generate : AdminPageBase
	{
		protected HtmlForm form1;
		/// <summary>
		/// Carries the page markup posted back from the client; GenerateButton_Click writes its
		/// value as the body of the file.
		/// </summary>
		protected HtmlInputHidden GalvadorHidden;
		protected Label Label3;
		protected Label Label1;
		protected TextBox generateTextBox;
		protected Button GenerateButton;
		protected Button Button4;
		protected Button Button3;
		protected Label Label2;
		protected Label InfoLabel;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			//判断用户权限及有效性
            if (!(authorizationAdmin("admin"))) Response.Redirect("exceedPowers .htm");

			if(!IsPostBack)
			{
                init();
			}
		}

        private void init()
        {
            // Access depends only on the single character at index 29 of the control code, so
            // funControlCode must return at least 30 characters or Substring throws.
            string str = sbwFunctionControle.funControlCode().Substring(29, 1);

            if (str == "1")
            {
                GenerateButton.Visible = true;
                Button3.Visible = true;
            }
            else
            {
                GenerateButton.Visible = false;
                Button3.Visible = false;
                // Redirect ends the response here, so the page is not rendered for a caller
                // without the flag.
                Response.Redirect("exceedPowers .htm");
            }
        }
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
        #region 生成指定htm文件
        protected void GenerateButton_Click(object sender, EventArgs e)
        {
            // The extension is always appended, so input "news/index" becomes "news/index.htm" and
            // an empty box yields ".htm".
            string str = generateTextBox.Text.Trim() + ".htm";
            try
            {
                string content = GalvadorHidden.Value;

                string Content = content;
                Content = "<!DOCTYPE HTML PUBLIC \" -//W3C//DTD HTML 4.0 Transitional//EN\" >\r\n" + Content;
                // Reorders stray "\n\r" pairs into "\r\n" line breaks.
                Content = new Regex(@"\n\r").Replace(Content, "\r\n");
                // The pattern matches the literal four-character text backslash, r, backslash, n
                // and turns each occurrence into a real line break.
                Content = new Regex(@"\\r\\n").Replace(Content, "\r\n");
                CsFile t = new CsFile();
                // "~" maps to the application root, so generated files sit beside the site's own
                // pages.
                string dir = Server.MapPath("~");

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                // A null path means the name was malformed or resolved outside the root; throwing
                // sends the message to the outer catch.
                string path = PagePath(dir, str);
                if (path == null)
                {
                    throw new ArgumentException(str);
                }
                try
                {
                    // Any failure while deleting is swallowed so that OpenForWrite still runs; a
                    // real write error then surfaces in the outer catch.
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                }
                catch
                {
                }

                t.OpenForWrite(path);
                t.write(Content);
                t.close();

                InfoLabel.Text = str + "生成成功！";
            }
            catch (Exception ex)
            {
                // Any exception text is shown to the admin, including the rejected file name
                // carried by the ArgumentException.
                InfoLabel.Text = str + "生成出错，错误原因：" + ex.Message;
            }
        }
        #endregion

        #region  插入模板标签1
        protected void Button1_Click(object sender, EventArgs e)
        {
       }
        #endregion


        private string PagePath(string dir, string name)
        {
            // Adds exactly one trailing separator, so the prefix test cannot match a sibling
            // folder such as "wwwroot2" when the root is "wwwroot".
            string root = Path.GetFullPath(dir).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string path;
            try
            {
                // GetFullPath collapses ".." segments, so "..\x.htm" resolves above the root and
                // fails the check below; a name with invalid path characters throws and returns
                // null.
                path = Path.GetFullPath(dir + @"\" + name);
            }
            catch
            {
                return null;
            }
            return path.StartsWith(root, StringComparison.OrdinalIgnoreCase) ? path : null;
        }

        #region ***删除指定htm文件***
        protected void Button3_Click(object sender, EventArgs e)
        {
            string str = generateTextBox.Text.Trim() + ".htm";
            string dir = Server.MapPath("~");
            string path = PagePath(dir, str);

            if (path != null && File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                    InfoLabel.Text = str + "成功删除！";
                }
                catch
                {
                    InfoLabel.Text = str + "删除出错！";
                }
            }
            else
            {
                InfoLabel.Text = str + "文件不存在！";
            }
        }
        #endregion
        /// <summary>
        /// Only reports existence; a name that PagePath rejects is reported the same way as a
        /// missing file.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            string str = generateTextBox.Text.Trim() + ".htm";
            string dir = Server.MapPath("~");
            string path = PagePath(dir, str);
            if (path != null && File.Exists(path))
            {
                InfoLabel.Text = str + "存在！";
            }
            else
            {
                InfoLabel.Text = str + "文件不存在！";
            }
        }
	}
}
