/*
 * Adds or edits a link entry for a menu, reading its ids from the query string by position rather
 * than by name. Page_Load checks the user's authority for the menu, fills the grade list with
 * grades up to the user's own, and loads the existing row in edit mode. The Add button saves
 * through ModifyData.LinkGang and redirects to success.aspx, and Cancel returns to
 * manageLinkGang.aspx with the same ids.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace web.User
{
    public partial class addLinkGang : UserPageBase
    {
        /// <summary>
        /// With four values, pkId is the fourth:
        /// ?bigClassId=3&amp;menuId=9&amp;groupId=2&amp;pkId=15 gives 15. A single value is itself
        /// pkId, and any other count gives 0, which SaveRow treats as a new record.
        /// </summary>
        public int pkId
        {	
            get
            {
                if(Request.QueryString.Count==4)
                    return Convert.ToInt32(Request.QueryString[3]);
                if(Request.QueryString.Count==1)
                    return Convert.ToInt32(Request.QueryString[0]);
                return 0;
            }
        }

        /// <summary>
        /// The third query value when there are at least three; otherwise 0.
        /// </summary>
        public int groupId
        {
            get
            {
                if(Request.QueryString.Count>=3)
                    return Convert.ToInt32(Request.QueryString[2]);
                return 0;
            }
        }

        // 当前大类pkId
        protected int bigClassId
        {
            // Always the first query value, whatever its name.
            get{return Convert.ToInt32(Request.QueryString[0]);}
        }
        // 当前栏目pkId
        protected int menuId
        {
            // Always the second query value.
            get{return Convert.ToInt32(Request.QueryString[1]);}
        }

        protected override void OnInit(EventArgs e)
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

        protected void Page_Load(object sender, System.EventArgs e)
        {
            next = Request.Url.ToString();
            bool authority=true;
            // authority starts true and comes back through the ref. Its only effect here is
            // enabling the Add button.
            authorizationUser(menuId,ref authority);
            if(!IsPostBack)
            {
                InitGrade();
                add.Enabled=authority;

                add.Text="添 加";
                // Four query values together with the inherited edit flag load the record for
                // update, and a lone value forces edit mode.
                if(edit&&Request.QueryString.Count==4)
                {
                    BindContent();
                    add.Text="更 新";
                }
                if(Request.QueryString.Count==1)
                {
                    edit=true;
                    BindContent();
                    add.Text="更 新";
                }
                // Only a TopRight of 1 lets the user set the top flag.
                if(TopRight!=1)
                {
                    isTop.Enabled=false;
                }
            }
        }

        /// <summary> 
        /// 等级初始化
        /// </summary> 
        private void InitGrade()
        {
            DataSet ds=new DataSet();
            DataAccess.GetData da=new DataAccess.GetData();
            ds=da.Grade(); 
           
            DataView dv=new DataView();
            dv.Table=ds.Tables["table"];
            // Keeps grades whose pkId does not exceed the user's GradeId: with GradeId 3, rows
            // with pkId 1 to 3 remain when those are the ids present.
            dv.RowFilter="pkId<="+GradeId;
            
            grade.DataSource=dv;
            grade.DataBind();
        }

        private void BindContent ()
        {
            DataAccess.GetData GetData=new DataAccess.GetData();
            DataSet ds=new DataSet();
            ds=GetData.LinkGangByPkId(pkId,GradeId,backGateId);
            // Binds only when exactly one row matched; otherwise the form stays empty.
            if(ds.Tables["table"].Rows.Count==1)
            {
                DataRow dr=ds.Tables["table"].Rows[0];
                name.Text=dr["name"].ToString();
                url.Text=dr["url"].ToString();
                dropDown(grade,dr["grade"].ToString());
                // The selection is cleared first, then the stored gate value is used as a list
                // position. A stored gate of 2 therefore selects the third item.
                gate.SelectedIndex=-1;
                gate.SelectedIndex=Convert.ToInt32(dr["gate"].ToString());
                if(Convert.ToInt32(dr["isTop"].ToString())==1)
                {
                    isTop.Checked=true;
                }
                else
                {
                    isTop.Checked=false;
                }
            }
        }

        protected void add_Click(object sender, System.EventArgs e)
        {
            if(edit)
            {
                // Edit mode updates the record identified by the query string; otherwise 0
                // requests a new one.
                SaveRow(pkId);
            }
            else
            {
                SaveRow(0);
            }
        }

        private void SaveRow(int pkId)
        {
            DataSet ds=new DataSet();
            DataAccess.GetData GetData=new DataAccess.GetData();
            DataAccess.ModifyData MD=new DataAccess.ModifyData();

            // For a new record, the query result supplies the table's columns. NewRow builds a row
            // with that schema, which is passed to LinkGang without being added to the table.
            ds=GetData.LinkGangByPkId(pkId,GradeId,backGateId);
            DataRow dr;
            if(pkId==0)
            {
                dr=ds.Tables["table"].NewRow();
                // New rows start at pkId 0 with zero ordering, height and width, the inherited
                // passed value, and the menu and group from the query string.
                dr["pkId"]=0;
                dr["ordering"]=0;
                dr["passed"]=passed;
                dr["MenuId"]=menuId;
                dr["groupId"]=groupId;
                dr["height"]=0;
                dr["width"]=0;
            }
            else
                dr=ds.Tables["table"].Rows[0];
            
            dr["name"]=name.Text.Trim();
            dr["url"]=url.Text.Trim();
            dr["gate"]=Convert.ToInt32(gate.SelectedItem.Value);
            dr["gradeId"]=Convert.ToInt32(grade.SelectedItem.Value);
            dr["updateTime"]=DateTime.Now;
            dr["updateIp"]=Request.UserHostAddress;
            dr["isTop"]=isTop.Checked?1:0;
            dr["userId"]=UserId;
            dr["IsPicLink"]=0;
            MD.LinkGang(dr);
            // The redirect runs only after LinkGang returns and carries the big class and menu
            // back.
            Response.Redirect("success.aspx?bigClassId="+bigClassId.ToString()+"&menuId="+menuId.ToString());
        }

        protected void cancel_Click(object sender, System.EventArgs e)
        {
            // Builds the return link from the same positional ids, so groupId is 0 unless at least
            // three values were given.
            string urls = PathPrefix + "user/manageLinkGang.aspx?bigClassId="+bigClassId+"&menuId="+menuId+"&groupId="+groupId;
            Response.Redirect(urls);
        }
}
}
