/*
 * Shows a paged list of question-and-answer messages for one big class, driven by a parameter
 * string in the itemParameters text box. On first load the string is parsed into fields and the
 * style class is read from the big class record. init then fetches the messages, strips scripts
 * from their text fields and binds the DataList. Managers of the class see every message, others
 * only passed ones, and the total count is kept in session.
 */
using System;
using System.Data;
using System.Drawing;
using webBase;
using DataAccess;

namespace web.Module
{
	/// <summary>
	/// askAnswer 的摘要说明。
	/// </summary>
	public class askAnswer : ModuleBase
	{
		protected System.Web.UI.HtmlControls.HtmlGenericControl container;
		protected System.Web.UI.WebControls.DataList AskList;
		protected System.Web.UI.WebControls.HyperLink AddMessageHyperLink;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		public string titlePic;
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string newImageVar;
		protected System.Web.UI.WebControls.Image Image1;
		protected string topImageVar;
		protected string topMoreInfoImageVar;
		private int recordCount;
		private int ismore;
		protected string AskAnswerCss;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
            Session["ret"] = Request.RawUrl.ToString();
			// These steps must run in this order, because GetCssName and init rely on bigClassPkId
			// and the other fields that getAparams sets.
			if(!Page.IsPostBack)
			{
				getAparams();
				GetCssName();
				init();

			}
		}

        private void GetCssName()
        {
            GetData gdata = new GetData();
            DataSet ds = gdata.BigClassByPkId(this.bigClassPkId);
            // Column 7 of the first big class row holds the style name; a blank value falls back
            // to "news".
            this.AskAnswerCss = ds.Tables[0].Rows[0][7].ToString();
            if (this.AskAnswerCss.Trim()== string.Empty || this.AskAnswerCss.Trim() == null)
            {
                this.AskAnswerCss = "news" ;
            }
        }

		private void init()
		{
			titlePic=flagPic;
			//功能模块分配
			GetData getData=new GetData();
			DataSet moduleData=getData.MenuByBigClassId(this.bigClassPkId );
			// The first menu row for this big class supplies the menuId used in the add-message
			// link.
			int menuId=Convert.ToInt32(moduleData.Tables[0].Rows[0]["pkId"]);

			AddMessageHyperLink.NavigateUrl=PathPrefix + "user/AddMessageBoard.aspx?bigClassId=" + this.bigClassPkId + "&menuId=" + menuId + "&IsAskAnswer=1";
			more.NavigateUrl=PathPrefix + "moreInfo.aspx?layoutTemplateId=" + this.layoutTemplateId + "&bigClassPkId=" + this.bigClassPkId;
						
			// At or above the configured list width, the list is centred. Below it, a title
			// picture's width plus 6 pixels is taken off, so 300 with a 40-pixel picture gives
			// 254.
			if( Width >= this.ListWidth )
			{
				AskList.HorizontalAlign=System.Web.UI.WebControls.HorizontalAlign.Center;
			}
			else if( titlePic != "" )
			{
				Size pictureSize=GetPictureSize(titlePic);
				Width=Width-pictureSize.Width-6;
			}
			
			AskList.Width=Width;

			GetData newsData=new GetData();
			DataSet ds=new DataSet();
			
			int pageSizeVar=0;
			// A PageSize of 0 means num is used as the page size.
			if(PageSize==0)
			{
				pageSizeVar=num;
			}
			else
			{
				pageSizeVar=PageSize;
			}
			// IsManage queries the module assignment on each access. Managers get all messages and
			// a separately counted total; others get only passed ones, with the count returned by
			// reference.
			if( IsManage )
			{
				ds=newsData.MessageBoardByBigClassId( GradeId,GateId, bigClassPkId,CurrentPage,pageSizeVar);	
				this.RecordCount=ModifyData.newsBigClassIdCount(bigClassPkId,GradeId,GateId,"messageBoard",0);
			}
			else
			{
				ds=newsData.MessageBoardByBigClassIdAndpassed( GradeId,GateId,bigClassPkId,CurrentPage,pageSizeVar,1,ref this.recordCount);
				this.RecordCount=this.recordCount;
			}
			
			//过滤掉javascript
			if(ismore==0) //判断是否出现滚动条，如果是0则不出现默认首页
			{
				// With ismore at 0, the container gets a fixed height of 45 pixels per row, so a
				// page size of 5 gives 225px.
				container.Style["height"]=Convert.ToString(pageSizeVar*45)+"px";  //设置DIV高度
			}
			DataView sourceDataView=new DataView();
			sourceDataView.Table=ds.Tables["table"];
			foreach(DataRowView dataRow in sourceDataView)
			{
				// The filtered text is written back into the table rows before binding, so the
				// DataList shows only the cleaned values.
				dataRow["title"]=FilterJavaScript(dataRow["title"].ToString());
				dataRow["author"]=FilterJavaScript(dataRow["author"].ToString());
				dataRow["tel"]=FilterJavaScript(dataRow["tel"].ToString());
				dataRow["homePage"]=FilterJavaScript(dataRow["homePage"].ToString());
				dataRow["content"]=FilterJavaScript(dataRow["content"].ToString());
				dataRow["reContent"]=FilterJavaScript(dataRow["reContent"].ToString());
				dataRow["userName"]=FilterJavaScript(dataRow["userName"].ToString());
				
			}
			AskList.DataSource=sourceDataView;
			AskList.DataBind();
			
			this.DataBind();
			//如是否要增加 更多
			int countVar=sourceDataView.Count;
			// The more link shows only when the page came back full, no explicit page size was
			// given, a layout template is set and a more image exists. Its URL is then replaced
			// with a relative one.
			if(countVar==num && PageSize==0 && layoutTemplateId!=0&& topMoreInfoImageVar != "")
			{
				more.Visible=true;
				more.Text=webBase.ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");				
				more.NavigateUrl="../moreInfo.aspx?layoutTemplateId=" + this.layoutTemplateId + "&bigClassPkId=" + this.bigClassPkId;
			}
		}

