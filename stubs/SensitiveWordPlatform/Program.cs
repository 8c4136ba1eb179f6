// Stand-in for the sensitive-word monitor platform: the SOAP service DataAccess.Model.TradeService
// that DataAccess.Model.SensitiveWords.Monitor calls at the site property
// SensitiveWordMonitorPostPlatformServiceUrl when the monitor and its posting are switched on
// (comments, message-board posts). Only the call the code makes, addSensitiveRecords(in0 application
// id, in1 key, in2 monitor data XML): the key is checked as the platform checks it
// (MD5(convention + ticks) + ticks, SensitiveWords.GetKey), and every accepted post is kept, one XML
// document a line, in the file named by the second argument. Usage: SensitiveWordPlatform PORT FILE
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

string port = args.Length > 0 ? args[0] : "8091";
string store = args.Length > 1 ? args[1] : "sensitive-records.txt";
const string Convention = "SHARED_SECRET_PLACEHOLDER";   // DataAccess.Model.SensitiveWords.convention
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace ns = "http://remoting.eschoolsupport.galvador.net";

HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
while (true)
{
    HttpListenerContext context = listener.GetContext();
    int status = 200;
    XElement answer;
    try
    {
        XDocument request = XDocument.Load(context.Request.InputStream);
        XElement call = request.Root.Element(soap + "Body")?.Element(ns + "addSensitiveRecords");
        if (call == null)
        {
            throw new InvalidOperationException("unknown operation");
        }
        string appId = (string)call.Element(ns + "in0") ?? "";
        string key = (string)call.Element(ns + "in1") ?? "";
        string data = (string)call.Element(ns + "in2") ?? "";
        if (key.Length <= 32 || key.Substring(0, 32) != Md5(Convention + key.Substring(32)))
        {
            throw new InvalidOperationException("wrong key");
        }
        XElement monitor = XElement.Parse(data);   // the SensitiveWordMonitorData document
        string line = new XElement("post", new XAttribute("applicationId", appId),
            new XAttribute("received", DateTime.Now.ToString("s")), monitor).ToString(SaveOptions.DisableFormatting);
        File.AppendAllText(store, line + "\n");
        answer = new XElement(ns + "addSensitiveRecordsResponse");
    }
    catch (Exception e)
    {
        status = 500;
        answer = new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
    }
    byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XElement(soap + "Envelope", new XElement(soap + "Body", answer))).ToString());
    context.Response.StatusCode = status;
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}

static string Md5(string input)
{
    return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
}
