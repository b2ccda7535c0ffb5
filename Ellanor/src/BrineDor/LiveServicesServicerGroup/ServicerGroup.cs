using System;
using System.Xml.Serialization;
using System.Web.Services;
namespace BrineDor.LiveServicesServicerGroup
{
	/// <summary>
	/// ServicerGroup 的摘要说明。
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="ServicerGroupSoap", Namespace="http://tempuri.org/")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(DBObject))]
	public class ServicerGroup : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		private System.Threading.SendOrPostCallback LoadDetailsOperationCompleted;
		
		private System.Threading.SendOrPostCallback UpdateOperationCompleted;
		
		private System.Threading.SendOrPostCallback CreateOperationCompleted;
		
		private System.Threading.SendOrPostCallback GetListOperationCompleted;
		
		private bool useDefaultCredentialsSetExplicitly;
    
		public ServicerGroup() {
			this.Url = BrineDor.Properties.Settings.Default.BrineDor_LiveServicesServicerGroup_ServicerGroup;
			if ((this.IsLocalFileSystemWebService(this.Url) == true)) {
				this.UseDefaultCredentials = true;
				this.useDefaultCredentialsSetExplicitly = false;
			}
			else {
				this.useDefaultCredentialsSetExplicitly = true;
			}
		}
		
		public new string Url {
			get {
				return base.Url;
			}
			set {
				if ((((this.IsLocalFileSystemWebService(base.Url) == true) 
							&& (this.useDefaultCredentialsSetExplicitly == false)) 
							&& (this.IsLocalFileSystemWebService(value) == false))) {
					base.UseDefaultCredentials = false;
				}
				base.Url = value;
			}
		}
		
		public new bool UseDefaultCredentials {
			get {
				return base.UseDefaultCredentials;
			}
			set {
				base.UseDefaultCredentials = value;
				this.useDefaultCredentialsSetExplicitly = true;
			}
		}
		
		public event LoadDetailsCompletedEventHandler LoadDetailsCompleted;
		
		public event UpdateCompletedEventHandler UpdateCompleted;
		
		public event CreateCompletedEventHandler CreateCompleted;
		
		public event GetListCompletedEventHandler GetListCompleted;
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/LoadDetails", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public ServicerGroup1 LoadDetails(ServicerGroup1 obj) {
			object[] results = this.Invoke("LoadDetails", new object[] {
						obj});
			return ((ServicerGroup1)(results[0]));
		}
		
		public void LoadDetailsAsync(ServicerGroup1 obj) {
			this.LoadDetailsAsync(obj, null);
		}
		
		public void LoadDetailsAsync(ServicerGroup1 obj, object userState) {
			if ((this.LoadDetailsOperationCompleted == null)) {
				this.LoadDetailsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnLoadDetailsOperationCompleted);
			}
			this.InvokeAsync("LoadDetails", new object[] {
						obj}, this.LoadDetailsOperationCompleted, userState);
		}
		
		private void OnLoadDetailsOperationCompleted(object arg) {
			if ((this.LoadDetailsCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.LoadDetailsCompleted(this, new LoadDetailsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Update", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool Update(ServicerGroup1 obj) {
			object[] results = this.Invoke("Update", new object[] {
						obj});
			return ((bool)(results[0]));
		}
		
		public void UpdateAsync(ServicerGroup1 obj) {
			this.UpdateAsync(obj, null);
		}
		
		public void UpdateAsync(ServicerGroup1 obj, object userState) {
			if ((this.UpdateOperationCompleted == null)) {
				this.UpdateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateOperationCompleted);
			}
			this.InvokeAsync("Update", new object[] {
						obj}, this.UpdateOperationCompleted, userState);
		}
		
		private void OnUpdateOperationCompleted(object arg) {
			if ((this.UpdateCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.UpdateCompleted(this, new UpdateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		[System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/Create", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
		public bool Create(ServicerGroup1 obj) {
			object[] results = this.Invoke("Create", new object[] {
						obj});
			return ((bool)(results[0]));
		}
		
		public void CreateAsync(ServicerGroup1 obj) {
			this.CreateAsync(obj, null);
		}
		
		public void CreateAsync(ServicerGroup1 obj, object userState) {
			if ((this.CreateOperationCompleted == null)) {
				this.CreateOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCreateOperationCompleted);
			}
			this.InvokeAsync("Create", new object[] {
						obj}, this.CreateOperationCompleted, userState);
		}
		
		private void OnCreateOperationCompleted(object arg) {
			if ((this.CreateCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.CreateCompleted(this, new CreateCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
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
		
		public void GetListAsync(int page, int pagesize, string filter, string sort) {
			this.GetListAsync(page, pagesize, filter, sort, null);
		}
		
		public void GetListAsync(int page, int pagesize, string filter, string sort, object userState) {
			if ((this.GetListOperationCompleted == null)) {
				this.GetListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListOperationCompleted);
			}
			this.InvokeAsync("GetList", new object[] {
						page,
						pagesize,
						filter,
						sort}, this.GetListOperationCompleted, userState);
		}
		
		private void OnGetListOperationCompleted(object arg) {
			if ((this.GetListCompleted != null)) {
				System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
				this.GetListCompleted(this, new GetListCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
			}
		}
		
		public new void CancelAsync(object userState) {
			base.CancelAsync(userState);
		}
		
		private bool IsLocalFileSystemWebService(string url) {
			if (((url == null) 
						|| (url == string.Empty))) {
				return false;
			}
			System.Uri wsUri = new System.Uri(url);
			if (((wsUri.Port >= 1024) 
						&& (string.Compare(wsUri.Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0))) {
				return true;
			}
			return false;
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlIncludeAttribute(typeof(ServicerGroup1))]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
	public abstract class DBObject {
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(TypeName="ServicerGroup", Namespace="http://tempuri.org/")]
	public class ServicerGroup1 : DBObject {
		
		private string descriptionField;
		
		private int idField;
		
		private string nameField;
		
		private int companyIdField;
		
		private int codeIdField;
		
		public string description {
			get {
				return this.descriptionField;
			}
			set {
				this.descriptionField = value;
			}
		}
		
		public int id {
			get {
				return this.idField;
			}
			set {
				this.idField = value;
			}
		}
		
		public string name {
			get {
				return this.nameField;
			}
			set {
				this.nameField = value;
			}
		}
		
		public int companyId {
			get {
				return this.companyIdField;
			}
			set {
				this.companyIdField = value;
			}
		}
		
		public int codeId {
			get {
				return this.codeIdField;
			}
			set {
				this.codeIdField = value;
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class LoadDetailsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal LoadDetailsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		public ServicerGroup1 Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((ServicerGroup1)(this.results[0]));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class UpdateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal UpdateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		public bool Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((bool)(this.results[0]));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CreateCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal CreateCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		public bool Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((bool)(this.results[0]));
			}
		}
	}
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GetListCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
		
		private object[] results;
		
		internal GetListCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
				base(exception, cancelled, userState) {
			this.results = results;
		}
		
		public System.Data.DataSet Result {
			get {
				this.RaiseExceptionIfNecessary();
				return ((System.Data.DataSet)(this.results[0]));
			}
		}
		
		public int itemCount {
			get {
				this.RaiseExceptionIfNecessary();
				return ((int)(this.results[1]));
			}
		}
	}
}
