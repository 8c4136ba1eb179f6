#pragma warning disable 1591

namespace webreferenceNew {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ShareData20ServiceHttpBinding", Namespace="http://service.sharedata.server.seltaren.galvador.net")]
    public partial class ShareData20Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback getUnitsOperationCompleted;
        
        private System.Threading.SendOrPostCallback getEmployeesOperationCompleted;
        
        private System.Threading.SendOrPostCallback getUsersOperationCompleted;
        
        private System.Threading.SendOrPostCallback getGroupsOperationCompleted;
        
        private System.Threading.SendOrPostCallback endSyncOperationCompleted;
        
        private System.Threading.SendOrPostCallback beginSyncOperationCompleted;
        
        private System.Threading.SendOrPostCallback endSyncByResultOperationCompleted;
        
        public ShareData20Service() {
            this.Url = "http://sharedata.example:8080/galvador/services/ShareData20Service";
        }
        
        public ShareData20Service(string serverUrl)
        {
            this.Url = serverUrl;
        }
        
        public event getUnitsCompletedEventHandler getUnitsCompleted;
        
        public event getEmployeesCompletedEventHandler getEmployeesCompleted;
        
        public event getUsersCompletedEventHandler getUsersCompleted;
        
        public event getGroupsCompletedEventHandler getGroupsCompleted;
        
        public event endSyncCompletedEventHandler endSyncCompleted;
        
        public event beginSyncCompletedEventHandler beginSyncCompleted;

