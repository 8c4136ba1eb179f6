// Stand-in for the SMS / notice platform: the SOAP service MessageService (namespace
// http://service.office.zdsoft.net) that User/forwardmessageboard.aspx calls when a message of the
// customer's message-board columns is forwarded to other users, at the Web.config setting
// MessageServiceUrl. Only the call the code makes, sendMessage(in0 sender, in1 receivers, in2 title,
// in3 content, in4 message type, in5 channel, in6 key): the key is checked as the platform checks it
// (upper-case MD5 of the shared code and the milliseconds, then the milliseconds), and every accepted
// message is kept, one XML document a line, in the file named by the second argument.
// Usage: MessageService PORT FILE
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

string port = args.Length > 0 ? args[0] : "8096";
string store = args.Length > 1 ? args[1] : "messages.txt";
const string SendCode = "SEND_CODE_PLACEHOLDER";   // the code User/forwardmessageboard.aspx signs with
XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
XNamespace ns = "http://service.office.zdsoft.net";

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
        XElement call = request.Root.Element(soap + "Body")?.Element(ns + "sendMessage");
        if (call == null)
        {
            throw new InvalidOperationException("unknown operation");
        }
        string key = (string)call.Element(ns + "in6") ?? "";
        if (key.Length <= 32 || key.Substring(0, 32) != Md5(SendCode + key.Substring(32)))
        {
            throw new InvalidOperationException("wrong key");
        }
        XElement[] receivers = call.Element(ns + "in1")?.Elements().Select(e => new XElement("to", e.Value)).ToArray() ?? new XElement[0];
        if (receivers.Length == 0)
        {
            throw new InvalidOperationException("no receiver");
        }
        string line = new XElement("message", new XAttribute("from", (string)call.Element(ns + "in0") ?? ""),
            new XAttribute("type", (string)call.Element(ns + "in4") ?? ""), new XAttribute("channel", (string)call.Element(ns + "in5") ?? ""),
            new XAttribute("received", DateTime.Now.ToString("s")), receivers,
            new XElement("title", (string)call.Element(ns + "in2") ?? ""), new XElement("content", (string)call.Element(ns + "in3") ?? ""))
            .ToString(SaveOptions.DisableFormatting);
        File.AppendAllText(store, line + "\n");
        answer = new XElement(ns + "sendMessageResponse");
    }
    catch (Exception e)
    {
        status = 500;
        answer = new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
    }
    byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", answer))).ToString());
    context.Response.StatusCode = status;
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.OutputStream.Write(body, 0, body.Length);
    context.Response.Close();
}

static string Md5(string input)
{
    return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
}
