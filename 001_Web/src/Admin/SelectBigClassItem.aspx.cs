/*
 * Lets an admin choose which big classes are linked to a menu, where the menu id is taken from the
 * first query-string value. On the first request it fills the template dropdown and two list
 * boxes. d_b1 holds big classes whose code is one of six news-type codes, and d_b2 holds the
 * classes already linked to the menu. Any postback is handled as a save. The save reads the
 * comma-separated ids from the hidden field d_value and compares them with the stored links. It
 * deletes links that are missing from the list, inserts new ones, and then closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using SystemFramework;
using webBase;

namespace web.Admin
{
    public class SelectBigClassItem  : AdminPageBase 
    {
        protected HtmlForm myform;
        protected ScriptManager ScriptManager1;
        protected DropDownList ddlTemplate;
        protected ListBox d_b1;
        protected ListBox d_b2;
        protected HtmlInputHidden d_name;
        protected HtmlInputHidden d_value;

        #region 页面初始参数
        /// <summary>
        /// Reads the first query-string value by position, not by key, so the menu id must be the
        /// first parameter. With no query string the index lookup throws, and a non-numeric value
        /// throws from Convert.ToInt32.
        /// </summary>
        private int MenuId
        {
            get { return Convert.ToInt32(Request.QueryString[0].ToString()); }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // There is no button handler. Every postback of this form goes straight to save().
            if (!IsPostBack)
            {
                DataSet tempTemplate = new DataAccess.GetData().Template();
                ddlTemplate.DataSource = tempTemplate;
                DataView tempTemplateList = new DataView();
                tempTemplateList.Table = tempTemplate.Tables["table"];
                tempTemplateList = sbwFunctionControle.itemControle(tempTemplateList);
				tempTemplateList = CustomizeFunctionControle.ItemControle(tempTemplateList);

				ddlTemplate.DataBind();
                // Inserted after DataBind, because binding replaces the item list. This keeps
                // "全部栏目" with value "0" as the first entry.
                ddlTemplate.Items.Insert(0, new ListItem("全部栏目", "0"));
                initSelect();
            }
            else
            {
                save();
            }
        }
        private void initSelect()
        {
            DataSet ds = new DataSet();
            DataAccess.GetData gd = new DataAccess.GetData();
            ds = gd.BigClass();
            DataView dv = new DataView();
            dv.Table = ds.Tables["table"];
            dv.Sort = "name";
            // Only rows with one of these six codes are offered, sorted by name. Big classes with
            // any other code never appear in d_b1.
            dv.RowFilter = "code = 'news' or code = 'picNews' or code = 'scrollPicNews' or code = 'scrollFlashNews' or code = 'PicNews1' or code = 'PicNews2'";
            d_b1.DataSource = dv;
            d_b1.DataTextField = "name";
            // The value field is pkId, which holds the same ids that d_b2 exposes as bigClassId.
            // Both lists and d_value therefore speak in big-class ids.
            d_b1.DataValueField = "pkId";
            d_b1.DataBind();

            DataAccess.GetData gd1 = new DataAccess.GetData();
            ds = new DataSet();
            // Uses the same arguments as save(), so both methods see the same set of stored links.
            ds = gd1.BigClassAssociateByMenuId(MenuId, 1000000);
            dv = new DataView();
            dv.Table = ds.Tables["table"];
            d_b2.DataSource = dv;
            d_b2.DataTextField = "name";
            d_b2.DataValueField = "bigClassId";
            d_b2.DataBind();
        }
        private void save()
        {
            DataSet ds = new DataSet();
            DataView dv=new DataView();
            DataAccess.GetData gd = new DataAccess.GetData();
            // Reloads the links from the store, so the diff below compares against the saved state
            // rather than what the page showed.
            ds = gd.BigClassAssociateByMenuId(MenuId, 1000000);
            dv.Table = ds.Tables["table"];
            DataAccess.DeleteData dd = new DataAccess.DeleteData();
            DataAccess.ModifyData md = new DataAccess.ModifyData();

            Regex r = new Regex(",");  // 定义一个Regex对象实例
            string[] temp = r.Split(d_name.Value.ToString()); // 拆分字符串
            string[] tempValue = r.Split(d_value.Value.ToString());
            int len = tempValue.Length;
            // Splitting an empty string gives one empty element. Setting len to 0 here makes an
            // empty selection delete every link. Example: "" gives [""] and len 0, while "5,9"
            // gives len 2.
            if (tempValue[0] == "") len = 0;
            //删除
            Boolean isExist;
            // Deletion pass: each stored link whose bigClassId does not equal, as a string, any id
            // in tempValue is removed. Example: stored {3,7} with d_value "7,9" deletes 3.
            foreach (DataRowView row in dv)
            {
                isExist = false;
                for (int i = 0; i < len; i++)
                {
                    if (row["bigClassId"].ToString() == tempValue[i])
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist==false)
                {
                    dd.BigClassAssociation(MenuId, Convert.ToInt32(row["bigClassId"].ToString()));
                }
            }
            //增加
            for (int i = 0; i < len; i++)
            {
                // Insertion pass: each selected id not found among the stored rows is inserted.
                // Continuing the example, 9 is added and 7 is left alone. dv is not refreshed
                // between inserts, so an id repeated in d_value and not yet stored is inserted
                // once per occurrence.
                isExist = false;
                foreach (DataRowView row in dv)
                {
                    if (row["bigClassId"].ToString() == tempValue[i])
                    {
                        isExist = true;
                        break;
                    }
                }
                if (isExist == false)
                {
                    insert(Convert.ToInt32(tempValue[i]));
                }
            }
            // Runs after both passes, whatever they changed. The script written next closes the
            // window.
            alert("操作成功！");
            Response.Write("<script>window.close()</script>");
        }
        /// <summary>
        /// Loads a result by pkId 0 only to get a table with the right columns. It then fills a
        /// new, unattached row with the menu, the big class and pkId 0, and passes that row to
        /// ModifyData.
        /// </summary>
        private void insert(int bigClassId)         //增加
        {
            DataAccess.ModifyData md = new DataAccess.ModifyData();
            DataAccess.GetData gd = new DataAccess.GetData();
            DataSet ds = new DataSet();
            ds = gd.BigClassAssocateByPkId(0);
            DataRow row = ds.Tables["table"].NewRow();
            row["menuId"] = MenuId;
            row["bigClassId"] = bigClassId;
            row["pkId"] = 0;
            md.BigClassAssociation(row);
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent runs before base.OnInit; it wires nothing here.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
        }
        #endregion
    }
}
