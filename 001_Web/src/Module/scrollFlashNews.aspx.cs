/*
 * Builds a rotating image-news script for one big class. The news rows' image URLs, article links
 * and titles are joined into three quoted, pipe-separated JavaScript strings. These go, with the
 * display sizes, into the flashNews.js template, which lblScript then emits. On first load
 * Page_Load runs getAparams to fill the fields from itemParameters and then init, which also shows
 * the more link when the list came back full.
 */
using System;
using System.Data;
using System.Text;
using System.Web;


namespace web.Module
{
	public class scrollFlashNews : ModuleBase
	{
		public string titlePic;
		public int Width;
		public int bigClassPkId;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int Department;
		public int PageSize;
		protected string topMoreInfoImageVar;
		//更多链接的图片
		public int layoutTemplateId;
		//模块的关于更多的连接的模版
		protected System.Web.UI.WebControls.Label lblScript;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				getAparams();
				init();
			}
		}

		private void init()
		{
			titlePic=flagPic;
			DataAccess.GetData gd=new DataAccess.GetData();
			System.Data.DataSet dataset=new System.Data.DataSet();
			// Holds the largest height value among the used rows and fills @height.
			int widthInt=0;
			int widthInt2=Width;
			int height_no=20;
			
			// #start# seeds each list so every entry can be prepended with |; it is stripped
			// later, e.g. #start#|a|b becomes 'a|b'.
			string arrUrl="#start#";
			string arrHref="#start#";
			string arrWords="#start#";
		
			//get the text infomation

			if(PageSize==0)
				dataset=gd.NewsByBigClassIdAndisImageNewsAndPassed(GradeId,-1,bigClassPkId,CurrentPage,num,1);//滚动新闻的数量	
			else
				dataset=gd.NewsByBigClassIdAndisImageNewsAndPassed(GradeId,-1,bigClassPkId,CurrentPage,PageSize,1);//滚动新闻的显示新闻数量

			System.Data.DataView data=new System.Data.DataView();
			data.Table=dataset.Tables["table"];

			// With six or more rows only the first six are used; with fewer, all of them are. Both
			// branches build entries the same way.
			if(data.Count>=6)
			{
				int k;

				for(k=0;k<6;k++)
				{
					string wordsTitle=data[k]["intactTitle"].ToString();
					// A useSubHeading value of 1 swaps in the subheading; if GetSubString throws,
					// intactTitle is used even when the subheading was chosen.
					if(data[k]["useSubHeading"].ToString()=="1")
					{
						wordsTitle=data[k]["subheading"].ToString();
					}
					
					try
					{
						wordsTitle=GetSubString(wordsTitle,widthInt2);
					}
					catch
					{
						wordsTitle=data[k]["intactTitle"].ToString();
					}

					//处理图片
					if(IsOuterLink(data[k]["imageName"].ToString()))
					{
						arrUrl=arrUrl+"|"+JsStringEncode(data[k]["imageName"].ToString());
					}
					else
					{
						arrUrl=arrUrl+"|"+JsStringEncode(PathPrefix+"Images/UpLoadFiles/"+data[k]["imageName"].ToString());
					}
					//处理href
					arrHref=arrHref+"|"+JsStringEncode(PathPrefix+"newsInfo.aspx?pkId="+data[k]["pkId"].ToString());


					arrWords=arrWords+"|"+JsStringEncode(wordsTitle);

					//处理得到图片的高
					int height=Convert.ToInt32(data[k]["height"].ToString());
					if(height>widthInt)
						widthInt=height;
				}
				
			}
			else
			{
				foreach(DataRowView drv in data)
				{
					//处理文字新闻
					string wordsTitle=drv["intactTitle"].ToString();
					if(drv["useSubHeading"].ToString()=="1")
					{
						wordsTitle=drv["subheading"].ToString();
					}

					try
					{
						wordsTitle=GetSubString(wordsTitle,widthInt2);
					}
					catch
					{
						wordsTitle=drv["intactTitle"].ToString();
					}

					//处理图片
					if(IsOuterLink(drv["imageName"].ToString()))
					{
						arrUrl=arrUrl+"|"+JsStringEncode(drv["imageName"].ToString());
					}
					else
					{
						arrUrl=arrUrl+"|"+JsStringEncode(PathPrefix+"Images/UpLoadFiles/"+drv["imageName"].ToString());
					}
					//处理href
					arrHref=arrHref+"|"+JsStringEncode(PathPrefix+"newsInfo.aspx?pkId="+drv["pkId"].ToString());

					arrWords=arrWords+"|"+JsStringEncode(wordsTitle);

					//处理得到图片的高
					int height=Convert.ToInt32(drv["height"].ToString());
					if(height>widthInt)
						widthInt=height;
				}
			}

			// Removes the seed with its separator, or the bare seed when no rows were added, then
			// quotes the result; no rows gives ''.
			arrUrl="'"+arrUrl.Replace("#start#|",string.Empty).Replace("#start#",string.Empty)+"'";
			arrHref="'"+arrHref.Replace("#start#|",string.Empty).Replace("#start#",string.Empty)+"'";
			arrWords="'"+arrWords.Replace("#start#|",string.Empty).Replace("#start#",string.Empty)+"'";

			if(arrWords==string.Empty)
			{
				height_no=0;
			}

			string strPath2=Server.MapPath(".\\Editor\\script\\flashNews.js");
			System.IO.StreamReader streamReader=System.IO.File.OpenText(strPath2);
			string htmlText=streamReader.ReadToEnd().ToString();
			streamReader.Close();

			// @width takes the configured Width, @height the largest image height and @t_height
			// takes height_no; the three lists fill @pics, @links and @texts.
			htmlText=htmlText.Replace("@width",widthInt2.ToString()).Replace("@height",widthInt.ToString()).Replace("@t_height",height_no.ToString()).Replace("@pics",arrUrl).Replace("@links",arrHref).Replace("@texts",arrWords).Replace("@flash",PathPrefix+"Editor/Script/pixviewer.swf");

			lblScript.Text=htmlText;

			int flagCount;
			flagCount=data.Count;	

			// Shows more only when exactly num rows came back, PageSize is 0, a layout template is
			// set and a more image was given, e.g. num 8 and 8 rows. The count covers all rows,
			// not just the six used.
			if(flagCount==num &&  PageSize==0 &&  layoutTemplateId!=0 && topMoreInfoImageVar!="")
				//判断有无更多链接
			{
				more.Visible=true;
				more.Text=webBase.ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
				more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&bigClassPkId="+bigClassPkId;
			}
		}

		private static string JsStringEncode(string value)
		{
			StringBuilder sb=new StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c=='\\' || c=='\'' || c=='"' || c=='<' || c=='>' || c=='&' || c<0x20 || c=='\u2028' || c=='\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		#region Web 设计工具生成的代码

	    protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		/// <summary>
		/// Reads the same @-joined name=value format as ListLink, by position: 0 Width, 1
		/// bigClassPkId, 2 num, 3 layoutTemplateId, 4 flagPic, 5 BgPic, 6 CurrentPage, 7 PageSize,
		/// 8 Department and 14 topMoreInfoImageVar, so fewer than 15 pairs throw. A value keeps
		/// only the text between its first and second =.
		/// </summary>
		private void getAparams()
		{

			string Params_Str=itemParameters.Text.Trim();
            				
			string[] Params_Array=Params_Str.Split(Convert.ToChar("@"));

			int Params_Array_length;
			Params_Array_length=Params_Array.Length;

			//声明名值对string参数数组
			string[] ParamsName;
			ParamsName=new string[Params_Array_length];

			//声明值string参数数组
			string[] ParamsValue;
			ParamsValue=new string[Params_Array_length];
			
			for(int i=0;i<Params_Array.Length;i++)
			{
				string s=Params_Array[i];
				string[] obj_array=s.Split(Convert.ToChar("="));
                
				//取名值对name
				ParamsName[i]=obj_array[0];
				//取值value
				ParamsValue[i]=obj_array[1];
			}

			Width=Convert.ToInt32(ParamsValue[0].ToString());
			bigClassPkId=Convert.ToInt32(ParamsValue[1].ToString());
			num=Convert.ToInt32(ParamsValue[2].ToString());
			layoutTemplateId=Convert.ToInt32(ParamsValue[3].ToString());
			flagPic=ParamsValue[4].ToString();
			BgPic=ParamsValue[5].ToString();
			CurrentPage=Convert.ToInt32(ParamsValue[6].ToString());
			PageSize=Convert.ToInt32(ParamsValue[7].ToString());
			Department=Convert.ToInt32(ParamsValue[8].ToString());
			
			topMoreInfoImageVar=ParamsValue[14].ToString();
		}
	}
}
