/*
 * Fills the MoveTarget list with the menus that the user's permissions allow for the given
 * templateID, leaving out the current menuID; nothing is filled for anonymous users, on postback
 * or when templateID is not a number.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;
using System.Collections.Generic;

namespace web.User
{
    /// <summary>
    /// MoveSave 的摘要说明。
    /// </summary>
    public class MoveSave : UserPageBase
    {
        protected HtmlForm form1;
        protected DropDownList MoveTarget;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (this.UserId == 0)
            {
                return;
            }
            if (!Page.IsPostBack)
            {
                int intTemplateID = -1000;   //选出的相等模板调用ID
                int intMenuID = 0;   //菜单ID
                // If menuID is missing or not a number, TryParse leaves it as 0.
                int.TryParse(Request.QueryString.Get("menuID"), out intMenuID);

                if (int.TryParse(Request.QueryString.Get("templateID"), out intTemplateID))
                {
                    PurviewUtility pv = this.PurviewSet;
                    List<PurviewData> likeTemplate = pv.MoveTarget(intTemplateID);
                    ListItem newItem = null;
                    foreach (PurviewData item in likeTemplate)
                    {
                        if (item.MenuId != intMenuID)
                        {
                            newItem = new ListItem();
                            // Each item's value is the big class id, and the menu id is kept in a
                            // MenuID attribute.
                            newItem.Value = item.BigClassID.ToString();
                            newItem.Attributes.Add("MenuID", item.MenuId.ToString());
                            newItem.Text = item.Location;
                            this.MoveTarget.Items.Add(newItem);
                        }
                    }
                }
            }
        }
    }
}
