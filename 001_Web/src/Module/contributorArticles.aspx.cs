/*
 * Renders one paged grid of contributed articles from a settings string held in the itemParameters
 * text box. getAparams must run first, because it splits that string into positional values that
 * init reads for width, paging, flag images and which columns to show. init fetches one page of
 * rows with GetContributesByUserId, binds the grid and builds the pager. It then walks the grid
 * items alongside the table rows, spending a pixel width budget on each title. showFlag adds a new
 * or top image to a title, and url gives the pager its base address.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using DataAccess;


namespace web.Module
{
	public class contributorArticles : ModuleBase
	{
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
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.Label lblPage;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				getAparams();
				init();
			}
		}
		private void init()
		{
			titlePic=flagPic;
			//初始化列表宽度
			newsGrid.Width =Width;
			// A non-empty flag picture shows the picture column and takes 30 from the width before
			// intWidth saves it for every row.
			if(titlePic!="")
			{
				newsGrid.Columns[0].Visible=true;
				Width=Width-30;
			}
			//获取显示数据
			GetData myGetData=new GetData();
			DataSet myData=new DataSet();

			int count=0;//记录数
            // count is filled by reference with the total number of records, which turnOverPage
            // uses together with CurrentPage and PageSize.
            myData = myGetData.GetContributesByUserId(CurrentPage, PageSize, this.GradeId, this.GateId, unitId, ref count);//取得数据集
            //固定查询条件“推荐单位=当前单位”
            Session["unitId"] = -1;
			//相关设置
			DataView dv=new DataView();
			dv.Table=myData.Tables["table"];
			newsGrid.DataSource=dv;		
			newsGrid.DataBind();
			turnOverPage(CurrentPage,count,PageSize,url,lblPage);
			int j=0;//数据行号
			int ii=dv.Count;
            // The more link is prepared only when the page holds exactly num rows, PageSize is 0,
            // a layout template is set and a more image is configured; it points at moreInfo.aspx
            // with the template and class IDs and is left hidden here.
            if (ii == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
            {
                this.more.Visible = false;
                this.more.Text = webBase.ConvertString.htmlString(this.PathPrefix, topMoreInfoImageVar, "subject/bottomMoreInfoImage/");
                //处理more链接页面
                this.more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + this.layoutTemplateId + "&bigClassPkId=" + this.bigClassPkId;
            }
			string strHtml,strEn,showStr;//保存标题
			int pos,End;
			int intWidth=Width;

			// j counts grid items so each item reads its title fields from the table row at the
			// same position; Width is reset from intWidth each time because the column checks
			// below subtract from it.
			foreach(DataGridItem item in newsGrid.Items)
			{
                Width = intWidth;
				if(titlePic=="")
					((Image)item.FindControl("pic")).Visible=false;
				
				//设置标题信息
				{
					// Cell 9 holding 1 selects the subheading as the plain title; any other value
					// selects the full title.
					if(item.Cells[9].Text.Trim()=="1")
					{   
						strEn=myData.Tables["table"].Rows[j]["subheading"].ToString();
					}
					else
					{
						strEn=myData.Tables["table"].Rows[j]["intactTitle"].ToString();
					}
					strHtml=myData.Tables["table"].Rows[j]["listTitle"].ToString();
					
					//判断是否显示发布单位
					if(releaseDepartmentVar==1)
					{
						((Label)item.FindControl("depart")).Visible=true;
						Width=Width-40;
					}
					//判断是否显示时间
					if(releaseDateVar==0)
						((Label)item.FindControl("time")).Visible=false;
					else
					{
						((Label)item.FindControl("time")).Text=this.ConvertDate(((Label)item.FindControl("time")).Text,releaseDateVar);
						Width=Width-60;
					}
					
					//判断是否过滤属性字符
					if(item.Cells[6].Text.Trim()=="1")//过滤
					{
						pos=-1;
						// A title containing a marquee tag, in any case, loses its picture and
						// gets no flag image.
						pos=strHtml.ToLower().IndexOf("<marquee",0);
						if(pos!=-1)
						{
							((Image)item.FindControl("pic")).Visible=false;
						}
						else
						{
							showStr=showFlag(Convert.ToInt32(item.Cells[4].Text.Trim()),Convert.ToDateTime(item.Cells[5].Text.Trim()));//旗标图片
							strHtml=strHtml+showStr;
						}
						
						if(click==1)//显示点击率
						{
							Width=Width-30;
							strHtml=strHtml+" <font color='#cc0000'>"+item.Cells[2].Text+"</font>";//改变标题颜色！！
						}//添加替换字符（2006-02-08）
						strHtml=Regex.Replace(strHtml,"http://currenturl/",this.PathPrefix+"newsinfo.aspx?pkId="+item.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
						strHtml=Regex.Replace(strHtml,"http://currenturl",this.PathPrefix+"newsinfo.aspx?pkId="+item.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
						strHtml=Regex.Replace(strHtml,"currenturl",this.PathPrefix+"newsinfo.aspx?pkId="+item.Cells[7].Text.Trim(),RegexOptions.IgnoreCase);
						((HyperLink)item.FindControl("intactTitle")).NavigateUrl="";
						((HyperLink)item.FindControl("intactTitle")).Text=strHtml;
						if(Width<0||Width<30)
							Width=30;
					}
						
					else
					{
						if(click==1)//显示点击率
							Width=Width-30;
						if(Width<0||Width<30)
							Width=30;
						
						// Worked example: Width 300 with a flag picture gives intWidth 270,
						// showing the date leaves 210 and showing clicks leaves 180. A
						// 20-character title needs 240, which is more than 180, so it is cut to
						// 180/15 = 12 characters plus '...'.
						if(strEn.Length*12>Width)//超出显示区域则截取
							strEn=strEn.Substring(0,Width/15)+"...";
						if(click==1)//显示点击率
							strEn=strEn+" <font color='#cc0000'>"+item.Cells[2].Text+"</font>";//改变标题颜色

						showStr=showFlag(Convert.ToInt32(item.Cells[4].Text.Trim()),Convert.ToDateTime(item.Cells[5].Text.Trim()));//旗标图片
						((HyperLink)item.FindControl("intactTitle")).ToolTip=((HyperLink)item.FindControl("intactTitle")).Text;
						strEn=strEn+showStr;
						((HyperLink)item.FindControl("intactTitle")).Text=strEn;

						// newsOpenMode 1 opens titles in a new window; any other value opens them
						// in the same one.
						if(webBase.Config.newsOpenMode==1)
						{
							((HyperLink)item.FindControl("intactTitle")).Target="_blank";
						}
						else
						{
							((HyperLink)item.FindControl("intactTitle")).Target="_self";
						}
					}
				}
				j++;
			}
		}
        #region 判断旗标
        /// <summary>
        /// Returns image markup for a title: within the first 24 hours after date it returns the
        /// new image, otherwise the top image when isTop is 1, and never both. For example, 3 hours
        /// old gives the new image, while 30 hours old and marked top gives the top image. A future
        /// date gives a negative span and so falls to the top check, and an empty image setting
        /// yields no tag.
        /// </summary>
        string showFlag(int isTop,DateTime date)
        {
            //是否有新图片
            string isNewSrcVar="";//保存路径
            string isTopStr="";

            TimeSpan ts=DateTime.Now-date;//计算时间差
            if(ts.TotalHours>0&&ts.TotalHours<=24)//开始时间on
            {
                   //取得新图片路径
                    isNewSrcVar=newImageVar;
                    if(isNewSrcVar!="")
                        isNewSrcVar="<img src="+this.PathPrefix+"images/subject/newImage/"+isNewSrcVar+" border=0>";
			}//开始时间off
			else //是否有top图片
            {
                if(isTop==1)//top on
                {
                    isTopStr=topImageVar;
                    if(isTopStr!="")
                        isTopStr="<img src="+this.PathPrefix+"images/subject/topImage/"+isTopStr+" border=0>";
                }//top off
			}

            return isNewSrcVar+isTopStr;
        }
        #endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion

		#region 设置参数
		/// <summary>
		/// Splits the settings on '@' and each item on '=', keeping only the value; keys are
		/// ignored, so each value's meaning comes from its position (the first is Width, the eighth
		/// PageSize). At least fifteen items are needed because index 14 is read, and an item with
		/// no '=' makes strArr2[1] throw.
		/// </summary>
		private void getAparams()
		{
            string parameters = itemParameters.Text.Trim();
            string[] strArr1 = parameters.Split('@');
            int i = strArr1.Length;
            string[] key = new string[i];
            string[] tagvalue = new string[i];

            for (int n = 0; n < strArr1.Length; ++n)
            {
                string strItem = strArr1[n];
                string[] strArr2 = strItem.Split('=');
                key[n] = strArr2[0];
                tagvalue[n] = strArr2[1];
            }
			
			this.Width=Convert.ToInt32(tagvalue[0]);
			this.bigClassPkId=Convert.ToInt32(tagvalue[1]);
			this.num=Convert.ToInt32(tagvalue[2]);
			this.layoutTemplateId=Convert.ToInt32(tagvalue[3]);
			this.flagPic=tagvalue[4];
			this.BgPic=PathPrefix+"images/subject/centerMiddleBackImage/"+tagvalue[5];
			this.CurrentPage =Convert.ToInt32(tagvalue[6]);
			this.PageSize=Convert.ToInt32(tagvalue[7]);
			this.releaseDateVar=Convert.ToInt32(tagvalue[8]);
			this.releaseDepartmentVar=Convert.ToInt32(tagvalue[9]);
			this.click=Convert.ToInt32(tagvalue[10]);
			this.newImageVar=tagvalue[11];
			this.topImageVar=tagvalue[12];
			this.topMoreInfoImageVar=tagvalue[14];
		}
		/// <summary>
		/// A missing or non-numeric unitId request value leaves the TryParse out value at 0.
		/// </summary>
		private int unitId 
		{
			get
			{
				int id;
				int.TryParse(Request.Params["unitId"], out id);
				return id;
			}
		}
		/// <summary>
		/// Cuts the current address at &amp;currentPageIndex so the pager gets a base without an
		/// earlier page index; for example, list.aspx?a=1&amp;currentPageIndex=3 becomes
		/// list.aspx?a=1.
		/// </summary>
		private string url
		{
			get
			{
				int x=Request.Url.ToString().LastIndexOf("&currentPageIndex");
				if(x!=-1)
				{
					return Request.Url.ToString().Substring(0,x);
				}
				else
				{
					return Request.Url.ToString();
				}
			}
		}
		#endregion
	}
}
