/*
 * Lists news fetched from a remote web service at Config.shareNewsUrlAddress in a DataGrid, with
 * an optional icon column and release dates. On first load Page_Load runs getAparams, GetCssName
 * and init in order inside one try block. Any failure, including an unreachable or wrong service
 * address, stops the remaining steps and shows the error through alert. init has InvokeWebservice
 * build a client for the remote service at run time and call GetShareNews with the page and page
 * size. It then binds the returned table and sets each row's title and date.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using COM;
using webBase;

namespace web.Module
{
	/// <summary>
	///		shareNews 的摘要说明。
	/// </summary>
	public class shareNews : ModuleBase
	{
		protected System.Web.UI.WebControls.DataGrid newsGrid;
		protected System.Web.UI.WebControls.HyperLink more;
		protected System.Web.UI.WebControls.TextBox itemParameters;
		
		public string titlePic;
		public int Width;
		public int num;
		public string flagPic;
		public string BgPic;
		public int CurrentPage;
		public int PageSize;
		public int layoutTemplateId;
		public int bigClassPkId;
		protected int releaseDateVar;
		protected int releaseDepartmentVar;
		protected int click;
		protected string newImageVar;
		protected System.Web.UI.WebControls.Image Image1;
		protected string topImageVar;
		protected string topMoreInfoImageVar;
		protected string shareNewsCss;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{            
				try
				{
					getAparams();
					GetCssName();
					init();
				}
				catch(Exception err)
				{
					// The alert shows the exception message together with the configured service
					// address to check.
					this.alert(err.Message+"<br>提示：请检查在使用教育局信息共享过程中,获取远程信息的网址“"+Config.shareNewsUrlAddress+"”是否正确，网页模板是否正确，<br>如果设置不正确请管理员在网站基本属性中进行设置!！");
				}
			}
		}

		private void GetCssName()
		{
			DataAccess.GetData gt = new DataAccess.GetData();
			DataSet ds = gt.BigClassByPkId(bigClassPkId);
			shareNewsCss = ds.Tables[0].Rows[0][7].ToString();
			if (shareNewsCss.Trim()==string.Empty || shareNewsCss.Trim()==null)
			{
				shareNewsCss = "news";
			}
		}

		private void init()
		{
			titlePic=flagPic;
			newsGrid.Width=Unit.Pixel(Width);	
			
			Size picSize;
			// A title icon shows grid column 0 and takes its width plus 6 pixels from Width.
			if(titlePic!="")
			{
				picSize=GetPictureSize(titlePic);
				newsGrid.Columns[0].Visible=true;
				this.Width=Width-picSize.Width-6;
			}
			
			DataSet ds=new DataSet();
			int pagesize;
			if (PageSize == 0)
			{
				pagesize = num;
			}
			else
			{
				pagesize = PageSize;
			}
			
			//连接应用程序，可用接口进行应用程序数据的交互传递
			
			//首先设置连接的位置
			string myspace=Config.shareNewsUrlAddress;
			
			//接着设置其目录名
			string spaceName="WebApp";
			
			//接着设置Web Service名
			string asmx="shareNews";
			
			//接着引用方法名
			//该应用程序定义的方法用与查询数据库
			string method="GetShareNews";
			
			//传递两个变量，并以接口形式返回数据集
			ds=(DataSet)InvokeWebservice(myspace,spaceName,asmx,method,new object[]{CurrentPage,pagesize});
			// The service is expected to return a DataSet containing a "table" table. A null
			// result leaves the grid unbound and the more link hidden.
			if(ds==null)
			{
				return;
			}
			
			DataView myDataView=new DataView();
			myDataView.Table=ds.Tables["table"];
			int rowCount=myDataView.Count;
						
			newsGrid.DataSource=myDataView;
			newsGrid.DataBind();
					
			int rowNum=0;
			if(rowCount==num)
			{
				if(PageSize==0 && layoutTemplateId!=0 && topMoreInfoImageVar!="")
				{				
					more.Visible=true;				
					more.Text=ConvertString.htmlString(PathPrefix,topMoreInfoImageVar,"subject/bottomMoreInfoImage/");
					// Unlike the local list modules, this more link also carries
					// template=sharenews.
					more.NavigateUrl="../moreInfo.aspx?layoutTemplateId="+layoutTemplateId+"&"+"bigClassPkId="+bigClassPkId+"&template=sharenews";
				}
			}

			foreach(DataGridItem dgi in newsGrid.Items)
			{
				//无图标则控制图片列不显示
				if(titlePic=="")
				{
					((System.Web.UI.WebControls.Image)dgi.FindControl("pic")).Visible=false;
				}

				//判断在前期是否有subheading
				string myTitle;
				// Here cell 5 is the subheading flag, and rowNum indexes the returned table in
				// step with the grid items.
				if(dgi.Cells[5].Text.Trim()=="1")
				{
					myTitle=ds.Tables["table"].Rows[rowNum]["subheading"].ToString();
				}
				else
				{
					myTitle=ds.Tables["table"].Rows[rowNum]["intactTitle"].ToString();
				}

				if(releaseDateVar==0)
				{
					((Label)dgi.FindControl("time")).Visible=false;
				}
				else
				{
					((Label)dgi.FindControl("time")).Text=ConvertDate(((Label)dgi.FindControl("time")).Text,releaseDateVar);
				}
										
				((HyperLink)dgi.FindControl("intactTitle")).Text=myTitle;
				rowNum=rowNum+1;
			}
		}
		
		private string showFlag(int isTop,DateTime date)
		{
			// Returns at most one icon. The new icon is used when the item is more than 0 and at
			// most showNewHours hours old; otherwise the top icon is used when isTop is 1. An
			// empty image name gives an empty string.
			string ico="";
			TimeSpan ts=DateTime.Now-date;
			if ((ts.TotalHours >0) && (ts.TotalHours <=Convert.ToDouble(Config.showNewHours)))
			{
				ico=newImageVar;

				if(ico!="")
				{
					ico="<img src="+PathPrefix+"images/subject/newImage/"+ico+" border=0>";
				}
			}
			else if (isTop==1)
			{
				ico=topImageVar;

				if(ico!="")
				{
					ico="<img src="+PathPrefix+"images/subject/topImage/"+ico+" border=0>";					
				}
			}
			
			return ico;		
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
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		private void InitializeComponent()
		{    
		}
		#endregion
		
		/// <summary>
		/// Same positional name=value parsing as the other modules; index 14 is the highest read,
		/// so at least 15 entries are needed.
		/// </summary>
		private void getAparams()
		{
			string itemPara=itemParameters.Text.Trim();
			string[] my=itemPara.Split('@');
			int len=my.Length;
			string[] name=new string[len];
			string[] values=new string[len];
			for(int i=0;i<my.Length;i++)
			{
				string tempString=my[i];
				string[] loc=tempString.Split('=');
				name[i]=loc[0];
				values[i]=loc[1];
			}
			Width=Convert.ToInt32(values[0]);
			bigClassPkId=Convert.ToInt32(values[1]);
			num=Convert.ToInt32(values[2]);
			layoutTemplateId=Convert.ToInt32(values[3]);
			flagPic=values[4];
			values[5] = PathPrefix + "images/subject/centerMiddleBackImage/" + values[5];
			BgPic=values[5];
			CurrentPage=Convert.ToInt32(values[6]);
			PageSize=Convert.ToInt32(values[7]);
			releaseDateVar=Convert.ToInt32(values[8]);
			releaseDepartmentVar=Convert.ToInt32(values[9]);
			click=Convert.ToInt32(values[10]);
			newImageVar=values[11];
			topImageVar=values[12];
			topMoreInfoImageVar=values[14];
		}
		
		/// <summary>
		/// Builds a SOAP client at run time. It reads the service description from url + "?WSDL",
		/// imports it into a CodeDom unit under the given namespace, and compiles that in memory
		/// against four framework assemblies. It then calls methodname with args on a new instance
		/// of namespace.classname. Nothing is cached, so each call downloads and compiles again.
		/// </summary>
		public static object InvokeWebservice(string url,string @namespace,string classname,string methodname,object[] args)
		{
			try
			{
				System.Net.WebClient web=new System.Net.WebClient();
				Stream stream=web.OpenRead(url+"?WSDL");
			
				System.Web.Services.Description.ServiceDescription sd=System.Web.Services.Description.ServiceDescription.Read(stream);
				stream.Close();
				System.Web.Services.Description.ServiceDescriptionImporter sdi=new System.Web.Services.Description.ServiceDescriptionImporter();
				sdi.AddServiceDescription(sd,"","");
				System.CodeDom.CodeNamespace cn=new System.CodeDom.CodeNamespace(@namespace);
				System.CodeDom.CodeCompileUnit ccu=new System.CodeDom.CodeCompileUnit();
			
				ccu.Namespaces.Add(cn);
				sdi.Import(cn,ccu);
			
				Microsoft.CSharp.CSharpCodeProvider csc=new Microsoft.CSharp.CSharpCodeProvider();
				System.CodeDom.Compiler.ICodeCompiler icc=csc.CreateCompiler();

				System.CodeDom.Compiler.CompilerParameters cplist=new System.CodeDom.Compiler.CompilerParameters();
				cplist.GenerateExecutable=false;
				cplist.GenerateInMemory=true;
				cplist.ReferencedAssemblies.Add("System.dll");
				cplist.ReferencedAssemblies.Add("System.Xml.dll");
				cplist.ReferencedAssemblies.Add("System.Web.Services.dll");
				cplist.ReferencedAssemblies.Add("System.Data.dll");
			
				System.CodeDom.Compiler.CompilerResults cr=icc.CompileAssemblyFromDom(cplist,ccu);
				// All compiler errors are joined, one per line, into the message of the thrown
				// exception.
				if(cr.Errors.HasErrors)
				{
					System.Text.StringBuilder sb=new StringBuilder();
					foreach(System.CodeDom.Compiler.CompilerError ce in cr.Errors)
					{
						sb.Append(ce.ToString());
						sb.Append(System.Environment.NewLine);
					}
					throw new Exception(sb.ToString());
				}
			
				System.Reflection.Assembly assembly=cr.CompiledAssembly;
				// The type is looked up ignoring case, and the lookup throws if the type is
				// absent.
				Type t=assembly.GetType(@namespace+"."+classname,true,true);
				object obj=Activator.CreateInstance(t);
				// GetMethod matches by name alone and throws if the generated class has overloads
				// of that name.
				System.Reflection.MethodInfo mi=t.GetMethod(methodname);
			
				return mi.Invoke(obj,args);
			}
			catch (Exception ex)
			{
				// A failure inside the invoked method arrives wrapped by reflection, so the inner
				// exception's message is rethrown. Its stack trace is carried as the message of
				// the new inner exception.
				Exception inner=ex.InnerException ?? ex;
				throw new Exception(inner.Message,new Exception(inner.StackTrace));
			}
		}
	}
}
