#pragma warning disable 1591

namespace BELTARIA.Agent.Service.GetTaskListWS {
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
    [System.Web.Services.WebServiceBindingAttribute(Name="_-SPN_-FM_B1_BELTARIA_GET_TASKLISTBinding", Namespace="urn:sap-com:document:sap:rfc:functions")]
    public class _SPN_FM_B1_BELTARIA_GET_TASKLISTService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback _SPN_FM_B1_BELTARIA_GET_TASKLISTOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

        public _SPN_FM_B1_BELTARIA_GET_TASKLISTService()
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
        public event _SPN_FM_B1_BELTARIA_GET_TASKLISTCompletedEventHandler _SPN_FM_B1_BELTARIA_GET_TASKLISTCompleted;
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://www.sap.com/_-SPN_-FM_B1_BELTARIA_GET_TASKLIST", RequestElementName="_-SPN_-FM_B1_BELTARIA_GET_TASKLIST", RequestNamespace="urn:sap-com:document:sap:rfc:functions", ResponseElementName="_-SPN_-FM_B1_BELTARIA_GET_TASKLIST.Response", ResponseNamespace="urn:sap-com:document:sap:rfc:functions", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        [return: System.Xml.Serialization.XmlElementAttribute("OV_RETURN_FLAG", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string _SPN_FM_B1_BELTARIA_GET_TASKLIST([System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_LANGUAGE, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_SYSTEM_NUMBER, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] string IV_USER, [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] out string OV_RETURN_MSG, [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)] [System.Xml.Serialization.XmlArrayItemAttribute("item", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)] out _SPN_S_B1_BELTARIA_TASKLIST[] OV_TASKLIST) {
            object[] results = this.Invoke("_SPN_FM_B1_BELTARIA_GET_TASKLIST", new object[] {
                        IV_LANGUAGE,
                        IV_SYSTEM_NUMBER,
                        IV_USER});
            OV_RETURN_MSG = ((string)(results[1]));
            OV_TASKLIST = ((_SPN_S_B1_BELTARIA_TASKLIST[])(results[2]));
            return ((string)(results[0]));
        }
        
        /// <remarks/>
        public void _SPN_FM_B1_BELTARIA_GET_TASKLISTAsync(string IV_LANGUAGE, string IV_SYSTEM_NUMBER, string IV_USER) {
            this._SPN_FM_B1_BELTARIA_GET_TASKLISTAsync(IV_LANGUAGE, IV_SYSTEM_NUMBER, IV_USER, null);
        }
        
        /// <remarks/>
        public void _SPN_FM_B1_BELTARIA_GET_TASKLISTAsync(string IV_LANGUAGE, string IV_SYSTEM_NUMBER, string IV_USER, object userState) {
            if ((this._SPN_FM_B1_BELTARIA_GET_TASKLISTOperationCompleted == null)) {
                this._SPN_FM_B1_BELTARIA_GET_TASKLISTOperationCompleted = new System.Threading.SendOrPostCallback(this.On_SPN_FM_B1_BELTARIA_GET_TASKLISTOperationCompleted);
            }
            this.InvokeAsync("_SPN_FM_B1_BELTARIA_GET_TASKLIST", new object[] {
                        IV_LANGUAGE,
                        IV_SYSTEM_NUMBER,
                        IV_USER}, this._SPN_FM_B1_BELTARIA_GET_TASKLISTOperationCompleted, userState);
        }
        
        private void On_SPN_FM_B1_BELTARIA_GET_TASKLISTOperationCompleted(object arg) {
            if ((this._SPN_FM_B1_BELTARIA_GET_TASKLISTCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this._SPN_FM_B1_BELTARIA_GET_TASKLISTCompleted(this, new _SPN_FM_B1_BELTARIA_GET_TASKLISTCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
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
    
    /// <summary>
    /// One row of the backend's task list: the task GUID, its status text ("Published" or
    /// "Invalid") and its version as four digits.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:sap-com:document:sap:rfc:functions")]
    public partial class _SPN_S_B1_BELTARIA_TASKLIST {
        
        private string tASK_GUIDField;
        
        private string sTATUS_CURRENT_TEXTField;
        
        private string vERSIONField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TASK_GUID {
            get {
                return this.tASK_GUIDField;
            }
            set {
                this.tASK_GUIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string STATUS_CURRENT_TEXT {
            get {
                return this.sTATUS_CURRENT_TEXTField;
            }
            set {
                this.sTATUS_CURRENT_TEXTField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string VERSION {
            get {
                return this.vERSIONField;
            }
            set {
                this.vERSIONField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class _SPN_FM_B1_BELTARIA_GET_TASKLISTCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        internal _SPN_FM_B1_BELTARIA_GET_TASKLISTCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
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
        
        /// <remarks/>
        public _SPN_S_B1_BELTARIA_TASKLIST[] OV_TASKLIST {
            get {
                this.RaiseExceptionIfNecessary();
                return ((_SPN_S_B1_BELTARIA_TASKLIST[])(this.results[2]));
            }
        }
    }
    
    #pragma warning restore 1591
}
