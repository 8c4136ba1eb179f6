/*
 * Page that lists the answers to one survey question in the AnswerList grid, bound once on first
 * load. The question is chosen by the "QuestionId" query parameter.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace web.WebResear
{
	/// <summary>
	/// viewWebResearDetail 的摘要说明。
	/// </summary>
	public class ViewWebResearDetail : System.Web.UI.Page
	{
		#region WebControl Objects
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.GridView AnswerList;
		#endregion
		
		#region 页面初始化
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				BindData();
			}
		}
		
		protected void BindData()
		{
			DataAccess.GetData sysData=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=sysData.WebResearAnswerByQuestionId(this.QuestionId);
			this.AnswerList.DataSource=ds;
			this.AnswerList.DataBind();
		}
		public int QuestionId
		{
			get
			{
				try
				{
					int ret=Convert.ToInt32(Request.QueryString["QuestionId"].ToString());
					return ret;
				}
				catch
				{
					// A missing or non-numeric QuestionId falls back to 0, and that 0 is passed to
					// the answer query as it is.
					return 0;
				}
			}
		}
		#endregion
	}
}
