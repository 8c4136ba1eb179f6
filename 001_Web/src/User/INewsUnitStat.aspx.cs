/*
 * Shows per-unit news statistics for a date range and exports them to Excel. The filters live in
 * the query string: on the first load, Init reads st, et, un and utype through the private
 * properties, fills the text boxes, calls GetNewsUnitStat, and binds the grid and the four total
 * labels. Search_Click runs no query itself; it rebuilds the query string from the text boxes and
 * redirects, so each search arrives as a new first load. btn_one_Click reruns Init to fill dss,
 * renames its columns and passes the table to the Excel export.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.Mail;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace web.User
{
	public class eduStat : UserPageBase
	{
		#region 成员
		/// <summary>
		/// dss holds Init's latest result for the export and stays empty until Init runs in the
		/// current request.
		/// </summary>
		private DataSet dss;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.TextBox txtStartDate;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.TextBox txtEndDate;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
		protected System.Web.UI.HtmlControls.HtmlSelect DLunittype;
		protected System.Web.UI.HtmlControls.HtmlSelect DLarticlesource;
		protected System.Web.UI.WebControls.TextBox txttype;
		protected System.Web.UI.WebControls.TextBox txtsource;
		protected System.Web.UI.WebControls.Button btn_Search;
		protected System.Web.UI.WebControls.Button btn_one;
		protected System.Web.UI.HtmlControls.HtmlTable tab_one;
		protected System.Web.UI.WebControls.DataGrid dg;
		protected System.Web.UI.WebControls.Label Showmessage;
		protected System.Web.UI.WebControls.Label unit_count;
		protected System.Web.UI.WebControls.Label news_count;
		protected System.Web.UI.WebControls.Label passed_count;
		protected System.Web.UI.WebControls.Label all_count;
		#endregion

		#region 页面载入
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!Page.IsPostBack)
			{
				this.Init();		
			}
		}
		#endregion

		#region 方法属性
		void Init()
		{
			dg.Visible = true;
			Showmessage.Visible = false;
			dss=new DataSet();

			DataAccess.GetData getdata=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// A missing st or et widens the range to 1900-01-01 through now, while a present but
			// unparseable value makes Convert throw.
			DateTime stime=System.Convert.ToDateTime("1900-01-01");
			DateTime etime=DateTime.Now;
			// These locals shadow the Label fields of the same names, so the labels are reached
			// through this. below.
			int unit_count=0;
			int news_count=0;
			int passed_count=0;
			int all_count=0;
			if(this.StartTime!=string.Empty)
			{
				stime=System.Convert.ToDateTime(this.StartTime);
				this.txtStartDate.Text=stime.ToString("yyyy-MM-dd");
			}
			if(this.EndTime!=string.Empty)
			{
				etime=System.Convert.ToDateTime(this.EndTime);
				this.txtEndDate.Text=etime.ToString("yyyy-MM-dd");
			}
			txtsource.Text=this.UnitId;
			txttype.Text=this.Utype;
			// The four totals come back as out parameters alongside the per-unit rows.
			ds=getdata.GetNewsUnitStat(stime,etime,this.UnitId,out unit_count,out news_count,out passed_count,out all_count);
			
			dss=ds;
			// A single empty table shows the not-found message, but the grid is still bound.
			if(ds.Tables.Count==1 && ds.Tables[0].Rows.Count==0)
			{
				dg.Visible=false;
				Showmessage.Visible=true;
				Showmessage.Text="未找到相应的记录！";
				
			}
			dg.DataSource=ds;
			dg.DataBind();
			this.unit_count.Text=unit_count.ToString();
			this.news_count.Text=news_count.ToString();
			this.passed_count.Text=passed_count.ToString();
			this.all_count.Text=all_count.ToString();
			
		}
		/// <summary>
		/// 搜索事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Search_Click(object sender, System.EventArgs e)
		{
			DateTime st,et;
			string stime=string.Empty;
			string etime=string.Empty;
			string unitids=string.Empty;
			string unittype=string.Empty;
			// Only non-empty boxes are parsed, and ToShortDateString formats with the server
			// culture. An empty box leaves its parameter blank so that the next load falls back to
			// the default bound.
			if(this.txtStartDate.Text.Trim()!=string.Empty && this.txtEndDate.Text.Trim()==string.Empty)
			{
				st=System.Convert.ToDateTime(this.txtStartDate.Text.Trim());
				stime=st.ToShortDateString();
			}
			else if(this.txtStartDate.Text.Trim()==string.Empty && this.txtEndDate.Text.Trim()!=string.Empty)
			{
				et=System.Convert.ToDateTime(this.txtEndDate.Text.Trim());
				etime=et.ToShortDateString();
			}
			else if(this.txtStartDate.Text.Trim()!=string.Empty && this.txtEndDate.Text.Trim()!=string.Empty)
			{
				st=System.Convert.ToDateTime(this.txtStartDate.Text.Trim());
				et=System.Convert.ToDateTime(this.txtEndDate.Text.Trim());
				stime=st.ToShortDateString();
				etime=et.ToShortDateString();
			}
			// A source of "0" combined with a specific type is expanded into that type's unit ids;
			// otherwise the source box is passed on unchanged.
			if(this.txtsource.Text=="0" && this.txttype.Text!="全部")
			{
				unitids=Common.BrineRia.GetUnitIds(this.txttype.Text.Trim());
			}
			else
			{
				unitids=this.txtsource.Text.Trim();
			}
			unittype=txttype.Text.Trim();
			stime = Common.DataSecurity.FilterSqlKeyword(stime);
			etime = Common.DataSecurity.FilterSqlKeyword(etime);
			// utype is URL-encoded as GB2312, and the date strings are first passed through
			// FilterSqlKeyword.
			Response.Redirect(this.PathPrefix+"Customize/BrineRia/eduStat.aspx?st="+stime+"&et="+etime+"&utype="+HttpUtility.UrlEncode(unittype,System.Text.Encoding.GetEncoding("GB2312"))+"&un="+unitids);
		}
		private string EndTime
		{
			get
			{
				try
				{
					// Request.QueryString gives null for a missing key, so Trim throws and the
					// catch returns an empty string; StartTime and Utype follow the same pattern.
					return Request.QueryString["et"].Trim();
				}
				catch
				{
					return "";
				}
			}
		}
		private string StartTime
		{
			get
			{
				try
				{
					return Request.QueryString["st"].Trim();
				}
				catch
				{
					return "";
				}
			}
		}
		private string Utype
		{
			get
			{
				try
				{
					return HttpUtility.UrlDecode(Request.QueryString["utype"].Trim());
				}
				catch
				{
					return "";
				}
			}
		}
		/// <summary>
		/// A missing or empty un both yield "0", the value Search_Click expands by unit type.
		/// </summary>
		private string UnitId
		{
			get
			{
				try
				{
					string uid=Request.QueryString["un"].Trim();
					if(uid=="")
					{
						return "0";
					}
					else
					{
						return uid;
					}
				}
				catch
				{
					return "0";
				}
			}
		}
		/// <summary>
		///  获取单位名称
		/// </summary>
		/// <param name="Ids"></param>
		/// <returns></returns>
		protected string GetUnitName(string Ids)
		{
			return Common.BrineRia.GetUnitName(Ids,this.Utype);
		}

		protected void btn_one_Click(object sender, System.EventArgs e)
		{
			Init();
			// Each original column is copied into a display-named column (unit name, article
			// count, video count, total, score) and then removed, so the exported sheet carries
			// the new headers in place of the raw ones.
			if(this.dss!=null && this.dss.Tables.Count>0)
			{
				dss.Tables[0].Columns.Add("单位名称");
				dss.Tables[0].Columns.Add("文章数量");
				dss.Tables[0].Columns.Add("视频数量");
				dss.Tables[0].Columns.Add("总数");
				dss.Tables[0].Columns.Add("总分");
				for(int i=0;i<dss.Tables[0].Rows.Count;i++)
				{
					// Unit ids are resolved to names using the current utype.
					dss.Tables[0].Rows[i]["单位名称"]=this.GetUnitName(dss.Tables[0].Rows[i]["UnitId"].ToString());
					dss.Tables[0].Rows[i]["文章数量"]=dss.Tables[0].Rows[i]["articlenum"];
					dss.Tables[0].Rows[i]["视频数量"]=dss.Tables[0].Rows[i]["medianum"];
					dss.Tables[0].Rows[i]["总数"]=dss.Tables[0].Rows[i]["num"];
					dss.Tables[0].Rows[i]["总分"]=dss.Tables[0].Rows[i]["score"];
				}
				dss.Tables[0].Columns.Remove("UnitId");
				dss.Tables[0].Columns.Remove("articlenum");
				dss.Tables[0].Columns.Remove("medianum");
				dss.Tables[0].Columns.Remove("num");
				dss.Tables[0].Columns.Remove("score");
			}
			System.Data.DataTable dt=dss.Tables[0];

			Common.BrineRia.ToExcel(dt,"示例区教育局新闻统计");
		}

		#endregion
	}
}
