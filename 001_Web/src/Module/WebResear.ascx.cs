/*
 * Renders a questionnaire module inside a host page. Page_Load splits the '@'-separated name=value
 * string in the hidden itemParameters box into fields on every request. On first load it also
 * resolves a CSS class. init then queries questionnaires for the column, and the result count
 * picks the branch. With zero results the submit and vote panels are hidden. With exactly one
 * result, or when IsShowedInNewsInfo is 1, it loads that questionnaire's settings, binds its
 * questions to gvSignUp and injects the option HTML for each question. With more than one it binds
 * a list to dgResearList and may show a "more" link.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DataAccess;


namespace web.Module
{
    public class WebResear : ModuleBase
    {
        /// <summary>
        /// Pixel width written into the generated option tables as both table and cell width.
        /// </summary>
        public int Width = 0;
        public int bigClassPkId = 0;//栏目pkid
        /// <summary>
        /// Row limit for the list query when PageSize is 0. It is also compared with the returned
        /// row count to decide whether the "more" link appears.
        /// </summary>
        public int num = 0;         //显示前几条
        public string flagPic = "";//标志
        public string BgPic = "";
        /// <summary>
        /// Page index passed straight to WebResearList.
        /// </summary>
        public int CurrentPage = 0;
        public int Department = 0;
        public int PageSize = 0;
        protected string id = "";
        protected int count = 0;
        /// <summary>
        /// Set to true only in the single-questionnaire branch, once the questionnaire's settings
        /// row has been read.
        /// </summary>
        protected bool CanVote = false;
        protected System.Web.UI.HtmlControls.HtmlInputButton toupiao;
        public int layoutTemplateId;//模板
        /// <summary>
        /// Stays empty on postbacks, because GetCssName runs only on the first load.
        /// </summary>
        protected string researCss = "";//样式
        //问卷当前主体编号
        protected int researpkId = 0;//问卷编号
        /// <summary>
        /// 0 hides the submit panel. A positive value is the number of days from generateDate
        /// during which submit stays visible. A negative value leaves submit visible.
        /// </summary>
        protected int validDays = 0;
        protected int IsVerify = 0;
        /// <summary>
        /// When 1, the submit panel is hidden for a user whose UserName is empty.
        /// </summary>
        protected int IsAnonymity = 0;
        /// <summary>
        /// When 1, init skips the list result and treats ResearPkId from the parameters as the
        /// single questionnaire to show.
        /// </summary>
        protected int IsShowedInNewsInfo = 0;
        protected DateTime generateDate;
        /// <summary>
        /// When 1, each question label is prefixed with its running number.
        /// </summary>
        protected int IsShowNumber = 0;
        /// <summary>
        /// Image value used to build the "more" link text. It is only assigned when the parameter
        /// string does not have exactly five pairs.
        /// </summary>
        protected String topMoreInfoImageVar;
        protected System.Web.UI.HtmlControls.HtmlGenericControl ResearList;
        protected System.Web.UI.WebControls.DataGrid dgResearList;
        protected System.Web.UI.WebControls.HyperLink more;
        protected System.Web.UI.HtmlControls.HtmlGenericControl WebResearDiv;
        protected System.Web.UI.WebControls.Label QuestionnaireTitle;
        protected System.Web.UI.WebControls.GridView gvSignUp;
        protected System.Web.UI.WebControls.Panel abs;
        protected System.Web.UI.WebControls.Panel Submit1;
        protected System.Web.UI.WebControls.Panel VoteView;
        protected System.Web.UI.WebControls.TextBox itemParameters;
        public int ResearPkId
        {
            set { researpkId = value; }
            get { return researpkId; }
        }
       
        /// <summary>
        /// Kept in Session, so the value lasts across requests of the same session. A stored value
        /// that cannot convert falls back to 0 through the catch.
        /// </summary>
        private int RecordCount
        {
            get
            {
                try
                {
                    return Convert.ToInt32(Session["recordCount"]);
                }
                catch
                {
                    return 0;
                }
            }
            set { Session["recordCount"] = value; }
        }
        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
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
        #endregion
        /// <summary>
        /// getAparams runs on every request, postbacks included, because the parsed values live
        /// only in plain fields. init also runs every time, so the dynamically added labels and
        /// literals are rebuilt on each request.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            getAparams();
            if (!IsPostBack)
            {
                GetCssName();
            }
            init();



        }
        //获得样式表名称
        private void GetCssName()
        {
            // Looks up the column record and takes column index 7 of its first row as the style
            // name. If there is no row it returns early and researCss stays empty.
            GetData data = new GetData();
            DataSet stcbigclassbymaxpkid = data.BigClassByPkId(bigClassPkId);
            if (stcbigclassbymaxpkid.Tables["table"].Rows.Count == 0)
            {
                return;
            }
            researCss = stcbigclassbymaxpkid.Tables[0].Rows[0][7].ToString();
            // A blank or whitespace-only style value falls back to the default class name.
            if (researCss.Trim() == string.Empty || researCss.Trim() == null)
            {
                researCss = "WebResear";
            }
        }
        //初始信息
        private void init()
        {
            int recordCount = 0;//记录条数
            int maxnumber;//查询条数

            #region 处理前台参数
            // The PageSize passed in overrides num. For example, PageSize 0 with num 5 queries 5
            // rows, while PageSize 10 queries 10.
            if (PageSize == 0)
            {
                maxnumber = num;//没有显示前输入条数，显示后台设置的显示前条数
            }
            else
            {
                maxnumber = PageSize;//显示前输入条数，用显示前的条数
            }
            #endregion
            // GradeId and GateId come from ModuleBase.
            DataSet questionnaireDataSet = new GetData().WebResearList(GradeId, GateId, bigClassPkId, CurrentPage, maxnumber);
            if (IsShowedInNewsInfo == 1)
            {
                // Forcing the count to 1 keeps the ResearPkId parsed from the parameters, and
                // RecordCount in Session is left untouched.
                recordCount = 1;
            }
            else
            {
                recordCount = questionnaireDataSet.Tables["table"].Rows.Count;
                if (recordCount > 0)
                {
                    // The first row's pkId becomes the current questionnaire. It is only used
                    // further when exactly one row came back.
                    ResearPkId = Convert.ToInt32(questionnaireDataSet.Tables["table"].Rows[0]["pkId"].ToString());
                }
                DataSet questionnaireDataSetUser = new DataSet();
                GetData researDataUser = new GetData();
                questionnaireDataSetUser = researDataUser.WebResearListUser(bigClassPkId);
                // Stores the number of rows in the column's user listing in Session.
                RecordCount = questionnaireDataSetUser.Tables["table"].Rows.Count;
            }
            // Base letter for option labels. Adding the option index gives A, B, C and so on;
            // index 2 yields C.
            char myChar = 'A';

            DateTime now = new DateTime();
            now = DateTime.Now;
            // 0 rows hides the panels, 1 row renders the questionnaire inline, and anything larger
            // shows the list view.
            switch (recordCount)
            {
                case 0:
                    Submit1.Visible = false;
                    VoteView.Visible = false;
                    break;
                case 1:
                    ResearList.Visible = false;
                    WebResearDiv.Visible = true;
                    // Loads the settings row for ResearPkId. With no row, both panels are hidden
                    // and nothing is rendered.
                    DataSet UseridList = new GetData().WebResearSpecialNameByBigClassId(ResearPkId);
                    if (UseridList.Tables["table"].Rows.Count == 0)
                    {
                        Submit1.Visible = false;
                        VoteView.Visible = false;
                        break;
                    }
                    validDays = Convert.ToInt32(UseridList.Tables["table"].Rows[0]["validDays"].ToString());
                    IsVerify = Convert.ToInt32(UseridList.Tables["table"].Rows[0]["IsVerify"].ToString());
                    generateDate = Convert.ToDateTime(UseridList.Tables["table"].Rows[0]["generateDate"].ToString());
                    IsAnonymity = Convert.ToInt32(UseridList.Tables["table"].Rows[0]["IsAnonymity"].ToString());
                    string time = UseridList.Tables["table"].Rows[0]["generateDate"].ToString();
                    IsShowNumber = Convert.ToInt32(UseridList.Tables["table"].Rows[0]["IsShowNumber"].ToString());
                    CanVote = true;
                    DataSet dsData = new DataSet();
                    GetData researData = new GetData();
                    int k = 0;
                    // Loads the questionnaire's questions. With none, submit and vote are both
                    // hidden and rendering stops.
                    dsData = researData.WebResearQuestionByBigClassId(ResearPkId);//问题
                    if (dsData.Tables["table"].Rows.Count != 0)
                    {
                        Submit1.Visible = true;
                    }
                    else
                    {
                        Submit1.Visible = false;
                        VoteView.Visible = false;
                        break; ;
                    }

                    web.User.UserPageBase userPage = new web.User.UserPageBase();
                    if (IsAnonymity == 1)
                    {
                        if (userPage.UserName == "")
                        {
                            Submit1.Visible = false;
                        }
                    }
                    // For example, with generateDate 10 days ago and validDays 7, TotalDays is
                    // about 10, which exceeds 7, so submit is hidden.
                    if (validDays != 0)
                    {
                        if (validDays > 0)
                        {
                            TimeSpan sp = now - generateDate;
                            if (sp.TotalDays > validDays)
                            {
                                Submit1.Visible = false;
                            }
                        }
                    }
                    else
                    {
                        Submit1.Visible = false;
                    }
                    // Renames the table so the per-row lookups below can address it as
                    // "tb_question".
                    dsData.Tables[0].TableName = "tb_question";
                    gvSignUp.DataSource = dsData.Tables[0];
                    // Keying the grid on pkId lets each grid row recover its question id through
                    // DataKeys.
                    gvSignUp.DataKeyNames = new string[] { "pkId" };
                    gvSignUp.DataBind();

                    // k advances exactly once per grid row in both branches, so it keeps pointing
                    // at the question row that matches gr.
                    foreach (GridViewRow gr in gvSignUp.Rows)
                    {
                        int inum = Convert.ToInt32(gvSignUp.DataKeys[gr.RowIndex].Value.ToString());
                        DataSet dstest = new GetData().WebResearOptionsBypkId(inum);
                        // A question with no options gets no label and no inputs, but k still
                        // moves on.
                        if (dstest.Tables["table"].Rows.Count == 0)
                        {
                            k = k + 1;
                        }
                        else
                        {
                            int QuestionsType = Convert.ToInt32(dsData.Tables["tb_question"].Rows[k]["optionsType"].ToString());
                            int QuestionsNotNull = Convert.ToInt32(dsData.Tables["tb_question"].Rows[k]["NotNull"].ToString());
                            Label l = new Label();
                            l.Style.Add("font-size", "10pt");//方法一
                            // For example, with IsShowNumber 1 and k 0 the label starts with
                            // question number 1. A NotNull value of 1 appends the required-marker
                            // suffix.
                            l.Text = (IsShowNumber == 1 ? ("问题" + (k + 1) + "：") : "") + dsData.Tables["tb_question"].Rows[k]["questionName"].ToString() + (QuestionsNotNull == 1 ? "(必选)" : "");
                            gr.Cells[0].Controls.Add(l);
                            //添加问题的选项
                            switch (QuestionsType)
                            {
                                case 1:
                                    int inum1 = 0;
                                    string strOptions1 = "";
                                    Literal litcontrol1 = new Literal();
                                    // The question pkId plus 10000 becomes the id of the
                                    // question's hidden data input, so pkId 42 gives "10042". This
                                    // id is passed to every client-side handler of the question.
                                    string strQuestionsId1 = Convert.ToString(Convert.ToInt32(dsData.Tables["tb_question"].Rows[k]["pkId"].ToString()) + 10000);
                                    // Emits two hidden inputs. The one marked t='Info' carries the
                                    // questionnaire id. The one marked t='data' starts as "*"
                                    // followed by the question id and "|", for example "*42|".
                                    litcontrol1.Text = " <input type='hidden' id=" + ResearPkId + " t='Info' value='" + ResearPkId + "='/>" +
                                    "<input type='hidden' id=" + strQuestionsId1 + " t='data' value='*" + inum + "|' /> "
                                    + "<table width=" + Width + "px><tr><td width=" + Width + "px>";
                                    // Takes the pkId of the last option if that option has
                                    // IsTextbox "1", otherwise 0. For example, a last textbox
                                    // option with pkId 88 gives 88. The value is handed to the
                                    // radio click handlers.
                                    int rowcount1 = Convert.ToInt32(dstest.Tables["table"].Rows[dstest.Tables["table"].Rows.Count - 1]["IsTextbox"].ToString() == "1" ? dstest.Tables["table"].Rows[dstest.Tables["table"].Rows.Count - 1]["pkId"].ToString() : "0");
                                    foreach (DataRow dr in dstest.Tables["table"].Rows)
                                    {
                                        // Options fall into three kinds: plain text, picture (the
                                        // name goes through RConvertUrl) and textbox. A picture
                                        // option flagged as a textbox is handled by the textbox
                                        // branch.
                                        if (dr["isPic"].ToString() == "0" && dr["IsTextbox"].ToString() == "0")
                                        {
                                            // All radios of the question share name questionId, so
                                            // the browser allows only one selection per question.
                                            litcontrol1.Text += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp" + (char)((int)myChar + inum1) + "：</label><input id='" + dr["questionId"].ToString() + "' type=radio  name='"
                                                + dr["questionId"].ToString() + "' value='" + dr["pkId"].ToString() + "' onclick='Symevo.WebResear.CheckFormrd(this," + strQuestionsId1 + "," + rowcount1 + ");' /><label>"
                                                + dr["optionsName"].ToString() + "</label></span>";
                                            inum1++;
                                        }
                                        else if (dr["isPic"].ToString() == "1" && dr["IsTextbox"].ToString() == "0")
                                        {
                                            litcontrol1.Text += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp" + (char)((int)myChar + inum1) + "：</label><input id='" + dr["questionId"].ToString() + "' type=radio  name='"
                                                + dr["questionId"].ToString() + "' value='" + dr["pkId"].ToString() + "' onclick='Symevo.WebResear.CheckFormrd(this," + strQuestionsId1 + "," + rowcount1 + ");' /><label>"
                                                + RConvertUrl(dr["optionsName"].ToString()) + "</label></span>";
                                            inum1++;
                                        }
                                        else if (dr["IsTextbox"].ToString() == "1")
                                        {
                                            // Textbox options are collected in strOptions1 and
                                            // appended after all the others, so they render last
                                            // whatever their row order. Their text input starts
                                            // disabled and still uses the next letter.
                                            strOptions1 += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp" + (char)((int)myChar + inum1) + "：</label><span><input id='" + dr["questionId"].ToString() + "' type=radio  name='"
                                                + dr["questionId"].ToString() + "' value='" + dr["pkId"].ToString() + "' onclick='Symevo.WebResear.CheckFormrdTxt(this," + strQuestionsId1 + "," + rowcount1 + ");' />"
                                                + dr["optionsName"].ToString() + "</span><input name='" + dr["pkId"].ToString() + "' type='text' disabled=true id='" + dr["pkId"].ToString() + "' optionsId='" + dr["pkId"].ToString()
                                                + "' onchange='Symevo.WebResear.CheckFormtxb(this," + strQuestionsId1 + "," + inum + ")' /></span>";
                                            inum1++;
                                        }
                                    }
                                    litcontrol1.Text += strOptions1;
                                    litcontrol1.Text += "</td></tr></table>";
                                    gr.Cells[0].Controls.Add(litcontrol1);
                                    break;
                                // Multiple choice uses checkboxes without a shared name, and each
                                // click handler receives the option's own pkId instead of the
                                // last-textbox id.
                                case 2:
                                    int inum2 = 0;
                                    string strOptions2 = "";
                                    Literal litcontrol2 = new Literal();
                                    string strQuestionsId2 = Convert.ToString(Convert.ToInt32(dsData.Tables["tb_question"].Rows[k]["pkId"].ToString()) + 10000);
                                    litcontrol2.Text = " <input type='hidden' id=" + ResearPkId + " t='Info' value='" + ResearPkId + "='/>" +
                                    "<input type='hidden' id=" + strQuestionsId2 + " t='data' value='*" + inum + "|' /> "
                                    + "<table width=" + Width + "px><tr><td width=" + Width + "px>";
                                    foreach (DataRow dr in dstest.Tables["table"].Rows)
                                    {
                                        if (dr["isPic"].ToString() == "0" && dr["IsTextbox"].ToString() == "0")
                                        {
                                            litcontrol2.Text += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp" + (char)((int)myChar + inum2) + "：</label><input id='" + dr["questionId"].ToString() + "' type=checkbox value='"
                                                + dr["pkId"].ToString() + "' onclick='Symevo.WebResear.CheckFormcb(this," + strQuestionsId2 + "," + dr["pkId"] + ");' /><label>"
                                                + dr["optionsName"].ToString() + "</label></span>";
                                            inum2++;
                                        }
                                        else if (dr["isPic"].ToString() == "1" && dr["IsTextbox"].ToString() == "0")
                                        {
                                            litcontrol2.Text += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp" + (char)((int)myChar + inum2) + "：</label><input id='" + dr["questionId"].ToString() + "' type=checkbox value='"
                                                + dr["pkId"].ToString() + "' onclick='Symevo.WebResear.CheckFormcb(this," + strQuestionsId2 + "," + dr["pkId"] + ");' /><label>"
                                                + RConvertUrl(dr["optionsName"].ToString()) + "</label></span>";
                                            inum2++;
                                        }
                                        else if (dr["IsTextbox"].ToString() == "1")
                                        {
                                            strOptions2 += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp" + (char)((int)myChar + inum2) + "：</label><span><input id='" + dr["questionId"].ToString() + "' type=checkbox value='"
                                                + dr["pkId"].ToString() + "' onclick='Symevo.WebResear.CheckFormcbTxt(this," + strQuestionsId2 + "," + dr["pkId"] + ");' />"
                                                + dr["optionsName"].ToString() + "</span><input name='" + dr["pkId"].ToString() + "' type='text' disabled=true id='" + dr["pkId"].ToString() + "' optionsId='" + dr["pkId"].ToString()
                                                + "' onchange='Symevo.WebResear.CheckFormtxb(this," + strQuestionsId2 + "," + inum + ")' /></span>";
                                            inum2++;
                                        }
                                    }
                                    litcontrol2.Text += strOptions2;
                                    litcontrol2.Text += "</td></tr></table>";
                                    gr.Cells[0].Controls.Add(litcontrol2);
                                    break;
                                // Fill-in questions render only textbox options, with no letter
                                // and with the input enabled. Any other option rows are ignored.
                                case 3:
                                    int inum3 = 0;
                                    string strOptions3 = "";
                                    Literal litcontrol3 = new Literal();
                                    string strQuestionsId3 = Convert.ToString(Convert.ToInt32(dsData.Tables["tb_question"].Rows[k]["pkId"].ToString()) + 10000);
                                    litcontrol3.Text = " <input type='hidden' id=" + ResearPkId + " t='Info' value='" + ResearPkId + "='/>" +
                                    "<input type='hidden' id=" + strQuestionsId3 + " t='data' value='*" + inum + "|' /> "
                                    + "<table width=" + Width + "px><tr><td width=" + Width + "px>";
                                    foreach (DataRow dr in dstest.Tables["table"].Rows)
                                    {
                                        if (dr["IsTextbox"].ToString() == "1")
                                        {
                                            strOptions3 += "<span style='WHITE-SPACE: nowrap'><label>&nbsp&nbsp</label><span>"
                                                + dr["optionsName"].ToString() + "</span><input name='" + dr["pkId"].ToString() + "' type='text' id='" + dr["pkId"].ToString() + "' optionsId='" + dr["pkId"].ToString()
                                                + "' onchange='Symevo.WebResear.CheckFormtxb(this," + strQuestionsId3 + "," + inum + ")' /></span>";
                                            inum3++;
                                        }
                                    }
                                    litcontrol3.Text += strOptions3;
                                    litcontrol3.Text += "</td></tr></table>";
                                    gr.Cells[0].Controls.Add(litcontrol3);
                                    break;
                                // Unknown option types keep only the question label.
                                default:
                                    break;
                            }
                            k = k + 1;
                        }
                    }
                    break;
                default:
                    // More than one questionnaire is shown as a bound list instead of inline
                    // questions.
                    ResearList.Visible = true;
                    WebResearDiv.Visible = false;
                    dgResearList.DataSource = questionnaireDataSet;
                    dgResearList.DataBind();
                    recordCount = questionnaireDataSet.Tables["table"].Rows.Count;
                    // For example, with num 5, 5 rows returned, PageSize 0, a non-zero template
                    // and a non-empty image value, the link appears. A full page under the default
                    // limit suggests that more items exist.
                    if (recordCount == num && PageSize == 0 && layoutTemplateId != 0 && topMoreInfoImageVar != "")
                    {
                        more.Visible = true;
                        // The link text is built from topMoreInfoImageVar under the bottom "more"
                        // image folder.
                        more.Text = webBase.ConvertString.htmlString(PathPrefix, topMoreInfoImageVar, @"subject/bottomMoreInfoImage/");

                        // A relative link carrying the template and column ids to the list page.
                        more.NavigateUrl = "../moreInfo.aspx?layoutTemplateId=" + layoutTemplateId + "&bigClassPkId=" + bigClassPkId;
                    }

                    break;



            }
        }
        #region 获取传过来的参数数值
        /// <summary>
        /// Splits the parameter string on '@' into pairs and each pair on '='. For example,
        /// "w=300@c=12" yields values "300" and "12". Every pair must contain '='. Values are read
        /// by position only; the names are kept but never consulted.
        /// </summary>
        private void getAparams()
        {
            string strTheItemParameters;
            strTheItemParameters = itemParameters.Text.Trim();
            string[] pairs;
            int num1;
            string[] parameterName;
            string[] parameterValue;
            char[] constr = new char[] { '@' };
            pairs = strTheItemParameters.Split(constr);
            num1 = pairs.Length;
            parameterName = new string[num1];
            parameterValue = new string[num1];
            for (int i = 0; i < pairs.Length; i++)
            {
                string item = pairs[i];
                char[] constr1 = new char[] { '=' };
                string[] pair = item.Split(constr1);
                parameterName[i] = pair[0];
                // Only the text between the first and second '=' is kept as the value.
                parameterValue[i] = pair[1];
            }
            //显示宽度，角色，栏目，
            if (num1 == 5)
            {
                Width = Convert.ToInt32(parameterValue[0]);//获取宽度
                bigClassPkId = Convert.ToInt32(parameterValue[1]);//角色
                ResearPkId = Convert.ToInt32(parameterValue[2]);
                IsShowedInNewsInfo = Convert.ToInt32(parameterValue[3]);
            }
            else
            {
                Width = Convert.ToInt32(parameterValue[0]);//获取宽度
                bigClassPkId = Convert.ToInt32(parameterValue[1]);//角色
                num = Convert.ToInt32(parameterValue[2]);
                layoutTemplateId = Convert.ToInt32(parameterValue[3]);
                flagPic = parameterValue[4];
                BgPic = parameterValue[5];
                CurrentPage = Convert.ToInt32(parameterValue[6]);
                PageSize = Convert.ToInt32(parameterValue[7]);
                Department = Convert.ToInt32(parameterValue[8]);
                id = parameterValue[13];
                topMoreInfoImageVar = parameterValue[14];
            }
        }
        #endregion
        /// <summary>
        /// Reads ResearPkId, which getAparams or init sets during Page_Load, and returns the
        /// questionnaire's name only when its IsShow value is "1". A missing row or any other
        /// IsShow value gives an empty string.
        /// </summary>
        protected string GetTitle()
        {
            DataSet ds = new GetData().WebResearTitle(ResearPkId);
            if (ds.Tables["table"].Rows.Count != 0)
            {
                if (ds.Tables["table"].Rows[0]["IsShow"].ToString() == "1")
                {
                    return ds.Tables["table"].Rows[0]["questionnaireSpecialName"].ToString();
                }
            }
            return "";
        }
    }
}
