/*
 * Edits which 'news' classes a contribution category, identified by the first query-string value,
 * may receive. The first load fills d_b1 with every class whose code is 'news' and d_b2 with the
 * classes already assigned, using bigClassId as value; any postback runs save(), which reads the
 * chosen ids from the comma-separated d_value and brings stored assignments in line with them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Text.RegularExpressions;

namespace web.Admin
{
	/// <summary>
	/// selectContributeItem 的摘要说明。
	/// </summary>
	public class selectContributeItem : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm myform;
	
		protected System.Web.UI.WebControls.ListBox d_b1;
		protected System.Web.UI.WebControls.ListBox d_b2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_name;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_value;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)//如果第一次执行
			{
				initSelect();
			}
			else//如果是执行的回送
			{
				save();
			}
		}
		//初始化下拉列表的方法
		private void initSelect()
		{
			//向下拉列表中增加栏目列表
			DataSet tmpDs = new DataSet();
			DataAccess.GetData gd = new DataAccess.GetData();

			tmpDs=gd.BigClass();
			DataView tmpView=new DataView();
			tmpView.Table = tmpDs.Tables["table"];
			tmpView.Sort = "name";
			tmpView.RowFilter="code = 'news'";
			this.d_b1.DataSource = tmpView;
			this.d_b1.DataTextField = "name";
			this.d_b1.DataValueField = "pkId";
			this.d_b1.DataBind();
			/*===================================================================*/
			DataAccess.GetData gd1 = new DataAccess.GetData();
			tmpDs=new DataSet();
			tmpDs=gd1.MenuByContributeId(ContributeId,1000000);
			tmpView=new DataView();
			tmpView.Table=tmpDs.Tables["table"];
			this.d_b2.DataSource = tmpView;
			this.d_b2.DataTextField = "name";
			this.d_b2.DataValueField = "bigClassId";
			this.d_b2.DataBind();
			
			

		}
		//保存设定的方法
		private void save()
		{
			DataSet tmpDs=new DataSet();
			DataView dv=new DataView();
			DataAccess.GetData gd=new DataAccess.GetData();
			tmpDs=gd.MenuByContributeId(ContributeId,1000000);
			dv.Table=tmpDs.Tables["table"];
			
			DataAccess.DeleteData dd=new DataAccess.DeleteData();
			DataAccess.ModifyData md=new DataAccess.ModifyData();
			

			Regex reg=new Regex(",");
			String[] d_nameSet=reg.Split(d_name.Value);
			String[] d_valueSet=reg.Split(d_value.Value);

			int length = d_valueSet.Length;
			// Splitting an empty string yields one empty element, so an empty selection counts as
			// zero ids.
			if(d_valueSet[0] == "")
			{length = 0;}

			
			
			
			
			////////////////deletion part/////////////
			bool existInList;
			int k;
			// Deletes each stored class whose id was not posted; stored 3 and 5 with posted '5,8'
			// deletes 3, and the insert loop adds 8.
			foreach(DataRowView drv in dv)
			{
				existInList = false;
				for(k=0; k<length; k++)
				{
					if(drv["bigClassId"].ToString() == d_valueSet[k])
					{
						existInList = true;
						break;
					}
				}
				if(existInList == false)
				{
					dd.ContributeClass(ContributeId,Convert.ToInt32(drv["bigClassId"].ToString()));
				}
			}
			//////////////////// end of deletion part/////////////////////


			//////////////////// insertion part/////////////////////
			bool isExist;
			int i;
			// Inserts each posted id not yet stored; dv still holds the state before this save, so
			// an unstored id posted twice is inserted twice.
			for(i = 0; i < length; i++)
			{
				isExist = false;
				foreach(DataRowView tDrv in dv)
				{
					if(tDrv["bigClassId"].ToString() == d_valueSet[i])
					{
						isExist = true;
						break;
					}
				}
				if(isExist == false)
				{
					insert(Convert.ToInt32(d_valueSet[i]));
				}
			}
			alert("操作成功！");
			Response.Write("<script>window.close()</script>");
			//Finished

		}
		//向数据库中插入数据的方法――为可投稿的栏目=选中的栏目，而提供的增加数据的方法
		private void insert(int bigClassId)
		{
			DataAccess.ModifyData md=new DataAccess.ModifyData();
			DataAccess.GetData gd=new DataAccess.GetData();
			DataAccess.GetData gd2=new DataAccess.GetData();

			DataSet tmp = new DataSet();
			// The query result only supplies a row with the right columns; the new row is passed
			// with pkId 0.
			tmp = gd.ContributeClassByPkId(ContributeId);

			DataRow dr=(DataRow)tmp.Tables["table"].NewRow();
			dr["contributeClassId"]=ContributeId;
			dr["bigClassId"]=bigClassId;
			dr["pkId"]=0;
			md.ContributeClass(dr);
		}
		//获取选择的可投稿信息类别的行的编号
		private int ContributeId
		{
			get
			{
				// Re-read and parsed on each access; throws when the query string is empty or its
				// first value is not a number.
				return Convert.ToInt32(Request.QueryString[0].ToString());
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
	}
}
