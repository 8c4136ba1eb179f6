using System;
using System.Text.RegularExpressions;

namespace Tests
{
    /// <summary>
    /// An editor's session: User/Login.aspx with the picture code read from Admin/verifyImg.aspx.
    /// Seeded editors: "admin" (password "admin"; UserPageBase lets the user named admin manage every
    /// column), "editor" (password "editor"; the licence's module check sends him to login.aspx on a
    /// column's page), "locked" (password "locked", examine 0: refused).
    /// </summary>
    public static class EditorSession
    {
        /// <summary>A session signed in as the editor "admin".</summary>
        public static Site SignIn()
        {
            return SignIn("admin", "admin");
        }

        /// <summary>A session signed in as the given editor; throws with the page's message if the login
        /// page refuses.</summary>
        public static Site SignIn(string name, string password)
        {
            Site site = new Site();
            Post(site, name, password);
            if (!site.Reached.AbsolutePath.EndsWith("/User/manageInfos.aspx", StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("User/Login.aspx refused " + name + " (" + site.Status + "): " + Message(site.Html));
            }
            return site;
        }

        /// <summary>Fills in User/Login.aspx as a person does (name, password, the code read from the
        /// picture) and sends it, once more with a new picture when the code was misread; the session then
        /// holds the page that answered.</summary>
        public static string Post(Site site, string name, string password)
        {
            return PictureCode.PostBack(site, "User/Login.aspx", "VerifyCode", ">验证码错误。<", "username", name, "password", password);
        }

        /// <summary>The text of the login page's message label (error).</summary>
        public static string Message(string html)
        {
            Match label = Regex.Match(html, "<span id=\"error\">(.*?)</span>", RegexOptions.Singleline);
            return label.Success ? label.Groups[1].Value : "";
        }
    }
}
