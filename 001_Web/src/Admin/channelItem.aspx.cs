/*
 * Fills the channel drop-down on first load with menu channels whose modeId is 1, then puts a
 * placeholder item with value 0 at the top.
 */
using System;
using System.Data;
using DataAccess;
using webBase;

namespace web.Admin
{
	/// <summary>
	/// channelItem 的摘要说明。
	/// </summary>
	public class channelItem : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm grade;
		protected System.Web.UI.WebControls.DropDownList channel;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!this.IsPostBack)
			{
				channel.DataSource=channeldv();
				channel.DataBind();

				System.Web.UI.WebControls.ListItem item=new  System.Web.UI.WebControls.ListItem();
				item.Text="加入频道链接";
				item.Value="0";
				item.Selected=true;
				// The item is inserted after DataBind so the binding does not clear it; index 0
				// keeps it first and Selected makes it the default choice.
				channel.Items.Insert(0,item);
			}
		}

		private DataView channeldv()
		{
			DataSet ds=new DataSet();
			ds=new GetData().MenuChannel();
			DataView dataView=new DataView();
			dataView.Table=ds.Tables["table"];
			dataView.RowFilter="modeId=" + 1;
			return dataView;
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
