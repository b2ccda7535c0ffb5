namespace BrineDor.mn071 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    using System.ComponentModel;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://services.example/")]
    [System.Serializable()]
    public class ObjTest {
        
        private string aField;
        
        private string bField;
        
        private string cField;

        public string a {
            get {
                return this.aField;
            }
            set {
                this.aField = value;
            }
        }

        public string b {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }

        public string c {
            get {
                return this.cField;
            }
            set {
                this.cField = value;
            }
        }
    }
}
