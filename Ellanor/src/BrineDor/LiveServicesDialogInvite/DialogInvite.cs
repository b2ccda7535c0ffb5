namespace BrineDor.LiveServicesDialogInvite {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DialogInviteSoap", Namespace="http://tempuri.org/")]
    public partial class DialogInvite : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DialogInvite() {
            this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesDialogInvite_DialogInvite;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Create", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Create(DialogInvite1 obj) {
            object[] results = this.Invoke("Create", new object[] {
                        obj});
            return ((bool)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DialogInvite1))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public abstract partial class DBObject {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DialogInvite", Namespace="http://tempuri.org/")]
    public partial class DialogInvite1 : DBObject {
        
        private int idField;
        
        private int companyIdField;
        
        private int callerIdField;
        
        private int servicerIdField;
        
        private bool isCoerceField;
        
        /// <remarks/>
        public int id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        /// <remarks/>
        public int companyId {
            get {
                return this.companyIdField;
            }
            set {
                this.companyIdField = value;
            }
        }
        
        /// <remarks/>
        public int callerId {
            get {
                return this.callerIdField;
            }
            set {
                this.callerIdField = value;
            }
        }
        
        /// <remarks/>
        public int servicerId {
            get {
                return this.servicerIdField;
            }
            set {
                this.servicerIdField = value;
            }
        }
        
        /// <remarks/>
        public bool isCoerce {
            get {
                return this.isCoerceField;
            }
            set {
                this.isCoerceField = value;
            }
        }
    }
}
