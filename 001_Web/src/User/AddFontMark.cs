/*
 * Stamps a text watermark on an uploaded image stored under Images/SignUpUploadFiles/<table>.
 * AddMark loads the file and asks watermarkPlace for a position from the configured placement
 * code. It draws the text, then an offset copy in the shadow color. It saves the result under a
 * new time-stamped name and deletes the source. It returns the new file name, or an empty string
 * when any step throws.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using webBase;

namespace web.User
{
    public class AddFontMark
    {
        private string _tableName = "";
        private string _fontText = "";
        private string _fileName = "";

        public AddFontMark(string tableName, string fontText, string fileName)
        {
            _tableName = tableName;
            _fontText = fontText;
            _fileName = fileName;
        }

        public string AddMark()
        {
            string returnFileName = "";
            try
            {
                // The upper-cased extension is kept, so "photo.jpg" is saved as
                // "<timestamp>_new.JPG".
                string extendName = Path.GetExtension(_fileName).ToUpper();

                //返回新的文件名
                string newFileName = DateTime.Now.ToString("yyyyMMddhhmmss") + "_new" + extendName;

                string mapPath = HttpContext.Current.Server.MapPath("~\\Images\\SignUpUploadFiles\\" + _tableName);
                string newMapPath = mapPath + "\\" + newFileName;
                mapPath = mapPath + "\\" + _fileName;
                Image img = Image.FromFile(mapPath);
                Graphics g = Graphics.FromImage(img);
                g.DrawImage(img, 0, 0, img.Width, img.Height);
                // 定义最大的X、Y值为图片的高度宽度
                int x = img.Width;
                int y = img.Height;

                // 定义水印的宽度高度
                int wx;
                int wy = Config.watermarkFontSize;
                // The text box is estimated as one font size per character: size 12 and a
                // 5-character text give wx 60 and wy 12.
                wx = Config.watermarkFontSize * _fontText.Length;

                // 根据提供的函数，调整水印的位置
                int[] watermarkXY = new int[2];
                watermarkXY = watermarkPlace(x, y, wx, wy);

                x = watermarkXY[0];
                y = watermarkXY[1];

                // 水印字体格式设置
                Font font = new Font(Config.watermarkFont, Config.watermarkFontSize);
                Brush brush = new SolidBrush(ColorTranslator.FromHtml(Config.watermarkFontColor));
                Brush wBrush = new SolidBrush(ColorTranslator.FromHtml(Config.watermarkShadowColor));

                string pText = _fontText;

                g.DrawString(pText, font, brush, x, y);

                x = x + Config.watermarkShadowSize;
                y = y + Config.watermarkShadowSize;

                // The shadow copy is drawn second, shifted right and down by the shadow size, so
                // it is painted over the first text.
                g.DrawString(pText, font, wBrush, x, y);

                // 释放资源
                g.Dispose();

                // 保存结果图片
                img.Save(newMapPath);
                // Image.FromFile keeps the source file locked until the image is disposed, so
                // disposal must come before the delete below.
                img.Dispose();
                if (File.Exists(mapPath))
                {
                    File.Delete(mapPath);
                }
                // Reached only after the save and delete succeed; an exception earlier leaves the
                // result empty and skips the rest.
                returnFileName = newFileName;
            }
            catch
            {
            }
            return returnFileName;
        }//方法结束

        /// <summary>
        /// Turns the image size and text size into a top-left drawing point at 10%, 50% or 90% of
        /// each axis. For an 800 x 600 image with wx 60 and wy 12, "TM" gives x 400 - 30 = 370 and
        /// y 60, and "RB" gives 720 - 60 = 660 and 540 - 12 = 528. Only RM and RB subtract the text
        /// height. An unknown code leaves x and y at the full width and height.
        /// </summary>
        protected int[] watermarkPlace(int x, int y, int wx, int wy)
        {
            // 图片与水印的位置
            switch (Config.watermarkPlace) // 水印的方位
            {
                case "LT": // 左上角
                    x = (int)(x * 0.1);
                    y = (int)(y * 0.1);
                    break;
                case "LM": // 左中
                    x = (int)(x * 0.1);
                    y = (int)(y * 0.5);
                    break;
                case "LB": // 左下角
                    x = (int)(x * 0.1);
                    y = (int)(y * 0.9);
                    break;
                case "TM": // 中上
                    x = (int)((x * 0.5) - (wx * 0.5));
                    y = (int)(y * 0.1);
                    break;
                case "MM": // 中中
                    x = (int)((x * 0.5) - (wx * 0.5));
                    y = (int)(y * 0.5);
                    break;
                case "BM": // 中下
                    x = (int)((x * 0.5) - (wx * 0.5));
                    y = (int)(y * 0.9);
                    break;
                case "RT": // 右上角
                    x = (int)((x * 0.9) - wx);
                    y = (int)((y * 0.1));
                    break;
                case "RM": // 右中
                    x = (int)((x * 0.9) - wx);
                    y = (int)((y * 0.5) - (wy * 0.5));
                    break;
                case "RB": // 右下角
                    x = (int)((x * 0.9) - wx);
                    y = (int)((y * 0.9) - wy);
                    break;
            }
            int[] d = new int[2];
            d[0] = x;
            d[1] = y;
            return d;
        }
    }
}
