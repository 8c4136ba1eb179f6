/*
 * Shows a survey's options with vote counts and bar images and, when a vote is passed, first adds
 * one to that option's counter. init picks the action by the number of query values: none does
 * nothing, one shows bigClassId's results, and two records a vote for pkId and then shows. The
 * repeat-vote check rests on a one-day cookie keyed by the big class id that holds the client
 * address.
 */
using System;
using System.Data;
using System.Web;
using webBase;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.User
{
	/// <summary>
	/// resear 的摘要说明。
	/// </summary>
	public class resear :UserPageBase
	{
		public int width;
		public int total;
		private int bigClassId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0]);
			}
		}	
		private int pkId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1]);
			}
		}	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected System.Web.UI.HtmlControls.HtmlForm research;
		protected System.Web.UI.WebControls.Label wideName;
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.DataList dl;
		protected System.Web.UI.WebControls.Label all;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用于设置页面的用户代码
			authorizationUser();
			init();
		}

		private void init()
		{
			switch (Request.QueryString.Count)
			{
				case 0 :
					break;
				case 1 :
					show();
					break;
				case 2 :
					addCounter();
					show();
					break;
			}
		}
		private void addCounter()
		{
			// A cookie with the same address ends the response after a close-window script. A
			// different address falls through and counts the vote without refreshing the cookie.
			if(Request.Cookies[bigClassId.ToString()+"cookIp"]!=null)
			{
				if(Request.Cookies[bigClassId.ToString()+"cookIp"]["researip"].ToString()==Request.UserHostAddress.ToString())
				{
					alert("同一IP不能重复进行投票！");
					Response.Write("<script>window.close()</script>");
					Response.End();
				}
			}
			else
			{
				HttpCookie cook=new HttpCookie(bigClassId.ToString()+"cookIp");
				cook["researip"]=Request.UserHostAddress.ToString();
				cook.Expires=System.DateTime.Now.AddDays(1);
				Response.Cookies.Add(cook);
			}
			// Any failure in the lookup or the save is swallowed, so a missing option row leaves
			// the counts unchanged.
			try
			{
				DataAccess.ModifyData modify=new DataAccess.ModifyData();
				DataSet ds=new DataSet();
				DataAccess.GetData get=new DataAccess.GetData();
				ds=get.ResearByPkId(pkId);
				DataRow theRow=ds.Tables["table"].Rows[0];
				theRow["counter"]=Convert.ToInt32(theRow["counter"].ToString())+1;
				modify.Resear(theRow);
			
			}
			catch
			{}
		}
		private void show()//显示问卷调查
		{
			DataAccess.GetData get=new DataAccess.GetData();
			DataSet rsDataSet=new DataSet();
			rsDataSet=get.ResearByBigClassId(bigClassId);
			dl.DataSource=rsDataSet;
			wideName.Text=webBase.Config.siteName;
			Page.DataBind();
			int i=0;
			total=0;
			foreach(DataListItem item in dl.Items)
			{
				// The title ends up as the text of the last item.
				title.Text=((Label)item.FindControl("ti")).Text;
				i++;
				((Label)item.FindControl("name")).Text=i.ToString()+"："+((Label)item.FindControl("name")).Text;
				// Sums the raw counts before the second loop rewrites the labels.
				total=Convert.ToInt32(((Label)item.FindControl("info")).Text)+total;
			}
			all.Text=total.ToString();
			// A zero total skips the percentages, which would otherwise divide by zero.
			if(total!=0)
			{
				foreach(DataListItem item in dl.Items)
				{
					// Integer division truncates, so one vote of three gives 33, used both as the
					// image width and as the percent; the shown percents can sum below 100.
					int height=(Convert.ToInt32(((Label)item.FindControl("info")).Text)*100)/total;
					((Label)item.FindControl("info")).Text="<img src="+PathPrefix+"./images/system/ballot.gif height=20 width="+height.ToString()+" >  "+((Label)item.FindControl("info")).Text+"人 "+height.ToString()+"%";
				}
			}
		}

	}
}
