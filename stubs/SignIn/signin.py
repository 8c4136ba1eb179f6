#!/usr/bin/env python3
# Stand-in for the sign-in servers the site talks to, at the address that
# 001_Web/src/SELTARENLogin/SSOConfig.xml names (server and serviceUrl):
# - the SELTAREN single sign-on: its login pages (flow/login.do, seltaren/login/login.action), error
#   pages (flow/index.do, seltaren/login/index.action), logout (seltaren/login/logoutByApp.action),
#   SOAP services/SsoService and services/Sso20Service checkTicket;
# - its user data sharing: SOAP services/ShareDataService getUsers and endSync (with the WSDL the site
#   reads for endSync), services/ShareData20Service beginSync, getUsers and endSyncByResult;
# - the passport: login, logout, SOAP service/accountV1 checkTicket;
# - the mobile platform: sso?action=authc&ssoid=.
# Accounts come from users.txt. Tickets are issued by the login pages and checked against those
# issued; a logout forgets the ticket and tells the site. The server's own pushes (a user data
# synchronisation, a logout at the platform) are started with sharedata/push and seltaren/login/logout.action.
# Usage: signin.py <SSOConfig.xml> <users.txt>
import hashlib
import html
import secrets
import sys
import threading
import urllib.parse
import urllib.request
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
SSO = "http://service.seltaren.galvador.net"                      # SsoService, ShareDataService
SSO_DTO = "http://dto.seltaren.galvador.net"
SSO20 = "http://service.sharedata.server.seltaren.galvador.net"   # Sso20Service, ShareData20Service
SSO20_DTO = "http://dto.middle.seltaren.galvador.net"
KINDS = "http://service.externalinterface.archive.cnet3.galvador.net"
PASSPORT = "http://service.passport.galvador.net"
PASSPORT_DTO = "http://dto.passport.galvador.net"

accounts = {}       # name -> account
apps = {}           # passport application id -> password
tickets = {}        # ticket -> {"name", "via", "notify"}: issued by a login, forgotten at logout
syncs = {}          # synchronisation ticket -> result reported by the site (code|content), "" until then
old_results = {}    # application id -> last result sent by endSync (old synchronisation)
lock = threading.Lock()


def load_accounts(path):
    for line in open(path, encoding="utf-8"):
        line = line.strip()
        if not line or line.startswith("#"):
            continue
        f = line.split("|")
        if f[0] == "app":
            apps[f[1]] = f[2]
            continue
        accounts[f[0]] = {"name": f[0], "password": f[1], "realname": f[2], "email": f[3],
                          "admin": f[4] == "admin", "allowed": f[5] == "1", "changed": int(f[6])}


def md5(text):
    return hashlib.md5(text.encode("utf-8")).hexdigest().lower()


def issue(name, via, notify):
    ticket = secrets.token_hex(16)
    with lock:
        tickets[ticket] = {"name": name, "via": via, "notify": notify}
    return ticket


def holder(ticket, via):
    with lock:
        t = tickets.get(ticket)
    if t is None or t["via"] != via:
        return None
    return accounts.get(t["name"])


def forget(ticket):
    """Forgets a ticket and tells the site that the login came from (its logout notification page);
    gives the site's answer, None for a ticket it did not issue."""
    with lock:
        t = tickets.pop(ticket, None)
    if t is None:
        return None
    try:
        return urllib.request.urlopen(t["notify"], timeout=30).read().decode("utf-8")
    except Exception as e:
        return "notify %s: %s" % (t["notify"], e)


def sibling(url, page):
    """The address of page in the folder of url (the site's page beside the one that sent the user)."""
    parts = urllib.parse.urlsplit(url)
    folder = parts.path[:parts.path.rfind("/") + 1]
    return urllib.parse.urlunsplit((parts.scheme, parts.netloc, folder + page, "", ""))


def esc(value):
    return html.escape(str(value), quote=False)


def fields(pairs):
    return "".join("<%s>%s</%s>" % (k, esc(v), k) for k, v in pairs if v is not None)


def envelope(body):
    return ('<?xml version="1.0" encoding="UTF-8"?><soap:Envelope xmlns:soap="%s" '
            'xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"><soap:Body>%s</soap:Body></soap:Envelope>'
            % (SOAP, body))


