/*
 * Renders a preview of a site menu using sample pages rather than only stored ones. BuildMenu
 * appends six top-level rows to a table from the data layer, and BuildSubMenu adds three children
 * under each of them except pkId 1. Page_Load parses itemParameters first, because the flag,
 * direction, width and pkId it sets decide everything after. It then fills the style fields from
 * either the stored menu set or the MenuProperty text and applies them to the WebMenu. Finally,
 * item() binds the DataList of top-level links and LoadWebMenuData builds the popup groups,
 * recursing through AddMenuItems. The style fields must be set before item() and AddMenuItems read
 * them.
 */
namespace web.Module
{
    using Coalesys.WebMenu;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using webBase;

    public class menuPreview : ModuleBase
    {
        protected Group Group;
        protected Item Item;
        protected Coalesys.WebMenu.Font ItemFont;
        public string qaz;
        public string menupic;
        protected HtmlTable ba;
        public string menubgpic;
        /// <summary>
        /// Pixel width of one DataList cell, computed in item(): the total width split across the
        /// shown items when horizontal, or the full width when vertical.
        /// </summary>
        public int singleMenuWidth;
        public Color fontColor;
        public string menuTableHeight;
        /// <summary>
        /// Direction code from itemParameters; "0" lays the DataList out horizontally and divides
        /// the width between its items.
        /// </summary>
        protected string dire;
        protected string bgPic;
        protected string backGroundPic;
        protected string effect;
        protected string BackgroundColor;
        protected string SelectedColor;
        protected string OuterHighlightColor;
        protected string InnerShadowColor;
        protected string InnerHighlightColor;
        protected string OuterShadowColor;
        protected string SelectedTextColor;
        protected string fontSize;
        protected string fontColor1;
        protected string direction;
        protected string menuHeight;
        protected string menuDirection;
        protected string itemBgPic;
        protected int itemIconWidth;
        protected int itemIconHeight;
        protected int itemIconRightWidth;
        protected int PaddingLeft;
        protected int DividerHeight;
        protected string DividerColor;
        protected string DividerImageAlignment;
        /// <summary>
        /// When 0, a '菜单' row that has no children is shown disabled in the popup menu.
        /// </summary>
        protected int MenuShow;
        protected int width;
        protected int height;
        /// <summary>
        /// Menu-set id used by getMenuSet; getAparams always overwrites this initial value.
        /// </summary>
        protected int pkId = 0x1b;
        protected string id;
        /// <summary>
        /// 0 takes the style from the stored menu set; any other value takes it from the
        /// MenuProperty text.
        /// </summary>
        protected int flag;
        protected DataList dl;
        protected string fontWeight = "normal";
        /// <summary>
        /// Filled only by getMenuSet; with flag not 0 it stays empty.
        /// </summary>
        protected string subMenuFontSize = "";
        protected WebMenu MainMenu;
        protected TextBox itemParameters;
        protected TextBox MenuProperty;

