using System.Configuration;
using System.Data;

namespace SystemFramework
{
	/// <summary>
	/// 客户定制功能控制：从模板列表中去掉为其他客户定制（OEM）的模板。
	/// 这些模板的代码是本安装的设置：Web.config 中 appSettings 的 CustomizeItems 项，以逗号分隔，没有时不去掉任何模板。
	/// 与 web.Admin.sbwFunctionControle.itemControle 一样直接删除视图中的行，所以调用处之后再设 RowFilter 也不会让它们出现。
	/// </summary>
	public class CustomizeFunctionControle
	{
		public static DataView ItemControle(DataView dv)
		{
			string items = ConfigurationManager.AppSettings["CustomizeItems"];
			if (string.IsNullOrEmpty(items))
			{
				return dv;
			}
			foreach (string code in items.Split(','))
			{
				for (int i = dv.Count - 1; i >= 0; i--)
				{
					if (dv[i]["code"].ToString() == code.Trim())
					{
						dv.Delete(i);
					}
				}
			}
			return dv;
		}
	}
}
