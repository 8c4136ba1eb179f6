/*
 * Builds a column navigation tree and, for one configured category, the content blocks of its
 * child menus. getAparams takes the width and category id from itemParameters and the menu id from
 * the query string. If the category has no column-list record, each column list becomes its own
 * tree root. Otherwise the tree starts at the record's menu, and Initialize also loads one module
 * control for each mode-4 child of the current menu. Tree children are mode-2 menus, added
 * recursively.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;
using System.Drawing.Imaging;

namespace web.Module
{
    public class ColumnList : ModuleBase
    {
        protected TextBox itemParameters;
        protected TreeView Menu;
        protected PlaceHolder Content;

        private int _bigClassID;
        private int _menuID;
        private int _rootMenuID;
        private int _width;
        /// <summary>
        /// True when the category has no column-list record. In that mode, channel ids come from
        /// each record and no content blocks are loaded.
        /// </summary>
        private bool _isMore;
        private int _channelID;



        protected void Page_Load(object sender, EventArgs e)
        {
            getAparams();

            IList<DataAccess.Model.ColumnList> list = new List<DataAccess.Model.ColumnList>();

            DataAccess.Model.ColumnList temp = DataAccess.Model.ColumnList.Search(_bigClassID);
            if (temp == null)
            {
                _isMore = true;
                list = DataAccess.Model.ColumnList.GetAllColumnList();
            }

            // _isMore stays false whenever a record was found, since only the branch above sets
            // it.
            if (_isMore)
            {
                Menu.ExpandDepth = 1;
                for (int i = 0; i < list.Count; i++)
                {
                    // Each record sets both menu ids and the channel before Initialize, which
                    // reads them from these fields rather than from arguments.
                    _menuID = _rootMenuID = list[i].MenuID;
                    _channelID = list[i].ChannelID;
                    Initialize();
                }
                return;
            }

            _rootMenuID = temp.MenuID;

            // TryParse leaves _menuID at 0 when menuID is absent or invalid, so the root menu is
            // used.
            if (_menuID == 0)
            {
                _menuID = _rootMenuID;
            }

            Initialize();
        }

        private void Initialize()
        {
            if (!_isMore)
            {
                //如果在之前的显示模版中使用是的是实时载入，那么子菜单的栏目内容显示不出来，所以在此增加下面的代码
                DataRow[] subMenu = GetMenusByParentID(_menuID, 4);
                string strpath = string.Empty;
                for (int j = 0; j < subMenu.Length; j++)
                {
                    // Positional parameter string for the loaded module, in the same key=value@
                    // layout that itemParameters uses. The {0} in id= is filled with the control's
                    // ClientID in ShowContent.
                    strpath = "width=" + _width.ToString() +
                           "@bigClassId=" + subMenu[j]["bigClassId"].ToString() +
                           "@recorderNum=" + subMenu[j]["recorderNum"].ToString() +
                           "@layoutTemplateId=" + subMenu[j]["layoutTemplateId"].ToString() +
                           "@flagPic=@bgPic=@currentPage=1@pageSize=0@releaseDateVar=6@releaseDepartmentVar=0@click=0@newImageVar=@topImageVar=@id={0}@bottomMoreInfoImageVar=@hotImageVar=@userIntercept=" + subMenu[j]["userIntercept"].ToString() +
                           "@interceptNums=" + subMenu[j]["interceptNums"].ToString() +
                           "@columnNum=" + subMenu[j]["columnNum"].ToString() +
                            "@menuId=" + _menuID.ToString() +
                           "@contributeSortType=0";
                    ShowContent(Content, strpath, Convert.ToInt32(subMenu[j]["layoutTemplateId"]), Convert.ToInt32(subMenu[j]["bigClassId"]), subMenu[j]["name"].ToString());
                }
            }

            // With no row for the root menu, no tree is built, though any content blocks above
            // were already added.
            DataRow parentMenu = GetMenuByID(_rootMenuID);
            if (parentMenu == null)
            {
                return;
            }

            TreeNode rootNode = new TreeNode();
            rootNode.Text = parentMenu["name"].ToString();
            rootNode.NavigateUrl = GetPathAndQuery(_rootMenuID);

            Menu.Nodes.Add(rootNode);
            InitializeMenu(rootNode, _rootMenuID);
        }

        /// <summary>
        /// Link for a tree node; for example, channel 3 and menu 12 give
        /// ~/index.aspx?pkId=3&amp;menuID=12. Outside the multi-list mode, the channel is the
        /// current pkId query parameter.
        /// </summary>
        private string GetPathAndQuery(int menuID)
        {
            string channelID = _isMore ? _channelID.ToString() : Request.QueryString["pkId"];
            return "~/index.aspx?pkId=" + channelID + "&menuID=" + menuID.ToString();
        }

        /// <summary>
        /// Loads children with no count limit and keeps rows whose modeId matches. Initialize asks
        /// for mode 4 and InitializeMenu for mode 2.
        /// </summary>
        private DataRow[] GetMenusByParentID(int parentID, int modeId)
        {
            GetData data = new GetData();
            DataSet ds = data.MenuByParentId(parentID, int.MaxValue);
            DataRow[] rows = ds.Tables[0].Select("modeId=" + modeId.ToString());
            return rows;
        }

        /// <summary>
        /// First row for the menu id, or null when the query returns no table or no rows.
        /// </summary>
        private DataRow GetMenuByID(int menuID)
        {
            GetData data = new GetData();
            DataSet ds = data.MenuByPkId(menuID, int.MaxValue);
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0].Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Works depth-first: each child is added, then its own children, with one query per node,
        /// so the tree is as deep as the menu data.
        /// </summary>
        private void InitializeMenu(TreeNode rootNode, int parentID)
        {
            DataRow[] subMenu = GetMenusByParentID(parentID, 2);
            if (subMenu == null || subMenu.Length == 0)
            {
                return;
            }

            TreeNode subNode;
            for (int i = 0; i < subMenu.Length; i++)
            {
                int pkId = Convert.ToInt32(subMenu[i]["pkId"]);
                string name = subMenu[i]["name"].ToString();
                subNode = new TreeNode();
                subNode.Text = name;
                subNode.NavigateUrl = GetPathAndQuery(pkId);
                rootNode.ChildNodes.Add(subNode);
                InitializeMenu(subNode, pkId);
            }
        }

        /// <summary>
        /// Splits key=value pairs on '@' and takes values by position; only the first two are used.
        /// For example, "width=300@bigClassId=5" gives width 300 and category 5. A segment without
        /// '=' throws IndexOutOfRangeException.
        /// </summary>
        private void getAparams()
        {
            string aParams = itemParameters.Text.Trim();
            string[] params1 = aParams.Split('@');

            int length = params1.Length;
            string[] key = new string[length], value = new string[length];

            for (int i = 0; i < length; i++)
            {
                string[] keyAndvalue = params1[i].Split('=');
                key[i] = keyAndvalue[0];
                value[i] = keyAndvalue[1];
            }

            _width = Convert.ToInt32(value[0]);
            _bigClassID = Convert.ToInt32(value[1]);

            int.TryParse(Request.QueryString["menuID"], out _menuID);
        }



        /// <summary>
        /// Wraps one module in an outer div that holds a title bar and a content div. Each div gets
        /// a generic class plus one suffixed with the category id; for example, category 7 gives
        /// "ColumnListContentContainer ColumnListContentContainer7".
        /// </summary>
        private void ShowContent(Control place, string aParams, int layoutTemplateId, int bigClassID, string menuname)
        {
            //增加页面管理中的学校文档div
            HtmlGenericControl ContentOutContainer = new HtmlGenericControl("div");
            ContentOutContainer.Attributes.Add("class", "ColumnListContentContainer" + " ColumnListContentContainer" + bigClassID);
            place.Controls.Add(ContentOutContainer);

            HtmlGenericControl ContentContainer = new HtmlGenericControl("div");
            GetData data = new GetData();
            DataSet ds = data.BigClassByPkId(bigClassID);
            string ascxname;
            if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
            {
                HtmlGenericControl HeadContainer = new HtmlGenericControl("div");
                HeadContainer.Attributes.Add("class", "ColumnListContentHead" + " ColumnListContentHead" + bigClassID);
                ContentOutContainer.Controls.Add(HeadContainer);

                HeadContainer.InnerHtml = "<a class=\"title\">" + menuname + "</a><a href=\"moreinfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassID + "\" class=\"more\">更多</a>";
                ContentContainer.Attributes.Add("class", "ColumnListContentContent" + " ColumnListContentContent" + bigClassID);
                ContentOutContainer.Controls.Add(ContentContainer);

                // The category code names the .ascx file under ./Module that renders the block.
                ascxname = ds.Tables[0].Rows[0]["code"].ToString();
            }
            else
            {
                // An unknown category throws here, after the outer div was already added to the
                // placeholder.
                throw new Exception("找不到指定栏目!");
            }

            Control control = this.Page.LoadControl("./Module/" + ascxname + ".ascx");
            ContentContainer.Controls.Add(control);

            // ClientID is read only after the control is in the tree, since it depends on its
            // naming containers. The string then replaces {0}, so any other brace in aParams would
            // make Format throw. The loaded control must contain a TextBox named itemParameters
            // for the next assignment to succeed.
            string controlId = control.ClientID.ToString();
            aParams = string.Format(aParams, controlId);
            ((TextBox)control.FindControl("itemParameters")).Text = aParams;
        }
    }
}