        /// <summary>
        /// Adds rows to the DataSet it is given and returns that same DataSet, so the caller's
        /// object is changed. The first table must already have every column assigned here. One
        /// row, pkId 1, named 页面1 with mode '频道' and ordering 10. Five rows, pkId 2 to 6, named 页面2
        /// to 页面6 with mode '菜单'. All have parentId 0 and displayRoot 1. grade and mode end up
        /// holding the text values assigned last.
        /// </summary>
        private DataSet BuildMenu(DataSet dsNull)
        {
            DataSet set = dsNull;
            DataRow row = dsNull.Tables[0].NewRow();
            row["pkId"] = 1;
            row["parentId"] = 0;
            row["name"] = "页面1";
            row["remark"] = "";
            row["ordering"] = 10;
            row["address"] = "";
            row["bigClassId"] = 0;
            row["mode"] = 1;
            row["grade"] = 1;
            row["gate"] = 0;
            row["recorderNum"] = 0;
            row["menuPic"] = "";
            row["layoutTemplateId"] = 0x86;
            row["adminId"] = 1;
            row["displayRoot"] = 1;
            row["grade"] = "普通用户";
            row["mode"] = "频道";
            set.Tables[0].Rows.Add(row);
            // Ordering counts down for the five '菜单' rows: 9, 8, 7, 6, 5.
            int num = 9;
            for (int i = 1; i <= 5; i++)
            {
                DataRow row2 = set.Tables[0].NewRow();
                row2["pkId"] = i + 1;
                row2["parentId"] = 0;
                row2["name"] = "页面" + Convert.ToString((int) (i + 1));
                row2["remark"] = "";
                row2["ordering"] = num;
                row2["address"] = "";
                row2["bigClassId"] = 0;
                row2["mode"] = 2;
                row2["grade"] = 1;
                row2["gate"] = 0;
                row2["recorderNum"] = 7;
                row2["menuPic"] = "";
                row2["layoutTemplateId"] = 0x86;
                row2["adminId"] = 1;
                row2["displayRoot"] = 1;
                row2["grade"] = "普通用户";
                row2["mode"] = "菜单";
                num--;
                set.Tables[0].Rows.Add(row2);
            }
            return set;
        }

        /// <summary>
        /// For each row of dsTemp except pkId 1, adds three children to dsReturn. The child pkId is
        /// the parent pkId followed by the digit j as text, so parent 3 gives 31, 32 and 33, named
        /// 菜单31 to 菜单33, with ordering 3, 2, 1 and mode '频道'. The unboxing cast needs pkId to be
        /// stored as int. The row count is read once, before any rows are added.
        /// </summary>
        private DataSet BuildSubMenu(DataSet dsTemp, DataSet dsReturn)
        {
            int count = dsTemp.Tables[0].Rows.Count;
            for (int i = 0; i < count; i++)
            {
                if ((int) dsTemp.Tables[0].Rows[i]["pkId"] != 1)
                {
                    int num3 = 3;
                    for (int j = 1; j <= 3; j++)
                    {
                        DataRow row = dsReturn.Tables[0].NewRow();
                        row["pkId"] = Convert.ToInt32(dsTemp.Tables[0].Rows[i]["pkId"].ToString() + j.ToString());
                        row["parentId"] = dsTemp.Tables[0].Rows[i]["pkId"].ToString();
                        row["name"] = "菜单" + dsTemp.Tables[0].Rows[i]["pkId"].ToString() + j.ToString();
                        row["remark"] = "";
                        row["ordering"] = num3;
                        row["address"] = "";
                        row["bigClassId"] = 0;
                        row["mode"] = 1;
                        row["grade"] = 1;
                        row["gate"] = 0;
                        row["recorderNum"] = 7;
                        row["menuPic"] = "";
                        row["layoutTemplateId"] = 0x86;
                        row["adminId"] = 1;
                        row["displayRoot"] = 1;
                        row["grade"] = "普通用户";
                        row["mode"] = "频道";
                        num3--;
                        dsReturn.Tables[0].Rows.Add(row);
                    }
                }
            }
            return dsReturn;
        }

        /// <summary>
        /// Two separate copies of the menu table are built from two Menu(0, 0) calls. dsReturn is
        /// only read as the list of parents, while the children are appended to dsIn, keeping the
        /// table being walked apart from the one receiving rows. With the sample rows, pages 2 to 6
        /// each become a group of three items. Page 1 is '频道' and has no children, so it is
        /// skipped.
        /// </summary>
        public void LoadWebMenuData(WebMenu csWebMenu)
        {
            DataSet dsIn = new DataSet();
            DataAccess.GetData data = new DataAccess.GetData();
            DataAccess.GetData data2 = new DataAccess.GetData();
            DataSet dsNull = data.Menu(0, 0);
            dsIn = this.BuildMenu(dsNull);
            dsNull = data2.Menu(0, 0);
            DataSet dsReturn = this.BuildMenu(dsNull);
            dsIn = this.BuildSubMenu(dsReturn, dsIn);
            // The relation links pkId to parentId without creating constraints, so rows are not
            // checked against a parent key.
            DataRelation relation = dsIn.Relations.Add("MenuItemHierarchy", dsIn.Tables["table"].Columns["pkId"], dsIn.Tables["table"].Columns["parentId"], false);
            foreach (DataRow row in dsIn.Tables["table"].Rows)
            {
                // Only rows with parentId 0 start a group, and a group is made only for a '菜单' row
                // that has children. Deeper levels are added by AddMenuItems.
                if (!row.IsNull("parentId") && (Convert.ToInt32(row["parentId"]) == 0))
                {
                    DataRow[] childRows = row.GetChildRows(relation);
                    if ((childRows.Length > 0) && (row["mode"].ToString() == "菜单"))
                    {
                        Group group = csWebMenu.Groups.Add();
                        group.Caption = row["name"].ToString();
                        group.ID = row["pkId"].ToString();
                        this.AddMenuItems(row.GetChildRows(relation), relation, group);
                    }
                }
            }
        }

