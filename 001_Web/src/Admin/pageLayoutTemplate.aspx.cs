/*
 * Admin page for adding or editing a page layout template of the kind given by the first
 * query-string value; the switches handle kinds 0, 1 and 2. On first load it reads the record
 * chosen by the second query-string value into the form. Both save handlers then scan the posted
 * template HTML for marker button tags and count the regions that match the current kind. They
 * reject the post when the counts break that kind's rules, and otherwise write the row back
 * through ModifyData. The record id travels between postbacks in HiddenPkId, which is 0 for a new
 * template and is replaced by whatever id the save call leaves in its ref argument.
 */
namespace web.Admin
{
    using DataAccess;
    using System;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using webBase;

    public class pageLayoutTemplate : AdminPageBase
    {
        // Fields
        protected TextBox bgpic;
        /// <summary>
        /// Shows a small preview of the background picture when one is set; only editRow fills it.
        /// </summary>
        protected HtmlGenericControl bgpic1;
        protected Button btnSave;
        protected Button add;
        /// <summary>
        /// Carries the template HTML both ways: editRow writes the stored markup into it, and the
        /// save handlers read the posted markup back from it.
        /// </summary>
        protected HtmlInputHidden content1;
        protected HtmlForm Form1;
        /// <summary>
        /// Record id kept across postbacks, with 0 meaning not saved yet. On postback
        /// GetRowLayoutTemplateByPkId reads this instead of the query string, so after the first
        /// save, later saves edit the same row.
        /// </summary>
        protected HtmlInputHidden HiddenPkId;
        protected DropDownList isArtDesign;
        protected int itemNum;
        protected TextBox itemWidth;
        protected HyperLink HyperLink1;
        protected HyperLink HyperLink2;
        protected TextBox name;
        protected RequiredFieldValidator RequiredFieldValidator1;