		private string showFlag( int isTop, DateTime date)
		{
			string showFlagVar="";
			TimeSpan ts=DateTime.Now-date;

			// A post under 24 hours old gets the new image even when it is a top item; so a
			// 3-hour-old post with isTop 1 gets the new image. An empty image name yields no tag.
			if( ts.TotalHours>0 && ts.TotalHours<=24 )
			{
				showFlagVar=newImageVar;
				if( showFlagVar!="" )
				{
					showFlagVar="<img src=" + PathPrefix + "images/subject/newImage/" + showFlagVar + " border=0>";
				}
			}
			else if( isTop==1 )
			{
				showFlagVar=topImageVar;
				if( showFlagVar!="" )
				{
					showFlagVar="<img src=" + PathPrefix + "images/subject/topImage/" + showFlagVar + " border=0>";
				}
			}
			return showFlagVar;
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
			this.AskList.ItemCommand += new System.Web.UI.WebControls.DataListCommandEventHandler(this.AskAnswer_ItemCommand);
		}
		#endregion
		
		private void getAparams()
		{
			//获得参数值
			//这里的顺序和aspparameter的顺序  有一个不对都不行
			//width=161@bigClassPkId=2@num=2@layoutTemplateId=2
			string param=this.itemParameters.Text.Trim();
			string []parameterList;
			// Segments are split on '@' and then on '='. Each segment must contain '=', since
			// paramStr[1] is read unconditionally, and values are taken by position, not by name.
			parameterList=param.Split('@');
			int count=parameterList.Length;
			string []parameterName=new string[count];
			string []parameter=new string[count];

			for(int i=0;i<parameterList.Length;i++)
			{
				string str=parameterList[i];
				string []paramStr=str.Split('=');
				parameterName[i]=paramStr[0];
				parameter[i]=paramStr[1];
			}
			// Exactly 21 segments means the layout without ismore. Any other count has ismore at
			// index 4 and shifts every later field up one, so the background image is index 5 in
			// the first case and 6 in the second.
			if(parameterList.Length==21)
			{
				this.Width=Convert.ToInt32(parameter[0]);
				this.bigClassPkId=Convert.ToInt32(parameter[1]);
				this.num=Convert.ToInt32(parameter[2]);
				this.layoutTemplateId=Convert.ToInt32(parameter[3]);
				this.flagPic=parameter[4];
				this.BgPic=PathPrefix + "images/subject/centerMiddleBackImage/" + parameter[5];
				this.CurrentPage=Convert.ToInt32(parameter[6]);
				this.PageSize=Convert.ToInt32(parameter[7]);
				this.releaseDateVar=Convert.ToInt32(parameter[8]);
				this.releaseDepartmentVar=Convert.ToInt32(parameter[9]);
				this.click=Convert.ToInt32(parameter[10]);
				this.newImageVar=parameter[11];
				this.topImageVar=parameter[12];
				// Index 13 is skipped here, as index 14 is in the other layout.
				this.topMoreInfoImageVar = parameter[14];
			}
			else
			{
				this.Width=Convert.ToInt32(parameter[0]);
				this.bigClassPkId=Convert.ToInt32(parameter[1]);
				this.num=Convert.ToInt32(parameter[2]);
				this.layoutTemplateId=Convert.ToInt32(parameter[3]);
				this.ismore=Convert.ToInt32(parameter[4]);  //是否显示最多个数
				this.flagPic=parameter[5];
				this.BgPic=PathPrefix + "images/subject/centerMiddleBackImage/" + parameter[6];
				this.CurrentPage=Convert.ToInt32(parameter[7]);
				this.PageSize=Convert.ToInt32(parameter[8]);
				this.releaseDateVar=Convert.ToInt32(parameter[9]);
				this.releaseDepartmentVar=Convert.ToInt32(parameter[10]);
				this.click=Convert.ToInt32(parameter[11]);
				this.newImageVar=parameter[12];
				this.topImageVar=parameter[13];
				this.topMoreInfoImageVar=parameter[15];
			}
		}