        /// <summary>
        /// Order matters here. getAparams sets flag, dire, width and pkId. One of the two style
        /// loaders then fills the colours, fonts, images and divider settings. Those fields are
        /// then copied to the menu, and the DataList and the popup groups are built last.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            this.getAparams();
            if (this.flag == 0)
            {
                this.getMenuSet();
            }
            else
            {
                this.getMenuProperty();
            }
            // The scroll effect set here is a default; the switch below always replaces it.
            this.MainMenu.MenuBar.DisplayMode = DisplayModeConstants.Vertical;
            this.MainMenu.ZIndex = 0x3e8;
            this.MainMenu.HideTimer = 450;
            this.MainMenu.Effect = EffectConstants.ScrollEffect;
            this.MainMenu.PopupIcon = "./images/system/arrow-black.gif";
            this.MainMenu.SelectedPopupIcon = "./images/system/arrow-white.gif";
            this.MainMenu.ClearPixelImage = "./images/system/clearpixel.gif";
            this.MainMenu.BackgroundColor = this.BackgroundColor;
            this.MainMenu.SelectedColor = this.SelectedColor;
            this.MainMenu.OuterHighlightColor = this.OuterHighlightColor;
            this.MainMenu.InnerShadowColor = this.InnerShadowColor;
            this.MainMenu.InnerHighlightColor = this.InnerHighlightColor;
            this.MainMenu.OuterShadowColor = this.OuterShadowColor;
            this.MainMenu.SelectedTextColor = this.SelectedTextColor;
            this.MainMenu.ItemFont.Family = "Arial, Helvetica, Sans-Serif";
            this.MainMenu.ItemFont.Size = this.fontSize;
            this.MainMenu.ItemFont.Color = this.fontColor1;
            this.MainMenu.BackgroundImage = this.itemBgPic;
            this.MainMenu.ItemFont.PaddingLeft = this.PaddingLeft;
            this.MainMenu.UserData = "aaaaa:aaaaa:1065837980";
            this.menupic = this.PathPrefix + "Images/menu/" + this.bgPic;
            // The effect name is compared in lower case. "scroll", "fade", "pixelate" and
            // "diagonalwipe" map to their effects, and any other text turns the effect off. For
            // example, "Fade" selects the alpha effect.
            string str = this.effect.ToLower();
            switch (str)
            {
                case "scroll":
                    this.MainMenu.Effect = EffectConstants.ScrollEffect;
                    break;
                case "fade":
                    this.MainMenu.Effect = EffectConstants.AlphaEffect;
                    break;
                case "pixelate":
                    this.MainMenu.Effect = EffectConstants.PixelateEffect;
                    break;
                case "diagonalwipe":
                    this.MainMenu.Effect = EffectConstants.DiagonalWipe;
                    break;
                default:
                    this.MainMenu.Effect = EffectConstants.NoEffect;
                    break;
            }
            this.menubgpic = this.PathPrefix + "Images/menu/" + this.backGroundPic;
            this.menuTableHeight = this.menuHeight;
            // This replaces the raw itemBgPic assigned earlier, so the menu uses the prefixed path
            // under images/menu/.
            this.MainMenu.BackgroundImage = this.PathPrefix + "images/menu/" + this.itemBgPic;
            this.dl.Width = new Unit((double) this.width);
            // menuHeight must be integer text, because it is converted here for the DataList
            // height.
            this.dl.Height = new Unit((double) Convert.ToInt32(this.menuTableHeight));
            // Page-level binding runs after menupic, menubgpic and menuTableHeight are set, and
            // before item() computes singleMenuWidth and binds the DataList.
            this.DataBind();
            this.item();
            this.LoadWebMenuData(this.MainMenu);
        }

