/*
 * Shows the newest media item of a big class, then embeds the news list control beneath it, giving
 * the list the same parameter text with its width reduced by the media width. The skin name is
 * looked up only on the first load, so PicNews2Css is not set on postbacks. Parsing and init run
 * on every request, re-creating the dynamically loaded list each time, as dynamic controls
 * require.
 */
using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using webBase;

namespace web.Module
{
	public class mediaNews : ModuleBase
	{
		protected Label image;
		protected PlaceHolder control;
		protected TextBox itemParameters;
		public string titlePic;
		public int Width;
		public int bigClassPkId;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		public int PageSize;
		public int layoutTemplateId;
		protected string topMoreInfoImageVar;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string PicNews2Css;

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				getAparams();
				GetCssName();
				init();
			}
			else
			{
				getAparams();
				init();
			}
		}


		/// <summary>
		/// 获得样式列表中的样式（皮肤）名
		/// </summary>
		private void GetCssName()
		{
			DataAccess.GetData dataAccess = new DataAccess.GetData();
			DataSet ds = dataAccess.BigClassByPkId(this.bigClassPkId);

			PicNews2Css = ds.Tables[0].Rows[0][7].ToString();
			if (PicNews2Css.Trim() == string.Empty || PicNews2Css.Trim() == null)
			{
				PicNews2Css = "news";
			}
		}


		void init()
		{
			DataAccess.GetData GetData = new DataAccess.GetData();
			DataSet ds = new DataSet();

			int templeWidth = Width;
			// Only the first returned row is used.
			ds = GetData.NewsByBigClassIdAndpassed(GradeId, GateId, bigClassPkId, 1, 1, 1);
			try
			{
				DataRow dr = ds.Tables[0].Rows[0];
				// The list gets what is left beside the media, with a floor of 30: a Width of 300
				// and media width 200 give 100, while media width 290 gives 30.
				templeWidth -= Convert.ToInt32(dr["width"].ToString());
				if(templeWidth < 30)
                {
                    templeWidth = 30;
                }

				// FileInfo is used here only to read the extension of the mapped path; the file
				// need not exist.
				string extension = new FileInfo(Server.MapPath("~/\\" + Config.uploadUploadFiles  + dr["imageName"].ToString())).Extension;

				// FLV files get an embed of the player SWF, with IsAutoPlay set true only when
				// mediaAutostart is "1".
				if (extension.ToLower() == ".flv")
				{
					image.Text =
						"<embed id=\"flvObject\" src=\"" + PathPrefix + "user/images/FLVPlayer.swf?vcastr_file=" + PathPrefix +
						"images/" + Config.uploadUploadFiles + dr["imageName"] +
						"&IsAutoPlay=" + (dr["mediaAutostart"].ToString() == "1" ? "true" : "false") +
						"\" allowfullscreen=\"true\" quality=\"high\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" type=\"application/x-shockwave-flash\" width=\"" + dr["width"] + "\"" + " height=\"" + dr["height"] + "\"" +
						"> </embed>";
				}
				else
				{

					string pic = ConvertString.htmlString(PathPrefix, dr["imageName"].ToString(),
														  Convert.ToInt32(dr["height"].ToString()),
														  Convert.ToInt32(dr["width"].ToString()),
														  Config.uploadUploadFiles);

					// The replacement only takes effect if the markup contains exactly
					// autostart="false".
					image.Text = pic.Replace("autostart=\"false\"",
						Convert.ToInt32(dr["mediaAutostart"].ToString()) == 1 ? "autostart=\"true\"" : "autostart=\"false\"");
				}
			}
			catch
			{

			}
			string parameter = itemParameters.Text.Trim();
			// Every "width=" followed by digits is rewritten, ignoring case: "width=300@..."
			// becomes "width=100@...".
			parameter = Regex.Replace(parameter, "width=[\\d]*", "width=" + templeWidth, RegexOptions.IgnoreCase);
			string pp = "~/Module/news.ascx";
			// The loaded news control reads the same '@'-separated parameter format from its own
			// itemParameters box.
			Control la = Page.LoadControl(pp);
			control.Controls.Add(la);

			((TextBox)la.FindControl("itemParameters")).Text = parameter;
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

			// All segments are parsed here, so a trailing '@' would give a piece without '=' and
			// para[1] would throw. At least fifteen segments are needed because v[14] is read.
			for (int i = 0; i < parameters_arr.Length; i++)
			{
				string[] para = parameters_arr[i].Split('=');
				k[i] = para[0];
				v[i] = para[1];
			}
			Width = Convert.ToInt32(v[0]);
			bigClassPkId = Convert.ToInt32(v[1]);
			num = Convert.ToInt32(v[2]);
			layoutTemplateId = Convert.ToInt32(v[3]);
			flagPic = v[4];
			BgPic = v[5];
			CurrentPage = Convert.ToInt32(v[6]);
			PageSize = Convert.ToInt32(v[7]);
			releaseDateVar = Convert.ToInt32(v[8]);
			releaseDepartmentVar = Convert.ToInt32(v[9]);
			click = Convert.ToInt32(v[10]);
			topMoreInfoImageVar = v[14];
		}
	}
}
