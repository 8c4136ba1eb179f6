/*
 * Lets an admin view and change upload limits (file types and sizes per category, remote files)
 * and watermark settings, all held in one stored row. init() copies that row into the controls and
 * runs again after a save and on reset, so the form shows what is stored. editSystem_Click
 * requires three watermark fields, writes every control back into a freshly loaded copy of the row
 * and saves it. When buildByAsp is set, the type and size boxes are read-only and a notice row is
 * shown.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace web.Admin
{
	/// <summary>
	/// uploadFilesProperty 的摘要说明。
	/// </summary>
	public class uploadFilesProperty : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm system;
	
		protected System.Web.UI.WebControls.TextBox picType;
		protected System.Web.UI.WebControls.TextBox flashType;
		protected System.Web.UI.WebControls.TextBox mediaType;
		protected System.Web.UI.WebControls.TextBox otherType;
		protected System.Web.UI.WebControls.TextBox remoteType;
		protected System.Web.UI.WebControls.TextBox picSize;
		protected System.Web.UI.WebControls.TextBox flashSize;
		protected System.Web.UI.WebControls.TextBox mediaSize;
		protected System.Web.UI.WebControls.TextBox otherSize;
		protected System.Web.UI.WebControls.TextBox remoteSize;

		protected System.Web.UI.HtmlControls.HtmlTableRow trInfo;
		protected System.Web.UI.WebControls.Label lblInfo;


		protected System.Web.UI.WebControls.DropDownList watermarkStat;
		protected System.Web.UI.WebControls.DropDownList watermarkUseMode;
		protected System.Web.UI.WebControls.TextBox watermarkText;
		protected System.Web.UI.WebControls.TextBox watermarkFontColor;
		protected System.Web.UI.HtmlControls.HtmlTable watermarkFontColorTable;
		protected System.Web.UI.WebControls.TextBox watermarkShadowColor;
		protected System.Web.UI.HtmlControls.HtmlTable watermarkShadowColorTable;
		protected System.Web.UI.WebControls.TextBox watermarkFontSize;
		protected System.Web.UI.WebControls.TextBox watermarkShadowSize;
		protected System.Web.UI.WebControls.DropDownList watermarkFont;
		protected System.Web.UI.WebControls.TextBox watermarkPic;
		protected System.Web.UI.HtmlControls.HtmlGenericControl watermarkPic1;
		protected System.Web.UI.WebControls.TextBox watermarkClarity;
		protected System.Web.UI.WebControls.DropDownList watermarkPlace;

		protected System.Web.UI.WebControls.Button editSystem;
		protected System.Web.UI.WebControls.Button reset;
	
		protected string setting;
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!authorizationAdmin("admin"))
			{
				Response.Redirect("exceedPowers .htm");
			}
			if(!IsPostBack)
			{
				init();
			}
		
		}

		/// <summary>
		/// Applies buildByAsp to all ten type and size boxes and the notice row; the notice text is
		/// set either way but shown only when the row is visible.
		/// </summary>
		private void SetAspProperty()
		{
			picType.ReadOnly =webBase.Config.buildByAsp;
			flashType.ReadOnly =webBase.Config.buildByAsp;
			mediaType.ReadOnly =webBase.Config.buildByAsp;
			otherType.ReadOnly =webBase.Config.buildByAsp;
			remoteType.ReadOnly =webBase.Config.buildByAsp;

			picSize.ReadOnly =webBase.Config.buildByAsp;
			flashSize.ReadOnly =webBase.Config.buildByAsp;
			mediaSize.ReadOnly =webBase.Config.buildByAsp;
			otherSize.ReadOnly =webBase.Config.buildByAsp;
			remoteSize.ReadOnly =webBase.Config.buildByAsp;
			trInfo.Visible = webBase.Config.buildByAsp;
			this.lblInfo.Text ="* 以上属性由主站控制，无法修改。若需要修改，请联系主站管理员！";
		}

		private void init()
		{
			SetAspProperty();
			DataAccess.GetData gd=new DataAccess.GetData();
			DataSet tmpDs=new DataSet();
	
			tmpDs=gd.UploadFilesProperty();
			// Reads the first row; an empty table makes this throw.
			DataRow tmpDr=tmpDs.Tables["table"].Rows[0];
			picType.Text=tmpDr["picType"].ToString();
			flashType.Text=tmpDr["flashType"].ToString();
			mediaType.Text=tmpDr["mediaType"].ToString();
			otherType.Text=tmpDr["otherType"].ToString();
			picSize.Text=tmpDr["picSize"].ToString();
			flashSize.Text=tmpDr["flashSize"].ToString();
			mediaSize.Text=tmpDr["mediaSize"].ToString();
			otherSize.Text=tmpDr["otherSize"].ToString();
			remoteType.Text=tmpDr["remoteType"].ToString();
			remoteSize.Text=tmpDr["remoteSize"].ToString();

			// watermarkStat and watermarkUseMode are stored as selected indexes, so their item
			// order must match the stored numbers.
			watermarkStat.SelectedIndex=Convert.ToInt32(tmpDr["watermarkStat"].ToString());
			watermarkText.Text=tmpDr["watermarkText"].ToString();
			watermarkFontColor.Text=tmpDr["watermarkFontColor"].ToString();
			watermarkShadowColor.Text=tmpDr["watermarkShadowColor"].ToString();
			// The colour tables get the stored colours as background, serving as swatches beside
			// the text boxes.
			watermarkFontColorTable.BgColor=tmpDr["watermarkFontColor"].ToString();
			watermarkShadowColorTable.BgColor= tmpDr["watermarkShadowColor"].ToString();
			watermarkShadowSize.Text=tmpDr["watermarkShadowSize"].ToString();
			watermarkFontSize.Text=tmpDr["watermarkFontSize"].ToString();
			dropDown(watermarkFont,tmpDr["watermarkFont"].ToString().Trim());
			watermarkUseMode.SelectedIndex=Convert.ToInt32(tmpDr["watermarkUseMode"].ToString());
			watermarkShadowSize.Text=tmpDr["watermarkShadowSize"].ToString();
			watermarkPic.Text=tmpDr["watermarkPic"].ToString();
			if (watermarkPic.Text!="")
			{
				// Preview image built from the stored file name under images/watermark/, prefixed
				// by PathPrefix.
				watermarkPic1.InnerHtml="<img src="+this.PathPrefix+"images/watermark/" +tmpDr["watermarkPic"].ToString()+"  height=18>";
			}

			// Clearing first matters because init reruns after save and reset, and an old
			// selection left beside the new one would give two selected items, which DropDownList
			// rejects when rendering. If no value matches, no item is marked selected.
			watermarkPlace.SelectedIndex=-1;
			foreach (ListItem item in watermarkPlace.Items)
			{
				if (item.Value==tmpDr["watermarkPlace"].ToString())
				{
					item.Selected=true;
					break;
				}
			}
			watermarkClarity.Text=tmpDr["watermarkClarity"].ToString();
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

		}
		#endregion

		protected void editSystem_Click(object sender, System.EventArgs e)
		{
			string size=watermarkFontSize.Text.Trim();
			// Each of the three required fields that is empty shows an alert and stops before
			// anything is saved.
			if (size=="")
			{
				alert("必须填写水印字体大小!");
				return;
			}
			size=watermarkShadowSize.Text.Trim();
			if (size=="")
			{
				alert("必须填写水印阴影大小!");
				return;
			}
			size=watermarkClarity.Text.Trim();
			if (size=="")
			{
				alert("必须填写透明效果!");
				return;
			}
			

			DataAccess.GetData gd=new DataAccess.GetData();
			DataAccess.ModifyData md=new DataAccess.ModifyData();
			DataSet tmpDs=new DataSet();
				tmpDs=gd.UploadFilesProperty();
				// Changes a freshly loaded copy of the stored row, so columns this method does not
				// set keep their stored values.
				DataRow tmpDr=tmpDs.Tables["table"].Rows[0];
				
				int picSizeValue=0;
				// TryParse leaves 0 when the text is not a whole number, so 'abc' or '1.5' is
				// stored as '0'; the same holds for every size field below, since only emptiness
				// was checked above.
				int.TryParse(picSize.Text.Trim(),out picSizeValue);
				tmpDr["picSize"]=picSizeValue.ToString();
				int flashSizeValue=0;
				int.TryParse(flashSize.Text.Trim(),out flashSizeValue);
				tmpDr["flashSize"]=flashSizeValue.ToString();
				int mediaSizeValue=0;
				int.TryParse(mediaSize.Text.Trim(),out mediaSizeValue);
				tmpDr["mediaSize"]=mediaSizeValue.ToString();
				int otherSizeValue=0;
				int.TryParse(otherSize.Text.Trim(),out otherSizeValue);
				tmpDr["otherSize"]=otherSizeValue.ToString();
				tmpDr["picType"]=picType.Text;
				tmpDr["flashType"]=flashType.Text;
				tmpDr["mediaType"]=mediaType.Text;
				tmpDr["otherType"]=otherType.Text;
				tmpDr["remoteType"]=remoteType.Text.Trim();
				int remoteSizeValue=0;
				int.TryParse(remoteSize.Text.Trim(),out remoteSizeValue);
				tmpDr["remoteSize"]=remoteSizeValue.ToString();
				// Stored as indexes to match how init restores them.
				tmpDr["watermarkStat"]=watermarkStat.SelectedIndex;
				tmpDr["watermarkText"]=watermarkText.Text.Trim();
				tmpDr["watermarkFontColor"]=watermarkFontColor.Text;
				tmpDr["watermarkShadowColor"]=watermarkShadowColor.Text;
				int shadowSizeValue=0;
				int.TryParse(watermarkShadowSize.Text.Trim(),out shadowSizeValue);
				tmpDr["watermarkShadowSize"]=shadowSizeValue.ToString();
				int fontSizeValue=0;
				int.TryParse(watermarkFontSize.Text.Trim(),out fontSizeValue);
				tmpDr["watermarkFontSize"]=fontSizeValue.ToString();
				tmpDr["watermarkFont"]=watermarkFont.SelectedValue;
				tmpDr["watermarkPlace"]=watermarkPlace.SelectedValue;
				tmpDr["watermarkPic"]=watermarkPic.Text;
				tmpDr["watermarkUseMode"]=watermarkUseMode.SelectedIndex;
				int clarityValue=0;
				int.TryParse(watermarkClarity.Text.Trim(),out clarityValue);
				tmpDr["watermarkClarity"]=clarityValue.ToString();
				
				md.uploadFilesProperty(tmpDr);
				webBase.Config.configUploadFilesProperty();
				alert("保存成功!");
				SetOperationLog("上传文件条件设置","操作成功","");

				// Reloads the form from storage, so boxes show what was saved, e.g. 0 where text
				// failed to parse.
				init();
		}

		protected void reset_Click(object sender, System.EventArgs e)
		{
			// Discards unsaved edits by reloading every control from the stored row.
			init();
		}	
	}
}
