/*
 * Shows the value stored in Application["currentTime"] in the Total label on every request,
 * postbacks included. Before that, it reads the category id from the itemParameters text box and
 * picks a CSS class from the category record.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DataAccess;

namespace Web.Module
{
    public partial class OnlineStatistics : web.Module.ModuleBase
    {
        /// <summary>
        /// Category id, read from the second '@'-separated parameter value.
        /// </summary>
        public int bigClassPkId;
        protected string onlineStatisticsCss;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Unlike the search module, this runs on every load, so the label is refreshed on each
            // postback.
            getAparams();
            GetCssName();
            init();            
        }
        private void init()
        {
            // Application["currentTime"] must already be set, or ToString on its missing value
            // throws.
            this.Total.Text = this.Application["currentTime"].ToString();
            this.DataBind();
        }

        private void GetCssName()
        {
            DataAccess.GetData g = new DataAccess.GetData();
            DataSet d = g.BigClassByPkId(bigClassPkId);
            // Column 7 of the first category row; a blank value falls back to "onlineStatistics".
            onlineStatisticsCss = d.Tables[0].Rows[0][7].ToString();
            if (onlineStatisticsCss.Trim() == string.Empty || onlineStatisticsCss.Trim() == null)
            {
                onlineStatisticsCss = "onlineStatistics";
            }
        }

        /// <summary>
        /// 获取动态生成的参数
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
            // Only the second value is read, so the string needs at least two entries, each
            // containing '='.
            bigClassPkId = Convert.ToInt32(paraValue[1]);
        }
    }
}
