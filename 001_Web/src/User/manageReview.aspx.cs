/*
 * Lets a user audit, edit and delete the comments on one news item. On the first request the news
 * id is read from the query string and kept in view state. CheckNews then decides whether the user
 * may audit that item, and init loads every comment onto a single grid page with script filtered
 * out of name, content and title. Each grid command stores the chosen comment's pkId in view
 * state, so the edit command and the later save_Click postback work on the same row. Delete
 * redirects to the same URL, so the page loads again as a first request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;
using SystemFramework;
using webBase;

namespace web.User
{
    /// <summary>
    /// 评论管理
    /// </summary>
    public class manageReview : UserPageBase
    {
        protected DataGrid reviewGrid;
        protected TextBox content;
        protected Button save;

        #region 属性声明部分(.aspx页面需使用的工具以及变量)
        /// <summary>
        /// 用户评论Pkid存储工具
        /// </summary>
        private int pkId
        {
            get
            {
                // Convert.ToInt32 of a missing view state entry gives 0, so pkId reads 0 until a
                // grid command has set it.
                return Convert.ToInt32(ViewState["pkId"]);
            }
            set
            {
                ViewState["pkId"] = value;
            }
        }
        /// <summary>
        /// 所要管理的新闻pkid
        /// </summary>
        private int newsId
        {
            get
            {
                // Set only on the first request, so postbacks rely on this view state copy for the
                // news id.
                return Convert.ToInt32(ViewState["newsId"]);
            }
            set
            {
                ViewState["newsId"] = value;
            }
        }
        #endregion

        /// <summary>
        /// 页加载事件
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            delRubbishFiles();
            if (!IsPostBack)
            {
                // Only the first query string value is read, whatever its name.
                newsId = Convert.ToInt32(Request.QueryString[0]);

                //检查此评论是否有权由该用户设置
                if (!CheckNews(newsId, UserId))
                {
                    // When the check fails, the alert is followed by a script that closes the
                    // window, and init is skipped, so no comments are bound.
                    alert("对不起,您无权查看此信息的评论!");
                    Response.Write("<script>window.close();</script>");
                    return;
                }

                init();
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.reviewGrid.ItemCommand +=new DataGridCommandEventHandler(reviewGrid_ItemCommand);

        }
        #endregion

        /// <summary>
        /// 检查现在设置的评论是否可由被判断的用户进行处理
        /// </summary>
        /// <param name="newsid"></param>
        /// <param name="userid"></param>
        /// <returns></returns>
        private bool CheckNews(int newsid, int userid)
        {
            GetData get = new GetData();
            GetData get2 = new GetData();

            // Returns false when no news row matches, before any menu lookup.
            DataTable dt = get.NewsByPkId(newsId, Int32.MaxValue, Int32.MaxValue).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return false;
            }

            // Access is granted through the menus of the news item's big class. The loop returns
            // true at the first menu whose purview data from GetMenuPurviewData allows auditing,
            // and it skips menus that have no purview data.
            DataTable bigClass = get2.MenuByBigClassId(Convert.ToInt32(dt.Rows[0]["bigClassId"])).Tables[0];
            PurviewData purview;
            for (int i = 0; i < bigClass.Rows.Count; i++)
            {
                int r = Convert.ToInt32(bigClass.Rows[i]["pkId"]);
                purview = GetMenuPurviewData(r);
                if (purview != null)
                {
                    if (purview.CanAudit)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 页初始化
        /// </summary>
        private void init()
        {
            // 读取评论
            DataSet ds = new DataSet();
            GetData get = new GetData();
            ds = get.ReviewByNewsId(newsId, Int32.MaxValue);

            try
            {
                // The page size is set to the row count so every comment fits on one page. Any
                // failure in this block, such as a missing table or a zero page size when there
                // are no comments, shows the no-comment alert and closes the window.
                reviewGrid.PageSize = ds.Tables["table"].Rows.Count;
                DataView dv = ds.Tables[0].DefaultView;

                // 对表格数据进行处理

                foreach (DataRowView one in dv)
                {
                    // Filtering changes the rows of the default view just before binding, so the
                    // grid shows the filtered text; no update call follows.
                    one["name"] = this.FilterJavaScript(one["name"].ToString());
                    one["content"] = this.FilterJavaScript(one["content"].ToString());
                    one["title"] = this.FilterJavaScript(one["title"].ToString());
                }
                reviewGrid.DataSource = dv;
                reviewGrid.DataBind();
            }
            catch
            {
                string script1 = "<script>alert('本条信息目前没有评论！');</script>";
                Response.Write(script1);
                script1 = "<script>window.close();</script>";
                Response.Write(script1);
            }
            LinkButton del;
            // Each grid row's del button gets a confirmation prompt. This runs after DataBind,
            // which is what fills Items.
            foreach (DataGridItem one in reviewGrid.Items)
            {
                del = (LinkButton)one.FindControl("del");
                this.confirm(del, "确实要删除评论？");
            }

        }

        /// <summary>
        /// 处理用户对评论的操作事件
        /// </summary>
        private void reviewGrid_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Cell 0 holds the comment pkId and cell 6 its HTML-encoded content. The pkId goes to
            // view state so that save_Click, on a later postback, updates the same comment.
            pkId = Convert.ToInt32(e.Item.Cells[0].Text);
            string content = Server.HtmlDecode(e.Item.Cells[6].Text);
            switch (e.CommandName)
            {
                case "edit":
                    content = Server.HtmlDecode(e.Item.Cells[6].Text);
                    editContent(content);
                    break;
                case "del":
                    delRow(content);
                    // The redirect reloads the page as a fresh request, so Page_Load repeats the
                    // permission check and rebinds.
                    Response.Redirect(Request.Url.ToString());
                    break;
                case "saveCheck":
                    // The audit value is the selected value of the row's pass drop-down, parsed as
                    // an integer.
                    int pass = Convert.ToInt32(((DropDownList)e.Item.FindControl("pass")).SelectedItem.Value);
                    saveRow(pass);
                    break;
                default:
                    break;
            }

        }

        /// <summary>
        /// 保存评论的审核值
        /// </summary>
        private void saveRow(int pass)
        {
            DataSet ds = new DataSet();
            GetData get = new GetData();
            ModifyData modify = new ModifyData();
            // Reloads the stored row by pkId and changes only its passed column before writing it
            // back.
            ds = get.ReviewByPkId(pkId, Int32.MaxValue);
            DataRow row = ds.Tables["table"].Rows[0];
            row["passed"] = pass;
            modify.review(row);

            SetOperationLog("评论管理：保存审核", "操作成功",
                "保存审核：" + row["content"].ToString() + "<br>对应新闻ID：" + newsId);
        }

        /// <summary>
        /// 删除评论
        /// </summary>
        private void delRow(string c)
        {
            DeleteData del = new DeleteData();
            del.Review(pkId);
            // The grid is rebound before logging; the logged text is the decoded cell 6 content
            // passed in by the command handler.
            init();

            SetOperationLog("评论管理：删除评论", "操作成功",
                "删除评论：" + c + "<br>对应新闻ID：" + newsId);
        }

        /// <summary>
        /// 编辑评论
        /// </summary>
        private void editContent(string content)
        {
            // Only fills the editor and enables save; nothing is written until save_Click.
            this.content.Text = content;

            save.Enabled = true;
        }

        /// <summary>
        /// 保存编辑的评论
        /// </summary>
        protected void save_Click(object sender, System.EventArgs e)
        {
            DataSet ds = new DataSet();
            GetData get = new GetData();
            ModifyData modify = new ModifyData();
            ds = get.ReviewByPkId(pkId, Int32.MaxValue);
            DataRow row = ds.Tables["table"].Rows[0];

            // 去掉评论首尾的空字符再保存。
            string c = content.Text.Trim();
            // The stored content gets the edited marker appended, while the title is built from
            // the trimmed text without it. For input "  Nice  ", content becomes "Nice" plus the
            // marker, and title is GetSubString("Nice", 180).
            row["content"] = c + "<br>此评论已被编辑过！";

            c = this.GetSubString(c, 180);

            row["title"] = c;
            // updateTime and ipAddress are overwritten with the time and address of the current
            // request.
            row["updateTime"] = System.DateTime.Now;

            row["ipAddress"] = this.Request.UserHostAddress.ToString();

            modify.review(row);

            // With save disabled and the box cleared, another save needs a new edit command first.
            save.Enabled = false;
            this.content.Text = null;

            SetOperationLog("评论管理：编辑评论内容", "操作成功",
                "编辑评论内容：" + row["content"].ToString() + "<br>对应新闻ID：" + newsId);

            init();
        }

    }
}
