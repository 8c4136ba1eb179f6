/*
 * Renders a message board module either as a wide list with search, login and list-type switches
 * or as a narrow headline box, depending on whether the width passed in the hidden parameter field
 * reaches the configured ListWidth. On the first load getAparams splits that field into fields,
 * GetCssName picks the style, and init fetches the rows, optionally narrows them by a field search
 * or an id/password lookup, strips script from the text fields, binds the grid and then adjusts
 * each row. ListType, RecordCount and IsViewer live in Session and so carry over between requests.
 * The button handlers re-read the parameters and redirect rather than re-rendering in place.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using web.Admin;
using webBase;

namespace web.Module {
	/// <summary>
	/// 说明：留言板模块的前台页面
	/// 创建时间：2006-9-20
	/// </summary>
	public class MessageBoard : ModuleBase {
		public string titlePic;
        protected System.Web.UI.HtmlControls.HtmlTable TopTable;
        protected System.Web.UI.WebControls.TextBox NameTextBox;
        protected System.Web.UI.WebControls.TextBox PwdTextBox;
        protected System.Web.UI.WebControls.Button OkButton;
        protected System.Web.UI.WebControls.HyperLink MainHyperlink;
        protected System.Web.UI.WebControls.LinkButton LBLinkButton;
        protected System.Web.UI.WebControls.LinkButton PPLinkButton;
        protected System.Web.UI.WebControls.HyperLink AddMessageHyperLink;
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        protected System.Web.UI.HtmlControls.HtmlTable SearchTable;
        protected System.Web.UI.WebControls.DropDownList TypeDropDownList;
        protected System.Web.UI.WebControls.TextBox KeyTextBox;
        protected System.Web.UI.WebControls.Button SearchButton;
		/// <summary>
		/// Pixel width budget taken from the parameters; init shrinks it in narrow mode and
		/// restores it before each row.
		/// </summary>
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		/// <summary>
		/// When PageSize is 0 the module shows num rows as a box; otherwise PageSize rows are
		/// fetched for page CurrentPage.
		/// </summary>
		public int PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;
		string SearchType="";
		string SearchKey="";
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string newImageVar;
        protected System.Web.UI.WebControls.Image Image1;
        protected string topImageVar;
		protected string topMoreInfoImageVar;
		/// <summary>
		/// Set only by the search layout of the parameters: 0 runs the field search in init, any
		/// other value runs the id/password lookup.
		/// </summary>
		private int isView;
		private int recordCount;

		protected void Page_Load(object sender, System.EventArgs e) {
			// Stores the current URL on every request, postbacks included.
			Session["ret"] = Request.RawUrl.ToString();
			//保证第一次加载
			if(!IsPostBack) {
				// getAparams must run first, because GetCssName and init read bigClassPkId, Width
				// and the other fields it sets.
				getAparams();
				GetCssName();
				init();
			}
		}
		protected string messageBoardCss;
		private void GetCssName()
		{
			GetData getData = new GetData();
			DataSet ds = getData.BigClassByPkId(bigClassPkId);
			// Takes column 7 of the big class's first row; a blank value falls back to the "news"
			// style, and a class with no row throws here.
			messageBoardCss = ds.Tables[0].Rows[0][7].ToString();
			if(messageBoardCss.Trim()==string.Empty || messageBoardCss.Trim()==null)
			{
				messageBoardCss="news";
			}
		}
		private void init() {
			titlePic =flagPic;
			// Wires the client-side CheckSearch script so the id/password form is checked before
			// it posts.
			OkButton.Attributes["onclick"]="javascript:return CheckSearch();";
			//判断列表所占的宽度
			if(Width>=ListWidth) {
				//修改TopTable的属性
				TopTable.Align="center";
				//修改newsGrid的属性
				newsGrid.HorizontalAlign=HorizontalAlign.Center;
				//获得菜单的PkId

				GetData getMenu=new GetData();
				DataSet dsMenu=getMenu.MenuByBigClassId(bigClassPkId);
				// Uses the pkId of the first menu row for this big class; the add-message link
				// below needs it.
				int menuPkId=Convert.ToInt32(dsMenu.Tables[0].Rows[0]["pkId"]);

				//填写留言的连接地址
				AddMessageHyperLink.NavigateUrl=PathPrefix+"user/AddMessageBoard.aspx?bigClassId="+bigClassPkId+"&menuId="+menuPkId;
				//修改更多信息
				MainHyperlink.NavigateUrl=PathPrefix+"moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
				//列表类型为标题类型
				if(ListType==0) {
					// Headline layout (ListType 0): a bordered table with a header, the picture
					// column hidden and columns 1–4 and 6 shown.
					newsGrid.ShowHeader=true;
					newsGrid.GridLines=GridLines.Both;
					newsGrid.Columns[0].Visible=false;
					newsGrid.Columns[1].Visible=true;
					newsGrid.Columns[2].Visible=true;
					newsGrid.Columns[3].Visible=true;
					newsGrid.Columns[4].Visible=true;
					newsGrid.Columns[6].Visible=true;
                    
					//判断是否显示回复信息
					if(IsShowReply || IsManage || IsViewer) {
						// Reply columns appear only for viewers allowed to see replies, managers,
						// or a visitor who passed the id/password check.
						newsGrid.Columns[7].Visible=true;
						newsGrid.Columns[8].Visible=true;
						newsGrid.Columns[9].Visible=false;
					}
					else {
						newsGrid.Columns[7].Visible=false;
						newsGrid.Columns[8].Visible=false;
						newsGrid.Columns[9].Visible=false;
					}
					newsGrid.Columns[10].Visible=false;

					PPLinkButton.Visible=true;
					LBLinkButton.Visible=false;
				}
				else {
					// Detail layout: every column but 10 is hidden, and the two link buttons swap
					// so the user can switch to the other layout.
					newsGrid.ShowHeader=false;
					newsGrid.GridLines=GridLines.None;
					newsGrid.Columns[0].Visible=false;
					newsGrid.Columns[1].Visible=false;
					newsGrid.Columns[2].Visible=false;
					newsGrid.Columns[3].Visible=false;
					newsGrid.Columns[4].Visible=false;
					newsGrid.Columns[5].Visible=false;
					newsGrid.Columns[6].Visible=false;
					newsGrid.Columns[7].Visible=false;
					newsGrid.Columns[8].Visible=false;
					newsGrid.Columns[9].Visible=false;
					newsGrid.Columns[10].Visible=true;
					PPLinkButton.Visible=false;
					LBLinkButton.Visible=true;
				}
			}
			else {
				// Narrow box mode: search and top tables are hidden; a title picture takes its
				// width plus 6 pixels from the budget, e.g. 200 wide with a 16-pixel picture
				// leaves 178.
				TopTable.Visible=false;
				SearchTable.Visible=false;
				if(titlePic!="") {
					Size ImageSize=GetPictureSize(titlePic);
					newsGrid.Columns[0].Visible=true;
					Width=Width-ImageSize.Width-6;
				}
			}
			//设置newsGrid的宽度
			newsGrid.Width=Width;
			//获得GetDate对象
			GetData ddd=new GetData();
			DataSet ds=new DataSet();//新建一个空的DataSet
			int num1;
			// Row count to fetch: num for a box, PageSize for a paged list.
			if(PageSize==0) {
				num1=num;
			}
			else {
				num1=PageSize;
			}
			//判断是否有管理员权限的人在访问页面
			if(IsManage) {
				// Managers get every message of the class, and the total is counted separately and
				// kept in Session.
				ds=ddd.MessageBoardByBigClassId(GradeId,GateId,bigClassPkId,CurrentPage,num1);
				RecordCount=DataAccess.ModifyData.newsBigClassIdCount(bigClassPkId,GradeId,GateId,"messageBoard",0);
			}
			else {
				// Other visitors get only messages passed with flag 1; the data call reports the
				// total through recordCount.
				ds=ddd.MessageBoardByBigClassIdAndpassed(GradeId,GateId,bigClassPkId,CurrentPage,num1,1,ref recordCount);
				RecordCount=recordCount;
			}
			//新建一个DataView
			DataView dss=new DataView();
			//DataView对象的Table属性为上面得到的DataSet对象
			dss.Table=ds.Tables["table"];
			//判断是否点击 快速查询
			if(SearchType!=string.Empty && SearchKey!=string.Empty) {
				// Field search replaces the paged rows with every message of the class and filters
				// them in memory.
				if(isView==0) {//查询空间内的所有信息
					ds=ddd.MessageBoardBySearch(GradeId,GateId,bigClassPkId,IsManage==true?1:0);
					dss.Table=ds.Tables["table"];
					if(SearchType!="updateTime") {//任意字段的模糊检索
						// The column name is wrapped in brackets with backslash and "]" escaped,
						// and quotes in the key are doubled, so the key is matched as a substring.
						dss.RowFilter="["+SearchType.Replace("\\","\\\\").Replace("]","\\]")+"] like '%"+SearchKey.Replace("'","''")+"%'";
					}
					else {
						try {
							// Date search keeps rows from the entered date up to one day later; a
							// key that does not parse as a date shows an alert and ends the
							// response.
							dss.RowFilter=SearchType+" >= '"+Convert.ToDateTime(SearchKey)+"' and "+SearchType+"<= '"+Convert.ToDateTime(SearchKey).AddDays(1)+"'";
						}
						catch {
							alert("您输入的日期格式不对!");
							Response.Write("<script>history.back()</script>");
							Response.End();
						}
					}
					// An empty result alerts with the script-encoded key and sends the browser
					// back.
					if(dss.Count==0) {//用户查询
						alert("对不起，没有找到和“"+JsStringEncode(SearchKey)+"”相关的留言信息");
						Response.Write("<script>history.back()</script>");
						Response.End();
					}
				}
				else {//关键字对编号和密码进行验证
					// Id/password lookup: SearchType holds the id and SearchKey the password, and
					// only the matching rows are shown.
					SearchTable.Visible=false;
					MainHyperlink.Visible=true;
					ds=ddd.MessageBoardByNameAndPwd(SearchType,SearchKey);
					dss.Table=ds.Tables["table"];
					if(dss.Count==0) {
						alert("查询出错，您没有权限，或查询帐号有误!");
						Response.Write("<script>history.back()</script>");
						Response.End();
					}
				}
			}
			//过滤恶意的js
			foreach(DataRowView dv in dss) {
				// Each displayed text field is passed through FilterJavaScript before binding, so
				// the grid never sees the raw stored text.
				dv["title"]=FilterJavaScript(dv["title"].ToString());
				dv["author"]=FilterJavaScript(dv["author"].ToString());
				dv["tel"]=FilterJavaScript(dv["tel"].ToString());
				dv["homePage"]=FilterJavaScript(dv["homePage"].ToString());
				dv["content"]=FilterJavaScript(dv["content"].ToString());
				dv["reContent"]=FilterJavaScript(dv["reContent"].ToString());
				dv["userName"]=FilterJavaScript(dv["userName"].ToString());
			}

			newsGrid.DataSource=dss;
			//展示数据
			newsGrid.DataBind();
			// Binds the page itself so page-level expressions see titlePic, BgPic and the other
			// fields set above.
			this.DataBind();
			//给其中的每一个DataGryid.Item赋值
			int i=0;
			//获得行的记录数
			int rowsNum=dss.Count;
			// The "more" link shows only in box mode with a layout and an image, and only when the
			// box is full, e.g. num 8 and 8 rows; fewer rows leave it hidden.
			if(rowsNum==num && PageSize==0 && layoutTemplateId!=0 && topMoreInfoImageVar!="")
			{
				more.Visible=true;
				more.Text=ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
				//修改超链
				more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
			}
			//修改按钮的超链
			int temWidth=Width;
			// Grid items are walked in step with the view: i indexes the DataView row behind each
			// item, and Width is reset because narrow mode subtracts from it per row.
			foreach(DataGridItem dgi in newsGrid.Items) {
				Width=temWidth;
				DataRow row=dss[i].Row;
				if(Width<ListWidth) {
					//判断是否展示图片
					if(titlePic=="") {
						((System.Web.UI.WebControls.Image)dgi.FindControl("PicImage")).Visible=false;
					}
					string subStr=row["title"].ToString();
					//判断是否展示时间
					if(releaseDateVar==0) {
						((Label)dgi.FindControl("TimeLabel")).Visible=false;
					}
					else {
						((Label)dgi.FindControl("TimeLabel")).Text=ConvertDate(((Label)dgi.FindControl("TimeLabel")).Text,releaseDateVar);
						// Each shown field takes its pixel width plus 6 from the title budget,
						// e.g. 300 wide with a 60-pixel time leaves 234 for the title.
						Width=Width-GetPixelOfString(((Label)dgi.FindControl("TimeLabel")).Text)-6;
					}
					//判断是否要展示点击次数
					if(click==1) {
						Width=Width-GetPixelOfString(dgi.Cells[4].Text)-6;
					}
					
					// The budget never drops below 30, so the title is cut to at least 24 pixels
					// after the 6 taken below.
					if(Width<30) {
						Width=30;
					}
					//截取字符串
					subStr=GetSubString(subStr,Width-6);
					if(click==1) {
						subStr=subStr+" <font color='#cc0000'>"+dgi.Cells[4].Text+"</font>";
					}
					
					// Cells 5 and 6 feed the top flag and the posting time to showFlag, whose
					// image markup is appended after the cut title.
					string str7=showFlag(Convert.ToInt32(dgi.Cells[5].Text.Trim()),Convert.ToDateTime(dgi.Cells[6].Text.Trim()));
					//查看标题的 超链接
					((HyperLink)dgi.FindControl("TitleHyperLink")).ToolTip=Server.HtmlDecode(((HyperLink)dgi.FindControl("TitleHyperLink")).Text);
					//给标题赋值
					subStr=subStr+str7;
					((HyperLink)dgi.FindControl("TitleHyperLink")).Text=subStr;

				}
				else {
					if(ListType==0) {//标题类型
						// An empty reply time marks the message unanswered ("否"); otherwise it is
						// marked "是" and the reply details are filled in.
						if(((Label)dgi.FindControl("ReTimeLabel")).Text.Trim()==string.Empty) {
							dgi.Cells[7].Text="否";
						}
						else {
							dgi.Cells[7].Text="是";
							//修改dgi.Cells[9].Text的值为该字符串所代表玩家真实姓名
							dgi.Cells[9].Text=ReplyUserName(dgi.Cells[9].Text);
							((Label)dgi.FindControl("ReTimeLabel")).ToolTip=((Label)dgi.FindControl("ReTimeLabel")).Text;
							((Label)dgi.FindControl("ReTimeLabel")).Text=Convert.ToDateTime(((Label)dgi.FindControl("ReTimeLabel")).Text).ToShortDateString();
						}
						// The full date and time stay in the tooltip while the cell shows only the
						// short date.
						dgi.Cells[6].ToolTip=dgi.Cells[6].Text;
						dgi.Cells[6].Text=Convert.ToDateTime(dgi.Cells[6].Text).ToShortDateString();
						((Label)dgi.FindControl("TimeLabel")).Visible=false;
						//鼠标滑过显示标题
						((HyperLink)dgi.FindControl("TitleHyperLink")).ToolTip=Server.HtmlDecode(((HyperLink)dgi.FindControl("TitleHyperLink")).Text);
						// Widths under 350 become 400, so the title gets at least 50 pixels after
						// 350 are set aside, e.g. 500 gives 150.
						if(Width<350) {
							Width=400;
						}
						((HyperLink)dgi.FindControl("TitleHyperLink")).Text=GetSubString(((HyperLink)dgi.FindControl("TitleHyperLink")).Text,Width-350);
					}
					else {//详细列表类型
						((HyperLink)dgi.FindControl("PTitleHyperLink")).ToolTip=Server.HtmlDecode(((HyperLink)dgi.FindControl("PTitleHyperLink")).Text);
						// Same rule for the detail layout with 250 reserved: anything under 250
						// becomes 300, leaving at least 50.
						if(Width<250) {
							Width=300;
						}
						((HyperLink)dgi.FindControl("PTitleHyperLink")).Text=GetSubString(((HyperLink)dgi.FindControl("PTitleHyperLink")).Text,Width-250);
						//判断是否显示管理员回复的思想
						if(row["retime"].ToString().Trim()==string.Empty) {
							((Panel)dgi.FindControl("preply")).Visible=false;
						}
						else {
							// The reply panel needs both a stored reply time and permission to see
							// replies.
							if(IsShowReply || IsManage || IsViewer) {
								((Panel)dgi.FindControl("preply")).Visible=true;
							}
							else {
								((Panel)dgi.FindControl("preply")).Visible=false;
							}
						}
						//判断是否可以修改
						if(IsManage==false) {
							((LinkButton)dgi.FindControl("PReplyLinkButton")).Visible=false;
						}
						// The reply label follows the same permission, while the reply button is
						// shown only to managers.
						if(IsShowReply || IsManage || IsViewer) {
							((Label)dgi.FindControl("PReplyLabel")).Visible=true;
						}
						else {
							((Label)dgi.FindControl("PReplyLabel")).Visible=false;
						}
						if(!IsShowIp) {
							((Label)dgi.FindControl("IpLabel")).Visible=false;
						}
					}

				}
				i=i+1;//浏览下一个
			}

		}
		//获得图片的后缀名 并根据条件（时间）返回 一个字符串
		private string showFlag(int isTop, DateTime date) {
			string newImage="";//是否有new标记
			// Age of the message; a future time gives a negative span and so skips the new-image
			// branch.
			TimeSpan ts=DateTime.Now-date;//用于计算信息是否新建的
			//显示新图标以及建立时间 
			if(ts.TotalHours>0 && ts.TotalHours<=24) {
				// Posted within the last 24 hours, e.g. 3 hours ago, the new image is used if one
				// is configured; the top image is not considered then.
				newImage=newImageVar;//返回的能显示new，标志图片的值，给图片的名字
				if(newImage!="") {
					newImage="<img src="+PathPrefix+"images/subject/newImage/"+newImage+" border=0>";
				}
			}
			//看是否 显示置顶
			else if(isTop==1) {
				// Older top messages show the top image; an empty image name yields an empty
				// string.
				newImage=topImageVar;
				if(newImage!="") {
					newImage="<img src="+PathPrefix+"images/subject/topImage/"+newImage+" border=0>";
				}

			}
			return newImage;
		}
		#region Web 窗体设计器生成的代码

		protected override void OnInit(EventArgs e) {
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
		private void InitializeComponent() {
			this.newsGrid.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.newsGrid_ItemCommand);

		}
		#endregion
		/// <summary>
		/// The hidden field holds "name=value" pairs joined by "@"; only their positions matter,
		/// and names are ignored.
		/// </summary>
		private void getAparams() {
			//获得隐藏域的所有参数
			string sourceStr=itemParameters.Text.Trim();
			//将此参数作为 ’@‘分割符 
			string[] strs1=sourceStr.Split('@');
			//数组的大小
			int length=strs1.Length;
			string[] paramName=new string[length];
			string[] paramValue=new string[length];
			// Each segment is split on "=" and its second part taken, so a segment with no "="
			// throws and text after a second "=" is dropped.
			for(int i=0;i<strs1.Length;i++) {
				string sourceStr2=(string)strs1[i];
				//每一行也可以看做数组，可以作为 ‘=’分割符
				string[] strs2=sourceStr2.Split('=');
				//得到新的数组并赋值
				paramName[i]=strs2[0];
				paramValue[i]=strs2[1];
			}
			//如果数组的长度为21，为后几个值赋值
			if(strs1.Length==21) {
				// A 21-segment field is the plain layout with no search values; the image names
				// start at index 11.
				Width=Convert.ToInt32(paramValue[0]);
				bigClassPkId=Convert.ToInt32(paramValue[1]);
				num=Convert.ToInt32(paramValue[2]);
				layoutTemplateId=Convert.ToInt32(paramValue[3]);
				flagPic=paramValue[4];
				BgPic=PathPrefix+"images/subject/centerMiddleBackImage/"+paramValue[5];
				CurrentPage=Convert.ToInt32(paramValue[6]);
				PageSize=Convert.ToInt32(paramValue[7]);
				releaseDateVar=Convert.ToInt32(paramValue[8]);
				releaseDepartmentVar=Convert.ToInt32(paramValue[9]);
				click=Convert.ToInt32(paramValue[10]);
				newImageVar=paramValue[11];
				topImageVar=paramValue[12];
				topMoreInfoImageVar=paramValue[14];
			}
			else {
				// Any other count is read as the search layout, which puts the search type, view
				// flag and key at indices 4–6 and shifts the rest by three.
				Width=Convert.ToInt32(paramValue[0]);
				bigClassPkId=Convert.ToInt32(paramValue[1]);
				num=Convert.ToInt32(paramValue[2]);
				layoutTemplateId=Convert.ToInt32(paramValue[3]);
				SearchType=paramValue[4];
				SearchKey=paramValue[6];
				isView=Convert.ToInt32(paramValue[5]);
				flagPic=paramValue[7];
				BgPic=PathPrefix+"images/subject/centerMiddleBackImage/"+paramValue[8];
				CurrentPage=Convert.ToInt32(paramValue[9]);
				PageSize=Convert.ToInt32(paramValue[10]);
				releaseDateVar=Convert.ToInt32(paramValue[11]);
				releaseDepartmentVar=Convert.ToInt32(paramValue[12]);
				click=Convert.ToInt32(paramValue[13]);
				newImageVar=paramValue[14];
				topImageVar=paramValue[15];
				topMoreInfoImageVar=paramValue[16];
			}
		}
		//判断该模块是不是属于这个用户，也就意味着这个登录的用户具有管理员权限
		private bool IsManage {
			// Every read queries the module assignments for the current user and class; any
			// assigned row grants manager rights.
			get {
				GetData getData=new GetData();
				//获得某个栏目下已有管理员
				DataSet ds=getData.ModuleAssignByUsersIdAndBigClassId(UserId, bigClassPkId);
				if(ds.Tables["table"].Rows.Count!=0) {
					return true;
				}
				else {
					return false;
				}
			}

		}
		//是否要展示回复内容
		private bool IsShowReply {
			get {
				try {
					GetData ger=new GetData();
					DataSet ds=ger.MessageBoardProperty();
					// Reply visibility comes from the board settings; any failure to read them
					// counts as "show".
					return Convert.ToInt32(ds.Tables["table"].Rows[0]["isShowRespondFlag"].ToString())==1?true:false;
				}
				catch {
					return true;
				}
			}

		}
		//是否在前台显示IP
		private bool IsShowIp {
			get {
				try {
					GetData ger=new GetData();

					DataSet ds=ger.MessageBoardProperty();
					// IP display follows the same pattern and also defaults to shown on failure.
					return Convert.ToInt32(ds.Tables["table"].Rows[0]["isShowIp"].ToString())==1?true:false;
				}
				catch {
					return true;
				}
			}
		}
		//在改变列表宽度的时候改变标题类型或者详细列表类型
		private int ListWidth {
			get {
				GetData ger=new GetData();

				DataSet ds=ger.MessageBoardProperty();
				// There is no fallback here: a missing setting row throws, and both init and the
				// row loop read this value.
				return Convert.ToInt32(ds.Tables["table"].Rows[0]["showParticularListWidth"]);
			}
		}


		//得到记录数
		private int RecordCount {
			get {
				try {
					// The record count is kept in Session; an unconvertible value reads as 0.
					return Convert.ToInt32(Session["recordCount"]);
				}
				catch {
					return 0;
				}
			}
			set {
				Session["recordCount"]=value;
			}
		}
		//判断是点击了详细列表还是标准列表
		private int ListType {
			get {
				try {
					// A missing Session entry makes ToString throw, which is caught, so the
					// default layout is 1 (detail).
					return Convert.ToInt32(Session["ListType"].ToString());
				}
				catch {
					return 1;
				}
			}
			set {
				Session["ListType"]=value;
			}
		}

		//替换
		public string FormatString(string str) {
			// Spaces and angle brackets are replaced before "\r", so the inserted "<br>" is not
			// escaped again.
			str=str.Replace(" ","&nbsp;");
			str=str.Replace("<","&lt;");
			str=str.Replace(">","&gt;");
			str=str.Replace("\r","<br>");
			return str;
		}
		//得到管理员回复时的姓名
		protected string ReplyUserName(string userId) {
			// Returns an empty string for a non-numeric id or when the lookup finds anything other
			// than exactly one user.
			try {
				GetData ger=new GetData();
				DataSet ds=ger.UsersByPkId(Convert.ToInt32(userId));
				if(ds.Tables["table"].Rows.Count==1) {
					return ds.Tables["table"].Rows[0]["fullName"].ToString();
				}
				else {
					return string.Empty;
				}
			}
			catch {
				return string.Empty;
			}
		}


		protected void LBLinkButton_Click(object sender, System.EventArgs e) {
			// The layout choice is saved in Session, and the redirect reloads the same URL as a
			// first load so init runs with the new layout.
			ListType=0;
			getAparams();
			Response.Redirect(Request.RawUrl);
                                
		}

		protected void PPLinkButton_Click(object sender, System.EventArgs e) {
			ListType=1;
			getAparams();
			Response.Redirect(Request.RawUrl);
                                
		}

		private void newsGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
			// Cell 1 must hold the message id for any command on the row.
			int messageId=Convert.ToInt32(e.Item.Cells[1].Text);
			string url;
			switch(e.CommandName) {
				case "reply":
					url=PathPrefix+"user/addMessageBoard.aspx?bigClassId="+bigClassPkId+"&menuId="+"&pkId="+messageId;
					// Marks the session as editing before the redirect to the reply form.
					Session["edit"]=true;
					break;
				default:
					url="";
					break;
			}

			Response.Redirect(url);
		}

		//查询--快速查找模块
		protected void SearchButton_Click(object sender, System.EventArgs e) {
			//此处防止Sql注入式攻击
			getAparams();
			string myString="";
			// Rejects the key when it contains a listed SQL fragment, reporting the fragment in an
			// alert and reloading the current URL.
			if(!ProcessSqlStr(KeyTextBox.Text.Trim(),ref myString)) {
				Response.Write("<script language=\"javascript\">alert(\"检测到搜索内容中包含非法字符“"+myString+"”，请重新输入搜索内容！\");location.href=\""+JsStringEncode(Request.Url.ToString())+"\"</script>");
				return;
			}

			//如果关键字不为空
			if(KeyTextBox.Text.Trim()!=string.Empty)
			{
				// Passes the search on to the more-info page; its "t=0" mirrors isView 0 in init,
				// the field search.
				string myUrl=PathPrefix+"moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId+"&search=@type="+TypeDropDownList.SelectedValue+"@t=0@key="+Server.UrlEncode(KeyTextBox.Text.Trim());
				Response.Redirect(myUrl);
			}else
			{
				// An empty key just opens the more-info page unfiltered.
				string myUrl=PathPrefix+"moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
				Response.Redirect(myUrl);
			}
		}
		//转换为可放入脚本字符串中的文本
		private static string JsStringEncode(string str) {
			System.Text.StringBuilder sb=new System.Text.StringBuilder();
			foreach(char c in str) {
				if(c<0x20 || c=='\'' || c=='"' || c=='\\' || c=='<' || c=='>' || c=='&' || c=='\u2028' || c=='\u2029') {
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				}
				else {
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
		//检查字符串的合法性
		private bool ProcessSqlStr(string Str,ref string outStr) {
			bool ReturnValue=true;
			try {
				// The key is URL-decoded and checked for each fragment in turn; several fragments
				// carry a trailing space, so "a select b" matches "select " but "selected" does
				// not.
				if(Str!="") {
					string SqlStr="'| and |exec |insert |select |delete |update |count | * |chr |mid |master |truncate |char |declare ";

					string[] anySqlStr=SqlStr.Split('|');
					foreach(string ss in anySqlStr) {
						if(System.Web.HttpUtility.UrlDecode(Str).IndexOf(ss)>=0) {
							ReturnValue=false;
							outStr=ss;
							break;
						}
					}
				}
			}
			catch {
				// Any failure during the check counts as rejection.
				ReturnValue=false;
			}
			return ReturnValue;
		}
		//验证编号和密码
		protected void OkButton_Click(object sender, System.EventArgs e) {
			// Each empty field ends the response after the alert, so later code runs only when
			// both fields are filled.
			if(NameTextBox.Text.Trim()==string.Empty) {
				alert("查询编号不能为空！");
				Response.Write("<script>history.back()</script>");
				Response.End();
			}
			if(PwdTextBox.Text.Trim()==string.Empty) {
				alert("查询密码不能为空！");
				Response.Write("<script>history.back()</script>");
				Response.End();
			}
            //为所有变量赋值
			getAparams();

			// The id and password travel as the search type and key with "t=1", matching init's
			// lookup branch.
			string url=PathPrefix+"moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId+"&search=@type="+NameTextBox.Text.Trim()+"@t=1@key="+PwdTextBox.Text.Trim();
			DataSet viewerDs=new GetData().MessageBoardByNameAndPwd(NameTextBox.Text.Trim(),PwdTextBox.Text.Trim());
			// A match sets IsViewer in Session, which later reveals replies to this visitor.
			if(viewerDs.Tables["table"].Rows.Count!=0) {
				IsViewer=true;　//此处赋值为true
			}
			Response.Redirect(url);

		}



		private bool IsViewer {
			get {
				try {
					// A missing or unconvertible Session value reads as false.
					return Convert.ToBoolean(Session["IsViewer"]);
				}
				catch {
					return false;
				}
			}
			set {

				Session["IsViewer"]=value;
			}
		}
	}
}
