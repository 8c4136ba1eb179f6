using System;
using System.Web.Services;
using System.Diagnostics;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Data;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.Web.Services.WebServiceBindingAttribute(Name="ContributeSoap", Namespace="http://tempuri.org/")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public class ContributeServiceProxy : System.Web.Services.Protocols.SoapHttpClientProtocol {
    
    private System.Threading.SendOrPostCallback IsAllowContributeOperationCompleted;

    private System.Threading.SendOrPostCallback GetSiteContributeClassOperationCompleted;

    private System.Threading.SendOrPostCallback SaveContributeOperationCompleted;

    public ContributeServiceProxy() {
        this.Url = "http://contribute.example/service/contribute.asmx";
    }

    public ContributeServiceProxy(string serviceUrl)
    {
        this.Url = serviceUrl;
    }    

    public event IsAllowContributeCompletedEventHandler IsAllowContributeCompleted;

    public event GetSiteContributeClassCompletedEventHandler GetSiteContributeClassCompleted;

    public event SaveContributeCompletedEventHandler SaveContributeCompleted;
    


    /// 是否允许系群投稿
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/IsAllowContribute", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public bool IsAllowContribute() {
        object[] results = this.Invoke("IsAllowContribute", new object[0]);
        return ((bool)(results[0]));
    }
    
    public System.IAsyncResult BeginIsAllowContribute(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("IsAllowContribute", new object[0], callback, asyncState);
    }
    
    public bool EndIsAllowContribute(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((bool)(results[0]));
    }


    public void IsAllowContributeAsync() {
        this.IsAllowContributeAsync(null);
    }
    
    public void IsAllowContributeAsync(object userState) {
        if ((this.IsAllowContributeOperationCompleted == null)) {
            this.IsAllowContributeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnIsAllowContributeOperationCompleted);
        }
        this.InvokeAsync("IsAllowContribute", new object[0], this.IsAllowContributeOperationCompleted, userState);
    }
    
    private void OnIsAllowContributeOperationCompleted(object arg) {
        if ((this.IsAllowContributeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.IsAllowContributeCompleted(this, new IsAllowContributeCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }


    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetSiteContributeClass", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public System.Data.DataSet GetSiteContributeClass() {
        object[] results = this.Invoke("GetSiteContributeClass", new object[0]);
        return ((System.Data.DataSet)(results[0]));
    }
    
    public System.IAsyncResult BeginGetSiteContributeClass(System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("GetSiteContributeClass", new object[0], callback, asyncState);
    }
    
    public System.Data.DataSet EndGetSiteContributeClass(System.IAsyncResult asyncResult) {
        object[] results = this.EndInvoke(asyncResult);
        return ((System.Data.DataSet)(results[0]));
    }


    public void GetSiteContributeClassAsync() {
        this.GetSiteContributeClassAsync(null);
    }
    
    public void GetSiteContributeClassAsync(object userState) {
        if ((this.GetSiteContributeClassOperationCompleted == null)) {
            this.GetSiteContributeClassOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSiteContributeClassOperationCompleted);
        }
        this.InvokeAsync("GetSiteContributeClass", new object[0], this.GetSiteContributeClassOperationCompleted, userState);
    }
    
    private void OnGetSiteContributeClassOperationCompleted(object arg) {
        if ((this.GetSiteContributeClassCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.GetSiteContributeClassCompleted(this, new GetSiteContributeClassCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }



    //保存投稿
    [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/SaveContribute", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
    public void SaveContribute(SiteContribute sc) {
        this.Invoke("SaveContribute", new object[] {
                    sc});
    }
    
    public System.IAsyncResult BeginSaveContribute(SiteContribute sc, System.AsyncCallback callback, object asyncState) {
        return this.BeginInvoke("SaveContribute", new object[] {
                    sc}, callback, asyncState);
    }
    
    public void EndSaveContribute(System.IAsyncResult asyncResult) {
        this.EndInvoke(asyncResult);
    }
    
    public void SaveContributeAsync(SiteContribute sc) {
        this.SaveContributeAsync(sc, null);
    }
    
    public void SaveContributeAsync(SiteContribute sc, object userState) {
        if ((this.SaveContributeOperationCompleted == null)) {
            this.SaveContributeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSaveContributeOperationCompleted);
        }
        this.InvokeAsync("SaveContribute", new object[] {
                    sc}, this.SaveContributeOperationCompleted, userState);
    }
    
    private void OnSaveContributeOperationCompleted(object arg) {
        if ((this.SaveContributeCompleted != null)) {
            System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
            this.SaveContributeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
        }
    }

    public new void CancelAsync(object userState)
    {
        base.CancelAsync(userState);
    }
}

[System.SerializableAttribute()]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
[System.Diagnostics.DebuggerStepThroughAttribute()]
[System.ComponentModel.DesignerCategoryAttribute("code")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
public class SiteContribute {
    
    private int pkIdField;
    
    private string intactTitleField;
    
    private string authorField;
    
    private string authorMailField;
    
    private string copyFromField;
    
    private string copyFromLinkField;
    
    private string aboutField;
    
    private int pageTypeField;
    
    private int autoPageCharNumField;
    
    private string contentField;
    
    private System.DateTime updateTimeField;
    
    private int stateField;
    
    private int bigClassIdField;
    
    private string updateIpField;
    
    private string auditRemarkField;

    private string userNameField;

    private int newsIdField;

    private int originalNewsIdField;
    
    public int PkId {
        get {
            return this.pkIdField;
        }
        set {
            this.pkIdField = value;
        }
    }
    
    public string IntactTitle {
        get {
            return this.intactTitleField;
        }
        set {
            this.intactTitleField = value;
        }
    }
    
    public string Author {
        get {
            return this.authorField;
        }
        set {
            this.authorField = value;
        }
    }
    
    public string AuthorMail {
        get {
            return this.authorMailField;
        }
        set {
            this.authorMailField = value;
        }
    }
    
    public string CopyFrom {
        get {
            return this.copyFromField;
        }
        set {
            this.copyFromField = value;
        }
    }
    
    public string CopyFromLink {
        get {
            return this.copyFromLinkField;
        }
        set {
            this.copyFromLinkField = value;
        }
    }
    
    public string About {
        get {
            return this.aboutField;
        }
        set {
            this.aboutField = value;
        }
    }
    
    public int PageType {
        get {
            return this.pageTypeField;
        }
        set {
            this.pageTypeField = value;
        }
    }
    
    public int AutoPageCharNum {
        get {
            return this.autoPageCharNumField;
        }
        set {
            this.autoPageCharNumField = value;
        }
    }

    public string Content
    {
        get
        {
            return this.contentField;
        }
        set
        {
            this.contentField = value;
        }
    }
    
    public System.DateTime UpdateTime {
        get {
            return this.updateTimeField;
        }
        set {
            this.updateTimeField = value;
        }
    }
    
    public int State {
        get {
            return this.stateField;
        }
        set {
            this.stateField = value;
        }
    }
    
    public int BigClassId {
        get {
            return this.bigClassIdField;
        }
        set {
            this.bigClassIdField = value;
        }
    }
    
    public string UpdateIp {
        get {
            return this.updateIpField;
        }
        set {
            this.updateIpField = value;
        }
    }
    
    public string AuditRemark {
        get {
            return this.auditRemarkField;
        }
        set {
            this.auditRemarkField = value;
        }
    }

    public string UserName
    {
        get
        {
            return this.userNameField;
        }
        set
        {
            this.userNameField = value;
        }
    }

    public int NewsId
    {
        get
        {
            return this.newsIdField;
        }
        set
        {
            this.newsIdField = value;
        }
    }

    public int OriginalNewsId
    {
        get
        {
            return this.originalNewsIdField;
        }
        set
        {
            this.originalNewsIdField = value;
        }
    }
}
