// The login boxes of the front page (Module/login.ascx, Module/AdminLogin.ascx): their buttons and
// start-up scripts call Service/LoginService.asmx as a script service (JSON, answer in "d").
function loginServiceCall(method, args, done) {
    var x = new XMLHttpRequest();
    x.open("POST", loginServiceUrl + method, true);
    x.setRequestHeader("Content-Type", "application/json; charset=utf-8");
    x.onreadystatechange = function () {
        if (x.readyState == 4 && x.status == 200) done(JSON.parse(x.responseText).d);
    };
    x.send(JSON.stringify(args));
}

function showLogin(notLoginTable, loginTable, sucess, name) {
    document.getElementById(notLoginTable).style.display = "none";
    document.getElementById(loginTable).style.display = "";
    document.getElementById(sucess).innerHTML = name;
}

// result of CheckUserLogin: 1 logged in, 0 logins forbidden, 2 not yet passed, 3 wrong name or password
function CheckUserLogin(name, password, notLoginTable, loginTable, sucess) {
    var userName = document.getElementById(name).value;
    loginServiceCall("CheckUserLogin", { userName: userName, userPwd: document.getElementById(password).value }, function (r) {
        if (r == 1) showLogin(notLoginTable, loginTable, sucess, userName);
        else if (r == 0) alert("对不起，系统暂停用户登录！");
        else if (r == 2) alert("对不起，您的帐号还未通过审核！");
        else alert("用户名或密码错误！");
    });
}

function CheckUserIsLogin(notLoginTable, loginTable, sucess, isAdminBox) {
    loginServiceCall("CheckUserIsLogin", {}, function (r) {
        if (r[0] == "1") showLogin(notLoginTable, loginTable, sucess, r[1]);
    });
}

function CheckAdminIsLogin(notLoginTable, adminLoginTable, adminSucc) {
    loginServiceCall("CheckAdminIsLogin", {}, function (r) {
        if (r[0] == "1") showLogin(notLoginTable, adminLoginTable, adminSucc, r[1]);
    });
}

// Module/AdminLogin: ManageType 0 signs in a user, 1 an administrator (with the picture code)
function CheckLogin(name, password, notLoginTable, loginTable, adminLoginTable, adminSucc, sucess, manageType, verifyCode) {
    if (document.getElementById(manageType).value == "0") {
        CheckUserLogin(name, password, notLoginTable, loginTable, sucess);
        return;
    }
    var userName = document.getElementById(name).value;
    loginServiceCall("CheckAdminLogin", { userName: userName, userPwd: document.getElementById(password).value, verifyCode: document.getElementById(verifyCode).value }, function (r) {
        if (r == 1) showLogin(notLoginTable, adminLoginTable, adminSucc, userName);
        else if (r == 0) alert("验证码已过期，请刷新页面！");
        else if (r == 2) alert("验证码错误！");
        else if (r == 5) alert("对不起，此管理员禁止登录！");
        else alert("用户名或密码错误！");
    });
}