        /// <summary>
        /// Same '@'-separated name=value format as other modules, read by position. 0 is width, 1
        /// is menu height, 2 is direction code, 3 is menu-set id, 4 is direction, 5 is id and 6 is
        /// flag. At least seven pairs are needed. dire "0" gives a horizontal DataList; any other
        /// text gives a vertical one.
        /// </summary>
        private void getAparams()
        {
            string text = this.itemParameters.Text.Trim();
            string[] strArray = text.Split(new char[] { '@' });
            int length = strArray.Length;
            string[] strArray2 = new string[length];
            string[] strArray3 = new string[length];
            for (int i = 0; i < strArray.Length; i++)
            {
                string[] strArray4 = strArray[i].Split(new char[] { '=' });
                strArray2[i] = strArray4[0];
                strArray3[i] = strArray4[1];
            }
            this.width = Convert.ToInt32(strArray3[0]);
            this.menuHeight = strArray3[1];
            this.dire = strArray3[2];
            this.pkId = Convert.ToInt32(strArray3[3]);
            if (this.dire == "0")
            {
                this.dl.RepeatDirection = RepeatDirection.Horizontal;
            }
            else
            {
                this.dl.RepeatDirection = RepeatDirection.Vertical;
            }
            this.id = strArray3[5];
            this.direction = strArray3[4];
            this.flag = Convert.ToInt32(strArray3[6]);
        }

        /// <summary>
        /// Reads the style from MenuProperty in the same format, by position. 1 is the background
        /// picture, 2 the menu picture, 4 the effect, 6 and 7 the font size and colour, and 8 to 14
        /// the selection, background, highlight and shadow colours. 16 to 19 are the item image and
        /// icon sizes, 20 the padding, 21 to 23 the divider settings and 24 MenuShow. At least 25
        /// pairs are needed.
        /// </summary>
        private void getMenuProperty()
        {
            string text = this.MenuProperty.Text.Trim();
            string[] strArray = text.Split(new char[] { '@' });
            int length = strArray.Length;
            string[] strArray2 = new string[length];
            string[] strArray3 = new string[length];
            for (int i = 0; i < strArray.Length; i++)
            {
                string[] strArray4 = strArray[i].Split(new char[] { '=' });
                strArray2[i] = strArray4[0];
                strArray3[i] = strArray4[1];
            }
            this.bgPic = strArray3[2].ToString();
            this.backGroundPic = strArray3[1].ToString();
            this.effect = strArray3[4].ToString();
            this.BackgroundColor = strArray3[10].ToString();
            this.SelectedColor = strArray3[9].ToString();
            this.OuterHighlightColor = strArray3[11].ToString();
            this.InnerShadowColor = strArray3[14].ToString();
            this.InnerHighlightColor = strArray3[13].ToString();
            this.OuterShadowColor = strArray3[12].ToString();
            this.SelectedTextColor = strArray3[8].ToString();
            this.fontSize = strArray3[6].ToString();
            this.fontColor1 = strArray3[7].ToString();
            this.itemBgPic = strArray3[0x10].ToString();
            this.itemIconWidth = Convert.ToInt32(strArray3[0x11].ToString());
            this.itemIconHeight = Convert.ToInt32(strArray3[0x12]);
            this.itemIconRightWidth = Convert.ToInt32(strArray3[0x13]);
            this.PaddingLeft = Convert.ToInt32(strArray3[20]);
            this.DividerHeight = Convert.ToInt32(strArray3[0x15]);
            this.DividerColor = strArray3[0x16];
            this.DividerImageAlignment = strArray3[0x17];
            this.MenuShow = Convert.ToInt32(strArray3[0x18]);
        }

