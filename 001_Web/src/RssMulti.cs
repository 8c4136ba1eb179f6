/*
 * Page that fills an RSS repeater with news items. Without a usable "id" it shows the first page
 * of all news; otherwise it loads news for the listed big-class ids. The "count" parameter sets
 * how many items are returned, and two exact id strings set a fixed ClassTitle.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

namespace Web
{
	/// <summary>
	/// RssMulti 的摘要说明。
	/// </summary>
	public class RssMulti : web.User.UserPageBase
	{
		#region WebControl Objects
		protected System.Web.UI.WebControls.Repeater RSSRepeater; 
		protected string name="";
		public string ClassTitle="";
		#endregion

		#region 页面初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			int recordCount,pageCount;
			recordCount=pageCount=0;
			DataSet ds=new DataSet();
			if(BigClassIds=="")
			{
				name="所有栏目新闻";
				// Only page 1 is requested. The record and page counts filled by the call are not
				// used afterwards.
				ds=new DataAccess.GetData().NewsByPage("pkId>0",1,PageSize,ref recordCount,ref pageCount);
			}
			else
			{
				DataAccess.GetData sysData=new DataAccess.GetData();
				ds=sysData.NewsByBigClassIds(BigClassIds,PageSize);				
			}
			RSSRepeater.DataSource=ds;
			RSSRepeater.DataBind();		
			// Only these exact strings set ClassTitle. Any other id list leaves ClassTitle empty.
			switch(BigClassIds)
			{
				case "|210|273|359|":
					this.ClassTitle="栏目教育局通知公告下的新闻";
					break;
				case "|211|212|213|214|":
					this.ClassTitle="栏目教育教研信息下的新闻";
					break;
				default:
					break;
			}
		}
		private string BigClassIds
		{
			
			get
			{
				try
				{
					string ids=Request.QueryString["id"].ToString();
					// Only digits and "|" are allowed. Any other character, or a missing id,
					// yields "" and so the all-news branch.
					if(!Regex.IsMatch(ids,@"^[0-9|]*$"))
					{
						return "";
					}
					return ids;
				}
				catch
				{
					return "";
				}
			}
		}
		private int PageSize
		{
			
			get
			{
				try
				{
					return Convert.ToInt32(Request.QueryString["count"].ToString());
				}
				catch
				{
					// A missing or non-numeric count gives 20 items.
					return 20;
				}
			}
		}
		
		#endregion
	}
}
