namespace webssoreference {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.ComponentModel;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SsoServiceHttpBinding", Namespace="http://service.seltaren.galvador.net")]
    public class SsoService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback checkTicketOperationCompleted;
        
        private System.Threading.SendOrPostCallback encodeOperationCompleted;
        
        /// <remarks/>
        public SsoService() {
            this.Url = "http://203.0.113.10:8099/seltaren/services/SsoService";
        }

        public SsoService(string ssoUrl)
        {
            this.Url = ssoUrl;
        }
        /// <remarks/>
        public event checkTicketCompletedEventHandler checkTicketCompleted;
        
        /// <remarks/>
        public event encodeCompletedEventHandler encodeCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.seltaren.galvador.net", ResponseNamespace="http://service.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public User checkTicket([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0) {
            object[] results = this.Invoke("checkTicket", new object[] {
                        in0});
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult BegincheckTicket(string in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("checkTicket", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public User EndcheckTicket(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((User)(results[0]));
        }
        
        /// <remarks/>
        public void checkTicketAsync(string in0) {
            this.checkTicketAsync(in0, null);
        }
        
        /// <remarks/>
        public void checkTicketAsync(string in0, object userState) {
            if ((this.checkTicketOperationCompleted == null)) {
                this.checkTicketOperationCompleted = new System.Threading.SendOrPostCallback(this.OncheckTicketOperationCompleted);
            }
            this.InvokeAsync("checkTicket", new object[] {
                        in0}, this.checkTicketOperationCompleted, userState);
        }
        
        private void OncheckTicketOperationCompleted(object arg) {
            if ((this.checkTicketCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.checkTicketCompleted(this, new checkTicketCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.seltaren.galvador.net", ResponseNamespace="http://service.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public string encode([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0) {
            object[] results = this.Invoke("encode", new object[] {
                        in0});
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public System.IAsyncResult Beginencode(string in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("encode", new object[] {
                        in0}, callback, asyncState);
        }
        
        /// <remarks/>
        public string Endencode(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void encodeAsync(string in0) {
            this.encodeAsync(in0, null);
        }
        
        /// <remarks/>
        public void encodeAsync(string in0, object userState) {
            if ((this.encodeOperationCompleted == null)) {
                this.encodeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnencodeOperationCompleted);
            }
            this.InvokeAsync("encode", new object[] {
                        in0}, this.encodeOperationCompleted, userState);
        }
        
        private void OnencodeOperationCompleted(object arg) {
            if ((this.encodeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.encodeCompleted(this, new encodeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.seltaren.galvador.net")]
    public class User {


        private int deptIDField;

        private bool deptIDFieldSpecified;

        private string emailField;

        private string isActiveField;

        private int isDeleteField;

        private bool isDeleteFieldSpecified;

        private string isLockField;

        private string loginNameField;

        private long modifiedDateField;

        private bool modifiedDateFieldSpecified;

        private string nicknameField;

        private string passwordField;

        private int typeField;

        private bool typeFieldSpecified;

        private int userIDField;

        private bool userIDFieldSpecified;

        /// <remarks/>
        public int deptID {
            get {
                return this.deptIDField;
            }
            set {
                this.deptIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool deptIDSpecified {
            get {
                return this.deptIDFieldSpecified;
            }
            set {
                this.deptIDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string isActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }

        /// <remarks/>
        public int isDelete {
            get {
                return this.isDeleteField;
            }
            set {
                this.isDeleteField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isDeleteSpecified {
            get {
                return this.isDeleteFieldSpecified;
            }
            set {
                this.isDeleteFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string isLock {
            get {
                return this.isLockField;
            }
            set {
                this.isLockField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string loginName {
            get {
                return this.loginNameField;
            }
            set {
                this.loginNameField = value;
            }
        }

        /// <remarks/>
        public long modifiedDate {
            get {
                return this.modifiedDateField;
            }
            set {
                this.modifiedDateField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool modifiedDateSpecified {
            get {
                return this.modifiedDateFieldSpecified;
            }
            set {
                this.modifiedDateFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nickname {
            get {
                return this.nicknameField;
            }
            set {
                this.nicknameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }

        /// <remarks/>
        public int type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }

        /// <remarks/>
        public int userID {
            get {
                return this.userIDField;
            }
            set {
                this.userIDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userIDSpecified {
            get {
                return this.userIDFieldSpecified;
            }
            set {
                this.userIDFieldSpecified = value;
            }
        }
    }
}
