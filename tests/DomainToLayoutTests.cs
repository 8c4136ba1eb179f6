using System.Data;
using System.IO;
using DataAccess.Model;
using Xunit;

namespace Tests
{
    public class DomainToLayoutTests
    {
        [Fact]
        public void ListAndSearchReadTheDomainFile()
        {
            string path = Path.GetTempFileName();
            DataSet ds = new DataSet("NewDataSet");
            DataTable t = ds.Tables.Add("domainToLayout");
            t.Columns.Add("pkId", typeof(int));
            t.Columns.Add("domain", typeof(string));
            t.Columns.Add("layoutTemplateId", typeof(int));
            t.Columns.Add("memo", typeof(string));
            t.Rows.Add(1, "www.example.test", 7, "main");
            t.Rows.Add(2, "news.example.test", 9, "");
            // WriteSchema stores the column types, so pkId and layoutTemplateId read back as ints
            // and Search can match 2.
            ds.WriteXml(path, XmlWriteMode.WriteSchema);

            Assert.Equal(2, DomainToLayout.List(path).Tables[0].Rows.Count);
            DataView found = DomainToLayout.Search(path, 2);
            Assert.Equal(1, found.Count);
            Assert.Equal("news.example.test", found[0]["domain"]);
            Assert.Equal(9, found[0]["layoutTemplateId"]);
            // A file that does not exist gives an empty view rather than an exception.
            Assert.Equal(0, DomainToLayout.Search(path + ".missing", 1).Count);
            File.Delete(path);
        }
    }
}