        /// <summary>
        /// Loads the stored menu set for pkId and reads its first row by column name, so at least
        /// one row must exist. Unlike getMenuProperty, this also sets subMenuFontSize.
        /// </summary>
        private void getMenuSet()
        {
            DataAccess.GetData data = new DataAccess.GetData();
            DataSet set = new DataSet();
            set = data.MenuSetByPkId(this.pkId);
            DataRow row = set.Tables["table"].Rows[0];
            this.bgPic = row["BgPic"].ToString();
            this.backGroundPic = row["backGroundPic"].ToString();
            this.effect = row["Effect"].ToString();
            this.BackgroundColor = row["BackgroundColor"].ToString();
            this.SelectedColor = row["SelectedColor"].ToString();
            this.OuterHighlightColor = row["OuterHighlightColor"].ToString();
            this.InnerShadowColor = row["InnerShadowColor"].ToString();
            this.InnerHighlightColor = row["InnerHighlightColor"].ToString();
            this.OuterShadowColor = row["OuterShadowColor"].ToString();
            this.SelectedTextColor = row["SelectedTextColor"].ToString();
            this.fontSize = row["fontSize"].ToString();
            this.fontColor1 = row["fontColor"].ToString();
            this.itemBgPic = row["itemBgPic"].ToString();
            this.itemIconWidth = Convert.ToInt32(row["itemIconWidth"].ToString());
            this.itemIconHeight = Convert.ToInt32(row["itemIconHeight"].ToString());
            this.itemIconRightWidth = Convert.ToInt32(row["itemIconRightWidth"].ToString());
            this.PaddingLeft = Convert.ToInt32(row["PaddingLeft"].ToString());
            this.DividerHeight = Convert.ToInt32(row["DividerHeight"].ToString());
            this.DividerColor = row["DividerColor"].ToString();
            this.DividerImageAlignment = row["DividerImageAlignment"].ToString();
            this.MenuShow = Convert.ToInt32(row["MenuShow"].ToString());
            this.subMenuFontSize = row["subMenuFontSize"].ToString();
        }