        // Methods
        protected void add_Click(object sender, EventArgs e)
        {
            // The id comes from the hidden field rather than the query string, so it reflects any
            // earlier save made on this page.
            int pkId = Convert.ToInt32(this.HiddenPkId.Value);
            // The name check covers only the current template kind and ignores the row being
            // edited, so saving again under an unchanged name passes.
            if (this.IsNameExist(this.name.Text.Trim(), pkId, this.layoutTemplateType))
            {
                base.alert("模板名称已经存在，请输入其他名称!");
            }
            else
            {
                string input = this.content1.Value;
                // Each match is one marker button tag, running from '<BUTTON' to the first '>'
                // after the marker id. Matching is case-sensitive, so only upper-case BUTTON tags
                // are counted.
                Regex regex = new Regex("<BUTTON.*?id=QXNSY2005.*?>");
                Match match = regex.Match(input);
                string str2 = "";
                string str3 = "";
                int num2 = 0;
                int num3 = 0;
                for (; match.Success; match = match.NextMatch())
                {
                    // The pattern has no capture groups, so Groups holds only the whole match and
                    // this loop runs once per match.
                    foreach (Group group in match.Groups)
                    {
                        // Stripping everything up to and including 'name=' leaves the name value
                        // plus the closing '>'. For example, a tag ending in 'name=105abc>' leaves
                        // '105abc>'. That text is added to str3 before it is cut to its first
                        // three characters for the checks below.
                        str2 = Regex.Replace(group.Value, "<BUTTON.*?id=QXNSY2005.*?name=", "");
                        str3 = str3 + str2;
                        str2 = str2.Substring(0, 3);
                        // num2 counts regions whose three-character prefix equals the code for the
                        // current kind. Names with other prefixes still go into str3 but are not
                        // counted.
                        switch (this.layoutTemplateType)
                        {
                            case 0:
                                if (str2 == "105")
                                {
                                    num2++;
                                }
                                break;

                            case 1:
                                if (str2 == "201")
                                {
                                    num2++;
                                }
                                break;

                            case 2:
                                if (str2 == "300")
                                {
                                    num2++;
                                }
                                break;
                        }
                        // Prefix 002 is counted for every kind. A second one ends the handler at
                        // once with an alert, and nothing is saved.
                        if (str2 == "002")
                        {
                            num3++;
                        }
                        if (num3 > 1)
                        {
                            base.alert("一个模板中只能有一个菜单栏目!");
                            return;
                        }
                    }
                }
                // Kinds 0 and 1 need exactly one matching region and kind 2 needs at least one.
                // Any other kind value skips these checks.
                switch (this.layoutTemplateType)
                {
                    case 0:
                        if (num2 == 0)
                        {
                            base.alert("必须插入一个新闻内容区！");
                            return;
                        }
                        if (num2 > 1)
                        {
                            base.alert("只能插入一个新闻内容区！");
                            return;
                        }
                        break;

                    case 1:
                        if (num2 == 0)
                        {
                            base.alert("必须插入一个更多栏目区！");
                            return;
                        }
                        if (num2 > 1)
                        {
                            base.alert("只能插入一个更多栏目区！");
                            return;
                        }
                        break;

                    case 2:
                        if (num2 == 0)
                        {
                            base.alert("至少插入一个栏目区！");
                            return;
                        }
                        break;
                }
                // Drops the final '>' and turns the remaining '>' separators into commas, so
                // '105a>002b>' becomes '105a,002b'. This needs a non-empty str3; for kinds 0 to 2
                // the count checks above ensure at least one match got here.
                str3 = str3.Substring(0, str3.Length - 1);
                str3 = str3.Replace(">", ",");
                ModifyData data = new ModifyData();
                // Gives the stored row for the id, or a fresh row from the same table when none
                // exists. New and edited templates therefore go through the same column
                // assignments.
                DataRow layoutTemplateByPkId = this.GetRowLayoutTemplateByPkId();
                // num5 takes the row's isSystem value only for an existing record. A new record,
                // or a value that cannot be converted, leaves it at 0.
                int num5 = 0;
                try
                {
                    if (pkId != 0)
                    {
                        num5 = Convert.ToInt32(layoutTemplateByPkId["isSystem"]);
                    }
                }
                catch
                {
                    num5 = 0;
                }
                // This runs before template is overwritten, so simple receives the previously
                // stored markup. Non-system rows always get it; system rows get it only while
                // simple is blank and template is not.
                if (num5 == 0)
                {
                    layoutTemplateByPkId["simple"] = layoutTemplateByPkId["template"].ToString();
                }
                else if ((layoutTemplateByPkId["simple"].ToString().Trim() == "") && (layoutTemplateByPkId["template"].ToString().Trim() != ""))
                {
                    layoutTemplateByPkId["simple"] = layoutTemplateByPkId["template"].ToString();
                }
                layoutTemplateByPkId["name"] = this.name.Text.Trim();
                // itemNum stores the count of matching regions and itemName the comma-joined names
                // built above.
                layoutTemplateByPkId["itemNum"] = num2;
                layoutTemplateByPkId["itemName"] = str3;
                // Stored as the selected item's value; editRow later uses this number as a list
                // position.
                layoutTemplateByPkId["isArtDesign"] = Convert.ToInt32(this.isArtDesign.SelectedItem.Value);
                layoutTemplateByPkId["layoutTemplateType"] = this.layoutTemplateType;
                layoutTemplateByPkId["pkId"] = pkId;
                string str4 = input;
                // Before storage the posted markup goes through contentToRelativeUrl with
                // PathPrefix; editRow applies contentToFullUrl with the same prefix on load.
                str4 = ConvertString.contentToRelativeUrl(str4, base.PathPrefix);
                layoutTemplateByPkId["template"] = str4;
                layoutTemplateByPkId["adminId"] = this.AdminId;
                layoutTemplateByPkId["bgpic"] = this.bgpic.Text.Trim();
                // The log entry is written before the save call. pkId 0 selects the add wording
                // and any other id the edit wording, with one pair of messages per kind.
                switch (this.layoutTemplateType)
                {
                    case 0:
                        if (pkId == 0)
                        {
                            base.SetOperationLog("新闻网页模板管理：新增新闻网页模板", "操作成功", "新增新闻网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        else
                        {
                            base.SetOperationLog("新闻网页模板管理：编辑新闻网页模板", "操作成功", "编辑新闻网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        break;

                    case 1:
                        if (pkId == 0)
                        {
                            base.SetOperationLog("更多网页模板管理：新增更多网页模板", "操作成功", "新增更多网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        else
                        {
                            base.SetOperationLog("更多网页模板管理：编辑更多网页模板", "操作成功", "编辑更多网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        break;

                    case 2:
                        if (pkId == 0)
                        {
                            base.SetOperationLog("频道网页模板管理：新增频道网页模板", "操作成功", "新增频道网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        else
                        {
                            base.SetOperationLog("频道网页模板管理：编辑频道网页模板", "操作成功", "编辑频道网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        break;
                }
                data.layoutTemplate(layoutTemplateByPkId, ref pkId);
                this.HiddenPkId.Value = pkId.ToString();
                // The kind goes first in the query string, which is the position
                // layoutTemplateType reads.
                base.Response.Redirect("managerPageLayoutTemplate.aspx?layoutTemplateType=" + this.layoutTemplateType);
            }
        }

        /// <summary>
        /// Runs the same validation and row building as add_Click step for step. Only the last step
        /// differs: it keeps the editor open with a success alert instead of redirecting to the
        /// list.
        /// </summary>
        protected void btnSave_Click(object sender, EventArgs e)
        {
            int pkId = Convert.ToInt32(this.HiddenPkId.Value);
            if (this.IsNameExist(this.name.Text.Trim(), pkId, this.layoutTemplateType))
            {
                base.alert("模板名称已经存在，请输入其他名称!");
            }
            else
            {
                string input = this.content1.Value;
                Regex regex = new Regex("<BUTTON.*?id=QXNSY2005.*?>");
                Match match = regex.Match(input);
                string str2 = "";
                string str3 = "";
                int num2 = 0;
                int num3 = 0;
                for (; match.Success; match = match.NextMatch())
                {
                    foreach (Group group in match.Groups)
                    {
                        str2 = Regex.Replace(group.Value, "<BUTTON.*?id=QXNSY2005.*?name=", "");
                        str3 = str3 + str2;
                        str2 = str2.Substring(0, 3);
                        switch (this.layoutTemplateType)
                        {
                            case 0:
                                if (str2 == "105")
                                {
                                    num2++;
                                }
                                break;

                            case 1:
                                if (str2 == "201")
                                {
                                    num2++;
                                }
                                break;

                            case 2:
                                if (str2 == "300")
                                {
                                    num2++;
                                }
                                break;
                        }
                        if (str2 == "002")
                        {
                            num3++;
                        }
                        if (num3 > 1)
                        {
                            base.alert("一个模板中只能有一个菜单栏目!");
                            return;
                        }
                    }
                }
                switch (this.layoutTemplateType)
                {
                    case 0:
                        if (num2 == 0)
                        {
                            base.alert("必须插入一个新闻内容区！");
                            return;
                        }
                        if (num2 > 1)
                        {
                            base.alert("只能插入一个新闻内容区！");
                            return;
                        }
                        break;

                    case 1:
                        if (num2 == 0)
                        {
                            base.alert("必须插入一个更多栏目区！");
                            return;
                        }
                        if (num2 > 1)
                        {
                            base.alert("只能插入一个更多栏目区！");
                            return;
                        }
                        break;

                    case 2:
                        if (num2 == 0)
                        {
                            base.alert("至少插入一个栏目区！");
                            return;
                        }
                        break;
                }
                str3 = str3.Substring(0, str3.Length - 1);
                str3 = str3.Replace(">", ",");
                ModifyData data = new ModifyData();
                DataRow layoutTemplateByPkId = this.GetRowLayoutTemplateByPkId();
                int num5 = 0;
                try
                {
                    if (pkId != 0)
                    {
                        num5 = Convert.ToInt32(layoutTemplateByPkId["isSystem"]);
                    }
                }
                catch
                {
                    num5 = 0;
                }
                if (num5 == 0)
                {
                    layoutTemplateByPkId["simple"] = layoutTemplateByPkId["template"].ToString();
                }
                else if ((layoutTemplateByPkId["simple"].ToString().Trim() == "") && (layoutTemplateByPkId["template"].ToString().Trim() != ""))
                {
                    layoutTemplateByPkId["simple"] = layoutTemplateByPkId["template"].ToString();
                }
                layoutTemplateByPkId["name"] = this.name.Text.Trim();
                layoutTemplateByPkId["itemNum"] = num2;
                layoutTemplateByPkId["itemName"] = str3;
                layoutTemplateByPkId["isArtDesign"] = Convert.ToInt32(this.isArtDesign.SelectedItem.Value);
                layoutTemplateByPkId["layoutTemplateType"] = this.layoutTemplateType;
                layoutTemplateByPkId["pkId"] = pkId;
                string str4 = input;
                str4 = ConvertString.contentToRelativeUrl(str4, base.PathPrefix);
                layoutTemplateByPkId["template"] = str4;
                layoutTemplateByPkId["adminId"] = this.AdminId;
                layoutTemplateByPkId["bgpic"] = this.bgpic.Text.Trim();
                switch (this.layoutTemplateType)
                {
                    case 0:
                        if (pkId == 0)
                        {
                            base.SetOperationLog("新闻网页模板管理：新增新闻网页模板", "操作成功", "新增新闻网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        else
                        {
                            base.SetOperationLog("新闻网页模板管理：编辑新闻网页模板", "操作成功", "编辑新闻网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        break;

                    case 1:
                        if (pkId == 0)
                        {
                            base.SetOperationLog("更多网页模板管理：新增更多网页模板", "操作成功", "新增更多网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        else
                        {
                            base.SetOperationLog("更多网页模板管理：编辑更多网页模板", "操作成功", "编辑更多网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        break;

                    case 2:
                        if (pkId == 0)
                        {
                            base.SetOperationLog("频道网页模板管理：新增频道网页模板", "操作成功", "新增频道网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        else
                        {
                            base.SetOperationLog("频道网页模板管理：编辑频道网页模板", "操作成功", "编辑频道网页模板：" + layoutTemplateByPkId["name"].ToString());
                        }
                        break;
                }
                // pkId is passed by reference, and its value after the call goes into HiddenPkId.
                // Later clicks on this page therefore update the row just stored instead of adding
                // another.
                data.layoutTemplate(layoutTemplateByPkId, ref pkId);
                this.HiddenPkId.Value = pkId.ToString();
                base.alert(("保存成功！\\r\\n您现在可以继续编辑模板。完成后，点击【保存并返回】可返回模板列表！"));
            }
        }

        /// <summary>
        /// On postback the id comes from HiddenPkId and on first load from the query string, so a
        /// template created by an earlier save is reloaded by its new id.
        /// </summary>
        private System.Data.DataRow GetRowLayoutTemplateByPkId()
        {
            DataRow row;
            DataSet ds = new DataSet();
            GetData data2 = new GetData();
            ds = data2.LayoutTemplateByPkId(base.IsPostBack ? Convert.ToInt32(this.HiddenPkId.Value) : this.pkId);
            // An unknown id yields a NewRow of the 'table' table, which is not added to its Rows.
            // Callers fill it in and pass it to the save call.
            if (ds.Tables["table"].Rows.Count == 0)
            {
                row = ds.Tables["table"].NewRow();
            }
            else
            {
                row = ds.Tables["table"].Rows[0];
            }
            return row;
        }

        /// <summary>
        /// Runs only on first load. A new template (id 0) just relabels the add button, while an
        /// existing one is loaded by editRow. The id is then copied into HiddenPkId for the
        /// postback handlers.
        /// </summary>
        protected void init()
        {
            if (this.pkId == 0)
            {
                this.add.Text = "保存并返回";
            }
            else
            {
                this.editRow();
            }
            this.HiddenPkId.Value = this.pkId.ToString();
        }

        private new void InitializeComponent()
        {
        }

        /// <summary>
        /// True only when another template of the same kind already uses this name; a match on the
        /// row being edited (same pkId) does not count. Only the first returned row is compared.
        /// </summary>
        private bool IsNameExist(string name, int id, int layoutTemplateType)
        {
            DataSet ds = new DataSet();
            GetData data2 = new GetData();
            ds = data2.LayoutTemplateByName(name, layoutTemplateType);
            return ((ds.Tables[0].Rows.Count != 0) && (ds.Tables[0].Rows[0]["pkId"].ToString() != id.ToString()));
        }

        /// <summary>
        /// Fills the form controls from the stored row; does nothing for id 0.
        /// </summary>
        protected void editRow()
        {
            if (this.pkId != 0)
            {
                this.add.Text = "保存并返回";
                DataRow row = this.GetRowLayoutTemplateByPkId();
                this.name.Text = row["name"].ToString();
                // The stored number is used as a list position, so the item at position n must
                // carry value n for a load followed by a save to keep it unchanged.
                this.isArtDesign.SelectedIndex = Convert.ToInt32(row["isArtDesign"].ToString());
                string input = row["template"].ToString();
                input = ConvertString.contentToFullUrl(input, base.PathPrefix);
                this.content1.Value = input;
                this.bgpic.Text = row["bgpic"].ToString();
                if (this.bgpic.Text != "")
                {
                    // The file name is joined to PathPrefix and the background image folder, and
                    // the whole path is attribute-encoded before it goes into src.
                    this.bgpic1.InnerHtml = "<img src=\"" + HttpUtility.HtmlAttributeEncode(base.PathPrefix + "images/background/" + row["bgpic"].ToString()) + "\"  height=18>";
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Authorization runs on every request first. The form is filled only on the first
            // request, so a postback keeps the values the user submitted.
            this.authorizationAdmin();
            if (!base.IsPostBack)
            {
                this.init();
            }
        }

        protected override int pkId
        {
            get
            {
                try
                {
                    // Reads the second query-string value by position, not by name. A missing or
                    // non-numeric value gives 0, which the page treats as a new template.
                    return Convert.ToInt32(base.Request.QueryString[1].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        protected int layoutTemplateType
        {
            get
            {
                try
                {
                    // Reads the first query-string value by position. A missing or non-numeric
                    // value gives 0, so the page then behaves as kind 0.
                    return Convert.ToInt32(base.Request.QueryString[0].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }

        protected int systemControl
        {
            get
            {
                // The kind plus one; for example, kind 2 gives 3.
                return (this.layoutTemplateType + 1);
            }
        }
    }
}