		/// <summary>
		/// True when the current user has any module assignment row for this big class.
		/// </summary>
		private bool IsManage
		{
			get
			{
				GetData getData=new GetData();
				DataSet dsModuleAssign=getData.ModuleAssignByUsersIdAndBigClassId(UserId, bigClassPkId);
				if ( dsModuleAssign.Tables["table"].Rows.Count!=0)
					return true; 
				return false;

			}
		}

		private bool IsShowReply
		{
			get
			{
				try
				{
					GetData getData=new GetData();
					DataSet ds=getData.MessageBoardProperty();
					return Convert.ToInt32(ds.Tables["table"].Rows[0]["isShowRespondFlag"].ToString())==1 ? true : false;
				}
				catch
				{
					return true;
				}
			}
		}
		private bool IsShowIp
		{
			get
			{
				try
				{
					GetData getData=new GetData();
					DataSet ds=getData.MessageBoardProperty();
					return Convert.ToInt32(ds.Tables["table"].Rows[0]["isShowIp"].ToString())==1 ? true : false;
				}
				catch
				{
					return true;
				}
			}
		}

		private int ListWidth
		{
			get
			{
				GetData getData=new GetData();
				DataSet ds=getData.MessageBoardProperty();
				// Queried on every access, with no fallback if the property row is missing.
				return Convert.ToInt32(ds.Tables["table"].Rows[0]["showParticularListWidth"]);
			}
		}

		private int RecordCount
		{
			get
			{
				try
				{
					// Kept in session so the count survives across requests; an unconvertible
					// value reads as 0.
					return Convert.ToInt32(Session["recordCount"]);
				}
				catch
				{
					return 0;
				}
			}
			set
			{
				Session["recordCount"]=value;
			}
		}

		#region Format

		public string FormatString(string str)
		{
			// For example, "a b<c" becomes "a&nbsp;b&lt;c"; only carriage returns, not line feeds,
			// become line breaks.
			str=str.Replace(" ","&nbsp;");
			str=str.Replace("<","&lt;");
			str=str.Replace(">","&gt;");
			str=str.Replace("\r","<br>");
			return str;
		}

		protected string ReplyUserName(string userId)
		{
			try
			{
				GetData getData=new GetData();
				DataSet ds=getData.UsersByPkId(Convert.ToInt32(userId));
				// A name is returned only when exactly one user matches; a non-numeric id or any
				// lookup error gives an empty string.
				if(ds.Tables["table"].Rows.Count==1)
				{
					return ds.Tables["table"].Rows[0]["fullName"].ToString();

				}
				return string.Empty ;
			}
			catch
			{
				return string.Empty;
			}
		}
		#endregion

		private void AskAnswer_ItemCommand(object source, System.Web.UI.WebControls.DataListCommandEventArgs e)
		{
			int pkId=Convert.ToInt32(((System.Web.UI.WebControls.TextBox)e.Item.FindControl("pkId")).Text);

			string req="";
			switch(e.CommandName)
			{
				case "reply":
					// Only the reply command sets a target. It leaves menuId empty in the URL and
					// sets the edit flag in session for the add-message page.
					req=PathPrefix + "user/addMessageBoard.aspx?bigClassId="+ this.bigClassPkId +"&menuId=&pkId="+ pkId +"&IsAskAnswer=1";
					Session["edit"]=true;
					break;
			}
			Response.Redirect(req);
		}

		private bool IsViewer
		{
			set
			{
				Session["IsViewer"]=value;
			}
			get
			{
				try
				{
					return Convert.ToBoolean(Session["IsViewer"]);
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// 翻页数，0为不限翻页，>0为限定翻页
		/// </summary>
		public int IsMore
		{
			get
			{
				return ismore;
			}
			set
			{
				ismore=value;
			}
		}

	}
}
