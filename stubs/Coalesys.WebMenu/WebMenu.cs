// Stand-in for the Coalesys WebMenu control, a commercial menu that can't be had. Only the
// members that Module/menuLayout, menuout and menuPreview use. It draws no pop-up menu: the
// groups and items it is given come out as nested HTML lists with their links; the look and
// effect settings are kept and not drawn.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Coalesys.WebMenu
{
    public enum EffectConstants { NoEffect, ScrollEffect, FadeEffect, AlphaEffect, PixelateEffect, DiagonalWipe, DiagonalWipeEffect, SineOut }

    public enum DisplayModeConstants { Static, Horizontal, Vertical }

    // 0 is a plain item; the files spell the divider both ways
    public enum StyleConstants { Divider = 1, DividerStyle = 1 }

    public class Font
    {
        public string Family { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public int PaddingLeft { get; set; }
    }

    public class MenuBar
    {
        public DisplayModeConstants DisplayMode { get; set; }
    }

    public class WebMenu : WebControl
    {
        private GroupCollection groups = new GroupCollection();
        private Font itemFont = new Font();
        private MenuBar menuBar = new MenuBar();

        public GroupCollection Groups { get { return groups; } }
        public Font ItemFont { get { return itemFont; } }
        public MenuBar MenuBar { get { return menuBar; } }
        public int ZIndex { get; set; }
        public int HideTimer { get; set; }
        public EffectConstants Effect { get; set; }
        public string PopupIcon { get; set; }
        public string SelectedPopupIcon { get; set; }
        public string ClearPixelImage { get; set; }
        public string BackgroundColor { get; set; }
        public string BackgroundImage { get; set; }
        public string SelectedColor { get; set; }
        public string SelectedTextColor { get; set; }
        public string OuterHighlightColor { get; set; }
        public string OuterShadowColor { get; set; }
        public string InnerHighlightColor { get; set; }
        public string InnerShadowColor { get; set; }
        public string UserData { get; set; }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        // <ul><li id="group ID">caption<ul><li><a href="URL">caption</a>...</li></ul></li></ul>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (Group g in groups.list)
            {
                if (g.ID != null)
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, g.ID);
                writer.RenderBeginTag(HtmlTextWriterTag.Li);
                writer.WriteEncodedText(g.Caption ?? "");
                g.Items.Render(writer);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }
    }

    public class GroupCollection
    {
        internal List<Group> list = new List<Group>();

        public Group Add()
        {
            Group g = new Group();
            list.Add(g);
            return g;
        }
    }

    public class Group
    {
        private ItemCollection items = new ItemCollection();

        public string ID { get; set; }
        public string Caption { get; set; }
        public ItemCollection Items { get { return items; } }
    }

    public class ItemCollection
    {
        private List<Item> list = new List<Item>();

        public Item Add()
        {
            Item i = new Item();
            list.Add(i);
            return i;
        }

        internal void Render(HtmlTextWriter writer)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (Item i in list)
                i.Render(writer);
            writer.RenderEndTag();
        }
    }

    public class Item
    {
        private Group group;

        public Item()
        {
            Enabled = true;
        }

        public string Caption { get; set; }
        public string URL { get; set; }
        public string CssClass { get; set; }
        public bool Enabled { get; set; }
        public StyleConstants Style { get; set; }
        public string IconImage { get; set; }
        public int IconWidth { get; set; }
        public int IconHeight { get; set; }
        public int IconPaddingRight { get; set; }
        public string DividerColor { get; set; }
        public int DividerHeight { get; set; }
        public string DividerImage { get; set; }
        public string DividerImageAlignment { get; set; }

        public Group AddGroup()
        {
            group = new Group();
            return group;
        }

        internal void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            writer.RenderBeginTag(HtmlTextWriterTag.Li);
            if (Style == StyleConstants.Divider)
            {
                writer.RenderBeginTag(HtmlTextWriterTag.Hr);
                writer.RenderEndTag();
            }
            else
            {
                if (!string.IsNullOrEmpty(IconImage))
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Src, IconImage);
                    writer.AddAttribute(HtmlTextWriterAttribute.Alt, "");
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                    writer.RenderEndTag();
                }
                bool link = Enabled && !string.IsNullOrEmpty(URL);
                if (link)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, URL);
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                }
                writer.WriteEncodedText(Caption ?? "");
                if (link)
                    writer.RenderEndTag();
            }
            if (group != null)
                group.Items.Render(writer);
            writer.RenderEndTag();
        }
    }
}
