namespace BrineDor.LiveServicesServicer {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ServicerSoap", Namespace="http://tempuri.org/")]
    public partial class Servicer : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Servicer() {
            this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesServicer_Servicer;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LoadDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Servicer1 LoadDetails(Servicer1 obj) {
            object[] results = this.Invoke("LoadDetails", new object[] {
                        obj});
            return ((Servicer1)(results[0]));
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetOnlineList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetOnlineList(int companyId) {
            object[] results = this.Invoke("GetOnlineList", new object[] {
                        companyId});
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
