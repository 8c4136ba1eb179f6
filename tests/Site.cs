using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

// One test at a time: the tests share one site and one database (its settings rows, its files), and a
// test that changes them must not be seen by another running at the same moment.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// One browser session on the site that ./run test starts (127.0.0.1, port WEB_PORT, 8080 by default):
    /// its cookies, the last page it read, and the hidden fields (__VIEWSTATE, __EVENTVALIDATION...) that
    /// a post back of that page sends again.
    /// </summary>
    public class Site
    {
        public CookieContainer Cookies = new CookieContainer();
        public string Html = "";
        public Uri Reached;
        public int Status;

        public static string Url(string path)
        {
            string port = Environment.GetEnvironmentVariable("WEB_PORT") ?? "8080";
            return "http://127.0.0.1:" + port + "/" + path.TrimStart('/');
        }

        public string Get(string path)
        {
            return Send((HttpWebRequest)WebRequest.Create(Url(path)), null, null);
        }

        public byte[] GetBytes(string path)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url(path));
            request.CookieContainer = Cookies;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (MemoryStream memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }

        /// <summary>Posts the last page's form back to path with its hidden fields and the given fields
        /// (name, value, name, value...); a button's name and value make the click.</summary>
        public string PostBack(string path, params string[] fields)
        {
            Dictionary<string, string> form = HiddenFields(Html);
            for (int i = 0; i + 1 < fields.Length; i += 2)
            {
                form[fields[i]] = fields[i + 1];
            }
            return Post(path, form);
        }

        /// <summary>Encoded (and the hidden fields decoded) with WebUtility: under Mono, HttpUtility's encoders
        /// switch the test process to the web configuration, where the data layer finds no Dsn.</summary>
        public string Post(string path, Dictionary<string, string> form)
        {
            StringBuilder body = new StringBuilder();
            foreach (KeyValuePair<string, string> field in form)
            {
                if (body.Length > 0) body.Append('&');
                body.Append(WebUtility.UrlEncode(field.Key)).Append('=').Append(WebUtility.UrlEncode(field.Value ?? ""));
            }
            return Send((HttpWebRequest)WebRequest.Create(Url(path)), "application/x-www-form-urlencoded", Encoding.UTF8.GetBytes(body.ToString()));
        }

        /// <summary>A request with a body of its own (SOAP, JSON) in this session.</summary>
        public string Send(string path, string contentType, string body, string soapAction)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Url(path));
            if (soapAction != null) request.Headers["SOAPAction"] = soapAction;
            return Send(request, contentType, Encoding.UTF8.GetBytes(body));
        }

        string Send(HttpWebRequest request, string contentType, byte[] body)
        {
            request.CookieContainer = Cookies;
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = contentType;
                using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e)
            {
                if (e.Response == null) throw;
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                Reached = response.ResponseUri;
                Status = (int)response.StatusCode;
                Html = reader.ReadToEnd();
                return Html;
            }
        }

        /// <summary>The functions that the page's handlers (onclick=..., onchange=...) call and its script does
        /// not define.</summary>
        public static List<string> UndefinedFunctions(string html)
        {
            List<string> missing = new List<string>();
            foreach (Match handler in Regex.Matches(html, "\\son\\w+=(\"[^\"]*\"|'[^']*'|[^\\s>]+)", RegexOptions.IgnoreCase))
            {
                foreach (Match call in Regex.Matches(handler.Groups[1].Value, "(?<![\\w.$])([A-Za-z_$][\\w$]*)\\s*\\("))
                {
                    string name = call.Groups[1].Value;
                    if (!html.Contains("function " + name + "(") && !missing.Contains(name)) missing.Add(name);
                }
            }
            return missing;
        }

        public static Dictionary<string, string> HiddenFields(string html)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (Match input in Regex.Matches(html, "<input[^>]*type=\"hidden\"[^>]*>", RegexOptions.IgnoreCase))
            {
                Match name = Regex.Match(input.Value, "name=\"([^\"]*)\"");
                Match value = Regex.Match(input.Value, "value=\"([^\"]*)\"");
                if (name.Success) fields[name.Groups[1].Value] = WebUtility.HtmlDecode(value.Success ? value.Groups[1].Value : "");
            }
            return fields;
        }
    }
}
