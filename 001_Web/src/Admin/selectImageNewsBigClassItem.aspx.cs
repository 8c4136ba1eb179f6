/*
 * Lets an admin choose which image-news big classes are associated with a menu, whose id is the
 * first query-string value. The first request fills d_b1 with the image-type big classes and d_b2
 * with the classes already associated with the menu. On postback, the comma-separated ids in the
 * hidden field d_value are diffed against the stored associations. Stored rows missing from the
 * list are deleted and listed ids not yet stored are inserted, after which the page alerts and
 * closes its window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using System.Text.RegularExpressions;
using DataAccess.Model;

namespace web.Admin
{
    /// <summary>
    /// selectImageNewsBigClassItem 的摘要说明。
    /// </summary>
    public partial class SelectImageNewsBigClassItem : AdminPageBase
    {
        /// <summary>
        /// 当前所添加/引用菜单的id
        /// </summary>
        private int MenuId
        {
            // Reads the first query-string value by position, not by name, so the menu id must be
            // the first parameter; a non-numeric value throws.
            get
            { return Convert.ToInt32(Request.QueryString[0].ToString()); }
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!this.IsPostBack)
                this.initSelect();
            else
                this.save();
        }

        private void initSelect()
        {
            DataSet ds = new DataSet();
            GetData gd = new GetData();
            ds = gd.BigClass();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            // Sorted by name for display; the row filter keeps only the five listed code values,
            // so other big classes never appear in d_b1.
            dv.Sort = "name";
            /*这样写会导致当新加图片新闻栏目时，在这里看不到*/
            dv.RowFilter = "code = 'picNews' or code = 'scrollPicNews' or code = 'scrollFlashNews' or code = 'PicNews1' or code = 'PicNews2'";

            d_b1.DataSource = dv;
            d_b1.DataTextField = "name";
            d_b1.DataValueField = "pkId";
            d_b1.DataBind();

            GetData gd2 = new GetData();
            ds = new DataSet();
            // The same second argument is passed here and in save, so the right-hand list and the
            // diff source come from the same query.
            ds = gd2.BigClassAssociateByMenuId(this.MenuId, 1000000);
            dv = new DataView();
            dv.Table = ds.Tables["table"];

            d_b2.DataSource = dv;
            d_b2.DataTextField = "name";
            d_b2.DataValueField = "bigClassId";
            // d_b2 values are bigClassId from the association rows, the same ids that save
            // compares against the posted list.
            d_b2.DataBind();
        }

        private void save()
        {
            DataSet ds = new DataSet();
            DataView dv = new DataView();
            GetData gd = new GetData();
            ds = gd.BigClassAssociateByMenuId(this.MenuId, 1000000);
            dv.Table = ds.Tables["table"];
            DeleteData del = new DeleteData();
            ModifyData md = new ModifyData();

            Regex r = new Regex(",");
            String[] str1 = r.Split(d_name.Value);
            String[] str2 = r.Split(d_value.Value);
            int size = str2.Length;
            // Splitting an empty string yields one empty element, so an empty d_value means no ids
            // selected and size becomes 0, which makes the first loop delete every stored
            // association.
            if (str2[0] == "")
                size = 0;
            bool notInTable;


			// First pass deletes each stored association whose bigClassId is not among the posted
			// ids; notInTable is set to true when a match is found.
			foreach (DataRowView row in dv)
			{
				notInTable = false;
				for (int i = 0; i < size; i++)
				{
					if (row["bigClassId"].ToString() == str2[i])
					{
						notInTable = true;
						break;
					}
				}
				if (!notInTable)
				{
					del.BigClassAssociation(this.MenuId, Convert.ToInt32(row["bigClassId"].ToString()));
				}
			}

			// Second pass inserts each posted id that has no stored row; for stored {3,5} and
			// posted "5,7", 3 is deleted, 7 inserted and 5 left alone. dv still holds the rows
			// loaded before the deletes.
			for (int i = 0; i < size; i++)
			{
				notInTable = false;
				foreach (DataRowView row in dv)
				{
					if (row["bigClassId"].ToString() == str2[i])
					{
						notInTable = true;
						break;
					}
				}
				if (!notInTable)
				{
					// Convert.ToInt32 throws on a non-numeric id, and any deletions already made
					// stay applied.
					insert(Convert.ToInt32(str2[i]));
				}
					
			}
			alert("操作成功！");
			Response.Write("<script>window.close()</script>");
		}

        private void insert(int bigClassId)
        {
            ModifyData md = new ModifyData();
            GetData gd = new GetData();
            new GetData();
            DataSet ds = new DataSet();
            // The result of this lookup is used only to create a new row with the association
            // table's columns.
            ds = gd.BigClassAssocateByPkId(0);
            DataRow row = ds.Tables["table"].NewRow();
            row["menuId"] = this.MenuId;
            row["bigClassId"] = bigClassId;
            row["pkId"] = 0;
            md.BigClassAssociation(row);
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN : 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    

        }
        #endregion
    }
}