        public event endSyncByResultCompletedEventHandler endSyncByResultCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
        [return: System.Xml.Serialization.XmlArrayAttribute("out", IsNullable=true)]
        public UnitDto[] getUnits([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ShareDataParamDto in0) {
            object[] results = this.Invoke("getUnits", new object[] {
                        in0});
            return ((UnitDto[])(results[0]));
        }
        
        public System.IAsyncResult BegingetUnits(ShareDataParamDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getUnits", new object[] {
                        in0}, callback, asyncState);
        }
        
        public UnitDto[] EndgetUnits(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UnitDto[])(results[0]));
        }
        
        public void getUnitsAsync(ShareDataParamDto in0) {
            this.getUnitsAsync(in0, null);
        }
        
        public void getUnitsAsync(ShareDataParamDto in0, object userState) {
            if ((this.getUnitsOperationCompleted == null)) {
                this.getUnitsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUnitsOperationCompleted);
            }
            this.InvokeAsync("getUnits", new object[] {
                        in0}, this.getUnitsOperationCompleted, userState);
        }
        
        private void OngetUnitsOperationCompleted(object arg) {
            if ((this.getUnitsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUnitsCompleted(this, new getUnitsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
        [return: System.Xml.Serialization.XmlArrayAttribute("out", IsNullable=true)]
        public EmployeeDto[] getEmployees([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ShareDataParamDto in0) {
            object[] results = this.Invoke("getEmployees", new object[] {
                        in0});
            return ((EmployeeDto[])(results[0]));
        }
        
        public System.IAsyncResult BegingetEmployees(ShareDataParamDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getEmployees", new object[] {
                        in0}, callback, asyncState);
        }
        
        public EmployeeDto[] EndgetEmployees(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((EmployeeDto[])(results[0]));
        }
        
        public void getEmployeesAsync(ShareDataParamDto in0) {
            this.getEmployeesAsync(in0, null);
        }
        
        public void getEmployeesAsync(ShareDataParamDto in0, object userState) {
            if ((this.getEmployeesOperationCompleted == null)) {
                this.getEmployeesOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetEmployeesOperationCompleted);
            }
            this.InvokeAsync("getEmployees", new object[] {
                        in0}, this.getEmployeesOperationCompleted, userState);
        }
        
        private void OngetEmployeesOperationCompleted(object arg) {
            if ((this.getEmployeesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getEmployeesCompleted(this, new getEmployeesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
        [return: System.Xml.Serialization.XmlArrayAttribute("out", IsNullable=true)]
        public UserDto[] getUsers([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ShareDataParamDto in0) {
            object[] results = this.Invoke("getUsers", new object[] {
                        in0});
            return ((UserDto[])(results[0]));
        }
        
        public System.IAsyncResult BegingetUsers(ShareDataParamDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getUsers", new object[] {
                        in0}, callback, asyncState);
        }
        
        public UserDto[] EndgetUsers(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((UserDto[])(results[0]));
        }
        
        public void getUsersAsync(ShareDataParamDto in0) {
            this.getUsersAsync(in0, null);
        }
        
        public void getUsersAsync(ShareDataParamDto in0, object userState) {
            if ((this.getUsersOperationCompleted == null)) {
                this.getUsersOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetUsersOperationCompleted);
            }
            this.InvokeAsync("getUsers", new object[] {
                        in0}, this.getUsersOperationCompleted, userState);
        }
        
        private void OngetUsersOperationCompleted(object arg) {
            if ((this.getUsersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getUsersCompleted(this, new getUsersCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlArrayAttribute("out", IsNullable=true)]
        [return: System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
        public GroupDto[] getGroups([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ShareDataParamDto in0) {
            object[] results = this.Invoke("getGroups", new object[] {
                        in0});
            return ((GroupDto[])(results[0]));
        }
        
        public System.IAsyncResult BegingetGroups(ShareDataParamDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("getGroups", new object[] {
                        in0}, callback, asyncState);
        }
        
        public GroupDto[] EndgetGroups(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((GroupDto[])(results[0]));
        }
        
        public void getGroupsAsync(ShareDataParamDto in0) {
            this.getGroupsAsync(in0, null);
        }
        
        public void getGroupsAsync(ShareDataParamDto in0, object userState) {
            if ((this.getGroupsOperationCompleted == null)) {
                this.getGroupsOperationCompleted = new System.Threading.SendOrPostCallback(this.OngetGroupsOperationCompleted);
            }
            this.InvokeAsync("getGroups", new object[] {
                        in0}, this.getGroupsOperationCompleted, userState);
        }
        
        private void OngetGroupsOperationCompleted(object arg) {
            if ((this.getGroupsCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.getGroupsCompleted(this, new getGroupsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void endSync([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] string in0) {
            this.Invoke("endSync", new object[] {
                        in0});
        }
        
        public System.IAsyncResult BeginendSync(string in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("endSync", new object[] {
                        in0}, callback, asyncState);
        }
        
        public void EndendSync(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void endSyncAsync(string in0) {
            this.endSyncAsync(in0, null);
        }
        
        public void endSyncAsync(string in0, object userState) {
            if ((this.endSyncOperationCompleted == null)) {
                this.endSyncOperationCompleted = new System.Threading.SendOrPostCallback(this.OnendSyncOperationCompleted);
            }
            this.InvokeAsync("endSync", new object[] {
                        in0}, this.endSyncOperationCompleted, userState);
        }
        
        private void OnendSyncOperationCompleted(object arg) {
            if ((this.endSyncCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.endSyncCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("out", IsNullable=true)]
        public ShareDataParamDto beginSync([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ShareDataParamDto in0) {
            object[] results = this.Invoke("beginSync", new object[] {
                        in0});
            return ((ShareDataParamDto)(results[0]));
        }
        
        public System.IAsyncResult BeginbeginSync(ShareDataParamDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("beginSync", new object[] {
                        in0}, callback, asyncState);
        }
        
        public ShareDataParamDto EndbeginSync(System.IAsyncResult asyncResult) {
            object[] results = this.EndInvoke(asyncResult);
            return ((ShareDataParamDto)(results[0]));
        }
        
        public void beginSyncAsync(ShareDataParamDto in0) {
            this.beginSyncAsync(in0, null);
        }
        
        public void beginSyncAsync(ShareDataParamDto in0, object userState) {
            if ((this.beginSyncOperationCompleted == null)) {
                this.beginSyncOperationCompleted = new System.Threading.SendOrPostCallback(this.OnbeginSyncOperationCompleted);
            }
            this.InvokeAsync("beginSync", new object[] {
                        in0}, this.beginSyncOperationCompleted, userState);
        }
        
        private void OnbeginSyncOperationCompleted(object arg) {
            if ((this.beginSyncCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.beginSyncCompleted(this, new beginSyncCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("", RequestNamespace="http://service.sharedata.server.seltaren.galvador.net", ResponseNamespace="http://service.sharedata.server.seltaren.galvador.net", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void endSyncByResult([System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] ShareDataResultDto in0) {
            this.Invoke("endSyncByResult", new object[] {
                        in0});
        }
        
        public System.IAsyncResult BeginendSyncByResult(ShareDataResultDto in0, System.AsyncCallback callback, object asyncState) {
            return this.BeginInvoke("endSyncByResult", new object[] {
                        in0}, callback, asyncState);
        }
        
        public void EndendSyncByResult(System.IAsyncResult asyncResult) {
            this.EndInvoke(asyncResult);
        }
        
        public void endSyncByResultAsync(ShareDataResultDto in0) {
            this.endSyncByResultAsync(in0, null);
        }
        
        public void endSyncByResultAsync(ShareDataResultDto in0, object userState) {
            if ((this.endSyncByResultOperationCompleted == null)) {
                this.endSyncByResultOperationCompleted = new System.Threading.SendOrPostCallback(this.OnendSyncByResultOperationCompleted);
            }
            this.InvokeAsync("endSyncByResult", new object[] {
                        in0}, this.endSyncByResultOperationCompleted, userState);
        }
        
        private void OnendSyncByResultOperationCompleted(object arg) {
            if ((this.endSyncByResultCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.endSyncByResultCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ShareDataParamDto {
        
        private string[] dataKindsField;
        
        private string ticketidField;
        
        private string unitidField;
        
        private long updatestampField;
        
        private bool updatestampFieldSpecified;
        
        private string versionField;
        
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://service.externalinterface.archive.cnet3.galvador.net")]
        public string[] dataKinds {
            get {
                return this.dataKindsField;
            }
            set {
                this.dataKindsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ticketid {
            get {
                return this.ticketidField;
            }
            set {
                this.ticketidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string unitid {
            get {
                return this.unitidField;
            }
            set {
                this.unitidField = value;
            }
        }
        
        public long updatestamp {
            get {
                return this.updatestampField;
            }
            set {
                this.updatestampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool updatestampSpecified {
            get {
                return this.updatestampFieldSpecified;
            }
            set {
                this.updatestampFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class ShareDataResultDto {
        
        private int codeField;
        
        private bool codeFieldSpecified;
        
        private string contentField;
        
        private string dataKindField;
        
        private bool encodedField;
        
        private bool encodedFieldSpecified;
        
        private string ticketidField;
        
        private string versionField;
        
        public int code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool codeSpecified {
            get {
                return this.codeFieldSpecified;
            }
            set {
                this.codeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string dataKind {
            get {
                return this.dataKindField;
            }
            set {
                this.dataKindField = value;
            }
        }
        
        public bool encoded {
            get {
                return this.encodedField;
            }
            set {
                this.encodedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool encodedSpecified {
            get {
                return this.encodedFieldSpecified;
            }
            set {
                this.encodedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ticketid {
            get {
                return this.ticketidField;
            }
            set {
                this.ticketidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
    public partial class GroupDto {
        
        private string aboutField;
        
        private string appPKField;
        
        private System.Nullable<int> archadmitField;
        
        private bool archadmitFieldSpecified;
        
        private string deptidField;
        
        private string deptnameField;
        
        private string depttelField;
        
        private string exField1Field;
        
        private string exField2Field;
        
        private string exField3Field;
        
        private long groupintidField;
        
        private bool groupintidFieldSpecified;
        
        private string idField;
        
        private bool isdeletedField;
        
        private bool isdeletedFieldSpecified;
        
        private System.Nullable<int> jymarkField;
        
        private bool jymarkFieldSpecified;
        
        private System.Nullable<int> markField;

        private bool markFieldSpecified;
        
        private System.Nullable<int> orderidField;
        
        private bool orderidFieldSpecified;
        
        private string parentidField;
        
        private string parentidAppPKField;
        
        private System.Nullable<int> principanField;
        
        private bool principanFieldSpecified;
        
        private string unitidField;
        
        private string unitidAppPKField;
        
        private long updatestampField;
        
        private bool updatestampFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string about {
            get {
                return this.aboutField;
            }
            set {
                this.aboutField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appPK {
            get {
                return this.appPKField;
            }
            set {
                this.appPKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> archadmit {
            get {
                return this.archadmitField;
            }
            set {
                this.archadmitField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool archadmitSpecified {
            get {
                return this.archadmitFieldSpecified;
            }
            set {
                this.archadmitFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string deptid {
            get {
                return this.deptidField;
            }
            set {
                this.deptidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string deptname {
            get {
                return this.deptnameField;
            }
            set {
                this.deptnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string depttel {
            get {
                return this.depttelField;
            }
            set {
                this.depttelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string exField1 {
            get {
                return this.exField1Field;
            }
            set {
                this.exField1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string exField2 {
            get {
                return this.exField2Field;
            }
            set {
                this.exField2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string exField3 {
            get {
                return this.exField3Field;
            }
            set {
                this.exField3Field = value;
            }
        }
        
        public long groupintid {
            get {
                return this.groupintidField;
            }
            set {
                this.groupintidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool groupintidSpecified {
            get {
                return this.groupintidFieldSpecified;
            }
            set {
                this.groupintidFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public bool isdeleted {
            get {
                return this.isdeletedField;
            }
            set {
                this.isdeletedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool isdeletedSpecified {
            get {
                return this.isdeletedFieldSpecified;
            }
            set {
                this.isdeletedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> jymark {
            get {
                return this.jymarkField;
            }
            set {
                this.jymarkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool jymarkSpecified {
            get {
                return this.jymarkFieldSpecified;
            }
            set {
                this.jymarkFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> mark {
            get {
                return this.markField;
            }
            set {
                this.markField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool markSpecified {
            get {
                return this.markFieldSpecified;
            }
            set {
                this.markFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> orderid {
            get {
                return this.orderidField;
            }
            set {
                this.orderidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool orderidSpecified {
            get {
                return this.orderidFieldSpecified;
            }
            set {
                this.orderidFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string parentid {
            get {
                return this.parentidField;
            }
            set {
                this.parentidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string parentidAppPK {
            get {
                return this.parentidAppPKField;
            }
            set {
                this.parentidAppPKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> principan {
            get {
                return this.principanField;
            }
            set {
                this.principanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool principanSpecified {
            get {
                return this.principanFieldSpecified;
            }
            set {
                this.principanFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string unitid {
            get {
                return this.unitidField;
            }
            set {
                this.unitidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string unitidAppPK {
            get {
                return this.unitidAppPKField;
            }
            set {
                this.unitidAppPKField = value;
            }
        }
        
        public long updatestamp {
            get {
                return this.updatestampField;
            }
            set {
                this.updatestampField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool updatestampSpecified {
            get {
                return this.updatestampFieldSpecified;
            }
            set {
                this.updatestampFieldSpecified = value;
            }
        }
    }
}

#pragma warning restore 1591
