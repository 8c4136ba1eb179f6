/*
 * Shows the site's total visit count from the first Stat() row and the current online count kept
 * in application state, both in the configured font colour. The parameters are parsed on every
 * request, but the labels are filled only on the first load.
 */
using System;
using System.Drawing;
using System.Web.UI.WebControls;

namespace web.Module
{
	public class CurrentFlow : ModuleBase
	{
		protected Label TotalLabel;
		protected Label CurrentLabel;
		protected TextBox itemParameters;
		public int Width;
		public int Height;
		public string FontColor;
		public string BackgroundColor;
		public string BackgroundPic;

		protected void Page_Load(object sender, EventArgs e)
		{
			getAparams();
			if (!IsPostBack)
			{				
				// Only a non-empty name gets the path prefix, so an empty value still means no
				// background picture.
				if (BackgroundPic.Trim() != "")
				{
					BackgroundPic = PathPrefix + "images/background/" + BackgroundPic;
				}
				DataAccess.GetData GetData = new DataAccess.GetData();
				
				System.Data.DataSet ds = GetData.Stat();
				System.Data.DataRow dr = ds.Tables["table"].Rows[0];
				
				TotalLabel.Text = "本站访问人次：" + dr[0];
				// Global increments this counter in Session_Start and decrements it in
				// Session_End.
				CurrentLabel.Text = "当前在线：" + Application["currentTime"];
				
				TotalLabel.ForeColor = ColorTranslator.FromHtml(FontColor);
				CurrentLabel.ForeColor = ColorTranslator.FromHtml(FontColor);
				this.DataBind();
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

		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
		}

		#endregion

		void getAparams()
		{
			string parameters = itemParameters.Text.Trim();

			string[] parameters_arr;
			int len;
			string[] k, v;
			parameters_arr = parameters.Split('@');
			len = parameters_arr.Length;
			k = new string[len];
			v = new string[len];

			// The loop stops one segment short, which expects a trailing '@': "a=1@b=2@" splits
			// into three pieces and the loop reads two.
			for (int i = 0; i < parameters_arr.Length - 1; i++)
			{
				string[] para = parameters_arr[i].Split('=');
				k[i] = para[0];
				v[i] = para[1];
			}
			Width = Convert.ToInt32(v[0]);
			FontColor = v[1];
			BackgroundColor = v[2];
			BackgroundPic = v[3];
			Height = Convert.ToInt32(v[4]);

		}
	}
}
