namespace BELTARIA.Agent.Service.GetTaskWS {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using BELTARIA.Agent.Common.Entities;
    using BELTARIA.Agent.Common.Persisting;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="_-SPN_-FM_B1_BELTARIA_GET_TASKBinding", Namespace="urn:sap-com:document:sap:rfc:functions")]
    public class _SPN_FM_B1_BELTARIA_GET_TASKService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback _SPN_FM_B1_BELTARIA_GET_TASKOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;
        
        public _SPN_FM_B1_BELTARIA_GET_TASKService() {
            ConfigProvider<ChannelConfig> configProvider = new ConfigProvider<ChannelConfig>();
            ChannelConfig config = configProvider.GetConfig();
            this.Url = config.SapChannel.URL;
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
        
        public event _SPN_FM_B1_BELTARIA_GET_TASKCompletedEventHandler _SPN_FM_B1_BELTARIA_GET_TASKCompleted;
        
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sap.com/_-SPN_-FM_B1_BELTARIA_GET_TASK", RequestElementName="_-SPN_-FM_B1_BELTARIA_GET_TASK", RequestNamespace="urn:sap-com:document:sap:rfc:functions", ResponseElementName="_-SPN_-FM_B1_BELTARIA_GET_TASK.Response", ResponseNamespace="urn:sap-com:document:sap:rfc:functions", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OV_RETURN_FLAG", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string _SPN_FM_B1_BELTARIA_GET_TASK([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_LANGUAGE, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_SYSTEM_NUMBER, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_TASK_GUID, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_TASK_VERSION, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_USER, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string OV_RETURN_MSG, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] out byte[] OV_TASK_DATA) {
            object[] results = this.Invoke("_SPN_FM_B1_BELTARIA_GET_TASK", new object[] {
                        IV_LANGUAGE,
                        IV_SYSTEM_NUMBER,
                        IV_TASK_GUID,
                        IV_TASK_VERSION,
                        IV_USER});
            OV_RETURN_MSG = ((string)(results[1]));
            OV_TASK_DATA = ((byte[])(results[2]));
            return ((string)(results[0]));
        }
        
        public void _SPN_FM_B1_BELTARIA_GET_TASKAsync(string IV_LANGUAGE, string IV_SYSTEM_NUMBER, string IV_TASK_GUID, string IV_TASK_VERSION, string IV_USER) {
            this._SPN_FM_B1_BELTARIA_GET_TASKAsync(IV_LANGUAGE, IV_SYSTEM_NUMBER, IV_TASK_GUID, IV_TASK_VERSION, IV_USER, null);
        }
        
        public void _SPN_FM_B1_BELTARIA_GET_TASKAsync(string IV_LANGUAGE, string IV_SYSTEM_NUMBER, string IV_TASK_GUID, string IV_TASK_VERSION, string IV_USER, object userState) {
            if ((this._SPN_FM_B1_BELTARIA_GET_TASKOperationCompleted == null)) {
                this._SPN_FM_B1_BELTARIA_GET_TASKOperationCompleted = new System.Threading.SendOrPostCallback(this.On_SPN_FM_B1_BELTARIA_GET_TASKOperationCompleted);
            }
            this.InvokeAsync("_SPN_FM_B1_BELTARIA_GET_TASK", new object[] {
                        IV_LANGUAGE,
                        IV_SYSTEM_NUMBER,
                        IV_TASK_GUID,
                        IV_TASK_VERSION,
                        IV_USER}, this._SPN_FM_B1_BELTARIA_GET_TASKOperationCompleted, userState);
        }
        
        private void On_SPN_FM_B1_BELTARIA_GET_TASKOperationCompleted(object arg) {
            if ((this._SPN_FM_B1_BELTARIA_GET_TASKCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this._SPN_FM_B1_BELTARIA_GET_TASKCompleted(this, new _SPN_FM_B1_BELTARIA_GET_TASKCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class _SPN_FM_B1_BELTARIA_GET_TASKCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal _SPN_FM_B1_BELTARIA_GET_TASKCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        public string OV_RETURN_MSG {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
        
        public byte[] OV_TASK_DATA {
            get {
                this.RaiseExceptionIfNecessary();
                return ((byte[])(this.results[2]));
            }
        }
    }
}
