using System.CodeDom.Compiler;
using System.ComponentModel;

[GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void GetSiteContributeClassCompletedEventHandler(object sender, GetSiteContributeClassCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void IsAllowContributeCompletedEventHandler(object sender, IsAllowContributeCompletedEventArgs e);

[GeneratedCode("wsdl", "2.0.50727.42")]
public delegate void SaveContributeCompletedEventHandler(object sender, AsyncCompletedEventArgs e);
