namespace BrineDor.LiveServicesDialogTransInvite {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="DialogTransInviteSoap", Namespace="http://tempuri.org/")]
    public partial class DialogTransInvite : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public DialogTransInvite() {
            this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesDialogTransInvite_DialogTransInvite;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Create", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Create(DialogTransInvite1 obj) {
            object[] results = this.Invoke("Create", new object[] {
                        obj});
            return ((bool)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DialogTransInvite1))]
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="DialogTransInvite", Namespace="http://tempuri.org/")]
    public partial class DialogTransInvite1 : DBObject {
        
        private int idField;
        
        private int dialogIdField;
        
        private int servicerIdField;
        
        private int toServicerIdField;
        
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
        public int dialogId {
            get {
                return this.dialogIdField;
            }
            set {
                this.dialogIdField = value;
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
        public int toServicerId {
            get {
                return this.toServicerIdField;
            }
            set {
                this.toServicerIdField = value;
            }
        }
    }
}
