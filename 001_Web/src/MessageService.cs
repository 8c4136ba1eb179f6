using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;


/// <remarks/>
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="MessageServiceHttpBinding", Namespace="http://service.office.zdsoft.net")]
public class MessageService : System.Web.Services.Protocols.SoapHttpClientProtocol {
	
	private System.Threading.SendOrPostCallback sendMessageOperationCompleted;
	
	/// <remarks/>
	public MessageService() {
        this.Url = System.Configuration.ConfigurationManager.AppSettings["MessageServiceUrl"];
	}
	
	/// <remarks/>
	public event sendMessageCompletedEventHandler sendMessageCompleted;
	
	/// <remarks/>
	[System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.office.zdsoft.net", ResponseNamespace="http://service.office.zdsoft.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
	public void sendMessage([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0, [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] string[] in1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in2, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in3, int in4, int in5, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in6) {
		this.Invoke("sendMessage", new object[] {
                    in0,
                    in1,
                    in2,
                    in3,
                    in4,
                    in5,
                    in6});
	}
	
	/// <remarks/>
	public System.IAsyncResult BeginsendMessage(string in0, string[] in1, string in2, string in3, int in4, int in5, string in6, System.AsyncCallback callback, object asyncState) {
		return this.BeginInvoke("sendMessage", new object[] {
                    in0,
                    in1,
                    in2,
                    in3,
                    in4,
                    in5,
                    in6}, callback, asyncState);
	}
	
	/// <remarks/>
	public void EndsendMessage(System.IAsyncResult asyncResult) {
		this.EndInvoke(asyncResult);
	}
	
	/// <remarks/>
	public void sendMessageAsync(string in0, string[] in1, string in2, string in3, int in4, int in5, string in6) {
		this.sendMessageAsync(in0, in1, in2, in3, in4, in5, in6, null);
	}
	
	/// <remarks/>
	public void sendMessageAsync(string in0, string[] in1, string in2, string in3, int in4, int in5, string in6, object userState) {
		if ((this.sendMessageOperationCompleted == null)) {
			this.sendMessageOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsendMessageOperationCompleted);
		}
		this.InvokeAsync("sendMessage", new object[] {
                    in0,
                    in1,
                    in2,
                    in3,
                    in4,
                    in5,
                    in6}, this.sendMessageOperationCompleted, userState);
	}
	
	private void OnsendMessageOperationCompleted(object arg) {
		if ((this.sendMessageCompleted != null)) {
			System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
			this.sendMessageCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
		}
	}
	
	/// <remarks/>
	public new void CancelAsync(object userState) {
		base.CancelAsync(userState);
	}
}
