/*
 * Sets the enabled state, visibility, tooltips and choices of list and button controls on
 * content-management pages from a PurviewData permission object. The menuId constructor loads the
 * privilege rows for that menu and whether the menu is a contribute class. The drop-down and
 * radio-list builders read status labels from those rows, so they need an instance built that way.
 * Each builder filters the one shared privilege view and splits its itemChinese text on '|' into
 * items whose value is the label's position. It then applies the permission and tries to select
 * the current value.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using DataAccess;


namespace web
{

	public class InitControl
    {
        /// <summary>
        /// Every list builder uses this one view and overwrites its RowFilter, so the filter left
        /// in place is whichever builder ran last.
        /// </summary>
        private DataView privilegeDataView;
        /// <summary>
        /// Chooses between the contribute and common audit lists for type 1.
        /// </summary>
        private bool isContributeClass;

        public InitControl(int menuId)
        {
            InitStateData(menuId);
        }
        /// <summary>
        /// Leaves privilegeDataView null, so an instance made this way can only use the button,
        /// checkbox and link methods.
        /// </summary>
        public InitControl()
        {
        }

        private void InitStateData(int menuId)
        {
            DataSet ds = new TemplatePrivilegeSet().GetTemplatePrivilegeSet();
            this.privilegeDataView = new TemplatePrivilegeSet().GetNodesPrivilegeSetByMenuId(menuId, ds);
            this.isContributeClass = new PurviewUtility().IsContributeClass(menuId);
        }

        //初始化状态下拉列表
        public void InitStateDropDownList(DropDownList ddl, int value, int type, PurviewData pdata)
        {
            // Type 1 builds the audit list, 2 the recommend list and 3 the top list; any other
            // type leaves ddl untouched.
            switch (type)
            {
                case 1:
                    if (this.isContributeClass)
                    {
                        this.InitAuditDropDownListInContributeClass(ddl, value, pdata);
                    }
                    else
                    {
                        this.InitAuditDropDownListInCommonClass(ddl, value, pdata);
                    }
                    break;
                case 2:
                    this.InitSetRecommendDropDownList(ddl, value, pdata);
                    break;
                case 3:
                    this.InitSetTopDropDownList(ddl, value, pdata);
                    break;
            }
        }

        //初始化删除复选框
        public void InitDelCheckBox(CheckBox ck, PurviewData pdata)
        {
            ck.Enabled = pdata.CanDelete;
            if (!pdata.CanDelete)
            {
                ck.ToolTip = "对不起，您没有权限删除信息！";
            }
            // For Role 1, the checkbox is hidden when delete is not allowed, instead of only being
            // greyed out.
            if (pdata.Role == 1)
            {
                ck.Visible = pdata.CanDelete;
            }
        }

        //初始化移动按钮
        public void InitMoveButton(Button bt, PurviewData pdata)
        {
            // Moving depends on the delete permission and uses the same Role 1 hiding rule as the
            // delete checkbox.
            bt.Enabled = pdata.CanDelete;
            if (!pdata.CanDelete)
            {
                bt.ToolTip = "对不起，您没有权限删除信息！";
            }
            if (pdata.Role == 1)
            {
                bt.Visible = pdata.CanDelete;
            }
        }

        //初始化编辑链接按钮
        public void InitEditLinkButton(LinkButton lb, PurviewData pdata)
        {
            lb.Enabled = pdata.CanEdit;
            if (!pdata.CanEdit)
            {
                lb.ToolTip = "对不起，您没有权限编辑信息！";
            }
        }

        //初始化添加按钮
        public void InitAddButton(Button bt, PurviewData pdata)
        {
            bt.Enabled = pdata.CanAdd;
            if (!pdata.CanAdd)
            {
                bt.ToolTip = "对不起，您没有添加信息的权限！";
                // The pointer cursor is added only to the disabled button, together with the
                // tooltip that explains why it cannot be used.
                bt.Style.Add("cursor", "pointer");
            }
        }

        //初始化题库分类管理审核下拉选单(弹出式)
        private void InitAuditDropDownListInContributeClass(DropDownList ddl, int value, PurviewData pdata)
        {
            ddl.Items.Clear();
            DataView dv = this.privilegeDataView;
            dv.RowFilter = "privilegeName = 'canAuditContribute'";
            // Reads the first row that matches the filter; the privilege set must contain that
            // row, or the index throws.
            string chineseContent = dv[0]["itemChinese"].ToString();//获取有效的权限项中文说明
            string[] status = chineseContent.Split('|');
            for (int i = 0; i < status.Length; i++)
            {
                //推荐员则不能挑选未投稿的信息来审核
                if (pdata.Role == 1)
                {
                    // Values keep the original position. With labels 未投稿|X|Y, a Role 1 user gets X
                    // valued 1 and Y valued 2, so selecting by value still matches the stored
                    // state.
                    if (status[i] != "未投稿")
                    {
                        ddl.Items.Add(new ListItem(status[i], i.ToString()));
                    }
                }
                else
                {
                    //管理员可以看到所有信息状态
                    ddl.Items.Add(new ListItem(status[i], i.ToString()));
                }
            }

                // pdata is dereferenced here without a null check, so callers must pass one.
                ddl.Enabled = pdata.CanAudit;
                if (!pdata.CanAudit)
                {
                    ddl.ToolTip = "对不起，您没有权限审核信息！";
                }
                try
                {
                    // Setting a value that no item carries throws; the exception is swallowed and
                    // the list keeps its default selection.
                    ddl.SelectedValue = value.ToString();
                }
                catch
                {
                    return;
                }
        }

        //初始化题库批量审核单选框(弹出式)
        public void InitAuditRadioButtonListInContributeClass(RadioButtonList rbl, int state, PurviewData pdata)
        {
            rbl.Items.Clear();
            DataView dv = this.privilegeDataView;
            dv.RowFilter = "privilegeName = 'canAuditContribute'";
            string chineseContent = dv[0]["itemChinese"].ToString();//获取有效的权限项中文说明
            string[] status = chineseContent.Split('|');
            for (int i = 0; i < status.Length; i++)
            {
                //推荐员则不能挑选未投稿与未审的信息来审核
                if (pdata.Role == 1)
                {
                    // Role 1 never sees 未投稿, and sees 未审 only when the current state is 2.
                    if (status[i] != "未投稿" && (state == 2 || status[i] != "未审"))
                    {
                        rbl.Items.Add(new ListItem(status[i], i.ToString()));
                    }

                }
                else
                {
                    //管理员可以看到所有信息状态
                    rbl.Items.Add(new ListItem(status[i], i.ToString()));
                }
            }

                rbl.Enabled = pdata.CanAudit;
                if (!pdata.CanAudit)
                {
                    rbl.ToolTip = "对不起，您没有权限审核信息！";
                }
                try
                {
                    // An unmatched state is swallowed the same way, and no radio item ends up
                    // chosen.
                    rbl.SelectedValue = state.ToString();
                }
                catch
                {
                    return;
                }
        }

        //初始化题库查看链接按钮(弹出式)
        public void InitViewLinkButtonInContributeClass(LinkButton lb, int state, PurviewData pdata, int pkId)
        {
            // Role 1 users never get the view link; everyone else sees it, but it is clickable
            // only for states 3 and 4.
            if (pdata.Role == 1)
            {
                lb.Visible = false;
                return;
            }
            lb.Visible = true;
            //只有已审的题库才可以查看
            if (state == 3 || state == 4)
            {
                lb.Enabled = true;
                // The onclick opens the view window for this pkId in the browser and returns
                // false, so the link does not post back.
                lb.Attributes["onclick"] = "javascript:openViewWin(" + pkId + ");return false;";
                return;
            }
            lb.Enabled = false;
        }

        //初始化普通分类管理审核下拉选单
        private void InitAuditDropDownListInCommonClass(DropDownList ddl, int value, PurviewData pdata)
        {
            ddl.Items.Clear();
            DataView dv = this.privilegeDataView;
            dv.RowFilter = "privilegeName = 'canAuditNews'";
            string chineseContent = dv[0]["itemChinese"].ToString();//获取有效的权限项中文说明
            string[] status = chineseContent.Split('|');
            for (int i = 0; i < status.Length; i++)
            {
                ddl.Items.Add(new ListItem(status[i], i.ToString()));
            }

            // Unlike the contribute-class builders, this one accepts a null pdata and leaves the
            // list's enabled state and tooltip as they were.
            if (pdata != null)
            {
                ddl.Enabled = pdata.CanAudit;
            }
            if (pdata != null && !pdata.CanAudit)
            {
                ddl.ToolTip = "对不起，您没有权限审核信息！";
            }
            try
            {
                ddl.SelectedValue = value.ToString();
            }
            catch
            {
                return;
            }
        }

        //初始化推荐分类管理推荐下拉选单
        private void InitSetRecommendDropDownList(DropDownList ddl, int value, PurviewData pdata)
        {
            ddl.Items.Clear();
            DataView dv = this.privilegeDataView;
            dv.RowFilter = "privilegeName = 'canSetRecommand'";
            string chineseContent = dv[0]["itemChinese"].ToString();//获取有效的权限项中文说明
            string[] status = chineseContent.Split('|');
            for (int i = 0; i < status.Length; i++)
            {
                ddl.Items.Add(new ListItem(status[i], i.ToString()));
            }

            if (pdata != null)
            {
                // Only the CanSetRecommand flag governs this list; audit and delete rights play no
                // part.
                ddl.Enabled = pdata.CanSetRecommand ;
            }
            if (pdata != null && !pdata.CanSetRecommand )
            {
                ddl.ToolTip = "对不起，您没有权限推荐信息！";
            }
            try
            {
                ddl.SelectedValue = value.ToString();
            }
            catch
            {
                return;
            }
        }

        //初始化推荐分类管理固顶下拉选单
        private void InitSetTopDropDownList(DropDownList ddl, int value, PurviewData pdata)
        {
            ddl.Items.Clear();
            DataView dv = this.privilegeDataView;
            dv.RowFilter = "privilegeName = 'canSetTop'";
            string chineseContent = dv[0]["itemChinese"].ToString();//获取有效的权限项中文说明
            string[] status = chineseContent.Split('|');
            for (int i = 0; i < status.Length; i++)
            {
                ddl.Items.Add(new ListItem(status[i], i.ToString()));
            }

            if (pdata != null)
            {
                // Gated by CanSetTop; the items themselves come from the canSetTop privilege row.
                ddl.Enabled = pdata.CanSetTop;
            }
            if (pdata != null && !pdata.CanSetTop)
            {
                ddl.ToolTip = "对不起，您没有权限固顶信息！";
            }
            try
            {
                ddl.SelectedValue = value.ToString();
            }
            catch
            {
                return;
            }
        }

    }
}
