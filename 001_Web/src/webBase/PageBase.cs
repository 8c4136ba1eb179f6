using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace webBase
{
	/// <summary>
	/// 管理页和前台页的基类：提示脚本、下拉框选中、分页、路径前缀和上传垃圾文件的清理。
	/// </summary>
	public class PageBase : System.Web.UI.Page
	{
		/// <summary>
		/// 单机版（ASP应用生成）检查的结果。管理端和用户端、以及各页面用过不同的名称，
		/// 同一种结果的名称取同一个值，以便各页面的判断都能命中。
		/// </summary>
		public enum StatusOfCheckingStandAlone
		{
			//序列号非法：已授权（标记为1）而序列号不是ASP子站序列号，或加密的注册信息与本机不符
			ASPSerialInvalid = 0,
			/// <summary>
			/// Aliases equal their group's first value, so a switch cannot list two aliases of the
			/// same group as cases.
			/// </summary>
			Authenticated_Build_By_User = ASPSerialInvalid,
			IllegalSerialNo = ASPSerialInvalid,
			Illegal = ASPSerialInvalid,
			error = ASPSerialInvalid,
			unValid = ASPSerialInvalid,
			NotInstallSoftware = ASPSerialInvalid,

			//序列号与已注册序列号不一致：未授权（标记为0）而序列号是ASP子站序列号，或加密的注册信息与本机不符
			SerialAuthorizationCodeInvalid = 1,
			Unauthenticated_Build_By_Designer = SerialAuthorizationCodeInvalid,
			UnequalSerialNo = SerialAuthorizationCodeInvalid,
			Inconsistent = SerialAuthorizationCodeInvalid,
			notEqual = SerialAuthorizationCodeInvalid,
			formatDiffer = SerialAuthorizationCodeInvalid,
			NoStandAlone = SerialAuthorizationCodeInvalid,
			DefferentMachine = SerialAuthorizationCodeInvalid,

			//已授权且序列号相符
			SerialNoAuthorized = 2,
			Authenticated_Build_By_Designer = SerialNoAuthorized,
			None = SerialNoAuthorized,
			Validate = SerialNoAuthorized,
			normal = SerialNoAuthorized,
			Success = SerialNoAuthorized,

			//未授权且序列号相符
			SerialValid = 3,
			Unauthenticated_Build_By_User = SerialValid
		}

		#region 提示
		protected void alert(string message)
		{
			new ModulePart(this).alert(message);
		}

		protected void close()
		{
			Response.Write("<script>window.close()</script>");
		}

		/// <summary>
		/// 点击控件时先确认，message 按脚本字符串原样放入。
		/// </summary>
		protected void confirm(WebControl control, string message)
		{
			control.Attributes["onclick"] = "return confirm('" + message + "');";
		}

		/// <summary>
		/// 弹出新窗口打开 url。
		/// </summary>
		protected void pop(string url, int width, int height)
		{
			Response.Write("<script>window.open('" + url + "','','width=" + width + ",height=" + height + ",scrollbars=yes,resizable=yes')</script>");
		}
		#endregion

		#region 下拉框
		/// <summary>
		/// 选中文字为 text 的项，没有时选中值为 text 的项。
		/// </summary>
		protected void dropDown(DropDownList list, string text)
		{
			ListItem item = list.Items.FindByText(text);
			// Matching by text comes first, and the value is tried only when no text matches.
			select(list, item != null ? item : list.Items.FindByValue(text));
		}

		protected void dropDown(DropDownList list, int value)
		{
			select(list, list.Items.FindByValue(value.ToString()));
		}

		protected void dropDownValue(DropDownList list, string value)
		{
			select(list, list.Items.FindByValue(value));
		}

		private static void select(DropDownList list, ListItem item)
		{
			// With no matching item, the current selection stays unchanged.
			if (item != null)
			{
				list.ClearSelection();
				item.Selected = true;
			}
		}
		#endregion

		#region 分页和路径，与模块基类 web.Module.ModuleBase 相同
		protected void turnOverPage(int currentPageIndex, int recordCount, int pageSize, string url, Label showPage)
		{
			new ModulePart(this).turnOverPage(currentPageIndex, recordCount, pageSize, url, showPage);
		}

		/// <summary>
		/// 获得路径前缀 格式为http://主机名/应用程序名/
		/// </summary>
		protected string PathPrefix
		{
			get
			{
				return new ModulePart(this).PathPrefix;
			}
		}

		/// <summary>
		/// 借用模块基类的提示、分页和路径前缀，使页面与模块的输出一致。
		/// </summary>
		private class ModulePart : web.Module.ModuleBase
		{
			/// <summary>
			/// Each call wraps this page in a new ModulePart, so the module code writes to this
			/// page's response.
			/// </summary>
			public ModulePart(Page page)
			{
				Page = page;
			}

			public new void alert(string message)
			{
				base.alert(message);
			}

			public new void turnOverPage(int currentPageIndex, int recordCount, int pageSize, string url, Label showPage)
			{
				base.turnOverPage(currentPageIndex, recordCount, pageSize, url, showPage);
			}

			public new string PathPrefix
			{
				get { return base.PathPrefix; }
			}
		}
		#endregion

		#region 上传后未保存的文件
		/// <summary>
		/// 记下上传的文件（物理路径），保存信息后置为 "" 清空记录；未保存就离开时由 delRubbishFiles() 删除。
		/// </summary>
		protected string RubbishFileNames
		{
			set
			{
				// Appends "path|". After two uploads the session holds "a|b|". A missing session
				// value counts as empty, and "" clears the list.
				Session["fileNames"] = value == "" ? "" : Session["fileNames"] + value + "|";
			}
		}

		/// <summary>
		/// 删除本会话上传后未保存的文件。
		/// </summary>
		protected void delRubbishFiles()
		{
			new dustbinFile().delRubbishFiles();
		}

		/// <summary>
		/// 删除内容中引用的上传文件（images/uploadfiles/ 下），用于删除信息时。
		/// </summary>
		protected void delRubbishFiles(string content)
		{
			// The name stops at a quote, whitespace, "<", ">", "?" or "#", so query strings and
			// fragments are not taken as part of the file name.
			foreach (Match m in Regex.Matches(content, "images/uploadfiles/([^\"'\\s<>?#]+)", RegexOptions.IgnoreCase))
			{
				delRubbishFile(m.Groups[1].Value);
			}
		}

		/// <summary>
		/// 删除 images/uploadfiles/ 下的一个文件，fileName 可带相对路径，但不能出 images 文件夹。
		/// </summary>
		protected void delRubbishFile(string fileName)
		{
			if (fileName.Trim() == "")
			{
				return;
			}
			char separator = Path.DirectorySeparatorChar;
			// Exactly one trailing separator, so StartsWith cannot match a sibling folder such as
			// images2.
			string images = Path.GetFullPath(Server.MapPath("~/images/")).TrimEnd('/', '\\') + separator;
			// GetFullPath resolves "..", so the prefix check below sees the real target. Files
			// outside images are never deleted.
			string file = Path.GetFullPath(images + "uploadfiles" + separator + fileName.Replace('\\', separator).Replace('/', separator));
			if (file.StartsWith(images, StringComparison.OrdinalIgnoreCase) && File.Exists(file))
			{
				File.Delete(file);
			}
		}
		#endregion

		/// <summary>
		/// 按 WSDL 在运行时生成代理并调用 Web 服务，做法与 web.Module.shareNews 中的相同。
		/// </summary>
		public static object InvokeWebservice(string url, string @namespace, string classname, string methodname, object[] args)
		{
			return web.Module.shareNews.InvokeWebservice(url, @namespace, classname, methodname, args);
		}
	}
}