def response(operation, ns, out):
    """A wrapped literal answer: <operationResponse><out>...</out></operationResponse>; None is nil."""
    if out is None:
        return envelope('<%sResponse xmlns="%s"><out xsi:nil="true"/></%sResponse>' % (operation, ns, operation))
    return envelope('<%sResponse xmlns="%s"><out>%s</out></%sResponse>' % (operation, ns, out, operation))


def old_user_fields(a):
    # SsoService and ShareDataService: type 1 a user, 2 an administrator; isDelete -1 not deleted
    return fields([
        ("email", a["email"]), ("isActive", "1" if a["allowed"] else "0"), ("isDelete", -1),
        ("isLock", "0" if a["allowed"] else "1"), ("loginName", a["name"]), ("modifiedDate", a["changed"]),
        ("nickname", a["realname"]), ("password", a["password"]), ("type", 2 if a["admin"] else 1)])


def old_user(a):
    return '<User xmlns="%s">%s</User>' % (SSO_DTO, old_user_fields(a))


def new_user(a):
    # Sso20Service and ShareData20Service: type 2 a user, 1 an administrator; mark 1 may sign in
    return fields([
        ("email", a["email"]), ("exField1", "sbw"), ("isdeleted", 0), ("mark", 1 if a["allowed"] else 0),
        ("name", a["name"]), ("password", a["password"]), ("realname", a["realname"]),
        ("type", 1 if a["admin"] else 2), ("updatestamp", a["changed"])])


def passport_account(a):
    return fields([
        ("email", a["email"]), ("id", "pp-" + a["name"]), ("nickname", a["realname"]), ("password", a["password"]),
        ("qq", ""), ("realName", a["realname"]), ("sex", 1), ("state", 1 if a["allowed"] else 0),
        ("type", 1 if a["admin"] else 2), ("username", a["name"])])


def share_data_wsdl(location):
    # only endSync: the site reads this to call it (webBase.PageBase.InvokeWebservice)
    return """<?xml version="1.0" encoding="UTF-8"?>
<wsdl:definitions targetNamespace="%(ns)s" xmlns:tns="%(ns)s" xmlns:wsdl="http://schemas.xmlsoap.org/wsdl/"
    xmlns:soap="http://schemas.xmlsoap.org/wsdl/soap/" xmlns:xsd="http://www.w3.org/2001/XMLSchema">
  <wsdl:types>
    <xsd:schema targetNamespace="%(ns)s" elementFormDefault="qualified">
      <xsd:element name="endSync"><xsd:complexType><xsd:sequence>
        <xsd:element name="in0" type="xsd:string" nillable="true" minOccurs="1" maxOccurs="1"/>
      </xsd:sequence></xsd:complexType></xsd:element>
      <xsd:element name="endSyncResponse"><xsd:complexType><xsd:sequence/></xsd:complexType></xsd:element>
    </xsd:schema>
  </wsdl:types>
  <wsdl:message name="endSyncRequest"><wsdl:part name="parameters" element="tns:endSync"/></wsdl:message>
  <wsdl:message name="endSyncResponse"><wsdl:part name="parameters" element="tns:endSyncResponse"/></wsdl:message>
  <wsdl:portType name="ShareDataServicePortType">
    <wsdl:operation name="endSync">
      <wsdl:input name="endSyncRequest" message="tns:endSyncRequest"/>
      <wsdl:output name="endSyncResponse" message="tns:endSyncResponse"/>
    </wsdl:operation>
  </wsdl:portType>
  <wsdl:binding name="ShareDataServiceHttpBinding" type="tns:ShareDataServicePortType">
    <soap:binding style="document" transport="http://schemas.xmlsoap.org/soap/http"/>
    <wsdl:operation name="endSync">
      <soap:operation soapAction=""/>
      <wsdl:input name="endSyncRequest"><soap:body use="literal"/></wsdl:input>
      <wsdl:output name="endSyncResponse"><soap:body use="literal"/></wsdl:output>
    </wsdl:operation>
  </wsdl:binding>
  <wsdl:service name="ShareDataService">
    <wsdl:port name="ShareDataServiceHttpPort" binding="tns:ShareDataServiceHttpBinding">
      <soap:address location="%(location)s"/>
    </wsdl:port>
  </wsdl:service>
</wsdl:definitions>""" % {"ns": SSO, "location": esc(location)}


