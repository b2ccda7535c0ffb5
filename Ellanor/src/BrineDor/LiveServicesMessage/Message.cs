namespace BrineDor.LiveServicesMessage {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="MessageSoap", Namespace="http://tempuri.org/")]
    public partial class Message : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Message() {
            this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesMessage_Message;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Send", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool Send(Message1 obj) {
            object[] results = this.Invoke("Send", new object[] {
                        obj});
            return ((bool)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetListByServicer", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetListByServicer(int servicerId, System.DateTime preTime, string session, out System.DateTime newTime, out UploadFile[] files, out bool more) {
            object[] results = this.Invoke("GetListByServicer", new object[] {
                        servicerId,
                        preTime,
                        session});
            newTime = ((System.DateTime)(results[1]));
            files = ((UploadFile[])(results[2]));
            more = ((bool)(results[3]));
            return ((System.Data.DataSet)(results[0]));
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(Message1))]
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
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="Message", Namespace="http://tempuri.org/")]
    public partial class Message1 : DBObject {
        
        private int idField;
        
        private int dialogIdField;
        
        private string contentField;
        
        private System.DateTime sendTimeField;
        
        private bool isServicerSendField;
        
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
        public string content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime sendTime {
            get {
                return this.sendTimeField;
            }
            set {
                this.sendTimeField = value;
            }
        }
        
        /// <remarks/>
        public bool isServicerSend {
            get {
                return this.isServicerSendField;
            }
            set {
                this.isServicerSendField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="UploadFile", Namespace="http://tempuri.org/")]
    public partial class UploadFile {
        
        private long idField;
        
        private int dialogIdField;
        
        private string fileNameField;
        
        private int fileLengthField;
        
        /// <remarks/>
        public long id {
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
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        /// <remarks/>
        public int fileLength {
            get {
                return this.fileLengthField;
            }
            set {
                this.fileLengthField = value;
            }
        }
    }
}
