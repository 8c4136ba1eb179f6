/*
 * On first load, builds a search form for one category and hands its settings to client script.
 * getAparams reads the width, category id, menu name and layout template id from the
 * itemParameters text box, and GetCssName and init both depend on those fields, so it must run
 * first. init reads the first row of the category's search definition and fills hidden text boxes
 * with the result columns, result format, help text, where clause and layout template id. It then
 * adds one labelled text box per search condition. Last, it registers a script object holding the
 * client IDs of those boxes, which the submit and help buttons pass to client functions.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Common;

namespace web.Module
{
    public partial class infoSearch : ModuleBase
    {
        /// <summary>
        /// CSS class name picked by GetCssName, falling back to "infoSearch".
        /// </summary>
        protected string css;
        /// <summary>
        /// Pixel width, taken from the first parameter value and written into the inline styles of
        /// the container and the button area.
        /// </summary>
        protected int width;
        /// <summary>
        /// Built as PathPrefix + "images/menu/" + the sixth parameter value.
        /// </summary>
        protected string BgPic;
        protected int bigClassPkId;
        protected int layoutTemplateId;

        /// <summary>
        /// Raw condition definition: entries are separated by ';', and each entry is "name,..."
        /// where only the part before the first ',' is used.
        /// </summary>
        protected string condition;


        /// <summary>
        /// Written unescaped into the registered client script between single quotes.
        /// </summary>
        protected string menuname;

        #region 视图设置
        /// <summary>
        /// The form is built only when IsPostBack is false, so on a postback no condition text
        /// boxes are recreated here.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                getAparams();
                GetCssName();
                init();
            }
        }
        protected void init()
        {
            Common.Des des = new Common.Des();
            DataAccess.GetData g = new DataAccess.GetData();
            DataSet d = g.GetInfoSearch(bigClassPkId);
            // With no definition row, init stops before styling the container, so no script is
            // registered and the buttons get no onclick handler.
            if (d.Tables[0].Rows.Count < 1)
            {
                return;
            }

            this.InfoSearchContainer.Style.Value = "width:" + width.ToString() + "px; text-align:center; margin-top:8px; overflow-x:hidden";
            this.InfoSearchContainer.Attributes.Add("class", "infoSearch_Container");

            this.InfoSearchButton.Style.Value = "width:" + width.ToString() + "px; text-align:center; margin-top:5px";

            condition = d.Tables[0].Rows[0]["condition"].ToString();

            string resultFormatStr = "";//结果集格式定义
            string result = d.Tables[0].Rows[0]["Result"].ToString();

            // The Result column is split on ','; if the first part has no ';' it is a plain column
            // list, otherwise each part is "column;format...". At least one non-empty part is
            // needed, or resultParts[0] fails.
            string[] resultParts = result.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            if (resultParts[0].IndexOf(';') < 0)//采用后台设置
            {
                Result.Text = d.Tables[0].Rows[0]["result"].ToString() + " from " + d.Tables[0].Rows[0]["tablename"].ToString();

                for (int i = 0; i < resultParts.Length; i++)
                {
                    // Each plain column gets the same fixed format suffix, e.g. "a,b" becomes
                    // "a;;wrap;#000;#fff;12;0,b;;wrap;#000;#fff;12;0".
                    resultFormatStr = resultFormatStr + resultParts[i] + ";;wrap;#000;#fff;12;0";
                    if (i != resultParts.Length - 1)
                    {
                        resultFormatStr = resultFormatStr + ",";
                    }
                }
                ResultFormat.Text = resultFormatStr;
            }
            else//采用结果集设计器
            {
                string resultStr = "";
                for (int j = 0; j < resultParts.Length; j++)
                {
                    // Keeps the text before the first ';' of each part, e.g. "title;x,date;y"
                    // gives "title,date".
                    resultStr = resultStr + resultParts[j].Split(new char[] { ';' })[0];
                    if (j != resultParts.Length - 1)
                    {
                        resultStr = resultStr + ",";
                    }
                }
                // Only the designer branch runs both values through Des.Encrypto; the plain branch
                // writes them as they are.
                Result.Text = des.Encrypto(resultStr + " from " + d.Tables[0].Rows[0]["tablename"].ToString());
                ResultFormat.Text = des.Encrypto(d.Tables[0].Rows[0]["Result"].ToString());
            }
            string helpStr = d.Tables[0].Rows[0]["Memo"].ToString();
            if (helpStr == string.Empty)
            {
                // An empty memo is sent as "0{$$}" so the client always gets the two-part form.
                UserDefineHelp.Text = "0{$$}";
            }
            else
            {
                // Only the first two pieces around "{$$}" are kept; a memo with no separator
                // leaves UserDefineHelp at whatever value it already had.
                string[] help = helpStr.Split(new string[] { "{$$}" }, StringSplitOptions.None);
                if (help.Length > 1)
                {
                    UserDefineHelp.Text = help[0] + "{$$}" + help[1];
                }
            }

            WhereCondition.Text = d.Tables[0].Rows[0]["WhereCondition"].ToString();

            LayoutTemplate.Text = layoutTemplateId.ToString();

            // The ConditionList client ID prefixes the script variable name, so each instance of
            // this control on a page gets its own variable.
            string temp = ConditionList.ClientID;
            string conditionNameList = "";
            string[] condit = condition.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);//分割出栏目
            for (int i = 0; i < condit.Length; i++)
            {
                Label l = new Label();
                // The 1-based position suffix lets each condition be styled separately, e.g. the
                // second entry gets "infoSearch_Condition2".
                l.Attributes.Add("class", "infoSearch_Condition infoSearch_Condition" + (i + 1).ToString());

                string[] sub = condit[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);//分割出栏目和文本框大小
                Label l1 = new Label();
                l1.Text = sub[0];
                l1.Attributes.Add("class", "infoSearch_Label infoSearch_Label" + (i + 1).ToString());

                TextBox t = new TextBox();
                t.Attributes.Add("class", "infoSearch_Input infoSearch_Input" + (i + 1).ToString());

                // The condition name is used as the control ID, so names must be unique within one
                // definition.
                t.ID = sub[0];

                // A nobr element keeps the label, the colon and the text box on one line.
                System.Web.UI.HtmlControls.HtmlGenericControl htmIn = new HtmlGenericControl("nobr");
                htmIn.Controls.Add(l1);
                l1 = new Label();
                l1.Text = "：";
                htmIn.Controls.Add(l1);
                htmIn.Controls.Add(t);
                
                l.Controls.Add(htmIn);
                this.InfoSearchContainer.Controls.Add(l);
                // The client ID is read only after the box is attached to the container, so it
                // carries the naming-container prefix the browser will see.
                conditionNameList = conditionNameList + t.ClientID + ",";
            }
            ConditionList.Text = condition;
            // Drops the trailing comma; with no conditions the list stays empty.
            if (conditionNameList.Length > 1)
            {
                conditionNameList = conditionNameList.Substring(0, conditionNameList.Length - 1);
            }
            string script = @"<script>var "
                + temp + @"_ControlList = {condition:'" + ConditionList.ClientID
                + @"',wherecondition:'" + WhereCondition.ClientID
                + @"',result:'" + Result.ClientID
                + @"',layouttemplateid:'" + LayoutTemplate.ClientID
                + @"',conditionid:'" + conditionNameList
                + @"',menuname:'" + menuname
                + @"',resultformat:'" + ResultFormat.ClientID
                + @"',userDefineHelp:'" + UserDefineHelp.ClientID
                + @"'};</script>";
            // The key includes the per-instance prefix, so scripts from several instances are not
            // merged into one registration.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), temp + "_ControlList", script);
            this.SubmitInfoSearch.Attributes.Add("onclick", "InfoSearch_Click(" + temp + "_ControlList)");
            this.HelpInfoSearch.Attributes.Add("onclick", "MyHelp(" + temp + "_ControlList, event)");
        }
        #endregion
        #region 方法

        /// <summary>
        /// Uses column 7 of the first row of the category record, which must exist; a blank value
        /// falls back to "infoSearch".
        /// </summary>
        private void GetCssName()
        {
            DataAccess.GetData g = new DataAccess.GetData();
            DataSet d = g.BigClassByPkId(bigClassPkId);
            css = d.Tables[0].Rows[0][7].ToString();
            if (css.Trim() == string.Empty || css.Trim() == null)
            {
                css = "infoSearch";
            }
        }

        /// <summary>
        /// Splits "name=value@name=value..." into pairs and reads values by position, not by name:
        /// 0 width, 1 category id, 5 picture, 18 menu name, 19 layout template id. The string
        /// therefore needs at least 20 entries in that fixed order, and every entry must contain
        /// '='. For a value that itself contains '=', only the text up to the next '=' is kept.
        /// </summary>
        private void getAparams()
        {
            //取已经在JS中设置下的“参数”信息。

            //取得此模块的aParams,图片新闻列表：width=261@fontsize=12@interval=3500@maxbytelength=10@bigClassId=110@recorderNum=0@infoNum=5@layoutTemplateId=2@id=ctl00_ctl02_picNews1
            string info = this.itemParameters.Text.Trim();
            string[] parameter = info.Split('@');
            int len = parameter.Length;
            string[] paraName = new string[len];
            string[] paraValue = new string[len];
            for (int i = 0; i < parameter.Length; i++)
            {
                string[] tempPara = parameter[i].Split('=');
                paraName[i] = tempPara[0];
                paraValue[i] = tempPara[1];
            }
            width = Convert.ToInt32(paraValue[0]);
            bigClassPkId = Convert.ToInt32(paraValue[1]);
            layoutTemplateId = Convert.ToInt32(paraValue[19]);
            menuname = paraValue[18];
            BgPic = paraValue[5];
            BgPic = PathPrefix + "images/menu/" + BgPic;
        }
        #endregion
    }
}
