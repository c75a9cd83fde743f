#pragma warning disable 1591

namespace BELTARIA.Agent.Service.UploadResultWS {
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Serialization;
    using BELTARIA.Agent.Common.Persisting;
    using BELTARIA.Agent.Common.Entities;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="_-SPN_-FM_B1_BELTARIA_UPLOAD_RESULTBinding", Namespace="urn:sap-com:document:sap:rfc:functions")]
    public class _SPN_FM_B1_BELTARIA_UPLOAD_RESULTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback _SPN_FM_B1_BELTARIA_UPLOAD_RESULTOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public _SPN_FM_B1_BELTARIA_UPLOAD_RESULTService()
        {
            ConfigProvider<ChannelConfig> provider = new ConfigProvider<ChannelConfig>();
            ChannelConfig cfg = provider.GetConfig();
            this.Url = cfg.SapChannel.URL;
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
        
        /// <remarks/>
        public event _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompletedEventHandler _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sap.com/_-SPN_-FM_B1_BELTARIA_UPLOAD_RESULT", RequestElementName="_-SPN_-FM_B1_BELTARIA_UPLOAD_RESULT", RequestNamespace="urn:sap-com:document:sap:rfc:functions", ResponseElementName="_-SPN_-FM_B1_BELTARIA_UPLOAD_RESULT.Response", ResponseNamespace="urn:sap-com:document:sap:rfc:functions", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OV_RETURN_FLAG", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string _SPN_FM_B1_BELTARIA_UPLOAD_RESULT([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_DATABASE_SYSTEM, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_PRODUCT_VERSION, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, DataType="base64Binary")] byte[] IV_RESULT, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_SYSTEM_NUMBER, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_USER, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string OV_RETURN_MSG) {
            object[] results = this.Invoke("_SPN_FM_B1_BELTARIA_UPLOAD_RESULT", new object[] {
                        IV_DATABASE_SYSTEM,
                        IV_PRODUCT_VERSION,
                        IV_RESULT,
                        IV_SYSTEM_NUMBER,
                        IV_USER});
            OV_RETURN_MSG = ((string)(results[1]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void _SPN_FM_B1_BELTARIA_UPLOAD_RESULTAsync(string IV_DATABASE_SYSTEM, string IV_PRODUCT_VERSION, byte[] IV_RESULT, string IV_SYSTEM_NUMBER, string IV_USER) {
            this._SPN_FM_B1_BELTARIA_UPLOAD_RESULTAsync(IV_DATABASE_SYSTEM, IV_PRODUCT_VERSION, IV_RESULT, IV_SYSTEM_NUMBER, IV_USER, null);
        }
        
        /// <remarks/>
        public void _SPN_FM_B1_BELTARIA_UPLOAD_RESULTAsync(string IV_DATABASE_SYSTEM, string IV_PRODUCT_VERSION, byte[] IV_RESULT, string IV_SYSTEM_NUMBER, string IV_USER, object userState) {
            if ((this._SPN_FM_B1_BELTARIA_UPLOAD_RESULTOperationCompleted == null)) {
                this._SPN_FM_B1_BELTARIA_UPLOAD_RESULTOperationCompleted = new System.Threading.SendOrPostCallback(this.On_SPN_FM_B1_BELTARIA_UPLOAD_RESULTOperationCompleted);
            }
            this.InvokeAsync("_SPN_FM_B1_BELTARIA_UPLOAD_RESULT", new object[] {
                        IV_DATABASE_SYSTEM,
                        IV_PRODUCT_VERSION,
                        IV_RESULT,
                        IV_SYSTEM_NUMBER,
                        IV_USER}, this._SPN_FM_B1_BELTARIA_UPLOAD_RESULTOperationCompleted, userState);
        }
        
        private void On_SPN_FM_B1_BELTARIA_UPLOAD_RESULTOperationCompleted(object arg) {
            if ((this._SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this._SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompleted(this, new _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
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
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal _SPN_FM_B1_BELTARIA_UPLOAD_RESULTCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        /// <remarks/>
        public string Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
        
        /// <remarks/>
        public string OV_RETURN_MSG {
            get {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[1]));
            }
        }
    }
    
    #pragma warning restore 1591
}
