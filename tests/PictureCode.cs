using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Reads the picture code that Admin/verifyImg.aspx draws (five lower-case letters, dark blue on white,
    /// drawn as one string at 0,0 in the site's Admin/font/OLORT.TTF at size 16) as a person does: it draws
    /// candidate letters in the same font and size after the letters already read, and keeps those whose
    /// drawing matches the picture; at the end the whole code drawn again must match the whole picture.
    /// </summary>
    public static class PictureCode
    {
        const string Letters = "abcdefghijklmnopqrstuvwxyz";
        const int Kept = 6;     // readings kept after each letter

        static Font font;
        static readonly object drawing = new object();  // one drawing at a time (tests run in parallel)

        /// <summary>Opens a page that asks for the picture code, reads the code from a new picture and posts the
        /// page back with it in codeField beside the given fields (name, value...); once more with a new
        /// picture, as a person does, while the answer holds the page's word for a wrong code (three tries).
        /// The session then holds the page that answered.</summary>
        public static string PostBack(Site site, string page, string codeField, string wrongCode, params string[] fields)
        {
            string[] form = new string[fields.Length + 2];
            fields.CopyTo(form, 0);
            form[fields.Length] = codeField;
            for (int i = 0; ; i++)
            {
                site.Get(page);
                form[fields.Length + 1] = Read(site.GetBytes("Admin/verifyImg.aspx"));
                site.PostBack(page, form);
                if (i == 2 || !site.Html.Contains(wrongCode)) return site.Html;
            }
        }

        /// <summary>The code in the picture (the bytes verifyImg.aspx sends).</summary>
        public static string Read(byte[] picture)
        {
            lock (drawing) return ReadLetters(picture);
        }

        static string ReadLetters(byte[] picture)
        {
            bool[,] ink;
            using (Bitmap image = new Bitmap(new MemoryStream(picture))) ink = Ink(image);
            int width = ink.GetLength(0), height = ink.GetLength(1);

            List<string> readings = new List<string> { "" };
            for (int position = 0; position < 5; position++)
            {
                List<KeyValuePair<int, string>> scored = new List<KeyValuePair<int, string>>();
                foreach (string reading in readings)
                {
                    foreach (char letter in Letters)
                    {
                        string candidate = reading + letter;
                        bool[,] drawn = Draw(candidate, width, height);
                        // compare only as far as the candidate's last letter reaches
                        scored.Add(new KeyValuePair<int, string>(Differences(ink, drawn, RightEdge(drawn) + 1), candidate));
                    }
                }
                scored.Sort(delegate (KeyValuePair<int, string> a, KeyValuePair<int, string> b) { return a.Key.CompareTo(b.Key); });
                readings.Clear();
                for (int i = 0; i < Kept && i < scored.Count; i++) readings.Add(scored[i].Value);
            }

            string best = null;
            int fewest = int.MaxValue;
            foreach (string reading in readings)
            {
                int differences = Differences(ink, Draw(reading, width, height), width);
                if (differences < fewest) { fewest = differences; best = reading; }
            }
            return best;
        }

        /// <summary>Draws text as verifyImg.aspx does, on a picture of the given size.</summary>
        static bool[,] Draw(string text, int width, int height)
        {
            using (Bitmap image = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(image))
            {
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, width, height));
                g.DrawString(text, Font(), new SolidBrush(Color.DarkBlue), 0, 0);
                return Ink(image);
            }
        }

        /// <summary>The site's font at the page's size, by the name of the family in the site's font file
        /// (as the page takes it).</summary>
        static Font Font()
        {
            if (font == null)
            {
                PrivateFontCollection fonts = new PrivateFontCollection();
                fonts.AddFontFile(Path.Combine(SiteFolder(), "Admin", "font", "OLORT.TTF"));
                font = new Font(fonts.Families[0].Name, 16);
            }
            return font;
        }

        static string SiteFolder()
        {
            DirectoryInfo folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(folder.FullName, "001_Web"))) folder = folder.Parent;
            return Path.Combine(folder.FullName, "001_Web", "src");
        }

        static bool[,] Ink(Bitmap image)
        {
            bool[,] ink = new bool[image.Width, image.Height];
            for (int x = 0; x < image.Width; x++)
                for (int y = 0; y < image.Height; y++)
                {
                    Color c = image.GetPixel(x, y);
                    ink[x, y] = c.R + c.G + c.B < 3 * 160;
                }
            return ink;
        }

        static int RightEdge(bool[,] ink)
        {
            for (int x = ink.GetLength(0) - 1; x >= 0; x--)
                for (int y = 0; y < ink.GetLength(1); y++)
                    if (ink[x, y]) return x;
            return -1;
        }

        static int Differences(bool[,] a, bool[,] b, int columns)
        {
            int differences = 0;
            for (int x = 0; x < columns && x < a.GetLength(0); x++)
                for (int y = 0; y < a.GetLength(1); y++)
                    if (a[x, y] != b[x, y]) differences++;
            return differences;
        }
    }
}
