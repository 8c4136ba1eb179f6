/*
 * Shows the comments for one news item and takes new ones. Page_Load runs getAparams on every
 * request, postbacks included, so newsId and the display settings are parsed before the list is
 * bound and before okReview_Click runs. Config.review decides whether the input table is hidden
 * (0) or open only to members (2). A submitted comment is written into a new row taken from an
 * empty web_review table. When monitoring is enabled, the row goes through the SensitiveWords
 * filter. It is then passed to ModifyData.review, and the browser is sent back to the current URL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.Module
{
	/// <summary>
	/// 新闻的评论模块
	/// </summary>
	public class itemReview:ModuleBase
	{
		protected Label reviewNews;
		protected LinkButton reviewButton;
		protected DataGrid reviewInfo;
		protected Label noReview;
		protected HtmlTable allowReview;
		protected string id;
		protected Label appearReviewNews;
		protected TextBox reviewName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected TextBox reviewContent;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected Button okReview;
		public int width;
		public int height;
		/// <summary>
		/// This default is replaced by the sixth parameter value in getAparams on every load.
		/// </summary>
		public int newsId=10;
		public string fontcolor;
		public string backgroundcolor;
		public string backgroundpic;
		protected TextBox itemParameters;

		/// <summary>
		/// Full URL of the current request, query string included, used as the redirect target
		/// after posting so the same item reloads.
		/// </summary>
		private string returnUrl
		{
			get
			{
				return this.Page.Request.Url.ToString();
			}
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			
			this.getAparams();

			//显示该新闻评论
			this.review(this.newsId);

			if(Config.review==0)
			{
				allowReview.Visible=false;//不允许评论
			}
					
			// The name is prefilled only on the first load, so a name typed before a postback is
			// not overwritten.
			if(!this.Page.IsPostBack)
			{
				this.reviewName.Text=this.UserName;
			}
		}

		/// <summary>
		/// Fetches comments for pkId, limited by GradeId. PageSize is set to the row count so that
		/// every row fits on one page; for example, 7 rows give PageSize 7.
		/// </summary>
		private void review(int pkId)
		{
			DataSet ds=new DataSet();
			GetData gd=new GetData();
			ds=gd.ReviewByNewsIdAndPassed(pkId, this.GradeId);
			int num=ds.Tables["table"].Rows.Count;
			if(num!=0)
			{
				this.noReview.Visible=false;
				this.reviewInfo.PageSize=num;
				DataView myView=ds.Tables[0].DefaultView;

				// The name, content and title values are replaced in the view only, so the
				// filtered text reaches the grid, and nothing here writes it back to the store.
				foreach(DataRowView rowView in myView)
				{
					rowView["name"]=FilterJavaScript(rowView["name"].ToString());
					rowView["content"]=FilterJavaScript(rowView["content"].ToString());
					rowView["title"]=FilterJavaScript(rowView["title"].ToString());
				}
				
				this.reviewInfo.DataSource = myView;
				this.reviewInfo.DataBind();
				// Column 0 is always hidden. Column 1 is shown when Config.showIp is 1, otherwise
				// column 2.
				this.reviewInfo.Columns[0].Visible=false;
				if(Config.showIp==1)
				{
					this.reviewInfo.Columns[1].Visible=true;
				}
				else
				{
					this.reviewInfo.Columns[2].Visible=true;
				}
			}
			else
			{
				// With no rows the grid is hidden and noReview stays visible.
				this.reviewInfo.Visible=false;
			}
		}

		/// <summary>
		/// 评论的内容进行筛选
		/// </summary>
		/// <returns></returns>
		private bool reviewCheck()
		{
			string reviewText=this.reviewContent.Text.Trim();			
			string noreviewText=Config.reviewFiltrate;
			string [] wholeWords=noreviewText.Split('|');

			int findResult=-1;
			foreach(string word in wholeWords)
			{
				findResult=reviewText.IndexOf(word.Trim(),0);
				if(findResult!=-1)
					break;
			}
			if(findResult!=-1)
			{
				return true;
			}
			return false;
		}

		protected void okReview_Click(object sender, System.EventArgs e)
		{
			// In member-only mode an anonymous poster gets an alert and a redirect, and nothing is
			// saved.
			if((Config.review==2) &&(this.UserName==""))
			{
				Response.Write("<script>alert('本站只允许会员发表评论!');location.href='"+HttpUtility.JavaScriptStringEncode(this.returnUrl)+"'</script>");
			}
			else
			{
				DataSet reviewData=new DataSet();
				ModifyData md=new ModifyData();	

				GetData gd=new GetData();
				// Asking for pkId 0 yields the table's columns with no rows, so NewRow gets the
				// right schema.
				reviewData=gd.ReviewByPkId(0,0);//获得一个空的web_review表

				DataRow newReviewData=reviewData.Tables["table"].NewRow();
				if(Config.review==2)
				{
					newReviewData["name"]=this.UserName;
				}
				else
				{
					newReviewData["name"]=this.reviewName.Text;
				}

				string reviewContent = this.reviewContent.Text.Trim();
				newReviewData["content"] = reviewContent;
				// The title is the content cut by GetSubString with a limit of 180.
				reviewContent = this.GetSubString(reviewContent, 180);
				newReviewData["title"]=reviewContent;
				newReviewData["updateTime"] = DateTime.Now;
				newReviewData["ipAddress"] = Request.UserHostAddress.ToString();
				newReviewData["gradeId"] = GradeId;
				// Config.reviewCheck is stored as the passed flag and also chooses the closing
				// message below: 1 means the comment is published at once.
				newReviewData["passed"] = Config.reviewCheck;
				newReviewData["newsId"] = this.newsId;
				newReviewData["pkId"] = 0;

				// Response.End stops the request, and the return keeps the insert from running if
				// execution continues.
				if ( String.IsNullOrEmpty(newReviewData["title"].ToString()) || String.IsNullOrEmpty(newReviewData["content"].ToString()) )
				{
					Response.Write( "<html><head><script>alert('对不起，评论标题和内容不能为空!');history.go(-1);</script></head></html>" );
					Response.End( );
					return;
				}
				
				// Both fields are scored together into monitorData, which can optionally be posted
				// to the platform service. Each field is then replaced by its filtered text. The
				// title is checked before the content, and an Unaccepted word in either aborts
				// with an alert naming that word.
				if ( Config.SensitiveWordMonitorEnable )
				{
					string ip = Request.UserHostAddress.ToString();
					DataAccess.Model.SensitiveWordMonitorData monitorData = DataAccess.Model.SensitiveWords.Filter( newReviewData["title"].ToString(),
						newReviewData["content"].ToString(), AccountId, ip, "" );

					if ( Config.SensitiveWordMonitorPostPlatform )
					{
						DataAccess.Model.SensitiveWords.Monitor( Config.SensitiveWordMonitorPostPlatformServiceUrl,
							monitorData, ApplicationId );
					}

					DataAccess.Model.SensitiveWordMonitorDataRecord WordDataNote = null;
					newReviewData["title"] = DataAccess.Model.SensitiveWords.Filter( newReviewData["title"].ToString(), monitorData, out WordDataNote );
					if ( WordDataNote.WordLevel == DataAccess.Model.SensitiveWordLevel.Unaccepted )
					{
						Response.Write( "<html><head><script>alert('对不起，您发的信息中存在敏感词(" + WordDataNote.Word + ")!');history.go(-1);</script></head></html>" );
						Response.End( );
						return;
					}

					newReviewData["content"] = DataAccess.Model.SensitiveWords.Filter( newReviewData["content"].ToString(), monitorData, out WordDataNote );
					if ( WordDataNote.WordLevel == DataAccess.Model.SensitiveWordLevel.Unaccepted )
					{
						Response.Write( "<html><head><script>alert('对不起，您发的信息中存在敏感词(" + WordDataNote.Word + ")!');history.go(-1);</script></head></html>" );
						Response.End( );
						return;
					}
				}

				md.review(newReviewData);//插入评论语句
				string alertReview;
				if(Config.reviewCheck==1)
				{
					alertReview="<script>alert('评论发表成功！');</script>";
				}
				else
				{
					alertReview="<script>alert('评论发表成功，审核通过后将发布到网上！');</script>";
				}
				// The boxes are cleared before the script redirect so the same text is not shown
				// again.
				reviewName.Text="";
				this.reviewContent.Text="";				
				Response.Write(alertReview+"<script>"+"location.href='"+HttpUtility.JavaScriptStringEncode(this.returnUrl)+"'"+"</script>");
			}
		}

		/// <summary>
		/// 点击"评论"后的事件
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void reviewButton_Click(object sender, System.EventArgs e)
		{
			this.reviewInfo.Columns[0].Visible=false;
			if(Config.showIp==1)
			{
				this.reviewInfo.Columns[1].Visible=true;
			}
			else
			{
				this.reviewInfo.Columns[2].Visible=true;
			}
		}


		/// <summary>
		/// itemParameters holds "name=value" pairs joined by '@'. Only position matters, and names
		/// are ignored: 0 width, 1 font colour, 2 background colour, 3 background picture, 4
		/// height, 5 newsId, 6 id. At least seven pairs, each containing '=', are needed. A value
		/// that contains '=' keeps only its text up to the next '='.
		/// </summary>
		private void getAparams()
		{	
			string myValue=itemParameters.Text.Trim();
			string []name;			
			string []value;
			string []newValue;//判断参数是否有‘’的传来参数
			string []newsParaName;
			int length;

			name=myValue.Split('@');
			length=name.Length;
			value=new string[length];
			newsParaName=new string[length];
			for(int i=0;i<name.Length;i++)
			{
				string st=name[i];
				newValue=st.Split(new char[]{'='});
				newsParaName[i]=newValue[0];
				value[i]=newValue[1];
			}
			
			this.width=Convert.ToInt32(value[0]);
			this.height=Convert.ToInt32(value[4]);
			this.fontcolor=value[1];
			this.backgroundcolor=value[2];
			this.backgroundpic=value[3];
			this.newsId=Convert.ToInt32(value[5]);
			this.id=value[6];
			this.reviewNews.ForeColor = System.Drawing.ColorTranslator.FromHtml(fontcolor);
			this.appearReviewNews.ForeColor = System.Drawing.ColorTranslator.FromHtml(fontcolor);
			// The input box gets 90% of the width; for example, width 300 gives 270.
			this.reviewContent.Width=(int)(width*0.9);
			// Binds the control so that markup expressions reading the public fields see the
			// parsed values.
			this.DataBind(); 

		}

		/// <summary>
		/// Takes the account id from the session, then from the cookie. A missing cookie makes the
		/// indexer return null, and the resulting exception, like any other, yields an empty
		/// string.
		/// </summary>
		private string AccountId
		{
			get
			{
				try
				{
					object o = this.Session[ "AccountId" ];
					if ( o == null )
					{
						o = this.Request.Cookies[ "AccountId" ].Value;
						if ( o == null )
						{
							o = String.Empty;
						}
					}
					return o.ToString( );
				}
				catch
				{
					return String.Empty;
				}
			}
		}

		/// <summary>
		/// A new PPService supplies AppId, and any exception gives 0.
		/// </summary>
		public int ApplicationId
		{
			get
			{
				try
				{
					return new PPService( ).AppId;
				}
				catch
				{
					return 0;
				}
			}
		}
	}
}
