/*
 * Static wrapper over one shared ContributeServiceProxy that talks to the Contribute.asmx service
 * under Config.shareUrl. Each call swallows exceptions: the two bool methods return false on
 * failure and GetSiteContributeClass returns null.
 */
using System.Data;
using System.Data.SqlClient;
using System.Web;
using webBase;
using Upgrade;
using DataAccess;
using System.Xml.Serialization;
using DataAccess.Model;

/// <summary>
/// WebServiceUtil 的摘要说明
/// 用于进行对webService网站投稿服务的调用
/// </summary>

public class WebServiceUtil
{
    /// <summary>
    /// Created once, when the class is first used, and shared by all callers.
    /// </summary>
    static ContributeServiceProxy serviceProxy = new ContributeServiceProxy(Config.shareUrl + "/Service/Contribute.asmx");
    public WebServiceUtil()
    {       
       
    }
    /// <summary>
    /// 获取是否（生成中心）支持网站投稿
    /// </summary>
    public static bool IsAllowSiteContribute()
    {
        bool IsAllow = false;
        try
        {
            // Any failure reads as "not allowed".
            IsAllow = serviceProxy.IsAllowContribute();
        }
        catch { }
        return IsAllow;
    }
    /// <summary>
    /// 获取（生成中心）栏目
    /// </summary>
    /// <returns></returns>
    public static DataSet GetSiteContributeClass()
    {
        DataSet ds = null;
        try
        {
            // Callers must handle a null result when the call fails.
            ds = serviceProxy.GetSiteContributeClass();
        }
        catch { }
        return ds;
    }
    /// <summary>
    /// 保存投稿内容
    /// </summary>
    public static bool SaveContribute(SiteContribute sc)
    {
        bool flag = false;
        try
        {
            serviceProxy.SaveContribute(sc);
            // Set only if SaveContribute returns without throwing.
            flag = true;
        }
        catch
        {
            flag = false;
        }
        return flag;
    }
}
