/*
 * User control that lists the link groups of one big class, each as a drop-down of its links. On
 * first load the settings string is parsed, then the CSS class name is read for the parsed big
 * class, and then the groups are bound. Binding fires the item handler, which fills each drop-down
 * and raises the maxLength field to the longest link name. Column count and drop-down widths are
 * derived from maxLength.
 */
namespace web.Module{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	public class linkGroup : web.Module.ModuleBase{
		protected System.Web.UI.WebControls.TextBox itemParameters;
		protected System.Web.UI.WebControls.DataList LinkGroupDataList;

		#region - 私有变量 -
		private int layoutTemplateId;
		private int bigClassPkId;
		private int width;
		public int currentPage;
		public int pageSize;
		public int num;
		protected string linkGroupCss;
		#endregion

		#region - 页面加载、中间执行方法 -
		/// <summary>
		/// Longest trimmed link name, in characters, seen so far across all groups; the width
		/// formulas size each character as 12 pixels.
		/// </summary>
		private int maxLength;
		protected void Page_Load(object sender, System.EventArgs e){
			if (!IsPostBack)
			{
				GetParams();
				GetCssName();
				Initialize();
			}
		}

		private void GetCssName()
		{
			DataAccess.GetData get = new DataAccess.GetData();
			DataSet ds = get.BigClassByPkId(bigClassPkId);
			// Column 7 of the big class row holds the class name; an empty value falls back to
			// "linkGroup".
			linkGroupCss = ds.Tables[0].Rows[0][7].ToString();
			if (linkGroupCss.Trim() == string.Empty || linkGroupCss.Trim() == null)
			{
				linkGroupCss = "linkGroup";
			}
		}

		private void GetParams(){
			// Values are taken by position, not by key: "w=300@id=12@n=5@t=1@a=0@b=0@p=1@s=10"
			// gives width 300, bigClassPkId 12, num 5, layoutTemplateId 1, currentPage 1 and
			// pageSize 10. At least eight segments, each with an '=', are needed or parsing
			// throws.
			string tempStr = itemParameters.Text.Trim();
			string[] str = tempStr.Split('@');
			int count = str.Length;
			string[] s = new string[count];
			string[] ss = new string[count];
			for (int i = 0; i < count; i++)
			{
				string[] str1 = str[i].Split('=');
				s[i] = str1[0];
				ss[i] = str1[1];
			}
			width = System.Convert.ToInt32(ss[0]);
			bigClassPkId = System.Convert.ToInt32(ss[1]);
			num = System.Convert.ToInt32(ss[2]);
			layoutTemplateId = System.Convert.ToInt32(ss[3]);
			currentPage = System.Convert.ToInt32(ss[6]);
			pageSize = System.Convert.ToInt32(ss[7]);
		}

		private void Initialize(){
			DataAccess.GetData get = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = get.LinkGroupByBigClassId(this.GradeId, this.GateId, currentPage, num, this.bigClassPkId);
			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
			dv.RowFilter = "isShow=1";
			LinkGroupDataList.Width = width;
			LinkGroupDataList.DataSource = dv;
			// DataBind raises LinkGroupDataList_ItemDataBound for each row, so maxLength is final
			// only after this call.
			LinkGroupDataList.DataBind();

			DropDownList linkGangDropDownList;
			foreach(DataListItem dItem in LinkGroupDataList.Items)
			{
				linkGangDropDownList = (DropDownList)dItem.FindControl("linkGangDropDownList");
				// With one column the drop-down gets the list width less 10; with several,
				// maxLength 8 gives 8 * 12 + 20 = 116 pixels.
				linkGangDropDownList.Width = LinkGroupDataList.RepeatColumns == 1 ? width - 10 : maxLength * 12 + 20;
			}
		}
		#endregion
		#region - 方法体 AddLinkItemsToLinkGroup(DropDownList linkGangDropDownList,string linkGroupId,string linkGroupName)-
		private void AddLinkItemsToLinkGroup(DropDownList linkGangDropDownList,string linkGroupId,string linkGroupName){

			linkGangDropDownList.Items.Add(new ListItem(linkGroupName,null));
			DataSet ds;
			DataAccess.GetData get = new DataAccess.GetData();
			int recordCount = 0;
			ds = get.LinkGangsByGroupId(this.GradeId, this.GateId, 1,100,int.Parse(linkGroupId),ref recordCount);


			// maxLength counts every link row, including ones the passed filter below hides.
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				if (maxLength < dr["name"].ToString().Trim().Length)
				{
					maxLength = dr["name"].ToString().Trim().Length;
				}
			}

			DataView dv = new DataView();
			dv.Table = ds.Tables["table"];
			dv.RowFilter = "passed = 1";
			linkGangDropDownList.DataSource = dv;
			linkGangDropDownList.DataTextField = "name";
			linkGangDropDownList.DataValueField = "url";
			linkGangDropDownList.DataBind();
			// The "--name--" entry with an empty value is inserted at the top after binding.
			linkGangDropDownList.Items.Insert(0,new ListItem("--"+linkGroupName+"--",""));
		}
		#endregion

		#region - Web 窗体设计器生成的代码 -
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    

		}
		#endregion


		#region - 另一种绑定 -



		protected void LinkGroupDataList_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
		{
			// Header and footer items have index -1 and are skipped.
			if (e.Item.ItemIndex > -1)
			{
				DropDownList linkGangDropDownList = e.Item.FindControl("linkGangDropDownList") as DropDownList;
				Label linkGroupNameTextBox    = e.Item.FindControl("linkGroupNameTextBox") as Label;
				Label linkGroupIdTextBox    = e.Item.FindControl("linkGroupIdTextBox") as Label;
				if (linkGangDropDownList!=null && linkGroupNameTextBox!=null && linkGroupIdTextBox != null)
				{
					this.AddLinkItemsToLinkGroup(linkGangDropDownList,linkGroupIdTextBox.Text,linkGroupNameTextBox.Text);
				}

				if (maxLength > 0)
				{
					// Counts the columns that fit the width: width 600 with maxLength 10 gives 600
					// / 140 = 4, and anything below 2 becomes 1.
					int sColumns = width / (maxLength * 12 + 20);

					LinkGroupDataList.RepeatColumns = sColumns > 1 ? sColumns : 1;
					LinkGroupDataList.RepeatDirection = RepeatDirection.Horizontal;
				}
			}
		}


		#endregion
	}
}
