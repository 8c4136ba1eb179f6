/*
 * Shows a breadcrumb trail from a menu item up to its root. Page_Load parses parameters on every
 * request, then menuNavDataBind clears four 20-slot arrays and has menuNavBuild fill them by
 * walking parent ids. It then reverses them so the root comes first, binds the names to the
 * DataList and rewrites each label into a link followed by " > ". Anything thrown while binding
 * hides the trail and shows the nav label in fontcolor instead.
 */
namespace web.Module
{
	/// <summary>
	/// itemNav 的摘要说明。
	/// </summary>
	public class itemNav : System.Web.UI.UserControl
	{
		public int width;
		public int height;
		public string fontcolor;
		public string backgroundcolor;
		public string backgroundpic;
		protected int menuId;
		/// <summary>
		/// The index of the last filled slot; after the walk it counts the ancestors found above
		/// the starting item.
		/// </summary>
		protected int menuNum;
		protected string[] menuSet;
		protected string[] url;
		protected string[] layoutTemplateId;
		protected string[] bigclassId;
		protected System.Web.UI.WebControls.DataList menuNav;
		protected System.Web.UI.WebControls.Label nav;
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			getAparams();

			// A chain longer than 20 items runs past the arrays, which lands in the catch below.
			try{
				this.menuNavDataBind(this.menuId);
				this.nav.Visible =false;
			}
			catch
			{
				//没找到锚地址
				this.nav.Visible = true;
				this.nav.ForeColor=System.Drawing.ColorTranslator.FromHtml(fontcolor);
			}
		}


		/// <summary>
		/// 栏目导航数据搜索
		/// </summary>
		/// <param name="pkId"></param>
		private void menuNavBuild(int pkId)
		{
			//数据集
			System.Data.DataSet ds=new System.Data.DataSet();
			//取得父栏目的Id
			int ParentMenuPkId;
			DataAccess.GetData getDataObject=new DataAccess.GetData();
			ds=getDataObject.MenuByPkId(pkId,1000);

			//如果为空则返回
			if(ds.Tables["table"].Rows.Count == 0)
			{
				return;
			}

			//取得父ID
			ParentMenuPkId=System.Convert.ToInt32(ds.Tables["table"].Rows[0][1].ToString());
			//保存栏目名称
			menuSet[menuNum]=ds.Tables["table"].Rows[0][2].ToString();
			//保存栏目链接、大类及模板
			url[menuNum]=ds.Tables["table"].Rows[0][5].ToString();
			bigclassId[menuNum]=ds.Tables["table"].Rows[0][6].ToString();
			layoutTemplateId[menuNum]=ds.Tables["table"].Rows[0][13].ToString();

			//如果是根节则退出循环
			if(ParentMenuPkId == 0 )
			{
				return ;
			}
			else //否则进入下次循环
			{
				// menuNum goes up before the recursive call, so each ancestor fills the next slot
				// and the arrays run from the start item to the root.
				menuNum ++;
				//递归调用，搜索父结点
				menuNavBuild(ParentMenuPkId);
			}


		}


		/// <summary>
		/// 栏目导航数据绑定
		/// </summary>
		protected void menuNavDataBind(int menuId)
		{

			menuNum = 0;
			menuSet = new string[20];
			url = new string[20];
			layoutTemplateId = new string[20];
			bigclassId = new string[20];
			menuNavBuild(menuId);
			// Slots are copied in reverse. For example, start C with parent B and root A: slots
			// are [C,B,A] with menuNum=2, so menuName is [A,B,C].
			string[] menuName=new string[menuNum+1];
			string[] url1=new string[menuNum+1];
			string[] menuPicUrl1=new string[menuNum+1];
			string[] menuCharUrl1=new string[menuNum+1];
			for(int i=0;i<menuNum+1;i++)
			{
				menuName[i]=menuSet[menuNum-i];
				url1[i]=url[menuNum-i];
				menuPicUrl1[i]=bigclassId[menuNum-i];
				menuCharUrl1[i]=layoutTemplateId[menuNum-i];

			}
			menuNav.DataSource=menuName;
			menuNav.DataBind();
			int i1=0; 
			// This local hides the height field and holds the item count, used to leave " > " off
			// the last item.
			int height=menuName.Length;
			foreach(System.Web.UI.WebControls.DataListItem foo in menuNav.Items  )
			{
				// Every item but the last links to its stored url, and the first also gets the
				// location prefix. The last is the starting item and links to moreInfo.aspx with
				// its template and big class. A single root item takes that last branch and gets
				// no prefix.
				if(i1!=menuNav.Items.Count-1)
				{
					//判断加锚的标记
					if(i1==0) 
					{
						menuName[0] ="您目前的位置：<a href='" + url1[i1] +"'>"+menuName[0]+ "</a>" ;
						//设置标题
						((System.Web.UI.WebControls.Label)foo.FindControl("menuName")).Text=menuName[0];
					}
					else
						((System.Web.UI.WebControls.Label)foo.FindControl("menuName")).Text="<a href='" + url1[i1] +"'>"+menuName[i1]+ "</a>" ;
				
				}
				else//当i1=mavMenu.Items.Count-1的时候,是大栏目,自动加上urlstring
				{
					((System.Web.UI.WebControls.Label)foo.FindControl("menuName")).Text="<a href='/moreInfo.aspx?layoutTemplateId=" + menuCharUrl1[i1] +"&bigclassId="+menuPicUrl1[i1]+" '>"+menuName[i1]+ "</a>" ;
					
				}

				//设置颜色显示
				((System.Web.UI.WebControls.Label)foo.FindControl("menuName")).ForeColor=System.Drawing.ColorTranslator.FromHtml(fontcolor);
				 
				i1=i1+1;
				if(height!=i1)
				{
					((System.Web.UI.WebControls.Label)foo.FindControl("menuName")).Text=((System.Web.UI.WebControls.Label)foo.FindControl("menuName")).Text+" > ";
				}
			}

		}

		/// <summary>
		/// The loop stops one piece short, so the text must end with an extra piece, such as a
		/// trailing '@'. Any parse error is swallowed, leaving defaults such as menuId 0 and a null
		/// fontcolor.
		/// </summary>
		private void getAparams()
		{
			try{
				string srcString;
				srcString=itemParameters.Text.Trim();
				string[] substr=srcString.Split('@');

				int i;
				int p=substr.Length;
				string[] substr1=new string[p] ;
				string[] substr2=new string[p] ;
				for(i=0;i<substr.Length-1;i++)
				{
					string subcharstr=substr[i];
					string[] leftstr=subcharstr.Split(new char[]{'='});
					substr1[i]=leftstr[0];
					substr2[i]=leftstr[1];
				}
				width=System.Convert.ToInt32(substr2[0]);
				fontcolor=substr2[1];
				backgroundcolor=substr2[2];
				backgroundpic=substr2[3];
				height=System.Convert.ToInt32(substr2[4]);
				menuId=System.Convert.ToInt32(substr2[5]);
			}
			catch
			{
			}
			// Binds the whole control on every request, before menuNavDataBind runs.
			this.DataBind();
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
		}
		#endregion

	}
}
