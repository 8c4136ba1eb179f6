/*
 * Fills the page's drop-down with the places an item can be moved to, on the first request only
 * and only when UserId is non-zero. The menu id comes from the query string, is mapped to a
 * template id by a database lookup, and the permission set returns the move targets for that
 * template. Each target except the current menu becomes a list item whose value is its big class
 * id and which carries its menu id in a MenuID attribute.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DataAccess;
using SystemFramework;

namespace web.User
{
    public class MoveSaveForSingle : UserPageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected DropDownList MoveTarget;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (UserId == 0)
                return;
            // Items are built only on the first request, not on postbacks.
            if (!IsPostBack)
            {
                if (TemplateID != 0)
                {
                    PurviewUtility pu = PurviewSet;
                    List<PurviewData> MoveTargetItem = pu.MoveTarget(TemplateID);
                    ListItem myItem = null;
                    foreach (PurviewData myData in MoveTargetItem)
                    {
                        // The menu the page was opened from is left out, so an item cannot be
                        // moved to where it already is.
                        if (myData.MenuId != MenuId)
                        {
                            myItem = new ListItem();
                            myItem.Value = myData.BigClassID.ToString();
                            myItem.Attributes.Add("MenuID", myData.MenuId.ToString());
                            myItem.Text = myData.Location;
                            MoveTarget.Items.Add(myItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each read runs a fresh database query, so Page_Load queries twice; Rows[0] throws when
        /// the menu has no template row.
        /// </summary>
        protected int TemplateID
        {
            get
            {
                GetData data = new GetData();
                DataSet ds = data.GetTemplateByMenuId(MenuId);
                DataRow dr = ds.Tables[0].Rows[0];
                return Convert.ToInt32(dr["templateId"]);
            }
        }

        /// <summary>
        /// A missing menuID gives 0 through Convert.ToInt32(null); a non-numeric one throws inside
        /// the try and also gives 0.
        /// </summary>
        protected int MenuId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString["menuID"]);
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Parsed the same way as MenuId: missing or non-numeric oid yields 0.
        /// </summary>
        protected int ObjectId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString["oid"]);
                }
                catch
                {
                    return 0;
                }
            }
        }
    }
}
