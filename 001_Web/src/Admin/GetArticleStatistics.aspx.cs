/*
 * Lets an admin choose which big classes are linked to a menu, where the menu id is the first
 * query-string value. On the first request, the left list box is filled with news-type big classes
 * and the right one with the classes already linked to the menu. Any postback runs save, which
 * reads the chosen ids from the hidden field d_value and compares them with the stored links. It
 * deletes the stored links that were not chosen and inserts the chosen ids that are not stored.
 * Then it shows an alert and closes the window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;



namespace web.Admin
{
	/// <summary>
	/// GetArticleStatistics 的摘要说明。
	/// </summary>
	public class GetArticleStatistics : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm myform;
		protected System.Web.UI.WebControls.ListBox d_b1;
		protected System.Web.UI.WebControls.ListBox d_b2;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_name;
		protected System.Web.UI.HtmlControls.HtmlInputHidden d_value;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, before either branch, so the admin check also guards the save
			// on postback.
			authorizationAdmin();
			if (!IsPostBack)
			{
				// Only the first request fills the lists; after that, every postback is treated as
				// a save.
				this.initSelect();
			}
			else 
			{
				this.save();
			}
		}
		private void initSelect()   //初始化select
		{
			//左边
			DataSet ds = new DataSet();
			DataAccess.GetData getData = new DataAccess.GetData();
			ds = getData.BigClass();
			DataView dataView = new DataView();
			dataView.Table = ds.Tables["table"];
			dataView.Sort = "name";
			// Keeps only rows whose code is one of these exact values; rows with any other code
			// never reach the left list.
			dataView.RowFilter = "code = 'news' or code = 'picNews' or code = 'scrollPicNews' or code = 'scrollFlashNews' or code = 'PicNews1' or code = 'PicNews2' or code = 'mediaNews' or code = 'bigNews' or code = 'scrollUpNews'";
			d_b1.DataSource = dataView;
			d_b1.DataTextField = "name";
			d_b1.DataValueField = "pkId";
			d_b1.DataBind();
			//右边

			DataAccess.GetData getData1 = new DataAccess.GetData();
			ds  = new DataSet();
			ds = getData1.BigClassAssociateByMenuId(MenuId,1000000);
			dataView = new DataView();
			dataView.Table = ds.Tables["table"];
			d_b2.DataSource = dataView;
			d_b2.DataTextField = "name";
			// Right-list values are bigClassId, not the pkId used on the left, so save compares
			// big class ids.
			d_b2.DataValueField = "bigClassId";
			d_b2.DataBind();

		}
		
		private void save()
		{
			DataSet ds = new DataSet();
			DataView dataView = new DataView();

			DataAccess.GetData getdata = new DataAccess.GetData();
			// The view is loaded before any change and is not reloaded, so both passes below
			// compare against the links as they stood before this save.
			ds = getdata.BigClassAssociateByMenuId(MenuId,1000000);
			dataView.Table = ds.Tables["table"];
		
			
			DataAccess.DeleteData deletedata = new DataAccess.DeleteData();
			DataAccess.ModifyData modifyData = new  DataAccess.ModifyData();



			bool pk;
			Regex r=new Regex(",");
			string[] pksz=r.Split(d_name.Value);			 //左边的值
			string[] pksz1=r.Split(d_value.Value);			//右边的值
			int n=pksz1.Length;
			// Splitting an empty string gives one empty element, so n is set to 0; an empty
			// selection then deletes every stored link and inserts none.
			if(pksz1[0]=="")
			{		
				n=0;
			}
			

			// First pass: each stored link whose bigClassId is not in the submitted list is
			// deleted. For example, stored {3,5} and d_value "5,7" deletes 3.
			foreach(DataRowView rowView in dataView)
			{
				pk=false;
				for(int o=0;o<n;o++)
				{
					if(rowView["bigClassId"].ToString()==pksz1[o])
					{
						pk=true;
						break;
					}
					else
					{
						pk=false;
					}
				}
				if(pk==false)
				{
					deletedata.BigClassAssociation(MenuId,Convert.ToInt32(rowView["bigClassId"].ToString()));
				}

			}
			int co;
			bool pk1;
			// Second pass: each submitted id not found among the stored links is inserted. With
			// the same example, 7 is inserted and 5 is left as it is.
			for(co=0;co<n;co++)
			{
				pk1=false;
				foreach(DataRowView rowView in dataView)
				{
					if(rowView["bigClassId"].ToString()==pksz1[co])
					{
						pk1=true;
						break;
					}
					else
					{
						pk1=false;
					}

				}
				if(pk1==false)
				{
					// Convert.ToInt32 throws FormatException if a submitted entry is not numeric.
					insert(Convert.ToInt32(pksz1[co]));
				}
			}
			
			alert("操作成功！");
			Response.Write("<script>window.close()</script>");
	}
		
		/// <summary>
		/// Gets a table for pkId 0 only to create a row with the right columns, fills menuId and
		/// bigClassId, and hands the row to ModifyData.
		/// </summary>
		private void insert(int bigClassId)			//插入记录
		{
			DataAccess.ModifyData modifyData = new  DataAccess.ModifyData();
			DataAccess.GetData getdata = new DataAccess.GetData();
			DataSet ds = new DataSet();
			ds = getdata.BigClassAssocateByPkId(0);
			DataRow newRow = ds.Tables["table"].NewRow();
			newRow["menuId"] = MenuId;
			newRow["bigClassId"] = bigClassId;
			newRow["pkId"] = 0;
			modifyData.BigClassAssociation(newRow);
		}
	
		private int MenuId
		{
			get
			{
				// Read again on every access from the first query-string value, whatever its key;
				// a missing query string or a non-numeric value makes it throw.
				return Convert.ToInt32(Request.QueryString[0].ToString());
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
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion
	}
}
