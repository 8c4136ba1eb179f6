/*
 * Shows the details of one field record as read-only labels, looked up by the integer in the first
 * query-string value. On first load with a nonzero id, init fetches the record and copies each
 * column into its label. It turns the type code into a display word and the three flag columns
 * into yes/no text.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using web.Admin;
using webBase;

public class User_FieldView : AdminPageBase
{
    protected HtmlForm form1;
    protected Label lbAllowNull;
    protected Label lbIsOnly;
    protected Label lbIsSystem;
    protected Label lbName;
    protected Label lbShowComments;
    protected Label lbShowName;
    protected Label lbShowType;
    protected Label lbShowValue;
    protected Label lbSize;
    protected Label lbType;

    /// <summary>
    /// Maps only varchar, int and datetime to display words; any other type name gives an empty
    /// string.
    /// </summary>
    private string ConvertToType(string type)
    {
        string str = "";
        switch (type)
        {
            case "varchar":
                str = "文本型";
                break;

            case "int":
                str = "数字型";
                break;

            case "datetime":
                str = "日期型";
                break;
        }
        return str;
    }

    private void init()
    {
        DataSet set = new DataAccess.GetData().SignUpBuildFieldByPkId(PkId);
        // Uses only the first row of the first table returned for the id.
        DataRow dr = set.Tables[0].Rows[0];
        this.lbName.Text = dr["Name"].ToString();
        this.lbType.Text = this.ConvertToType(dr["Type"].ToString());
        this.lbSize.Text = dr["Size"].ToString();
        this.lbShowName.Text = dr["ShowName"].ToString();
        this.lbShowType.Text = dr["ShowType"].ToString();
        this.lbShowValue.Text = dr["ShowValue"].ToString();
        this.lbShowComments.Text = dr["ShowComments"].ToString();
        // A flag shows yes only when its text is exactly "1"; any other value, including a null
        // column, shows no.
        this.lbIsSystem.Text = dr["IsSystem"].ToString() == "1" ? "是" : "否";
        this.lbAllowNull.Text = dr["AllowNull"].ToString() == "1" ? "是" : "否";
        this.lbIsOnly.Text = dr["IsOnly"].ToString() == "1" ? "是" : "否";
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!base.IsPostBack && this.PkId != 0)
        {
            this.init();
        }
    }

    /// <summary>
    /// Takes the first query-string value by position. Non-numeric or missing input falls back to
    /// 0, which Page_Load treats as nothing to show.
    /// </summary>
    private int PkId
    {
        get
        {
            try
            {
                return Convert.ToInt32(base.Request.QueryString[0]);
            }
            catch
            {
                return 0;
            }
        }
    }
}
