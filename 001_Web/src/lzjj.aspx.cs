/*
 * Serves JavaScript that document.writes the HTML-encoded name of the Boards record from
 * GetAnyone(266568); a null result writes nothing, leaving an empty script.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess.Model;

namespace web
{
    public class lzjj : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            Response.ContentType = "application/x-javascript";
            Boards _model = DataAccess.Model.Boards.GetAnyone(266568);
            if (_model != null)
            {
                Response.Write("document.write(\"" + HttpUtility.HtmlEncode(_model.Name) + "\");");
            }
        }
    }
}
