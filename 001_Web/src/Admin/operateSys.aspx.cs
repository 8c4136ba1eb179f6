/*
 * Lists the site's system backup packages and lets an administrator create, restore, delete and
 * edit them. Creating a package writes a privilio.ini description into Images, dumps every
 * database table to XML under images/database, and zips the whole Images tree into Backup under a
 * generated name. It then removes the XML dumps and saves a BackupInfo row. Restoring reads
 * privilio.ini back out of the zip to check its header, clears the files under Images, extracts
 * the permitted entries, and empties and refills the tables listed in resumeTable.xml. Progress is
 * streamed to the browser as flushed script calls on a splash object, and Session carries the
 * package id from editInfo to EditButton_Click.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using DataAccess;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksums;

using SystemFramework;
using web;
using web.Admin;
using Common;
using Upgrade;
using System.Net;
using System.Text;
namespace web.Admin {
  /// <summary>
  /// Admin page; the protected fields are the controls declared in the page markup.
  /// </summary>
  public class operateSys : AdminPageBase {

    protected System.Web.UI.WebControls.HyperLink HyperLink1;
    protected System.Web.UI.WebControls.DropDownList SysDropDownList;
    protected System.Web.UI.HtmlControls.HtmlForm system;
    protected System.Web.UI.WebControls.DataGrid pageGrid;
    protected System.Web.UI.WebControls.TextBox bannerName;
    protected System.Web.UI.WebControls.TextBox InfoTextBox;
    /// <summary>
    /// SysDropDowdList supplies the isSystem level (1–3) written into new packages and is set from
    /// the package when editing.
    /// </summary>
    protected System.Web.UI.WebControls.DropDownList SysDropDowdList;
    protected System.Web.UI.WebControls.Button add;
    protected System.Web.UI.WebControls.Button EditButton;
			

    /// <summary>
    /// authorizationAdmin runs first, and a BackupAssign of 0 redirects away before any data is
    /// bound. The grid is bound only on the first request so postback commands act on the items
    /// restored from view state.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
      authorizationAdmin();
      if (BackupAssign == 0) {
        Response.Redirect("../exceedPowers .htm");
      }
      if (!IsPostBack) {
        init();
      }
    }

    /// <summary>
    /// Binds the backup rows and decorates each grid item. The code reads cell 0 as pkId, 1 as
    /// name, 2 as the InfoLabel template, 3 as updateTime, 4 as size, 6 as zipName and 7 as
    /// isSystem.
    /// </summary>
    private void init() {
      DataSet ds = new DataSet();
      GetData get = new GetData();
      ds = get.BackupInfo();
      DataView dv = new DataView();
      dv.Table = ds.Tables["table"];
      // Only packages whose isSystem is nonzero are shown.
      dv.RowFilter = "isSystem <> 0";
      pageGrid.DataSource = dv;
      pageGrid.DataBind();
      foreach (DataGridItem dgi in this.pageGrid.Items) {
        int isSystem = 0;
        try {
          // Cell text that cannot be parsed counts as 0, which leads to the plain restore
          // confirmation below.
          isSystem = Convert.ToInt32(dgi.Cells[7].Text);
        }
        catch {
          isSystem = 0;
        }
        // This runs before the permission switch at the end of the loop, so Enabled here is the
        // markup state, not the result of the BackupAssign rules.
        if (((LinkButton)dgi.FindControl("dell")).Enabled == true) {
          this.confirm(((LinkButton)dgi.FindControl("dell")), "你确定要删除“" + ((LinkButton)dgi.FindControl("dell")).CommandArgument.ToString() + "”数据备份吗？");
        }
        int sysNumber = 0;
        // Maps the last three characters of sbwVersion() to an edition number. For example, a
        // string ending in 专业版 gives 2, and an unrecognised ending gives 0. Substring throws if
        // the string is shorter than three characters.
        switch (sbwFunctionControle.sbwVersion().Substring(sbwFunctionControle.sbwVersion().Length-3,3)) {
          case "标准版":
            sysNumber = 1;
            break;
          case "专业版":
            sysNumber = 2;
            break;
          case "豪华版":
            sysNumber = 3;
            break;
          default:
            sysNumber = 0;
            break;
        }
        // The edition warning appears only when the package's isSystem is above the installed
        // edition number. For example, isSystem 3 on edition 2 gets the 豪华版 warning, while
        // isSystem 2 on edition 2 gets the plain restore prompt. Values above 3 fall to the plain
        // prompt as well.
        if (isSystem != 0) {
          if (isSystem > sysNumber) {
            if (isSystem == 1) {
              this.confirm(((LinkButton)dgi.FindControl("copyy")), "“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”属于标准版及以上版本所有，您所选模板的预置栏目数可能超过了您购买版本应有的栏目数，请谨慎选用！");
            }
            else if (isSystem == 2) {
              this.confirm(((LinkButton)dgi.FindControl("copyy")), "“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”属于专业版及以上版本所有，您所选模板的预置栏目数可能超过了您购买版本应有的栏目数，请谨慎选用！");
            }
            else if (isSystem == 3) {
              this.confirm(((LinkButton)dgi.FindControl("copyy")), "“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”属于豪华版及以上版本所有，您所选模板的预置栏目数可能超过了您购买版本应有的栏目数，请谨慎选用！");
            }
            else {
              this.confirm(((LinkButton)dgi.FindControl("copyy")), "你确定要恢复“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”数据吗？");
            }
          }
          else {
            this.confirm(((LinkButton)dgi.FindControl("copyy")), "你确定要恢复“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”数据吗？");
          }
        }
        else {
          this.confirm(((LinkButton)dgi.FindControl("copyy")), "你确定要恢复“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”数据吗？");
        }
        // Full texts are copied into tooltips before the cells are shortened. The name is cut to 8
        // characters plus "....", and the timestamp becomes a short date.
        dgi.Cells[1].ToolTip = dgi.Cells[1].Text;
        dgi.Cells[3].ToolTip = dgi.Cells[3].Text;
        if (dgi.Cells[1].Text.Length > 8) {
          dgi.Cells[1].Text = dgi.Cells[1].Text.Substring(0, 8) + "....";
        }
        dgi.Cells[3].Text = (Convert.ToDateTime(dgi.Cells[3].Text.Trim())).ToShortDateString();
        // The remark label is cut to 12 characters plus "....".
        if (((Label)(dgi.Cells[2].FindControl("InfoLabel"))).Text.Length > 12) {
          ((Label)(dgi.Cells[2].FindControl("InfoLabel"))).Text = ((Label)(dgi.Cells[2].FindControl("InfoLabel"))).Text.Substring(0, 12) + "....";
        }
        try {
          // The zip is looked up by zipName in the backup folder two levels above the page. If the
          // file is missing, reading Length throws, and the catch shows 文件不存在 and makes the view
          // link do nothing.
          FileInfo myFile = new FileInfo(this.Server.MapPath("..\\..\\") + "backup\\" + dgi.Cells[6].Text.Trim());
          double len;
          // Integer division happens before the value is stored as a double, so kilobytes are
          // truncated first. For example, 1,572,863 bytes gives 1535, then 1535/1024 =
          // 1.4990234375 M.
          len = myFile.Length / 1024;
          len /= 1024;
          dgi.Cells[4].Text = len.ToString() + "M";
          ((LinkButton)dgi.FindControl("view")).Attributes["onclick"] = "javascript:showInfoZip(" + dgi.Cells[0].Text + ");return false;";
          ((LinkButton)dgi.FindControl("previewTemplate")).Attributes["onclick"] = "javascript:previewTemplate(" + dgi.Cells[0].Text + ");return false;";
          ((LinkButton)dgi.FindControl("AddInfoLinkButton")).Attributes["onclick"] = "javascript:showRemark(" + dgi.Cells[0].Text + ", true);return false;";
        }
        catch {
          dgi.Cells[4].Text = "文件不存在";
          ((LinkButton)dgi.FindControl("view")).Attributes["onclick"] = "javascript:return false;";
        }


        // Only IsEqualAdmin 1 is restricted. BackupAssign 1 disables delete, restore and download,
        // 2 disables delete and download, and 3 disables only download. Any other value leaves the
        // links as bound.
        switch (IsEqualAdmin) {
          case 1: //管理员
            switch (this.BackupAssign) {
              case 1: //预置提示
                ((LinkButton)dgi.FindControl("dell")).Enabled = false;
                ((LinkButton)dgi.FindControl("copyy")).Enabled = false;
                ((HyperLink)dgi.FindControl("downBackup")).Enabled = false;
                ((HyperLink)dgi.FindControl("downBackup")).Text = "无权下载";
                ((HyperLink)dgi.FindControl("downBackup")).NavigateUrl = "";
                break;
              case 2: //未预置提示
                ((LinkButton)dgi.FindControl("dell")).Enabled = false;
                ((HyperLink)dgi.FindControl("downBackup")).Enabled = false;
                ((HyperLink)dgi.FindControl("downBackup")).Text = "无权下载";
                ((HyperLink)dgi.FindControl("downBackup")).NavigateUrl = "";
                break;
              case 3: //十分严格管理
                ((HyperLink)dgi.FindControl("downBackup")).Enabled = false;
                ((HyperLink)dgi.FindControl("downBackup")).Text = "无权下载";
                ((HyperLink)dgi.FindControl("downBackup")).NavigateUrl = "";
                break;
            }
            break;
          default:
            break;
        }
      }
      // Clears the name box after every rebind, so the next add starts empty.
      bannerName.Text = "";
    }

    /// <summary>
    /// The pkId field is set from cell 0 before dispatching. Command names other than del1, copy1
    /// and edit are ignored.
    /// </summary>
    protected void pageGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e) {
      pkId = Convert.ToInt32(e.Item.Cells[0].Text);
      string filename = e.Item.Cells[6].Text.Trim();
      switch (e.CommandName) {
        case "del1": //删除备份数据
          del(pkId);
          break;
        case "copy1": //恢复备份数据
          copy(filename);
          break;
        case "edit":
          editInfo(pkId);
          break;
      }
    }
    /// <summary>
    /// 编辑压缩包信息
    /// </summary>
    /// <param name="pkId"></param>
    private void editInfo(int pkId) {
      // Switches the form into edit mode. The package id is kept in Session because
      // EditButton_Click arrives on a later request.
      des des = new des();
      add.Visible = false;
      EditButton.Visible = true;
      Session["BackUpInfoPkId"] = pkId;
      DataSet ds = new DataSet();
      ds = new GetData().BackupInfoByPkId(pkId);
      // Reads the privilio.ini text from the package's zip and keeps only the encrypted payload
      // from its last line.
      string privilioInfo = this.GetPrivilioInfoByLastLine(getPrivilioInfo(ds.Tables[0].Rows[0]["zipName"].ToString()));
   
      // An empty payload means the marker check in GetPrivilioInfoByLastLine failed. The page then
      // alerts and reloads its own URL via script.
      if (privilioInfo.Equals(string.Empty))
      {
          alert("该数据包已损坏，不能编辑！");
          Response.Write("<script>location='" + HttpUtility.JavaScriptStringEncode(Request.Url.ToString()) + "'</script>");
          return;
      }
      try
      {
          // The decrypted text yields name, info and system in the order setPrivilioInfoFile wrote
          // them. A bad format, or a system value missing from the dropdown, throws and lands in
          // the catch below.
          string[] sysInfo = GetSysInfo(des.Decrypto(privilioInfo));
          bannerName.Text = sysInfo[0];
          InfoTextBox.Text = sysInfo[1];
          SysDropDowdList.SelectedValue    = sysInfo[2];
      }         
      catch
      {
          alert("该数据包已损坏，不能编辑！");
          Response.Write("<script>location='" + HttpUtility.JavaScriptStringEncode(Request.Url.ToString()) + "'</script>");
      }
    }
    /// <summary>
    /// 获取系统备份描述说明
    /// </summary>
    /// <param name="sysString"></param>
    /// <returns></returns>
    private string[] GetSysInfo(string sysString) {
      // Splits "key=value@key=value…" and returns only the values in their original order. For
      // example, "name=A@info=B@system=2" gives ["A","B","2"]. A segment without '=' throws
      // IndexOutOfRangeException. A value containing '=' keeps only the text before it, and a
      // value containing '@' splits into extra elements.
      string s = sysString;
      string[] sa;
      sa = s.Split('@');
      int length = sa.Length;
      string[] attributes = new string[length];
      string[] value = new string[length];
      for (int i = 0; i < sa.Length; i++) {
        string s2 = sa[i];
        string[] sa2;
        sa2 = s2.Split('=');
        attributes[i] = sa2[0];
        value[i] = sa2[1];
      }
      return value;
    }
    /// <summary>
    /// 获取系统备份包加密信息
    /// </summary>
    /// <param name="privilioString"></param>
    /// <returns></returns>
    private string GetPrivilioInfoByLastLine(string privilioString) {
      // Expects the text of privilio.ini with \r already removed. Because the file ends with a
      // newline, the last split element is empty, so sa[length - 2] is the final "privilio=…"
      // line. Text with too few lines makes the indexing throw.
      string s = privilioString;
      string[] sa;
      string privilio = "", privilioInfo = "", privilioValue = "", lastLine = "";
      int length;
      sa = s.Split('\n');
      length = sa.Length;
      lastLine = sa[length - 2];
      privilio = lastLine.Substring(0, 8);

      // Index 9 skips the eight-character key and its '='.
      privilioInfo = lastLine.Substring(9, lastLine.Length - 9);
      // The fifth line is expected to be the unitName line. That depends on the column order of
      // the UnitInfo table when setPrivilioInfoFile wrote the file.
      privilioValue = sa[4].Split('=')[1];

      if (privilioValue == "浙大网络系统模板包") {
        if (privilio == "privilio" && privilioInfo != string.Empty) {
          return privilioInfo;
        }
        else {
          return string.Empty;
        }
      }
      else { 
        return string.Empty;
      }
    }

    /// <summary>
    /// The splash markup is written and flushed first so the browser shows progress during a
    /// restore that can take minutes.
    /// </summary>
    private void copy(string filename) {
      //LoadForm
      Response.Write("<LINK href=\"css/web-snEdit.css\" type=\"text/css\" rel=\"stylesheet\">");
      Response.Write("<div id=progress><OBJECT id=\"splash\" type=\"text/x-scriptlet\" height=\"14\" width=\"14\" data=\"css/splash.html\" VIEWASTEXT></OBJECT></div>");
      Response.Flush();
      Response.Write("<script>splash.prompt('正在进行数据恢复,这需要花费几分钟时间,请稍等...\t');</script>");
      Response.Flush();
      // A package that fails the header check is rejected before any file or table is touched.
      if (checkPrivilioInfoString(getPrivilioInfo(filename))) {
        try {
          // Deletes the files, but not the folders, under Images before extracting, so files
          // absent from the package do not survive.
          string strAtt = this.Server.MapPath("..\\..\\Images");
          delDires(strAtt);
          uncomprocess(filename);
          //    erase tables
          resumeTable();
          delXml();
          // Reloads the site configuration from the restored tables.
          webBase.Config.init(0);
          Response.Write("<script>splash.prompt('数据成功恢复!');</script>");
          Response.Flush();
          progress("");
          progress(1000);
          alert("数据恢复完成!");
          System.Threading.Thread.Sleep(1000);
          closeProgress();
        }
        catch (Exception e) {
          Response.Write("<script>splash.prompt('恢复出错！');</script>");
          Response.Flush();
          progress("");
          progress(1000);
          alert("数据恢复失败!" + e.Message);
        }
      }
      else {
        Response.Write("<script>splash.prompt('警告备份包检测出错！');</script>");
        Response.Flush();
        progress("");
        progress(1000);
        alert("警告备份包检测出错，数据恢复失败!");
      }
    }


    /// <summary>
    /// Deletes the BackupInfo row, then the zip, then the preview folder named after the package.
    /// </summary>
    private void del(int pkId) {
      DataSet ds = new DataSet();
      GetData get = new GetData();
      DeleteData delete = new DeleteData();
      ds = get.BackupInfoByPkId(pkId);
      DataRow dr = ds.Tables["table"].Rows[0];
      string filename = dr["zipName"].ToString();

      try {
        delete.BackupInfo(pkId);
        // The current directory is process-wide state, and the relative ".\\backup" path below is
        // resolved against it.
        System.IO.Directory.SetCurrentDirectory(this.Server.MapPath("..\\..\\"));
        System.IO.File.Delete(".\\backup\\" + filename);
        string backupImagesPath = this.Server.MapPath("..\\..\\Backup\\PreviewTemplate\\") + dr["name"].ToString().Trim();
        DirectoryInfo imagesDir = new DirectoryInfo(backupImagesPath);
        if (imagesDir.Exists) {
          // A failure to remove the preview folder is swallowed, so the delete still counts as
          // done.
          try {
            imagesDir.Delete(true);
          }
          catch (Exception er) {
            string a = er.Message;
          }
        }
        // Rebinds so the deleted package disappears from the grid.
        init();
      }
      catch {
        alert("删除备份文件出错!");
      }
    }

    protected override void OnInit(EventArgs e) {
      //
      // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
      //
      InitializeComponent();
      base.OnInit(e);
    }

    private void InitializeComponent() {

    }

    /// <summary>
    /// The row is created from the schema returned by BackupInfoByPkId and filled from sys in the
    /// order name, info, system. ModifyData.BackupInfo stores it, and the grid is rebound.
    /// </summary>
    private void saveRow(int pkId, string[] sys, string filename) {
      DataSet ds = new DataSet();
      GetData get = new GetData();
      ds = get.BackupInfoByPkId(pkId);
      DataRow dr = ds.Tables["table"].NewRow();
      dr["isSystem"] = sys[2];
      dr["name"] = sys[0];
      dr["pkId"] = pkId;
      dr["zipName"] = filename;
      dr["updateTime"] = System.DateTime.Now;
      dr["remark"] = sys[1];
      ModifyData modify = new ModifyData();
      modify.BackupInfo(dr);
      init();
    }


    /// <summary>
    /// 查询数据库中是否存在当前备份文件
    /// </summary>
    /// <param name="backupName"></param>
    /// <returns></returns>
    private bool isExistingBackupName(string backupName) {
      // Compares the trimmed, lower-cased stored names with the lower-cased candidate, so "Blue"
      // matches an existing "blue ".
      bool isExisting = false;
      GetData get = new GetData();
      DataSet ds = new DataSet();
      ds = get.BackupInfo();
      foreach (DataRow dr in ds.Tables[0].Rows) {
        if (dr["name"].ToString().Trim().ToLower() == backupName.ToLower()) {
          isExisting = true;
          break;
        }
      }

      return isExisting;
    }
    /// <summary>
    /// Validates the name, its uniqueness and the description, in that order, before any output is
    /// written. sysInfo is always laid out as name, info, system, and setPrivilioInfoFile, saveRow
    /// and GetSysInfo all rely on that order.
    /// </summary>
    protected void add_Click(object sender, System.EventArgs e) {
      string[] sysInfo = new string[3];
      if (bannerName.Text.Trim() == "") {
        this.alert("名称不能为空！");
        return;
      }
      if (isExistingBackupName(bannerName.Text.Trim())) {
        this.alert("该备份包已经存在，请重新命名！");
        return;
      }
      if (InfoTextBox.Text.Trim() == "") {
        this.alert("模板说明不能为空！");
        return;
      }
      sysInfo[0] = bannerName.Text.Trim();
      sysInfo[1] = InfoTextBox.Text;
      sysInfo[2] = SysDropDowdList.SelectedValue;
      Response.Write("<LINK href=\"css/web-snEdit.css\" type=\"text/css\" rel=\"stylesheet\">");
      Response.Write("<div id=progress><OBJECT id=\"splash\" type=\"text/x-scriptlet\" height=\"14\" width=\"14\" data=\"css/splash.html\" VIEWASTEXT></OBJECT></div>");
      Response.Flush();
      Response.Write("<script>splash.prompt('正在进行数据备份,这需要花费几分钟时间,请稍等...\t');</script>");
      Response.Flush();
      try {//创建备份文件
        // privilio.ini is written into Images before compress runs, so it is included in the zip.
        setPrivilioInfoFile(sysInfo);
      }
      catch {
        this.alert("创建备份信息失败！");
        return;
      }
      // readXml has already alerted on failure. Nothing is zipped in that case, and privilio.ini
      // plus any XML already written stay in place.
      if (!readXml()) {
        return;
      }
      string filename = compress();
      delXml();
      // Passing 0 as pkId makes saveRow build the row with pkId 0.
      saveRow(0, sysInfo, filename);
      Response.Write("<script>splash.prompt('数据成功备份完成!');</script>");
      Response.Flush();
      progress("");
      progress(1000);
      alert("数据备份成功完成!");
      System.Threading.Thread.Sleep(1000);
      closeProgress();
    }
    /// <summary>
    /// 备份数据库表
    /// </summary>
    /// <returns>数据库是否备份成功</returns>
    private bool readXml() {
      //建立连接到数据库
      System.Data.OleDb.OleDbConnection connection = new System.Data.OleDb.OleDbConnection("PROVIDER=SQLOLEDB;" + ApplicationConfiguration.Dsn);
      try {
        string filename;
        string xmlName = HttpContext.Current.Server.MapPath("..\\..\\images\\database\\");
        if (!Directory.Exists(xmlName)) {
          //如果不存在它，就创建新的文件夹
          Directory.CreateDirectory(xmlName);
        }

        connection.Open();
        // The restriction array filters on TABLE_TYPE "TABLE". ItemArray[2] of each result row is
        // the table name.
        DataTable table = connection.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[4] { null, null, null, "TABLE" });
        for (int i = 0; i < table.Rows.Count; i++) {
          filename = System.Web.HttpContext.Current.Server.MapPath("..\\..\\images\\database\\" + table.Rows[i].ItemArray[2].ToString());
          // Each table is dumped to images/database under its own table name.
          BackUpUtility backup = new BackUpUtility(table.Rows[i].ItemArray[2].ToString(), filename, new SqlConnection(ApplicationConfiguration.Dsn));
          backup.ReadXml();
          progress("正在备份数据库表" + table.Rows[i].ItemArray[2].ToString());
          progress(1);
        }
      }
      catch (Exception) {
        alert("备份数据库出错!");
        return false;
      }
      finally {
        connection.Close();
      }
      return true;
    }
    /// <summary>
    /// 开始压缩文件
    /// </summary>
    private string compress() {
      // The zip is written to Backup under a fresh name from buildZipName. Only that name is
      // returned, and it is stored as zipName.
      string filename = buildZipName();
      string homedir = this.Server.MapPath("..\\..\\Images");
      string zipfilename = this.Server.MapPath("..\\..\\Backup\\") + filename;
      // Setting the current directory to the site root makes ".\\Images" resolve there. The zip
      // entry names keep that relative form.
      System.IO.Directory.SetCurrentDirectory(this.Server.MapPath("..\\..\\"));
      string[] s = new string[2];
      s[0] = ".\\Images";
      s[1] = zipfilename;
      ZipFileMain(s);
      return filename;
    }
    /// <summary>
    /// 删除临时文件
    /// </summary>
    private void delXml() {
      // Removes only the files directly inside Images\database, such as the XML dumps and any
      // restored ones; subfolders are left alone.
      System.IO.Directory.SetCurrentDirectory(this.Server.MapPath("..\\..\\"));
      string[] dir = System.IO.Directory.GetFiles(".\\Images\\database");
      progress(30);
      foreach (string fileNames in dir) {
        string filenamet = fileNames.Replace(this.Server.MapPath("..\\..\\Images"), "");
        filenamet = filenamet.Replace("\\", "/");
        progress("正在删除临时文件:" + filenamet);
        System.IO.File.Delete(fileNames);

      }
    }
    /// <summary>
    /// 删除文件夹下所有文件
    /// </summary>
    /// <param name="DirPath"></param>
    /// <returns></returns>
    private void delDires(string DirPath) {
      // Walks the tree depth-first and deletes files at every level, while every directory,
      // including DirPath, remains.
      delAllFiles(DirPath);
      foreach (string dirs in Directory.GetDirectories(DirPath)) {
        progress(1);
        delAllFiles(dirs);
        delDires(dirs);
      }
    }

    private void delAllFiles(string dir) {
      string[] dirList = Directory.GetFiles(dir);
      foreach (string fileNames in dirList) {
        string filenamet = fileNames.Replace(this.Server.MapPath("..\\..\\Images"), "");
        filenamet = filenamet.Replace("\\", "/");
        progress("正在删除原有文件:" + filenamet);
        File.Delete(fileNames);
      }
    }


    /// <summary>
    /// 解压备份文件到网站目录
    /// </summary>
    /// <param name="filename"></param>
    private void uncomprocess(string filename) {
      // Extracts the zip from Backup with the site root as the output folder, since the entry
      // names start at the Images folder.
      string sqlTableToHis = this.Server.MapPath("..\\..\\Backup\\");
      string homedir = this.Server.MapPath("..\\..\\");
      string[] up = new string[2];
      up[0] = sqlTableToHis + filename;
      up[1] = homedir;
      UnZip(up);
    }

    /// <summary>
    /// 输出进度信息
    /// </summary>
    /// <param name="filesname"></param>
    private void progress(string filesname)
    {
        // Shows a status line through the splash object's show method and flushes it immediately.
        Response.Write("<script>splash.show('" + filesname + "');</script>");
        Response.Flush();

    }


    private void progress(int time) {
      // Passes the number to splash.pbar. The code uses 1 for each step and 1000 when finishing.
      Response.Write("<script>splash.pbar(" + time.ToString() + ");</script>");
      Response.Flush();
    }

    private void closeProgress() {
      // Hides the progress container once the final alert has been shown.
      Response.Write("<script> progress.style.display = \"none\";</script>");
      Response.Flush();
    }
    /// <summary>
    /// 文件压缩
    /// </summary>
    /// <param name="FileToZip"></param>
    /// <param name="ZipedFile"></param>
    /// <param name="CompressionLevel"></param>
    /// <param name="BlockSize"></param>
    public void ZipFile(string FileToZip, string ZipedFile, Int32 CompressionLevel, int BlockSize) {
      if (!System.IO.File.Exists(FileToZip)) {
        throw new System.IO.FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
      }
      FileStream StreamToZip = new FileStream(FileToZip, FileMode.Open, FileAccess.Read);
      FileStream ZipFile = File.Create(ZipedFile);
      ZipOutputStream ZipStream = new ZipOutputStream(ZipFile);
      ZipEntry ZipEntry = new ZipEntry("ZippedFile");
      ZipStream.PutNextEntry(ZipEntry);
      ZipStream.SetLevel(CompressionLevel);
      byte[] buffer = new byte[BlockSize];
      int sizeRead = StreamToZip.Read(buffer, 0, buffer.Length);
      ZipStream.Write(buffer, 0, sizeRead);
      try {
        while (sizeRead < StreamToZip.Length) {
          int sizeReadpart = StreamToZip.Read(buffer, 0, buffer.Length);
          ZipStream.Write(buffer, 0, sizeReadpart);
          sizeRead += sizeReadpart;
        }
      }
      catch (Exception ex) {
        throw ex;
      }
      ZipStream.Finish();
      ZipStream.Close();
      StreamToZip.Close();

    }
    /// <summary>
    /// 备份文件压缩
    /// </summary>
    /// <param name="args"></param>
    public void ZipFileMain(string[] args) {
      // args[0] is the folder to pack and args[1] is the zip path. Files at the top level are
      // added first, then every subfolder recursively. The archive comment is set to
      // "privilio4.0restore", and the compression level is 6.
      string[] filenames = Directory.GetFiles(args[0]);
      Crc32 crc = new Crc32();
      ZipOutputStream s = new ZipOutputStream(File.Create(args[1]));
      s.SetComment("privilio4.0restore");
      s.SetLevel(6);
      s = ZipAllFiles(args[0], s, crc);
      s = getDires(args[0], s, crc);
      s.Finish();
      s.Close();
    }
    /// <summary>
    /// 获取子文件目录
    /// </summary>
    /// <param name="DirPath"></param>
    /// <param name="s"></param>
    /// <param name="crc"></param>
    /// <returns></returns>
    private ZipOutputStream getDires(string DirPath, ZipOutputStream s, Crc32 crc) {
      // Depth-first: each subfolder's own files are added, then its children's.
      foreach (string dirs in Directory.GetDirectories(DirPath)) {
        progress(1);
        this.ZipAllFiles(dirs, s, crc);
        s = getDires(dirs, s, crc);
      }
      return s;
    }
    /// <summary>
    /// 压缩全部文件
    /// </summary>
    /// <param name="dire"></param>
    /// <param name="s"></param>
    /// <param name="crc"></param>
    /// <returns></returns>
    private ZipOutputStream ZipAllFiles(string dire, ZipOutputStream s, ICSharpCode.SharpZipLib.Checksums.Crc32 crc) {
      // Each file is read whole into memory so its CRC and size can be set on the entry before it
      // is written. The shared Crc32 is reset for each file.
      string[] filenames = Directory.GetFiles(dire);
      foreach (string file in filenames) {
        string filename = file.Replace(this.Server.MapPath("..\\..\\Images"), "");
        filename = filename.Replace("\\", "/");
        progress("正在压缩:" + filename);
        FileStream fs = File.OpenRead(file);
        byte[] buffer = new byte[fs.Length];
        fs.Read(buffer, 0, buffer.Length);
        // The entry name is the path exactly as Directory.GetFiles returned it, for example
        // ".\\Images\\a.gif". UnZip and UnZipPreviewBackupTemplate match against that form.
        ZipEntry entry = new ZipEntry(file);
        entry.DateTime = DateTime.Now;
        entry.Size = fs.Length;
        fs.Close();
        crc.Reset();
        crc.Update(buffer);
        entry.Crc = crc.Value;
        s.PutNextEntry(entry);
        s.Write(buffer, 0, buffer.Length);
      }
      return s;
    }
    /// <summary>
    /// 文件解压
    /// </summary>
    /// <param name="args"></param>
    private void UnZip(string[] args) {
      // args[0] is the zip and args[1] is the output root. Entries are processed in archive order.
      ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
      string outPathname = args[1];
      Directory.CreateDirectory(outPathname);
      try {
        ZipEntry theEntry;
        while ((theEntry = s.GetNextEntry()) != null) {
          //系统包只取自 Images 文件夹，恢复时也只写入 Images 文件夹，且不写入服务器脚本文件（同 operate.aspx）
          if (!IsInsideFolder(outPathname, outPathname + "\\" + theEntry.Name) || !IsInsideFolder(Path.Combine(outPathname, "Images"), (args[1] + theEntry.Name).Replace('\\', '/'))
            || !(new Upload().IsValidFileName(theEntry.Name) || theEntry.Name.IndexOf(".css") >= 0 || theEntry.Name.IndexOf(".ascx") >= 0)) {
            continue;
          }
          // Creates the entry's parent folder before the entry itself is handled.
          string directoryName = outPathname + "\\" + Path.GetDirectoryName(theEntry.Name);
          if (!Directory.Exists(directoryName)) {
            Directory.CreateDirectory(directoryName);
          }
          if (theEntry.IsDirectory) {
            directoryName = outPathname + "\\" + theEntry.Name;
            Directory.CreateDirectory(directoryName);
            continue;
          }
          else {
            string fileName = Path.GetFileName(theEntry.Name);
            if (fileName != String.Empty) {
              string newfilename = fileName.Replace(this.Server.MapPath("..\\..\\Images"), "");
              newfilename = newfilename.Replace("\\", "/");
              progress("正在解压文件:" + newfilename);
              double size = theEntry.Size;
              size = size / (1024);
              // File.Create overwrites any existing file at that path.
              FileStream streamWriter = File.Create(args[1] + theEntry.Name);
              try {
                int size2 = 2048;
                byte[] data = new byte[2048];
                // Copies in 2048-byte chunks until Read returns 0, the end of the current entry.
                while (true) {
                  size2 = s.Read(data, 0, data.Length);
                  if (size2 > 0) {
                    streamWriter.Write(data, 0, size2);
                  }
                  else {
                    break;
                  }
                }
                streamWriter.Close();
              }
              catch {
                streamWriter.Close();
                throw;
              }
            }
          }
        }
        s.Close();
      }
      catch {
        s.Close();
        throw;
      }
    }

    /// <summary>
    /// 数据恢复时，还原数据库表
    /// </summary>
    private void resumeTable() {
      // The table list comes from resumeTable.xml in the page's folder, not from the package.
      SqlConnection conn = new SqlConnection(ApplicationConfiguration.Dsn);
      string sPath = this.Server.MapPath("..\\..\\images\\database\\");

      DataSet ds = new DataSet();
      ds.ReadXml(this.Server.MapPath(".\\") + "resumeTable.xml");
      conn.Open();
      int count = ds.Tables["resumeTable"].Rows.Count;
      string[] dataBaseTables = new string[count];
      // Tables are emptied in file order. dataBaseTables is filled from the end, so they are
      // refilled in reverse. For example, A, B, C are deleted as A, B, C and restored as C, B, A.
      foreach (DataRow dr in ds.Tables["resumeTable"].Rows) {
        string tableName = dr["tableName"].ToString().Trim();
        progress("正在删除数据库表" + tableName + "的数据");
        count--;
        dataBaseTables[count] = tableName;
        SqlCommand cmd = new SqlCommand("", conn);
        // The name is bracket-quoted with any ']' doubled, so it is taken as a single identifier.
        cmd.CommandText = "delete from [" + tableName.Replace("]", "]]") + "]";
        cmd.ExecuteNonQuery();
      }
      conn.Close();
      foreach (string dataBaseTable in dataBaseTables) {
        progress("正在恢复数据库表" + dataBaseTable + "的数据");
        progress(1);
        string xmlPath = this.Server.MapPath(".\\upgrade");
        string newPath = this.Server.MapPath("..\\..\\images\\DataBase");
        // UpgradeUtility gets the same connection object after it has been closed, along with the
        // extracted XML folder and the upgrade folder.
        UpgradeUtility upgrde = new UpgradeUtility(dataBaseTable, newPath, xmlPath, conn, webBase.Config.versionId);
        upgrde.resumeTable();
      }
    }

    /// <summary>
    /// 生成备份文件名
    /// </summary>
    /// <returns></returns>
    private string buildZipName() {
      // The name is "privilio" followed by the outputs of RndFilename(20), RndString(5) and
      // FileName("a.ascx").
      string temp = webBase.ConvertString.FileName("a.ascx");
      temp = "privilio" + webBase.ConvertString.RndFilename(20) + webBase.ConvertString.RndString(5) + temp;
      return temp;
    }

    /// <summary>
    /// 远程下载
    /// </summary>
    /// <param name="SaveFileName"></param>
    /// <param name="RemoteFileUrl"></param>
    private void SaveRemoteFile(string SaveFileName, string RemoteFileUrl) {
      // DownloadFile writes the response to SaveFileName and throws on network or file errors.
      WebClient webClient = new WebClient();
      webClient.DownloadFile(RemoteFileUrl, SaveFileName);
    }

    /// <summary>
    /// 生成备份描述说明文档
    /// </summary>
    /// <param name="sysInfo"></param>
    private void setPrivilioInfoFile(string[] sysInfo) {
      StringBuilder privilioSb = new StringBuilder();
      GetData get = new GetData();
      DataSet ds = new DataSet();
      ds = get.UnitInfo();
      // Only the first UnitInfo row is used.
      DataRow dr = ds.Tables["table"].Rows[0];
      string privilioPath = this.Server.MapPath("..\\..\\images\\privilio.ini");
      StreamWriter sw = File.CreateText(privilioPath);
      sw.WriteLine("sn=galvador");
      foreach (DataColumn dc in ds.Tables["table"].Columns) {
        if (dc.ToString().Trim() == "versionId") {
          sw.WriteLine(dc.ToString().Trim() + "=" + dr[dc.ToString().Trim()].ToString());
        }
      }
      foreach (DataColumn dc in ds.Tables["table"].Columns) {
        if (dc.ToString().Trim() != "versionId" && dc.ToString().Trim() != "pkId") {
          if (dc.ToString().Trim() == "unitName") {
            sw.WriteLine(dc.ToString().Trim() + "=浙大网络系统模板包");
          }
          else if (dc.ToString().Trim() == "version") {
            // For example, a dropdown value of "2" writes "version=适用于专业版及以上版本".
            sw.WriteLine(dc.ToString().Trim() + "=适用于" + GetSysName(Convert.ToInt32(sysInfo[2])) + "及以上版本");
          }
          else {
            sw.WriteLine(dc.ToString().Trim() + "=" + dr[dc.ToString().Trim()].ToString());
          }
        }
      }
      sw.WriteLine("创建压缩包名称=" + bannerName.Text.Trim());
      // DateTime.Now is formatted with the current culture.
      sw.WriteLine("压缩包创建时间=" + System.DateTime.Now);
      // The payload "name=…@info=…@system=…" is encrypted with des.Encrypto. GetSysInfo parses it
      // after des.Decrypto.
      privilioSb.Append("name=").Append(sysInfo[0]).Append("@");
      privilioSb.Append("info=").Append(sysInfo[1]).Append("@");
      privilioSb.Append("system=").Append(sysInfo[2]);
      sw.WriteLine("privilio=" + new des().Encrypto(privilioSb.ToString()));
      sw.Close();
    }
    /// <summary>
    /// 获取系统版本名称
    /// </summary>
    /// <param name="sys"></param>
    /// <returns></returns>
    private string GetSysName(int sys) {
      // Maps 1, 2 and 3 to edition names; any other value gives an empty string.
      string sysName = "";
      switch (sys ) {
        case 1:
          sysName = "标准版";
          break;
        case 2:
          sysName = "专业版";
          break;
        case 3:
          sysName = "豪华版";
          break;
      }
      return sysName;
    }

    /// <summary>
    /// 读取备份包中的nsy.ini信息
    /// </summary>
    /// <returns></returns>
    public string getPrivilioInfo(string fileName) {
      // Returns the text of the privilio.ini entry from the named zip in Backup.
      string sqlTableToHis = this.Server.MapPath("..\\..\\Backup\\");
      string homedir = this.Server.MapPath("..\\");
      string[] up = new string[3];
      up[0] = sqlTableToHis + fileName;
      up[1] = homedir;
      up[2] = "privilio.ini";
      return getPrivilioZipInfo(up);
    }
    /// <summary>
    /// Returns the UTF-8 text of the first entry whose file name equals args[2], in any folder.
    /// File.OpenRead runs before the try block, so a missing zip throws to the caller. Later
    /// exceptions are swallowed and return whatever was decoded, which is empty unless the read
    /// finished.
    /// </summary>
    public string getPrivilioZipInfo(string[] args) {
      ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
      string outPathname = Path.GetDirectoryName(args[1]);
      ZipEntry theEntry;
      string a = "";
      try {
        while ((theEntry = s.GetNextEntry()) != null) {
          string directoryName = outPathname + "\\" + Path.GetDirectoryName(theEntry.Name);
          if (!theEntry.IsDirectory) {
            string fileName = Path.GetFileName(theEntry.Name);
            string paths = Path.GetDirectoryName(theEntry.Name);
            if (fileName == args[2]) {
              try {
                int size = 2048;
                byte[] data = new byte[2048];
                MemoryStream info = new MemoryStream();
                while (true) {
                  size = s.Read(data, 0, data.Length);
                  if (size > 0) {
                    info.Write(data, 0, size);
                  }
                  else {
                    break;
                  }
                }
                System.Text.Encoding enc = System.Text.Encoding.UTF8;
                a = enc.GetString(info.ToArray());
                break;
              }
              catch {
                throw;
              }
            }
          }
        }
        s.Close();
      }
      catch {
        s.Close();
      }
      // Removing \0 and \r leaves lines separated only by \n, which is what the parsers split on.
      a = a.Replace("\0", "");
      a = a.Replace("\r", "");
      return a;
    }
    /// <summary>
    /// 将系统备份说明转化为网页显示格式
    /// </summary>
    /// <param name="privilioInfo"></param>
    /// <returns></returns>
    private string webString(string privilioInfo) {
      privilioInfo.Replace("\n", "<br>");
      return privilioInfo;
    }
    /// <summary>
    /// 验证nys.ini文件是否是本资产系统的备份文件
    /// </summary>
    /// <param name="privilioString"></param>
    /// <returns></returns>
    public bool checkPrivilioInfoString(string privilioString) {
      // Accepts the text only if the first line is exactly "sn=galvador" and the second key is
      // versionId. Every line except the last must contain '=', or indexing throws. Fewer than two
      // split parts returns false. For example, "sn=galvador\nversionId=5\n" is accepted.
      string s = privilioString;
      string[] sa;
      sa = s.Split('\n');
      if (sa.Length < 2) {
        return false;
      }
      int length = sa.Length;
      string[] attributes = new string[length];
      string[] value = new string[length];
      for (int i = 0; i < sa.Length - 1; i++) {
        string s2 = sa[i];
        string[] sa2;
        sa2 = s2.Split('=');
        // Leading whitespace is trimmed from keys; values are compared untrimmed.
        attributes[i] = sa2[0].TrimStart();
        value[i] = sa2[1];
      }
      if (attributes[1] == "versionId" && attributes[0] == "sn" && value[0] == "galvador") {
        return true;
      }
      else {
        return false;
      }
    }
    /// <summary>
    /// 生成模板预览
    /// </summary>
    public void getTemplatePreview(string fileName, string backupName) {
      // Extracts into Backup\PreviewTemplate\<backupName>, the same folder del removes.
      string sqlTableToHis = this.Server.MapPath("..\\..\\Backup\\");
      string TemplatePreviewDir = this.Server.MapPath("..\\..\\Backup\\PreviewTemplate\\" + backupName);
      if (!Directory.Exists(TemplatePreviewDir)) {
        Directory.CreateDirectory(TemplatePreviewDir);
      }
      string[] up = new string[3];
      up[0] = sqlTableToHis + fileName;
      up[1] = TemplatePreviewDir;
      up[2] = "PreviewBackupTemplate";
      UnZipPreviewBackupTemplate(up);
    }
    /// <summary>
    /// 解压预置模板预览文件
    /// </summary>
    /// <param name="args"></param>
    public static void UnZipPreviewBackupTemplate(string[] args) {
      // Only entries whose folder contains ".\\Images\\PreviewBackupTemplate" are written, with
      // that prefix removed. For example, ".\\Images\\PreviewBackupTemplate\\css\\a.css" lands at
      // <output>\css\a.css. Exceptions are printed to the console and swallowed, unlike UnZip,
      // which rethrows.
      ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
      string outPathname = args[1];
      Directory.CreateDirectory(outPathname);
      try {
        ZipEntry theEntry;
        string directoryName;
        #region 获取到.Images/previewBackupTemplate文件路径，备份文件夹中。
        const string PREVIEW_PATH_STRING = ".\\Images\\PreviewBackupTemplate";
        #endregion
        while ((theEntry = s.GetNextEntry()) != null) {
          string paths = Path.GetDirectoryName(theEntry.Name);
          if (paths.IndexOf(PREVIEW_PATH_STRING, 0) != -1) {
            paths = paths.Replace(PREVIEW_PATH_STRING, "");
            // The folder, the raw entry path and the final write path must each resolve inside the
            // output folder; otherwise the entry is skipped.
            if (!IsInsideFolder(outPathname, outPathname + "\\" + paths)
                || !IsInsideFolder(outPathname, outPathname + "\\" + theEntry.Name)
                || !IsInsideFolder(outPathname, args[1] + theEntry.Name.Replace(PREVIEW_PATH_STRING, ""))) {
              continue;
            }
            directoryName = outPathname + "\\" + paths;
            if (!Directory.Exists(directoryName)) {
              Directory.CreateDirectory(directoryName);
            }
            if (theEntry.IsDirectory) {
              directoryName = outPathname + "\\" + theEntry.Name;
              Directory.CreateDirectory(directoryName);
              continue;
            }
            else {
              string fileName = Path.GetFileName(theEntry.Name);
              if (fileName != String.Empty) {
                double size = theEntry.Size;
                size = size / (1024);
                FileStream streamWriter = File.Create(args[1] + theEntry.Name.Replace(PREVIEW_PATH_STRING, ""));
                try {
                  int size2 = 2048;
                  byte[] data = new byte[2048];
                  while (true) {
                    size2 = s.Read(data, 0, data.Length);
                    if (size2 > 0) {
                      streamWriter.Write(data, 0, size2);
                    }
                    else {
                      break;
                    }
                  }
                  streamWriter.Close();
                }
                catch {
                  streamWriter.Close();
                  throw;
                }
              }
            }
          }
        }
        s.Close();
      }
      catch (Exception ex) {
        Console.WriteLine("{0}", ex.Message);
        s.Close();
      }
    }
    /// <summary>
    /// Both paths are normalised with GetFullPath, so ".." segments are resolved before the
    /// comparison. A separator is added to the root so that "C:\\site\\Images2\\x" does not match a
    /// root of "C:\\site\\Images". The prefix match ignores case.
    /// </summary>
    private static bool IsInsideFolder(string baseDir, string path) {
      string root = Path.GetFullPath(baseDir);
      if (!root.EndsWith(Path.DirectorySeparatorChar.ToString())) {
        root += Path.DirectorySeparatorChar;
      }
      string full = Path.GetFullPath(path);
      return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
    /// <summary>
    /// Updates only the name and remark of the package whose id editInfo stored in Session;
    /// isSystem is left as it was. Response.End stops the page right after the success alert and
    /// the redirect script.
    /// </summary>
    protected void EditButton_Click(object sender, System.EventArgs e) {
      if (bannerName.Text.Trim().Equals(string.Empty)) {
        alert("模板名称不能为空！");
        return;
      }
      DataSet ds = new DataSet();
      ds = new GetData().BackupInfoByPkId(pkId);
      DataRow dr = ds.Tables["table"].Rows[0];
      dr["name"] = bannerName.Text.Trim();
      dr["pkId"] = Convert.ToInt32(Session["BackUpInfoPkId"]);
      dr["remark"] = InfoTextBox.Text;
      new ModifyData().BackupInfo(dr);
      Response.Write("<script>alert('修改成功!')</script>");
      Response.Write("<script>location='operateSys.aspx'</script>");
      Response.End();
    }
  }
}
