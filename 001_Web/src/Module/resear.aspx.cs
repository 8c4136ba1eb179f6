/*
 * Shows a survey for one big class. On the first request only, it reads the settings from
 * itemParameters by position and picks the CSS class. It then loads the survey rows for the big
 * class into the sati radio list. The first row's title becomes the heading, and a placeholder
 * message is shown when there are no rows.
 */
namespace web.Module
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using webBase;


	/// <summary>
	///		resear 的摘要说明。
	/// </summary>
	public class resear : ModuleBase
	{
		protected System.Web.UI.WebControls.Label title;
		protected System.Web.UI.WebControls.RadioButtonList sati;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		public int Width;
		public int bigClassPkId;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		public int PageSize;
		protected string id;
		protected int count;
		protected System.Web.UI.HtmlControls.HtmlInputButton toupiao;
		public int layoutTemplateId;
		protected string researCss;
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				getAparams();
			    GetCssName();
				init();
			}
		}

        private void GetCssName()
        {
            DataAccess.GetData getData = new DataAccess.GetData();

            DataSet bigClassName = getData.BigClassByPkId(bigClassPkId);

            // Column 7 of the first big class row, read by position; if the row is missing, this
            // throws.
            researCss = bigClassName.Tables[0].Rows[0][7].ToString();

            if (researCss.Trim() == string.Empty || researCss.Trim() == null)
            {
                // An empty or all-blank value falls back to "resear".
                researCss = "resear";
            }
        }

		private void init()
		{
			DataSet		ds=new DataSet();

			DataAccess.GetData getData=new DataAccess.GetData();
			ds=getData.ResearByBigClassId(bigClassPkId);
			// Only the data source is set here; the actual binding happens in the DataBind call
			// below.
			sati.DataSource=ds;
			count=ds.Tables["table"].Rows.Count;
			// count is also kept as a field for the page to use; 0 rows shows the placeholder
			// message instead of a title.
			if (count==0)
			{
				title.Text="尚未输入调查主题！";
			}
			else
			{
				title.Text=ds.Tables["table"].Rows[0]["title"].ToString().Trim();
			}
			
			this.DataBind();
			// Set after DataBind so the bound list starts with no option selected.
			sati.SelectedIndex=-1;
		}

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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

		/// <summary>
		/// Positional "name=value@..." format; position 13 is read, so fewer than 14 pairs throws.
		/// </summary>
		private void getAparams()
		{
			string	iph=itemParameters.Text.Trim();
			string[]	iphArray=iph.Split(new char[]{'@'});
			int	fd=iphArray.Length;
			string[]	substr=new string [fd];
			string[]	substr1=new string [fd];
			for(int i=0;i<iphArray.Length;i++) 
			{
				string	sss=iphArray[i];
				string[]	sssArray=sss.Split(new char[]{'='});
				substr[i]=sssArray[0];
				substr1[i]=sssArray[1];
			}
			Width=Convert.ToInt32(substr1[0]);
			bigClassPkId=Convert.ToInt32(substr1[1]);
			num=Convert.ToInt32(substr1[2]);
			layoutTemplateId=Convert.ToInt32(substr1[3]);
			flagPic=substr1[4];
			BgPic=substr1[5];
			CurrentPage=Convert.ToInt32(substr1[6]);
			PageSize=Convert.ToInt32(substr1[7]);
			Department=Convert.ToInt32(substr1[8]);
			id=substr1[13];
		}
	}
}
