/*
 * Shows one submitted sign-up record. It reads the record id, table name and big-class id from the
 * query string, loads the field list for that table and binds it to gvSignUp. Each grid row's
 * second cell is then filled from the record. Image-upload fields are rendered through
 * ConvertString.htmlString. Every other value is HTML-encoded, with email addresses turned into
 * mailto links.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using web.Admin;
using DataAccess;
using webBase;
using System.Data;
using System.Text.RegularExpressions;

public class User_SignUpTableRecordDetail : AdminPageBase
{
    protected HtmlForm form1;
    protected GridView gvSignUp;

    string Title = "";
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The id and the table name must both be present, or the grid stays unbound.
            if (PkId != 0 && TableName != string.Empty)
            {
                init();
            }
        }
    }

    private void init()
    {
        GetData getData = new GetData();
        DataSet con = new DataSet();
        // con holds one row per field of TableName. After binding, each grid row's DataKeys give
        // the record column name (Values[0]) and the field label (Values[1]).
        con = getData.SignUpBuildFieldByTableName(TableName);

        DataSet record = new DataSet();
        record = new GetData().SignUpTableByPkId(PkId, TableName);

        DataSet tablename = new DataSet();
        tablename = new GetData().BigClassByPkId(bigClassId);

        // Page.Title changes only when the big class exists.
        if (tablename.Tables["table"].Rows.Count > 0)
            Page.Title = tablename.Tables["table"].Rows[0]["name"].ToString();

        // A record row for PkId must exist; otherwise Rows[0] throws.
        DataRow recordRow = record.Tables[0].Rows[0];
        gvSignUp.DataSource = con;
        gvSignUp.DataBind();

        string val;
        string title;
        foreach (GridViewRow i in gvSignUp.Rows)
        {
            val = Convert.ToString(gvSignUp.DataKeys[i.RowIndex].Values[0].ToString());
            title = Convert.ToString(gvSignUp.DataKeys[i.RowIndex].Values[1]);
            if (title == "图片上传")
            {
                // The stored value goes to htmlString with 108, 130 and the SignUpUploadFiles
                // subfolder named after the table.
                i.Cells[1].Text = ConvertString.htmlString(PathPrefix, recordRow[val].ToString(), 108, 130, "SignUpUploadFiles\\" + TableName);
            }
            else
            {
                // Cell.Text is written as raw HTML, so every other value passes through
                // EmailShowClick, which encodes it.
                string tempvalue = recordRow[val].ToString();
                EmailShowClick(ref tempvalue);
                i.Cells[1].Text = tempvalue;
            }
        }
 
    }

    private void EmailShowClick(ref string Value)
    {
        string emailStrPatt = @"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*";
        Regex r = new Regex(emailStrPatt);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        int last = 0;
        for (Match m = r.Match(Value); m.Success; m = m.NextMatch())
        {
            sb.Append(HttpUtility.HtmlEncode(Value.Substring(last, m.Index - last)));
            string email = HttpUtility.HtmlEncode(m.Value);
            sb.Append("<a class=\"RecordDetailEmail\" href='mailto:" + email + "'>" + email + "</a>");
            last = m.Index + m.Length;
        }
        sb.Append(HttpUtility.HtmlEncode(Value.Substring(last)));
        Value = sb.ToString();
    }

    /// <summary>
    /// Query-string values are read by position, not name, so the URL must list the id, then the
    /// table name, then the big class id. An absent or non-numeric entry yields 0 or an empty
    /// string.
    /// </summary>
    private int PkId
    {
        get
        {
            try
            {
                return Convert.ToInt32(Request.QueryString[0]);
            }
            catch
            {
                return 0;
            }
        }
    }


    private string TableName
    {
        get
        {
            try
            {
                return Request.QueryString[1];
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    private int bigClassId
    {
        get
        {
            try
            {
                return Convert.ToInt32(Request.QueryString[2].ToString());
            }
            catch
            {
                return 0;
            }
        }
    }
}
