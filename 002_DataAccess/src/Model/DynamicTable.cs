/*
 * Describes a custom table by key, name and creation text, and passes its create, delete, update,
 * list and lookup calls on to the ModifyData and GetData classes. Each method builds a new
 * ModifyData or GetData for one call and works only from its arguments, so these methods never
 * read the instance's own properties. Only DynamicTableSearchByPkId fills a new DynamicTable,
 * taking its values from the first returned row.
 */
namespace DataAccess.Model
{
    using System;
    using System.Data;

    /// <summary>
    /// 自定义数据表
    /// </summary>
    public class DynamicTable
    {
        #region Constructor

        /// <summary>
        /// Default constructor
        /// </summary>
        public DynamicTable()
        {
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// 主键(PkId)
        /// </summary>
        public int PkId
        {
            get { return _pkId; }
            set { _pkId = value; }
        }

        /// <summary>
        /// 表名(TableName)
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// 表结构(CreateTable)
        /// </summary>
        public string CreateTable
        {
            get { return _createTable; }
            set { _createTable = value; }
        }

        //主键
        private int _pkId;
        //表名
        private string _tableName;
        //表结构
        private string _createTable;

        #endregion

        #region Public Methods

        /// <summary>
        /// 添加自定义表
        /// </summary>
        /// <param name="dynamicTable"></param>
        public int DynamicTableInsert(DynamicTable dynamicTable)
        {
            ModifyData md=new ModifyData();
            // Returns whatever int ModifyData.DynamicTableInsert gives back for the object.
            return md.DynamicTableInsert(dynamicTable);
        }

        /// <summary>
        /// 删除自定义表
        /// </summary>
        /// <param name="pkId"></param>
        public void DynamicTableDelete(int pkId)
        {
            ModifyData md=new ModifyData();
            md.DynamicTableDelete(pkId);
        }

        /// <summary>
        /// 删除自定义表
        /// </summary>
        /// <param name="tableName"></param>
        public void DynamicTableDelete(string tableName)
        {
            // This overload identifies the table by name instead of by key.
            ModifyData md = new ModifyData();
            md.DynamicTableDelete(tableName);
        }

        /// <summary>
        /// 修改自定义表
        /// </summary>
        /// <param name="dynamicTable"></param>
        public void DynamicTableUpdate(DynamicTable dynamicTable)
        {
            ModifyData md=new ModifyData();
            md.DynamicTableUpdate(dynamicTable);
        }

        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        public DataSet DynamicTableList()
        {
            // The DataSet comes straight from GetData, unchanged.
            GetData gd=new GetData();
            return gd.DynamicTableList();
        }

        /// <summary>
        /// 按照主键查询
        /// </summary>
        /// <param name="pkId"></param>
        /// <returns></returns>
        public DynamicTable DynamicTableSearchByPkId(int pkId)
        {
            DynamicTable dynamicTable=new DynamicTable();
            GetData gd=new GetData();
            DataSet ds = gd.DynamicTableSearchByPkId(pkId);
            // Assumes the DataSet holds at least one table, since Tables[0] throws otherwise.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Only the first row is used. With no row the caller gets a fresh object with PkId
                // 0 and null TableName and CreateTable rather than null, so a miss shows in those
                // values.
                dynamicTable.PkId = Convert.ToInt32(ds.Tables[0].Rows[0]["pkId"]);
                dynamicTable.TableName = ds.Tables[0].Rows[0]["tableName"].ToString();
                dynamicTable.CreateTable = ds.Tables[0].Rows[0]["createTable"].ToString();
            }
            return dynamicTable;
        }
        #endregion
    }
}
