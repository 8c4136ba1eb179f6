/*
 * Loads per-category tab lists from an XML file under the site's Config folder and exposes them as
 * objects. List reads the file with its embedded schema and turns each row of the first table into
 * an instance through Deserialize, which hands the comma-separated Tabs text to the string
 * constructor. Search calls List on every lookup and returns the first entry whose BigClassID
 * matches. ToString turns the tab list back into a quoted, comma-joined string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Web;

namespace DataAccess.Model
{
    public class NewsContentTabs
    {
        private int _bigClassID;
        private IList<string> _tabs = new List<string>();
        private string _memo = "";

        /// <summary>
        /// Resolved from the current HTTP request when the type is first used, so that first use
        /// has to happen while a request is being served.
        /// </summary>
        public static string filepath = HttpContext.Current.Server.MapPath("~/Config/NewsContentTabs.xml");

        public int BigClassID
        {
            get
            {
                return _bigClassID;
            }
            set
            {
                _bigClassID = value;
            }
        }


        public IList<string> Tabs
        {
            get
            {
                return _tabs;
            }
            set
            {
                _tabs = value;
            }
        }


        public string Memo
        {
            get
            {
                return _memo;
            }
            set
            {
                _memo = value;
            }
        }


        /// <summary>
        /// Keeps the caller's list itself rather than a copy, so later changes to that list show up
        /// in Tabs.
        /// </summary>
        public NewsContentTabs(int bigClassID, IList<string> tabs, string memo)
        {
            _bigClassID = bigClassID;
            _tabs = tabs;
            _memo = memo;
        }


        public NewsContentTabs(int bigClassID, string tabs, string memo)
        {
            _bigClassID = bigClassID;
            _memo = memo;

            // Empty pieces are dropped before trimming, so "a, b,,c" yields a, b and c, but "a,
            // ,b" keeps a blank middle tab.
            string[] arrTabs = tabs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arrTabs.Length; i++)
            {
                _tabs.Add(arrTabs[i].Trim());
            }
        }


        public static NewsContentTabs Deserialize(DataRow dr)
        {
            if (dr == null)
                return null;

            int bigClassID = Convert.ToInt32(dr["BigClassID"]);
            // A DBNull Tabs value becomes an empty string here, which gives an empty tab list.
            string tabs = dr["Tabs"].ToString();
            string memo = dr["Memo"].ToString();


            return new NewsContentTabs(bigClassID, tabs, memo);
        }




        public static IList<NewsContentTabs> List()
        {
            IList<NewsContentTabs> newlabels = new List<NewsContentTabs>();


            DataSet ds = new DataSet();
            // If reading the file or converting a row throws, the rows already added are returned
            // and the rest are skipped.
            try
            {
                ds.ReadXml(filepath, XmlReadMode.ReadSchema);
                if (ds != null && ds.Tables.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        newlabels.Add(Deserialize(ds.Tables[0].Rows[i]));
                    }
                }
            }
            catch
            {
            }



            return newlabels;
        }
        public static NewsContentTabs Search(int bigClassID)
        {

            IList<NewsContentTabs> newlabels = List();

            for (int i = 0; i < newlabels.Count; i++)
            {
                if (newlabels[i].BigClassID == bigClassID)
                {
                    return newlabels[i];
                }
            }

            return null;
        }

        public override string ToString()
        {
            System.Text.StringBuilder result = new System.Text.StringBuilder("");

            for (int i = 0; i < Tabs.Count; i++)
            {
                result.Append("\"");
                result.Append(_tabs[i]);
                result.Append("\"");

                // No comma goes after the last tab, so tabs a and b give "a","b" with the quotes,
                // and an empty list gives an empty string.
                if (i != Tabs.Count - 1)
                {
                    result.Append(",");
                }
            }

            return result.ToString();

        }
    }
}
