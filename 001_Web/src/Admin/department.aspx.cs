/*
 * Admin page for maintaining departments through the DataAccess layer. dg lists the departments,
 * the name box with the ok button adds or renames one, and a grid delete link removes one.
 * editGrade stores the clicked row's key in pkId and either switches the form to update mode or
 * deletes at once; ok_Click then saves a row built from the current table schema. After each
 * change init rebinds the grid and returns the form to add mode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace web.Admin
{
	/// <summary>
	/// department 的摘要说明。
	/// </summary>
	public class department : AdminPageBase
	{
    protected System.Web.UI.WebControls.Button cancel;
    protected System.Web.UI.HtmlControls.HtmlForm grade;
    protected System.Web.UI.WebControls.DataGrid dg;
    protected System.Web.UI.WebControls.TextBox name;
    protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
    protected System.Web.UI.WebControls.Button ok;

		protected void Page_Load(object sender, System.EventArgs e)
		{
      // Response.Redirect ends the request by default, so an account without admin rights never
      // reaches the binding below.
      if (!authorizationAdmin("admin"))
      {
        Response.Redirect("exceedPowers .htm");
      }
      if (!Page.IsPostBack)
      {
        this.init();
      }
    }
    private void init()
    {
      GetData gd = new GetData();
      DataSet ds = new DataSet();
      ds = gd.Department();
      this.dg.DataSource = ds;
      this.dg.DataBind();
      this.ok.Text = "添加";
      this.name.Text = "";
      this.cancel.Enabled = false;
      // pkId 0 marks that no department is selected for update.
      this.pkId = 0;
      //添加删除确认
      foreach (DataGridItem row in this.dg.Items)
      {
        // The department with key 1 gets a disabled delete link instead of a confirm prompt, so it
        // cannot be deleted from here. Every row's search link calls ShowDepartmentSearch on the
        // client with the key, and the trailing return false keeps it from posting back.
        if (Convert.ToInt32(row.Cells[0].Text) != 1)
        {
          // 先添加控件属性, 且要大写带下划线的Attributes属性
          confirm((LinkButton)row.FindControl("LinkButton2"), "你确定要删除“" + ((LinkButton)row.FindControl("LinkButton2")).CommandArgument.ToString() + "”吗？");
        }
        else
        {
          ((LinkButton)row.FindControl("LinkButton2")).Enabled = false;
        }
        //弹出公告栏
        ((LinkButton)row.FindControl("btnDepartmentInfoSearch")).Attributes["onclick"] = "javascript:ShowDepartmentSearch(" + Convert.ToInt32(row.Cells[0].Text) + ");return false;";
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

    protected void ok_Click(object sender, System.EventArgs e)
    {
      if (!checkItem())
      {
        string jsStr = "<script>alert('名称已存在，请重新输入！');</script>";
        Response.Write(jsStr);
        return;
      }
      ModifyData md = new ModifyData();
      GetData gd = new GetData();
      DataSet ds = new DataSet();
      // DepartmentByPkId supplies the table schema for NewRow and, in update mode, the current
      // name for the log; in add mode pkId is 0, and oldName stays empty when no row comes back.
      ds = gd.DepartmentByPkId(pkId);
      DataRow r = ds.Tables["table"].NewRow();
      //保存更新前的名称
      string oldName = ds.Tables["table"].Rows.Count > 0 ? ds.Tables["table"].Rows[0]["name"].ToString() : "";
      r["name"] = name.Text.Trim();
      if (this.ok.Text == "更新")
      {
        r["pkId"] = pkId;
        SetOperationLog("管理部门：更新管理部门", "操作成功", "更新管理部门：" + oldName + "-->" + r["name"].ToString());
      }
      else
      {
        // The add branch passes 0 as the key.
        r["pkId"] = 0;
        SetOperationLog("管理部门：新增管理部门", "操作成功", "新增管理部门：" + r["name"].ToString());
      }
      // The log entry above is written before this save runs.
      md.department(r);
      init();
      // init has already set pkId to 0; it is cleared again after the rebind.
      pkId = 0;
    }
    protected void editGrade(object sender, System.Web.UI.WebControls.DataGridCommandEventArgs e)
    {
      // Cells[0] must hold the numeric department key and Cells[1] its name.
      pkId = Convert.ToInt32(e.Item.Cells[0].Text);
      string name = e.Item.Cells[1].Text;
      switch (e.CommandName)
      {
        case "edit":
          editRow(name);
          break;
        case "del":
          delRow(name);
          break;

      }
    }
    private void delRow(string name)
    {
      try
      {
        // Nothing is deleted without a selected key; any exception from the delete is reported by
        // the catch as a related-data conflict and logged as a failure.
        if (pkId != 0)
        {
          DeleteData ded = new DeleteData();
          ded.Department(pkId);
          SetOperationLog("管理部门：删除管理部门", "操作成功", "删除管理部门：" + name);
        }
      }
      catch
      {
        alert("此项数据已与其它数据相关联不能删除！");
        SetOperationLog("管理部门：删除管理部门", "操作失败", "删除管理部门：" + name+"  [此项数据已与其它数据相关联不能删除]");
      }
      this.init();
    }
    private void editRow(string name)
    {
      this.name.Text = name;
      this.ok.Text = "更新";
      this.cancel.Enabled = true;
    }
    protected void cancel_Click(object sender, System.EventArgs e)
    {
      this.cancel.Enabled = false;
      this.name.Text = "";
      this.ok.Text = "添加";
    }
    private bool checkItem()
    {
      GetData gd = new GetData();
      DataSet ds = new DataSet();
      ds = gd.Department();
      DataView dv = new DataView();
      dv.Table = ds.Tables["table"];
      foreach (DataRowView row in dv)
      {
        // Trimmed names are compared with every department, so update mode also rejects an
        // unchanged name.
        if (row["name"].ToString().Trim() == name.Text.Trim())
        {
          return false;
        }
      }
      return true;
    }
	}




}
