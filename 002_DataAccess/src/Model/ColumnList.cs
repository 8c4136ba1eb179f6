/*
 * Keeps a list of site records, each a BigClassID with a MenuID and a ChannelID, in one XML file
 * under the site's Config folder. Every operation reads the whole file into a DataSet through
 * List, changes the first table in memory and writes the whole set back with its schema through
 * Update(DataSet). Search and GetAllColumnList turn rows into ColumnList objects, while Insert,
 * Update(ColumnList) and Delete turn objects into rows. Nothing is cached between calls, so each
 * call sees the file as last written.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;

namespace DataAccess.Model
{
    /// <summary>
    /// 自定义网站管理
    /// </summary>
    public class ColumnList
    {
        /// <summary>
        /// Resolved once, when the type is first used, through the current HTTP request, so that
        /// first use must happen inside a request.
        /// </summary>
        private static string filepath =
            HttpContext.Current.Server.MapPath("~/Config/ColumnList.xml");

        private int _bigClassID;
        private int _menuID;
        private int _channelID;

        public ColumnList(int bigClassID, int menuID)
        {
            this._bigClassID = bigClassID;
            this._menuID = menuID;
        }

        public ColumnList(int bigClassID, int menuID,int channelID)
        {
            this._bigClassID = bigClassID;
            this._menuID = menuID;
            this._channelID = channelID;
        }

        public ColumnList()
        {

        }

        /// <summary>
        /// 网站ID
        /// </summary>
        public int BigClassID
        {
            set { _bigClassID = value; }
            get { return _bigClassID; }
        }

        /// <summary>
        /// 顶级模板ID
        /// </summary>
        public int MenuID
        {
            set { _menuID = value; }
            get { return _menuID; }
        }
        /// <summary>
        /// 专栏ID
        /// </summary>
        public int ChannelID
        {
            set { _channelID = value; }
            get { return _channelID; }
        }

        /// <summary>
        /// 根据所给网站信息修改网站列表
        /// </summary>
        public static void Update(DataSet dtl)
        {
            // Writes with the schema. A write failure is passed on to the caller, so it can
            // tell the file was not saved.
            dtl.WriteXml(filepath, System.Data.XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// 根据所给网站信息编辑指定网站信息
        /// </summary>
        public static void Update(ColumnList dtl)
        {
            // Rows are matched by comparing the string forms of the two values, so a row holding 5
            // matches an object with BigClassID 5. Only the first matching row is changed.
            DataSet _dtl = List();
            bool _isOperate = false;
            if (_dtl.Tables.Count > 0)
            {
                DataTable ct = _dtl.Tables[0];
                foreach (DataRow ctr in ct.Rows)
                {
                    //编号相同则更新
                    if (ctr["BigClassID"].ToString() == dtl.BigClassID.ToString())
                    {
                        ctr["MenuID"] = (Object)dtl.MenuID;
                        ctr["ChannelID"] = (Object)dtl.ChannelID;
                        _isOperate = true;
                        break;
                    }
                }
            }
            // The file is written only when a row matched, so an unknown BigClassID or an
            // unreadable file leaves it untouched.
            if (_isOperate)
                Update(_dtl);
        }


        /// <summary>
        /// 根据所给网站信息添加一个网站
        /// </summary>
        public static void Insert(ColumnList dtl)
        {
            DataSet _dtl = List();

            // When no table was read, because the file is missing or unreadable, nothing is added
            // or written. A new row is appended whether or not its BigClassID is already present.
            if (_dtl.Tables.Count > 0)
            {
                DataRow dtr = _dtl.Tables[0].NewRow();
                dtr["BigClassID"] = Convert.ToInt32(dtl.BigClassID);
                dtr["MenuID"] = Convert.ToInt32(dtl.MenuID);
                dtr["ChannelID"] = Convert.ToInt32(dtl.ChannelID);
                _dtl.Tables[0].Rows.Add(dtr);
                Update(_dtl);
            }
        }

        /// <summary>
        /// 获取网站列表
        /// </summary>
        /// <returns>网站列表</returns>
        public static DataSet List()
        {
            DataSet dsColumn = new DataSet();
            try
            {
                // Any read error is swallowed, so callers get an empty DataSet and must check
                // Tables.Count before using Tables[0].
                dsColumn.ReadXml(filepath, XmlReadMode.ReadSchema);
            }
            catch
            {

            }

            return dsColumn;
        }

        /// <summary>
        /// 查询指定网站
        /// </summary>
        /// <param name="bigClassID">网站ID</param>
        /// <returns>网站</returns>
        public static ColumnList Search(int bigClassID)
        {
            ColumnList _dl = null;
            DataSet dsCn = List();
            DataView dvCn = new DataView();
            if (dsCn.Tables.Count > 0)
            {
                dvCn.Table = dsCn.Tables[0];
                // The filter is built from an int, so its text holds only digits and a sign.
                dvCn.RowFilter = "bigClassID = " + bigClassID;
            }
            // With no table the view has no rows, so the method returns null, as it does when no
            // row matches. When several rows match, the first row of the view is used.
            if (dvCn.Count > 0)
            {
                _dl = new ColumnList();
                int _out;
                // TryParse leaves 0 in the field when a stored value does not parse.
                int.TryParse(dvCn[0]["BigClassID"].ToString(), out _out);
                _dl.BigClassID = _out;
                int.TryParse(dvCn[0]["MenuID"].ToString(), out _out);
                _dl.MenuID = _out;
                int.TryParse(dvCn[0]["ChannelID"].ToString(), out _out);
                _dl.ChannelID = _out;
            }
            return _dl;
        }


        /// <summary>
        /// 获取站点信息列表
        /// </summary>
        /// <returns></returns>
        public static IList<ColumnList> GetAllColumnList()
        {
            //声明站点的信息集合
            IList<ColumnList> _lstColumn = new List<ColumnList>();
            //获取站点信息集合
            DataSet _dsColumnList = List();
            //判断返回的数据集是否为空
            if (_dsColumnList != null && _dsColumnList.Tables.Count > 0 && _dsColumnList.Tables[0].Rows.Count > 0)
            {
                //添加站点集合
                for (int i = 0; i < _dsColumnList.Tables[0].Rows.Count; i++)
                {
                    // Convert.ToInt32 throws on an empty cell, so a single such row makes the
                    // whole call fail.
                    _lstColumn.Add(
                        new ColumnList()
                        {
                            BigClassID = Convert.ToInt32(_dsColumnList.Tables[0].Rows[i]["BigClassID"]),
                            MenuID = Convert.ToInt32(_dsColumnList.Tables[0].Rows[i]["MenuID"]),
                            ChannelID = Convert.ToInt32(_dsColumnList.Tables[0].Rows[i]["ChannelID"])
                        });
                }
            }
            return _lstColumn;
        }

        /// <summary>
        /// 删除指定网站
        /// </summary>
        /// <param name="bigClassID">网站ID</param>
        public static void Delete(int bigClassID)
        {
            DataSet dsn = List();
            if (dsn.Tables.Count > 0 && dsn.Tables[0].Rows.Count > 0)
            {
                // Every row whose BigClassID string equals the given one is deleted, and the set
                // is written back even when none matched.
                for (int i = 0; i < dsn.Tables[0].Rows.Count; i++)
                {
                    if (dsn.Tables[0].Rows[i]["bigClassID"].ToString() == bigClassID.ToString())
                        dsn.Tables[0].Rows[i].Delete();
                }
                Update(dsn);
            }
        }
    }
}
