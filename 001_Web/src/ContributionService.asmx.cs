/*
 * Exposes a SOAP web service for submissions: one method reports whether submitting is switched
 * on, one returns the list of sections that accept submissions, and one saves a submission. The
 * save method checks the same switch before handing the entity to ModifyData, so a call made while
 * submitting is off returns without storing anything.
 */
using System.ComponentModel;
using System.Data;
using System.Web.Services;
using DataAccess;
using DataAccess.Model;

namespace web
{
    /// <summary>
    /// Contribute 的摘要说明
    /// </summary>
    [WebService( Namespace = "http://tempuri.org/" )]
    [WebServiceBinding( ConformsTo = WsiProfiles.BasicProfile1_1 )]
    [ToolboxItem( false )]
    public class Contribute : System.Web.Services.WebService
    {

        public Contribute()
        {
        }
        /// <summary>
        /// 是否允许投稿
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public bool IsAllowContribute()
        {
            // Only the exact value 1 enables submitting; 0, 2 or any other number counts as off.
            if (webBase.Config.isAllowContribute == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 返回栏目列表
        /// </summary>
        /// <returns></returns>
        [WebMethod]
        public DataSet GetSiteContributeClass()
        {
            GetData gd = new GetData();
            // The DataSet comes straight from GetData and is serialized to the caller unchanged.
            DataSet ds = gd.GetSiteContributeClass();
            return ds;
        }
        /// <summary>
        /// 保存投稿实体
        /// </summary>
        /// <param name="sc"></param>
        [WebMethod]
        public void SaveContribute(DataAccess.Model.SiteContribute sc)
        {
            // This check runs again on the server, so a client cannot bypass it by never calling
            // IsAllowContribute first.
            if (!IsAllowContribute())
            {
                return;
            }
            ModifyData m = new ModifyData();
            m.siteContribute(sc);
        }
    }
}
