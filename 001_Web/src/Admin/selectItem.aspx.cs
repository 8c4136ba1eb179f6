/*
 * Lets an admin choose which big classes appear as child menu items under the menu given by the
 * first query-string value. d_b1 lists big classes, optionally limited to the template picked in
 * ddlTemplate, and d_b2 lists the menu's current children keyed by bigClassId. On save the chosen
 * names and ids arrive as comma-separated strings in the hidden fields d_name and d_value. save
 * deletes children that are no longer chosen, inserts new ones built from the parent menu's row,
 * and then calls a function in the parent window.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;
using DataAccess;

namespace web.Admin
{
	/// <summary>
	/// selectItem 的摘要说明。
	/// </summary>
	public class selectItem : AdminPageBase
	{
    protected System.Web.UI.HtmlControls.HtmlForm myform;
    protected System.Web.UI.WebControls.DropDownList ddlTemplate;
    protected System.Web.UI.WebControls.ListBox d_b1;
    protected System.Web.UI.WebControls.ListBox d_b2;
    protected System.Web.UI.WebControls.Button btnSave;
    protected System.Web.UI.HtmlControls.HtmlInputHidden d_name;
    protected System.Web.UI.HtmlControls.HtmlInputHidden d_value;
    protected System.Web.UI.ScriptManager ScriptManager1;
		protected void Page_Load(object sender, System.EventArgs e)
		{
      if (!Page.IsPostBack)
      {
        GetData gd = new GetData();
        DataSet ds = gd.Template();
        DataView dv = new DataView();
        dv.Table = ds.Tables["table"];
        dv = sbwFunctionControle.itemControle(dv);
        dv = SystemFramework.CustomizeFunctionControle.ItemControle(dv);
        this.ddlTemplate.DataSource = ds;
        this.ddlTemplate.DataBind();
        // Value 0 stands for all templates; InitDB1 applies no template filter for it.
        this.ddlTemplate.Items.Insert(0, new ListItem("全部栏目", "0"));
        InitDB1();
        initSelect();
      }
    }
    /// <summary>
    /// 初始化左边栏目列表
    /// </summary>
    private void InitDB1()
    {
      GetData gd = new GetData();
      DataSet ds = gd.BigClass();
      DataView dv = new DataView();
      dv.Table = ds.Tables["table"];
      // Sorted by name and limited to one template unless the 0 entry is selected.
      dv.Sort = "name";
      if (ddlTemplate.SelectedValue != "0")
      {
        dv.RowFilter = "templateId=" + ddlTemplate.SelectedValue;
      }
      this.d_b1.DataSource = dv;
      this.d_b1.DataTextField = "name";
      this.d_b1.DataValueField = "pkId";
      this.d_b1.DataBind();
    }
    /// <summary>
    /// 初始化选择栏目
    /// </summary>
    private void initSelect()
    {
      DataSet ds = new DataSet();
      DataView dv = new DataView();
      GetData gd = new GetData();
      ds = new DataSet();
      // d_b2's values are bigClassId, the same key d_b1 uses as pkId, so both lists share one id
      // space.
      ds = gd.MenuByParentId(parentId, 1000000);
      dv = new DataView();
      dv.Table = ds.Tables["table"];
      this.d_b2.DataSource = dv;
      this.d_b2.DataTextField = "name";
      this.d_b2.DataValueField = "bigClassId";
      this.d_b2.DataBind();
    }
    private int parentId
    {
      get
      {
        // Uses the first query-string value whatever its key; a missing or non-numeric value
        // throws.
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
    /// <summary>
    /// 切换栏目
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ddlTemplate_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Only the left list is rebuilt; d_b2 is left as it is.
      InitDB1();
    }
    /// <summary>
    /// 保存修改的菜单项
    /// </summary>
    protected void btnSave_Click(object sender, System.EventArgs e)
    {
      save();
    }
    /// <summary>
    /// 用ajax通讯保存数据
    /// </summary>
    private void save()
    {
      DataSet ds = new DataSet();
      DataView dv = new DataView();
      GetData gd = new GetData();
      ds = gd.MenuByParentId(parentId, 1000000);
      dv.Table = ds.Tables["table"];
      DeleteData dd = new DeleteData();
      ModifyData md = new ModifyData();

      Regex reg = new Regex(",");
      // name and bigClassId are parallel: name[j] is paired with bigClassId[j] by position, so
      // both hidden fields must list the same items in the same order.
      string[] name = reg.Split(d_name.Value);
      string[] bigClassId = reg.Split(d_value.Value);
      int count = bigClassId.Length;
      // Splitting an empty string yields one empty element, so an empty d_value means nothing is
      // chosen and every existing child is deleted below.
      if (bigClassId[0] == "")
      {
        count = 0;
      }
      // First pass: delete the existing children whose bigClassId is not posted. Example: with
      // children 3 and 5 and a posted list of 5,8, child 3 is deleted.
      foreach (DataRowView drv in dv)
      {
        bool flag = false;
        for (int i = 0; i < count; i++)
        {
          if (drv["bigClassId"].ToString() == bigClassId[i])
          {
            flag = true;
            break;
          }
        }
        if (flag == false)
        {
          dd.Menu(parentId, Convert.ToInt32(drv["bigClassId"].ToString()));
        }
      }
      // Second pass: insert posted ids that are not among the children read before the deletes; in
      // the example only 8 is inserted, and 5 stays as it is.
      for (int j = 0; j < count; j++)
      {
        bool flag = false;
        foreach (DataRowView drv in dv)
        {
          if (drv["bigClassId"].ToString() == bigClassId[j])
          {
            flag = true;
            break;
          }
        }
        if (flag == false)
        {
          insert(Convert.ToInt32(bigClassId[j]), name[j]);
        }
      }
      // Calls success on the parent window, passing the menu id.
      Response.Write("<script>parent.success('" + parentId + "');</script>");
    }
    /// <summary>
    /// 插入菜单项
    /// </summary>
    /// <param name="bigClassId"></param>
    /// <param name="name"></param>
    private void insert(int bigClassId, string name)
    {
      ModifyData md = new ModifyData();
      GetData gd1 = new GetData();
      GetData gd2 = new GetData();
      DataSet ds = new DataSet();
      // The parent menu's own row is reused as the template, so that row must exist or Rows[0]
      // throws; columns not set below keep the parent's values.
      ds = gd1.MenuByPkId(parentId, 10000000);
      DataRow r = ds.Tables["table"].Rows[0];
      ds = gd2.BigClassByPkId(bigClassId);
      r["parentId"] = parentId;
      r["name"] = name;
      r["remark"] = name;
      r["modeId"] = 4;
      r["ordering"] = 0;
      r["gradeId"] = 1;
      // pkId 0 is the key passed for a new menu item; the other fixed values are written as given.
      r["pkId"] = 0;
      r["bigClassId"] = bigClassId;
      r["itemId"] = "noSelected";
      r["gate"] = 0;
      r["recorderNum"] = 7;
      r["menuPic"] = "";
      r["layoutTemplateId"] = 0;
      r["adminId"] = AdminId;
      r["userIntercept"] = 0;
      r["interceptNums"] = 10;
      md.Menu(r);
    }

	}
}
