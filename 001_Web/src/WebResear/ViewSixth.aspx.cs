/*
 * Shows survey answers for big class 10 by filling hidden fields with strings that the page reads.
 * A logged-in user's id is looked up by name, and their survey record decides the view. An
 * administrator sees either the summary or a chosen user's answers, with the submit area hidden. A
 * voter who is allowed to vote sees their own answers.
 */
using System;
using System.Data;
using DataAccess;
using DataAccess.Model;
using webBase;


namespace web.WebResear
{
	public class ViewSixth : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlTable Submit;
		protected System.Web.UI.HtmlControls.HtmlTableCell Save;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Check;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Info;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Aver;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Percent;
		public int UserId=0;
		public int IsAdmin=0;
		public int BigClassId = 10;
		public int ViewUserId
		{
			get
			{
				try
				{
					// A missing or non-numeric userId gives 0, meaning no specific user was
					// requested.
					return Convert.ToInt32(Request.QueryString["userId"].ToString());
				}
				catch
				{
					return 0;
				}
			}
		}
		public int NameNotNull
		{
			get
			{
				web.User.UserPageBase user = new web.User.UserPageBase();
				if (user.UserName != "")
					return 1;
				else
					return 0;
			}
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			//全局管理参数:10-2006调查

			if(!IsPostBack)
			{
				#region 调查投票的检查方法
				web.User.UserPageBase uPageBase=new web.User.UserPageBase();

				//用户没有登录时
				if(uPageBase.UserName=="")
				{
					// Without a login nothing is bound and the hidden fields stay empty.
					return ;
				}
				else
				{
					GetData objGetDataUser=new GetData();
					DataSet dsGetUser=new DataSet();
					dsGetUser=objGetDataUser.UsersByName(uPageBase.UserName);//获取票表的人数
					if(dsGetUser.Tables["table"].Rows.Count>0)
					{
						//获取当前用户的Id值
						this.UserId=Convert.ToInt32(dsGetUser.Tables["table"].Rows[0]["pkId"].ToString());
					}
				}

				//取得指定用户的info和node
				SchoolVote[] sv = SchoolVote.Deserialize(SchoolVote.SchoolUserDetails(UserId).Tables["table"]);
				// Any exception here, such as from reading sv[0], is swallowed and leaves the page
				// unbound.
				try
				{
					if (sv[0].IsAdmin == 1)//管理员操作
					{						
						this.IsAdmin = 1;
						this.Submit.Attributes["style"]="display:none";//没有提交按钮
						if ( ViewUserId == 0)
							DataBindSummary();//查看汇总结果
						else
							DataBind(this.ViewUserId);
					}
					else if (sv[0].IsAdmin == 0 && ViewUserId != 0)
						Response.Write("<script>alert('请使用管理员帐户查看！')</script>");
					else if (sv[0].CanVoteFirst == 1)
					{
						DataBind(sv[0].UserId);
						// A voter whose Sixth flag is 1 still sees their answers but loses the
						// save cell.
						if (sv[0].Sixth == 1)
							Save.Attributes["style"] = "display:none";
					}
				}

				catch{}
				#endregion
			}
		}

		/// <summary>
		/// 通过userId来绑定指定用户的值
		/// </summary>
		private void DataBind(int userid)
		{
			if(userid != 0)
			{
				GetData objGetData =new GetData();
				DataSet dsGet=new DataSet();
				dsGet=objGetData.WebResearVoteByUserId(userid,BigClassId);//获取值
				// Each answer is appended to Check as questionId=optionsId@ when optionsType is
				// below 3, for example 7=21@, and to Info as optionsId=message@ when it has text.
				foreach(DataRow dr in dsGet.Tables["table"].Rows)
				{
					if(Convert.ToInt32(dr["optionsType"].ToString())<3)
						Check.Value+=dr["questionId"].ToString()+"="+dr["optionsId"].ToString()+"@";
					if(dr["Message"].ToString()!=""&&dr["Message"].ToString()!=String.Empty)
						Info.Value += dr["optionsId"].ToString() + "=" + dr["Message"].ToString() + "@";
				}
			}
		}

		/// <summary>
		/// 取得汇总结果并构造Js值
		/// </summary>
		private void DataBindSummary()
		{
			GetData objGetData =new GetData();
			DataSet dsGet=new DataSet();

			#region 汇总平均数结果
				Double d;
				dsGet=objGetData.WebResearVoteSummaryNum(BigClassId);//投票的平均数
				foreach(DataRow dr in dsGet.Tables["table"].Rows)
				{
					// Averages are rounded to two places, so 3.456 becomes 3.46, and appended as
					// optionsId=value@.
					d=Math.Round(Convert.ToDouble(dr["average"].ToString()),2);
					Aver.Value += dr["optionsId"].ToString() +"="+ d  +"@";
				}
			#endregion

			#region 汇总百分比结果
				GetData objGetData3 =new GetData();

				Double l;
				dsGet=objGetData3.WebResearVoteSummaryCheck(BigClassId);//投票的比例数
				foreach(DataRow dr in dsGet.Tables["table"].Rows)
				{
					l=Math.Round(Convert.ToDouble(dr["per"].ToString()),2);
					// Percentages go out as questionId=optionsId=value@, also rounded to two
					// places.
					Percent.Value+=dr["questionId"].ToString() + "=" +dr["optionsId"].ToString() + "=" + l+"@";
				}				
			#endregion

		}
	}
}
