/*
 * Builds navigation for the current grade and user in two forms: a row of top-level menus in a
 * DataList, and a dropdown tree in a WebMenu. Page_Load sets fixed colors, fonts and icons, and
 * then calls item and LoadWebMenuData. item fills the DataList and may add an entry for items
 * awaiting review. LoadWebMenuData links rows by pkId and parentId into groups and items. link
 * maps each row's mode and class to a management page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using Coalesys.WebMenu;
using DataAccess;
using webBase;

namespace web.Module
{
	public class menuout : ModuleBase
	{
		protected Group Group;
		protected Item Item;
		protected Coalesys.WebMenu.Font ItemFont;
		
		
		public string qaz;
		
		public string direction;
		public string menubgpic;
		public int singleMenuWidth;
		
		public Color fontColor;
		public string menupic="";
		protected System.Web.UI.HtmlControls.HtmlTable Table1;
		protected System.Web.UI.WebControls.DataList dl;
		protected Coalesys.WebMenu.WebMenu MainMenu;
	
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
		

		protected void Page_Load(object sender, System.EventArgs e)
		{
			
			MainMenu.UserData=@"aaaaa:aaaaa:1065837980";
			MainMenu.ZIndex=1000;
			MainMenu.HideTimer=450;
			MainMenu.PopupIcon= "../images/system/arrow-black.gif";
			MainMenu.SelectedPopupIcon = "../images/system/arrow-white.gif";
			MainMenu.ClearPixelImage = "../images/system/clearpixel.gif";
			MainMenu.BackgroundColor="#cdd5e2";
			MainMenu.SelectedColor="#7c8ca7";
			MainMenu.OuterHighlightColor="#7c8ca7";
			MainMenu.InnerShadowColor="#7c8ca7";
			MainMenu.InnerHighlightColor="#ffffff";
			MainMenu.OuterShadowColor="";
			MainMenu.SelectedTextColor="#222222";
			MainMenu.ItemFont.Family="Arial, Helvetica, Sans-Serif";
			MainMenu.ItemFont.Size="12px";
			MainMenu.ItemFont.Color="#222222";
			menubgpic="../Images/system/backgroundBackmenu.gif";
			direction = "below";
			MainMenu.Effect= EffectConstants.SineOut;
			// menubgpic and direction are set just above, so expressions bound here see them.
			this.DataBind();
			item();
			LoadWebMenuData(MainMenu);
			MainMenu.MenuBar.DisplayMode=DisplayModeConstants.Horizontal;
     
         
		}




		//判断menu是链接还是栏目，还是其他暂时没有定义的 url
        private string link(string mode,int bigClassId,int pkId)
		{
            // Mode "链接" leads to editLinkMenu.aspx, and mode "栏目" leads to manage plus the class
            // code. The string "no" is the marker for any other mode or a missing class.
            string tt;

            switch (mode)
            {
                case "链接":
                    {
                        tt = PathPrefix + "user/editLinkMenu.aspx?pkId=" + pkId + "&menuId=" + pkId;

                    }
                    break;
                case "栏目":
                    {
                        GetData gd = new GetData();
                        DataSet ds = new DataSet();
                        ds = gd.BigClassByPkId(bigClassId);
                        if (ds.Tables["table"].Rows.Count != 0)
                        {
                            tt = PathPrefix + "user/manage" + ds.Tables["table"].Rows[0]["code"].ToString()
                                + ".aspx?type=" + bigClassId + "&menuId=" + pkId;

							// These renames point module codes at the page that manages them; for
							// example, code scrollPicNews gives managepicNews.aspx.
							tt = tt.Replace("scrollUpNews", "news").Replace("scrollPicNews", "picNews").Replace("scrollFlashNews", "picNews");
							tt = tt.Replace("listLink", "linkGroup").Replace("scrollPicLink", "picLink").Replace("bigNews", "news");
							tt = tt.Replace("gameTitleList", "news").Replace("gamePicList", "picNews2").Replace("gameList", "news");

                        }
                        else
                        {
                            tt = "no";
                        }
                    }
                    break;
                default:
                    tt = "no";
                    break;
            }
            return tt;
	
		}

		private void item()
		{
			
			fontColor = System.Drawing.ColorTranslator.FromHtml("#222222");
			DataSet ds = new DataSet();
			GetData gt = new GetData();
			// Loads the top-level menus (parent 0) for this grade and user.
			ds = gt.MenuAssignAndParentId(GradeId, 0, UserId);
			// The row takes the table's columns now and is added only when the review entry
			// applies.
			DataRow row = ds.Tables[0].NewRow();
			int rowCount = ds.Tables["table"].Rows.Count;
			string ttttt;

			for (int jj = 0; jj < rowCount; jj++)
			{
				// Ordering is reset to positions 0 to n-1, so the review entry at rowCount+1 sorts
				// last.
				ds.Tables["table"].Rows[jj]["ordering"] = jj;
				ttttt = ds.Tables["table"].Rows[jj]["name"].ToString();
				//信息
				ds.Tables["table"].Rows[jj]["name"] = ttttt;
			}

			// The review entry is added only when there are menus and the user's AuditList is not
			// empty.
			if ((rowCount > 0) && (PurviewSet.AuditList.Count > 0))//添加待审菜单

			{
				row["ordering"] = rowCount + 1;
				row["pkId"] = -111;
				row["name"] = @"待审信息";
				row["address"] = @"javascript:#";
				row["bigClassId"] = -1;
				row["modeId"] = 2;
				row["mode"] = "频道";
				row["gradeId"] = 1000000;
				row["gate"] = 0;
				row["layoutTemplateId"] = -1;
				row["displayRoot"] = 1;
				ds.Tables["table"].Rows.Add(row);

			}

			foreach (DataRow rxRow1 in ds.Tables["table"].Rows)
			{
				
				// Rows with a null parentId get pkId -111, the same as the review entry.
				if ( rxRow1.IsNull("parentId") )
				{
					rxRow1["pkId"] = -111;
				}
			}

			
			
			
			// When SupportASP() is not 1, the row named "子站投稿" is filtered out.
			DataView subsiteDv = ds.Tables[0].DefaultView;

			//非子站， 则不显示子站的 菜单
			if( web.Admin.sbwFunctionControle.SupportASP() != 1)
			{
				subsiteDv.RowFilter ="name<>'子站投稿'";
			}

	      	dl.DataSource = subsiteDv;
			dl.RepeatColumns=10;
			// 760 px are shared among at most 10 columns; 4 menus give 190 each and 15 give 76.
			// The count is taken before the review entry and the filter.
			if (rowCount > 10)
			{
				rowCount = 10;
			}
			if (rowCount != 0)
			{
				singleMenuWidth = 760 / rowCount;
			}//除数不能为 0
			
			dl.DataBind();
		}
	
		public void LoadWebMenuData(Coalesys.WebMenu.WebMenu csWebMenu)
		{
			Group grp;
			DataSet ds = new DataSet();
			GetData gt = new GetData();
			ds = gt.MenuAssign(GradeId,UserId);
			
			// Without constraints, a parentId that matches no pkId does not throw.
			DataRelation rel = ds.Relations.Add("MenuItemHierarchy",ds.Tables["table"].Columns["pkId"],ds.Tables["table"].Columns["parentId"],false);
			foreach(DataRow parentRow in ds.Tables["table"].Rows)
			{
				// Only rows with parentId 0 that have children become dropdown groups; childless
				// top-level rows are left out.
				if(!(parentRow.IsNull("parentId"))&&Convert.ToInt32(parentRow["parentId"])==0)
				{
					DataRow[] childRows = parentRow.GetChildRows(rel);
					if(childRows.Length>0)
					{
						grp = csWebMenu.Groups.Add() ;
						grp.Caption = parentRow["name"].ToString();
						grp.ID = parentRow["pkId"].ToString();
						AddMenuItems(parentRow.GetChildRows(rel),rel,grp);
					}//
				}
			}
		}

		/// <summary>
		/// Recurses once per level. Each row becomes an item, and its children form a nested group,
		/// so the depth follows the data; rows whose parentIds point at each other in a loop would
		/// recurse without end.
		/// </summary>
		public void AddMenuItems(DataRow[] dataRows, DataRelation dataRel, Group webMenuGroup)
		{
			Item itm;
			Group grp;
			String url;
			

			foreach (DataRow currRow in dataRows)
			{
				itm = webMenuGroup.Items.Add() ;
            // An empty or non-numeric bigClassId or pkId makes Convert throw.
            url=link(currRow["mode"].ToString(),Convert.ToInt32(currRow["bigClassId"].ToString()),Convert.ToInt32(currRow["pkId"].ToString()));

			url=url.Replace("target=_self","");
            url=url.Replace("target=_blank","");
			
            // The "no" marker leaves the URL unset, so the item is not a link.
            if(url!="no")
            {
                itm.URL=url;
            }
				
		    
				
				// With a menuPic the icon comes from images/subMenuImage and the caption gets two
				// leading spaces.
				if(currRow["menuPic"].ToString()!="")
				{
				
				itm.IconImage=PathPrefix+@"images/subMenuImage/"+currRow["menuPic"].ToString();
				itm.IconPaddingRight=12;
				itm.Caption="  "+currRow["name"].ToString();
				}else
				{
					
					
					itm.Caption=currRow["name"].ToString();
					
				}
				
				
				DataRow[] childRows = currRow.GetChildRows(dataRel);
					
				if (childRows.Length>0)
				{
					grp = itm.AddGroup() ;

					AddMenuItems(childRows,dataRel,grp);
				}
				else
				{
					// A leaf row with mode "子菜单" has nothing to open, so it is disabled.
					if(currRow["mode"].ToString()=="子菜单")
					{
						itm.Enabled=false;

					}
				}//
			}
		}
	}
}
