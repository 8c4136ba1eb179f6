/*
 * Returns a GIF image of a five-letter verification code and stores the lowercase code in session
 * under verifycode, for a login form to compare against. Page_Load turns off caching, then init
 * generates the code and loads a font from font/OLORT.TTF. It measures the text on a 1x1 scratch
 * bitmap, draws it in dark blue on white on a bitmap of exactly that size, and writes the GIF
 * bytes as the response. Errors are written as text instead of an image.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Security.Cryptography;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using System.Text;

namespace web.Admin
{
    /// <summary>
    /// 生成一个5位验证码
    /// </summary>
    public partial class verifyImg : AdminPageBase
    {
        public void Page_Load(object sender, System.EventArgs e)
        {
            // Without no-cache a browser could show an old image whose code no longer matches the
            // one in session.
            this.Context.Response.Cache.SetCacheability(HttpCacheability.NoCache);
            init();
        }
        /// <summary>
        /// 初始化验证码图片
        /// </summary>
        private void init()
        {
            Bitmap image = null;
            Graphics g = null;
            string code = this.GenerateCheckCode();
            try
            {
                Font font = GetFont();
                //创建临时图片
                image = new Bitmap(1, 1, PixelFormat.Format32bppArgb);
                g = Graphics.FromImage(image);
                //计算验证码图片使用的矩形长宽
                SizeF fontSize = g.MeasureString(code, font);
                //转后的图片长高度
                int width = (int)fontSize.Width;
                int height = (int)fontSize.Height;
                //销毁刚刚使用的Bitmap对象和g对象，并重新初始化
                g.Dispose();
                image.Dispose();

                image = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                g = Graphics.FromImage(image);

                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                //以白色填充图片背景
                g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, width, height));
                //绘制验证字符串
                g.DrawString(code, font, new SolidBrush(Color.DarkBlue), 0, 0);

                font.Dispose();
                MemoryStream stream = new MemoryStream();
                image.Save(stream, ImageFormat.Gif);
                Response.ClearContent();
                Response.ContentType = "image/gif";
                Response.BinaryWrite(stream.ToArray());
                Context.ApplicationInstance.CompleteRequest();
            }
            catch (Exception ex)
            {
                Response.Write(ex.Message);
            }
            finally
            {
                // Disposes the second bitmap and its Graphics; the first pair was already disposed
                // before being replaced.
                g.Dispose();
                image.Dispose();
            }
        }
        /// <summary>
        /// 生成随即验证码
        /// </summary>
        /// <returns></returns>
        private string GenerateCheckCode()
        {
            int number;
            char code;
            string checkCode = string.Empty;

            RandomNumberGenerator random = RandomNumberGenerator.Create();
            byte[] buffer = new byte[4];

            for (int i = 0; i < 5; i++)
            {
                random.GetBytes(buffer);
                // Masking with int.MaxValue clears the sign bit, so both modulo results below are
                // non-negative.
                number = BitConverter.ToInt32(buffer, 0) & int.MaxValue;

                // Case comes from number % 3 and the letter from number % 26: 30 gives 'E' (30 % 3
                // == 0, 30 % 26 == 4) and 31 gives 'f'; because the result is lowercased before
                // being returned and drawn, the case choice does not reach the image or the
                // session.
                if (number % 3 == 0)//随机大小写字母
                {
                    code = (char)('A' + (char)(number % 26));
                }
                else
                {
                    code = (char)('a' + (char)(number % 26));
                }
                checkCode += code.ToString();
            }
            // Stored in lowercase, so comparing a lowercased user entry gives a case-insensitive
            // check.
            Session["verifycode"] = checkCode.ToLower();//将验证码添加进session里
            return checkCode.ToLower();
        }
        /// <summary>
        /// 获取随机字符样式
        /// </summary>
        /// <returns></returns>
        private Font GetFont()
        {
            try
            {
                PrivateFontCollection pfc = new PrivateFontCollection();
                // Server.MapPath resolves the font path relative to this page's folder; a missing
                // file makes AddFontFile throw, and the exception is rethrown to init's catch.
                pfc.AddFontFile(Server.MapPath("./font/OLORT.TTF"));
                //Mono 的 libgdiplus 用私有字体集合的字体只画出方框，按字体名取系统中同名的字体
                Font ft = new Font(pfc.Families[0].Name, 16);
                return ft;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
