/*
 * Confirms and saves the current page design as an art design record. Query-string values are read
 * by position: menu id, save mode, parent id and two comma-separated value lists. The first load
 * only shows a confirmation text picked by the save mode. On OK, updateDow maps each listed field
 * name to the value at the same position. The row is then passed to ModifyData.artDesign with the
 * parent id and save mode, and the menu's art-design flag is set to 0.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DataAccess;
using webBase;


namespace web.Admin
{
	public class itemSave : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Label info;
		protected System.Web.UI.WebControls.Button ok;

		protected void Page_Load( object sender, EventArgs e )
		{
			// 在此处放置用户代码以初始化页面
			if( !IsPostBack )
			{
				init( );
			}
		}

		private void init()
		{
			switch( saveMode )
			{
				case 0:
					info.Text = "你真的要保存到当前栏吗？？？";
					break;
				case -1:
					info.Text = "你真的要保存到本网页全部栏吗？？？";
					break;
				case -2:
					info.Text = "你真的要保存到本网站全部栏吗？？？";
					break;
				default:
					int itemNum = GetItemNum(parentId);
					// A positive mode up to the layout's column count means a column of this page;
					// a larger one is shown halved as a site column. Example: with 4 columns, mode
					// 3 gives page column 3 and mode 6 gives site column 3.
					if(itemNum-saveMode>=0)
						info.Text = "你真的要保存到本网页第" + saveMode + "栏吗？？？";
					else
						info.Text = "你真的要保存到本网站第" + saveMode/2 + "栏吗？？？";
					break;
			}
		}
		#region Web 窗体设计器生成的代码
		protected override void OnInit( EventArgs e )
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent( );
			base.OnInit( e );
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent( )
		{

		}
		#endregion

		protected void ok_Click( object sender, EventArgs e )
		{
			try
			{
				ModifyData modify = new ModifyData();
				// Id 0 gives a fresh row built from the columns the lookup returns.
				DataRow row=GetRow(0);
				row=updateDow(row);
				row["pkId"]=1;
				row["menuId"]=menuId;
				modify.artDesign(row,this.parentId,this.saveMode);
				//修改artDesign为0
				modify=new ModifyData();
				modify.UpdateMenuArtDesign(this.menuId, 0);
				//上传的自定义美工图片随美工保存，不再作为垃圾文件删除
				RubbishFileNames = "";
				alert("保存成功！");
				close();
			}
			catch
			{
				// Any exception while reading the query string, mapping values or saving ends
				// here, including a value list shorter than its name list.
				alert("保存失败！");
			}
		}

		//从页面获得的数据添加到Row的对象中
		protected DataRow updateDow(DataRow row)
		{
			Regex regex=new Regex(",");
			string[] varNameList=regex.Split(this.imageVar);
			string[] varNameList1=regex.Split(this.var);
			string[] content=regex.Split(this.dataString);
			string[] content1=regex.Split(this.data1String);
			// Names and values are paired by index, so the client must send values in the same
			// order as imageVar; the text undefined means no value was sent.
			for(int i=0;i<varNameList.Length;i++)
			{		
				if(content[i]!="undefined")
				{
					row[varNameList[i]+"imageVar"]=content[i];
				}
				else
				{
					// An empty string is tried first; if the column does not accept it, 0 is
					// written instead.
					try{row[varNameList[i]+"imageVar"]="";}
					catch{row[varNameList[i]+"imageVar"]=0;}
				}
			}
			for(int i=0;i<varNameList1.Length;i++)
			{
				if(varNameList1[i]=="centerTopBackHeight"&&content1[i]=="")
				{
					// An empty header height falls back to 24 even when a value was sent.
					content1[i]="24";
				}
				if(content1[i]!="undefined")
				{
					row[varNameList1[i]]=content1[i];
				}
				else
				{
					try
					{
						// Only the vertical alignments and the header height get defaults; for any
						// other name the text undefined itself is written, with 0 as the fallback
						// if the column rejects it.
						switch(varNameList1[i])
						{				
							case "":
								content1[i]="";break;
							case "leftVert":
							case "rightVert":
							content1[i]="middle";break;
							case "centerTopBackHeight":
							content1[i]="24";break;
						}
						row[varNameList1[i]]=content1[i];
					}
					catch{row[varNameList1[i]]=0;}
				}
			}
			// name is the last entry of var, so the loop has already set it before it is trimmed
			// here.
			row["name"]=row["name"].ToString().Trim();
			return row;
		}

		protected DataRow GetRow(int pkId)
		{
			DataSet set=new DataSet();
			GetData get=new GetData();
			set=get.ArtDesignByPkId(pkId);
			DataRow row;
			if(pkId==0)
			{
				row=set.Tables["table"].NewRow();
			}
			else
			{
				row=set.Tables["table"].Rows[0];
			}
			return row;
		}

		private int GetItemNum(int menuId)
		{
			DataSet dataSet=new DataSet();
			GetData getData=new GetData();
			dataSet=getData.LayoutTemplateByMenuId(menuId);
			int itemNum=0;
			// A menu without a layout template counts as 0 columns.
			if(dataSet.Tables["table"].Rows.Count!=0)
			{
				itemNum=Convert.ToInt32(dataSet.Tables["table"].Rows[0]["itemNum"].ToString());
			}
			return itemNum;
		}

		private int menuId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[0].ToString());
			}
		}
		private int saveMode
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[1].ToString());
			}
		}
		protected int parentId
		{
			get
			{
				return Convert.ToInt32(Request.QueryString[2].ToString());
			}
		}
		protected string dataString
		{
			get
			{
				return Request.QueryString[3].ToString();
			}
		}
		protected string data1String
		{
			get
			{
				return Request.QueryString[4].ToString();
			}
		}
		protected string imageVar="leftTopFront,centerTopFront,centerTopBack,rightTopFront,leftMiddleFront,leftMiddleBack,item,centerMiddleBack,rightMiddleFront,rightMiddleBack,leftBottomFront,centerBottomFront,centerBottomBack,rightBottomFront,new,hot,top,topMoreInfo,bottomMoreInfo";
		protected string var="centerTopFrontWidth,centerTopFrontHeight,centerTopFrontLink,leftVert,leftMiddleFrontWidth,leftMiddleFrontHeight,leftMiddleFrontLink,rightVert,rightMiddleFrontWidth,rightMiddleFrontHeight,rightMiddleFrontLink,fontPosition,color,size,space,font,bold,italic,topColor,middleColor,bottomColor,border,cellPad,cellSpace,brdrColor,centerTopBackHeight,middleTableBorderColor,middleTableBorderShow,releaseDateVar,releaseDepartmentVar,click,showTopMoreInfo,showBottomMoreInfo,name";

	}
}
