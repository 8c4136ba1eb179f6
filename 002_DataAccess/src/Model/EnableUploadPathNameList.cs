/*
 * Keeps a list of allowed uploader names, each with a numeric ID, in an XML file under the site's
 * Config folder. List reads the file, and Search finds a name with DataTable.Select and turns the
 * row into an object through Deserialize. IsEnable reduces that search to yes or no. Insert
 * appends a row, taking its ID from GetMaxID when none is set, and writes the whole file back with
 * its schema.
 */
using System;
using System.Data;
using System.Web;

namespace DataAccess.Model
{
    /// <summary>
    /// 允许上传者名单管理
    /// </summary>
    public class EnableUploadPathNameList
    {

        /// <summary>
        /// Resolved once through the current HTTP request when the type is first used, so that
        /// first use has to happen inside a request.
        /// </summary>
        public static string filepath =
            HttpContext.Current.Server.MapPath("~/Config/EnableUploadPathNameList.xml");

        /// <summary>
        /// ID
        /// </summary>
        private int _id;

        /// <summary>
        /// 用户名
        /// </summary>
        private string _name;

        /// <summary>
        /// ID属性
        /// </summary>
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// 名称属性
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }

        /// <summary>
        /// 获取用户列表
        /// </summary>
        public static DataTable List()
        {
            DataSet dsUploadPath = new DataSet();
            try
            {
                dsUploadPath.ReadXml(filepath, XmlReadMode.ReadSchema);
            }
            catch
            {

            }
            // A failed or empty read gives null rather than an empty table, and every caller
            // checks for it.
            if (dsUploadPath == null || dsUploadPath.Tables.Count == 0)
                return null;

            return dsUploadPath.Tables[0];
        }

        /// <summary>
        /// 查询用户是否存在
        /// </summary>
        public static EnableUploadPathNameList Search(string name)
        {
            EnableUploadPathNameList _cn = null;
            DataTable dsUploadPath = List();
            if (dsUploadPath != null && dsUploadPath.Rows.Count > 0)
            {
                //按用户名查询
                DataRow[] _drs = dsUploadPath.Select("Name = '" + name.ToString().Replace("'", "''") + "'");

                if (_drs.Length > 0)
                {
                    _cn = Deserialize(_drs[0]);
                }
            }
            return _cn;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        public static EnableUploadPathNameList Deserialize(DataRow dr)
        {
            EnableUploadPathNameList _cn = new EnableUploadPathNameList();
            try
            {
                // Any conversion failure, such as an ID that is not a number, gives null instead
                // of a partly filled object.
                _cn.ID = Convert.ToInt32(dr["ID"]);
                _cn.Name = dr["Name"].ToString();
            }
            catch
            {
                _cn = null;
            }
            return _cn;
        }

        /// <summary>
        /// 用户是否可操作
        /// </summary>
        /// <param name="name">用户名</param>
        public static bool IsEnable(string name)
        {
            if (Search(name) == null)
                return false;
            return true;
        }

        /// <summary>
        /// 根据配置插入新数据
        /// </summary>
        public static bool Insert(EnableUploadPathNameList eupnl)
        {
            try
            {
                DataTable dtListAll = List();
                if (dtListAll == null)
                    return false;

                DataRow dr = dtListAll.NewRow();
                // An ID of 0 means none was given. With an empty list GetMaxID also returns 0, so
                // the first entry keeps ID 0.
                if (eupnl.ID == 0)
                    eupnl.ID = GetMaxID();
                dr["ID"] = (Object)(eupnl.ID);
                dr["Name"] = (Object)(eupnl.Name);

                dtListAll.Rows.Add(dr);
                // Any failure, including this write, is reported as false instead of an exception.
                dtListAll.DataSet.WriteXml(filepath, System.Data.XmlWriteMode.WriteSchema);

                return true;
            }
            catch
            {
                return false;
            }
        }

        public static int GetMaxID()
        {
            try
            {
                DataTable dtListAll = List();
                if (dtListAll == null)
                    return 0;

                // Rows are sorted by ID in descending order, so the first row holds the largest
                // ID: with IDs 3 and 7 the result is 8.
                DataRow[] drs = dtListAll.Select("", "ID DESC");

                if (drs == null || drs.Length == 0)
                    return 0;

                int _mid = 0;
                int.TryParse(drs[0]["ID"].ToString(), out _mid);

                return _mid + 1;
            }
            catch
            {
                return 0;
            }

        }

    }
}
