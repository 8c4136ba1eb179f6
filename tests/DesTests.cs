using System;
using System.Web;
using Xunit;

namespace Tests
{
    public class DesTests
    {
        // Module/InfoSearch encrypts the select list into a hidden field that becomes the "result"
        // cookie; Module/infoSearchResult URL-decodes the cookie and decrypts it
        [Fact]
        public void InfoSearchResultReadsWhatInfoSearchWrote()
        {
            string select = "标题,作者 from news";
            string cipher = new Common.Des().Encrypto(select);
            Assert.Equal(select, new Common.Des().Decrypto(HttpUtility.UrlDecode(cipher)));
            // AdminPageBase.CheckStandAlone encrypts again and compares with the stored value
            Assert.Equal(cipher, new SystemFramework.des().Encrypto(select));
            // a plain value is no cipher text: infoSearchResult (resultformat) and
            // sbwFunctionControle.IsStandAlone catch this and keep their fallback
            Assert.ThrowsAny<Exception>(() => new Common.Des().Decrypto("title;;wrap;#000;#fff;12;0"));
        }
    }
}
