/*
 * Keeps application-wide state across the site's lifetime. Start sets the counters, a day marker
 * (in Memcached when clustered, otherwise in application state), configuration and the
 * domain-to-layout map. Each new session increments the online count, records a visit and seeds
 * default session values. Each ended session deletes rubbish files, decrements the count without
 * going below zero and removes its ticket from the online account map.
 */
using System;
using Common;
using System.Collections.Generic;

namespace web.User {
	public class Global : System.Web.HttpApplication {
		private System.ComponentModel.IContainer components;

		public Global()
		{
			InitializeComponent();
		}
		
		protected void Application_Start(Object sender, EventArgs e)
		{
			Application["generate"] = 0;
			Application["currentTime"] = 0;

            if (webBase.Config.IsCluster)
            {
                // The day is set only when absent, so restarting one node does not overwrite the
                // shared value.
                if (MemCachedCacheProvider.Instanse().Get("day") == null)
                {
                    MemCachedCacheProvider.Instanse().Set("day", DateTime.Now.Day);
                }
            }
            else
            {
                Application["day"] = DateTime.Now.Day;
            }

            Application["success"] = webBase.Config.init(0);

            webBase.Config.buildByAsp = Convert.ToBoolean(web.Admin.sbwFunctionControle.IsStandAlone());
            webBase.Config.ReadAspProperty();
            var dataSet = DataAccess.Model.DomainToLayout.List(Server.MapPath("config/domainToLayout.xml"));
            Application["DomainToLayout"] = dataSet;      

            Application["Ticket"] = new List<string>();
		}
        
		protected void Session_Start(Object sender, EventArgs e)
		{
			// The lock makes the read-increment-write a single step, so concurrent session starts
			// do not lose counts.
			Application.Lock();
			Application["currentTime"] = (int)Application["currentTime"] + 1;
			Application.UnLock();
			DataAccess.ModifyData.stat();
			
			Session["pkId"] = 0;
			Session["parentId"] = 0;
			Session["edit"] = false;
			Session["networkTest"] = 0;
			Session["Auditing"] = 0;
			Session["manageAll"] = 0;
			Session["userName"] = "";
			Session["userId"] = 0;
			Session["readInfoType"] = 0;
			Session["topRight"] = 0;
			Session["recommandRight"] = 0;
			Session["gradeId"] = 1;
            Session["fileNames"] = "";
            Session["AdminPassword"] = "";
			PurviewUtility purviewSet = new PurviewUtility(0, string.Empty , 1, 0, 0, 0, 0, 0, 0, 0);
			Session["purviewSet"] = purviewSet;
		}

		protected void Application_BeginRequest(Object sender, EventArgs e)
		{
			
		}

		protected void Application_EndRequest(Object sender, EventArgs e)
		{
			
		}
		
		protected void Application_AuthenticateRequest(Object sender, EventArgs e)
		{
			
		}
		
		protected void Application_Error(Object sender, EventArgs e)
		{
			
		}
		
		protected void Session_End(Object sender, EventArgs e)
		{
			webBase.dustbinFile deleteFiles=new webBase.dustbinFile ();
			deleteFiles.delRubbishFiles();

			Application.Lock(); 
			// Clamping at zero keeps the count from going negative if more sessions end than were
			// counted.
			if((int)Application["currentTime"] <= 0) 
			{ 
				Application["currentTime"] = 0;
			} 
			else 
			{ 
				Application["currentTime"] = (int)Application["currentTime"] - 1;
			}

		    // When the map is absent a new one is created, so the write-back always stores a
		    // dictionary.
		    Dictionary<string, string> dt = Application["OnlineAccountIds"] as Dictionary<string,string>;
            if (dt == null)
            {
                dt = new Dictionary<string, string>();
            }
		    // Convert.ToString turns a missing ticket into an empty string, so the lookup uses the
		    // "" key.
		    string ticket = Convert.ToString(Session["Ticket"]);
		    if (dt.ContainsKey(ticket)) {
		        dt.Remove(ticket);
		    }

			Application["OnlineAccountIds"]=dt;

			// The count change and the map update happen under one lock.
			Application.UnLock();
		}

		protected void Application_End(Object sender, EventArgs e)
		{
			
		}

		/// <summary>
		/// 本站访问人次
		/// </summary>
		bool statLimit()
		{
			// Returns false once the total visit count exceeds 10130, and true otherwise,
			// including when reading the count fails.
			try
			{
				DataAccess.GetData GetData = new DataAccess.GetData();
				System.Data.DataSet ds = GetData.Stat();
				System.Data.DataRow dr = ds.Tables["table"].Rows[0];
				int currentTime = Convert.ToInt32(dr[0].ToString());
				if (currentTime > 10130)
					return false;
				else
					return true;
			}
			catch
			{
				return true;
			}
		}
		#region Web 窗体设计器生成的代码
		private void InitializeComponent()
		{    
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
