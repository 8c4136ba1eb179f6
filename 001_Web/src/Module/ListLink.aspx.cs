/*
 * Shows the link groups of one big class, each as a list box whose first entry is the group name.
 * On first load GetParams reads the settings, GetCssName picks the CSS class, and init binds the
 * visible groups. Binding each group raises ItemDataBound, which fills that group's list box
 * through BindList and sets the column layout from the longest text. init then sizes every list
 * box from the values that binding left behind.
 */
using System;
using System.Data;
using System.Web;
using webBase;
using System.Web.UI.WebControls;
using System.Web.UI;
using DataAccess;

namespace web.Module
{
	/// <summary>
	/// ListLink 的摘要说明。
	/// </summary>
	public class ListLink : ModuleBase
	{
		protected System.Web.UI.WebControls.ListBox LinkListBox;
		protected System.Web.UI.WebControls.Label IdLabel;
		protected System.Web.UI.WebControls.Label GroupNameLabel;
		
		private int layoutTemplateId;
		private int bigClassPkId;
		private int width;

		public int currentPage;
		public int pageSize;

		public int num;
		protected int height;
		public int Width;
		protected string listLinkCss;
		/// <summary>
		/// Set by BindList for each group and read after it, so maxLength and maxRecordCout hold
		/// the last bound group's values.
		/// </summary>
		private int maxLength; //名称最大长度
		private int maxRecordCout; //每组的最大记录个数

		protected System.Web.UI.WebControls.DataList ListLinkDataList;
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				GetParams();
				GetCssName();
				init();
			}
		}

		private void GetCssName()
		{
			GetData gd=new GetData();
			DataSet ds=gd.BigClassByPkId(bigClassPkId);
			// Column 7 of the big-class row holds the CSS class; a blank value falls back to
			// linkGroup.
			listLinkCss=ds.Tables[0].Rows[0][7].ToString();
			if(listLinkCss.Trim()==string.Empty || listLinkCss.Trim()==null)
			{
				listLinkCss="linkGroup";
			}
		}
		
		/// <summary>
		/// itemParameters holds name=value pairs joined by @, read by position: 0 width, 1
		/// bigClassPkId, 2 num, 3 layoutTemplateId, 6 currentPage, 7 pageSize. Fewer than eight
		/// pairs, or a pair without =, throws.
		/// </summary>
		private void GetParams()
		{
			string Params_Str=itemParameters.Text.Trim();

			string[] Params_Array=Params_Str.Split(Convert.ToChar("@"));

			int Params_Array_length;
			Params_Array_length=Params_Array.Length;

			//声明名值对string参数数组
			string[] ParamsName;
			ParamsName=new string[Params_Array_length];

			//声明值string参数数组
			string[] ParamsValue;
			ParamsValue=new string[Params_Array_length];
			
			for(int i=0;i<Params_Array_length;i++)
			{
				string s=Params_Array[i];
				string[] obj_array=s.Split(Convert.ToChar("="));
                
				//取名值对name
				ParamsName[i]=obj_array[0];
				//取值value
				ParamsValue[i]=obj_array[1];
			}

			width=Convert.ToInt32(ParamsValue[0].ToString());
			bigClassPkId=Convert.ToInt32(ParamsValue[1].ToString());
			num=Convert.ToInt32(ParamsValue[2].ToString());
			layoutTemplateId=Convert.ToInt32(ParamsValue[3].ToString());
			currentPage=Convert.ToInt32(ParamsValue[6].ToString());
			pageSize=Convert.ToInt32(ParamsValue[7].ToString());
		}

		private void init()
		{
			GetData gd = new GetData();			

			DataSet ds=gd.LinkGroupByBigClassId(GradeId,GateId,currentPage,num,bigClassPkId);
			DataView dv=ds.Tables[0].DefaultView;
			dv.RowFilter="isShow=1";

			ListLinkDataList.DataSource=dv;
			ListLinkDataList.DataBind();
			ListLinkDataList.Width=width;

			// Runs after DataBind, so RepeatColumns and maxRecordCout come from the last group
			// bound. Width 600 over 3 columns gives 200*0.98 = 196 px, and 4 visible links give
			// 5*15+15 = 90 px.
			foreach(DataListItem dli in ListLinkDataList.Items)
			{
				ListBox lb=(ListBox)dli.FindControl("LinkListBox");
				lb.Width=Convert.ToInt32(width/ListLinkDataList.RepeatColumns*0.98);
				//每项记录最大高度为15px
				lb.Height=Unit.Pixel(maxRecordCout*15+15);

			}
			
		}


		#region Web 设计工具生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.ListLinkDataList.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.ListLinkDataList_ItemDataBound);

		}
		#endregion

		private void ListLinkDataList_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)		
		{
			if(e.Item.ItemIndex>-1)
			{
				int groupId=Convert.ToInt32(((Label)e.Item.FindControl("IdLabel")).Text.Trim());
				string groupName=((Label)e.Item.FindControl("GroupNameLabel")).Text.Trim();
				ListBox lb=(ListBox)e.Item.FindControl("LinkListBox");	
				BindList(lb,groupId,groupName);

				if(maxLength>0)
				{
					//计算可显示的列数
					int j=width/(maxLength*12);

					ListLinkDataList.RepeatColumns=j>1?j:1;
					//横排显示
					ListLinkDataList.RepeatDirection=RepeatDirection.Horizontal;
				}
			}
		}


		//把根据groupId获得是所属的连接以 groupName-- 开头加到 lb listbox对象中
		
		private void BindList(ListBox lb,int groupId,string groupName)
		{
			// Fills lb with the group's passed links, name as text and url as value, under a
			// --groupName-- entry pointing to #. maxLength counts every fetched name, passed or
			// not. maxRecordCout is the visible links plus the header, capped at Config.pageSize;
			// with a cap of 10, 12 links give 10.
			GetData gd = new GetData();
			
			int recordCount=0;

			//获取最大字符长度
			maxLength=("--"+groupName+"--").Length;
			
			DataSet ds=gd.LinkGangsByGroupId(GradeId,GateId,1,100,Convert.ToInt32(groupId),ref recordCount);

			foreach (DataRow drv in ds.Tables[0].Rows)
			{
				if(maxLength<drv["name"].ToString().Trim().Length)
				{
					maxLength=drv["name"].ToString().Trim().Length;
				}
			}			

			DataView dv = new DataView();
			dv.Table = ds.Tables[0];
			dv.RowFilter="passed = 1";
			lb.DataSource=dv;
			lb.DataTextField="name";
			lb.DataValueField="url";

			lb.DataBind();

			//将组名加到队列前
			ListItem li=new ListItem("--"+groupName+"--","#");
			lb.Items.Insert(0,li);
			
			int recordCount1=dv.Count;

			if(recordCount1+1<=Config.pageSize)
			{
				maxRecordCout=recordCount1+1;
			}
			else
			{
				maxRecordCout=Config.pageSize;
			}

		}
	}
}
