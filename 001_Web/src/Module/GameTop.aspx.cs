/*
 * Renders a list module from GameByClick rows into newsGrid for the current GradeId, GateId and
 * num, configured by '@'-separated name=value pairs in the itemParameters TextBox. On the first
 * request only, getAparams fills the fields by position, GetCssName picks a CSS name from the big
 * class row, and init binds the data. After binding, init fits each row's title link into the
 * width left after the click count, department and date columns. Width serves as a running pixel
 * budget that init lowers for the title picture once and resets for every row from a saved copy.
 * Postbacks skip all of this.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web.UI.WebControls;
using web.Module;
using webBase;
using DataAccess;
namespace web.Module
{
    /// <summary>
    /// GameTop 的摘要说明。
    /// </summary>
    public class GameTop : ModuleBase
    {
        public string titlePic;         //标题图片
        public int Width;               //模块宽
        public int Department;          //部门信息显示标志位，1表示显示，其它为不显示
        public int num;                 //记录数目
        public string flagPic;          //边框图片
        public string BgPic;            //背景图片
        public int CurrentPage;
        /// <summary>
        /// Filled from parameter index 8; init shows the department column only when this is 1 and
        /// Width is at least 310.
        /// </summary>
        public int department;
        public int PageSize;            //每页显示的最大记录数
        public int layoutTemplateId;    //版式ID，0 表示无版式
        public int bigClassPkId;        //所选大类ID
        protected string hotImageVar;
        /// <summary>
        /// When this is 1, titles are cut to interceptNums characters plus "..."; otherwise they
        /// are trimmed by pixel width.
        /// </summary>
        protected int userIntercept;
        protected int interceptNums;
        protected string gameTopCss;
        protected System.Web.UI.WebControls.DataGrid newsGrid;
        protected System.Web.UI.WebControls.TextBox itemParameters;      //试题参数

        #region Page_Load
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Only the first request parses the parameters and builds the grid; a postback leaves
            // the fields at their defaults.
            if (!IsPostBack)
            {
                //数据处理
                getAparams();
                GetCssName();
                init();
            }
        }
        #endregion

        private void GetCssName()        
        {
            GetData gotoAction = new GetData();
            DataSet ds = gotoAction.BigClassByPkId(bigClassPkId);
            // Column 7 of the first row of the big class lookup holds the CSS name, so the lookup
            // must return at least one row; an empty or blank value falls back to "news".
            gameTopCss = ds.Tables[0].Rows[0][7].ToString();
            if (gameTopCss.Trim() == string.Empty || gameTopCss.Trim() == null)
            {
                gameTopCss = "news";
            }
        }

        #region 初始化
            private void init()
        {
            bool releaseDepartment = false;
            bool releaseDate = false;
            titlePic = flagPic;
            //宽度设为caculateWidht
            newsGrid.Width = Width;
            // Column 3 needs Width of at least 310 and department 1, and column 4 needs at least
            // 250; for example, Width 280 shows the date but not the department.
            if (Width >= 310 && department == 1)
            {
                releaseDepartment = true;
                newsGrid.Columns[3].Visible = true;
            }
            if (Width >= 250)
            {
                releaseDate = true;
                newsGrid.Columns[4].Visible = true;
            }
            Size titleSize;
            // With a title picture, column 0 is shown, and the picture's width plus 6 px of
            // spacing is taken off; a 300 px module with a 40 px picture leaves 254.
            if (titlePic != "")
            {
                titleSize = GetPictureSize(titlePic);
                newsGrid.Columns[0].Visible = true;
                Width = Width - titleSize.Width - 6;
            }
            GetData gotoAction = new GetData();
            DataSet thisDataSet = new DataSet();
            thisDataSet = gotoAction.GameByClick(this.GradeId,GateId,num);

            DataView myDataView = new DataView();//要改变这个DataView必须参考这个类的属性介绍：属性名，属性值。
            // The returned DataSet must contain a table named "table".
            myDataView.Table = thisDataSet.Tables["table"];
            newsGrid.DataSource = myDataView;

            newsGrid.DataBind();

            // i walks the DataSet rows in step with the grid items, so Rows[i] is the source row
            // of drv.
            int i = 0;
            string subheading;
            // Saved budget that each row starts from, because the loop lowers Width per row.
            int width = Width;
            foreach (DataGridItem drv in newsGrid.Items)
            {
                Width = width;
                // Cell 5 holds the subheading flag: "1" takes the subheading column, anything else
                // takes intactTitle.
                if (drv.Cells[5].Text.Trim() == "1")//是否显示副题,1为是
                    subheading = thisDataSet.Tables["table"].Rows[i]["subheading"].ToString();
                else
                    subheading = thisDataSet.Tables["table"].Rows[i]["intactTitle"].ToString();

                // Each shown extra costs its text width plus 6 px; from 254, a 40 px click count
                // and a 70 px date leave 254 - 46 - 76 = 132.
                if (Config.showClick == 1)
                {
                    Width = Width - GetPixelOfString(drv.Cells[2].Text) - 6;
                }
                if (releaseDepartment)
                {
                    Width = Width - GetPixelOfString(((Label)drv.FindControl("depart")).Text) - 6;
                }
                if (releaseDate)
                {
                    Width = Width - GetPixelOfString(((Label)drv.FindControl("time")).Text) - 6;
                }

                ((HyperLink)drv.FindControl("title")).ToolTip = ((HyperLink)drv.FindControl("title")).Text;
                // In intercept mode the chosen subheading or intactTitle text replaces the link
                // only when it is longer than interceptNums; otherwise the bound link text stays.
                // Without intercept, the bound text is trimmed to Width - 6 pixels.
                if (userIntercept == 1)
                {
                    if (subheading.Length > interceptNums)
                        ((HyperLink)drv.FindControl("title")).Text = subheading.Substring(0, interceptNums) + "...";
                }
                else
                    ((HyperLink)drv.FindControl("title")).Text = GetSubString(((HyperLink)drv.FindControl("title")).Text, Width - 6);
                // The subheading variable is reused for the department text, which sizes the
                // depart label to its pixel width plus 6.
                subheading = thisDataSet.Tables["table"].Rows[i]["department"].ToString();
                ((Label)drv.FindControl("depart")).Width = GetPixelOfString(subheading) + 6;
                // A Config.newsOpenMode of 1 opens links in a new window; any other value opens
                // them in the same window.
                if (Config.newsOpenMode == 1)//在新窗口中打开
                    ((HyperLink)drv.FindControl("title")).Target = "_blank";
                else
                    ((HyperLink)drv.FindControl("title")).Target = "_self";
                i++;
            }
        }
        #endregion
        #region WebControls
        protected void newsGrid_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Wraps the click count in parentheses with a count suffix as each item binds, so init
            // measures this decorated text.
            e.Item.Cells[2].Text = "(" + e.Item.Cells[2].Text + "次)";

        }
        #endregion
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
        }
        #endregion
        //数据处理
        private void getAparams()
        {
            //URL参数解析
            //
            //ary store the @ of Aparams and ary2 store the = of every param@.
            string[] ary;
            int aryLength;
            string[] paramAry = null;
            string[] valueAry = null;
            // The parameter text looks like "a=300@b=5@c=10@…": it is split on '@' and each item
            // on '='. Only the values are used, by position, and every item needs an '=' or
            // ary2[1] throws.
            string itemParam = itemParameters.Text.Trim();
            string[] ary2;

            //URL截取
            ary = itemParam.Split('@');
            aryLength = ary.Length;
            paramAry = new string[aryLength];
            valueAry = new string[aryLength];

            //URL参数分离
            for (int i = 0; i < ary.Length; i++)
            {
                string item = ary[i];
                ary2 = item.Split('=');
                paramAry[i] = ary2[0];
                valueAry[i] = ary2[1];
            }
            //参数取值
            Width = Convert.ToInt32(valueAry[0]);
            bigClassPkId = Convert.ToInt32(valueAry[1]);
            num = Convert.ToInt32(valueAry[2]);
            layoutTemplateId = Convert.ToInt32(valueAry[3]);
            flagPic = valueAry[4];
            BgPic = valueAry[5];
            CurrentPage = Convert.ToInt32(valueAry[6]);
            PageSize = Convert.ToInt32(valueAry[7]);
            department = Convert.ToInt32(valueAry[8]);
            hotImageVar = valueAry[15];
            userIntercept = Convert.ToInt32(valueAry[16]);
            interceptNums = Convert.ToInt32(valueAry[17]);
        }
    }
}
