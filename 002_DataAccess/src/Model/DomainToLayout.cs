/*
 * Stores a list of domain-to-layout-template entries in an XML file whose path each method takes
 * from the caller. Every call reads the file through List, edits its first table and writes it
 * back through Update(DataSet, path). That write also puts the written DataSet into application
 * state under "DomainToLayout". New entries get the next number after the last row's key, and
 * entries are found by that key.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;

namespace DataAccess.Model
{
    public class DomainToLayout
    {
        private int _pkId;
        private string _domain;
        private int _layoutTemplateId;
        private string _memo;

        /// <summary>
        /// Values are assigned through the properties. The key is taken as given here, while Insert
        /// computes its own.
        /// </summary>
        public DomainToLayout(int pkId,string domain,int layoutTemplateId,string memo)
        {

            this.PkId = pkId;
            this.Domain = domain;
            this.LayoutTemplateId = layoutTemplateId;
            this.Memo = memo;
        }

        public DomainToLayout()
        {

        }

        /// <summary>
        /// 自动增量
        /// </summary>
        public int PkId
        {
            set { _pkId = value; }
            get { return _pkId; }
        }

        /// <summary>
        /// 域名
        /// </summary>
        public string Domain
        {
            set { _domain = value; }
            get { return _domain; }
        }

        /// <summary>
        /// 页面模板
        /// </summary>
        public int LayoutTemplateId
        {
            set { _layoutTemplateId = value; }
            get { return _layoutTemplateId; }
        }
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
        {
            set { _memo = value; }
            get { return _memo; }
        }


        /// <summary>
        /// 根据所给域名信息修改域名列表
        /// </summary>
        public static void Update(DataSet dtl, string path)
        {
            dtl.WriteXml(path, System.Data.XmlWriteMode.WriteSchema);

            // Application state is replaced only after the write succeeded. Code reading
            // Application["DomainToLayout"] sees this set, and a request
            // context is required.
            System.Web.HttpContext.Current.Application["DomainToLayout"] = dtl;
        }

        /// <summary>
        /// 根据所给域名信息编辑指定域名信息
        /// </summary>
        public static void Update(DomainToLayout dtl, string path)
        {
            // The loop does not stop at a match, so every row with the same pkId gets the new
            // values.
            DataSet _dtl = List(path);
            if (_dtl.Tables.Count > 0)
            {
                DataTable ct = _dtl.Tables[0];
                foreach (DataRow ctr in ct.Rows)
                {
                    //编号相同则更新
                    if (ctr["pkId"].ToString() == dtl.PkId.ToString())
                    {
                        ctr["domain"] = (Object)dtl.Domain;
                        ctr["layoutTemplateId"] = (Object)dtl.LayoutTemplateId;
                        ctr["memo"] = (Object)dtl.Memo;                  
                    }
                }
            }
            // The file and application state are rewritten whenever a table was read, even if no
            // row matched.
            if (_dtl.Tables.Count > 0)
                Update(_dtl, path);
        }


        /// <summary>
        /// 根据所给域名信息添加一个域名
        /// </summary>
        public static void Insert(DomainToLayout dtl, string path)
        {
            DataSet _dtl = List(path);

            if (_dtl.Tables.Count > 0)
            {
                DataRow dtr = _dtl.Tables[0].NewRow();
                
                if (_dtl.Tables[0].Rows.Count > 0)
                {
                    // The new key is the first column of the last row plus one. This relies on
                    // pkId being the first column and on rows being kept in key order: with keys
                    // 1, 2, 4 the new key is 5.
                    dtr["pkId"] =(Object)( Convert.ToInt32(_dtl.Tables[0].Rows[_dtl.Tables[0].Rows.Count-1][0])+1);
                }
                else
                {
                    // An existing but empty table starts keys at 1.
                    dtr["pkId"] = (Object)1;
                }
                dtr["domain"] = (Object)dtl.Domain;
                dtr["layoutTemplateId"] = (Object)dtl.LayoutTemplateId;
                dtr["memo"] = (Object)dtl.Memo;
                _dtl.Tables[0].Rows.Add(dtr);
            }
            // This writes only when a table was read.
            if (_dtl.Tables.Count > 0)
                Update(_dtl, path);
        }

        /// <summary>
        /// 获取域名列表
        /// </summary>
        /// <returns>域名列表</returns>
        public static DataSet List(string path)
        {
            DataSet dsDomain = new DataSet();
            try
            {
                // Read errors, including a missing file, are swallowed and give an empty DataSet,
                // which makes every caller skip its write.
                dsDomain.ReadXml(path, XmlReadMode.ReadSchema);
            }
            catch
            {

            }
            return dsDomain;
        }

        /// <summary>
        /// 查询指定域名
        /// </summary>
        /// <param name="pkId">域名ID</param>
        /// <returns>域名</returns>
        public static DataView Search(string path, int pkId)
        {
            DataSet dsCn = List(path);
            // When no table was read, the view comes back without a table bound to it.
            DataView dvCn = new DataView();
            if (dsCn.Tables.Count > 0)
            {
                dvCn.Table = dsCn.Tables[0];
                // The key is an int, so the filter text holds only a number.
                dvCn.RowFilter = "pkId = " + pkId;
            }        
            return dvCn;
        }

        /// <summary>
        /// 删除指定域名
        /// </summary>
        /// <param name="pkId">域名ID</param>
        public static void Delete(string path,int pkId)
        {
            DataSet dsn = List(path);
            if (dsn.Tables.Count > 0 && dsn.Tables[0].Rows.Count > 0)
            {
                for (int i = 0; i < dsn.Tables[0].Rows.Count; i++)
                {
                    // Matching rows are marked deleted. The write that follows happens whenever a
                    // table exists, even if the table was empty.
                    if (dsn.Tables[0].Rows[i]["pkId"].ToString() == pkId.ToString())
                        dsn.Tables[0].Rows[i].Delete();
                }
            }
            if (dsn.Tables.Count > 0)
                Update(dsn, path);
        }
    }
}
