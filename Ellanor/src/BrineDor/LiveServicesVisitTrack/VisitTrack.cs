namespace BrineDor.LiveServicesVisitTrack {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="VisitTrackSoap", Namespace="http://tempuri.org/")]
    public partial class VisitTrack : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public VisitTrack() {
            this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesVisitTrack_VisitTrack;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Data.DataSet GetList(int page, int pagesize, string filter, string sort, out int itemCount) {
            object[] results = this.Invoke("GetList", new object[] {
                        page,
                        pagesize,
                        filter,
                        sort});
            itemCount = ((int)(results[1]));
            return ((System.Data.DataSet)(results[0]));
        }
    }
}
