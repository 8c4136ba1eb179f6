/*
 * Manages site backup packages, which are zip archives in the Backup folder that each carry a
 * privilio.ini text header. Page_Load checks admin rights, the serial state and BackupAssign, and
 * init binds the package list and wires each row's buttons. A new backup writes the header into
 * Images (setPrivilioInfoFile), dumps every database table into Images\DataBase (readXml), zips
 * the result (compress), clears the dumps (delXml) and records a row (saveRow). A restore checks
 * the header, clears Images, extracts the archive (UnZip), rebuilds the tables (resumeTable) and
 * clears the dumps again. Long operations stream script calls to a splash object through
 * Response.Flush, and several helpers set the process current directory to the site root because
 * they use relative paths.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using webBase;
using ICSharpCode.SharpZipLib.Zip;
using System.Net;
using System.Data.OleDb;
using DataAccess;
using DataAccess.Model;
using Microsoft.Win32;
using System.Threading;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Drawing;
using Upgrade;
using ICSharpCode.SharpZipLib.Checksums;
using SystemFramework;
using Common;
using web.User;

namespace web.Admin
{
	/// <summary>
	/// operate 的摘要说明。
	/// </summary>
	public class operate : AdminPageBase
	{

		/// <summary>
		/// Runs its checks in a fixed order: admin authorization, standalone serial state, serial
		/// validity, backup permission, then first-request setup. Writing an alert or a redirect
		/// script does not end the request, so later checks and init still run after such a message
		/// is written.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			authorizationAdmin();

			//standAlone
			switch (this.CheckStandAlone()) 
			{
				// Only the error state sends the browser back to login. The notEqual state only
				// warns and lets the page continue.
				case PageBase.StatusOfCheckingStandAlone.error:
					this.alert("系统检测到您现在所使用的序列号为非法序列号，\\r\\n系统无法登录，请联系主站管理员更换！");
					Response.Write("<script>location='../login.aspx'</script>");
					break;
				case PageBase.StatusOfCheckingStandAlone.notEqual:
					this.alert("系统检测到您现在所使用的序列号和已注册序列号不一致。\\r\\n请到使用单位基本信息进行修改！");
					break;
				case PageBase.StatusOfCheckingStandAlone.normal:
					break;
			}
			
			//检查序列号使用权
			try
			{				
				// An empty AdminName is treated as not logged in and gets the no-permission
				// message and a script redirect.
				string aa = this.AdminName;
				if(aa != "")
				{

					// Return values -5 and 1 let the page continue. Any other value sends the
					// browser to login, and -2 also shows an expiry message first.
					int standalone = sbwFunctionControle.validateCopyright();
					if(standalone != -5 && standalone != 1)
					{
						System.DateTime dt = sbwFunctionControle.GetSerialTime();

						// Whole days since the serial date; the message shows curDiff + 1. For
						// example, a serial date D checked on D+3 reports 4 days expired and gives
						// D+10 as the date the home page stops working.
						TimeSpan sp1 = DateTime.Now - dt;
						int curDiff = sp1.Days;
						TimeSpan sp = new TimeSpan(10,0,0,0,0);
						DateTime newDateTime = dt + sp;

						if(standalone == -2)
						{
							this.alert("序列号已过期，在过期10天以后将无法访问主页，请与浙大网络联系！\\n\\r过期日期：" + dt.ToString("yyyy-MM-dd") +"\\n\\r主页无法访问日期：" + newDateTime.ToString("yyyy-MM-dd") + "\\n\\r已过期天数："+ Convert.ToString(curDiff + 1) + "天");
							Response.Write("<script>location='../login.aspx'</script>");
							Response.Flush();
						}
						else
						{
							Response.Write("<script>location='../login.aspx'</script>");
							Response.Flush();
						}
					}
				}
				else
				{
					//指定无权限
					this.alert("对不起，您没有权限管理或还没有登录！");
					Response.Write("<script>location='../login.aspx'</script>");
					Response.Flush();
				}
			}
			catch
			{
				// Any exception raised by the serial checks above ends up here and writes a
				// redirect script relative to the current folder.
				Response.Write("<script>location='login.aspx'</script>");
				Response.Flush();
			}
			

			// A BackupAssign of 0 means no backup access at all. Response.Redirect with one
			// argument ends the response here, so init never runs for such users.
			if(BackupAssign == 0)
			{
				Response.Redirect(@"../exceedPowers .htm");
			}
			// The grid is bound only on the first request, because on postback its rows are
			// restored from view state for the command handlers. The onClick hook passes
			// Config.buildByAsp, whose bool renders as True or False in the script.
			if (!this.IsPostBack)
			{
				init();
				// 添加时如果是以后台生成的话，就验证名称
				this.add.Attributes["onClick"] += "return checkBackupType('" + Config.buildByAsp + "');";
			}
		}
       /// <summary>
       /// 获取序列号版本
       /// </summary>
       /// <returns></returns>
		private int GetSbwVersion()
		{
			// Falls back to 0 whenever the code string is too short or the chosen character is not
			// a digit, since any exception is caught below.
			int version = 0;

			try
			{
				string funCodes;
				string oemCode;

				funCodes = sbwFunctionControle.funControlCode();
				// The character at index 31 equal to "1" forces edition 3. Otherwise the character
				// at index 36 (offset 4 within the five characters taken from index 32) maps 0, 1
				// and 2 to editions 1, 2 and 3, and any other digit leaves 0.
				oemCode = funCodes.Substring(31,1);

				if(oemCode == "1")
				{
					version = 3;
				}
				else
				{
					oemCode = funCodes.Substring(32,5);
					switch(Convert.ToInt32(oemCode.Substring(4,1)))
					{
						case 0:
							version = 1;
							break;
						case 1:
							version = 2;
							break;
						case 2:
							version = 3;
							break;
						default:
							break;
					}
				}
			}
			catch
			{
				version = 0;
			}

			return version;
		}
       /// <summary>
       /// 根据压缩文件名和版本判断该压缩包属于哪个版本
       /// </summary>
       /// <param name="zipname">压缩文件名</param>
       /// <returns></returns>
		private int GetPrivilioVersion(string zipname)
		{
			// Reads the package header and maps the edition label returned by
			// GetDataPackageVersion onto the same 1–3 scale as GetSbwVersion, so the two values
			// can be compared. An unreadable package, "error" or an unknown label gives 0.
			string  versionStr = String.Empty;
			try
			{
				 versionStr = GetDataPackageVersion(getPrivilioInfo(zipname));
			}
			catch{}
			
			int version = 0;
			switch(versionStr)
			{
				case "标准版":
					version = 1;
					break;
				case "专业版":
					version = 2;
					break;
				case "豪华版":
					version = 3;
					break;
				default:
					break;
			}
			return version;
		}
       /// <summary>
       /// 初始化备份信息
       /// </summary>
		protected void init()
		{
			// Binds the grid from the table named "table" and then post-processes every row. The
			// cell indexes used below are positional and must match the grid columns in the
			// markup: 0 is the row id, 1 the name, 3 the date, 4 the size, 5 the backup type, 6
			// the zip file name, 7 the system package edition and 10 the type passed to copy.
			DataSet BackupInfo_ds = new DataSet();
			GetData getdata = new GetData();
			BackupInfo_ds = getdata.BackupInfo();
			DataView dv_pageInfo = new DataView();
			dv_pageInfo.Table = BackupInfo_ds.Tables["table"] ;
			this.pageGrid.DataSource = dv_pageInfo;
			this.pageGrid.DataBind();
			
			//计算大小，设置删除按键的click
			int Copyi;					//标准版还是专业版还是豪华版
			int sbwVersion;				//序列号是那种版本
			int privilioVersion;				//数据包是哪种版本
			int systemType;
			FileInfo finfo;
			double len;

			int i;
		
			// Each row's cell text is read before being shortened, because later code such as
			// ItemCommand and checkNotInListZip reads cells 0, 6, 7 and 10 from the same items.
			foreach (DataGridItem dgi in this.pageGrid.Items)
			{
				Copyi = 0;
				try
				{
					// An empty or non-numeric cell 7 gives 0, which marks the row as an ordinary
					// backup rather than a system template package.
					Copyi = Convert.ToInt32(dgi.Cells[7].Text);
				}
				catch
				{
					Copyi=0;
				}
				if (Copyi != 0)
				{
					// The row with id 1 and any row named as the initialization package keep their
					// delete button disabled. Every system package row also loses the edit button.
					if (dgi.Cells[0].Text == "1" || dgi.Cells[1].Text.Trim() == "初始化")
					{
						((LinkButton)dgi.FindControl("dell")).Enabled = false;
					}
					((LinkButton)dgi.FindControl("EditLinkButton")).Enabled = false;
					// A confirm prompt is attached only while delete is still enabled, so disabled
					// rows get no prompt.
					if (((LinkButton)dgi.FindControl("dell")).Enabled)
					{
						this.confirm((LinkButton)dgi.FindControl("dell"), "“" + ((LinkButton)dgi.FindControl("dell")).CommandArgument.ToString() + "”是系统模板包，你确定要删除吗？");
					}
				}
				else
				{
					if (((LinkButton)dgi.FindControl("dell")).Enabled)
					{
						this.confirm((LinkButton)dgi.FindControl("dell"), "你确定要删除“" + ((LinkButton)dgi.FindControl("dell")).CommandArgument.ToString() + "”数据备份吗？");
					}
				}

				// The serial edition is recomputed for every row. The header edition opens the zip
				// named in cell 6 on each call.
				sbwVersion = GetSbwVersion();
				privilioVersion = GetPrivilioVersion(dgi.Cells[6].Text);

				if (Copyi != 0)
				{
					// Editions 1 to 3 that exceed the serial edition get a warning confirm on the
					// restore button instead of the checkLastBackup hook. For example, Copyi 2
					// with sbwVersion 1 shows the second warning, while Copyi 2 with sbwVersion 2
					// takes the else branch below.
					if  (Copyi > sbwVersion)
					{
						switch(Copyi)
						{
							case 1:
								this.confirm((LinkButton)dgi.FindControl("copyy"), "“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”属于标准版及以上版本所有，您所选模板的预置栏目数可能超过了您购买版本应有的栏目数，\\r\\n恢复后，您无法对标准版特有栏目进行栏目和数据的维护！");
								break;
							case 2:
								this.confirm((LinkButton)dgi.FindControl("copyy"), "“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”属于专业版及以上版本所有，您所选模板的预置栏目数可能超过了您购买版本应有的栏目数，\\r\\n恢复后，您无法对专业版特有栏目进行栏目和数据的维护！");
								break;
							case 3:
								this.confirm((LinkButton)dgi.FindControl("copyy"), "“" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString() + "”属于豪华版及以上版本所有，您所选模板的预置栏目数可能超过了您购买版本应有的栏目数，\\r\\n恢复后，您无法对豪华版特有栏目进行栏目和数据的维护！");
								break;
							default:
								// Cell 10 has &nbsp; removed and, if nothing is left, is treated
								// as 1; otherwise its trimmed text must parse as an int or init
								// throws.
								systemType = dgi.Cells[10].Text.Replace("&nbsp;",string.Empty).Trim() != string.Empty ? Convert.ToInt32(dgi.Cells[10].Text.Trim()) : 1;
								((LinkButton)dgi.FindControl("copyy")).Attributes["onClick"] += "return checkLastBackup(" + systemType.ToString() + "," + ReadBackConfig() + ",'" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString()+ "'," + sbwVersion.ToString() + ", " + Copyi.ToString() + ")";
								break;
						}
					}
					else
					{
						// The client check receives the row type, the last backup type from
						// ReadBackConfig (-1 if the config file is missing, which also alerts once
						// per row), the zip name, the serial edition and the package edition.
						// System rows pass Copyi here, while ordinary rows below pass the edition
						// read from the package header.
						systemType = dgi.Cells[10].Text.Replace("&nbsp;",string.Empty).Trim() != string.Empty ? Convert.ToInt32(dgi.Cells[10].Text.Trim()) : 1;
						((LinkButton)dgi.FindControl("copyy")).Attributes["onClick"] += "return checkLastBackup(" + systemType.ToString() + "," + ReadBackConfig() + ",'" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString()+ "'," + sbwVersion.ToString() + ", " + Copyi.ToString() + ")";
					}
				}
				else
				{
					systemType = dgi.Cells[10].Text.Replace("&nbsp;",string.Empty).Trim() != string.Empty ? Convert.ToInt32(dgi.Cells[10].Text.Trim()) : 1;
					((LinkButton)dgi.FindControl("copyy")).Attributes["onClick"] += "return checkLastBackup(" + systemType.ToString() + "," + ReadBackConfig() + ",'" + ((LinkButton)dgi.FindControl("copyy")).CommandArgument.ToString()+ "'," + sbwVersion.ToString() + ", " + privilioVersion.ToString() + ")";
				}
				// Full texts go into tooltips before the visible name is cut to 8 characters plus
				// "....", and the label in cell 2 is cut to 12.
				dgi.Cells[1].ToolTip = dgi.Cells[1].Text;
				dgi.Cells[3].ToolTip = dgi.Cells[3].Text;

				if (dgi.Cells[1].Text.Length > 8)
				{
					dgi.Cells[1].Text = dgi.Cells[1].Text.Substring(0,8) +"....";
				}
				// The date cell must parse as a date, otherwise the exception leaves init at this
				// row.
				dgi.Cells[3].Text = Convert.ToDateTime(dgi.Cells[3].Text.Trim()).ToShortDateString();
				if (((Label)dgi.Cells[2].FindControl("InfoLabel")).Text.Length > 12)
				{
					((Label)dgi.Cells[2].FindControl("InfoLabel")).Text = ((Label)dgi.Cells[2].FindControl("InfoLabel")).Text.Substring(0,12) +"....";
				}
				try
				{
					// The size is read from the Backup folder two levels above this page. Any
					// exception in this block, including a missing file, is handled by the catch
					// below.
					finfo = new FileInfo(this.Server.MapPath(@"..\..\") + @"backup\" + dgi.Cells[6].Text.Trim());
					// The first division is integer division on the long length, and the second is
					// done in double. For example, 5,000,000 bytes gives 4882, then 4.767578125,
					// shown as "4.76 M" by keeping two characters after the decimal point.
					len = finfo.Length / 1024;
					len = len / 1024;
					i = len.ToString().IndexOf(".");
					dgi.Cells[4].Text = len.ToString().Substring(0,i + 3) + " M";
					((LinkButton)dgi.FindControl("view")).Attributes.Add("onclick", @"javascript:showInfoZip(" + dgi.Cells[0].Text + ");return false;");
					((LinkButton)dgi.FindControl("previewTemplate")).Attributes.Add("onclick", @"javascript:previewTemplate(" + dgi.Cells[0].Text + ");return false;");
					((LinkButton)dgi.FindControl("AddInfoLinkButton")).Attributes.Add("onclick", @"javascript:showRemark(" + dgi.Cells[0].Text + ", true);return false;");
				}
				catch
				{
					// Shows the missing-file text and makes the view link do nothing; the preview
					// and remark hooks are not attached on this path.
					dgi.Cells[4].Text = "文件不存在";
					((LinkButton)dgi.FindControl("view")).Attributes.Add("onclick", @"javascript:return false;");
				}
				
				// Restrictions apply only to users not named admin (in any letter case) whose
				// IsEqualAdmin is not 1. Level 1 blocks delete, restore and download, level 2
				// blocks delete and download, and level 3 blocks download only.
				if ((AdminName.ToLower() != "admin" ) && (IsEqualAdmin != 1))
				{
					switch(BackupAssign)
					{
						case 1:
							((LinkButton)dgi.FindControl("dell")).Enabled = false;
							((LinkButton)dgi.FindControl("copyy")).Enabled = false;
							((HyperLink)dgi.FindControl("downBackup")).Enabled = false;
							((HyperLink)dgi.FindControl("downBackup")).Text = "无权下载";
							((HyperLink)dgi.FindControl("downBackup")).NavigateUrl = "";
							break;
						case 2:
							((LinkButton)dgi.FindControl("dell")).Enabled = false;
							((HyperLink)dgi.FindControl("downBackup")).Enabled = false;
							((HyperLink)dgi.FindControl("downBackup")).Text = "无权下载";
							((HyperLink)dgi.FindControl("downBackup")).NavigateUrl = "";
							break;
						case 3:
							((HyperLink)dgi.FindControl("downBackup")).Enabled = false;
							((HyperLink)dgi.FindControl("downBackup")).Text = "无权下载";
							((HyperLink)dgi.FindControl("downBackup")).NavigateUrl = "";
							break;
						default:
							break;
					}
				}
				int Backup_type;
				try
				{
					// Only an exact 0 is shown as a data backup. Any other number, or text that
					// fails to parse, is shown as a full backup.
					Backup_type = Convert.ToInt32(dgi.Cells[5].Text);
				}
				catch
				{
					Backup_type = 1;
				}
				if (Backup_type == 0)
				{
					dgi.Cells[5].Text = "数据备份";
				}
				else
				{
					dgi.Cells[5].Text = "完整备份";
				}

			}
			// Runs after the loop because it compares the files in the Backup folder against the
			// rows just bound. The name box is cleared so it is empty for a new backup.
			checkNotInListZip();
			this.bannerName.Text="";

		}
        /// <summary>
        /// 定义datagrid的command事件
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
		protected void pageGrid_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The row id goes into pkId, which del and editInfo use. _type follows the same cell
			// 10 rule as init, and Copyi (cell 7) is passed to copy as its systemType argument.
			this.pkId = Convert.ToInt32(e.Item.Cells[0].Text);
			string zipName = e.Item.Cells[6].Text.Trim();
			int _type = e.Item.Cells[10].Text.Replace("&nbsp;",string.Empty).Trim() != string.Empty ? Convert.ToInt32(e.Item.Cells[10].Text.Trim()) : 1;
			int Copyi = 0;
			try
			{
				Copyi = Convert.ToInt32(e.Item.Cells[7].Text);
			}
			catch
			{
				Copyi=0;
			}
			switch(e.CommandName)
			{
				case "del1":									//删除
					this.del(pkId);
					break;
				case "copy1":									//恢复
					// checkVersion yields the header version with a leading v, or "error". A
					// string comparison greater than Config.versionId, such as "v4.1" against
					// "v4.0", refuses the restore before anything is deleted.
					int privilioVersion = checkVersion(this.getPrivilioInfo(zipName)).CompareTo(Config.versionId);
					if( privilioVersion > 0)
					{
						alert("此数据包版本不匹配，恢复失败！");
						return;
					}
					this.copy(zipName,_type,Copyi,e.Item.Cells[1].Text);
					break;
				case "edit":									//编辑信息
					editInfo(pkId,_type);
					break;
				default:
					break;
			}
		}
        /// <summary>
        /// 信息编辑
        /// </summary>
        /// <param name="pkId">ID</param>
        /// <param name="type">类型</param>
		private void editInfo(int pkId, int type)
		{
			// Switches the form into edit mode by hiding the three panels, locking the type list
			// and replacing the add button with EditButton. It stores pkId in Session, where
			// EditButton_Click reads it on the next postback. An id with no matching row throws at
			// Rows[0].
			DataSet backup_ds = new DataSet();
			Panel1.Visible = false;
			Panel2.Visible = false;
			Panel3.Visible = false;
			this.backupType.SelectedValue = type.ToString();
			this.backupType.Enabled = false;
			this.add.Visible = false;
			this.EditButton.Visible = true;
			Session["BackUpInfoPkId"] = pkId;
			backup_ds = new GetData().BackupInfoByPkId(pkId);
			this.bannerName.Text = backup_ds.Tables[0].Rows[0]["name"].ToString();
			this.InfoTextBox.Text = backup_ds.Tables[0].Rows[0]["remark"].ToString();
		}
        /// <summary>
        /// 恢复数据包
        /// </summary>
        /// <param name="filename">压缩文件名</param>
        /// <param name="type">备份类型</param>
        /// <param name="systemType"></param>
        /// <param name="name">备份名称</param>
		private void copy(string filename,int type,int systemType,string name)
		{

			// The stylesheet, the splash object and a prompt are flushed before the restore starts
			// so the browser shows progress during the long request. window.onerror suppresses
			// script errors raised by the later streamed calls.
			this.Response.Write("<LINK href=\"css/web-snEdit.css\" type=\"text/css\" rel=\"stylesheet\">");
			this.Response.Write("<div id=progress><OBJECT id=\"splash\" type=\"text/x-scriptlet\" height=\"14\" width=\"14\" data=\"css/splash.html\" VIEWASTEXT></OBJECT></div>");
			Response.Flush();
			this.Response.Write("<script>window.onerror = function(){ return true;};splash.prompt('正在进行数据恢复,这需要花费几分钟时间,请稍等...\t');</script>");
			Response.Flush();

			// The header is validated before anything is deleted, so a package that fails the
			// check leaves Images untouched.
			string privilioString = getPrivilioInfo(filename);
			if (checkPrivilioInfoString(privilioString))
			{
				try
				{
					string Dirpath = this.Server.MapPath(@"..\..\Images");
					// type is the caller's cell 10 value. A value of 1 empties every file under
					// Images, and any other value empties only Images\DataBase. delDires removes
					// files but leaves folders in place.
					if (type == 1)
					{
						delDires(Dirpath);
					}
					else
					{
						delDires(this.Server.MapPath(@"..\..\Images\DataBase"));
					}
					// The order matters: extraction puts the table dumps into Images\DataBase,
					// resumeTable reads them from there, delXml then removes them, and
					// Config.init(0) runs after the database has changed.
					uncomprocess(filename);
					resumeTable();
					delXml();
					Config.init(0);
					this.Response.Write("<script>splash.prompt('数据成功恢复!');</script>");
					Response.Flush();
					// progress("") only advances the throttle counter, and progress(1000) sets the
					// bar before the final alert.
					progress("");
					progress(1000);
					int sbwVersion = GetSbwVersion();

					// For type 1 the serial edition is compared with systemType (the row's cell
					// 7). Otherwise it is compared with the edition read from the package header,
					// and the message also asks for the Images folder to be restored, worded
					// according to Config.buildByAsp.
					if (type == 1)
					{
						// Only systemType 2 or 3 gets the extra warning. A lower serial edition
						// paired with any other value still shows the plain completion message.
						if (sbwVersion < systemType)
						{
							switch(systemType)
							{
								case 2:
									this.alert("数据恢复完成！\\r\\n但由于您恢复的是专业版数据包，所以您无法对专业版特有栏目进行栏目和数据的维护！");
									break;
								case 3:
									this.alert("数据恢复完成！\\r\\n但由于您恢复的是豪华版数据包，所以您无法对豪华版特有栏目进行栏目和数据的维护！");
									break;
								default:
									this.alert("数据恢复完成！");
									break;
							}
						}
						else
						{
							this.alert("数据恢复完成！");
						}
					}
					else
					{
						int privilioVersion = GetPrivilioVersion(filename);
						if (sbwVersion < privilioVersion)
						{
							switch(privilioVersion)
							{
								case 2:
									if (!Config.buildByAsp)
									{
										this.alert("数据恢复完成，请马上恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！\\r\\n但由于您恢复的是专业版数据包，所以您无法对专业版特有栏目进行栏目和数据的维护！");
									}
									else
									{
										this.alert("数据恢复完成，请联系主站管理员恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！\\r\\n但由于您恢复的是专业版数据包，所以您无法对专业版特有栏目进行栏目和数据的维护！");
									}
									break;
								case 3:
									if (!Config.buildByAsp)
									{
										this.alert("数据恢复完成，请马上恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！\\r\\n但由于您恢复的是豪华版数据包，所以您无法对豪华版特有栏目进行栏目和数据的维护！");
									}
									else
									{
										this.alert("数据恢复完成，请联系主站管理员恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！\\r\\n但由于您恢复的是豪华版数据包，所以您无法对豪华版特有栏目进行栏目和数据的维护！");
									}
									break;
								default:
									if (!Config.buildByAsp)
									{
										this.alert("数据恢复完成，请马上恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！");
									}
									else
									{
										this.alert("数据恢复完成，请联系主站管理员恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！");
									}
									break;
							}
						}
						else
						{
							if (!Config.buildByAsp)
							{
								this.alert("数据恢复完成，请马上恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！");
							}
							else
							{
								this.alert("数据恢复完成，请联系主站管理员恢复对应的Images文件夹，并设置其访问权限，以确保数据完整性！");
							}
						}
					}
					// The one-second pause leaves the final progress state visible before the
					// splash is hidden. init then rebinds the grid to reflect the restored data.
					Thread.Sleep(1000);
					this.closeProgress();
					init();
					this.SetOperationLog("备份恢复操作：恢复数据包","操作成功","恢复数据包：" + name);

				}
				catch(Exception e)
				{
					this.Response.Write("<script>splash.prompt('恢复出错！');</script>");
					Response.Flush();
					progress("");
					progress(1000);
					this.alert("数据恢复失败!" + e.Message);
					this.SetOperationLog("备份恢复操作：恢复数据包","操作失败","恢复数据包：" + name + "<br>" + e.Message);
				}
			}
			else
			{
				// This branch is taken when the header fails checkPrivilioInfoString, and nothing
				// has been deleted yet.
				this.Response.Write("<script>splash.prompt('警告备份包检测出错！');</script>");
				Response.Flush();
				progress("");
				progress(1000);
				this.alert("警告备份包检测出错，数据恢复失败!");
				this.SetOperationLog("备份恢复操作：恢复数据包","操作失败","恢复数据包：" + name + "<br>警告备份包检测出错，数据恢复失败");
			}
		}
        /// <summary>
        /// 删除数据包信息
        /// </summary>
        /// <param name="pkId">ID</param>
		private void del(int pkId)
		{
			// The row is loaded before the try, so an unknown id throws out of this method. Its
			// zip name and backup name are needed after the database row is gone.
			DataSet BackupInfo_ds = new DataSet();
			GetData getdata = new GetData();
			DeleteData del = new DeleteData();
			BackupInfo_ds = getdata.BackupInfoByPkId(pkId);
			DataRow Dr;
			Dr = Dr = BackupInfo_ds.Tables["table"].Rows[0];
			string ZipName = Dr["zipName"].ToString();
			// The database row is deleted first, then the zip file, then the preview folder. A
			// failure after the first step leaves the row deleted and logs the failure.
			try
			{
				//删除压缩包
				del.BackupInfo(pkId);
				// The current directory is set to the site root because the delete below uses a
				// path relative to it.
				Directory.SetCurrentDirectory(this.Server.MapPath(@"..\..\"));
				File.Delete(@"." + @"\backup\"+ ZipName);
				//删除对应备份包中的预览模板文件夹
				string previewPath = this.Server.MapPath(@"..\..\Backup\PreviewTemplate\")+Dr["name"].ToString().Trim();
				// The preview folder is named after the backup name, matching the folder
				// getTemplatePreview extracts into. Errors while deleting it are swallowed, so
				// they do not mark the delete as failed.
				DirectoryInfo theFolder = new DirectoryInfo(previewPath);
				if (theFolder.Exists)
				{
					try
					{
						theFolder.Delete(true);//子文件夹进行递归删除
					}
					catch (Exception tex)
					{
						string aaa = tex.Message;
					}
				}

				this.SetOperationLog("备份恢复操作：删除备份","操作成功","删除备份：" + Dr["name"].ToString());
				init();
			}
			catch(Exception re)
			{
				alert("删除备份文件出错!");
				this.SetOperationLog("备份恢复操作：删除备份","操作失败","删除备份：" + Dr["name"].ToString() + "<br>" + re.Message);
			}
		}
		#region web 窗体设计器生成的代码
		/// <summary>
		/// Designer wiring runs before base.OnInit so that handlers are in place before the base
		/// page initialises.
		/// </summary>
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
		/// Server controls that match the IDs in the page markup; ASP.NET assigns them before
		/// Page_Load.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlForm system;
		protected System.Web.UI.WebControls.DataGrid pageGrid;
		protected System.Web.UI.WebControls.TextBox bannerName;
		protected System.Web.UI.WebControls.DropDownList backupType;
		protected System.Web.UI.WebControls.Button add;
		protected System.Web.UI.WebControls.Panel Panel2;
		protected System.Web.UI.WebControls.TextBox uploadName;
		protected System.Web.UI.HtmlControls.HtmlInputFile uploadfile;
		protected System.Web.UI.WebControls.Button upload;
		protected System.Web.UI.WebControls.TextBox InfoTextBox;
		protected System.Web.UI.WebControls.Button EditButton;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected System.Web.UI.WebControls.TextBox urlName;
		protected System.Web.UI.WebControls.TextBox url;
		protected System.Web.UI.WebControls.Button downLoad;
		protected System.Web.UI.WebControls.Panel Panel3;
		protected System.Web.UI.WebControls.Label explain;
		protected System.Web.UI.WebControls.Button auto;
		/// <summary>
		/// Throttle counter shared by all progress(string) calls within one request.
		/// </summary>
		int p;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;
        /// <summary>
        /// 判断备份名称是否已存在
        /// </summary>
        /// <param name="backupName">备份名称</param>
        /// <returns></returns>
		private bool isExistingBackupName(string backupName)
		{
			// Compares the trimmed, lower-cased stored names with the lower-cased argument across
			// every row. Callers pass an already trimmed name.
			bool isExisting = false;//判断是否存在该备份名称，默认为false,不存在
			GetData getdata = new GetData();
			DataSet BackupInfo_ds = getdata.BackupInfo();
			foreach (DataRow backupInfoDR in BackupInfo_ds.Tables[0].Rows)
			{
				if (backupInfoDR["name"].ToString().Trim().ToLower() == backupName.ToLower())
				{
					isExisting = true;
					break;
				}
			}
			return isExisting;
		}
		/// <summary>
		/// Backup flow: validate the name, write the header, dump the tables, zip, clear the dumps,
		/// record the row and remember the type. A type that does not parse becomes 0, a data
		/// backup.
		/// </summary>
		protected void add_Click(object sender, System.EventArgs e)
		{
			if (this.bannerName.Text.Trim() == "")
			{
				this.alert("名称不能为空！");
				return;
			}
			if (isExistingBackupName(this.bannerName.Text.Trim()))
			{
				this.alert("该备份包已经存在，请重新命名！");
				return;
			}
			int type;
			try
			{
				type = Convert.ToInt32(backupType.SelectedValue);
			}
			catch
			{
				type = 0;
			}

			this.Response.Write("<LINK href=\"css/web-snEdit.css\" type=\"text/css\" rel=\"stylesheet\">");
			this.Response.Write("<div id=progress><OBJECT id=\"splash\" type=\"text/x-scriptlet\" height=\"14\" width=\"14\" data=\"css/splash.html\" VIEWASTEXT></OBJECT></div>");
			Response.Flush();
			this.Response.Write("<script>window.onerror = function(){ return true;};splash.prompt('正在进行数据备份,这需要花费几分钟时间,请稍等...\t');</script>");
			Response.Flush();

			try
			{
				// The header is written into Images before zipping so that it ends up inside the
				// archive. Both backup types include the top-level files of Images.
				this.setPrivilioInfoFile(type);
			}
			catch
			{
				this.alert("创建备份信息失败！");
				return;
			}
			// readXml has already alerted on failure. Returning here leaves the splash visible and
			// the header file in Images.
			if (!this.readXml())
			{
				return;
			}
			string filename = this.compress(type);
			this.delXml();
			this.saveRow(0, this.bannerName.Text.Trim(), filename, type);
			// Stores this backup's type and the list's display text. ReadBackConfig later feeds
			// the type to the client-side checkLastBackup hook.
			WriteBackConfig(type, backupType.SelectedItem.Text);
			this.Response.Write("<script>splash.prompt('数据成功备份完成!');</script>");
			Response.Flush();
			progress("");
			progress(1000);
			alert("数据备份成功完成!");
			this.SetOperationLog("备份恢复操作：备份操作","操作成功","备份操作：" + this.bannerName.Text + "[" + (type == 0 ? "数据备份" : "完整备份") + "]");
			Thread.Sleep(1000);
			this.closeProgress();
			init();

		}
        /// <summary>
        /// 将目前设置的备份信息写入配置文件
        /// </summary>
        /// <param name="type">备份类型</param>
        /// <param name="info">备份信息</param>
		private void WriteBackConfig(int type, string info)
		{
			// Keeps a single-row XML file. If the file is missing a new table is built, otherwise
			// row 0 is updated and the file is deleted and rewritten in full.
			DataSet ds = new DataSet();
			//判断配制文件是否存在
			string fileName = Server.MapPath("~/Backup/BackupConfig.xml");
			if (! File.Exists(fileName))
			{
                ds.Tables.Add(GetTable());
				DataRow dr = ds.Tables[0].NewRow();
				dr["LastUpdateTime"] = DateTime.Now;
				dr["BackupType"] = type;
				dr["BackupInfo"] = info;
				ds.Tables[0].Rows.Add(dr);
			}
			else
			{
				//先从xml配置文件中读取
				 ds.ReadXml(fileName);
				//修改行数据
				 ds.Tables[0].Rows[0]["LastUpdateTime"] = DateTime.Now;
				 ds.Tables[0].Rows[0]["BackupType"] = type;
				 ds.Tables[0].Rows[0]["BackupInfo"] = info;
				//删除原有文件
				System.IO.File.Delete(fileName);
			}
			ds.WriteXml(fileName);
		}
        /// <summary>
        /// 创建备份配置表结构
        /// </summary>
        /// <returns></returns>
        private DataTable GetTable() 
        { 
			// The table name becomes the element name of each row in the XML, and ReadBackConfig
			// reads the BackupType column back as an int.
			DataTable dt = new DataTable("BackupConfig"); 
			dt.Columns.Add("LastUpdateTime", typeof(DateTime)); 
			dt.Columns.Add("BackupType", typeof(System.Int32)); 
			dt.Columns.Add("BackupInfo", typeof(string));
			return dt; 
        }
        /// <summary>
        /// 读取备份配置信息
        /// </summary>
        /// <returns></returns>
		private int ReadBackConfig()
		{
			// Returns -1 and alerts when the file is missing. Otherwise it returns BackupType from
			// row 0 and throws if that row is absent.
			DataSet ds = new DataSet();
			string url;
			url = Server.MapPath("~/Backup/BackupConfig.xml");
			if (! File.Exists(url))
			{
				alert("配置文件\"/Backup/BackupConfig.xml\"不存在！");
				return -1;
			}
			ds.ReadXml(url);
			return Convert.ToInt32(ds.Tables[0].Rows[0]["BackupType"]);
		}
        /// <summary>
        /// 读取xml文件
        /// </summary>
        /// <returns>数据库是否备份成功</returns>
		private bool readXml()
		{
			// The OLE DB connection reuses the application DSN with the SQLOLEDB provider only to
			// list user tables, while each dump uses a SqlConnection on the same DSN.
			OleDbConnection nwDataConn = new OleDbConnection("PROVIDER=SQLOLEDB;" + ApplicationConfiguration.Dsn);
			try
			{
				string path;
				// The dump folder is created if needed and emptied, so files left over from an
				// earlier backup are not packed into this one.
				path  = HttpContext.Current.Server.MapPath(@"..\..\images\database\");
				if(!Directory.Exists(path))
					Directory.CreateDirectory(path);	
				delDires(path);
				nwDataConn.Open();
				DataTable dtOledbSchema;
				// The fourth restriction, "TABLE", limits the list to user tables, and
				// ItemArray[2] is TABLE_NAME in the OLE DB tables schema rowset. Each table is
				// written to a file with the same name in Images\DataBase.
				dtOledbSchema = nwDataConn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables,new object[] {null,null, null, "TABLE"});
				for(int i=0; i <dtOledbSchema.Rows.Count; i++)
				{
					string savefilename;
					savefilename  = HttpContext.Current.Server.MapPath(@"..\..\images\database\" + dtOledbSchema.Rows[i].ItemArray[2].ToString());
					BackUpUtility bkut = new BackUpUtility(dtOledbSchema.Rows[i].ItemArray[2].ToString(),savefilename,new SqlConnection(ApplicationConfiguration.Dsn));
					bkut.ReadXml();
					progress("正在备份数据库表" + dtOledbSchema.Rows[i].ItemArray[2].ToString());
					progress(1);
				}

			}			
			catch(Exception ex)
			{
				// Any failure stops the backup with an alert and returns false; the finally block
				// still closes the connection.
				alert("备份数据库出错!" + ex.Message.Replace("\\","\\\\"));
				return false;
			}
			finally
			{
				nwDataConn.Close();
			}
			return true;
			

		}
        /// <summary>
        /// 备份压缩
        /// </summary>
        /// <param name="type">备份类型</param>
        /// <returns></returns>
		private string compress(int type)
		{
			// The zip gets a fresh random name and is written into Backup. The current directory
			// is set to the site root because ZipFileMain works with relative paths.
			string PrivilioZipFilename;
			PrivilioZipFilename = buildZipName();
			string zipPath = this.Server.MapPath(@"..\..\Images");
			string zipedFile = this.Server.MapPath(@"..\..\Backup\") + PrivilioZipFilename;
			Directory.SetCurrentDirectory(this.Server.MapPath(@"..\..\"));
			string[] args = new string[4];
			
			// Type 0 packs Images\DataBase plus the top-level files of Images (args[3]), which
			// include privilio.ini. Any other type packs the whole Images tree.
			if (type == 0 )
			{
				args[0] = @".\Images\DataBase";
			}
			else
			{
				args[0] = @".\Images";
			}	   
			args[1] = zipedFile;
			args[2] = type.ToString();
			args[3] = @".\Images";
			this.ZipFileMain(args);
			return PrivilioZipFilename;
		}
        /// <summary>
        /// 删除xml文件
        /// </summary>
		private void delXml()
		{
			// Removes only the files directly inside Images\database, which are the table dumps.
			// This depends on the current directory being the site root.
			Directory.SetCurrentDirectory(this.Server.MapPath(@"..\..\"));
			string[] Filelist2=Directory.GetFiles(@".\Images\database");
			progress(30);
			foreach(string file in Filelist2)
			{
				string filename;
				filename = file.Replace(this.Server.MapPath(@"..\..\Images"),"");
				filename = filename.Replace(@"\","/");
				progress("正在删除临时文件:" + filename);
				File.Delete(file);
			}
		}
        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="DirPath">目录地址</param>
		private void delDires(string DirPath) 
		{
			// Empties DirPath and then, depth first, every subfolder, while the folders themselves
			// stay. A missing folder ends quietly. delAllFiles(Dir) followed by delDires(Dir)
			// means the second pass over the same folder finds no files.
			delAllFiles(DirPath);
			string[] Dires;
			try
			{
				Dires = Directory.GetDirectories(DirPath);
			}
			catch(System.IO.DirectoryNotFoundException)
			{
				return;
			}
			foreach(string Dir in Dires)
			{
				this.progress(1);
				//文件
				delAllFiles(Dir);
				//目录 
				delDires(Dir);
			}
		}
        /// <summary>
        /// 删除目录下的所有文件
        /// </summary>
        /// <param name="dir">目录地址</param>
		private void delAllFiles(string dir)
		{
			// A missing folder returns without error. Each file name is shown relative to Images
			// with forward slashes while it is deleted.
			string[] Filelist;
			try
			{
				Filelist = Directory.GetFiles(dir);
			}
			catch(System.IO.DirectoryNotFoundException)
			{
				return;
			}
			foreach(string file in Filelist)
			{
				string filename;
				filename = file.Replace(this.Server.MapPath(@"..\..\Images"),"");
				filename = filename.Replace(@"\","/");
				this.progress("正在删除原有文件:" + filename);
				File.Delete(file);
			}			
		}
        /// <summary>
        /// 解压缩
        /// </summary>
        /// <param name="filename">需要解压的文件名</param>
		private void uncomprocess(string filename)
		{
			// Extracts into the site root. Entry names start with .\Images because they were
			// zipped from relative paths, so the files land back under Images.
			string zipedFile = this.Server.MapPath(@"..\..\Backup\");
			string unZipDir = this.Server.MapPath(@"..\..\");
			string[] args = new string[2];
			args[0] = zipedFile + filename;
			args[1] = unZipDir;
			this.UnZip(args);
		}
        /// <summary>
        /// 进度条展现
        /// </summary>
        /// <param name="filesname"></param>
		private void progress(string filesname)
		{
			// Shows a message only when the counter passes 25. Starting from 0, the first 26 calls
			// are silent and the 27th displays and resets p, so about one message in 27 reaches
			// the browser.
			if (p++ > 25)
			{	
				p=0;
				this.Response.Write("<script>splash.show('" + filesname+ "');</script>");
				this.Response.Flush();
			}
		}
	
        /// <summary>
        /// 进度条展现
        /// </summary>
        /// <param name="time"></param>
		private void progress(int time)
		{
			// Each call writes and flushes a script line that passes the number to the splash bar.
			this.Response.Write("<script>splash.pbar(" + time.ToString() +");</script>");
			this.Response.Flush();
		}
		
        /// <summary>
        /// 关闭进度条
        /// </summary>
		private void closeProgress()
		{
			// Hides the progress div written at the start of the operation.
			this.Response.Write("<script> progress.style.display = \"none\";</script>");
			this.Response.Flush();    
		}
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="FileToZip">需要压缩的文件名</param>
        /// <param name="ZipedFile">生成的压缩文件名</param>
        /// <param name="CompressionLevel">文件压缩级别</param>
        /// <param name="BlockSize">缓冲区大小</param>
		public void ZipFile(string FileToZip, string ZipedFile, int CompressionLevel, int BlockSize)
		{
			//如果文件没有找到，则报错
			if(!System.IO.File.Exists(FileToZip))
			{
				// Packs a single file into a zip under the fixed entry name ZippedFile, using the
				// given compression level and a buffer of BlockSize bytes.
				throw new System.IO.FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
			}

			System.IO.FileStream StreamToZip = new System.IO.FileStream(FileToZip,System.IO.FileMode.Open,System.IO.FileAccess.Read);
			System.IO.FileStream ZipFile = System.IO.File.Create(ZipedFile);
			ZipOutputStream ZipStream = new ZipOutputStream(ZipFile);
			ZipEntry ZipEntry = new ZipEntry("ZippedFile");
			ZipStream.PutNextEntry(ZipEntry);
			ZipStream.SetLevel(CompressionLevel);
			byte[] buffer = new byte[BlockSize];
			int sizeRead = StreamToZip.Read(buffer,0,buffer.Length);
			ZipStream.Write(buffer,0,sizeRead);
			try
			{
				// The first block was already written above; the loop keeps reading until the byte
				// total reaches the file length.
				while(sizeRead < StreamToZip.Length)
				{
					int sizeToRead = StreamToZip.Read(buffer,0,buffer.Length);
					ZipStream.Write(buffer,0,sizeToRead);
					sizeRead += sizeToRead;
				}
			}
			catch(System.Exception ex)
			{
				throw ex;
			}
			ZipStream.Finish();
			ZipStream.Close();
			StreamToZip.Close();
		}
        /// <summary>
        /// 压缩文件集合
        /// </summary>
        /// <param name="args">需要压缩文件集合的数组</param>
		public void ZipFileMain(string[] args)
		{
			// args holds [0] the source folder, [1] the zip path, [2] the type as text and [3] the
			// Images folder.
			string[] filenames = Directory.GetFiles(args[0]);
			Crc32 crc = new Crc32();
			ZipOutputStream s = new ZipOutputStream(File.Create(args[1]));

			// The archive comment is fixed, and level 6 trades speed against size on the 0–9
			// scale.
			s.SetComment("privilio4.0restore");
			s.SetLevel(6);//压缩级别，0－9 大于5时间比较长
			// For type "0" the top-level files of Images are added first, then the files in the
			// source folder. Otherwise only the source folder's own files are added. In both cases
			// getDires then adds every subfolder of the source folder.
			if (args[2] == "0")
			{
				this.ZipAllFiles(args[3],s,crc);
				this.ZipAllFiles(args[0],s,crc);
			}
			else
				this.ZipAllFiles(args[0],s,crc);
			s = this.getDires(args[0],s,crc);
			s.Finish();
			s.Close();
			
		}
        /// <summary>
        /// 获取目录数据
        /// </summary>
        /// <param name="DirPath"></param>
        /// <param name="s"></param>
        /// <param name="crc"></param>
        /// <returns></returns>
		private ZipOutputStream getDires(string DirPath,ZipOutputStream s, Crc32 crc) 
		{  
			string[] Dires;

			// Depth-first walk: each subfolder's files are added, then its own subfolders. The
			// same stream is returned so that callers can keep writing to it.
			Dires = Directory.GetDirectories(DirPath);
			foreach(string Dir in Dires)
			{
				this.progress(1);
				//文件
				this.ZipAllFiles(Dir,s,crc);							
				//目录 
				s = this.getDires(Dir,s,crc);
			}		
			return s;
		}
		//压缩某个目录下的所有文件
		private ZipOutputStream ZipAllFiles(string dire, ZipOutputStream s, Crc32 crc)
		{
			// Each entry is named with the path as enumerated. Because compress passes relative
			// paths, names look like .\Images\DataBase\table, which UnZip and
			// UnZipPreviewBackupTemplate both expect.
			string[] filenames = Directory.GetFiles(dire);
			int size = 1024*1024*10;
			byte[] buffer = new byte[1024*1024*10];
			string gg;
			FileStream fs;
			ZipEntry entry;
			foreach (string file in filenames) 
			{
				gg = file.Replace(this.Server.MapPath(@"..\..\Images"),"");
				// Files are copied through one 10 MiB buffer (10,485,760 bytes), and size is reset
				// for each file. For example, a 25 MiB file is written as 10, 10 and then 5 MiB.
				size = 1024*1024*10;
				long leftsize = 0;
				gg = gg.Replace(@"\","/");
				this.progress("正在压缩:" + gg);
				fs = File.OpenRead(file);
				entry = new ZipEntry(file);
				entry.DateTime = DateTime.Now;
				entry.Size = fs.Length;
				s.PutNextEntry(entry);
				while (leftsize < fs.Length)
				{
					if (fs.Length -  leftsize < size )
					{
						size = (int)(fs.Length - leftsize);
					}
					fs.Read(buffer, 0, size);
					s.Write(buffer, 0, size);
					leftsize = leftsize + size;
				}
				fs.Close();
			}
			return s;
		}

       /// <summary>
       /// 解压缩
       /// </summary>
       /// <param name="args"></param>
		private void UnZip(string[] args)
		{
			// args[0] is the zip path and args[1] the site root used as the extraction base. Any
			// exception closes the stream and is rethrown to copy.
			ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
			FileStream streamWriter;
			string zipedFile = args[1];
			Directory.CreateDirectory(zipedFile);
			try
			{
				ZipEntry theEntry;
				while ((theEntry = s.GetNextEntry()) != null)
				{
					string directoryName = Path.GetDirectoryName(theEntry.Name);
					string tkk = directoryName;
					// Entries whose folder path contains ".asp" are skipped.
					if (tkk.IndexOf(".asp") > -1)
					{
						continue;
					}
					//备份包只取自 Images 文件夹，恢复时也只写入 Images 文件夹
					if (!IsInsideFolder(zipedFile, zipedFile + "\\" + theEntry.Name) || !IsInsideFolder(Path.Combine(zipedFile, "Images"), (args[1] + theEntry.Name).Replace('\\', '/')))
					{
						continue;
					}

					// The entry's folder is created before writing; directory entries also get
					// their full path created.
					directoryName = zipedFile + "\\" + directoryName;
					if (!Directory.Exists(directoryName))
					{
						Directory.CreateDirectory(directoryName);
					}
					if (theEntry.IsDirectory) 
					{
						directoryName = zipedFile + "\\" + theEntry.Name;
						Directory.CreateDirectory(directoryName); 
					}
					else
					{
						string fileName = Path.GetFileName(theEntry.Name);
						Upload upload=  new Upload();
						
						// A file is written only if Upload accepts its name or the name contains
						// .css or .ascx; any other file is skipped.
						if (upload.IsValidFileName(fileName) || fileName.IndexOf(".css") >=0 || fileName.IndexOf(".ascx") >=0)
						{
							//替换不必要的字符
							if(fileName != string.Empty )
							{
								string gg = fileName.Replace(this.Server.MapPath(@"..\..\Images"),"");
								gg = gg.Replace(@"\","/");
								this.progress("正在解压文件:" + gg);
								//进度条进度
								double sf = theEntry.Size;
								//整理数据文件大小
								sf = sf / 1024;//kz

								//输出文件
								streamWriter = File.Create(args[1] + theEntry.Name);
								// Copies the entry in 2048-byte reads until Read returns 0,
								// closing the file on both success and failure.
								try
								{
									int size = 2048;
									byte[] data = new byte[2048];
									while (true) 
									{
										size = s.Read(data, 0, data.Length);
										if (size > 0) 
										{
											streamWriter.Write(data, 0, size);
										}
										else 
										{
											break;
										}
									}
									streamWriter.Close();
								}
								catch
								{
									streamWriter.Close();
									throw;
								}
							}
						}
					}
				}
				s.Close();
			}
			catch
			{
				s.Close();
				throw;
			}
		}

        /// <summary>
        /// 判断路径是否位于指定目录之内
        /// </summary>
        /// <param name="baseDir">目录</param>
        /// <param name="path">路径</param>
        /// <returns></returns>
		private static bool IsInsideFolder(string baseDir, string path)
		{
			// Both paths are resolved with GetFullPath, stripped of trailing separators and given
			// exactly one, so C:\site\Images matches itself but C:\site\ImagesX does not match
			// C:\site\Images\. The comparison ignores case, and any path error returns false.
			try
			{
				string sep = Path.DirectorySeparatorChar.ToString();
				string root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + sep;
				string full = Path.GetFullPath(path).TrimEnd('\\', '/') + sep;
				return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				return false;
			}
		}

        /// <summary>
        /// 为SQL语句中的表名加上方括号
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
		private string quoteTableName(string tableName)
		{
			// Wraps the name in brackets and doubles any closing bracket, so a]b becomes [a]]b].
			return "[" + tableName.Replace("]", "]]") + "]";
		}

        /// <summary>
        /// 恢复数据库表
        /// </summary>
		private void resumeTable()
		{
			// Works in four phases: drop the dynamic tables that exist now, delete all rows from
			// the tables listed in resumeTable.xml, reload those tables from the dumps, then
			// recreate and reload the dynamic tables described by the package. A failed drop or
			// delete only alerts and the loop continues.
			SqlConnection nwDataConn = new SqlConnection(ApplicationConfiguration.Dsn);
			string path;
			path  = this.Server.MapPath(@"..\..\images\database\");
            DynamicTable dtable = new DynamicTable();
            DataSet ds = dtable.DynamicTableList();
			nwDataConn.Open();
			
			if (ds != null && ds.Tables.Count > 0)
			{
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    string tableName = ds.Tables[0].Rows[i]["tableName"].ToString().Trim();
                    this.progress("正在删除数据库表" + tableName + "的数据");

                    SqlCommand nwcommand = new SqlCommand("", nwDataConn);
                    // The existence check takes the name as a parameter, while DROP TABLE cannot,
                    // so the name is bracket-quoted.
                    string comText = @"if exists (select 1 from  sysobjects where  id = object_id(@tableName) and   type = 'U') drop table " + quoteTableName(tableName);
                    nwcommand.CommandText = comText;
                    nwcommand.Parameters.AddWithValue("@tableName", tableName);
                    try
                    {
                        nwcommand.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        alert(e.Message);
                    }
                }
			}
			nwDataConn.Close();
			DataSet dtOledbSchema2;
			dtOledbSchema2 = new DataSet();
			// resumeTable.xml is read from this page's folder and lists the tables to restore in
			// its resumeTable table.
			dtOledbSchema2.ReadXml(this.Server.MapPath(@".\") + "resumeTable.xml");
			nwDataConn.Open();
			int x = dtOledbSchema2.Tables["resumeTable"].Rows.Count;
			string[] tableName2 = new string[x];
			foreach (DataRow dr in dtOledbSchema2.Tables["resumeTable"].Rows)
			{
				string tabname = dr["tableName"].ToString().Trim();
				this.progress("正在删除数据库表" + tabname + "的数据");
				// Names are stored from the end of the array, so the restore runs in reverse
				// order. A list A, B, C is cleared as A, B, C and reloaded as C, B, A.
				x = x -1;
				tableName2[x] = tabname;

				SqlCommand nwcommand = new SqlCommand("", nwDataConn);
				string comText = @"delete from " + quoteTableName(tabname);
				nwcommand.CommandText = comText;
				try
				{
					nwcommand.ExecuteNonQuery();
				}
				catch(Exception e)
				{
					alert(e.Message);
				}
			}
			nwDataConn.Close();
			foreach (string tname in tableName2)
			{
				this.progress("正在恢复数据库表" + tname + "的数据");
				this.progress(1);
				//判断表名是否是 当前会员报名表signup_ 开头
				if (tname.ToLower().StartsWith("signup_"))
				{
					SignUpBuild sub = new SignUpBuild(tname);
					sub.BuildSignUpTable();
				}

				string gg = this.Server.MapPath(@".\upgrade");
				string fileDir = this.Server.MapPath(@"..\..\images\DataBase");
				// UpgradeUtility gets the table name, the dump folder, the upgrade folder beside
				// this page, the connection and the current version id, and loads that table's
				// dump.
				UpgradeUtility doc = new UpgradeUtility(tname,fileDir,gg,nwDataConn, webBase.Config.versionId);
				doc.resumeTable();
			}
			
			try
			{
				
				DataSet ds2;
				ds2 = new DataSet();
				// DynamicTable.xml comes from the extracted package. Each row supplies a table
				// name and its createTable SQL, and the table is dropped, recreated and then
				// reloaded from its dump.
				ds2.ReadXml(this.Server.MapPath(@"../../images/DataBase/") + @"DynamicTable.xml");
				if (ds2.Tables.Count == 0)
				{
					return;
				}
				foreach (DataRow dr in ds2.Tables[0].Rows)
				{
					string comText = @"if exists (select 1 from  sysobjects where  id = object_id(@tableName) and   type = 'U') drop table " + quoteTableName(dr["tableName"].ToString()) ;
					webBase.operateSql.ExecuteNonQuery(webBase.operateSql.SQLCON, CommandType.Text, comText, new SqlParameter[] { new SqlParameter("@tableName", dr["tableName"].ToString()) });
					webBase.operateSql.ExecuteNonQuery(webBase.operateSql.SQLCON, CommandType.Text, dr["createTable"].ToString(), null);
					string gg = this.Server.MapPath(@".\upgrade");
					string fileDir = this.Server.MapPath(@"..\..\images\DataBase");
					UpgradeUtility doc = new UpgradeUtility(dr["tableName"].ToString(),fileDir,gg,nwDataConn, webBase.Config.versionId);
					doc.resumeTable();
				}
			}
			catch(FileNotFoundException)
			{
				//数据包中没有动态表文件
			}

		}

        /// <summary>
        /// 上传备份文件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void upload_Click(object sender, System.EventArgs e)
		{
			// The uploaded file is always saved under a new random name, so the original name
			// plays no part. Every rejection below deletes that saved file, except the duplicate
			// system name path.
			if(this.uploadfile.PostedFile.FileName == "")
			{
				alert("请选择要上传的备份文件！");
				return;
			}
			string fileName = this.uploadfile.PostedFile.FileName;//原始文件名

			fileName = System.IO.Path.GetFileName(fileName);

			string uploadDir = this.Server.MapPath(@"..\..\Backup");

			fileName = buildZipName();
			try
			{
				this.uploadfile.PostedFile.SaveAs(uploadDir + @"\" + fileName);    
			}
			catch
			{
				alert("上传备份文件错误！");
				return;
			}
			string privilioString;

			privilioString = getPrivilioInfo(fileName);
			if (!checkPrivilioInfoString(privilioString))
			{
				alert("此数据包不是ZDSoft网站生成系统备份数据包或者数据包已经损坏！");
				File.Delete(uploadDir + @"\" + fileName);
				return;
			}
			// Same version rule as restore: a header version greater than Config.versionId is
			// rejected.
			int privilioVersion = checkVersion(privilioString).CompareTo(Config.versionId);
			if( privilioVersion > 0)
			{
				alert("此数据包版本不匹配，上传失败！");
				File.Delete(uploadDir + @"\" + fileName);
				return;
			}

			int type = GetPrivilioInfoForBackupType(privilioString);
			string[] sys;
			//判断是否含有模板数据 若没有有则上传备份“生成系统包”
			if(GetPrivilioInfoByLastLine(privilioString).Equals(""))
			{
				//名称不能为空
				if (this.uploadName.Text.Trim() == "")
				{
					alert("名称不能为空！");
					File.Delete(uploadDir + @"\" + fileName);
					return;
				}
				if (isExistingBackupName(this.uploadName.Text.Trim()))
				{
					alert("该备份包已经存在，请重新命名！");
					File.Delete(uploadDir + @"\" + fileName);
					return;
				}
				saveRow(0,this.uploadName.Text.Trim(), fileName, type);
			}
			else//若已有模板数据 则提示不能上传系统包
			{
				try
				{
					des doc = new des();
					string info = GetPrivilioInfoByLastLine(privilioString);
					// The decrypted text is an @-separated list of key=value pairs, and GetSysInfo
					// returns its values in order.
					string uudecodeInfo = doc.Decrypto(info);
					sys = GetSysInfo(uudecodeInfo);

					// A duplicate system name returns without deleting the saved file, so
					// checkNotInListZip will later count it as unlisted.
					if (isExistingBackupName(sys[0]))
					{
						alert("该系统模板包名称“" + sys[0] + "”已存在，请修改现有的重复名，再上传！");
						return;
					}
					saveRow(0, sys, fileName, type);
				}
                catch
				{
					alert("此数据包不是ZDSoft网站所提供系统数据包或者数据包已经损坏！");
				}
				
			}
			alert("上传备份文件成功！");
			// The log uses uploadName and the type read from the header.
			this.SetOperationLog("备份恢复操作：上传备份文件","操作成功","上传备份文件：" + this.uploadName.Text + "[" + (type == 0 ? "数据备份" : "完整备份") + "]");
		}
		
        /// <summary>
        /// 获取压缩文件中的备份数据信息
        /// </summary>
        /// <param name="privilioString">数据包</param>
        /// <returns>压缩文本信息</returns>
		private string GetPrivilioInfoByLastLine(string privilioString)
		{
			// The header ends with a newline, so the last split element is empty and count - 2 is
			// the last real line. Its first 8 characters are compared with "privilio", and the
			// text after the 9th character is the value, so privilio=XYZ gives XYZ.
			string[] sArray = privilioString.Split('\n');
			int count = sArray.Length;
			string str_last_second = sArray[count - 2];
			string type = str_last_second.Substring(0, 8);//区分模板数据和 备份数据
			string dataName = str_last_second.Substring(9, str_last_second.Length - 9); //获取类型名

			#region 增加新的验证 防止指定恶意构造假数据进行撞库破解
			// Line index 4 holds the package kind, and only the system template marker lets the
			// last line's value through.
			string[] s = sArray[4].Split('=');
			string methodType = s[1];
			#endregion

			//判断类型是否相符（区分系统包和 备份包）
			if (methodType == "浙大网络系统模板包")
			{
				if (type == "privilio"  && dataName!= string.Empty )
				{
					return dataName;
				}
				else
				{
					return string.Empty;
				}
			}
			else
			{
				return string.Empty;
			}			
		}
        /// <summary>
        /// 获取压缩文件的备份类型
        /// </summary>
        /// <param name="privilioString">数据包信息</param>
        /// <returns>备份类型</returns>
		private int GetPrivilioInfoForBackupType(string privilioString)
		{
			// Scans every line but the final empty one for the backupType key. Only the
			// data-backup label gives 0, and any other value or a missing key gives 1. Callers
			// validate the header first, since a line without = would throw on flag[1].
			int type = 1;//备份类型 默认为完整备份
			string[] sArray = privilioString.Split('\n');
			int count = sArray.Length;
			string[] xx = new string[count];
			string[] yy = new string[count];
			for (int i = 0; i < sArray.Length - 1; i++)
			{
				string[] flag = sArray[i].Split('=');
				xx[i] = flag[0].TrimStart(new char[0]);
				yy[i] = flag[1];
				if (xx[i] == "backupType")//备份类型
				{
					if (yy[i] == "数据备份")
					{
						type = 0;//0为数据备份
						break;
					}
					else
					{
						type = 1;//1为完整备份
						break;
					}
				}
			}
			return type;
		}

        /// <summary>
        /// 获取系统包内的信息
        /// </summary>
        /// <param name="sysString">备份信息文本</param>
        /// <returns>信息</returns>
		private string[] GetSysInfo(string sysString)
		{
			// Returns only the values of the @-separated key=value pairs. For example,
			// n=Name@r=Remark@s=1 gives Name, Remark and 1, which saveRow reads as name, remark
			// and isSystem.
			string[] sArray = sysString.Split('@');
			int count = sArray.Length;
			string[] xx = new string[count];
			string[] yy = new string[count];
			for (int i = 0; i < sArray.Length; i++)
			{
				string[] flag = sArray[i].Split('=');
				xx[i] = flag[0];
				yy[i] = flag[1];
			}
			return yy;
		}

        /// <summary>
        /// 保存信息到DB
        /// </summary>
        /// <param name="pkId">ID</param>
        /// <param name="sys">备份信息</param>
        /// <param name="filename">文件名</param>
        /// <param name="type">备份类型</param>
		private void saveRow(int pkId, string[] sys, string filename, int type)
		{
			// Id 0 is requested only to obtain an empty table with the right schema for NewRow.
			// The new row is passed to ModifyData with pkId 0, and the grid is rebound afterwards.
			DataSet ds = new DataSet();
			GetData getdata = new GetData();
			ds = getdata.BackupInfoByPkId(pkId);

			DataRow dr = ds.Tables["table"].NewRow();
			dr["isSystem"] = sys[2];
			dr["name"] = sys[0];
			dr["pkId"] = pkId;
			dr["zipName"] = filename;
			dr["updateTime"] = DateTime.Now;
			dr["remark"] = sys[1];
			dr["type"] = type;
			new ModifyData().BackupInfo(dr);
			init();
		}
        /// <summary>
        /// 保存信息到DB
        /// </summary>
        /// <param name="pkId">ID</param>
        /// <param name="name">名称</param>
        /// <param name="filename">文件名</param>
        /// <param name="type">类型</param>
		private void saveRow(int pkId, string name, string filename, int type)
		{
			// Same as the system overload, but isSystem is 0 and the remark comes from
			// InfoTextBox.
			DataSet ds = new DataSet();
			GetData getdata = new GetData();
			ds = getdata.BackupInfoByPkId(pkId);

			DataRow dr = ds.Tables["table"].NewRow();
			dr["isSystem"] = 0;
			dr["name"] = name;
			dr["pkId"] = pkId;
			dr["zipName"] = filename;
			dr["updateTime"] = DateTime.Now;
			dr["remark"] = this.InfoTextBox.Text;
			dr["type"] = type;
			new ModifyData().BackupInfo(dr);
			init();
		}
        /// <summary>
        /// 创建随机文件名
        /// </summary>
        /// <returns></returns>
		private string buildZipName()
		{
			// The extension is derived from a.ascx by ConvertString.FileName, and the name is
			// privilio followed by two random parts.
			string extension = ConvertString.FileName("a.ascx");
			string fileName = "privilio" + ConvertString.RndFilename(20) + ConvertString.RndString(5)  + extension;
			return fileName;
		}
        /// <summary>
        /// 下载数据包
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void downLoad_Click(object sender, System.EventArgs e)
		{
			// Both the address and the name are required, and the name must not already exist.
			if (this.url.Text.Trim() == "" || urlName.Text.Trim() == "")
			{
				this.alert("名称不能为空！");
				return;
			}
			if (isExistingBackupName(this.urlName.Text.Trim()))
			{
				this.alert("该备份包已经存在，请重新命名！");
				return;
			}
			string url = this.url.Text.Trim();
			string fileName;

			fileName = buildZipName();
			string savePath = this.Server.MapPath(@"..\..\Backup\" + fileName);
			try
			{
				// The file is downloaded into Backup under a random name; any download failure
				// alerts and stops.
				this.SaveRemoteFile(savePath, url);
			}
			catch
			{
				this.alert("远程上传备份文件失败！");
				return;
			}
			string privilioString = getPrivilioInfo(fileName);
			if (!checkPrivilioInfoString(privilioString))
			{
				alert("此数据包不是ZDSoft网站生成系统备份数据包或者数据包已经损坏！");
				File.Delete(savePath);
				return;
			}
			// A package that passes the header check is always recorded as type 1 with the entered
			// name.
			saveRow(0,this.urlName.Text.Trim(), fileName, 1);
			alert("远程上传备份文件成功！");
		}   
        /// <summary>
        /// 保存远程备份
        /// </summary>
        /// <param name="SaveFileName">保存文件名</param>
        /// <param name="RemoteFileUrl">远程URL</param>
		private void SaveRemoteFile(string SaveFileName, string RemoteFileUrl)
		{
			// DownloadFile blocks until the whole file is saved and throws on failure, which the
			// caller catches.
			WebClient Client = new WebClient();
			Client.DownloadFile(RemoteFileUrl, SaveFileName);
		}

        /// <summary>
        /// 自动备份
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
		protected void auto_Click(object sender, System.EventArgs e)
		{
			// Registers every file in Backup that has no grid row and has a valid header. sss
			// collects the added names for the operation log.
			string sss = "";
			string path = this.Server.MapPath(@"..\..\Backup\");
			string[] files = Directory.GetFiles(path);
			int x = 0;
			bool isExit;
			string fileName;
			string privilioPath;
			string PrivilioFileName;
			foreach (string file in files)
			{
				isExit = false;
				fileName = System.IO.Path.GetFileName(file);
				privilioPath = System.IO.Path.GetDirectoryName(file);
				
				foreach (DataGridItem dgi in pageGrid.Items)
				{
					string compareName = dgi.Cells[6].Text.Trim();
					if (fileName == compareName)
					{
						isExit = true;
						break;
					}
				}
				if (!isExit)
				{
					//判断是否为自动备份的 nsy许可文件 还是 模板文件
					string className;
					bool  privilioExit;
					privilioExit = checkPrivilioInfoString(getPrivilioInfo(fileName));
					if (!privilioExit)
					{
						//不是备份的nsy类型文件，不处理
						continue;
					}
					className = System.IO.Path.GetExtension(fileName).ToLower();
					// Files whose extension is not .ascx are renamed to a new name from
					// buildZipName before being registered.
					if (className != ".ascx") //否则为模板文件，重命名为"privilioRandomNumber.ascx"
					{
						PrivilioFileName = buildZipName();
						System.IO.File.Move(file,privilioPath + @"\" + PrivilioFileName);
						fileName = PrivilioFileName;
					}
					int backupType;
					backupType = GetPrivilioInfoForBackupType(getPrivilioInfo(fileName));
					// hh is the 12-hour field, and files handled within the same second receive
					// the same name.
					string autoName = "自动备份" + DateTime.Now.ToString("yyyyMMddhhmmss");
					this.saveRow(0, autoName, fileName, backupType);
					x++;
					sss = sss + "<br>" + autoName + "[" + (backupType == 0 ? "数据备份" : "完整备份") + "]";
				}
			}
			alert("自动备份结束,共添加" + x.ToString() + "个备份文件到列表中!");
			this.explain.Visible = false;
			this.auto.Visible = false;
			this.SetOperationLog("备份恢复操作：自动备份","操作成功","自动备份：" + sss);
		}
        /// <summary>
        /// 对没出现在数据库中的*.zip文件进行检查
        /// </summary>
		private void checkNotInListZip()
		{
			// Counts the files in Backup that have no grid row and do carry a valid header. The
			// explain label and the auto button are shown only when at least one is found.
			string path = this.Server.MapPath(@"..\..\Backup\");
			string[] files = Directory.GetFiles(path);
			int notInListBackupZipCount = 0;//没出现在数据库中的备份压缩文件的个数
			bool isExit;
			string fileName;
			string dbZipName;
			foreach (string file in files)
			{
				isExit = false;
				fileName = System.IO.Path.GetFileName(file);

				foreach (DataGridItem dgi in pageGrid.Items)
				{
					dbZipName = dgi.Cells[6].Text.Trim();
					if (fileName == dbZipName)//如果出现，则不做处理
					{
						isExit = true;
						break;
					}
				}
				if (!isExit  && checkPrivilioInfoString(getPrivilioInfo(fileName))) //未出现则
				{
					notInListBackupZipCount++;
				}
			}
			if (notInListBackupZipCount > 0)
			{
				explain.Text = "共有" + notInListBackupZipCount.ToString() + "个备份压缩包文件未添加到列表中！";
				explain.Visible = true;
				auto.Visible = true;
			}
		}

        /// <summary>
        /// 重写备份配置文件
        /// </summary>
        /// <param name="type"></param>
		private void setPrivilioInfoFile(int type)
		{
			// Writes Images\privilio.ini. checkPrivilioInfoString requires the sn marker on the
			// first line and versionId on the second, so those two are written before the other
			// unit columns. pkId is left out.
			GetData getdata = new GetData();
			DataSet unitInfo_ds = new DataSet();
			//取单位管理信息
			unitInfo_ds = getdata.UnitInfo();
			DataRow dr = unitInfo_ds.Tables["table"].Rows[0];
			string filename = this.Server.MapPath(@"..\..\images\privilio.ini");
			StreamWriter fileWriter = File.CreateText(filename);
			fileWriter.WriteLine("sn=galvador");
			foreach(DataColumn col in unitInfo_ds.Tables["table"].Columns)
			{
				if (col.ToString().Trim() == "versionId")
				{
					fileWriter.WriteLine(col.ToString().Trim() + "=" + dr[col.ToString().Trim()].ToString());
				}
			}
			// The other columns follow in table order. Line index 4 (the package kind) and index
			// 10 (the version key used by GetDataPackageVersion) therefore depend on the column
			// order of the unit info table.
			foreach(DataColumn col in unitInfo_ds.Tables["table"].Columns)
			{
				if (col.ToString().Trim() != "versionId" && col.ToString().Trim() != "pkId")
				{
					fileWriter.WriteLine(col.ToString().Trim() + "=" + dr[col.ToString().Trim()].ToString());
				}
			}
				// The type label written here is what GetPrivilioInfoForBackupType later reads,
				// and the creation time uses the current culture's format.
				fileWriter.WriteLine("backupType=" + (type==1?"完整备份":"数据备份"));
				fileWriter.WriteLine("创建压缩包名称=" + this.bannerName.Text.Trim());
				fileWriter.WriteLine("压缩包创建时间=" + DateTime.Now);

			fileWriter.Close();
		}
        /// <summary>
        /// 获取压缩包中的备份配置文本信息
        /// </summary>
        /// <param name="fileName">压缩文件名</param>
        /// <returns></returns>
		public string getPrivilioInfo(string fileName)
		{
			// Reads the privilio.ini entry from the named zip in Backup.
			string zipedFile = this.Server.MapPath(@"..\..\Backup\");
			string unZipDir = this.Server.MapPath(@"..\");
			string[] args = new string[3];
			args[0] = zipedFile + fileName;
			args[1] = unZipDir;
			args[2] = "privilio.ini";
			return getPrivilioZipInfo(args);
		}

        /// <summary>
        /// 获取压缩包中的配置文本信息
        /// </summary>
        /// <param name="args">压缩包文件名</param>
        /// <returns>获取压缩包中的信息备份配置文本信息</returns>
		public string getPrivilioZipInfo(string[] args)
		{
			string privilioInfo = "";
			// The file is opened before the try, so a missing zip throws to the caller, while
			// errors while reading entries are caught below.
			ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));

			string destDir = System.IO.Path.GetDirectoryName(args[1]);

			ZipEntry theEntry;
			try
			{
				// Stops at the first non-directory entry whose file name equals args[2], whatever
				// folder it sits in, and decodes its bytes as UTF-8, which is the encoding
				// File.CreateText uses in setPrivilioInfoFile.
				while ((theEntry = s.GetNextEntry()) != null)
				{
					if (!theEntry.IsDirectory) 
					{
						String fileName = Path.GetFileName(theEntry.Name);
						String filePath = Path.GetDirectoryName(theEntry.Name); 
						if ( fileName == args[2])
						{
							try
							{
								int size = 2048;
								byte[] data = new byte[2048];
								MemoryStream info = new MemoryStream();
								while (true) 
								{
									size = s.Read(data, 0, data.Length);
									if (size > 0) 
									{
										info.Write(data, 0, size);
									}
									else 
									{
										break;
									}
								}
								System.Text.Encoding a1 =  System.Text.Encoding.UTF8;
								privilioInfo = a1.GetString(info.ToArray());
								break;
							}
							catch
							{
								throw;
							}
						}
					}
				}
				s.Close();
				
			}
			catch
			{
				// A read error closes the stream and returns whatever text was collected, usually
				// empty, which the header checks then reject.
				s.Close();
			}
			// Null and carriage-return characters are removed so that the callers can split lines
			// on \n alone.
			privilioInfo = privilioInfo.Replace("\0","");
			privilioInfo = privilioInfo.Replace("\r","");
			
			return privilioInfo;

		}
        /// <summary>
        /// 转换成改行的字符
        /// </summary>
        /// <param name="privilioInfo"></param>
        /// <returns></returns>
		private string webString(string privilioInfo)
		{
			privilioInfo = privilioInfo.Replace("\n","<br>");
			return privilioInfo;
		}
        /// <summary>
        /// 检测是否为有效许可文件
        /// </summary>
        /// <param name="privilioString">许可文件</param>
        /// <returns></returns>
		public bool checkPrivilioInfoString(string privilioString)
		{
			// Needs at least 5 split elements, and every element but the last must contain =. The
			// first key must be sn with the fixed marker value and the second must be versionId.
			// Only the text between the first and second = is kept as a value.
			string[] sArray = privilioString.Split('\n');
			int count = sArray.Length;
			if (sArray.Length < 5)
			{
				return false;
			}
			string[] xx = new string[count];
			string[] yy = new string[count];
			for (int i = 0; i < sArray.Length - 1; i++)
			{
				string[] flag = sArray[i].Split('=');
				if (flag.Length < 2)
				{
					return false;
				}
				xx[i] = flag[0].TrimStart(new char[0]);
				yy[i] = flag[1];
			}
			if (xx[1] == "versionId" && xx[0] == "sn" && yy[0] == "galvador")
			{
#region 增加新的验证 防止指定恶意构造假数据进行撞库破解
				// When line index 4 carries the system template marker, the last real line must be
				// privilio with a non-empty value; any other kind passes.
				if (yy[4] == "浙大网络系统模板包")
				{
					if (xx[count - 2] == "privilio" && yy[count - 2] != string.Empty)
					{
						return true;
					}
					else
					{
						return false;
					}
				}
				else
				{
					return true;
				}
#endregion
			}
			return false;
		}

        /// <summary>
        /// 获取备份包的模板预览图
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="backupName"></param>
		public  void getTemplatePreview(string fileName, string backupName)
		{
			// Extracts the package's preview images into Backup\PreviewTemplate under the backup
			// name, which is the folder del removes.
			string zipedFile = this.Server.MapPath(@"..\..\Backup\");
			string unZipDir = this.Server.MapPath(@"..\..\Backup\PreviewTemplate\" + backupName);
			string[] args = new string[3];

			//判断文件夹是否存在,不存在则创建
			if(!System.IO.Directory.Exists(unZipDir))
			{
				System.IO.Directory.CreateDirectory(unZipDir);
			}

			args[0] = zipedFile + fileName;
			args[1] = unZipDir;
			args[2] = "PreviewBackupTemplate";
			UnZipPreviewBackupTemplate(args);
		}
        /// <summary>
        /// 解压备份包的模板预览图
        /// </summary>
        /// <param name="args">带解压的文件信息</param>
		public  static  void UnZipPreviewBackupTemplate(string[] args)
		{
			ZipInputStream s = new ZipInputStream(File.OpenRead(args[0]));
			string zipedFile = args[1];
			Directory.CreateDirectory(zipedFile);
			// Only entries whose folder contains this relative prefix are taken, matching the
			// .\Images\... names written by ZipAllFiles. The prefix is stripped, so
			// .\Images\PreviewBackupTemplate\a\b.jpg is written as target + \a\b.jpg.
			string path = ".\\Images\\PreviewBackupTemplate";
			try
			{
				ZipEntry theEntry;
				while ((theEntry = s.GetNextEntry()) != null)
				{
					string directoryName = Path.GetDirectoryName(theEntry.Name);
					if (directoryName.IndexOf(path, 0) != -1)
					{
						directoryName = directoryName.Replace(path,"");
						string entryPath = theEntry.Name.Replace(path,"");
						// An entry is skipped unless its folder and its full path both resolve
						// inside the target folder.
						if (!IsInsideFolder(zipedFile, zipedFile + "\\" + directoryName)
							|| !IsInsideFolder(zipedFile, zipedFile + "\\" + entryPath)
							|| !IsInsideFolder(zipedFile, zipedFile + entryPath))
						{
							continue;
						}
						string tempDirName = zipedFile + "\\" + directoryName;
						if(!Directory.Exists(tempDirName))
						{
							Directory.CreateDirectory(tempDirName);
						}
						if (theEntry.IsDirectory) 
						{						
							tempDirName = zipedFile + "\\" + theEntry.Name;
							Directory.CreateDirectory(tempDirName); 						
						}
						else
						{
							string fileName = Path.GetFileName(theEntry.Name);
							//替换不必要的字符
							if(fileName != string.Empty )
							{
								//进度条进度
								double sf = theEntry.Size;
								//整理数据文件大小
								sf = sf / 1024; //到kz
								FileStream streamWriter = File.Create(zipedFile + theEntry.Name.Replace(path,""));
								try
								{
									int size = 2048;
									byte[] data = new byte[2048];
									while (true) 
									{
										size = s.Read(data, 0, data.Length);
										if (size > 0) 
										{
											streamWriter.Write(data, 0, size);
										}
										else 
										{
											break;
										}
									}
									streamWriter.Close();
								}
								catch
								{
									streamWriter.Close();
									throw;
								}

							}
						}					
					}
					
				}
				s.Close();
			}
			catch (Exception e)
			{
				// Errors are written to the console and swallowed, so the caller gets no exception
				// and a partly extracted folder may remain.
				Console.WriteLine("{0}",e.Message);
				s.Close();
			}
		}

		/// <summary>
		/// 更新备份包信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void EditButton_Click(object sender, System.EventArgs e)
		{
			// The row is loaded by the page's pkId, its pkId column is then set from the session
			// value stored by editInfo, and the row is saved with the new name and remark.
			if (bannerName.Text.Trim().Equals(string.Empty))
			{
				alert("模板名称不能为空！");
				return;
			}
			DataSet backup_ds = new DataSet();
			GetData getdata = new GetData();
			backup_ds = getdata.BackupInfoByPkId(pkId);
			DataRow dr = backup_ds.Tables["table"].Rows[0];
			dr["name"] = this.bannerName.Text.Trim();
			dr["pkId"] = Convert.ToInt32(Session["BackUpInfoPkId"]);
			dr["remark"] = this.InfoTextBox.Text;
			new ModifyData().BackupInfo(dr);
			this.backupType.Enabled = true;
			this.backupType.SelectedIndex = 0;
			// The response ends after the alert and reload scripts, so nothing later in the page
			// lifecycle runs.
			Response.Write("<script>alert('修改成功!')</script>");
			Response.Write("<script>location='operate.aspx'</script>");
			Response.End();
		}
        /// <summary>
        /// 获取许可文件中的版本号
        /// </summary>
        /// <param name="privilioString">许可压缩流</param>
        /// <returns>版本号，无效时返回error</returns>
		private string checkVersion(string privilioString)
		{
			// Returns the versionId value with a leading v added unless one is already there in
			// either case, so 4.0 becomes v4.0 and V4.0 stays V4.0. It returns "error" when the sn
			// marker or the versionId key is not where expected.
			string[] sArray = privilioString.Split('\n');
			int count = sArray.Length;
			string[] xx = new string[count];
			string[] yy = new string[count];
			for (int i = 0; i < sArray.Length - 1; i++)
			{
				string[] flag = sArray[i].Split('=');
				xx[i] = flag[0].TrimStart(new char[0]);
				yy[i] = flag[1];
			}
			if (xx[1] == "versionId" && xx[0] == "sn" && yy[0] == "galvador")
			{
				if (!yy[1].ToLower().StartsWith("v"))
				{
					return "v" + yy[1];
				}
				else
				{
					return yy[1];
				}
			}
			return "error";
		}
        /// <summary>
        /// 获取压缩包的版本
        /// </summary>
        /// <param name="privilioString">压缩包文本信息</param>
        /// <returns></returns>
		private string GetDataPackageVersion(string privilioString)
		{
			// Requires the key at line index 10 to be version, and returns the last three
			// characters of its value, which GetPrivilioVersion matches against the three edition
			// labels. Otherwise it returns "error".
			string[] sArray = privilioString.Split('\n');
			int count = sArray.Length;
			string[] xx = new string[count];
			string[] yy = new string[count];
			for (int i = 0; i < sArray.Length - 1; i++)
			{
				string[] flag = sArray[i].Split('=');
				xx[i] = flag[0].TrimStart(new char[0]);
				yy[i] = flag[1];
			}
			if (xx[10] == "version" && xx[0] == "sn" && yy[0] == "galvador")
			{
				return yy[10].Substring(yy[10].Length - 3, 3);
			}
			return "error";
		}
	}
}
