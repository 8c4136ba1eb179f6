/*
 * Writes a DataSet to an XML file and reads it back. By default the file is SSOConfig.xml, mapped
 * from the page's path. SaveSSOConfig replaces any existing file. LoadSSOConfig returns null when
 * the file is missing or its first table does not hold exactly one row.
 */
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Xml;

public  class ManageSSOProperty:Page
{
	public ManageSSOProperty(string file)
	{
		SSOConfigFile = file;
	}

	public ManageSSOProperty()
	{
		SSOConfigFile = this.Server.MapPath("SSOConfig.xml");  
	}

	private string SSOConfigFile="";

	public void SaveSSOConfig(DataSet ds)
	{
		if (File.Exists(this.SSOConfigFile))
			File.Delete(this.SSOConfigFile);
        ds.WriteXml(this.SSOConfigFile);
	}

	public DataSet LoadSSOConfig()
	{
		if(File.Exists(this.SSOConfigFile))
		{
			DataSet ds=new DataSet();
			XmlReaderSettings settings = new XmlReaderSettings();
			// DTDs are refused and no resolver is set, so the file is read without fetching
			// external references.
			settings.DtdProcessing = DtdProcessing.Prohibit;
			settings.XmlResolver = null;
			using (XmlReader reader = XmlReader.Create(this.SSOConfigFile, settings))
			{
				ds.ReadXml(reader);
			}
			if (ds.Tables[0].Rows.Count==1)
				return ds;
			else
				return null;
		}
		else
		    return null;
	}

}
