namespace DataAccess.Model {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="TradeServiceHttpBinding", Namespace="http://remoting.eschoolsupport.galvador.net")]
    public class TradeService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback findWareSubscriberByCustomerIdOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchAllFundsBySequenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback searchDetailFundsBySequenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback addModuleOperationLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserScoreOperationCompleted;
        
        private System.Threading.SendOrPostCallback transFundsOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserOperationOperationCompleted;
        
        private System.Threading.SendOrPostCallback addUserLoginLogOperationCompleted;
        
        private System.Threading.SendOrPostCallback addSensitiveRecordsOperationCompleted;

        /// <remarks/>
        public event findWareSubscriberByCustomerIdCompletedEventHandler findWareSubscriberByCustomerIdCompleted;

        /// <remarks/>
        public event searchAllFundsBySequenceCompletedEventHandler searchAllFundsBySequenceCompleted;

        /// <remarks/>
        public event searchDetailFundsBySequenceCompletedEventHandler searchDetailFundsBySequenceCompleted;

        /// <remarks/>
        public event addModuleOperationLogCompletedEventHandler addModuleOperationLogCompleted;

        /// <remarks/>
        public event addUserScoreCompletedEventHandler addUserScoreCompleted;

        /// <remarks/>
        public event transFundsCompletedEventHandler transFundsCompleted;

        /// <remarks/>
        public event addUserOperationCompletedEventHandler addUserOperationCompleted;

        /// <remarks/>
        public event addUserLoginLogCompletedEventHandler addUserLoginLogCompleted;

        /// <remarks/>
        public event addSensitiveRecordsCompletedEventHandler addSensitiveRecordsCompleted;


        public TradeService(string url)
        {
            this.Url = url;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://business.entity.eschoolsupport.galvador.net")]
        [return: System.Xml.Serialization.XmlArray("out", IsNullable=true)]
        public WareSubscriberOrder[] findWareSubscriberByCustomerId(int in0, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in2, int in3, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in4, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in5) {
            object[] results = this.Invoke("findWareSubscriberByCustomerId", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5});
            return ((WareSubscriberOrder[])(results[0]));
        }

        /// <remarks/>
        public System.IAsyncResult BeginfindWareSubscriberByCustomerId(int in0, string in1, string in2, int in3, string in4, string in5, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("findWareSubscriberByCustomerId", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5}, callback, asyncState);
        }

        /// <remarks/>
        public WareSubscriberOrder[] EndfindWareSubscriberByCustomerId(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((WareSubscriberOrder[])(results[0]));
        }

        /// <remarks/>
        public void findWareSubscriberByCustomerIdAsync(int in0, string in1, string in2, int in3, string in4, string in5) {
            this.findWareSubscriberByCustomerIdAsync(in0, in1, in2, in3, in4, in5, null);
        }

        /// <remarks/>
        public void findWareSubscriberByCustomerIdAsync(int in0, string in1, string in2, int in3, string in4, string in5, object userState) {
            if ((this.findWareSubscriberByCustomerIdOperationCompleted == null)) {
                this.findWareSubscriberByCustomerIdOperationCompleted = new System.Threading.SendOrPostCallback(this.OnfindWareSubscriberByCustomerIdOperationCompleted);
            }
            this.InvokeAsync("findWareSubscriberByCustomerId", new object[] {
                        in0,
                        in1,
                        in2,
                        in3,
                        in4,
                        in5}, this.findWareSubscriberByCustomerIdOperationCompleted, userState);
        }
        
        private void OnfindWareSubscriberByCustomerIdOperationCompleted(object arg) {
            if ((this.findWareSubscriberByCustomerIdCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.findWareSubscriberByCustomerIdCompleted(this, new findWareSubscriberByCustomerIdCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public RemotingEssDto searchAllFundsBySequence([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] FundsSearchDto in0) {
            object[] results = this.Invoke("searchAllFundsBySequence", new object[] {
                        in0});
            return ((RemotingEssDto)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsearchAllFundsBySequence(FundsSearchDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchAllFundsBySequence", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public RemotingEssDto EndsearchAllFundsBySequence(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RemotingEssDto)(results[0]));
        }
        
        /// <remarks/>
        public void searchAllFundsBySequenceAsync(FundsSearchDto in0) {
            this.searchAllFundsBySequenceAsync(in0, null);
        }
        
        /// <remarks/>
        public void searchAllFundsBySequenceAsync(FundsSearchDto in0, object userState) {
            if ((this.searchAllFundsBySequenceOperationCompleted == null)) {
                this.searchAllFundsBySequenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchAllFundsBySequenceOperationCompleted);
            }
            this.InvokeAsync("searchAllFundsBySequence", new object[] {
                        in0}, this.searchAllFundsBySequenceOperationCompleted, userState);
        }
        
        private void OnsearchAllFundsBySequenceOperationCompleted(object arg) {
            if ((this.searchAllFundsBySequenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchAllFundsBySequenceCompleted(this, new searchAllFundsBySequenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://remoting.dto.eschoolsupport.galvador.net")]
        [return: System.Xml.Serialization.XmlArray("out", IsNullable=true)]
        public RemotingEssDto[] searchDetailFundsBySequence([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] FundsSearchDto in0) {
            object[] results = this.Invoke("searchDetailFundsBySequence", new object[] {
                        in0});
            return ((RemotingEssDto[])(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginsearchDetailFundsBySequence(FundsSearchDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("searchDetailFundsBySequence", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public RemotingEssDto[] EndsearchDetailFundsBySequence(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((RemotingEssDto[])(results[0]));
        }
        
        /// <remarks/>
        public void searchDetailFundsBySequenceAsync(FundsSearchDto in0) {
            this.searchDetailFundsBySequenceAsync(in0, null);
        }
        
        /// <remarks/>
        public void searchDetailFundsBySequenceAsync(FundsSearchDto in0, object userState) {
            if ((this.searchDetailFundsBySequenceOperationCompleted == null)) {
                this.searchDetailFundsBySequenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnsearchDetailFundsBySequenceOperationCompleted);
            }
            this.InvokeAsync("searchDetailFundsBySequence", new object[] {
                        in0}, this.searchDetailFundsBySequenceOperationCompleted, userState);
        }
        
        private void OnsearchDetailFundsBySequenceOperationCompleted(object arg) {
            if ((this.searchDetailFundsBySequenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.searchDetailFundsBySequenceCompleted(this, new searchDetailFundsBySequenceCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addModuleOperationLog([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://entity.eschoolsupport.galvador.net")] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] ModuleUseLog[] in0) {
            this.Invoke("addModuleOperationLog", new object[] {
                        in0});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddModuleOperationLog(ModuleUseLog[] in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addModuleOperationLog", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddModuleOperationLog(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void addModuleOperationLogAsync(ModuleUseLog[] in0) {
            this.addModuleOperationLogAsync(in0, null);
        }
        
        /// <remarks/>
        public void addModuleOperationLogAsync(ModuleUseLog[] in0, object userState) {
            if ((this.addModuleOperationLogOperationCompleted == null)) {
                this.addModuleOperationLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddModuleOperationLogOperationCompleted);
            }
            this.InvokeAsync("addModuleOperationLog", new object[] {
                        in0}, this.addModuleOperationLogOperationCompleted, userState);
        }
        
        private void OnaddModuleOperationLogOperationCompleted(object arg) {
            if ((this.addModuleOperationLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addModuleOperationLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addUserScore(int in0, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] UserScore in1) {
            this.Invoke("addUserScore", new object[] {
                        in0,
                        in1});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddUserScore(int in0, UserScore in1, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addUserScore", new object[] {
                        in0,
                        in1}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddUserScore(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void addUserScoreAsync(int in0, UserScore in1) {
            this.addUserScoreAsync(in0, in1, null);
        }
        
        /// <remarks/>
        public void addUserScoreAsync(int in0, UserScore in1, object userState) {
            if ((this.addUserScoreOperationCompleted == null)) {
                this.addUserScoreOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddUserScoreOperationCompleted);
            }
            this.InvokeAsync("addUserScore", new object[] {
                        in0,
                        in1}, this.addUserScoreOperationCompleted, userState);
        }
        
        private void OnaddUserScoreOperationCompleted(object arg) {
            if ((this.addUserScoreCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserScoreCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public string transFunds([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] FundsTransDto in0) {
            object[] results = this.Invoke("transFunds", new object[] {
                        in0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegintransFunds(FundsTransDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("transFunds", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public string EndtransFunds(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void transFundsAsync(FundsTransDto in0) {
            this.transFundsAsync(in0, null);
        }
        
        /// <remarks/>
        public void transFundsAsync(FundsTransDto in0, object userState) {
            if ((this.transFundsOperationCompleted == null)) {
                this.transFundsOperationCompleted = new System.Threading.SendOrPostCallback(this.OntransFundsOperationCompleted);
            }
            this.InvokeAsync("transFunds", new object[] {
                        in0}, this.transFundsOperationCompleted, userState);
        }
        
        private void OntransFundsOperationCompleted(object arg) {
            if ((this.transFundsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.transFundsCompleted(this, new transFundsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addUserOperation([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://entity.eschoolsupport.galvador.net")] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] UserOperationLog[] in0) {
            this.Invoke("addUserOperation", new object[] {
                        in0});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddUserOperation(UserOperationLog[] in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addUserOperation", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddUserOperation(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void addUserOperationAsync(UserOperationLog[] in0) {
            this.addUserOperationAsync(in0, null);
        }
        
        /// <remarks/>
        public void addUserOperationAsync(UserOperationLog[] in0, object userState) {
            if ((this.addUserOperationOperationCompleted == null)) {
                this.addUserOperationOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddUserOperationOperationCompleted);
            }
            this.InvokeAsync("addUserOperation", new object[] {
                        in0}, this.addUserOperationOperationCompleted, userState);
        }
        
        private void OnaddUserOperationOperationCompleted(object arg) {
            if ((this.addUserOperationCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserOperationCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addUserLoginLog([System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://entity.eschoolsupport.galvador.net")] [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)] UserLoginLog[] in0) {
            this.Invoke("addUserLoginLog", new object[] {
                        in0});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddUserLoginLog(UserLoginLog[] in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addUserLoginLog", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddUserLoginLog(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void addUserLoginLogAsync(UserLoginLog[] in0) {
            this.addUserLoginLogAsync(in0, null);
        }
        
        /// <remarks/>
        public void addUserLoginLogAsync(UserLoginLog[] in0, object userState) {
            if ((this.addUserLoginLogOperationCompleted == null)) {
                this.addUserLoginLogOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddUserLoginLogOperationCompleted);
            }
            this.InvokeAsync("addUserLoginLog", new object[] {
                        in0}, this.addUserLoginLogOperationCompleted, userState);
        }
        
        private void OnaddUserLoginLogOperationCompleted(object arg) {
            if ((this.addUserLoginLogCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addUserLoginLogCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://remoting.eschoolsupport.galvador.net", ResponseNamespace="http://remoting.eschoolsupport.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void addSensitiveRecords(int in0, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in1, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in2) {
            this.Invoke("addSensitiveRecords", new object[] {
                        in0,
                        in1,
                        in2});
        }
        
        /// <remarks/>
        public System.IAsyncResult BeginaddSensitiveRecords(int in0, string in1, string in2, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("addSensitiveRecords", new object[] {
                        in0,
                        in1,
                        in2}, callback, asyncState);
        }
        
        /// <remarks/>
        public void EndaddSensitiveRecords(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        /// <remarks/>
        public void addSensitiveRecordsAsync(int in0, string in1, string in2) {
            this.addSensitiveRecordsAsync(in0, in1, in2, null);
        }
        
        /// <remarks/>
        public void addSensitiveRecordsAsync(int in0, string in1, string in2, object userState) {
            if ((this.addSensitiveRecordsOperationCompleted == null)) {
                this.addSensitiveRecordsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnaddSensitiveRecordsOperationCompleted);
            }
            this.InvokeAsync("addSensitiveRecords", new object[] {
                        in0,
                        in1,
                        in2}, this.addSensitiveRecordsOperationCompleted, userState);
        }
        
        private void OnaddSensitiveRecordsOperationCompleted(object arg) {
            if ((this.addSensitiveRecordsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.addSensitiveRecordsCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
}
