#!/usr/bin/env python3
# Stand-in for the education bureau's information-sharing host (教育局信息共享): its SOAP web service
# "shareNews" (WSDL at <url>?WSDL), which the site compiles a proxy for at run time
# (webBase.PageBase.InvokeWebservice at webBase.Config.shareNewsUrlAddress) and calls:
#   GetShareNews(currentPage, pageSize) -> DataSet, one page of the shared news, newest first (Module/shareNews)
#   GetRecordCount() -> int, how many there are (moreInfo.aspx?...&template=sharenews)
#   GetShareNewsByPkID(pkId) -> DataSet, one article (newsInfo.aspx?pkId=&template=sharenews)
# The shared news are the rows of news.json beside this file.
# It also stands in for the host's two pages of shared template packages, which Admin/Backup/ShareBackup.aspx
# and Admin/Backup/DownToServer.aspx read:
#   GET /admin/ShareBackup/operate.aspx?action=view -> an HTML fragment listing the packages, each with a link
#       DownToServer.aspx?pkId=<n>&name=<its name, percent-encoded> (the names written as character references:
#       ShareBackup.aspx decodes what it reads 512 bytes at a time)
#   GET /admin/ShareBackup/down.aspx?pkId=<n> -> that package's zip bytes, 404 for one it doesn't have
# The packages are the .zip files of FOLDER, numbered from 1 in the order of their file names; it makes none
# itself. A package's name is the one its privilio.ini was made with (创建压缩包名称), else its file name.
# Usage: shareNews.py PORT [FOLDER]
import json, os, re, sys, zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, quote, urlsplit
from xml.sax.saxutils import escape

NS = "http://tempuri.org/"
HERE = os.path.dirname(os.path.abspath(__file__))
# Columns of a shared news row and their XML schema types (those the list and the article page read).
COLUMNS = [("pkId", "int"), ("intactTitle", "string"), ("subheading", "string"), ("useSubHeading", "int"),
           ("Author", "string"), ("AuthorMail", "string"), ("CopyFrom", "string"), ("copyFromLink", "string"),
           ("about", "string"), ("content", "string"), ("pageType", "int"), ("itemType", "int"),
           ("bigClassId", "int"), ("click", "int"), ("isTop", "int"), ("passed", "int"), ("gate", "int"),
           ("usersId", "int"), ("AuditUserID", "int"), ("updateTime", "dateTime")]
OPERATIONS = {"GetShareNews": [("currentPage", "int"), ("pageSize", "int")], "GetRecordCount": [],
              "GetShareNewsByPkID": [("pkId", "int")]}


def news():
    with open(os.path.join(HERE, "news.json"), encoding="utf-8") as f:
        rows = json.load(f)
    return sorted(rows, key=lambda r: (r["updateTime"], r["pkId"]), reverse=True)


def dataset(rows):
    """A DataSet of one table "table", written as .NET writes a DataSet result: its schema, then a diffgram."""
    schema = "".join('<xs:element name="%s" type="xs:%s" minOccurs="0" />' % c for c in COLUMNS)
    body = []
    for i, row in enumerate(rows):
        cells = "".join("<%s>%s</%s>" % (name, escape(str(row.get(name, 0 if kind == "int" else ""))), name)
                        for name, kind in COLUMNS)
        body.append('<table diffgr:id="table%d" msdata:rowOrder="%d">%s</table>' % (i + 1, i, cells))
    return ('<xs:schema id="NewDataSet" xmlns="" xmlns:xs="http://www.w3.org/2001/XMLSchema" '
            'xmlns:msdata="urn:schemas-microsoft-com:xml-msdata"><xs:element name="NewDataSet" msdata:IsDataSet="true" '
            'msdata:UseCurrentLocale="true"><xs:complexType><xs:choice minOccurs="0" maxOccurs="unbounded">'
            '<xs:element name="table"><xs:complexType><xs:sequence>' + schema +
            '</xs:sequence></xs:complexType></xs:element></xs:choice></xs:complexType></xs:element></xs:schema>'
            '<diffgr:diffgram xmlns:msdata="urn:schemas-microsoft-com:xml-msdata" '
            'xmlns:diffgr="urn:schemas-microsoft-com:xml-diffgram-v1"><NewDataSet xmlns="">' + "".join(body) +
            '</NewDataSet></diffgr:diffgram>')


def package_name(path):
    try:
        with zipfile.ZipFile(path) as z:
            ini = [e for e in z.namelist() if e.replace("\\", "/").split("/")[-1] == "privilio.ini"]
            for line in z.read(ini[0]).decode("utf-8").splitlines():
                if line.startswith("创建压缩包名称="):
                    return line.split("=", 1)[1]
    except (zipfile.BadZipFile, IndexError, UnicodeDecodeError):
        pass
    return os.path.basename(path)[:-4]


def packages():
    folder = sys.argv[2] if len(sys.argv) > 2 else ""
    files = sorted(f for f in os.listdir(folder) if f.lower().endswith(".zip")) if os.path.isdir(folder) else []
    return [(i + 1, os.path.join(folder, f), package_name(os.path.join(folder, f))) for i, f in enumerate(files)]


def call(operation, args):
    rows = news()
    if operation == "GetRecordCount":
        return str(len(rows))
    if operation == "GetShareNewsByPkID":
        return dataset([r for r in rows if r["pkId"] == args["pkId"]])
    page, size = max(args["currentPage"], 1), args["pageSize"]
    return dataset(rows[(page - 1) * size:page * size])


