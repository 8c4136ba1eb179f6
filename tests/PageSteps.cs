using System;
using System.IO;
using System.Reflection;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;

namespace Tests
{
    /// <summary>
    /// The steps of a page behind the licence's gates, called as its own code (its click handlers), in an
    /// application domain that Mono's ASP.NET takes for the site (its folder, its Web.config), with a request
    /// of the page and a session of its own. A step is a static method run by Run; it makes its page with Page.
    /// </summary>
    public class PageSteps : SimpleWorkerRequest
    {
        readonly string path;

        PageSteps(string path, string query) : base(path, query, new StringWriter())
        {
            this.path = path;
        }

        // SimpleWorkerRequest takes the first folder of the path for the file
        public override string GetFilePath() { return "/" + path; }
        public override string GetPathInfo() { return ""; }

        /// <summary>Runs step with argument (read by Argument); gives what the step handed to Result.</summary>
        public static string Run(CrossAppDomainDelegate step, string argument)
        {
            AppDomain domain = AppDomain.CreateDomain("site", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData(".appPath", AdminSiteTests.SiteFolder() + "/");
            domain.SetData(".appVPath", "/");
            domain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
            domain.SetData("argument", argument);
            try
            {
                domain.DoCallBack(step);
                return (string)domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        public static string Argument { get { return (string)AppDomain.CurrentDomain.GetData("argument"); } }
        public static string Result { set { AppDomain.CurrentDomain.SetData("result", value); } }

        /// <summary>The page for a request of path and query, given its context as ProcessRequest gives it.</summary>
        public static T Page<T>(string path, string query, bool postBack) where T : Page, new()
        {
            HttpContext context = new HttpContext(new PageSteps(path, query));
            SessionStateUtility.AddHttpSessionStateToContext(context, new HttpSessionStateContainer("steps", new SessionStateItemCollection(),
                new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            HttpContext.Current = context;
            T page = new T();
            typeof(Page).GetMethod("SetContext", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { context });
            Set(page, "isPostBack", postBack);
            return page;
        }

        /// <summary>Sets a field of the page (a control, as its markup would make it).</summary>
        public static void Set(object page, string field, object value)
        {
            Type type = page.GetType();
            FieldInfo found;
            while ((found = type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) == null) type = type.BaseType;
            found.SetValue(page, value);
        }

        /// <summary>Calls the page's handler of a click.</summary>
        public static void Click(object page, string handler)
        {
            MethodInfo method = page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) throw new InvalidOperationException(page.GetType() + " has no " + handler);
            method.Invoke(page, new object[] { null, EventArgs.Empty });
        }
    }
}
