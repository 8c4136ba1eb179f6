/*
 * Builds an HTML fragment that shows the current date and weekday, or a script or a Flash
 * calendar, and puts it into a label. On every request, getAparams parses the page's hidden
 * parameter text box into fields for size, colours, background picture, display type and style. On
 * the first request only, Page_Load uses those fields to pick one of three display types and
 * writes the result into CurrentDateLabel.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

namespace web.Module
{
	/// <summary>
	/// CurrentDate 的摘要说明。
	/// </summary>
	public class CurrentDate : ModuleBase
	{
		#region "定义控件"
		protected System.Web.UI.WebControls.Label CurrentDateLabel;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		#endregion

		#region "定义变量"
		public int width;
		public int height;
		public string fontcolor;
		public string backgroundcolor;
		public string backgroundpic;
		public int type;
		public string style;
		/// <summary>
		/// Date text in Chinese year, month and day form, built once in Page_Load.
		/// </summary>
		private string time;//时间
		private string week;//星期
		private StreamReader streamread;
		/// <summary>
		/// Collects the whole fragment; nothing is appended after CurrentDateLabel.Text is set.
		/// </summary>
		private System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
		private string filename="";
		#endregion

		#region "页面初始化"
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// This runs before the IsPostBack test, so the fields are filled on every request,
			// including postbacks.
			getAparams();
			if(!IsPostBack)
			{
				// An empty picture name stays empty, so no background path is written for it; a
				// name such as bg.gif becomes PathPrefix plus images/background/bg.gif.
				if(backgroundpic.Trim()!="")
				{
					backgroundpic = PathPrefix + "images/background/" + backgroundpic;
				}
				// The parts are not zero-padded, so month 3 prints as 3 rather than 03.
				time = DateTime.Now.Year.ToString()+ "年" + DateTime.Now.Month.ToString()+ "月" + DateTime.Now.Day.ToString()+ "日";
				switch(DateTime.Now.DayOfWeek)
				{
					case DayOfWeek.Monday:
						week = "星期一";
						break;
					case DayOfWeek.Tuesday:
						week = "星期二";
						break;
					case DayOfWeek.Wednesday:
						week = "星期三";
						break;
					case DayOfWeek.Thursday:
						week = "星期四";
						break;
					case DayOfWeek.Friday:
						week = "星期五";
						break;
					case DayOfWeek.Saturday:
						week = "星期六";
						break;
					case DayOfWeek.Sunday:
						week = "星期日";
						break;
					default:
						week = "星期一";
						break;
				}
				// Type 1 draws plain-text tables; type 2 inserts a script file; type 3 embeds a
				// Flash movie. Any other type leaves strBuilder empty, so the label is cleared.
				if(type==1)
				{
					// text1 puts the date on the left and the weekday on the right, text2 shows
					// only the date, and text3 shows only the weekday.
					if(style == "text1")
					{
						strBuilder.Append("<TABLE  cellSpacing=0 cellPadding=0 height="+height+" width="+width+" bgColor=\""+backgroundcolor+"\" background="+backgroundpic+" >");
						strBuilder.Append("<tr>");
						strBuilder.Append("<TD align=\"left\"><font color="+fontcolor+">"+time+"</font></TD>");
						strBuilder.Append("<TD align=\"right\"><font color="+fontcolor+">"+week+"</font></TD>");
						strBuilder.Append("</tr>");
						strBuilder.Append("</TABLE>");
					}
					else if(style == "text2")
					{
						strBuilder.Append("<TABLE  cellSpacing=0 cellPadding=0 height="+height+" width="+width+" bgColor=\""+backgroundcolor+"\" background="+backgroundpic+" >");
						strBuilder.Append("<tr>");
						strBuilder.Append("<TD align=\"center\"><font color="+fontcolor+">"+time+"</font></TD>");
						strBuilder.Append("</tr>");
						strBuilder.Append("</TABLE>");
					}
					else if(style == "text3")
					{
						strBuilder.Append("<TABLE  cellSpacing=0 cellPadding=0 height="+height+" width="+width+" bgColor=\""+backgroundcolor+"\" background="+backgroundpic+" >");
						strBuilder.Append("<tr>");
						strBuilder.Append("<TD align=\"center\"><font color="+fontcolor+">"+week+"</font></TD>");
						strBuilder.Append("</tr>");
						strBuilder.Append("</TABLE>");
					}
					else
					{
						// Any unrecognized style falls back to the same two-cell layout as text1,
						// but here the bgColor value is written without quotes.
						strBuilder.Append("<TABLE  cellSpacing=0 cellPadding=0 height="+height+" width="+width+" bgColor="+backgroundcolor+" background="+backgroundpic+" >");
						strBuilder.Append("<tr>");
						strBuilder.Append("<TD align=\"left\"><font color="+fontcolor+">"+time+"</font></TD>");
						strBuilder.Append("<TD align=\"right\"><font color="+fontcolor+">"+week+"</font></TD>");
						strBuilder.Append("</tr>");
						strBuilder.Append("</TABLE>");
					}
				}
				else if(type==2)
				{
					// The style names a .js file under the current page's folder, for example
					// style cal1 maps to editor\images\DateFiles\CalendarJS\cal1.js, and the file
					// must exist.
					filename=Server.MapPath(".\\editor\\images\\DateFiles\\CalendarJS\\" + style + ".js");
					streamread = new StreamReader(filename,System.Text.Encoding.Default);
					// The script text is read using the system's default encoding and inserted
					// into the page exactly as read.
					strBuilder.Append(streamread.ReadToEnd());
					streamread.Close();
				}
				else if(type==3)
				{
					string url;
					// The movie path is built from the style name, just as type 2 builds its file
					// name; width and height set the size of both the table and the player.
					url=PathPrefix + "Editor/images/DateFiles/Flash/"+ style + ".swf";
					strBuilder.Append("<TABLE  cellSpacing=0 cellPadding=0 height=" + height + " width=" + width + " bgColor=" + backgroundcolor + " background=" + backgroundpic + " >");
					strBuilder.Append("<tr>");
					strBuilder.Append("<TD align=\"center\">");
					strBuilder.Append("<object classid=\"clsid:D27CDB6E-AE6D-11cf-96B8-444553540000\" codebase=\"http://download.macromedia.com/pub/shockwave/cabs/flash/swflash.cab#version=6,0,29,0\" width=" + width + " height=" + height + ">");
					strBuilder.Append("<param name=\"movie\" value=" + url + ">");
					strBuilder.Append("<param name=\"quality\" value=\"high\">");
					strBuilder.Append("<PARAM NAME=\"wmode\" VALUE=\"transparent\">"); 
					strBuilder.Append("<embed src=" + url + " quality=\"high\" pluginspage=\"http://www.macromedia.com/go/getflashplayer\" type=\"application/x-shockwave-flash\" width=" + width + " height=" + height + " wmode=\"transparent\"></embed>");
					strBuilder.Append("</object>");
					strBuilder.Append("</td>");
					strBuilder.Append("</tr>");
					strBuilder.Append("</TABLE>");
				}
				CurrentDateLabel.Text = strBuilder.ToString();
			}
		}
		#endregion 

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// Designer setup runs before the base class handles Init.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		#region "获取参数"
		private void getAparams()
		{
			// The text is a list of key=value pairs, each followed by @, such as
			// a=200@b=#000@c=#fff@d=@e=20@f=1@g=text1@.
			string Params = itemParameters.Text.Trim();
			string[] strP, strC;
			int Pmaxnum, Cmaxnum, i;
			string[] Pstr, Cstr;
			strP = Params.Split('@');
			Pmaxnum = strP.Length;
			Pstr = new string[Pmaxnum];
			Cstr = new string[Pmaxnum];
			// The loop stops before the last split part, which is empty after a trailing @; in the
			// example, eight parts give seven pairs. A pair without = makes strC[1] throw.
			for(i = 0; i < strP.Length-1; i++)
			{
				strC = strP[i].Split('=');
				Pstr[i] = strC[0];
				Cstr[i] = strC[1];
			}
			// Values are taken by position and the keys are never read, so the pairs must come in
			// the order width, font colour, background colour, picture, height, type, style;
			// width, height and type must be integers.
			width = Convert.ToInt32(Cstr[0]);
			fontcolor = Cstr[1];
			backgroundcolor = Cstr[2];
			backgroundpic = Cstr[3];
			height = Convert.ToInt32(Cstr[4]);
			type = Convert.ToInt32(Cstr[5]);
			style = Cstr[6];
		}
		#endregion
	}
}
