/*
 * Renders one banner, either a fixed banner chosen by id or a random one from a grouping, and
 * optionally wraps it in a link. Any exception while building it is swallowed, so the default
 * "banner does not exist" text is shown instead.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;

namespace web.Module
{
	public class banner : ModuleBase
	{
		protected TextBox itemParameters;
		/// <summary>
		/// This text remains whenever init fails partway.
		/// </summary>
		protected string show = "广告横幅不存在!";
		protected int width;
		int height;
		int random;
		int bannerId;
		int groupingId;
		protected string BgPic;
		protected void Page_Load(object sender, EventArgs e)
		{
			getAparams();
			if (!IsPostBack)
			{
				try
				{
					init();
				}
				catch
				{}
				
			}
		}
		void init()
		{
			DataAccess.GetData GetData = new DataAccess.GetData();		
			DataSet ds = new DataSet();

			DataRow dr;
			// A random flag of 0 selects the fixed bannerId; any other value draws from
			// groupingId.
			if (random == 0)
			{
				ds = GetData.BannerByPkId(bannerId);
				dr = ds.Tables["table"].Rows[0];
			}
			else
			{
				ds = GetData.BannerByGroupingId(groupingId);
				int count = ds.Tables["table"].Rows.Count;
				Random rd = new Random();
				// Next(0, count) returns 0 to count-1, so three rows give 0, 1 or 2; an empty
				// grouping gives 0, Rows[0] throws, and Page_Load catches it.
				count = rd.Next(0, count);
				dr = ds.Tables["table"].Rows[count];
			}

			show = webBase.ConvertString.htmlString(PathPrefix, dr[3].ToString(),height, width, "banner");
			if (dr["url"].ToString().Trim() != "")
			{
				// Only a non-blank url gets the link wrapper, opening in a new window.
				show = webBase.ConvertString.url ( show, dr["url"].ToString()  ,"_blank");				
			}
			
			BgPic = PathPrefix + "images/banner/" + dr["background"].ToString().Trim(); 
		}
		void getAparams()
		{
			string parameters = itemParameters.Text;

			string[] parameters_arr;
			int len;
			string[] k, v;
			parameters_arr = parameters.Split('@');
			len = parameters_arr.Length;
			k = new string[len];
			v = new string[len];

			// The last segment is skipped, so the text is expected to end with '@'.
			for (int i = 0; i < parameters_arr.Length -1; i++)
			{
				string[] para = parameters_arr[i].Split('=');
				k[i] = para[0];
				v[i] = para[1];
			}
			width = Convert.ToInt32(v[0]);
			height = Convert.ToInt32(v[1]);
			random = Convert.ToInt32(v[2]);
			bannerId = Convert.ToInt32(v[3]);
			groupingId = Convert.ToInt32(v[4]);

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

		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
		}
		#endregion
	}
}
