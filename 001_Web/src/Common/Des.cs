namespace Common
{
	/// <summary>
	/// 信息检索结果集的加密解密（Module/InfoSearch 加密，Module/infoSearchResult 解密），与 SystemFramework.des 相同
	/// </summary>
	public class Des : SystemFramework.des
	{
	}
}
