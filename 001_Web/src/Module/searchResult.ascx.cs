/*
 * Runs a paged news search chosen by the type parameter (all fields, title, author, content, a
 * date range, or source) and binds the results to a grid. Each title is then trimmed to the
 * available width, with an optional click count and link target added. For a date search,
 * getAparams also pulls a date and a period from the seventh segment, and init turns them into a
 * begin and end time. Parsing and searching run on every request.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;

using webBase;

namespace web.Module
{
	public class searchResult : ModuleBase
	{
		protected TextBox itemParameters;
		protected DataGrid newsGrid;
		protected Label result;
		protected HyperLink more;
		public string titlePic;
		public int Width;
		public int NewSearchbigClassId;
		public int bigClassPkId;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		public int PageSize;
		public int type;
		public string content;
		public int layoutTemplateId;
		
		/// <summary>
		/// A copy of Width taken at the end of getAparams, before init subtracts the flag picture
		/// width.
		/// </summary>
		protected int width;

        private DateTime SearchTime { get; set; }

        private string SearchTimeType { get; set; }


		protected void Page_Load(object sender, EventArgs e)
		{
			getAparams();
			init();
		}

		void init()
		{
			titlePic = flagPic;

			// Column 4 is shown only when the module is at least 250 wide.
			if (Width >= 250)
			{
				this.newsGrid.Columns[4].Visible = true;
			}

			if (titlePic != "")
			{
				Size picSize = this.GetPictureSize(titlePic);

				this.newsGrid.Columns[0].Visible = true;
				// The picture width plus 6 is taken from the title width: a Width of 300 and a
				// 16-wide picture leave 278.
				Width = Width - picSize.Width - 6;
			}
			DataSet ds = new DataSet();
			DataAccess.GetData GetData = new DataAccess.GetData();

			DateTime BeginTime = new DateTime();
			DateTime EndTime = new DateTime();

            switch (SearchTimeType)
            {

                // Day covers SearchTime up to 24 hours later; any time-of-day part of SearchTime
                // carries over to both ends.
                case "day":
                    BeginTime = SearchTime;
                    EndTime = SearchTime.AddDays(1);
                    break;
                case "week":
                    // DayOfWeek counts Sunday as 0, so a Wednesday (3) begins three days earlier
                    // on Sunday and ends four days later on the next Sunday.
                    BeginTime = SearchTime.AddDays(-(Convert.ToInt16(SearchTime.DayOfWeek)));
                    EndTime = SearchTime.AddDays(7 - Convert.ToInt16(SearchTime.DayOfWeek));
                    break;
                case "month":
                    // Stepping back Day-1 days reaches the first of the month, so day 15 goes back
                    // 14; the end is the first of the following month.
                    BeginTime = SearchTime.AddDays(1 - SearchTime.Day);
                    EndTime = SearchTime.AddDays(1 - SearchTime.Day).AddMonths(1);
                    break;
                default:
                    // With an unknown period, begin and end are the same instant.
                    BeginTime = DateTime.Now;
                    EndTime = DateTime.Now;
                    break;
            }

            switch (type)
			{
				case 0:
					ds = GetData.NewsByAll(NewSearchbigClassId, GradeId, GateId, content, CurrentPage, Config.pageSize,bigClassPkId);
					break;
				case 1:
					ds = GetData.NewsByTitle(NewSearchbigClassId, GradeId, GateId, content, CurrentPage, Config.pageSize, bigClassPkId);
					break;
				case 2:
					ds = GetData.NewsByAuthor(NewSearchbigClassId, GradeId, GateId, content, CurrentPage, Config.pageSize,bigClassPkId);
					break;
				case 3:
					ds = GetData.NewsByContent(NewSearchbigClassId, GradeId, GateId, content, CurrentPage, Config.pageSize,bigClassPkId);
					break;
				case 4:
					ds = new DataAccess.GetData().NewsCalendarSearch(NewSearchbigClassId, GradeId,GateId, BeginTime, EndTime, CurrentPage, Config.pageSize, bigClassPkId);
                    break;
                case 5:
					ds = GetData.NewsByCopyFrom(NewSearchbigClassId, GradeId,GateId, content, CurrentPage, Config.pageSize, bigClassPkId);
					break;
			}
			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
			if (dv.Count == 0)
			{
				// Types 0 and 5 show no message when nothing is found.
				switch (type)
				{
					case 1:
					case 2:
					case 3:
						this.result.Text = "对不起，没有找到与“" + Server.HtmlEncode(content) + "”相关的信息！";
						this.result.Visible = true;
						break;
					case 4:
						this.result.Text = "对不起，没有找到在该时间段内更新的信息！";
						this.result.Visible = true;
						break;
				}
			}
			else
			{
				this.newsGrid.DataSource = dv;
				this.newsGrid.DataBind();
				
				// i walks the view in step with the grid items, relying on one item per view row
				// in the same order.
				int i = 0;
				foreach (DataGridItem DataGridItem in newsGrid.Items)
				{
					string intactTitle;
					// A "1" in cell 5 shows the subheading instead of the full title.
					if (DataGridItem.Cells[5].Text.Trim() == "1")
					{
						intactTitle = dv[i]["subheading"].ToString();
					}
					else
					{
						intactTitle = dv[i]["intactTitle"].ToString();
					}
                    ((HyperLink)DataGridItem.FindControl("intactTitle")).Text = GetSubString(intactTitle, Width - 6);

					if (Config.showClick == 1)
					{
						((HyperLink)DataGridItem.FindControl("intactTitle")).Text = ((HyperLink)DataGridItem.FindControl("intactTitle")).Text + " <font color='#cc0000'>" + DataGridItem.Cells[2].Text + "</font>";
					}
					if (Config.newsOpenMode == 1)
					{
						((HyperLink)DataGridItem.FindControl("intactTitle")).Target = "_blank";
					}
					else
					{
						((HyperLink)DataGridItem.FindControl("intactTitle")).Target = "_self";
					}
					i++;
				}
			}
		}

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

			for (int i = 0; i < parameters_arr.Length; i++)
			{
				string[] para = parameters_arr[i].Split('=');
				k[i] = para[0];
				v[i] = para[1];
			}
			Width = Convert.ToInt32(v[0]);
			NewSearchbigClassId = Convert.ToInt32(v[1]);
			bigClassPkId = Convert.ToInt32(v[5]);
			num = Convert.ToInt32(v[2]);
			layoutTemplateId = Convert.ToInt32(v[3]);
			flagPic = v[7];
			BgPic = v[8];
			CurrentPage = Convert.ToInt32(v[9]);
			PageSize = Convert.ToInt32(v[10]);
			Department = Convert.ToInt32(v[11]);
			type = Convert.ToInt32(v[4]);
			content = Server.UrlDecode(v[6]);

            if (type == 4)
            {
                try
                {
                    // For a date search the seventh segment has the form "x=D*y=week": the date
                    // comes from before the '*' and the period from after it.
                    var d = parameters_arr[6].Split('*')[0].Split('=')[1];
                    SearchTime = Convert.ToDateTime(d);
                }
                catch (Exception)
                {
                    // An unparsable date falls back to the current time, and a missing period
                    // falls back to an empty string, which selects the default case in init.
                    SearchTime = DateTime.Now;
                }

                try
                {
                    var st = parameters_arr[6].Split('*')[1].Split('=')[1];
                    SearchTimeType = st;
                }
                catch (Exception)
                {
                    SearchTimeType = "";
                }
            }
			width = Width;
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
