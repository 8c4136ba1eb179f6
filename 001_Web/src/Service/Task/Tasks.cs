/*
 * Exposes the inherited task lookup as a SOAP web method with session enabled. It returns null
 * unless Init(menuID) succeeds, then delegates to the base Search. Without ScriptService it is not
 * callable as JSON from page script.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Script.Serialization;
using System.Web.Script.Services;
using System.Xml.XPath;
using System.ComponentModel;
using System.ServiceModel;
using DataAccess.Model.Task;
using System.Xml.Serialization;
using DataAccess.Model;
namespace Web.Service.Task
{
    [WebService(Namespace = "http://www.galdaza.com/service/task/Tasks.asmx")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class Tasks : Base
    {
        [WebMethod(EnableSession = true)]
        public DataAccess.Model.Task.Tasks Search(int menuID, int id)
        {
            if (!Init(menuID))
                return null;
            // The base prefix is required because this class's own Search has the same signature;
            // without it the call would recurse into itself.
            return base.Search(menuID, id);
        }

    }
}
