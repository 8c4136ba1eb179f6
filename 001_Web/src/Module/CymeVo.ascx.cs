/*
 * Lists the records of one big class for a page module. Page_Load first parses the '@'-separated
 * name=value text in itemParameters into public fields by position. It then queries
 * DataAccess.Model.CymeVo.Gets with the current page, the record count and a BigClassID filter.
 * The rows are stored in _list and the totals in recordCount and pageCount, where the markup reads
 * them.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using webBase;
using DataAccess;
using DataAccess.Model;
using System.Collections.Generic;

namespace web.Module
{
    public class CymeVo : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.TextBox itemParameters;
        public int bigClassID, layoutTemplateId, recordNum, recordCount, pageCount, width;
        public string bottomMoreInfoImageVar, titlepic;
        public bool userIntercept;
        /// <summary>
        /// interceptNums stays at 10 unless user interception is switched on in the parameters.
        /// </summary>
        public int interceptNums = 10, currentPage, pageSize;
        public IList<DataAccess.Model.CymeVo> _list;
        protected void Page_Load(object sender, EventArgs e)
        {
            getAparams();
            // recordNum, not pageSize, is passed as the size argument; recordCount and pageCount
            // come back as out values.
            _list = DataAccess.Model.CymeVo.Gets(currentPage, recordNum, "BigClassID = " + bigClassID.ToString(), "", "", out recordCount, out pageCount);
        }
        private void getAparams()
        {
            string moduleParameter = itemParameters.Text.Trim();
            string[] paraList = moduleParameter.Split('@');

            // 参数个数
            int paraLength = paraList.Length;

            // 设定参数名称与数值数组
            string[] paraName = new string[paraLength];
            string[] paraValue = new string[paraLength];

            // 数据
            for (int i = 0; i < paraLength; i++)
            {
                // Every segment is split, so the text must not end with '@' and each segment needs
                // an '='. Index 16 is always read, and index 17 when interception is on, so at
                // least 17 or 18 segments are required.
                string paras = paraList[i];
                string[] para = paras.Split('=');
                paraName[i] = para[0];
                paraValue[i] = para[1];
            }
            // Positions: 0 width, 1 class id, 2 record count, 3 layout template, 4 title picture,
            // 6 page, 7 page size, 14 more-info image, 16 interception flag, 17 interception
            // count.
            bigClassID = Convert.ToInt32(paraValue[1]);
            layoutTemplateId = Convert.ToInt32(paraValue[3]);
            recordNum = Convert.ToInt32(paraValue[2]);
            // 标题总宽度
            width = Convert.ToInt32(paraValue[0]);
            titlepic = paraValue[4];
            // 更多图片
            bottomMoreInfoImageVar = paraValue[14];

            // 是否用户截取
            userIntercept = paraValue[16] == "0" ? false : true;

            // 截取条数
            if (userIntercept)
            {
                interceptNums = Convert.ToInt32(paraValue[17]);
            }

            // 当前页面
            currentPage = Convert.ToInt32(paraValue[6]);
            // 每页显示条数
            pageSize = Convert.ToInt32(paraValue[7]);
        }

    }
}
