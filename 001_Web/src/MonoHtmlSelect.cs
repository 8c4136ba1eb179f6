using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web
{
	/// <summary>
	/// The &lt;select runat="server"&gt; of every page (Web.config maps the tag to it). Mono's HtmlSelect
	/// clears its items on DataBind before it asks for a data source, so a page-wide DataBind() empties
	/// the options written in the markup of a select that has none; .NET keeps them. Here they stay.
	/// </summary>
	public class MonoHtmlSelect : HtmlSelect
	{
		protected override void OnDataBinding(EventArgs e)
		{
			ListItem[] items = new ListItem[Items.Count];
			Items.CopyTo(items, 0);
			base.OnDataBinding(e);
			if (DataSource == null && DataSourceID.Length == 0)
			{
				Items.AddRange(items);
			}
		}
	}
}
