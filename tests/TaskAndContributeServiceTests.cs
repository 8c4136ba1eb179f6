using System;
using System.Data;
using DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The research-task services (Service/Task/*.asmx, called as script services by User/ManageTasks) and the
    /// contribution service (Service/Contribute.asmx, called by sub-sites through ContributeServiceProxy).
    /// </summary>
    public class TaskAndContributeServiceTests
    {
        /// <summary>
        /// Script services wrap every answer as {"d":value}, so the tests compare whole answers as
        /// text.
        /// </summary>
        static string Call(Site session, string service, string method, string json)
        {
            return session.Send("Service/Task/" + service + ".asmx/" + method, "application/json; charset=utf-8", json, null);
        }

        [Fact]
        public void TaskServicesAnswerNothingWithoutAnEditorSession()
        {
            // Counted before the visitor's calls, so the last assertion shows that the refused
            // Insert wrote no row.
            int participants = DataAccess.Model.Task.Tasks.Search(4001).Participants.Length;
            Site visitor = new Site();
            // Without a session each method answers its type's empty value: null for List and
            // Search, 0 (no new id) for Insert, false for Delete.
            Assert.Equal("{\"d\":null}", Call(visitor, "Participants", "List", "{\"menuID\":4010,\"tid\":4001}"));
            Assert.Equal("{\"d\":0}", Call(visitor, "Participants", "Insert", "{\"menuID\":4010,\"tid\":4001,\"name\":\"x\",\"birthday\":\"1980-01-01\","
                + "\"title\":0,\"positions\":0,\"education\":0,\"expertise\":\"\",\"department\":\"\"}"));
            Assert.Equal("{\"d\":false}", Call(visitor, "MainResults", "Delete", "{\"menuID\":4010,\"tid\":4001,\"id\":1}"));
            Assert.Equal("{\"d\":null}", Call(visitor, "ResearchUndertakens", "Search", "{\"menuID\":4010,\"tid\":4001,\"id\":1}"));
            Assert.Equal(participants, DataAccess.Model.Task.Tasks.Search(4001).Participants.Length);
        }

        /// <summary>The participants' JSON of task 4001 as the editor's session lists them.</summary>
        static string Participants(Site session)
        {
            return Call(session, "Participants", "List", "{\"menuID\":4010,\"tid\":4001}");
        }

        [Fact]
        public void EditorMaintainsATasksParticipantsAndResults()
        {
            Site admin = EditorSession.SignIn();      // manages every task of the column (manageAll)
            // Ticks % 100000 keeps the suffix within 0..99999, which makes a clash with a row from
            // an earlier run unlikely. The Delete below removes the row again.
            string name = "参加者" + DateTime.Now.Ticks % 100000;
            string inserted = Call(admin, "Participants", "Insert", "{\"menuID\":4010,\"tid\":4001,\"name\":\"" + name + "\","
                + "\"birthday\":\"1985-04-03\",\"title\":19,\"positions\":3,\"education\":4,\"expertise\":\"英语\",\"department\":\"英语组\"}");
            // The new id is the number inside {"d":N}. For {"d":57} (length 8), Substring(5, 2)
            // gives "57". An answer of {"d":0} would mean the insert was refused.
            string id = inserted.Substring(5, inserted.Length - 6);        // {"d":N}
            Assert.Contains("\"Name\":\"" + name + "\"", Participants(admin));

            // Update sends every field again. Only expertise and department change, and the Search
            // below checks both.
            Assert.Equal("{\"d\":true}", Call(admin, "Participants", "Update", "{\"menuID\":4010,\"tid\":4001,\"id\":" + id + ",\"name\":\"" + name
                + "\",\"birthday\":\"1985-04-03\",\"title\":19,\"positions\":3,\"education\":4,\"expertise\":\"英语教学\",\"department\":\"外语组\"}"));
            Assert.Contains("\"Expertise\":\"英语教学\",\"Department\":\"外语组\"", Call(admin, "Participants", "Search",
                "{\"menuID\":4010,\"tid\":4001,\"id\":" + id + "}"));
            Assert.Equal("{\"d\":true}", Call(admin, "Participants", "Delete", "{\"menuID\":4010,\"tid\":4001,\"id\":" + id + "}"));
            // Checked through the list, so the row is shown gone from what the editor sees.
            Assert.DoesNotContain(name, Participants(admin));

            // the results lists of the same task, read through their own services
            Assert.Contains("提问记录表", Call(admin, "MainResults", "List", "{\"menuID\":4010,\"tid\":4001}"));
            Assert.Contains("研究报告", Call(admin, "FinalResearchResults", "Search", "{\"menuID\":4010,\"tid\":4001,\"id\":1}"));
            Assert.Contains("提问策略综述", Call(admin, "RelatedResearchResults", "List", "{\"menuID\":4010,\"tid\":4001}"));
            Assert.Contains("分层作业研究", Call(admin, "ResearchUndertakens", "Search", "{\"menuID\":4010,\"tid\":4001,\"id\":1}"));
        }

        [Fact]
        public void WritesNeedTheirRightAndATaskOpenToChange()
        {
            // "editor" may only add in the column (canAdd=1, canEdit=0, canDelete=0), and task 4001 is his
            Site editor = EditorSession.SignIn("editor", "editor");
            string result = "{\"menuID\":4010,\"tid\":4001,\"id\":1,\"no\":\"1\",\"starttime\":\"2025-09-01\",\"endtime\":\"2026-01-01\","
                + "\"resultsname\":\"改名\",\"resultsform\":\"表格\",\"name\":\"陈红\"}";
            // Both writes answer false because "editor" lacks canEdit and canDelete. The List
            // after them shows the row is still there.
            Assert.Equal("{\"d\":false}", Call(editor, "MainResults", "Update", result));
            Assert.Equal("{\"d\":false}", Call(editor, "MainResults", "Delete", "{\"menuID\":4010,\"tid\":4001,\"id\":1}"));
            Assert.Contains("提问记录表", Call(editor, "MainResults", "List", "{\"menuID\":4010,\"tid\":4001}"));

            string added = Call(editor, "ResearchUndertakens", "Insert", "{\"menuID\":4010,\"tid\":4001,\"name\":\"作业设计研究\","
                + "\"category\":\"市级\",\"passtime\":\"2026-03-01\",\"department\":\"实验中学\",\"status\":\"在研\"}");
            // canAdd is enough for an insert into his own task; {"d":0} would mean it was refused.
            Assert.NotEqual("{\"d\":0}", added);
            // Removed with the manager's session because "editor" may not delete, so the insert
            // leaves no row behind.
            Assert.Equal("{\"d\":true}", Call(EditorSession.SignIn(), "ResearchUndertakens", "Delete",
                "{\"menuID\":4010,\"tid\":4001,\"id\":" + added.Substring(5, added.Length - 6) + "}"));

            // task 4002 waits for audit: its status allows no change, even to the column's manager
            Assert.Equal("{\"d\":0}", Call(EditorSession.SignIn(), "Participants", "Insert", "{\"menuID\":4010,\"tid\":4002,\"name\":\"x\","
                + "\"birthday\":\"1980-01-01\",\"title\":1,\"positions\":3,\"education\":4,\"expertise\":\"\",\"department\":\"\"}"));
        }

        static string Task(Site session, int menuID, int id)
        {
            // Tasks.asmx is called as SOAP, not as a script service, so it goes through the SOAP
            // helper with its namespace and action.
            return WebServicesTests.Soap(session, "Task/Tasks.asmx", "Search", "http://www.galdaza.com/service/task/Tasks.asmx",
                "menuID", menuID.ToString(), "id", id.ToString());
        }

        // Tasks.asmx (SOAP) shows a task to the column's manager and to its owner only
        [Fact]
        public void TheTaskServiceShowsATaskToItsOwnerAndTheColumnsManager()
        {
            Assert.Contains("<Title>课堂提问的有效性研究</Title>", Task(EditorSession.SignIn(), 4010, 4001));
            Site editor = EditorSession.SignIn("editor", "editor");     // manageAll=0 in the column
            Assert.Contains("<Title>作业量调查</Title>", Task(editor, 4010, 4002));
            // The response element is still present, so the call succeeded and simply returned
            // nothing instead of raising a SOAP fault.
            Assert.Equal("", Task(editor, 4010, 2001));      // another's task: an empty answer, not a fault
            Assert.Contains("<SearchResponse", editor.Html);
            Assert.DoesNotContain("<Title>", Task(new Site(), 4010, 4001));
        }

        /// <summary>A call of Service/Contribute.asmx as ContributeServiceProxy sends it (SOAP 1.1; the proxy class
        /// itself is not used here: under Mono it switches the test process to the web configuration).</summary>
        static string Contribute(string method, string parameters)
        {
            // The parameters go into the body unescaped, so callers escape XML themselves, as the
            // Content below does with &lt;p&gt;. The last argument is the quoted SOAPAction that
            // SOAP 1.1 expects.
            return new Site().Send("Service/Contribute.asmx", "text/xml; charset=utf-8",
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\">"
                + "<soap:Body><" + method + " xmlns=\"http://tempuri.org/\">" + parameters + "</" + method + "></soap:Body></soap:Envelope>",
                "\"http://tempuri.org/" + method + "\"");
        }

        [Fact]
        public void ContributionServiceListsItsColumnsAndRefusesWhileSwitchedOff()
        {
            Assert.Contains("<bigClassId>4001</bigClassId><name>投稿新闻</name>", Contribute("GetSiteContributeClass", ""));

            // the seed leaves contributions from sub-sites switched off (siteBasicProperty.IsAllowContribute 0)
            Assert.Contains("<IsAllowContributeResult>false</IsAllowContributeResult>", Contribute("IsAllowContribute", ""));
            string title = "关闭时的投稿" + DateTime.Now.Ticks;
            // The SaveContribute reply is not checked. The title carries the ticks, so finding no
            // row with it shows the save was refused.
            Contribute("SaveContribute", "<sc><PkId>0</PkId><IntactTitle>" + title + "</IntactTitle><UpdateTime>2026-12-13T10:00:00</UpdateTime>"
                + "<BigClassId>4001</BigClassId><UserName>branch</UserName></sc>");
            Assert.Equal(0, Database.ExecuteDataset(CommandType.Text, "SELECT * FROM siteContribute WHERE intactTitle = @t",
                new[] { Database.MakeInParam("@t", SqlDbType.VarChar, 100, title) }).Tables[0].Rows.Count);
        }

        static void SwitchContributions(int allow)
        {
            // the setting's page (Admin/manageSiteBasicProperty) is closed while the licence refuses: its
            // step is written through its own call, and the administrator's login reloads the settings
            DataRow basic = new GetData().SiteBasicProperty().Tables["table"].Rows[0];
            // Changes only the one column of the settings row read just above; the other settings
            // are written back as read.
            basic["IsAllowContribute"] = allow;
            new ModifyData().siteBasicProperty(basic);
            AdminSession.SignIn();
        }

        [Fact]
        public void SwitchedOnTheServiceSavesASubSitesContributionForTheMainSitesEditors()
        {
            string title = "子站投稿" + DateTime.Now.Ticks;
            // Switched on before the try, so the finally block always restores the seed's 0, even
            // when an assertion fails. Other tests expect contributions to be off.
            SwitchContributions(1);
            try
            {
                Assert.Contains("<IsAllowContributeResult>true</IsAllowContributeResult>", Contribute("IsAllowContribute", ""));
                Contribute("SaveContribute", "<sc><PkId>0</PkId><IntactTitle>" + title + "</IntactTitle><Author>赵老师</Author>"
                    + "<Content>&lt;p&gt;科技节开幕。&lt;/p&gt;</Content><UpdateTime>2026-12-13T10:00:00</UpdateTime><State>0</State>"
                    + "<BigClassId>4001</BigClassId><UserName>branch</UserName></sc>");
            }
            finally
            {
                SwitchContributions(0);
            }
            // Read after switching off again: a row saved while the switch was on stays.
            DataRow saved = Database.ExecuteDataset(CommandType.Text, "SELECT * FROM siteContribute WHERE intactTitle = @t",
                new[] { Database.MakeInParam("@t", SqlDbType.VarChar, 100, title) }).Tables[0].Rows[0];
            Assert.Equal("branch", saved["userName"]);
            Assert.Equal(4001, saved["bigClassId"]);
            // The state sent (0) is stored as sent.
            Assert.Equal(0, saved["state"]);
            Assert.Contains(title, EditorSession.SignIn().Get("User/manageSiteContribute.aspx"));     // 子站投稿, not yet audited
        }
    }
}
