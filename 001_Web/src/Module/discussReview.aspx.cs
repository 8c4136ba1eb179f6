/*
 * Shows one article and a page of its approved reviews, and lets a visitor post a new review. Each
 * request runs getAparams for width, news id and a client id, then review. review loads the
 * posting rules, the review page, the article and the paging links. okReview_Click saves a review
 * through ModifyData and writes script that alerts and reloads the current URL. The submit button
 * first calls the client-side validReview with Config.reviewFiltrate.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using webBase;

namespace web.Module
{
	/// <summary>
	/// discussReview 的摘要说明
	/// </summary>
	public class discussReview : ModuleBase
	{
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.Label content;
		protected System.Web.UI.WebControls.DataGrid reviewInfo;
		protected System.Web.UI.WebControls.Label noReview;
		protected System.Web.UI.HtmlControls.HtmlTableCell turnover;

		/// <summary>
		/// Full URL of the current request, used as the reload target after posting.
		/// </summary>
		private string returnUrl
		{
			//获取当前请求页
			get{return this.Page.Request.Url.ToString();}
		}
		protected System.Web.UI.WebControls.Label showPage;
		protected System.Web.UI.WebControls.Label appearReviewNews;
		protected System.Web.UI.WebControls.TextBox reviewName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox reviewContent;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Button okReview;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		protected int mustlogin;	
		//pageSize
		protected int PageSize;
		protected int mustcheck;
		/// <summary>
		/// Read from the query string; a missing or non-numeric value throws and falls back to page
		/// 1.
		/// </summary>
		protected int currentPageIndex
		{
			get
			{
				int currentIndex;
				try
				{
					currentIndex=Convert.ToInt32(Request.QueryString["currentPageIndex"].ToString());
					return currentIndex;
				}
				catch
				{
					return 1;
				}
			}
		}//pageindex

		/// <summary>
		/// Base URL given to turnOverPage for the paging links.
		/// </summary>
		private string currentUrl
		{
			get
			{
				return PathPrefix+"newsInfo.aspx?pkId="+newsId;
			}
		}
		/// <summary>
		/// Static fields are shared by every instance in the application domain;
		/// TopicReviewByNewsId sets them by ref on each review call.
		/// </summary>
		static protected int recordCount;
		static protected int pageCount;


		public int width;
		public int height;
		public string fontcolor;
		public string backgroundcolor;
		public string backgroundpic;
		public string newstitle="";
		public string newscontent="";
		public int newsId;
		/// <summary>
		/// Defaults to 10 and is replaced by Config.pageSize when that is nonzero.
		/// </summary>
		protected int pagesize=10;      //实际页大小
		protected string id;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			getAparams();
			// review runs on postbacks too, so mustlogin and mustcheck are set before
			// okReview_Click, which fires after Load.
			review(newsId);
			if(!this.Page.IsPostBack)
				reviewName.Text=UserName;
            if (!this.Page.IsPostBack)
            {
                // If validReview returns false, the submit is cancelled on the client.
                okReview.Attributes["onClick"] += "javascript:return validReview('" + id + "','" + Config.reviewFiltrate + "');";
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
			this.reviewInfo.PageIndexChanged += new System.Web.UI.WebControls.DataGridPageChangedEventHandler(this.reviewInfoGrid_PageIndexChanged);

		}
		#endregion

		private void review(int pkId)
		{
			if(!this.Page.IsPostBack)
				reviewName.Text=UserName;
	        //审核信息设定
			DataSet  dsProperty = new DataSet();
			GetData pr = new GetData();
			// With no property row, mustlogin and mustcheck stay 0, so anyone may post and reviews
			// are published at once.
			dsProperty = pr.discussPropertyByPkId(pkId);
			 
			if( dsProperty.Tables[0].Rows.Count > 0)
			{
				mustlogin= Convert.ToInt32(dsProperty.Tables[0].Rows[0]["mustlogin"]);
				mustcheck = Convert.ToInt32(dsProperty.Tables[0].Rows[0]["mustCheckPass"]);
			}


			// Only passed reviews with gradeId up to 1 are listed; newsId is an int, so only
			// digits go into the condition.
			string condition=" newsId = "+newsId+" and gradeId <= 1 and passed = 1 ";
		
			PageSize=Config.pageSize;
			if(PageSize!=0)
			{
			 pagesize =PageSize;
			}//
			DataSet  ds = new DataSet();
			GetData gd = new GetData();
			ds = gd.TopicReviewByNewsId(condition,currentPageIndex,pagesize,ref recordCount,ref pageCount);
	
			DataSet  dt = new DataSet();
			GetData gd1 = new GetData();
			// The first row is read without a check, so an unknown article throws.
			dt = gd1.NewsByPkId(pkId,GradeId,GateId);
			newstitle=dt.Tables[0].Rows[0]["intactTitle"].ToString();
			newscontent=dt.Tables[0].Rows[0]["content"].ToString();
			title.Text=newstitle;
			content.Text=newscontent;
 
			int num=ds.Tables["table"].Rows.Count;
			if(num!=0)
			{
				noReview.Visible=false;
				DataView dv = ds.Tables[0].DefaultView;
				//对Text里包含的Html代码进行处理
				foreach(DataRowView rv in dv)
				{
					// Visitor-supplied text goes through FilterJavaScript before it is bound to
					// the grid.
					rv["name"]=FilterJavaScript(rv["name"].ToString());
					rv["content"]=FilterJavaScript(rv["content"].ToString());
					rv["title"]=FilterJavaScript(rv["title"].ToString());

					//将评论者的头像的路径换成绝对路径
					rv["userPhoto"]=FilterJavaScript(rv["userPhoto"].ToString());
					rv["userPhoto"]= rv["userPhoto"].ToString()=="" ? "..\\Admin\\Images\\forum_avator.jpg" : "..\\images\\uploadfiles\\" + rv["userPhoto"];

				}//foreach(DataRowView rv in dv)



				reviewInfo.DataSource = dv;
				reviewInfo.DataBind();

				//默认显示标题行和内容行
				reviewInfo.Columns[0].Visible=false;
				// Column 0 is always hidden; showIp 1 shows column 1, and any other value shows
				// column 2.
				if(Config.showIp==1)
				{ //按 Ip 地址显示
					reviewInfo.Columns[1].Visible=true;
				}//if(Config.showIp==1)
				else
				{  //只显示人名
					reviewInfo.Columns[2].Visible=true;
				}//else
			}//if(num!=0)
			else
			{
				// With no reviews, the grid and the paging cell are hidden and noReview stays
				// visible.
				turnover.Visible=false;
				reviewInfo.Visible=false;
			}//else

			// Paging links are built whether or not reviews exist.
			turnOverPage(currentPageIndex,recordCount,pagesize,currentUrl
					,showPage);
		}//review
		//检查是否有过滤字符

		private bool reviewCheck()
		{
			// Returns true when the content contains any '|'-separated term; an empty term, such
			// as one from a trailing '|', matches at index 0 for any content.
			string tmpcontent=reviewContent.Text.Trim();
			string[] filtrate=Config.reviewFiltrate.Split('|');
			int number=-1;
			foreach(string tmp in filtrate)
			{
				number=tmpcontent.IndexOf(tmp.Trim(),0);
				if(number!=-1)
				{
					break;
				}//当前字符包含
			}//foreach
			if(number!=-1)
			{
				return true;
			}
			return false;

		}//reviewCheck



		protected void okReview_Click(object sender, System.EventArgs e)
		{

			// When login is required and no user is signed in, nothing is saved and the page
			// reloads.
			if(mustlogin == 1 && UserName =="")
			{
				Response.Write("<script>alert('本站只允许会员发表评论!');location.href='" + HttpUtility.JavaScriptStringEncode(returnUrl) +"'</script>" );

				return;
			}


            DataSet ds = new DataSet();
            String photo = "";
            GetData get = new GetData();
            // The stored photo is attached only when the posted name equals UserName; otherwise it
            // is left empty.
            ds = get.UsersByName(UserName);
            if (ds.Tables["table"].Rows.Count > 0)
            {
                photo = ds.Tables["table"].Rows[0]["photo"].ToString();
            }
            DataSet appendDs = new DataSet();
			ModifyData re = new ModifyData();
            GetData gd = new GetData();
            // The returned table supplies the review columns for NewRow; the new row is handed to
            // ModifyData and is never added to this table.
            appendDs = gd.ReviewByPkId(0, 0);
            DataRow rows = appendDs.Tables["table"].NewRow();
            rows["name"] = reviewName.Text;
            string temcontent = reviewContent.Text.Trim();
            rows["content"] = temcontent;
            // The title is the content cut to 180 by GetSubString, while content keeps the full
            // text.
            temcontent = GetSubString(temcontent, 180);
            rows["title"] = temcontent;
            rows["updateTime"] = DateTime.Now;
            rows["ipAddress"] = Request.UserHostAddress.ToString();
            rows["gradeId"] = GradeId;
            // With mustcheck 1 the review is stored with passed 0, and the list, which needs
            // passed = 1, hides it until it is approved.
            rows["passed"] = mustcheck == 1 ? 0 : 1;
            rows["newsId"] = newsId;
            rows["pkId"] = 0;
            if (reviewName.Text != UserName)
            {
                rows["UserPhoto"] = "";
            }
            else
            {
                rows["UserPhoto"] = photo;
            }

            re.review(rows);
		    String message;
			if(mustcheck ==0)
			{
				message="<script>alert('评论发表成功！');</script>";
			}//if(mustcheck ==0)
			else
			{
				message="<script>alert('评论发表成功，审核通过后将发布到网上！');</script>";
			}//else
			reviewName.Text="";
			reviewContent.Text="";
			// The alert runs first, then the encoded URL is loaded, so a refresh will not resubmit
			// the form.
			Response.Write(message + "<script>location.href='" + HttpUtility.JavaScriptStringEncode(returnUrl) +"'</script>" );

		}//okReview_Click(object sender, System.EventArgs e)

		/// <summary>
		/// 注明评论者来源地
		/// </summary>
		protected void reviewButton_Click(object sender, System.EventArgs e)
		{
			// Repeats the column choice that review makes after binding.
			reviewInfo.Columns[0].Visible=false;
			if(Config.showIp==1)
			{ //按 Ip 地址显示
				reviewInfo.Columns[1].Visible=true;
			}//if(Config.showIp==1)
			else
			{  //只显示人名
				reviewInfo.Columns[2].Visible=true;
			}//else
		}//reviewButton_Click


		/// <summary>
		/// The grid index is set before review rebinds, so the new page index is in place when the
		/// grid binds.
		/// </summary>
		protected void reviewInfoGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)
		{
			reviewInfo.CurrentPageIndex = e.NewPageIndex;
			review(newsId);
		}//reviewInfoGrid_PageIndexChanged(object source, System.Web.UI.WebControls.DataGridPageChangedEventArgs e)

		/// <summary>
		/// Uses the text between the first and second '=' of positions 0 to 2; fewer entries, or
		/// one without '=', throws.
		/// </summary>
		private void getAparams()
		{
			string parameters=itemParameters.Text.Trim();
			string[] tempArray1; //固定的分割
			int num=0;
			string[] tempArray2;
			string[] tempArray3;
			string[] tempArray4;

			tempArray1=parameters.Split('@');
			num=tempArray1.Length;
			tempArray2=new string[num];
			tempArray3=new string[num];

			for(int ii=0;ii<tempArray1.Length; ii++)
			{
				string tmpStr=tempArray1[ii];
				tempArray4=tmpStr.Split('=');
				tempArray2[ii]=tempArray4[0];
				tempArray3[ii]=tempArray4[1];
			}//for

			width = Convert.ToInt32(tempArray3[0]);
			newsId= Convert.ToInt32(tempArray3[1]);
			id = tempArray3[2];
			appearReviewNews.ForeColor=System.Drawing.ColorTranslator.FromHtml(fontcolor);

			// Binds the page's expressions after the fields above are set.
			this.DataBind();
		}//getAparams()
	}
}
