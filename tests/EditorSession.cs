using System;
using System.Text.RegularExpressions;

namespace Tests
{
    /// <summary>
    /// An editor's session: User/Login.aspx with the picture code read from Admin/verifyImg.aspx.
    /// Seeded editors: "admin" (password "admin", manages every column) and "editor" (password "editor").
    /// </summary>
    public static class EditorSession
    {
        /// <summary>A session signed in as "admin".</summary>
        public static Site SignIn()
        {
            return SignIn("admin", "admin");
        }

        /// <summary>A session signed in as the given editor; throws with the page's message if the login
        /// page refuses.</summary>
        public static Site SignIn(string name, string password)
        {
            Site site = new Site();
            site.Get("User/Login.aspx");
            string code = PictureCode.Read(site.GetBytes("Admin/verifyImg.aspx"));
            site.PostBack("User/Login.aspx", "username", name, "password", password, "VerifyCode", code);
            if (!site.Reached.AbsolutePath.EndsWith("/manageInfos.aspx", StringComparison.OrdinalIgnoreCase))
            {
                Match error = Regex.Match(site.Html, "<span id=\"error\">(.*?)</span>");
                throw new InvalidOperationException("User/Login.aspx refused " + name + ": " + error.Groups[1].Value);
            }
            return site;
        }
    }
}
