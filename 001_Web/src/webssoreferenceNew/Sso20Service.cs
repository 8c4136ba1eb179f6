namespace webssoreferenceNew {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Diagnostics;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Sso20ServiceHttpBinding", Namespace="http://service.sharedata.server.seltaren.galvador.net")]
    public class Sso20Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        private System.Threading.SendOrPostCallback checkTicketOperationCompleted;
        
        private System.Threading.SendOrPostCallback testOperationCompleted;
        
        /// <remarks/>
        public Sso20Service() {
            this.Url = "http://192.168.0.41:8080/galvador/services/Sso20Service";
        }

        public Sso20Service(string ssoUrl) {
            this.Url = ssoUrl;
        }

        /// <remarks/>
        public event checkTicketCompletedEventHandler checkTicketCompleted;
        
        /// <remarks/>
        public event testCompletedEventHandler testCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public UserDto checkTicket([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in1) {
            object[] results = this.Invoke("checkTicket", new object[] {
                        in0,
                        in1});
            return ((UserDto)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegincheckTicket(string in0, string in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkTicket", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        /// <remarks/>
        public UserDto EndcheckTicket(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserDto)(results[0]));
        }
        
        /// <remarks/>
        public void checkTicketAsync(string in0, string in1) {
            this.checkTicketAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void checkTicketAsync(string in0, string in1, object userState) {
            if ((this.checkTicketOperationCompleted == null)) {
                this.checkTicketOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckTicketOperationCompleted);
            }
            this.InvokeAsync("checkTicket", new object[] {
                        in0,
                        in1}, this.checkTicketOperationCompleted, userState);
        }
        
        private void OncheckTicketOperationCompleted(object arg) {
            if ((this.checkTicketCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkTicketCompleted(this, new checkTicketCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public string test() {
            object[] results = this.Invoke("test", new object[0]);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult Begintest(System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("test", new object[0], callback, asyncState);
        }
        
        /// <remarks/>
        public string Endtest(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void testAsync() {
            this.testAsync(null);
        }
        
        /// <remarks/>
        public void testAsync(object userState) {
            if ((this.testOperationCompleted == null)) {
                this.testOperationCompleted = new System.Threading.SendOrPostCallback(this.OntestOperationCompleted);
            }
            this.InvokeAsync("test", new object[0], this.testOperationCompleted, userState);
        }
        
        private void OntestOperationCompleted(object arg) {
            if ((this.testCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.testCompleted(this, new testCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
