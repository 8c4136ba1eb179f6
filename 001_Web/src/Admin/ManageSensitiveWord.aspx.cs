/*
 * Admin page for listing, adding, editing and deleting sensitive words, each made of a word text
 * and an integer level. On the first load, the ac query value picks the action, with the list as
 * the default, and the id query value selects the word for delete and edit. The save handlers
 * write through the SensitiveWords data class and then redirect back to the list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess.Model;


namespace web.Admin
{
    public partial class ManageSensitiveWord : AdminPageBase
    {
        /// <summary>
        /// Public so the page can read it; List fills it, and it stays empty for every other
        /// action.
        /// </summary>
        public List<DataAccess.Model.SensitiveWord> _words = new List<DataAccess.Model.SensitiveWord>();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Response.Redirect ends the response by default, so an unauthorized request does not
            // reach the code below.
            if (!this.authorizationAdmin("admin"))
            {
                Response.Redirect("exceedPowers .htm");
            }

            this.delRubbishFiles();

            if (!IsPostBack)
            {
                init();
            }
        }

        private void init()
        {
            // An unrecognized ac value runs none of these cases.
            switch (AC)
            {
                case "ls":
                    List();
                    break;
                case "add":
                    // Add and edit share the same input container; on postback, only the visible
                    // save button tells the two apart.
                    AddContainer.Visible = true;
                    AddSave.Visible = true;
                    break;
                case "delete":
                    Delete();
                    break;
                case "edit":
                    AddContainer.Visible = true;
                    EditSave.Visible = true;
                    break;
            }
        }

        private void Delete()
        {
            int id = this.SID;
            // SID is 0 when id is missing or not an integer, so such requests get the alert
            // instead of a delete.
            if (id != 0)
            {
                DataAccess.Model.SensitiveWords.Delete(id);
                Response.Redirect("ManageSensitiveWord.aspx?ac=ls");
            }
            else
            {
                Response.Write("<html><head><script>alert('找不到相关信息！');history.go(-1);</script></head></html>");
                return;
            }
        }

        private void List()
        {
            this.ListContainer.Visible = true;
            this._words = DataAccess.Model.SensitiveWords.GetSensitiveWords();
        }

        private int SID
        {
            get
            {
                int _id=0;
                // TryParse sets _id to 0 on failure, which callers treat as no id.
                int.TryParse(Request.QueryString["id"],out _id);
                return _id;
            }
        }

        public DataAccess.Model.SensitiveWord SensitiveWordInstance
        {
            get
            {
                // Stays null when there is no usable id; otherwise Get's result is returned as it
                // is.
                DataAccess.Model.SensitiveWord w = null;
                int _id = this.SID;
                if (_id != 0)
                {
                    w = DataAccess.Model.SensitiveWords.Get(_id);
                }
                return w;
            }
        }

        private string AC
        {
            get
            {
                string _ac = Request.QueryString["ac"];
                if (String.IsNullOrEmpty(_ac))
                {
                    return "ls";
                }
                else
                {
                    return _ac.Trim();
                }
            }
        }

        protected void AddSave_Click(object sender, EventArgs e)
        {
            string word = this.AddWord.Text.Trim();
            // The level is converted before the empty-word check, so a non-numeric SelectedValue
            // throws even when the word is empty.
            int level = Convert.ToInt32(this.AddLevel.SelectedValue);
            if (!String.IsNullOrEmpty(word))
            {
                DataAccess.Model.SensitiveWord w = new DataAccess.Model.SensitiveWord()
                {
                    ID = Guid.NewGuid().ToString("N"),
                    Level = level,
                    Word = word
                };
                DataAccess.Model.SensitiveWords.Insert(w);
                // Redirecting after the save sends the browser back to the list with a GET, so a
                // refresh does not repost the form.
                Response.Redirect("ManageSensitiveWord.aspx?ac=ls");
            }
            else
            {
                this.alert("敏感词不能为空！");
            }
        }

        protected void EditSave_Click(object sender, EventArgs e)
        {
            string word = this.AddWord.Text.Trim();
            // The record is reloaded using the id in the posted URL's query string; without a
            // usable id, the handler stops with the alert.
            DataAccess.Model.SensitiveWord w = this.SensitiveWordInstance;
            if (w == null)
            {
                Response.Write("<html><head><script>alert('找不到相关信息！');history.go(-1);</script></head></html>");
                return;
            }
            if (!String.IsNullOrEmpty(word))
            {
                // Only Level and Word are changed; the ID of the loaded record is kept.
                w.Level = Convert.ToInt32(this.AddLevel.SelectedValue);
                w.Word = word;
                DataAccess.Model.SensitiveWords.Update(w);
                Response.Redirect("ManageSensitiveWord.aspx?ac=ls");
            }
            else
            {
                this.alert("敏感词不能为空！");
            }
        }
    }
}
