/*
 * Shows a library template's content as the show string. getAparams takes libraryId from the first
 * parameter segment, and init loads that template and passes its library column through
 * contentToFullUrl with PathPrefix.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using webBase;

namespace web.Module
{
	/// <summary>
	/// 学生端 学校主页页面  模块   库
	/// </summary>
	public class library : ModuleBase
	{	
        protected string show = "库模板不存在!";

		#region 成员变量
		protected int libraryId;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		#endregion

		#region Page_Load
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			// Parsing sits outside the try, so a malformed parameter throws, while any exception
			// from init is swallowed and show keeps its default message.
			getAparams();	
			if (!IsPostBack)
			{
				try
				{
					init();
				}
				catch
				{
				}
			}
			else
			{				
				try
				{
					init();
				}
				catch
				{
				}
			}
		}
		#endregion

		#region init
		/// <summary>
		/// 装入数据后显示
		/// </summary>
		private void init()
		{
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet ds=new DataSet();
			ds=gd.LibrariesTemplateByPkId(libraryId);

			// Reads the first row of the "table" result; an empty result throws here and is caught
			// in Page_Load.
			DataRow dr=ds.Tables["table"].Rows[0];

			//加载库标题

			show=dr["library"].ToString();
			show=ConvertString.contentToFullUrl(show,PathPrefix);
			

		}
		#endregion
		#region 代码自动生成
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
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

		#region getAparams
		/// <summary>
		/// 得到参数
		/// </summary>
		private void getAparams()
		{
			string aparams=itemParameters.Text;

			string[] arrParam=aparams.Split('@');
			int count=arrParam.Length;
			string[] key=new string[count]; 	
			int[] vals=new int[count];
      	
			// The last segment is skipped, which suits a trailing "@": "libraryId=12@" yields 12,
			// while with no "@" at all the loop never runs and libraryId stays 0.
			for(int i=0;i<arrParam.Length-1;i++)
			{
				string str=arrParam[i];
				string[] ss=str.Split('=');
				key[i]=ss[0];
				vals[i]=Convert.ToInt32(ss[1]);			
			}

			this.libraryId=vals[0];
		}
		#endregion
		
	}
}
