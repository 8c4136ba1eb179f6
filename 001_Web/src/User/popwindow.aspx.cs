/*
 * Shows the content of a pop-up window. After the inherited authorizationUser check, it loads the
 * record whose id is the single query-string value, filtered by the inherited GradeId and GateId.
 * It puts the record's content in the content label and its title in site, then data-binds the
 * page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace web.User
{
    /// <summary>
    ///    简介：弹出窗口
    /// </summary>
    public class popwindow : UserPageBase
    {
        //Web 窗体设计器所必需的
        protected System.Web.UI.WebControls.Label content;
		/// <summary>
		/// Filled from the record's title before DataBind runs.
		/// </summary>
		public string site;
		
		
		//　简介：在此对页面进行初始化		
		protected void Page_Load(object sender, System.EventArgs e)
		{
            authorizationUser();
			// Nothing loads on a postback or when pkId is 0.
			if(!Page.IsPostBack && pkId!=0)//传入参数了并且还不是回发
			{
				init();
			}
        }
		
        //简介：载入窗口的内容
        private void init()
        {			
			DataSet ds = new DataSet();
			GetData getData=new GetData();
			ds=getData.PopWindowByPkId(pkId, GradeId,GateId);
			// Content is shown only when exactly one row matches; zero or several rows leave the
			// label empty.
			if(ds.Tables["table"].Rows.Count==1)
			{
                DataRow dr = ds.Tables["table"].Rows[0];
                content.Text = dr["content"].ToString();
				site=dr["title"].ToString();
                DataBind();
			}
		}		
        //通过QueryString传递过来的栏目ＩＤ
        public int pkId
        {
            get
            {
                // Any query-string count other than one gives 0. A single non-numeric value makes
                // Convert.ToInt32 throw FormatException.
                if (Request.QueryString.Count == 1)
                {
                    return Convert.ToInt32(Request.QueryString[0]);
                }
                return 0;
            }
        }
		
		//Web 窗体设计器生成的代码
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
	}
}
