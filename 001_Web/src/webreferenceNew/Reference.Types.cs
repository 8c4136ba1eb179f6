namespace webreferenceNew {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UserDto {
        
        private string appPKField;
        
        private System.DateTime createdateField;
        
        private bool createdateFieldSpecified;
        
        private string emailField;
        
        private string empleeidField;
        
        private string empleeidAppPKField;
        
        private string exField1Field;
        
        private string exField2Field;
        
        private string exField3Field;
        
        private string groupidField;
        
        private string groupidAppPKField;
        
        private System.Nullable<long> groupintidField;
        
        private bool groupintidFieldSpecified;
        
        private string guidField;
        
        private System.Nullable<long> idField;
        
        private bool idFieldSpecified;
        
        private System.Nullable<int> isdeletedField;
        
        private bool isdeletedFieldSpecified;
        
        private System.Nullable<int> markField;
        
        private bool markFieldSpecified;
        
        private string nameField;
        
        private System.Nullable<int> orderidField;
        
        private bool orderidFieldSpecified;
        
        private System.Nullable<int> paneltypeField;
        
        private bool paneltypeFieldSpecified;
        
        private string passwordField;
        
        private string realnameField;
        
        private System.Nullable<int> typeField;
        
        private bool typeFieldSpecified;
        
        private string unitidField;
        
        private string unitidAppPKField;
        
        private System.Nullable<long> unitintidField;
        
        private bool unitintidFieldSpecified;
        
        private long updatestampField;
        
        private bool updatestampFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string appPK {
            get {
                return this.appPKField;
            }
            set {
                this.appPKField = value;
            }
        }
        
        public System.DateTime createdate {
            get {
                return this.createdateField;
            }
            set {
                this.createdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createdateSpecified {
            get {
                return this.createdateFieldSpecified;
            }
            set {
                this.createdateFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string empleeid {
            get {
                return this.empleeidField;
            }
            set {
                this.empleeidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string empleeidAppPK {
            get {
                return this.empleeidAppPKField;
            }
            set {
                this.empleeidAppPKField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupid {
            get {
                return this.groupidField;
            }
            set {
                this.groupidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupidAppPK {
            get {
                return this.groupidAppPKField;
            }
            set {
                this.groupidAppPKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> groupintid {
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
        public string guid {
            get {
                return this.guidField;
            }
            set {
                this.guidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool idSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> isdeleted {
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
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        public System.Nullable<int> paneltype {
            get {
                return this.paneltypeField;
            }
            set {
                this.paneltypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool paneltypeSpecified {
            get {
                return this.paneltypeFieldSpecified;
            }
            set {
                this.paneltypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string password {
            get {
                return this.passwordField;
            }
            set {
                this.passwordField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string realname {
            get {
                return this.realnameField;
            }
            set {
                this.realnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool typeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<long> unitintid {
            get {
                return this.unitintidField;
            }
            set {
                this.unitintidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitintidSpecified {
            get {
                return this.unitintidFieldSpecified;
            }
            set {
                this.unitintidFieldSpecified = value;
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EmployeeDto {
        
        private string addressField;
        
        private string appPKField;
        
        private System.DateTime birthdayField;
        
        private bool birthdayFieldSpecified;
        
        private string dutyField;
        
        private string emailField;
        
        private string empIdField;
        
        private string eusingField;
        
        private string exField1Field;
        
        private string exField2Field;
        
        private string exField3Field;
        
        private string fsschoolField;
        
        private System.DateTime fstimeField;
        
        private bool fstimeFieldSpecified;
        
        private string groupidField;
        
        private string groupidAppPKField;
        
        private string idField;
        
        private string idcardField;
        
        private bool isdeletedField;
        
        private bool isdeletedFieldSpecified;
        
        private string majorField;
        
        private string nameField;
        
        private string nationField;
        
        private string officeTelField;
        
        private string perNativeField;
        
        private string personTelField;
        
        private string pnameField;
        
        private string polityField;
        
        private System.DateTime polityJoinField;
        
        private bool polityJoinFieldSpecified;
        
        private string registerField;
        
        private string registertypeField;
        
        private string remarkField;
        
        private string salaryField;
        
        private string sexField;
        
        private string stuliveField;
        
        private string titleField;
        
        private string unitidField;
        
        private string unitidAppPKField;
        
        private long updatestampField;
        
        private bool updatestampFieldSpecified;
        
        private System.DateTime workdateField;
        
        private bool workdateFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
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
        
        public System.DateTime birthday {
            get {
                return this.birthdayField;
            }
            set {
                this.birthdayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool birthdaySpecified {
            get {
                return this.birthdayFieldSpecified;
            }
            set {
                this.birthdayFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string duty {
            get {
                return this.dutyField;
            }
            set {
                this.dutyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string empId {
            get {
                return this.empIdField;
            }
            set {
                this.empIdField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string eusing {
            get {
                return this.eusingField;
            }
            set {
                this.eusingField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string fsschool {
            get {
                return this.fsschoolField;
            }
            set {
                this.fsschoolField = value;
            }
        }
        
        public System.DateTime fstime {
            get {
                return this.fstimeField;
            }
            set {
                this.fstimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool fstimeSpecified {
            get {
                return this.fstimeFieldSpecified;
            }
            set {
                this.fstimeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupid {
            get {
                return this.groupidField;
            }
            set {
                this.groupidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string groupidAppPK {
            get {
                return this.groupidAppPKField;
            }
            set {
                this.groupidAppPKField = value;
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
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string idcard {
            get {
                return this.idcardField;
            }
            set {
                this.idcardField = value;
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
        public string major {
            get {
                return this.majorField;
            }
            set {
                this.majorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string nation {
            get {
                return this.nationField;
            }
            set {
                this.nationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string officeTel {
            get {
                return this.officeTelField;
            }
            set {
                this.officeTelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string perNative {
            get {
                return this.perNativeField;
            }
            set {
                this.perNativeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string personTel {
            get {
                return this.personTelField;
            }
            set {
                this.personTelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string pname {
            get {
                return this.pnameField;
            }
            set {
                this.pnameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string polity {
            get {
                return this.polityField;
            }
            set {
                this.polityField = value;
            }
        }
        
        public System.DateTime polityJoin {
            get {
                return this.polityJoinField;
            }
            set {
                this.polityJoinField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool polityJoinSpecified {
            get {
                return this.polityJoinFieldSpecified;
            }
            set {
                this.polityJoinFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string register {
            get {
                return this.registerField;
            }
            set {
                this.registerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string registertype {
            get {
                return this.registertypeField;
            }
            set {
                this.registertypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string remark {
            get {
                return this.remarkField;
            }
            set {
                this.remarkField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string salary {
            get {
                return this.salaryField;
            }
            set {
                this.salaryField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string sex {
            get {
                return this.sexField;
            }
            set {
                this.sexField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string stulive {
            get {
                return this.stuliveField;
            }
            set {
                this.stuliveField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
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
        
        public System.DateTime workdate {
            get {
                return this.workdateField;
            }
            set {
                this.workdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool workdateSpecified {
            get {
                return this.workdateFieldSpecified;
            }
            set {
                this.workdateFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://dto.middle.seltaren.galvador.net")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UnitDto {
        
        private string appPKField;
        
        private System.Nullable<int> authorizedField;
        
        private bool authorizedFieldSpecified;
        
        private System.DateTime createdateField;
        
        private bool createdateFieldSpecified;
        
        private string exField1Field;
        
        private string exField2Field;
        
        private string exField3Field;
        
        private string idField;
        
        private bool isdeletedField;
        
        private bool isdeletedFieldSpecified;
        
        private System.Nullable<int> markField;
        
        private bool markFieldSpecified;
        
        private string nameField;
        
        private System.Nullable<int> orderidField;
        
        private bool orderidFieldSpecified;
        
        private string parentUnitNameField;
        
        private string parentidField;
        
        private string parentidAppPKField;
        
        private string regcodeField;
        
        private System.Nullable<int> regionlevelField;
        
        private bool regionlevelFieldSpecified;
        
        private string unionidField;
        
        private System.Nullable<int> unitclassField;
        
        private bool unitclassFieldSpecified;
        
        private long unitintidField;
        
        private bool unitintidFieldSpecified;
        
        private System.Nullable<int> unittypeField;
        
        private bool unittypeFieldSpecified;
        
        private long updatestampField;
        
        private bool updatestampFieldSpecified;
        
        private System.Nullable<int> usetypeField;
        
        private bool usetypeFieldSpecified;
        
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
        public System.Nullable<int> authorized {
            get {
                return this.authorizedField;
            }
            set {
                this.authorizedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool authorizedSpecified {
            get {
                return this.authorizedFieldSpecified;
            }
            set {
                this.authorizedFieldSpecified = value;
            }
        }
        
        public System.DateTime createdate {
            get {
                return this.createdateField;
            }
            set {
                this.createdateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool createdateSpecified {
            get {
                return this.createdateFieldSpecified;
            }
            set {
                this.createdateFieldSpecified = value;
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
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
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
        public string parentUnitName {
            get {
                return this.parentUnitNameField;
            }
            set {
                this.parentUnitNameField = value;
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
        public string regcode {
            get {
                return this.regcodeField;
            }
            set {
                this.regcodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> regionlevel {
            get {
                return this.regionlevelField;
            }
            set {
                this.regionlevelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool regionlevelSpecified {
            get {
                return this.regionlevelFieldSpecified;
            }
            set {
                this.regionlevelFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string unionid {
            get {
                return this.unionidField;
            }
            set {
                this.unionidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> unitclass {
            get {
                return this.unitclassField;
            }
            set {
                this.unitclassField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitclassSpecified {
            get {
                return this.unitclassFieldSpecified;
            }
            set {
                this.unitclassFieldSpecified = value;
            }
        }
        
        public long unitintid {
            get {
                return this.unitintidField;
            }
            set {
                this.unitintidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unitintidSpecified {
            get {
                return this.unitintidFieldSpecified;
            }
            set {
                this.unitintidFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> unittype {
            get {
                return this.unittypeField;
            }
            set {
                this.unittypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool unittypeSpecified {
            get {
                return this.unittypeFieldSpecified;
            }
            set {
                this.unittypeFieldSpecified = value;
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
        public System.Nullable<int> usetype {
            get {
                return this.usetypeField;
            }
            set {
                this.usetypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool usetypeSpecified {
            get {
                return this.usetypeFieldSpecified;
            }
            set {
                this.usetypeFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getUnitsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getUnitsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UnitDto[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UnitDto[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getEmployeesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getEmployeesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public EmployeeDto[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((EmployeeDto[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getUsersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getUsersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public UserDto[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((UserDto[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class getGroupsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal getGroupsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public GroupDto[] Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((GroupDto[])(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class beginSyncCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        private object[] results;
        
        internal beginSyncCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public ShareDataParamDto Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((ShareDataParamDto)(this.results[0]));
            }
        }
    }
}