def wsdl(url):
    types, messages, ops, binds = [], [], [], []
    for op, params in OPERATIONS.items():
        inner = "".join('<s:element minOccurs="1" maxOccurs="1" name="%s" type="s:%s" />' % p for p in params)
        result = ('<s:element minOccurs="1" maxOccurs="1" name="%sResult" type="s:int" />' % op if op == "GetRecordCount"
                  else '<s:element minOccurs="0" maxOccurs="1" name="%sResult"><s:complexType><s:sequence>'
                       '<s:element ref="s:schema" /><s:any /></s:sequence></s:complexType></s:element>' % op)
        types.append('<s:element name="%s"><s:complexType><s:sequence>%s</s:sequence></s:complexType></s:element>'
                      '<s:element name="%sResponse"><s:complexType><s:sequence>%s</s:sequence></s:complexType></s:element>'
                      % (op, inner, op, result))
        messages.append('<wsdl:message name="%sSoapIn"><wsdl:part name="parameters" element="tns:%s" /></wsdl:message>'
                        '<wsdl:message name="%sSoapOut"><wsdl:part name="parameters" element="tns:%sResponse" /></wsdl:message>'
                        % (op, op, op, op))
        ops.append('<wsdl:operation name="%s"><wsdl:input message="tns:%sSoapIn" /><wsdl:output message="tns:%sSoapOut" />'
                   '</wsdl:operation>' % (op, op, op))
        binds.append('<wsdl:operation name="%s"><soap:operation soapAction="%s%s" style="document" />'
                     '<wsdl:input><soap:body use="literal" /></wsdl:input><wsdl:output><soap:body use="literal" />'
                     '</wsdl:output></wsdl:operation>' % (op, NS, op))
    return ('<?xml version="1.0" encoding="utf-8"?><wsdl:definitions xmlns:s="http://www.w3.org/2001/XMLSchema" '
            'xmlns:soap="http://schemas.xmlsoap.org/wsdl/soap/" xmlns:tns="%s" targetNamespace="%s" '
            'xmlns:wsdl="http://schemas.xmlsoap.org/wsdl/"><wsdl:types><s:schema elementFormDefault="qualified" '
            'targetNamespace="%s"><s:import namespace="http://www.w3.org/2001/XMLSchema" />%s</s:schema></wsdl:types>%s'
            '<wsdl:portType name="shareNewsSoap">%s</wsdl:portType><wsdl:binding name="shareNewsSoap" type="tns:shareNewsSoap">'
            '<soap:binding transport="http://schemas.xmlsoap.org/soap/http" />%s</wsdl:binding><wsdl:service name="shareNews">'
            '<wsdl:port name="shareNewsSoap" binding="tns:shareNewsSoap"><soap:address location="%s" /></wsdl:port>'
            '</wsdl:service></wsdl:definitions>' % (NS, NS, NS, "".join(types), "".join(messages), "".join(ops),
                                                    "".join(binds), escape(url)))


class Handler(BaseHTTPRequestHandler):
    def send(self, code, body, kind="text/xml; charset=utf-8"):
        data = body if isinstance(body, bytes) else body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", kind)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        url = urlsplit(self.path)
        query = parse_qs(url.query)
        if self.path.lower().endswith("?wsdl"):
            self.send(200, wsdl("http://%s%s" % (self.headers["Host"], self.path.split("?")[0])))
        elif url.path.lower() == "/admin/sharebackup/operate.aspx" and query.get("action") == ["view"]:
            rows = "".join('<li><a href="DownToServer.aspx?pkId=%d&amp;name=%s" target="_blank">%s</a></li>'
                           % (n, quote(name, safe=""), escape(name).encode("ascii", "xmlcharrefreplace").decode())
                           for n, path, name in packages())
            self.send(200, "<ul>%s</ul>" % rows, "text/html; charset=utf-8")
        elif url.path.lower() == "/admin/sharebackup/down.aspx":
            found = [path for n, path, name in packages() if [str(n)] == query.get("pkId")]
            if not found:
                self.send(404, "not found", "text/plain")
                return
            with open(found[0], "rb") as f:
                self.send(200, f.read(), "application/x-zip-compressed")
        else:
            self.send(404, "not found", "text/plain")

    def do_POST(self):
        text = self.rfile.read(int(self.headers.get("Content-Length", 0))).decode("utf-8")
        match = re.search(r"<(?:\w+:)?Body[^>]*>\s*<(?:\w+:)?(\w+)", text)
        operation = match.group(1) if match else ""
        if operation not in OPERATIONS:
            self.send(500, "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>"
                           "<faultcode>soap:Client</faultcode><faultstring>unknown operation</faultstring></soap:Fault>"
                           "</soap:Body></soap:Envelope>")
            return
        args = {}
        for name, kind in OPERATIONS[operation]:
            value = re.search(r"<(?:\w+:)?%s[^>]*>([^<]*)<" % name, text)
            args[name] = int(value.group(1)) if value else 0
        self.send(200, '<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
                       '<soap:Body><%sResponse xmlns="%s"><%sResult>%s</%sResult></%sResponse></soap:Body></soap:Envelope>'
                  % (operation, NS, operation, call(operation, args), operation, operation))

    def log_message(self, *args):
        pass


if __name__ == "__main__":
    ThreadingHTTPServer(("127.0.0.1", int(sys.argv[1])), Handler).serve_forever()