def login_form(action, hidden, message):
    inputs = "".join('<input type="hidden" name="%s" value="%s">' % (esc(k), html.escape(v)) for k, v in hidden.items())
    return ('<html><head><meta charset="utf-8"><title>统一身份认证</title></head><body>'
            '<form method="post" action="%s">%s<p>%s</p>'
            '用户名：<input name="loginName"> 密码：<input name="password" type="password"> '
            '<input type="submit" value="登录"></form></body></html>' % (action, inputs, esc(message)))


class Handler(BaseHTTPRequestHandler):
    def send(self, status, body, content_type="text/html; charset=utf-8", location=None):
        data = body.encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        if location:
            self.send_header("Location", location)
        self.end_headers()
        self.wfile.write(data)

    def query(self):
        return {k: v[0] for k, v in urllib.parse.parse_qs(urllib.parse.urlsplit(self.path).query, keep_blank_values=True).items()}

    def form(self):
        length = int(self.headers.get("Content-Length") or 0)
        body = self.rfile.read(length).decode("utf-8")
        return {k: v[0] for k, v in urllib.parse.parse_qs(body, keep_blank_values=True).items()}

    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        q = self.query()
        if path in ("/flow/login.do", "/seltaren/login/login.action"):
            self.send(200, login_form(path, q, ""))
        elif path in ("/flow/index.do", "/seltaren/login/index.action"):
            self.send(200, "<html><head><meta charset=\"utf-8\"></head><body><p>%s</p></body></html>" % esc(q.get("errorMsg", "")))
        elif path in ("/seltaren/login/logoutByApp.action", "/seltaren/login/logout.action"):
            # logoutByApp: the site signs its user out here; logout.action: the user signs out at
            # the platform. Either way the ticket is forgotten and the site told.
            self.send(200, forget(q.get("ticketid", "")) or "unknown ticket", "text/plain; charset=utf-8")
        elif path.lower() == "/login":
            self.passport_login(q, None)
        elif path.lower() == "/logout":
            self.passport_logout(q)
        elif path == "/sso":
            self.mobile(q, None)
        elif path == "/services/ShareDataService" and "wsdl" in urllib.parse.urlsplit(self.path).query.lower():
            self.send(200, share_data_wsdl("http://%s/services/ShareDataService" % self.headers["Host"]), "text/xml; charset=utf-8")
        elif path == "/sharedata/push":
            self.push(q)
        elif path == "/sharedata/result":
            with lock:
                result = syncs.get(q["ticketid"], "") if "ticketid" in q else old_results.get(q.get("appID", ""), "")
            self.send(200, result, "text/plain; charset=utf-8")
        else:
            self.send(404, "not found")

    def do_POST(self):
        path = urllib.parse.urlsplit(self.path).path
        if path.startswith("/services/") or path.startswith("/service/"):
            return self.soap(path)
        f = self.form()
        if path in ("/flow/login.do", "/seltaren/login/login.action"):
            self.sso_login(path, f)
        elif path == "/login":
            self.passport_login(f, f)
        elif path == "/sso":
            self.mobile(f, f)
        else:
            self.send(404, "not found")

    def signed_in(self, f):
        a = accounts.get(f.get("loginName", "").strip())
        if a is None or a["password"] != f.get("password", ""):
            return None
        return a

    def sso_login(self, path, f):
        hidden = {k: v for k, v in f.items() if k not in ("loginName", "password")}
        a = self.signed_in(f)
        if a is None:
            return self.send(200, login_form(path, hidden, "用户名或密码错误"))
        service = f.get("service", "")
        new = path == "/seltaren/login/login.action"
        # the platform tells the site of a logout at SELTARENLogin/index.aspx?ticketid=
        ticket = issue(a["name"], "sso20" if new else "sso", sibling(service, "index.aspx") + "?ticketid=")
        with lock:
            tickets[ticket]["notify"] += ticket
        back = "seltaren.ticket=" + ticket + "&mustlogin=" + urllib.parse.quote(f.get("mustlogin", ""))
        if new:
            back += "&version=2.0"
        if f.get("fromSmallLogin"):
            back += "&fromSmallLogin=" + urllib.parse.quote(f["fromSmallLogin"])
        self.send(302, "", location=service + ("&" if "?" in service else "?") + back)

    def passport_login(self, q, f):
        # server: the application id; url: the site page that sent the user; root: 1 when the site
        # is the web root; auth: MD5(application password + id + url + root)
        app, url, root = q.get("server", ""), q.get("url", ""), q.get("root", "")
        if app not in apps or md5(apps[app] + app + url + root) != q.get("auth", ""):
            return self.send(403, "应用系统验证失败")
        if f is None:
            return self.send(200, login_form("/login", {"server": app, "url": url, "root": root, "auth": q["auth"]}, ""))
        a = self.signed_in(f)
        if a is None:
            return self.send(200, login_form("/login", {"server": app, "url": url, "root": root, "auth": q["auth"]}, "用户名或密码错误"))
        parts = urllib.parse.urlsplit(url)
        base = "/" if root == "1" else "/" + parts.path.strip("/").split("/")[0] + "/"
        site = urllib.parse.urlunsplit((parts.scheme, parts.netloc, base, "", ""))
        ticket = issue(a["name"], "passport", None)
        with lock:
            tickets[ticket]["notify"] = site + "PPLogin/Loginout.aspx?ticket=" + ticket
        self.send(302, "", location=site + "PPLogin/Login.aspx?ticket=" + ticket)

    def passport_logout(self, q):
        app, ticket, url = q.get("server", ""), q.get("ticket", ""), q.get("url", "")
        if app not in apps or md5(apps[app] + app + ticket + url) != q.get("auth", ""):
            return self.send(403, "应用系统验证失败")
        forget(ticket)
        self.send(302, "", location=url)

    def mobile(self, q, f):
        action = q.get("action", "")
        if action == "authc":
            # the site asks who holds an ssoid: <result> with the user, empty when unknown
            a = holder(q.get("ssoid", ""), "mobile")
            user = "" if a is None else fields([("ssoid", q["ssoid"]), ("userid", "m-" + a["name"]),
                                                 ("username", a["name"]), ("realname", a["realname"])])
            return self.send(200, "<result>%s</result>" % user, "text/xml; charset=utf-8")
        if action == "login":
            # the platform's own login; service is the site's MobileLogin/Login.aspx
            if f is None:
                return self.send(200, login_form("/sso", q, ""))
            a = self.signed_in(f)
            if a is None:
                return self.send(200, login_form("/sso", {k: v for k, v in f.items() if k not in ("loginName", "password")}, "用户名或密码错误"))
            service = f.get("service", "")
            # the site signs a user out at its page with an action other than authc
            ssoid = issue(a["name"], "mobile", service + "?action=logout&ssoid=")
            with lock:
                tickets[ssoid]["notify"] += ssoid
            return self.send(302, "", location=service + "?action=authc&ssoid=" + ssoid)
        if action == "logout":
            return self.send(200, forget(q.get("ssoid", "")) or "unknown ssoid", "text/plain; charset=utf-8")
        self.send(400, "unknown action")

    def push(self, q):
        # the platform pushes its user data: it calls the site's SELTARENLogin/ShareData.aspx
        # (app), with a synchronisation ticket (version 2.0) or the old sync code and appID
        app = q["app"]
        if q.get("version"):
            ticket = secrets.token_hex(16)
            with lock:
                syncs[ticket] = ""
            target = app + "?version=" + urllib.parse.quote(q["version"]) + "&ticketid=" + ticket
            answer = "ticketid=" + ticket
        else:
            target = app + "?sync=" + urllib.parse.quote(q.get("sync", "000")) + "&appID=" + urllib.parse.quote(q.get("appID", ""))
            answer = "appID=" + q.get("appID", "")
        urllib.request.urlopen(target, timeout=60).read()
        self.send(200, answer, "text/plain; charset=utf-8")

    def soap(self, path):
        length = int(self.headers.get("Content-Length") or 0)
        body = ET.fromstring(self.rfile.read(length))
        call = body.find("{%s}Body" % SOAP)[0]
        operation = call.tag.split("}")[1]
        args = {c.tag.split("}")[1]: c for c in call}

        def text(name):
            e = args.get(name)
            return "" if e is None or e.text is None else e.text

        def child(name, field):
            e = args.get(name)
            if e is None:
                return ""
            for c in e:
                if c.tag.split("}")[1] == field:
                    return c.text or ""
            return ""

        service = path.rsplit("/", 1)[1]
        if service == "SsoService" and operation == "checkTicket":
            a = holder(text("in0"), "sso")
            return self.send(200, response(operation, SSO, None if a is None else self.qualified(old_user_fields(a), SSO_DTO)), "text/xml; charset=utf-8")
        if service == "Sso20Service" and operation == "checkTicket":
            a = holder(text("in0"), "sso20")
            return self.send(200, response(operation, SSO20, None if a is None else self.qualified(new_user(a), SSO20_DTO)), "text/xml; charset=utf-8")
        if service == "ShareDataService" and operation == "getUsers":
            since = int(text("in0") or 0)
            users = "".join(old_user(a) for a in accounts.values() if a["changed"] > since)
            return self.send(200, response(operation, SSO, users), "text/xml; charset=utf-8")
        if service == "ShareDataService" and operation == "endSync":
            result = ET.fromstring(text("in0").split("?>", 1)[-1])
            row = result[0]
            values = {c.tag: c.text or "" for c in row}
            with lock:
                old_results[values.get("appID", "")] = values.get("code", "") + "|" + values.get("content", "")
            return self.send(200, envelope('<endSyncResponse xmlns="%s"/>' % SSO), "text/xml; charset=utf-8")
        if service == "ShareData20Service" and operation == "beginSync":
            ticket = child("in0", "ticketid")
            with lock:
                known = ticket in syncs
            if not known:
                return self.fault("unknown synchronisation ticket")
            param = fields([("ticketid", ticket), ("unitid", ""), ("updatestamp", 0), ("version", "2.0")])
            kinds = '<dataKinds><string xmlns="%s">user</string></dataKinds>' % KINDS
            return self.send(200, response(operation, SSO20, self.qualified(kinds + param, SSO20_DTO)), "text/xml; charset=utf-8")
        if service == "ShareData20Service" and operation == "getUsers":
            with lock:
                known = child("in0", "ticketid") in syncs
            if not known:
                return self.fault("unknown synchronisation ticket")
            since = int(child("in0", "updatestamp") or 0)
            users = "".join('<UserDto xmlns="%s">%s</UserDto>' % (SSO20_DTO, new_user(a)) for a in accounts.values() if a["changed"] > since)
            return self.send(200, response(operation, SSO20, users), "text/xml; charset=utf-8")
        if service == "ShareData20Service" and operation == "endSyncByResult":
            ticket = child("in0", "ticketid")
            with lock:
                if ticket in syncs:
                    syncs[ticket] = child("in0", "code") + "|" + child("in0", "content")
            return self.send(200, envelope('<endSyncByResultResponse xmlns="%s"/>' % SSO20), "text/xml; charset=utf-8")
        if service == "accountV1" and operation == "checkTicket":
            app, ticket = text("in0"), text("in1")
            a = None
            if app in apps and md5(apps[app] + app + ticket) == text("in2"):
                a = holder(ticket, "passport")
            return self.send(200, response(operation, PASSPORT, None if a is None else self.qualified(passport_account(a), PASSPORT_DTO)), "text/xml; charset=utf-8")
        self.fault("no operation %s at %s" % (operation, path))

    @staticmethod
    def qualified(elements, ns):
        """Puts the top-level elements of a fragment in the data types' namespace."""
        root = ET.fromstring("<r>%s</r>" % elements)
        out = []
        for e in root:
            e.set("xmlns", ns)
            out.append(ET.tostring(e, encoding="unicode"))
        return "".join(out)

    def fault(self, message):
        self.send(500, envelope('<soap:Fault><faultcode>soap:Server</faultcode><faultstring>%s</faultstring></soap:Fault>' % esc(message)),
                  "text/xml; charset=utf-8")

    def log_message(self, format, *args):
        print("%s %s" % (self.address_string(), format % args), flush=True)


def main():
    config = ET.parse(sys.argv[1]).getroot().find("Table")
    server = urllib.parse.urlsplit(config.find("server").text)
    load_accounts(sys.argv[2])
    ThreadingHTTPServer(("127.0.0.1", server.port or 80), Handler).serve_forever()


if __name__ == "__main__":
    main()
