using System;
using System.IO;
using System.Net;
using System.Text;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Requests to the site that ./run test starts (127.0.0.1, port WEB_PORT, 8080 by default).
    /// </summary>
    public class HomePageTests
    {
        static string Get(string path, out Uri reached)
        {
            // WEB_PORT overrides the port; without it the site is expected on 8080.
            string port = Environment.GetEnvironmentVariable("WEB_PORT") ?? "8080";
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + "/" + path);
            // A fresh cookie container per call means every request starts a new session with no
            // earlier cookies.
            request.CookieContainer = new CookieContainer();    // a new session
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                // ResponseUri is the address after redirects, so an empty path can be checked
                // against where it ended up.
                reached = response.ResponseUri;
                return reader.ReadToEnd();
            }
        }

        static int Visits()
        {
            // The first cell of Stat's "table" is taken as the visit count.
            return Convert.ToInt32(new GetData().Stat().Tables["table"].Rows[0][0]);
        }

        [Fact]
        public void HomePageIsBuiltFromTheFirstChannelWhileTheLicenceIsRefused()
        {
            Uri reached;
            string html = Get("", out reached);

            Assert.Equal("/index.aspx", reached.AbsolutePath);
            // the licence stand-in refuses: both scripts are written, and the page is still built
            Assert.Contains("<script>location='ErrorInfo.aspx?type=5'</script>", html);
            Assert.Contains("<script>location='ErrorInfo.aspx'</script>", html);
            Assert.Contains("<title>本机测试单位－首页</title>", html);     // the seeded channel
            Assert.Contains("index.aspx?pkId=1", html);                     // menuLayout
            Assert.Contains("本站访问人次：", html);                        // stat, CurrentFlow
            Assert.Contains("<p>版权所有　本机测试单位</p>", html);           // library
            Assert.Contains("星期", html);                                  // CurrentDate
            Assert.Contains("setHomePage(", html);                          // SetHomePage
        }

        [Fact]
        public void NewSessionCountsAVisit()
        {
            int before = Visits();
            Uri reached;
            string html = Get("ErrorInfo.aspx", out reached);

            Assert.Contains("系统正在维护中", html);
            // Only "greater than" is asserted, since other tests opening sessions at the same time
            // also add visits.
            Assert.True(Visits() > before);
        }
    }
}
