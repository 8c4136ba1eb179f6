using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Editors publish: links, link groups, people, ads, embedded pages, pop-up windows, the poll, the
    /// message board and its forwarding, in the seeded channel 编辑测试 (columns 5010-5020; 266525 a
    /// message board of the customer's ids, whose forwards go to the SMS platform's stand-in too).
    /// </summary>
    public class EditorPublish2Tests
    {
        static string RunFile(string name)
        {
            // The .run folder sits four directories above the test binaries; the mail and message
            // files are read from there.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.run/" + name);
        }

        /// <summary>Opens the list, follows its 添加 button and posts the add page with the fields.</summary>
        static string Add(Site editor, string list, string button, params string[] fields)
        {
            editor.Get("User/" + list);
            // The list's add button (value "添 加", with its space) redirects to the add page, which
            // Reached then holds.
            editor.PostBack("User/" + list, "ok", "添 加");
            // The fields are followed by the add page's own button name and its value.
            string[] all = new string[fields.Length + 2];
            fields.CopyTo(all, 0);
            all[fields.Length] = button;
            all[fields.Length + 1] = "添 加";
            // Site paths are relative, so the leading slash of the reached path is removed.
            return editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), all);
        }

        // each add page stores its item, which its list then shows (a text link, once passed, in
        // the channel too); a picture link needs its picture
        [Fact]
        public void LinksGroupsPeopleAdsAndEmbeddedPagesAreStored()
        {
            Site editor = EditorSession.SignIn();
            string name = EditorPublishTests.Unique("链接");
            Add(editor, "manageLetterLink.aspx?type=5010&menuId=5010", "add", "name", name, "url", "http://127.0.0.1/");
            int link;
            string row = EditorPublishTests.Row(editor.Get("User/manageLetterLink.aspx?type=5010&menuId=5010"), name, out link);
            Assert.DoesNotContain(name, new Site().Get("index.aspx?pkId=5000"));    // waiting for audit
            // The row prefix plus "pass" names that row's pass checkbox.
            editor.PostBack("User/manageLetterLink.aspx?type=5010&menuId=5010", row + "pass", "1", "save", "保 存");
            Assert.Contains(name, new Site().Get("index.aspx?pkId=5000"));          // in the channel's text links

            Assert.Contains("对不起，链接图片没有上传！", Add(editor, "managePicLink.aspx?type=5011&menuId=5011", "add", "name", name, "url", "http://127.0.0.1/"));
            Add(editor, "managePicLink.aspx?type=5011&menuId=5011", "add", "name", name, "url", "http://127.0.0.1/", "pic", "logo.gif", "width", "88", "height", "31");
            Assert.Contains(name, editor.Get("User/managePicLink.aspx?type=5011&menuId=5011"));

            Add(editor, "manageLinkGroup.aspx?type=5012&menuId=5012", "add", "name", name, "orderingTextbox", "9");
            Add(editor, "manageLinkGroup.aspx?type=5012&menuId=5012", "add", "name", name + "前", "orderingTextbox", "8");
            // Ordering 8 is listed before 9. The "<" after the name keeps the match off the longer
            // name that has a suffix.
            Assert.Matches(name + "前[\\s\\S]*" + name + "<", editor.Get("User/manageLinkGroup.aspx?type=5012&menuId=5012"));   // by ordering
            int group;
            row = EditorPublishTests.Row(editor.Get("User/manageLinkGroup.aspx?type=5012&menuId=5012"), name, out group);
            // __EVENTTARGET fires the row's link button, which redirects to the group's link page.
            editor.PostBack("User/manageLinkGroup.aspx?type=5012&menuId=5012", "__EVENTTARGET", row + "editLinkGang");
            string gang = editor.Reached.PathAndQuery.TrimStart('/');
            Assert.EndsWith("&pkId=" + group, gang);
            editor.PostBack(gang, "ok", "添 加");
            editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), "name", name + "组内", "url", "http://127.0.0.1/", "add", "添 加");
            Assert.Contains(name + "组内", editor.Get(gang));

            Add(editor, "managePeople.aspx?type=5013&menuId=5013", "ok", "name", name, "content1", "<p>介绍</p>");
            int person;
            row = EditorPublishTests.Row(editor.Get("User/managePeople.aspx?type=5013&menuId=5013"), name, out person);
            editor.PostBack("User/managePeople.aspx?type=5013&menuId=5013", "__EVENTTARGET", row + "edit");   // the person opens to edit
            Assert.Contains("value=\"" + name + "\"", editor.Html);
            // Option value 0 (人物) stays selected when the saved person is opened.
            Assert.Contains("<option selected=\"selected\" value=\"0\">人物</option>", editor.Html);
            Add(editor, "manageAd.aspx?type=5014&menuId=5014", "add", "title", name, "showUrl", "ad.gif", "url", "http://127.0.0.1/");
            Assert.Contains(name, editor.Get("User/manageAd.aspx?type=5014&menuId=5014"));
            Add(editor, "manageIncludePage.aspx?type=5015&menuId=5015", "add", "pageUrl", "http://127.0.0.1/" + name);
            Assert.Contains(name, editor.Get("User/manageIncludePage.aspx?type=5015&menuId=5015"));
        }

        // a passed pop-up window is opened by the home page
        [Fact]
        public void PassedPopUpWindowOpensOnTheHomePage()
        {
            Site editor = EditorSession.SignIn();
            string title = EditorPublishTests.Unique("欢迎");
            Add(editor, "managePopWindow.aspx?menuId=0", "ok", "title", title, "popDay", "3", "content1", "<p>欢迎</p>");
            int pkId;
            string row = EditorPublishTests.Row(editor.Get("User/managePopWindow.aspx?menuId=0"), title, out pkId);
            // The closing quote keeps a longer id from matching, so pkId 12 does not match inside
            // 123.
            Assert.DoesNotContain("popwindow.aspx?pkId=" + pkId + "\"", new Site().Get("index.aspx"));

            editor.PostBack("User/managePopWindow.aspx?menuId=0", row + "pass", "1", "save", "保 存");
            Assert.Contains("popwindow.aspx?pkId=" + pkId + "\"", new Site().Get("index.aspx"));
        }

        // the poll needs a subject; options are added; the same subject keeps the counts, a new one
        // starts them again
        [Fact]
        public void PollOptionsAndANewSubjectResetTheCounts()
        {
            Site editor = EditorSession.SignIn();
            const string poll = "User/manageResear.aspx?type=5017&menuId=5017";
            string subject = EditorPublishTests.Unique("最喜欢的课程"), first = EditorPublishTests.Unique("语文");
            editor.Get(poll);
            // An empty subject is refused. The page is loaded again because the refusal replaced
            // the form.
            Assert.Contains("调查主题不能为空！", editor.PostBack(poll, "title", "", "add", "修改主题"));
            editor.Get(poll);
            editor.PostBack(poll, "title", subject, "add", "修改主题");
            editor.PostBack(poll, "title", subject, "name", first, "ok", "添 加");
            editor.PostBack(poll, "title", subject, "name", EditorPublishTests.Unique("数学"), "ok", "添 加");
            int option;
            EditorPublishTests.Row(editor.Get(poll), first, out option);
            Assert.Contains("<td>" + first + "</td><td>0</td>", editor.Html);

            // A visitor's GET with the option's pkId counts one vote.
            new Site().Get("User/resear.aspx?bigClassId=5017&pkId=" + option);    // a visitor's vote
            // Posting the same subject again keeps the counts.
            editor.PostBack(poll, "title", subject, "add", "修改主题");
            Assert.Contains("<td>" + first + "</td><td>1</td>", editor.Get(poll));
            // A new subject starts every option at 0.
            editor.PostBack(poll, "title", EditorPublishTests.Unique("新的调查"), "add", "修改主题");
            Assert.Contains("<td>" + first + "</td><td>0</td>", editor.Get(poll));
        }

        // a reply is mailed to the poster; a forward needs a user (found by name), is listed for
        // him and goes to the SMS platform for the customer's columns (which refuses a forward to nobody)
        [Fact]
        public void ReplyIsMailedAndForwardIsRecorded()
        {
            Site editor = EditorSession.SignIn();
            const string list = "User/manageMessageBoard.aspx?type=5019&menuId=5019";
            int pkId;
            string row = EditorPublishTests.Row(editor.Get(list), "待审留言", out pkId);
            editor.PostBack(list, "__EVENTTARGET", row + "edit");
            string reply = EditorPublishTests.Unique("周一至周五开放");
            editor.PostBack(editor.Reached.PathAndQuery.TrimStart('/'), "ReContentTextBox", reply, "Save", "回 复");
            Assert.Contains("已回复", editor.Get(list));
            bool mailed = false;
            // Any file in mail/new may hold the reply, so all of them are scanned.
            foreach (string mail in Directory.GetFiles(RunFile("mail/new")))
            {
                mailed |= File.ReadAllText(mail).Contains("To: <visitor@localhost>");
            }
            Assert.True(mailed);

            editor.Get("User/forwardmessageboard.aspx?bigClassId=5019&menuId=5019&pkId=5001");
            // An empty selectedTxt is refused with a request to choose a user.
            Assert.Contains("请选择一个用户", editor.PostBack("User/forwardmessageboard.aspx?bigClassId=5019&menuId=5019&pkId=5001", "selectedTxt", "", "Save", "转 发"));
            const string chief = "User/forwardmessageboard.aspx?bigClassId=2998&menuId=2998&pkId=3004";   // 局长信箱, reached through its menu
            editor.Get(chief);
            // selectedTxt holds "user@full name|" entries.
            Assert.Contains("留言成功转发给", editor.PostBack(chief, "selectedTxt", "editor@栏目编辑|", "Save", "转 发"));
            const string forward = "User/forwardmessageboard.aspx?bigClassId=266525&menuId=5023&pkId=5002";
            string title = EditorPublishTests.Unique("请转教务处");
            editor.Get(forward);
            Assert.Contains("no receiver", editor.PostBack(forward, "selectedTxt", "", "Save", "转 发"));   // the platform's refusal
            Assert.Equal("{\"d\":[{\"UserName\":\"editor\",\"FullName\":\"栏目编辑\"}]}",   // users found by name, chosen into selectedTxt
                MemberSignInTests.Call(editor, "GetUserTrueNameByFilter", "{\"searchName\":\"栏目\"}"));
            Assert.Contains("LoginService.asmx/js", editor.Get(forward));
            Assert.Contains("<select id=\"foundUsers\"", editor.Html);
            Assert.Contains("留言成功转发给", editor.PostBack(forward, "selectedTxt", "editor@栏目编辑|", "TitleTextBox", title, "Save", "转 发"));
            Assert.Contains("<to>栏目编辑</to><title>" + title + "</title>", File.ReadAllText(RunFile("messages.txt")));

            // authority is the upper-case MD5 hex of that string.
            string authority = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile("hasEditRightsOn266525", "MD5");
            Assert.Contains("请转教务处", editor.Get("User/messageForwardShow.aspx?type=266525&menuId=5023&userId=1001&accountName=editor&authority=" + authority));
        }

        // a survey, its settings (a subject is required), a question and its options
        [Fact]
        public void SurveyIsBuiltWithQuestionsAndOptions()
        {
            Site editor = EditorSession.SignIn();
            const string surveys = "User/manageWebResear.aspx?type=5018&menuId=5018";
            string name = EditorPublishTests.Unique("满意度调查");
            editor.Get(surveys);
            editor.PostBack(surveys, "ResearName", name, "add", "添 加");
            int survey;
            string row = EditorPublishTests.Row(editor.Get(surveys), name, out survey);
            editor.PostBack(surveys, "__EVENTTARGET", row + "QuestionManage");
            string questions = editor.Reached.PathAndQuery.TrimStart('/');
            // Saving the settings without a subject is refused. The page is loaded again before
            // the valid post.
            Assert.Contains("调查主题不能为空！", editor.PostBack(questions, "title", "", "ok", "添 加"));
            editor.Get(questions);
            editor.PostBack(questions, "title", name, "ok", "添 加");
            editor.PostBack(questions, "add", "添加问题");
            editor.PostBack(questions, "txtName", "食堂满意吗", "ddlType", "radio", "update", "添 加");
            int question;
            row = EditorPublishTests.Row(editor.Get(questions), "食堂满意吗", out question);
            editor.PostBack(questions, "__EVENTTARGET", row + "AddOptions");
            string options = editor.Reached.PathAndQuery.TrimStart('/');
            editor.PostBack(options, "txtName", "满意", "update", "添 加");
            // The options page is loaded again so the second add starts from a fresh form.
            editor.Get(options);
            editor.PostBack(options, "txtName", "不满意", "update", "添 加");
            Assert.Matches("满意[\\s\\S]*不满意", editor.Get(options));
            // The question's row shows its count of 2 options.
            Assert.Matches("<td>食堂满意吗</td><td>2</td>", editor.Get(questions));
        }

        // a resource is added with its grade, subject and type, and listed with its counter
        [Fact]
        public void DownloadResourceIsListedInItsColumn()
        {
            Site editor = EditorSession.SignIn();
            const string list = "User/managedownload.aspx?type=5016&menuId=5016";
            string name = EditorPublishTests.Unique("jiaoan");
            editor.Get(list);
            editor.PostBack(list, "FilePath", "images/uploadfiles/" + name + ".doc", "FileSize", "120", "grade", "七年级",
                "subject", "语文", "AutoType", "教案", "update", "添 加");
            // The lazy match ties the cells to the row of this name. The counter of a new resource
            // is 0.
            Assert.Matches("<td>" + name + "</td>[\\s\\S]*?<td>七年级</td><td>语文</td><td>教案</td><td>0</td>", editor.Get(list));
        }
    }
}
