using System;
using System.Text.RegularExpressions;

namespace Tests
{
    /// <summary>
    /// An administrator's session: Admin/login.aspx with the picture code read from Admin/verifyImg.aspx.
    /// Seeded administrators: "admin" (password "admin", the super administrator) and "manager"
    /// (password "manager1", an ordinary one).
    /// </summary>
    public static class AdminSession
    {
        /// <summary>A session signed in as "admin".</summary>
        public static Site SignIn()
        {
            return SignIn("admin", "admin");
        }

        /// <summary>A session signed in as the given administrator; throws with the page's message if the
        /// login page refuses.</summary>
        public static Site SignIn(string name, string password)
        {
            Site site = new Site();
            Post(site, name, password);
            // signed in: sent to the frame, by a redirect or (the registration not matching, as here
            // while the licence refuses) by an alert and a script
            if (!site.Reached.AbsolutePath.EndsWith("/manageSystem.aspx", StringComparison.OrdinalIgnoreCase)
                && !site.Html.Contains("<script>location='manageSystem.aspx'</script>"))
            {
                throw new InvalidOperationException("Admin/login.aspx refused " + name + " (" + site.Status + "): " + Message(site.Html));
            }
            return site;
        }

        /// <summary>Fills in Admin/login.aspx as a person does (the name, the password and the code read from
        /// the picture) and sends it, once more with a new picture when the code was misread (as a person
        /// may); the session then holds the page that answered.</summary>
        public static string Post(Site site, string name, string password)
        {
            return PictureCode.PostBack(site, "Admin/login.aspx", "VerifyCode", ">验证码错误，请重新登录<",
                "name", name, "password", password, "ok.x", "5", "ok.y", "5");
        }

        /// <summary>The text of the login page's message label (Label1).</summary>
        public static string Message(string html)
        {
            Match label = Regex.Match(html, "<span id=\"Label1\">(.*?)</span>", RegexOptions.Singleline);
            return label.Success ? label.Groups[1].Value : "";
        }
    }
}
