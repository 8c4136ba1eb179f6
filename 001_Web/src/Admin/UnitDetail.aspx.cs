/*
 * Admin page that lists and edits the child entries stored under one unit type in the XML file
 * named by webBase.Config.HMpath, with the type chosen by the Id query parameter. Page_Load maps
 * the path and loads the document through SbwCache.XmlCache, and the parameterless OnInit reads
 * the same file again into a DataSet to fill grid1 and reset the form to add mode. Grid commands
 * go through editUnit to editRow or delRow. ok_Click then adds or renames an entry in xmlDoc,
 * depending on whether ok.Text holds the add or the update caption. Each successful add, rename or
 * delete saves xmlDoc back to the file, after which OnInit rebinds the grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using System.IO;
using System.Xml;
using Common;
namespace web.Admin
{
	/// <summary>
	/// UnitDetail 的摘要说明。
	/// </summary>
	public class UnitDetail : AdminPageBase
	{
    
    /// <summary>
    /// Physical path of the XML file, set in Page_Load on every request before any handler reads or
    /// saves it.
    /// </summary>
    private string xpath;
    /// <summary>
    /// Starts as Id minus one in OnInit; when the file yields a child table it is replaced by the
    /// parent row's unitstype_Id key.
    /// </summary>
    private int uid;
    protected System.Web.UI.HtmlControls.HtmlForm form1;
    protected System.Web.UI.HtmlControls.HtmlTable tab_one;
    protected System.Web.UI.WebControls.Label Label2;
    protected System.Web.UI.WebControls.DataGrid grid1;
    protected System.Web.UI.WebControls.Label Label1;
    protected System.Web.UI.WebControls.TextBox name;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.Button ok;
    protected System.Web.UI.WebControls.Button cancel;
    /// <summary>
    /// Document shared by all handlers; Page_Load replaces it with the SbwCache copy, and the add,
    /// update and delete methods edit it in place and then save it to xpath.
    /// </summary>
    private XmlDocument xmlDoc = new XmlDocument();
    /// <summary>
    /// Virtual path, turned into xpath with Server.MapPath.
    /// </summary>
    private string xmlfile = webBase.Config.HMpath;
    private string Id
    {
      // Reads the Id query parameter on every access; a request without it throws here.
      get
      {
        return Request.QueryString["Id"].ToString();
      }
    }

		protected void Page_Load(object sender, System.EventArgs e)
		{
      authorizationAdmin();
      this.delRubbishFiles();
      //从session变量中取得操作员身份
      xpath = this.Server.MapPath(xmlfile);
      xmlDoc = SbwCache.XmlCache(xpath);
      // The cached document is loaded before this check, so the existence test only decides
      // whether the table is shown or an alert is written.
      if (File.Exists(xpath))
      {
        if (!Page.IsPostBack)
        {
          this.tab_one.Visible = true;
          // Calls the page's own parameterless OnInit, not the ASP.NET OnInit(EventArgs);
          // postbacks skip it and rely on the handlers to rebind.
          this.OnInit();
        }
      }
      else
      {
        this.tab_one.Visible = false;
        Response.Write("<script>alert('edu_unitinfo.xml文件不存在，请检查是否被移除');</script>");
      }
    }
    public void OnInit()
    {
      // Id must be numeric; GetName is passed uid + 1, which is Id itself.
      this.uid = Convert.ToInt32(this.Id) - 1;
      this.Label2.Text = this.GetName(this.uid + 1);
      DataSet ds = new DataSet();
      FileStream fs = new FileStream(xpath, FileMode.Open);
      ds.ReadXml(fs);
      // Response.End stops the request here, so nothing below runs for a file without records.
      if (ds.Tables.Count == 0)
      {
        Response.Write("xml文件内无记录!!!!");
        fs.Close();
        Response.End();
      }
      //绑定数据时，过滤出指定单位id的行，以便显示该单位所含的单位
      DataRow[] rows = null;
      // With nested elements ReadXml puts the types in Tables[0] and their entries in Tables[1],
      // linked by the unitstype_Id column. A type's id attribute is not that key, so the matching
      // parent row is found first, and uid starts at -1 so an unknown Id selects no entries.
      // Example: if the type with id 5 carries unitstype_Id 2, the entries with unitstype_Id=2 are
      // shown.
      if (ds.Tables.Count > 1)
      {
        //按类别id找到其在数据集中的行号
        this.uid = -1;
        foreach (DataRow r in ds.Tables[0].Rows)
        {
          if (r["id"].ToString() == this.Id)
          {
            this.uid = Convert.ToInt32(r["unitstype_Id"]);
            break;
          }
        }
        rows = ds.Tables[1].Select("unitstype_Id=" + this.uid);
      }
      if (rows == null || rows.Length == 0)
      {
        grid1.DataSource = null;
        grid1.DataBind();
        fs.Close();
      }
      else
      {
        DataSet ndata = new DataSet();
        // Merging the selected rows gives a fresh table holding only those rows for the DataView.
        ndata.Merge(rows);
        DataView dv = new DataView(ndata.Tables[0]);
        grid1.DataSource = dv;
        grid1.DataBind();
        fs.Close();
      }
      this.ok.Text = "添加";
      this.name.Text = "";
      this.cancel.Enabled = false;
      // Back to add mode: ok.Text is the flag ok_Click tests, and pkId 0 means no entry is being
      // edited.
      this.pkId = 0;
      //添加删除确认
      foreach (DataGridItem row in this.grid1.Items)
      {
        // 先添加控件属性, 且要大写带下划线的Attributes属性
        confirm((LinkButton)row.FindControl("del"), "你确定要删除“" + ((LinkButton)row.FindControl("del")).CommandArgument.ToString() + "”吗？");
      }
    }
    protected void editUnit(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
      // Cells[0] must hold the entry's numeric id and Cells[1] its name; the id goes into pkId for
      // UpdateXml and delRow.
      this.pkId = Convert.ToInt32(e.Item.Cells[0].Text);
      string name = e.Item.Cells[1].Text;
      switch (e.CommandName)
      {
        case "edit":
          this.editRow(name);
          break;
        case "del":
          this.delRow(name);
          break;
      }
    }
    //编辑
    private void editRow(string name)
    {
      this.name.Text = name;
      this.ok.Text = "更新";
      this.cancel.Enabled = true;
    }
    //删除
    private void delRow(string name)
    {
      try
      {
        // CheckDel returns true only when no news is recorded for the unit, so deletion needs both
        // a selected entry and no news.
        if (pkId != 0 && CheckDel(pkId.ToString()))//校验是否存在该单位下的新闻。如果存在，则无法进行删除操作
        {
          XmlNode root = xmlDoc.SelectSingleNode("config");//将信息转化成结点信息
          // Removes every entry with this name under any type, not only under the current one.
          foreach (XmlNode xn in root.ChildNodes)
          {
            XmlElement xe = (XmlElement)xn;
            foreach (XmlNode x in xe.ChildNodes)
            {
              XmlElement ele = (XmlElement)x;
              if (ele.GetAttribute("name") == name)
              {
                xe.RemoveChild(x);//删除该节点
              }
            }
          }
          xmlDoc.Save(Server.MapPath(xmlfile));//保存至xml
          SetOperationLog("管理单位：删除单位", "操作成功", "删除单位：" + name);//记录删除操作
        }
        else
        {
          alert("此单位下存在相应的新闻内容，无法删除！");
        }
      }
      catch
      {
        // Any exception in the block above, including one from saving the file, is reported as a
        // related-data conflict and logged as a failure.
        alert("此项数据已与其它数据相关联不能删除！");
        SetOperationLog("管理单位：删除单位", "操作失败", "删除单位：" + name + "  [此项数据已与其它数据相关联不能删除]");
      }
      // Rebinding also resets the form to add mode.
      this.OnInit();
    }
    //新增和更新Xml信息
    protected void ok_Click(object sender, System.EventArgs e)
    {
      string name = this.name.Text.Trim();
      // The duplicate check spans the entries of all types and also runs in update mode, so
      // renaming an entry to its current name is rejected.
      if (!checkItem())//校验名称是否已存在，如果存在，那么以对话框形式提示
      {
        string jsStr = "<script>alert('名称已存在，请重新输入！');</script>";
        Response.Write(jsStr);
        return;
      }
      int tId = 0;//初始化类型Id
      // ok.Text persists across postbacks, so it tells whether editRow put the page in update
      // mode.
      if (this.ok.Text == "更新")
      {
        UpdateXml(name, "config");
        SetOperationLog("管理单位类别：更新单位类别", "操作成功", "更新单位类别：" + name);
      }
      else
      {
        // The new id is one past the largest numeric id among all entries of all types; ids that
        // do not parse are skipped. Example: ids 3, 7 and x give tId 7 and a new id 8; with no
        // entries the first id is 1.
        XmlNodeList nodeList = xmlDoc.SelectSingleNode("config").ChildNodes;//获取config节点
        foreach (XmlNode xn in nodeList)
        {
          foreach (XmlNode x in xn.ChildNodes)
          {
            XmlElement ele = (XmlElement)x;
            int cid;
            if (int.TryParse(ele.GetAttribute("id"), out cid) && cid > tId)
            {
              tId = cid;
            }
          }
        }
        AddXml(tId + 1, name, "config");//新增单位类别信息
        SetOperationLog("管理单位类别：新增单位类别", "操作成功", "新增单位类别：" + name);
      }
      this.OnInit();
    }

    private bool checkItem()
    {
      XmlNodeList nodeList = xmlDoc.SelectSingleNode("config").ChildNodes;//获取config节点
      foreach (XmlNode xn in nodeList)
      {
        foreach (XmlNode x in xn.ChildNodes)
        {
          XmlElement ele = (XmlElement)x;
          if (ele.GetAttribute("name") == this.name.Text.Trim())
          {
            return false;
          }
        }
      }
      return true;
    }
    #region 新增或修改xml
    //新增xml方法
    private void AddXml(int id, string Name, string Node)
    {
      // The new school element goes under the type whose id attribute equals the query-string Id;
      // if none matches nothing is added, but the document is still saved.
      XmlNodeList nodeList = xmlDoc.SelectSingleNode(Node).ChildNodes;//获取config节点 
      foreach (XmlNode xn in nodeList)
      {
        XmlElement xe = (XmlElement)xn;
        if (xe.GetAttribute("id") == Id)
        {
          XmlElement xn1 = xmlDoc.CreateElement("school");
          xn1.SetAttribute("id", id.ToString());
          xn1.SetAttribute("name", Name);
          xe.AppendChild(xn1);
          break;
        }
      }
      xmlDoc.Save(Server.MapPath(xmlfile));
    }

    //修改xml方法
    private void UpdateXml(string Name, string Node)
    {
      XmlNodeList nodeList = xmlDoc.SelectSingleNode(Node).ChildNodes;//获取config节点
      foreach (XmlNode xn in nodeList)
      {
        XmlElement xe = (XmlElement)xn;
        foreach (XmlNode x in xe.ChildNodes)
        {
          XmlElement ele = (XmlElement)x;
          // Matches on pkId from the earlier edit command and renames every entry with that id
          // under any type.
          if (ele.GetAttribute("id") == pkId.ToString())
          {
            ele.SetAttribute("name", Name);
          }
        }
      }
      xmlDoc.Save(Server.MapPath(xmlfile));
    }
    #endregion
    #region 名称管理
    //取消按钮的操作方法
    protected void cancel_Click(object sender, System.EventArgs e)
    {
      // Only add mode is restored; pkId keeps its value, and AddXml does not read it.
      this.cancel.Enabled = false;
      this.name.Text = "";
      this.ok.Text = "添加";
    }

    //根据Id查询节点名称
    private string GetName(int Id)
    {
      // Returns the name of the first type whose id matches, or an empty string when none does.
      string name = "";
      XmlNodeList nodeList = xmlDoc.SelectSingleNode("config").ChildNodes;
      foreach (XmlNode xn in nodeList)
      {
        XmlElement xe = (XmlElement)xn;
        if (xe.GetAttribute("id") == Id.ToString())
        {
          name = xe.GetAttribute("name");
          return name;
        }
      }
      return name;
    }
    //检查该节点下是否存在相应的新闻
    private bool CheckDel(string UnitId)
    {
      bool flag = true;
      GetData gd = new GetData();

      DataSet ds = new DataSet();
      //定义查询开始时间
      DateTime dtStart = Convert.ToDateTime("1900-01-01");
      //定义查询结束时间等于当前系统时间
      DateTime dtEnd = System.DateTime.Now;

      //定义查询参数，以此来获取当前单位下的新闻
      int pCount = 0;
      int pageCount = 0;

      // Asks for every news item of the unit from 1900-01-01 up to now, with int.MaxValue rows per
      // page; any page count above zero means news exists and deletion is refused.
      ds = gd.GetUnitsNewsList(1, int.MaxValue, dtStart, dtEnd, UnitId, out pCount, out pageCount);
      if (pageCount > 0)
      {
        return flag = false;
      }
      return flag;
    }

    #endregion
	}
}
