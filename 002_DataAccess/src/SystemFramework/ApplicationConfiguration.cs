using System;
using System.Configuration;

namespace SystemFramework
{
	/// <summary>
	/// 应用程序配置：数据库连接串取自 Web.config 的 connectionStrings（名为 Dsn），
	/// 注册信息取自 appSettings 的 zdsoftsbw 项，格式与 sbwFunctionControle.setRegInfo 写入的相同：
	/// companyname=X;serialno=Y;username=Z
	/// </summary>
	public class ApplicationConfiguration
	{
		private static string companyName;
		private static string serialNo;
		private static string userName;

		static ApplicationConfiguration()
		{
			// Without the setting, all three values stay null until they are set.
			string regInfo = ConfigurationManager.AppSettings["zdsoftsbw"];
			if (regInfo == null)
			{
				return;
			}
			foreach (string pair in regInfo.Split(';'))
			{
				int i = pair.IndexOf('=');
				if (i < 0)
				{
					continue;
				}
				// Keys are trimmed and matched without case, but values are kept exactly as
				// written. A pair without "=" is skipped, and a repeated key keeps its last value.
				string value = pair.Substring(i + 1);
				switch (pair.Substring(0, i).Trim().ToLower())
				{
					case "companyname": companyName = value; break;
					case "serialno": serialNo = value; break;
					case "username": userName = value; break;
				}
			}
		}

		/// <summary>
		/// SQL Server 连接串
		/// </summary>
		public static string Dsn
		{
			get { return ConfigurationManager.ConnectionStrings["Dsn"].ConnectionString; }
		}

		public static string CompanyName
		{
			get { return companyName; }
			set { companyName = value; }
		}

		public static string SerialNo
		{
			get { return serialNo; }
			set { serialNo = value; }
		}

		public static string UserName
		{
			get { return userName; }
			set { userName = value; }
		}
	}
}
