/*
 * Maintains unit categories stored as child elements of a root "config" element in the XML file
 * named by webBase.Config.HMpath. Page_Load resolves the file and loads it through a cache. On
 * first request OnInit binds the file's first table to grid1 and turns each name into a link to
 * UnitDetail.aspx. Grid commands and the add/update button change the in-memory xmlDoc, save it
 * back to the same file, then rebind. The inherited pkId is set by the grid command and read by
 * delRow and UpdateXml.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml;
using webBase;

namespace web.Admin
{
	public class UnitManage : AdminPageBase
	{
		protected System.Web.UI.HtmlControls.HtmlForm grade;
		protected System.Web.UI.HtmlControls.HtmlTable tab_one;
		protected System.Web.UI.WebControls.DataGrid grid1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Button ok;
		protected System.Web.UI.WebControls.Button cancel;

		/// <summary>
		/// Replaced by the cached document in Page_Load; every edit below changes that instance
		/// before it is saved.
		/// </summary>
		private System.Xml.XmlDocument xmlDoc=new XmlDocument();
		private string xmlfile=webBase.Config.HMpath;
		private string xpath;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin();
			delRubbishFiles();
			
			xpath=Server.MapPath(xmlfile);
			if (System.IO.File.Exists(xpath))
			{
				 // Loaded only when the file exists; on the missing-file branch xmlDoc stays an
				 // empty document.
				 xmlDoc=Common.CalderoCache.XmlCache(xpath);
				if(!Page.IsPostBack)
				{
					tab_one.Visible=true;
					OnInit();
				}
			}
			else 
			{
				tab_one.Visible=false;
				Response.Write("<script>alert('edu_unitinfo.xml文件不存在，请检查是否被移除');</script>");
			}
		}

		/// <summary>
		/// A public parameterless method, separate from Page.OnInit(EventArgs); it is called
		/// directly after each change to reset the form to add mode.
		/// </summary>
		public void OnInit()
		{
			DataSet ds=new DataSet();
			FileStream fl=new FileStream(xpath, FileMode.Open);
			// ReadXml infers tables from the XML shape, so with "config" as root each category
			// element becomes a row of Tables[0] with id and name columns.
			ds.ReadXml(fl);
			if(ds.Tables.Count==0) 
			{
				Response.Write("xml文件内无记录!!!!");
				fl.Close();
				// Response.End stops the request here, so the grid is never bound to an empty set.
				Response.End();
			}
			DataView dv=new DataView(ds.Tables[0]);
			grid1.DataSource=dv;
			grid1.DataBind();
			//批量设置grid1.Item
			for (int j=0;j<grid1.Items.Count;j++)
			{
                // Cell 0 holds the id and cell 1 the name; the name becomes a link to the detail
                // page for that id.
                grid1.Items[j].Cells[1].Text = webBase.ConvertString.url(grid1.Items[j].Cells[1].Text, PathPrefix + "admin/UnitDetail.aspx?Id=" + grid1.Items[j].Cells[0].Text, null);
			}
			fl.Close();
			ok.Text="添加";
			name.Text="";
			cancel.Enabled=false;
			pkId=0;
			foreach (DataGridItem i in grid1.Items)
			{
				confirm((LinkButton)i.FindControl("del"),"你确定要删除“"
					+((LinkButton)i.FindControl("del")).CommandArgument.ToString()+"”吗？");
			}
		}
		protected void editUnit(object source,System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Cell 0 of the clicked row must parse as an integer, or Convert.ToInt32 throws.
			pkId= Convert.ToInt32(e.Item.Cells[0].Text);
			switch(e.CommandName)
			{
				case "edit":
					editRow(pkId);
					break;
				case "del":
					delRow(pkId);
					break;
			}
		}
		
		private void editRow(int Id)
		{
			name.Text=GetName(Id);
			ok.Text="更新";
			cancel.Enabled=true;
		}
		private void delRow(int id)
		{
			try
			{
				if(pkId!=0)
				{
					// Deletion goes ahead only when the matching element has no child nodes, that
					// is, the category holds no units.
					if(CheckChildNodes(pkId))
					{
						XmlNode xnl=xmlDoc.SelectSingleNode("config");
						foreach(XmlNode node in xnl.ChildNodes)
						{
							XmlElement xe=(XmlElement)node;
							if(xe.GetAttribute ("id")==id.ToString())
							{
								xnl.RemoveChild(xe);	
								// Only the first element with the matching id is removed; stopping
								// here also ends the enumeration of the collection just changed.
								break;
							}
						}
						xmlDoc.Save(Server.MapPath(xmlfile));
						SetOperationLog("管理单位类别：删除单位类别","操作成功","删除单位类别："+GetName(id));
					}
					else
					{
						alert("此单位类别下包含相关信息，无法删除,请先删除此单位类别下的所有单位！") ;
					}
				}
			}
			catch
				{
					// Any exception from the lookup, removal or save lands here; OnInit still runs
					// afterwards.
					alert("此项数据已与其它数据相关联不能删除！");
					SetOperationLog("管理单位类别：删除单位类别","操作失败","删除单位类别："+GetName(id)+"  [此项数据已与其它数据相关联不能删除]");
				}
			OnInit();
		}

		protected void ok_Click(object sender, System.EventArgs e)
		{
			//从grid1中取得。
			string Name=name.Text.Trim();
			// The new id is the last grid row's id plus one, e.g. rows with ids 1, 2, 5 give 6; at
			// least one row must be in grid1.
			int Id=Convert.ToInt32(grid1.Items[grid1.Items.Count-1].Cells[0].Text);
			if(!checkItem())
			{
				string Errors="<script>alert('名称已存在，请重新输入！');</script>";
				Response.Write(Errors);
				return;
			}
			// The button caption doubles as the mode flag: editRow sets "更新", while OnInit and
			// cancel_Click restore "添加".
			if(ok.Text=="更新")
			{
				UpdateXml(Name,"config");
				SetOperationLog("管理单位类别：更新单位类别","操作成功","更新单位类别："+Name);
			}
			else
			{
				AddXml(Id+1,Name,"config","unitstype");
				SetOperationLog("管理单位类别：新增单位类别","操作成功","新增单位类别："+Name);
			}
			OnInit();
		}
		/// <summary>
		/// Rereads the file from disk, not xmlDoc, and compares trimmed names exactly and
		/// case-sensitively against every row.
		/// </summary>
		private bool checkItem()
		{
			DataSet ds=new DataSet();
			FileStream fl=new FileStream(xpath, FileMode.Open);
			ds.ReadXml(fl);
			DataView dv=new DataView(ds.Tables[0]);
			fl.Close ();
			foreach(DataRowView row in dv)
			{
				if(row["name"].ToString().Trim()==name.Text.Trim())
				{
					return false;
				}
			}
			return true;
		}
		private void AddXml(int Id,string Name,string Node,string ChildNode)
		{
			XmlNode xnl=xmlDoc.SelectSingleNode(Node);
			XmlElement xe1=xmlDoc.CreateElement(ChildNode);
			xe1.SetAttribute ("id",Id.ToString());
			xe1.SetAttribute("name", Name);
			xnl.AppendChild(xe1);
			xmlDoc.Save(Server.MapPath(xmlfile));
		}
		private void UpdateXml(string Name,string Node)
		{
			// Every element whose id equals pkId is renamed.
			XmlNodeList xnl=xmlDoc.SelectSingleNode(Node).ChildNodes;
			foreach(XmlNode node in xnl)
			{
				XmlElement xe=(XmlElement)node;
				if(xe.GetAttribute ("id")==pkId.ToString())
				{
					xe.SetAttribute("name",Name);
				}
			}
			xmlDoc.Save(Server.MapPath(xmlfile));
		}
		private bool CheckChildNodes(int Id)
		{
			XmlNodeList xnl=xmlDoc.SelectSingleNode("config").ChildNodes;
			foreach(XmlNode node in xnl)
			{
				XmlElement xe=(XmlElement)node;
				if((xe.GetAttribute ("id")==Id.ToString())&&(xe.ChildNodes.Count==0)) 
				{ 
					return true;}
			}
			return false;
		}

		protected void cancel_Click(object sender, System.EventArgs e)
		{
			cancel.Enabled=false;
			name.Text="";
			ok.Text="添加";
		}

		/// <summary>
		/// Returns an empty string when no element has the id.
		/// </summary>
		private string GetName(int Id)
		{
			string Result="";
			XmlNodeList xnl=xmlDoc.SelectSingleNode("config").ChildNodes;
			foreach(XmlNode node in xnl)
			{
				XmlElement xe=(XmlElement)node;
				if(xe.GetAttribute("id") ==Id.ToString())
				{
					Result=xe.GetAttribute("name") ;
					return Result;
				}
			}
			return Result;
		}
	}
}
