namespace BrineDor.LiveServicesLogin {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="LoginSoap", Namespace="http://tempuri.org/")]
    public partial class Login : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Login() {
            this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesLogin_Login;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ServicerLogin", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int ServicerLogin(string company, string account, string password, out string sessionId, out string companyName) {
            object[] results = this.Invoke("ServicerLogin", new object[] {
                        company,
                        account,
                        password});
            sessionId = ((string)(results[1]));
            companyName = ((string)(results[2]));
            return ((int)(results[0]));
        }
    }
}
