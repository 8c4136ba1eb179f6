/*
 * Builds advertisement scripts for a page module. On the first request, getAparams parses the
 * module's '@'-separated parameter text into public fields. init then fetches ad rows for the
 * current grade, gate and bigClassPkId. For each row, init picks a JavaScript template file by
 * media kind and ad type, fills its '@' placeholders from the row, and appends the result to the
 * scriptcode label. getAparams must run before init, because init reads bigClassPkId from it.
 */
namespace web.Module 
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
    using System.IO;
    using webBase;
	/// <summary>
	///		ad 的摘要说明。
	/// </summary>
	public partial class ad : ModuleBase
	{

		public String titlePic;   // $titlePic$    --> <img src='$module.path$blueTop2.gif'  >
		public int Width;  //$Width$  --> width = '$Width$'  

		public int bigClassPkId;
        
		public int num;   //  每行显示的数量
		public string flagPic;  // 标志图片
		public string BgPic;   // 中央中间的背景图片
		public int CurrentPage;   // 不是个数,而是 当前页 1 表示是第一页
		public int Department;
		public int PageSize;

		public int layoutTemplateId ;
 	
		// 以下的定制行用于控件装入 
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Parsing and rendering happen only on the first request; a postback runs neither
			// step.
			if(!IsPostBack)
			{
				getAparams();
				init();
			}
		}

		private void init () 
		{            
			DataAccess.GetData GetData=new DataAccess.GetData();
			DataSet ds=new DataSet();
			// The trailing 0 is passed straight to the data layer. The result must contain a table
			// named "table", or the DefaultView lookup below fails on null.
			ds = GetData.AdByBigClassIdAndType(GradeId,GateId,bigClassPkId,0);
			DataView dv=new DataView();
			dv=ds.Tables["table"].DefaultView;
			for (int i=0;i<dv.Count;i++)
			{
				StreamReader sr;
				String strLine,js,url,show;
				url=dv[i].Row["url"].ToString();
				show=dv[i].Row["showUrl"].ToString().Trim();
				// The template prefix is "adflash" when showUrl ends in "swf" (any case) and
				// "adimage" otherwise. For types 1, 7 and 8, a showClose of "1" switches to the
				// "Close" variant: a type 7 image with showClose "1" loads adimageClose7.js. All
				// other types ignore showClose.
				if(!show.ToLower().EndsWith("swf"))
				{
					if(dv[i].Row["type"].ToString().Trim()=="1" || dv[i].Row["type"].ToString().Trim()=="7"|| dv[i].Row["type"].ToString().Trim()=="8")
					{
						if(dv[i].Row["showClose"].ToString().Trim()=="1")
						{
							// MapPath resolves this relative path against the directory of the
							// current request, so the editor folder must sit beside the requesting
							// page.
							js=this.Server.MapPath(".\\editor\\script\\adimageClose"+dv[i].Row["type"].ToString().Trim()+".js");
						}	
						else
						{
							js=this.Server.MapPath(".\\editor\\script\\adimage"+dv[i].Row["type"].ToString().Trim()+".js");
						}

					}
					else
					{
						js=this.Server.MapPath(".\\editor\\script\\adimage"+dv[i].Row["type"].ToString().Trim()+".js");
					}
				}
				else
				{
					if(dv[i].Row["type"].ToString().Trim()=="1" || dv[i].Row["type"].ToString().Trim()=="7"|| dv[i].Row["type"].ToString().Trim()=="8")
					{
						if(dv[i].Row["showClose"].ToString().Trim()=="1")
						{
							js=this.Server.MapPath(".\\editor\\script\\adflashClose"+dv[i].Row["type"].ToString().Trim()+".js");
						}	
						else
						{
							js=this.Server.MapPath(".\\editor\\script\\adflash"+dv[i].Row["type"].ToString().Trim()+".js");
						}
					}
					else
					{
						js=this.Server.MapPath(".\\editor\\script\\adflash"+dv[i].Row["type"].ToString().Trim()+".js");
					}
				}


				// The whole template is read into memory. If no file exists for a row's type,
				// OpenText throws, and rows after it are never rendered.
				sr=File.OpenText(js);
				strLine=sr.ReadToEnd().ToString();
				sr.Close();
				// @insertimg receives showUrl as returned by ConvertString.IsUrl for PathPrefix.
				strLine=strLine.Replace("@insertimg",webBase.ConvertString.IsUrl(PathPrefix,show));
				// A url of zero or one character counts as missing and becomes "#"; a lone "/" is
				// therefore replaced too.
				if(url.Length > 1 )
					strLine=strLine.Replace("@inserturl",url);
				else
					strLine=strLine.Replace("@inserturl","#");

				// The row index makes each element id distinct within this output: divx0, divx1,
				// and so on.
				strLine=strLine.Replace("@divx","divx"+i.ToString());
				strLine=strLine.Replace("@title",dv[i].Row["title"].ToString().Trim());
				// Only the placeholders for the row's type are filled, and other types leave them
				// in the script. @left takes the "righter" column and @top takes "toper". Types 2,
				// 7 and 8 fill the same four values, type 9 adds @timing, and type 5 fills only
				// @timing.
				switch(dv[i].Row["type"].ToString().Trim())
				{
					case "1":
						strLine=strLine.Replace("@insertspeed",dv[i].Row["speed"].ToString().Trim());
						strLine=strLine.Replace("@width",dv[i].Row["width"].ToString().Trim());
						strLine=strLine.Replace("@height",dv[i].Row["height"].ToString().Trim());
						break;
					case "2":
						strLine=strLine.Replace("@left",dv[i].Row["righter"].ToString().Trim());
						strLine=strLine.Replace("@top",dv[i].Row["toper"].ToString().Trim());
						strLine=strLine.Replace("@width",dv[i].Row["width"].ToString().Trim());
						strLine=strLine.Replace("@height",dv[i].Row["height"].ToString().Trim());
						break;								
					case "4":						
						strLine=strLine.Replace("@width",dv[i].Row["width"].ToString().Trim());
						strLine=strLine.Replace("@height",dv[i].Row["height"].ToString().Trim());
						break;								
					case "5":						
						strLine=strLine.Replace("@timing",dv[i].Row["timing"].ToString().Trim());
						break;
					case "7":						
						strLine=strLine.Replace("@left",dv[i].Row["righter"].ToString().Trim());
						strLine=strLine.Replace("@top",dv[i].Row["toper"].ToString().Trim());
						strLine=strLine.Replace("@width",dv[i].Row["width"].ToString().Trim());
						strLine=strLine.Replace("@height",dv[i].Row["height"].ToString().Trim());		
						break;
					case "8":						
						strLine=strLine.Replace("@left",dv[i].Row["righter"].ToString().Trim());
						strLine=strLine.Replace("@top",dv[i].Row["toper"].ToString().Trim());
						strLine=strLine.Replace("@width",dv[i].Row["width"].ToString().Trim());
						strLine=strLine.Replace("@height",dv[i].Row["height"].ToString().Trim());		
						break;
					case "9":						
						strLine=strLine.Replace("@left",dv[i].Row["righter"].ToString().Trim());
						strLine=strLine.Replace("@top",dv[i].Row["toper"].ToString().Trim());
						strLine=strLine.Replace("@width",dv[i].Row["width"].ToString().Trim());
						strLine=strLine.Replace("@height",dv[i].Row["height"].ToString().Trim());
						strLine=strLine.Replace("@timing",dv[i].Row["timing"].ToString().Trim());
						break;
				}
				// Scripts are concatenated in row order after any text the label already holds.
				scriptcode.Text=scriptcode.Text+strLine;
			}
		}

        private void getAparams()
        {
            // Expected form is "name=value@name=value@...". Names are ignored and values are read
            // by position 0–7. Fewer than eight segments raise IndexOutOfRangeException, and a
            // non-numeric value at an integer position raises FormatException.
            string itemParametersValue = itemParameters.Text.Trim();

            string[] params1 = itemParametersValue.Split('@');
            int it = params1.Length;

            string[] paramsName = new String[it];
            string[] paramsValue = new String[it];

            for (int i = 0; i < params1.Length; i++)
            {
                string itemValue = params1[i];

                // A segment without '=' throws here. With several '=' signs only the text between
                // the first and second is kept: "a=b=c" yields "b".
                string[] paramName = itemValue.Split('=');
                paramsName[i] = paramName[0];
                paramsValue[i] = paramName[1];
            }
            Width = Convert.ToInt32(paramsValue[0]);
            bigClassPkId = Convert.ToInt32(paramsValue[1]);
            num = Convert.ToInt32(paramsValue[2]);
            layoutTemplateId = Convert.ToInt32(paramsValue[3]);
            flagPic = paramsValue[4];
            BgPic = paramsValue[5];

            CurrentPage = Convert.ToInt32(paramsValue[6]);
            PageSize = Convert.ToInt32(paramsValue[7]);
        }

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
    }
}
