/*
 * Lets a remote caller insert, update and delete sensitive words. Each web method first passes the
 * supplied key to SensitiveWords.Check and does nothing, without any error, when the check fails.
 * Insert and Update turn an XML payload into SensitiveWord objects through Populate, while Delete
 * takes a single id.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using DataAccess.Model;
namespace Web.Service
{
    /// <summary>
    /// SensitiveWordMonitor 的摘要说明
    /// </summary>
    [WebService(Namespace = "http://www.galdaza.example/WebService")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class SensitiveWordMonitor : System.Web.Services.WebService
    {

        [WebMethod]
        public void Insert(string xml, string key)
        {
            if (DataAccess.Model.SensitiveWords.Check(key))
            {
                // Each parsed word is inserted one at a time; an empty payload, or one that can't
                // be read, inserts nothing.
                List<SensitiveWord> list = Populate(xml);
                foreach (SensitiveWord word in list)
                {
                    DataAccess.Model.SensitiveWords.Insert(word);
                }
            }
        }

        [WebMethod]
        public void Delete(string id, string key)
        {
            if (DataAccess.Model.SensitiveWords.Check(key))
            {
                DataAccess.Model.SensitiveWords.Delete(id);
            }
        }

        [WebMethod]
        public void Update(string xml, string key)
        {
            if (DataAccess.Model.SensitiveWords.Check(key))
            {
                List<SensitiveWord> list = Populate(xml);
                SensitiveWord word = null;
                for (int i = 0; i < list.Count; i++)
                {
                    // Populate sets every pkId to 0, so each word is matched to its stored row by
                    // its ID string; e.g. ID "w12" stored with pkId 40 is updated as row 40. A
                    // word whose ID is not found still goes to Update with pkId 0.
                    if (list[i].pkId == 0)
                    {
                        word = DataAccess.Model.SensitiveWords.Get(list[i].ID);
                        if (word != null)
                        {
                            list[i].pkId = word.pkId;
                        }
                    }
                    DataAccess.Model.SensitiveWords.Update(list[i]);
                }
            }
        }

        List<SensitiveWord> Populate(string xml)
        {
            List<SensitiveWord> list = new List<SensitiveWord>();
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, DTDs and external entities named in the payload are not fetched.
            xDoc.XmlResolver = null;
            try
            {
                xDoc.LoadXml(xml);
                // Expected shape: a root SensitiveWords element whose children each hold ID, Level
                // and Word elements.
                XmlNode xNode = xDoc.SelectSingleNode("SensitiveWords");
                foreach (XmlNode xn in xNode.ChildNodes)
                {
                    SensitiveWord word = new SensitiveWord();
                    word.pkId = 0;
                    word.ID = xn["ID"].InnerText;
                    word.Level = Convert.ToInt32(xn["Level"].InnerText);
                    word.Word = xn["Word"].InnerText;
                    list.Add(word);
                }
            }
            catch { }
            // Any parse error is swallowed and the words read before it are still returned, so a
            // bad fifth child yields the first four.
            return list;
        }

    }
}