        /// <summary>
        /// Builds the top-level link list. Only rows with displayRoot 1 are kept, and their
        /// ordering is renumbered 0, 1, 2 in view order. Addresses starting with "index" get
        /// PathPrefix. After the loop, num holds the number of shown rows, which is at least the
        /// six sample rows. When horizontal, the width is split by integer division: width 600 over
        /// 6 items gives 100 each.
        /// </summary>
        private void item()
        {
            // fontColor1 must be a colour string that ColorTranslator.FromHtml accepts, such as
            // "#336699".
            this.fontColor = ColorTranslator.FromHtml(this.fontColor1);
            DataSet dsIn = new DataSet();
            DataAccess.GetData data = new DataAccess.GetData();
            dsIn = data.MenuByParentId(0, 0, 0);
            dsIn = this.BuildMenu(dsIn);
            DataView view = new DataView();
            view.Table = dsIn.Tables["table"];
            int num = 0;
            view.RowFilter = "displayRoot=" + 1;
            foreach (DataRowView view2 in view)
            {
                view2["ordering"] = num++;
                if (view2["address"].ToString().IndexOf("index", 0) == 0)
                {
                    view2["address"] = this.PathPrefix + view2["address"].ToString();
                }
            }
            this.dl.DataSource = view;
            if (this.dire == "0")
            {
                if (num != 0)
                {
                    this.singleMenuWidth = this.width / num;
                }
                else
                {
                    this.singleMenuWidth = this.width;
                }
            }
            else
            {
                this.singleMenuWidth = this.width;
            }
            this.dl.DataBind();
            // Every DataList item must contain a HyperLink with ID "aa". The font size, colour and
            // weight are written inline, with "!important;" appended.
            foreach (DataListItem item in this.dl.Items)
            {
                ((HyperLink) item.FindControl("aa")).Style["font-size"] = this.fontSize + "!important;";
                ((HyperLink) item.FindControl("aa")).Style["color"] = this.fontColor1 + "!important;";
                ((HyperLink) item.FindControl("aa")).Style["font-weight"] = this.fontWeight + "!important;";
                // Relative links starting with "index" or "content" are given PathPrefix.
                if ((((HyperLink) item.FindControl("aa")).NavigateUrl.IndexOf("index", 0) == 0) || (((HyperLink) item.FindControl("aa")).NavigateUrl.IndexOf("content", 0) == 0))
                {
                    ((HyperLink) item.FindControl("aa")).NavigateUrl = this.PathPrefix + ((HyperLink) item.FindControl("aa")).NavigateUrl;
                }
                string str = ((HyperLink) item.FindControl("aa")).NavigateUrl;
                // A "target=_self" marker is simply removed from the address. str keeps the
                // result, so a later "target=_blank" check sees the already stripped text.
                if (str.IndexOf("target=_self", 0) != -1)
                {
                    str = str.Replace("target=_self", "");
                    ((HyperLink) item.FindControl("aa")).NavigateUrl = str.Trim();
                }
                // A "target=_blank" marker is removed from the address and turned into the link's
                // Target, opening a new window.
                if (str.IndexOf("target=_blank", 0) != -1)
                {
                    str = str.Replace("target=_blank", "");
                    ((HyperLink) item.FindControl("aa")).NavigateUrl = str.Trim();
                    ((HyperLink) item.FindControl("aa")).Target = "_blank";
                }
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Adds one menu item per row and calls itself for the children of '菜单' rows, so nesting
        /// follows the parentId chain. A row named "divider" (trimmed, any case) becomes a divider
        /// item using the divider fields, with an optional image. Other rows get their address with
        /// both target markers removed, so popup items never open a new window. An icon is used
        /// when menuPic is set, with two spaces added before the caption.
        /// </summary>
        public void AddMenuItems(DataRow[] dataRows, DataRelation dataRel, Group webMenuGroup)
        {
            foreach (DataRow row in dataRows)
            {
                Item item = webMenuGroup.Items.Add();
                if (row["name"].ToString().ToLower().Trim() == "divider")
                {
                    item.Caption = "Divider";
                    item.DividerColor = this.DividerColor;
                    item.DividerHeight = this.DividerHeight;
                    item.DividerImageAlignment = this.DividerImageAlignment;
                    if (row["menuPic"].ToString() != "")
                    {
                        item.DividerImage = this.PathPrefix + "images/subMenuImage/" + row["menuPic"].ToString();
                    }
                    item.Style = StyleConstants.DividerStyle;
                }
                else
                {
                    string str = row["address"].ToString();
                    str = str.Replace("target=_self", "");
                    str = str.Replace("target=_blank", "");
                    item.URL = str;
                    item.CssClass = "subMenuFontSize";
                    if (row["menuPic"].ToString() != "")
                    {
                        item.IconImage = this.PathPrefix + "images/subMenuImage/" + row["menuPic"].ToString();
                        item.IconWidth = this.itemIconWidth;
                        item.IconHeight = this.itemIconHeight;
                        item.IconPaddingRight = this.itemIconRightWidth;
                        item.Caption = "  " + row["name"].ToString();
                    }
                    else
                    {
                        item.Caption = row["name"].ToString();
                    }
                }
                // Children of a row whose mode is not '菜单' are never added. A '菜单' row with no
                // children is disabled when MenuShow is 0.
                DataRow[] childRows = row.GetChildRows(dataRel);
                if (childRows.Length > 0)
                {
                    if (row["mode"].ToString() == "菜单")
                    {
                        Group group = item.AddGroup();
                        this.AddMenuItems(childRows, dataRel, group);
                    }
                }
                else if ((row["mode"].ToString() == "菜单") && (this.MenuShow == 0))
                {
                    item.Enabled = false;
                }
            }
        }
    }
}
