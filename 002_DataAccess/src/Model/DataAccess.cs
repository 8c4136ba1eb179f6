namespace DataAccess.Model
{
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://entity.eschoolsupport.galvador.net")]
    public class ModuleUseLog {
        
        private string accountIdField;
        
        private System.DateTime creationTimeField;

        private bool creationTimeFieldSpecified;

        private string moduleIdField;
        
        private string regionCodeField;
        
        private int serverIdField;

        private bool serverIdFieldSpecified;

        private int serverTypeIdField;

        private bool serverTypeIdFieldSpecified;

        private int subsystemIdField;

        private bool subsystemIdFieldSpecified;

        private string unitIdField;
        
        private int userTypeField;

        private bool userTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string accountId {
            get {
                return this.accountIdField;
            }
            set {
                this.accountIdField = value;
            }
        }
        
        public System.DateTime creationTime {
            get {
                return this.creationTimeField;
            }
            set {
                this.creationTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool creationTimeSpecified {
            get {
                return this.creationTimeFieldSpecified;
            }
            set {
                this.creationTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string moduleId {
            get {
                return this.moduleIdField;
            }
            set {
                this.moduleIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string regionCode {
            get {
                return this.regionCodeField;
            }
            set {
                this.regionCodeField = value;
            }
        }
        
        public int serverId {
            get {
                return this.serverIdField;
            }
            set {
                this.serverIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serverIdSpecified {
            get {
                return this.serverIdFieldSpecified;
            }
            set {
                this.serverIdFieldSpecified = value;
            }
        }
        
        public int serverTypeId {
            get {
                return this.serverTypeIdField;
            }
            set {
                this.serverTypeIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serverTypeIdSpecified {
            get {
                return this.serverTypeIdFieldSpecified;
            }
            set {
                this.serverTypeIdFieldSpecified = value;
            }
        }
        
        public int subsystemId {
            get {
                return this.subsystemIdField;
            }
            set {
                this.subsystemIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool subsystemIdSpecified {
            get {
                return this.subsystemIdFieldSpecified;
            }
            set {
                this.subsystemIdFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string unitId {
            get {
                return this.unitIdField;
            }
            set {
                this.unitIdField = value;
            }
        }
        
        public int userType {
            get {
                return this.userTypeField;
            }
            set {
                this.userTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool userTypeSpecified {
            get {
                return this.userTypeFieldSpecified;
            }
            set {
                this.userTypeFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://remoting.dto.eschoolsupport.galvador.net")]
    public class RemotingEssDto {
        
        private float balanceField;

        private bool balanceFieldSpecified;

        private float feeField;

        private bool feeFieldSpecified;

        private string[] fundsField;
        
        private string oprBehaviorField;
        
        private System.DateTime oprTimeField;

        private bool oprTimeFieldSpecified;

        private string[] profilesField;
        
        private string sequenceField;
        
        private string tradeCodeField;
        
        private string userIdField;
        
        private string[] userSequencesField;
        
        public float balance {
            get {
                return this.balanceField;
            }
            set {
                this.balanceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool balanceSpecified {
            get {
                return this.balanceFieldSpecified;
            }
            set {
                this.balanceFieldSpecified = value;
            }
        }
        
        public float fee {
            get {
                return this.feeField;
            }
            set {
                this.feeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool feeSpecified {
            get {
                return this.feeFieldSpecified;
            }
            set {
                this.feeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://remoting.eschoolsupport.galvador.net")]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] funds {
            get {
                return this.fundsField;
            }
            set {
                this.fundsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string oprBehavior {
            get {
                return this.oprBehaviorField;
            }
            set {
                this.oprBehaviorField = value;
            }
        }
        
        public System.DateTime oprTime {
            get {
                return this.oprTimeField;
            }
            set {
                this.oprTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oprTimeSpecified {
            get {
                return this.oprTimeFieldSpecified;
            }
            set {
                this.oprTimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://remoting.eschoolsupport.galvador.net")]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] profiles {
            get {
                return this.profilesField;
            }
            set {
                this.profilesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sequence {
            get {
                return this.sequenceField;
            }
            set {
                this.sequenceField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string tradeCode {
            get {
                return this.tradeCodeField;
            }
            set {
                this.tradeCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://remoting.eschoolsupport.galvador.net")]
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        public string[] userSequences {
            get {
                return this.userSequencesField;
            }
            set {
                this.userSequencesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://remoting.dto.eschoolsupport.galvador.net")]
    public class FundsSearchDto {
        
        private string codeField;
        
        private System.DateTime endDateField;

        private bool endDateFieldSpecified;

        private string oprIdField;
        
        private int oprTypeField;

        private bool oprTypeFieldSpecified;

        private int serverIdField;

        private bool serverIdFieldSpecified;

        private System.DateTime startDateField;

        private bool startDateFieldSpecified;

        private string userSequenceField;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
            }
        }
        
        public System.DateTime endDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool endDateSpecified {
            get {
                return this.endDateFieldSpecified;
            }
            set {
                this.endDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string oprId {
            get {
                return this.oprIdField;
            }
            set {
                this.oprIdField = value;
            }
        }
        
        public int oprType {
            get {
                return this.oprTypeField;
            }
            set {
                this.oprTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool oprTypeSpecified {
            get {
                return this.oprTypeFieldSpecified;
            }
            set {
                this.oprTypeFieldSpecified = value;
            }
        }
        
        public int serverId {
            get {
                return this.serverIdField;
            }
            set {
                this.serverIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool serverIdSpecified {
            get {
                return this.serverIdFieldSpecified;
            }
            set {
                this.serverIdFieldSpecified = value;
            }
        }
        
        public System.DateTime startDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool startDateSpecified {
            get {
                return this.startDateFieldSpecified;
            }
            set {
                this.startDateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string userSequence {
            get {
                return this.userSequenceField;
            }
            set {
                this.userSequenceField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void findWareSubscriberByCustomerIdCompletedEventHandler(object sender, findWareSubscriberByCustomerIdCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class findWareSubscriberByCustomerIdCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal findWareSubscriberByCustomerIdCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DataAccess.Model.WareSubscriberOrder[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DataAccess.Model.WareSubscriberOrder[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void searchAllFundsBySequenceCompletedEventHandler(object sender, searchAllFundsBySequenceCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class searchAllFundsBySequenceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal searchAllFundsBySequenceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DataAccess.Model.RemotingEssDto Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DataAccess.Model.RemotingEssDto)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void searchDetailFundsBySequenceCompletedEventHandler(object sender, searchDetailFundsBySequenceCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class searchDetailFundsBySequenceCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal searchDetailFundsBySequenceCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public DataAccess.Model.RemotingEssDto[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((DataAccess.Model.RemotingEssDto[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    public delegate void transFundsCompletedEventHandler(object sender, transFundsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class transFundsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal transFundsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
