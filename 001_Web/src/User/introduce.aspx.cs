/*
 * Shows one person's profile after the user authorization check. The person id comes from the
 * query string, and the record is loaded with the page's grade and gate ids. The name label gets
 * optional sex, department and honour lines, and the image link and markup use the stored picture
 * at double its recorded size.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace web.User
{
    public partial class introduce : UserPageBase
    {
        /// <summary>
        /// Uses the first query string value whatever its key; a missing or non-numeric value gives
        /// 0.
        /// </summary>
        private int pkId
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Request.QueryString[0].ToString());
                }
                catch
                {
                    return 0;
                }
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            // Authorization runs on every request, before any data is read.
            authorizationUser();
            if (!IsPostBack)
            {
                init();
            }
        }
        private void init()
        {
            DataAccess.GetData g = new DataAccess.GetData();
           DataSet d = new DataSet();
           d= g.PeopleByPkId(pkId, GradeId,GateId);
           if (d.Tables["table"].Rows.Count == 0)
           {
               return;
           }
           DataRow dr = d.Tables["table"].Rows[0];
           name.Text = dr["name"].ToString();

           // Sex is appended only when introduceType is 0, followed by a line break.
           if (Convert.ToInt32(dr["introduceType"].ToString()) == 0)
           {
               name.Text = name.Text + " " + dr["sex"].ToString() + "<br>";
           }
           if (dr["department"].ToString() != "")
           {
               name.Text = name.Text + dr["department"].ToString() + "<br>";
           }
           if (dr["honorType"].ToString() != "")
           {
               name.Text = name.Text + dr["honorType"].ToString() + "<br>";
           }
           if (dr["honorGrade"].ToString() != "")
           {
               name.Text = name.Text + dr["honorGrade"].ToString() + "<br>";
           }
           content.Text = dr["introduce"].ToString();
           // The link points at the uploaded file itself, while the markup built below sets the
           // shown size.
           this.image.NavigateUrl = PathPrefix + "images/uploadfiles/" + dr["pic"].ToString();
           // The stored size is doubled, e.g. height 60 and width 80 become 120 and 160.
           int height=Convert.ToInt32(dr["height"].ToString()) * 2;
           int width=Convert.ToInt32(dr["width"].ToString()) * 2;
           this.image.Text = webBase.ConvertString.htmlString(PathPrefix,dr["pic"].ToString(), height, width,webBase.Config.uploadUploadFiles);
          
        }
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }
        private void InitializeComponent()
        {
        }
    }
}
