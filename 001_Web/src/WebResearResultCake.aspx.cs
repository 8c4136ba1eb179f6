/*
 * Draws the survey results for one big class as a single GIF of pie charts and writes it straight
 * to the response. Page_Load calls Init, which reads the big class id from session and hands it to
 * ShowResult. ShowResult loads the questions, sizes one tall bitmap from the question and option
 * counts, then for each question that has options draws a wrapped title, a pie whose slices follow
 * the option counters, and a legend with percentages. ShowResult1 uses the same measure, draw and
 * stream pattern to render a session string as an image. PathPrefix and RConvertUrl build absolute
 * URLs, and getHeight and getWidth read numbers out of attribute-style strings.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.IO;

namespace Web
{
    public class WebResearResultCake : System.Web.UI.Page
    {
        /// <summary>
        /// Set by Init from the bigClassPkId session value before any drawing starts.
        /// </summary>
        protected int bigClassId;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Label Label1;
        protected Button Button1;

        protected void Page_Load(object sender, EventArgs e)
        {
            Init();    
        }
        /// <summary>
        /// A missing session value becomes 0 through Convert.ToInt32(null), and ShowResult still
        /// runs with that id.
        /// </summary>
        protected void Init()
        {
            bigClassId =System.Convert.ToInt32(Session["bigClassPkId"]);
            ShowResult(bigClassId);
        }

        /// <summary>
        /// The text is first measured on a throwaway 1x1 bitmap so the real bitmap can be sized
        /// exactly to it.
        /// </summary>
        protected void ShowResult1(int bigClassId)
        {
            Bitmap objBmp = null;
            Graphics g = null;
            string strCode = (string)Session["verifycode"];
            // A null or empty session value is replaced by the literal "error", so an image is
            // still produced.
            if (strCode == null || strCode == "")
            {
                strCode = "error";
            }
            try
            {
                Font objFont = new Font("Courier New", 16, FontStyle.Bold);
                objBmp = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                g = Graphics.FromImage(objBmp);
                SizeF sizef = g.MeasureString(strCode, objFont);
                int iWidth = (int)sizef.Width;
                int iHeight = (int)sizef.Height;
                g.Dispose();
                objBmp.Dispose();
                objBmp = new Bitmap(iWidth, iHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                g = Graphics.FromImage(objBmp);
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, iWidth, iHeight));
                g.DrawString(strCode, objFont, new SolidBrush(Color.DarkBlue), 0, 0);
                objFont.Dispose();
                System.IO.MemoryStream ms = new System.IO.MemoryStream();
                objBmp.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                Response.ClearContent();
                Response.ContentType = "image/gif";
                Response.BinaryWrite(ms.ToArray());
                Response.End();
            }
            catch (Exception Error)
            {
                Response.Write(Error.Message);
            }
            finally
            {
                if (g != null)
                {
                    g.Dispose();
                }
                if (objBmp != null)
                {
                    objBmp.Dispose();
                }
            }
        }

        protected void ShowResult(int bigClassId)
        {
            DataAccess.GetData dataGet = new DataAccess.GetData();
            DataSet research = dataGet.WebResearQuestionByBigClassId(bigClassId);
            int count=0;
            
            // Totals the options of every non-text question; each option later needs 30 pixels of
            // legend height.
            foreach (DataRow dr in research.Tables["table"].Rows)
            {
                if (Convert.ToInt32(dr["optionsType"].ToString()) != 3) //类型3为文本类型，无选项  
                {
                    count += Convert.ToInt32(dr["optionsCount"].ToString());
                }
            }
            Int32 positionX = 0;
            Int32 positionY = 0;
            Int32 imgWidth = 400;
            Int32 imgHeigth = 450;
            System.Drawing.Pen myPen = new System.Drawing.Pen(System.Drawing.Color.Red);

            System.Drawing.SolidBrush p1SolidBrush = new SolidBrush(Color.YellowGreen);
            System.Drawing.SolidBrush p2SolidBrush = new SolidBrush(Color.Blue);
            System.Drawing.SolidBrush p3SolidBrush = new SolidBrush(Color.Brown);
            Font objFont1 = new Font("Courier New", 16, FontStyle.Bold);
            Font objFont2 = new Font("Courier New", 8);
            // Only the first ten slots are filled, and every use indexes with RowLocation % 10, so
            // colours repeat from the eleventh option on.
            Brush[] perItemSolidBrushs = new Brush[100];
            perItemSolidBrushs[0] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 102, 0));
            perItemSolidBrushs[1] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 204, 0));
            perItemSolidBrushs[2] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 255, 0));
            perItemSolidBrushs[3] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(102, 255, 0));
            perItemSolidBrushs[4] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 255, 255));
            perItemSolidBrushs[5] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, 51, 255));
            perItemSolidBrushs[6] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(204, 0, 255));
            perItemSolidBrushs[7] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 0, 255));
            perItemSolidBrushs[8] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 0, 153));
            perItemSolidBrushs[9] = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 0, 0));
            Bitmap objBmp1 = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            Graphics g1 = Graphics.FromImage(objBmp1);
            objBmp1.Dispose();
            g1.Dispose();
            positionX = 0;
            foreach (DataRow dr in research.Tables["table"].Rows)
            {
                if (Convert.ToInt32(dr["optionsType"].ToString()) != 3) //类型3为文本类型，无选项  
                {
                    DataAccess.GetData data = new DataAccess.GetData();
                    DataSet ds1 = data.WebResearOptionsByBigClassId(Convert.ToInt32(dr["pkId"].ToString()));
                    foreach (DataRow dr1 in ds1.Tables["table"].Rows)
                    {

                    }
                }
            }
            try
            {
                // Height is 450 per question row plus 30 per counted option plus 330; for example
                // two questions with 3 and 4 options give 2*450 + 7*30 + 330 = 1440 pixels. Text
                // questions still add their 450 through Rows.Count.
                objBmp1 = new Bitmap(imgWidth, (research.Tables["table"].Rows.Count * imgHeigth) + (count * 30)+30+300, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                g1 = Graphics.FromImage(objBmp1);
                // FromArgb with three arguments is opaque, so the background is solid black.
                g1.Clear(System.Drawing.Color.FromArgb(0, 0, 0));
                positionY = 0;
                positionX = 0;
                foreach (DataRow dr in research.Tables["table"].Rows)
                {
                    if (Convert.ToInt32(dr["optionsType"].ToString()) != 3) //类型3为文本类型，无选项  
                    {
                        DataAccess.GetData data = new DataAccess.GetData();
                        DataSet ds1 = data.WebResearOptionsByBigClassId(Convert.ToInt32(dr["pkId"].ToString()));
                        // A question with no options draws nothing and does not move positionY
                        // down.
                        if (ds1.Tables["table"].Rows.Count != 0)
                        {
                            Int32 RowCount = ds1.Tables["table"].Rows.Count;
                            double[] dvalue1 = new double[ds1.Tables["table"].Rows.Count];
                            float[] fvalue1 = new float[ds1.Tables["table"].Rows.Count];
                            Int32 RowLocation = 0;
                            // insum is the total of all option counters for this question and
                            // divides every slice and percentage below.
                            int insum = 0;
                            foreach (DataRow dr1 in ds1.Tables["table"].Rows)
                            {
                                dvalue1[RowLocation] = Convert.ToDouble(dr1["counter"].ToString());
                                insum += (int)dvalue1[RowLocation];
                                RowLocation++;
                            }
                            // A zero total is raised to 1 to avoid dividing by zero; every slice
                            // is then 0 degrees and every percentage 0%.
                            if (insum == 0)
                            {
                                insum++;
                            }
                            string question = dr["questionName"].ToString();
                            string pattern = "(<[a-z]+[^>]*>)|(</[a-z\\d]+>)";
                            //1. (<[a-z]+[^>]*>) 匹配左标签
                            //2. (</[a-z\d]+>) 匹配右单标签
                            //3. | 表示或者
                            Regex r = new Regex(pattern);
                            // Each matched tag is removed everywhere in the string; the pattern is
                            // case-sensitive, so only lowercase tag names are stripped.
                            for (Match m = r.Match(question, 0); m.Success; m = m.NextMatch())
                            {
                                question = question.Replace(m.Value, "");
                            }
                            // Non-breaking-space entities are dropped and the survey-result label
                            // is appended to the question text.
                            string questionTitle = question.Replace("&nbsp;", "") + "调查结果：";
                            int len = questionTitle.Length;
                            int startIndex = 0;
                            // Wraps the title into lines of 13 characters, 20 pixels apart; a
                            // 30-character title draws 13, 13 and 4 characters and moves positionY
                            // down 60.
                            while (len > 0)
                            {
                                g1.DrawString(questionTitle.Substring(startIndex, len > 13 ? 13 : len), objFont1, perItemSolidBrushs[2], new Point(80, 20 + positionY));
                                positionY += 20;
                                len -= 13;
                                startIndex += 13;
                            }
                            if (ds1.Tables["table"].Rows.Count > 0)
                            {
                                // The pie sits in a 150x150 box at x 100, 100 pixels below the
                                // current title bottom.
                                Int32 pos1X = 100;
                                Int32 pos1Y = 100; //先起始位置
                                Int32 widthR = 150;
                                Int32 HeightR = 150;
                                float DegreeStart = 0;
                                RowLocation = 0;
                                foreach (DataRow dr1 in ds1.Tables["table"].Rows)
                                {
                                    // Sweep angle is 360 / insum * counter; counters 1 and 3 give
                                    // insum 4 and slices of 90 and 270 degrees. Start angles
                                    // accumulate, so slices follow each other clockwise from the 3
                                    // o'clock direction.
                                    fvalue1[RowLocation] = Convert.ToSingle(360.0f / Convert.ToSingle(insum) * Convert.ToSingle(dvalue1[RowLocation]));
                                    g1.FillPie(perItemSolidBrushs[RowLocation % 10], pos1X, pos1Y + positionY, widthR, HeightR, DegreeStart, fvalue1[RowLocation]);
                                    DegreeStart += fvalue1[RowLocation];
                                    RowLocation++;
                                }
                                // The red legend frame is drawn before the legend loop moves
                                // positionY, so it starts 300 pixels below the title and is 50
                                // plus 30 per option high.
                                g1.DrawRectangle(myPen, 50, positionY + 300, 300, 50 + (ds1.Tables["table"].Rows.Count * 30));
                                RowLocation = 0;
                                foreach (DataRow dr1 in ds1.Tables["table"].Rows)
                                {
                                    // Each legend row uses the same brush index as its slice;
                                    // because positionY grows by 30 per row, the fixed +320 offset
                                    // stacks rows downwards.
                                    g1.FillRectangle(perItemSolidBrushs[RowLocation % 10], 90, positionY + 320, 20, 10);
                                    string optionName = dr1["txtName"].ToString();
                                    string opionPattern= "(<[a-z]+[^>]*>)|(</[a-z\\d]+>)";
                                    //1. (<[a-z]+[^>]*>) 匹配左标签
                                    //2. (</[a-z\d]+>) 匹配右单标签
                                    //3. | 表示或者
                                    Regex or= new Regex(opionPattern);
                                    for (Match m = or.Match(optionName, 0); m.Success; m = m.NextMatch())
                                    {
                                        optionName = optionName.Replace(m.Value, "");
                                    }
                                    // Percent is counter / insum * 100 rounded by Convert.ToInt32,
                                    // which rounds halves to even; 1 of 3 votes shows 33%.
                                    g1.DrawString("选项" + optionName.Replace("&nbsp;", "") + ":    " + Convert.ToInt32((dvalue1[RowLocation] / insum) * 100) + "%", objFont2, perItemSolidBrushs[RowLocation % 10], 120, positionY + 320);
                                    positionY += 30;
                                    RowLocation++;
                                }
                            }
                            // The next question's block starts 450 pixels further down, below this
                            // question's title and legend.
                            positionY += imgHeigth;
                            positionX++;
                        }
                    }
                }
                // The finished bitmap is GIF-encoded in memory, replaces any page output, and
                // Response.End stops the rest of the page from rendering.
                MemoryStream ms = new System.IO.MemoryStream();
                objBmp1.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);
                Response.ClearContent();
                Response.ContentType = "image/gif";
                Response.BinaryWrite(ms.ToArray());
                Response.End();
            }
            catch (Exception Error1)
            {
                Response.Write(Error1.Message);
            }
            finally
            {
                if (g1 != null)
                {
                    g1.Dispose();
                }
                if (objBmp1 != null)
                {
                    objBmp1.Dispose();
                }
            }
        }

        protected string RConvertUrl(string content)
        {
            // Every occurrence of "./" in the content is replaced with the absolute site prefix.
            content = content.Replace("./", this.PathPrefix);
            return content;
        }
        protected string PathPrefix
        {
            get
            {
                string applicationPath = this.Context.Request.ApplicationPath;
                int pathPort = this.Context.Request.Url.Port;
                if (applicationPath == "/")
                {
                    applicationPath = "";
                }
                string pathUrl;
                if (pathPort == 80)
                {
                    pathUrl = this.Context.Request.Url.Host + applicationPath;
                }
                else
                {
                    pathUrl = this.Context.Request.Url.Host + ":" + pathPort.ToString() + applicationPath;
                }
                string fullPathUrl = "http://" + pathUrl + "/";
                return fullPathUrl;
            }
        }

        /// <summary>
        /// Takes the text after the first '=' up to the first space; for "height=120 width=80" the
        /// split on '=' gives "height", "120 width", "80", so the result is 120. Fewer than two
        /// parts or a non-number throws.
        /// </summary>
        protected int getHeight(string image)
        {
            string strImage=image;
            string[] split = strImage.Split('=');
            string s1 = split[1];
            string[] split1 = s1.Split(' ');
            int value = Convert.ToInt32(split1[0].ToString().Trim());
            return value;
        }

        /// <summary>
        /// Reads the part after the second '=', so with "height=120 width=80" it returns 80; the
        /// height attribute must come first.
        /// </summary>
        protected int getWidth(string image)
        {
            string strImage = image;
            string[] split = strImage.Split('=');
            string s1 = split[2];
            string[] split1 = s1.Split(' ');
            int value = Convert.ToInt32(split1[0].ToString().Trim());
            return value;
        }
    }
}
