namespace BELTARIA.Agent.Console {
    #pragma warning disable 1591
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class GeneralResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal GeneralResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BELTARIA.Agent.Console.GeneralResources", typeof(GeneralResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string About_Label_CopyrightInfo {
            get {
                return ResourceManager.GetString("About_Label_CopyrightInfo", resourceCulture);
            }
        }
        
        internal static string About_Label_VersionInfo {
            get {
                return ResourceManager.GetString("About_Label_VersionInfo", resourceCulture);
            }
        }
        
        internal static string Account_Label_Email {
            get {
                return ResourceManager.GetString("Account_Label_Email", resourceCulture);
            }
        }
        
        internal static string Account_Label_NewPassword {
            get {
                return ResourceManager.GetString("Account_Label_NewPassword", resourceCulture);
            }
        }
        
        internal static string Account_Label_NewPasswordConfirm {
            get {
                return ResourceManager.GetString("Account_Label_NewPasswordConfirm", resourceCulture);
            }
        }
        
        internal static string Account_Label_OldPassword {
            get {
                return ResourceManager.GetString("Account_Label_OldPassword", resourceCulture);
            }
        }
        
        internal static string Account_Label_UserName {
            get {
                return ResourceManager.GetString("Account_Label_UserName", resourceCulture);
            }
        }
        
        internal static string App_Error_ConsoleStarted {
            get {
                return ResourceManager.GetString("App_Error_ConsoleStarted", resourceCulture);
            }
        }
        
        internal static string App_Error_ServiceUnavailabe {
            get {
                return ResourceManager.GetString("App_Error_ServiceUnavailabe", resourceCulture);
            }
        }
        
        internal static string App_Title {
            get {
                return ResourceManager.GetString("App_Title", resourceCulture);
            }
        }
        
        internal static string Approval_Auto {
            get {
                return ResourceManager.GetString("Approval_Auto", resourceCulture);
            }
        }
        
        internal static string Approval_Disabled {
            get {
                return ResourceManager.GetString("Approval_Disabled", resourceCulture);
            }
        }
        
        internal static string Approval_Manual {
            get {
                return ResourceManager.GetString("Approval_Manual", resourceCulture);
            }
        }
        
        internal static string Approval_NewTask {
            get {
                return ResourceManager.GetString("Approval_NewTask", resourceCulture);
            }
        }
        
        internal static string Approval_ResultUploading {
            get {
                return ResourceManager.GetString("Approval_ResultUploading", resourceCulture);
            }
        }
        
        internal static string Approval_TaskUpdating {
            get {
                return ResourceManager.GetString("Approval_TaskUpdating", resourceCulture);
            }
        }
        
        internal static string Auth_Label_Password {
            get {
                return ResourceManager.GetString("Auth_Label_Password", resourceCulture);
            }
        }
        
        internal static string Auth_Label_UserName {
            get {
                return ResourceManager.GetString("Auth_Label_UserName", resourceCulture);
            }
        }
        
        internal static string Auth_Text_DetailDescription {
            get {
                return ResourceManager.GetString("Auth_Text_DetailDescription", resourceCulture);
            }
        }
        
        internal static string Auth_Text_Failed {
            get {
                return ResourceManager.GetString("Auth_Text_Failed", resourceCulture);
            }
        }
        
        internal static string Auth_Text_GeneralDescription {
            get {
                return ResourceManager.GetString("Auth_Text_GeneralDescription", resourceCulture);
            }
        }
        
        internal static string Auth_Text_InputUser {
            get {
                return ResourceManager.GetString("Auth_Text_InputUser", resourceCulture);
            }
        }
        
        internal static string Auth_Title {
            get {
                return ResourceManager.GetString("Auth_Title", resourceCulture);
            }
        }
        
        internal static string Browse_InvalidFolder {
            get {
                return ResourceManager.GetString("Browse_InvalidFolder", resourceCulture);
            }
        }
        
        internal static string Browse_Label_SelectedFile {
            get {
                return ResourceManager.GetString("Browse_Label_SelectedFile", resourceCulture);
            }
        }
        
        internal static string Browse_Label_Selectedpath {
            get {
                return ResourceManager.GetString("Browse_Label_Selectedpath", resourceCulture);
            }
        }
        
        internal static string Browse_Label_TreeTitle {
            get {
                return ResourceManager.GetString("Browse_Label_TreeTitle", resourceCulture);
            }
        }
        
        internal static string Browse_Title {
            get {
                return ResourceManager.GetString("Browse_Title", resourceCulture);
            }
        }
        
        internal static string Button_Activate {
            get {
                return ResourceManager.GetString("Button_Activate", resourceCulture);
            }
        }
        
        internal static string Button_Approve {
            get {
                return ResourceManager.GetString("Button_Approve", resourceCulture);
            }
        }
        
        internal static string Button_Browse {
            get {
                return ResourceManager.GetString("Button_Browse", resourceCulture);
            }
        }
        
        internal static string Button_Cancel {
            get {
                return ResourceManager.GetString("Button_Cancel", resourceCulture);
            }
        }
        
        internal static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }
        
        internal static string Button_Config {
            get {
                return ResourceManager.GetString("Button_Config", resourceCulture);
            }
        }
        
        internal static string Button_Confirm {
            get {
                return ResourceManager.GetString("Button_Confirm", resourceCulture);
            }
        }
        
        internal static string Button_ConfirmAll {
            get {
                return ResourceManager.GetString("Button_ConfirmAll", resourceCulture);
            }
        }
        
        internal static string Button_Deactivate {
            get {
                return ResourceManager.GetString("Button_Deactivate", resourceCulture);
            }
        }
        
        internal static string Button_Exit {
            get {
                return ResourceManager.GetString("Button_Exit", resourceCulture);
            }
        }
        
        internal static string Button_Go {
            get {
                return ResourceManager.GetString("Button_Go", resourceCulture);
            }
        }
        
        internal static string Button_Ignore {
            get {
                return ResourceManager.GetString("Button_Ignore", resourceCulture);
            }
        }
        
        internal static string Button_No {
            get {
                return ResourceManager.GetString("Button_No", resourceCulture);
            }
        }
        
        internal static string Button_OK {
            get {
                return ResourceManager.GetString("Button_OK", resourceCulture);
            }
        }
        
        internal static string Button_Overview {
            get {
                return ResourceManager.GetString("Button_Overview", resourceCulture);
            }
        }
        
        internal static string Button_Reject {
            get {
                return ResourceManager.GetString("Button_Reject", resourceCulture);
            }
        }
        
        internal static string Button_ResetToDefault {
            get {
                return ResourceManager.GetString("Button_ResetToDefault", resourceCulture);
            }
        }
        
        internal static string Button_Results {
            get {
                return ResourceManager.GetString("Button_Results", resourceCulture);
            }
        }
        
        internal static string Button_Retry {
            get {
                return ResourceManager.GetString("Button_Retry", resourceCulture);
            }
        }
        
        internal static string Button_Run {
            get {
                return ResourceManager.GetString("Button_Run", resourceCulture);
            }
        }
        
        internal static string Button_Save {
            get {
                return ResourceManager.GetString("Button_Save", resourceCulture);
            }
        }
        
        internal static string Button_Settings {
            get {
                return ResourceManager.GetString("Button_Settings", resourceCulture);
            }
        }
        
        internal static string Button_Tasks {
            get {
                return ResourceManager.GetString("Button_Tasks", resourceCulture);
            }
        }
        
        internal static string Button_TestConnection {
            get {
                return ResourceManager.GetString("Button_TestConnection", resourceCulture);
            }
        }
        
        internal static string Button_Uninstall {
            get {
                return ResourceManager.GetString("Button_Uninstall", resourceCulture);
            }
        }
        
        internal static string Button_Upload {
            get {
                return ResourceManager.GetString("Button_Upload", resourceCulture);
            }
        }
        
        internal static string Button_UploadAll {
            get {
                return ResourceManager.GetString("Button_UploadAll", resourceCulture);
            }
        }
        
        internal static string Button_View {
            get {
                return ResourceManager.GetString("Button_View", resourceCulture);
            }
        }
        
        internal static string Button_Yes {
            get {
                return ResourceManager.GetString("Button_Yes", resourceCulture);
            }
        }
        
        internal static string Channel_Directory {
            get {
                return ResourceManager.GetString("Channel_Directory", resourceCulture);
            }
        }
        
        internal static string Channel_Email {
            get {
                return ResourceManager.GetString("Channel_Email", resourceCulture);
            }
        }
        
        internal static string Channel_Label_EmailNote {
            get {
                return ResourceManager.GetString("Channel_Label_EmailNote", resourceCulture);
            }
        }
        
        internal static string Channel_Label_MaxAttachSize {
            get {
                return ResourceManager.GetString("Channel_Label_MaxAttachSize", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SapNote {
            get {
                return ResourceManager.GetString("Channel_Label_SapNote", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SapPassword {
            get {
                return ResourceManager.GetString("Channel_Label_SapPassword", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SapUserName {
            get {
                return ResourceManager.GetString("Channel_Label_SapUserName", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SmtpAgentEmail {
            get {
                return ResourceManager.GetString("Channel_Label_SmtpAgentEmail", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SmtpPassword {
            get {
                return ResourceManager.GetString("Channel_Label_SmtpPassword", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SmtpPort {
            get {
                return ResourceManager.GetString("Channel_Label_SmtpPort", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SmtpServer {
            get {
                return ResourceManager.GetString("Channel_Label_SmtpServer", resourceCulture);
            }
        }
        
        internal static string Channel_Label_SmtpUserName {
            get {
                return ResourceManager.GetString("Channel_Label_SmtpUserName", resourceCulture);
            }
        }
        
        internal static string Channel_Lable_DirectoryMaxSize {
            get {
                return ResourceManager.GetString("Channel_Lable_DirectoryMaxSize", resourceCulture);
            }
        }
        
        internal static string Channel_Lable_DirectoryPath {
            get {
                return ResourceManager.GetString("Channel_Lable_DirectoryPath", resourceCulture);
            }
        }
        
        internal static string Channel_Sap {
            get {
                return ResourceManager.GetString("Channel_Sap", resourceCulture);
            }
        }
        
        internal static string Company_Column_BackupPath {
            get {
                return ResourceManager.GetString("Company_Column_BackupPath", resourceCulture);
            }
        }
        
        internal static string Company_Column_CompanyName {
            get {
                return ResourceManager.GetString("Company_Column_CompanyName", resourceCulture);
            }
        }
        
        internal static string Company_Column_DbName {
            get {
                return ResourceManager.GetString("Company_Column_DbName", resourceCulture);
            }
        }
        
        internal static string Company_Column_ReportDate {
            get {
                return ResourceManager.GetString("Company_Column_ReportDate", resourceCulture);
            }
        }
        
        internal static string Company_Column_Version {
            get {
                return ResourceManager.GetString("Company_Column_Version", resourceCulture);
            }
        }
        
        internal static string Company_Label_Note {
            get {
                return ResourceManager.GetString("Company_Label_Note", resourceCulture);
            }
        }
        
        internal static string Config_Confirm_Save {
            get {
                return ResourceManager.GetString("Config_Confirm_Save", resourceCulture);
            }
        }
        
        internal static string Config_Error_ConnectToDbFailed {
            get {
                return ResourceManager.GetString("Config_Error_ConnectToDbFailed", resourceCulture);
            }
        }
        
        internal static string Config_Error_ConnectToSAPFailed {
            get {
                return ResourceManager.GetString("Config_Error_ConnectToSAPFailed", resourceCulture);
            }
        }
        
        internal static string Config_Error_DirectoryOverSize {
            get {
                return ResourceManager.GetString("Config_Error_DirectoryOverSize", resourceCulture);
            }
        }
        
        internal static string Config_Error_InvalidBackupPath {
            get {
                return ResourceManager.GetString("Config_Error_InvalidBackupPath", resourceCulture);
            }
        }
        
        internal static string Config_Error_InvalidOldPassword {
            get {
                return ResourceManager.GetString("Config_Error_InvalidOldPassword", resourceCulture);
            }
        }
        
        internal static string Config_Error_PwdNotMatch {
            get {
                return ResourceManager.GetString("Config_Error_PwdNotMatch", resourceCulture);
            }
        }
        
        internal static string Config_Error_PwdPolicyNotMatch {
            get {
                return ResourceManager.GetString("Config_Error_PwdPolicyNotMatch", resourceCulture);
            }
        }
        
        internal static string Config_Info_DbConnectSuccess {
            get {
                return ResourceManager.GetString("Config_Info_DbConnectSuccess", resourceCulture);
            }
        }
        
        internal static string Config_Info_NoChange {
            get {
                return ResourceManager.GetString("Config_Info_NoChange", resourceCulture);
            }
        }
        
        internal static string Config_Info_SapConnectSuccess {
            get {
                return ResourceManager.GetString("Config_Info_SapConnectSuccess", resourceCulture);
            }
        }
        
        internal static string Config_Info_SaveSuccess {
            get {
                return ResourceManager.GetString("Config_Info_SaveSuccess", resourceCulture);
            }
        }
        
        internal static string Config_Title_Accounts {
            get {
                return ResourceManager.GetString("Config_Title_Accounts", resourceCulture);
            }
        }
        
        internal static string Config_Title_Approvals {
            get {
                return ResourceManager.GetString("Config_Title_Approvals", resourceCulture);
            }
        }
        
        internal static string Config_Title_Channels {
            get {
                return ResourceManager.GetString("Config_Title_Channels", resourceCulture);
            }
        }
        
        internal static string Config_Title_Companies {
            get {
                return ResourceManager.GetString("Config_Title_Companies", resourceCulture);
            }
        }
        
        internal static string Config_Title_Connection {
            get {
                return ResourceManager.GetString("Config_Title_Connection", resourceCulture);
            }
        }
        
        internal static string Config_Title_General {
            get {
                return ResourceManager.GetString("Config_Title_General", resourceCulture);
            }
        }
        
        internal static string Connection_Label_DbType {
            get {
                return ResourceManager.GetString("Connection_Label_DbType", resourceCulture);
            }
        }
        
        internal static string Connection_Label_LicenseFile {
            get {
                return ResourceManager.GetString("Connection_Label_LicenseFile", resourceCulture);
            }
        }
        
        internal static string Connection_Label_Password {
            get {
                return ResourceManager.GetString("Connection_Label_Password", resourceCulture);
            }
        }
        
        internal static string Connection_Label_ServerName {
            get {
                return ResourceManager.GetString("Connection_Label_ServerName", resourceCulture);
            }
        }
        
        internal static string Connection_Label_UserName {
            get {
                return ResourceManager.GetString("Connection_Label_UserName", resourceCulture);
            }
        }
        
        internal static string Dialog_TaskImport_Filter_Text {
            get {
                return ResourceManager.GetString("Dialog_TaskImport_Filter_Text", resourceCulture);
            }
        }
        
        internal static string Dialog_TaskImport_Title {
            get {
                return ResourceManager.GetString("Dialog_TaskImport_Title", resourceCulture);
            }
        }
        
        internal static string Email_Error_InvalidFormat {
            get {
                return ResourceManager.GetString("Email_Error_InvalidFormat", resourceCulture);
            }
        }
        
        internal static string Email_Recipients {
            get {
                return ResourceManager.GetString("Email_Recipients", resourceCulture);
            }
        }
        
        internal static string Email_RecipientsNote {
            get {
                return ResourceManager.GetString("Email_RecipientsNote", resourceCulture);
            }
        }
        
        internal static string Email_Warning_Empty {
            get {
                return ResourceManager.GetString("Email_Warning_Empty", resourceCulture);
            }
        }
        
        internal static string General_Check_Notification {
            get {
                return ResourceManager.GetString("General_Check_Notification", resourceCulture);
            }
        }
        
        internal static string General_Check_Proxy {
            get {
                return ResourceManager.GetString("General_Check_Proxy", resourceCulture);
            }
        }
        
        internal static string General_Error_UnknownError {
            get {
                return ResourceManager.GetString("General_Error_UnknownError", resourceCulture);
            }
        }
        
        internal static string General_Label_Language {
            get {
                return ResourceManager.GetString("General_Label_Language", resourceCulture);
            }
        }
        
        internal static string General_Label_Password {
            get {
                return ResourceManager.GetString("General_Label_Password", resourceCulture);
            }
        }
        
        internal static string General_Label_ProxyPort {
            get {
                return ResourceManager.GetString("General_Label_ProxyPort", resourceCulture);
            }
        }
        
        internal static string General_Label_ProxyServer {
            get {
                return ResourceManager.GetString("General_Label_ProxyServer", resourceCulture);
            }
        }
        
        internal static string General_Label_UserName {
            get {
                return ResourceManager.GetString("General_Label_UserName", resourceCulture);
            }
        }
        
        internal static string Language_Text_Brazilian {
            get {
                return ResourceManager.GetString("Language_Text_Brazilian", resourceCulture);
            }
        }
        
        internal static string Language_Text_ChineseCN {
            get {
                return ResourceManager.GetString("Language_Text_ChineseCN", resourceCulture);
            }
        }
        
        internal static string Language_Text_ChineseTW {
            get {
                return ResourceManager.GetString("Language_Text_ChineseTW", resourceCulture);
            }
        }
        
        internal static string Language_Text_Czech {
            get {
                return ResourceManager.GetString("Language_Text_Czech", resourceCulture);
            }
        }
        
        internal static string Language_Text_Danish {
            get {
                return ResourceManager.GetString("Language_Text_Danish", resourceCulture);
            }
        }
        
        internal static string Language_Text_Dutch {
            get {
                return ResourceManager.GetString("Language_Text_Dutch", resourceCulture);
            }
        }
        
        internal static string Language_Text_EnglishUK {
            get {
                return ResourceManager.GetString("Language_Text_EnglishUK", resourceCulture);
            }
        }
        
        internal static string Language_Text_EnglishUS {
            get {
                return ResourceManager.GetString("Language_Text_EnglishUS", resourceCulture);
            }
        }
        
        internal static string Language_Text_Finnish {
            get {
                return ResourceManager.GetString("Language_Text_Finnish", resourceCulture);
            }
        }
        
        internal static string Language_Text_French {
            get {
                return ResourceManager.GetString("Language_Text_French", resourceCulture);
            }
        }
        
        internal static string Language_Text_German {
            get {
                return ResourceManager.GetString("Language_Text_German", resourceCulture);
            }
        }
        
        internal static string Language_Text_Greek {
            get {
                return ResourceManager.GetString("Language_Text_Greek", resourceCulture);
            }
        }
        
        internal static string Language_Text_Hebrew {
            get {
                return ResourceManager.GetString("Language_Text_Hebrew", resourceCulture);
            }
        }
        
        internal static string Language_Text_Hungarian {
            get {
                return ResourceManager.GetString("Language_Text_Hungarian", resourceCulture);
            }
        }
        
        internal static string Language_Text_Italian {
            get {
                return ResourceManager.GetString("Language_Text_Italian", resourceCulture);
            }
        }
        
        internal static string Language_Text_Japanese {
            get {
                return ResourceManager.GetString("Language_Text_Japanese", resourceCulture);
            }
        }
        
        internal static string Language_Text_Korean {
            get {
                return ResourceManager.GetString("Language_Text_Korean", resourceCulture);
            }
        }
        
        internal static string Language_Text_Norwegian {
            get {
                return ResourceManager.GetString("Language_Text_Norwegian", resourceCulture);
            }
        }
        
        internal static string Language_Text_Polish {
            get {
                return ResourceManager.GetString("Language_Text_Polish", resourceCulture);
            }
        }
        
        internal static string Language_Text_Portuguese {
            get {
                return ResourceManager.GetString("Language_Text_Portuguese", resourceCulture);
            }
        }
        
        internal static string Language_Text_Russian {
            get {
                return ResourceManager.GetString("Language_Text_Russian", resourceCulture);
            }
        }
        
        internal static string Language_Text_Slovakian {
            get {
                return ResourceManager.GetString("Language_Text_Slovakian", resourceCulture);
            }
        }
        
        internal static string Language_Text_Spanish {
            get {
                return ResourceManager.GetString("Language_Text_Spanish", resourceCulture);
            }
        }
        
        internal static string Language_Text_SpanishLatin {
            get {
                return ResourceManager.GetString("Language_Text_SpanishLatin", resourceCulture);
            }
        }
        
        internal static string Language_Text_Swedish {
            get {
                return ResourceManager.GetString("Language_Text_Swedish", resourceCulture);
            }
        }
        
        internal static string Logon_Error_Retry {
            get {
                return ResourceManager.GetString("Logon_Error_Retry", resourceCulture);
            }
        }
        
        internal static string Logon_Error_RetryCountReached {
            get {
                return ResourceManager.GetString("Logon_Error_RetryCountReached", resourceCulture);
            }
        }
        
        internal static string Logon_Label_Password {
            get {
                return ResourceManager.GetString("Logon_Label_Password", resourceCulture);
            }
        }
        
        internal static string Logon_Label_UserName {
            get {
                return ResourceManager.GetString("Logon_Label_UserName", resourceCulture);
            }
        }
        
        internal static string Logon_Title {
            get {
                return ResourceManager.GetString("Logon_Title", resourceCulture);
            }
        }
        
        internal static string Main_ContextMenu_Exit {
            get {
                return ResourceManager.GetString("Main_ContextMenu_Exit", resourceCulture);
            }
        }
        
        internal static string Main_ContextMenu_Help {
            get {
                return ResourceManager.GetString("Main_ContextMenu_Help", resourceCulture);
            }
        }
        
        internal static string Main_ContextMenu_Logout {
            get {
                return ResourceManager.GetString("Main_ContextMenu_Logout", resourceCulture);
            }
        }
        
        internal static string Main_ContextMenu_OpenConsole {
            get {
                return ResourceManager.GetString("Main_ContextMenu_OpenConsole", resourceCulture);
            }
        }
        
        internal static string Main_Error_DbUnavailable {
            get {
                return ResourceManager.GetString("Main_Error_DbUnavailable", resourceCulture);
            }
        }
        
        internal static string Main_Menu_Config {
            get {
                return ResourceManager.GetString("Main_Menu_Config", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ConfigAccounts {
            get {
                return ResourceManager.GetString("Main_Menu_ConfigAccounts", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ConfigApprovals {
            get {
                return ResourceManager.GetString("Main_Menu_ConfigApprovals", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ConfigChannels {
            get {
                return ResourceManager.GetString("Main_Menu_ConfigChannels", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ConfigCompanies {
            get {
                return ResourceManager.GetString("Main_Menu_ConfigCompanies", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ConfigConnection {
            get {
                return ResourceManager.GetString("Main_Menu_ConfigConnection", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ConfigGeneral {
            get {
                return ResourceManager.GetString("Main_Menu_ConfigGeneral", resourceCulture);
            }
        }
        
        internal static string Main_Menu_Help {
            get {
                return ResourceManager.GetString("Main_Menu_Help", resourceCulture);
            }
        }
        
        internal static string Main_Menu_HelpAbout {
            get {
                return ResourceManager.GetString("Main_Menu_HelpAbout", resourceCulture);
            }
        }
        
        internal static string Main_Menu_HelpOnline {
            get {
                return ResourceManager.GetString("Main_Menu_HelpOnline", resourceCulture);
            }
        }
        
        internal static string Main_Menu_System {
            get {
                return ResourceManager.GetString("Main_Menu_System", resourceCulture);
            }
        }
        
        internal static string Main_Menu_SystemExit {
            get {
                return ResourceManager.GetString("Main_Menu_SystemExit", resourceCulture);
            }
        }
        
        internal static string Main_Menu_SystemImport {
            get {
                return ResourceManager.GetString("Main_Menu_SystemImport", resourceCulture);
            }
        }
        
        internal static string Main_Menu_SystemRetrieveTasks {
            get {
                return ResourceManager.GetString("Main_Menu_SystemRetrieveTasks", resourceCulture);
            }
        }
        
        internal static string Main_Menu_SystemUploadResults {
            get {
                return ResourceManager.GetString("Main_Menu_SystemUploadResults", resourceCulture);
            }
        }
        
        internal static string Main_Menu_Task {
            get {
                return ResourceManager.GetString("Main_Menu_Task", resourceCulture);
            }
        }
        
        internal static string Main_Menu_TaskActivate {
            get {
                return ResourceManager.GetString("Main_Menu_TaskActivate", resourceCulture);
            }
        }
        
        internal static string Main_Menu_TaskApprove {
            get {
                return ResourceManager.GetString("Main_Menu_TaskApprove", resourceCulture);
            }
        }
        
        internal static string Main_Menu_TaskConfig {
            get {
                return ResourceManager.GetString("Main_Menu_TaskConfig", resourceCulture);
            }
        }
        
        internal static string Main_Menu_TaskDeactivate {
            get {
                return ResourceManager.GetString("Main_Menu_TaskDeactivate", resourceCulture);
            }
        }
        
        internal static string Main_Menu_TaskReject {
            get {
                return ResourceManager.GetString("Main_Menu_TaskReject", resourceCulture);
            }
        }
        
        internal static string Main_Menu_TaskUninstall {
            get {
                return ResourceManager.GetString("Main_Menu_TaskUninstall", resourceCulture);
            }
        }
        
        internal static string Main_Menu_View {
            get {
                return ResourceManager.GetString("Main_Menu_View", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewActiveTasks {
            get {
                return ResourceManager.GetString("Main_Menu_ViewActiveTasks", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewAllResults {
            get {
                return ResourceManager.GetString("Main_Menu_ViewAllResults", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewInactiveTasks {
            get {
                return ResourceManager.GetString("Main_Menu_ViewInactiveTasks", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewIncomingTasks {
            get {
                return ResourceManager.GetString("Main_Menu_ViewIncomingTasks", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewOutbox {
            get {
                return ResourceManager.GetString("Main_Menu_ViewOutbox", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewRejectedResults {
            get {
                return ResourceManager.GetString("Main_Menu_ViewRejectedResults", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewRejectedTasks {
            get {
                return ResourceManager.GetString("Main_Menu_ViewRejectedTasks", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewTBCResults {
            get {
                return ResourceManager.GetString("Main_Menu_ViewTBCResults", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewUninstalledTasks {
            get {
                return ResourceManager.GetString("Main_Menu_ViewUninstalledTasks", resourceCulture);
            }
        }
        
        internal static string Main_Menu_ViewUploadedResults {
            get {
                return ResourceManager.GetString("Main_Menu_ViewUploadedResults", resourceCulture);
            }
        }
        
        internal static string Main_Notif_BalloonText {
            get {
                return ResourceManager.GetString("Main_Notif_BalloonText", resourceCulture);
            }
        }
        
        internal static string Main_Notif_Text {
            get {
                return ResourceManager.GetString("Main_Notif_Text", resourceCulture);
            }
        }
        
        internal static string MessageBox_Title_Confirmation {
            get {
                return ResourceManager.GetString("MessageBox_Title_Confirmation", resourceCulture);
            }
        }
        
        internal static string MessageBox_Title_Error {
            get {
                return ResourceManager.GetString("MessageBox_Title_Error", resourceCulture);
            }
        }
        
        internal static string MessageBox_Title_Information {
            get {
                return ResourceManager.GetString("MessageBox_Title_Information", resourceCulture);
            }
        }
        
        internal static string MessageBox_Title_Warning {
            get {
                return ResourceManager.GetString("MessageBox_Title_Warning", resourceCulture);
            }
        }
        
        internal static string Navigator_Radio_Accounts {
            get {
                return ResourceManager.GetString("Navigator_Radio_Accounts", resourceCulture);
            }
        }
        
        internal static string Navigator_Radio_Approval {
            get {
                return ResourceManager.GetString("Navigator_Radio_Approval", resourceCulture);
            }
        }
        
        internal static string Navigator_Radio_Channels {
            get {
                return ResourceManager.GetString("Navigator_Radio_Channels", resourceCulture);
            }
        }
        
        internal static string Navigator_Radio_Companies {
            get {
                return ResourceManager.GetString("Navigator_Radio_Companies", resourceCulture);
            }
        }
        
        internal static string Navigator_Radio_Connection {
            get {
                return ResourceManager.GetString("Navigator_Radio_Connection", resourceCulture);
            }
        }
        
        internal static string Navigator_Radio_General {
            get {
                return ResourceManager.GetString("Navigator_Radio_General", resourceCulture);
            }
        }
        
        internal static string Navigator_Tab_ByCategory {
            get {
                return ResourceManager.GetString("Navigator_Tab_ByCategory", resourceCulture);
            }
        }
        
        internal static string Navigator_Tab_ByStatus {
            get {
                return ResourceManager.GetString("Navigator_Tab_ByStatus", resourceCulture);
            }
        }
        
        internal static string Navigator_Title_Config {
            get {
                return ResourceManager.GetString("Navigator_Title_Config", resourceCulture);
            }
        }
        
        internal static string Navigator_Title_Overview {
            get {
                return ResourceManager.GetString("Navigator_Title_Overview", resourceCulture);
            }
        }
        
        internal static string Navigator_Title_Result {
            get {
                return ResourceManager.GetString("Navigator_Title_Result", resourceCulture);
            }
        }
        
        internal static string Navigator_Title_Task {
            get {
                return ResourceManager.GetString("Navigator_Title_Task", resourceCulture);
            }
        }
        
        internal static string Overview_Lable_IncomingTasks {
            get {
                return ResourceManager.GetString("Overview_Lable_IncomingTasks", resourceCulture);
            }
        }
        
        internal static string Overview_Lable_LastLogon {
            get {
                return ResourceManager.GetString("Overview_Lable_LastLogon", resourceCulture);
            }
        }
        
        internal static string Overview_Lable_OpenResults {
            get {
                return ResourceManager.GetString("Overview_Lable_OpenResults", resourceCulture);
            }
        }
        
        internal static string Overview_Lable_SystemStatus {
            get {
                return ResourceManager.GetString("Overview_Lable_SystemStatus", resourceCulture);
            }
        }
        
        internal static string Overview_Text_LastLogonTime {
            get {
                return ResourceManager.GetString("Overview_Text_LastLogonTime", resourceCulture);
            }
        }
        
        internal static string Overview_Text_LastLogonUser {
            get {
                return ResourceManager.GetString("Overview_Text_LastLogonUser", resourceCulture);
            }
        }
        
        internal static string Overview_Text_LastUploadTime {
            get {
                return ResourceManager.GetString("Overview_Text_LastUploadTime", resourceCulture);
            }
        }
        
        internal static string Overview_Text_MoreItemIndicator {
            get {
                return ResourceManager.GetString("Overview_Text_MoreItemIndicator", resourceCulture);
            }
        }
        
        internal static string Overview_Text_UploadStatus {
            get {
                return ResourceManager.GetString("Overview_Text_UploadStatus", resourceCulture);
            }
        }
        
        internal static string Paging_Error_InvalidInput {
            get {
                return ResourceManager.GetString("Paging_Error_InvalidInput", resourceCulture);
            }
        }
        
        internal static string Paging_Error_PageOutOfRange {
            get {
                return ResourceManager.GetString("Paging_Error_PageOutOfRange", resourceCulture);
            }
        }
        
        internal static string Paging_Tooltip_First {
            get {
                return ResourceManager.GetString("Paging_Tooltip_First", resourceCulture);
            }
        }
        
        internal static string Paging_Tooltip_GotoPage {
            get {
                return ResourceManager.GetString("Paging_Tooltip_GotoPage", resourceCulture);
            }
        }
        
        internal static string Paging_Tooltip_InputNumber {
            get {
                return ResourceManager.GetString("Paging_Tooltip_InputNumber", resourceCulture);
            }
        }
        
        internal static string Paging_Tooltip_Last {
            get {
                return ResourceManager.GetString("Paging_Tooltip_Last", resourceCulture);
            }
        }
        
        internal static string Paging_Tooltip_Next {
            get {
                return ResourceManager.GetString("Paging_Tooltip_Next", resourceCulture);
            }
        }
        
        internal static string Paging_Tooltip_Prev {
            get {
                return ResourceManager.GetString("Paging_Tooltip_Prev", resourceCulture);
            }
        }
        
        internal static string Progress_Info {
            get {
                return ResourceManager.GetString("Progress_Info", resourceCulture);
            }
        }
        
        internal static string Result_Column_CreateTime {
            get {
                return ResourceManager.GetString("Result_Column_CreateTime", resourceCulture);
            }
        }
        
        internal static string Result_Column_Description {
            get {
                return ResourceManager.GetString("Result_Column_Description", resourceCulture);
            }
        }
        
        internal static string Result_Column_Name {
            get {
                return ResourceManager.GetString("Result_Column_Name", resourceCulture);
            }
        }
        
        internal static string Result_Column_Status {
            get {
                return ResourceManager.GetString("Result_Column_Status", resourceCulture);
            }
        }
        
        internal static string Result_Error_FailedToConfirm {
            get {
                return ResourceManager.GetString("Result_Error_FailedToConfirm", resourceCulture);
            }
        }
        
        internal static string Result_Error_FailedToReject {
            get {
                return ResourceManager.GetString("Result_Error_FailedToReject", resourceCulture);
            }
        }
        
        internal static string Result_Error_FailedToUpload {
            get {
                return ResourceManager.GetString("Result_Error_FailedToUpload", resourceCulture);
            }
        }
        
        internal static string Result_Error_FailedToUploadAll {
            get {
                return ResourceManager.GetString("Result_Error_FailedToUploadAll", resourceCulture);
            }
        }
        
        internal static string Result_Error_FileNotFound {
            get {
                return ResourceManager.GetString("Result_Error_FileNotFound", resourceCulture);
            }
        }
        
        internal static string Result_Label_EmptyMessage {
            get {
                return ResourceManager.GetString("Result_Label_EmptyMessage", resourceCulture);
            }
        }
        
        internal static string Result_Message_AllConfirmed {
            get {
                return ResourceManager.GetString("Result_Message_AllConfirmed", resourceCulture);
            }
        }
        
        internal static string Result_Message_AllUploaded {
            get {
                return ResourceManager.GetString("Result_Message_AllUploaded", resourceCulture);
            }
        }
        
        internal static string Result_Message_Confirmed {
            get {
                return ResourceManager.GetString("Result_Message_Confirmed", resourceCulture);
            }
        }
        
        internal static string Result_Message_Rejected {
            get {
                return ResourceManager.GetString("Result_Message_Rejected", resourceCulture);
            }
        }
        
        internal static string Result_Message_Uploaded {
            get {
                return ResourceManager.GetString("Result_Message_Uploaded", resourceCulture);
            }
        }
        
        internal static string Result_Status_All {
            get {
                return ResourceManager.GetString("Result_Status_All", resourceCulture);
            }
        }
        
        internal static string Result_Status_Outbox {
            get {
                return ResourceManager.GetString("Result_Status_Outbox", resourceCulture);
            }
        }
        
        internal static string Result_Status_Rejected {
            get {
                return ResourceManager.GetString("Result_Status_Rejected", resourceCulture);
            }
        }
        
        internal static string Result_Status_ToBeConfirmed {
            get {
                return ResourceManager.GetString("Result_Status_ToBeConfirmed", resourceCulture);
            }
        }
        
        internal static string Result_Status_Uploaded {
            get {
                return ResourceManager.GetString("Result_Status_Uploaded", resourceCulture);
            }
        }
        
        internal static string ResultStatus_Approved {
            get {
                return ResourceManager.GetString("ResultStatus_Approved", resourceCulture);
            }
        }
        
        internal static string ResultStatus_New {
            get {
                return ResourceManager.GetString("ResultStatus_New", resourceCulture);
            }
        }
        
        internal static string ResultStatus_Rejected {
            get {
                return ResourceManager.GetString("ResultStatus_Rejected", resourceCulture);
            }
        }
        
        internal static string ResultStatus_Uploaded {
            get {
                return ResourceManager.GetString("ResultStatus_Uploaded", resourceCulture);
            }
        }
        
        internal static string ResultStatus_UploadFailed {
            get {
                return ResourceManager.GetString("ResultStatus_UploadFailed", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Friday {
            get {
                return ResourceManager.GetString("Schedule_Check_Friday", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Monday {
            get {
                return ResourceManager.GetString("Schedule_Check_Monday", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Saturday {
            get {
                return ResourceManager.GetString("Schedule_Check_Saturday", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Sunday {
            get {
                return ResourceManager.GetString("Schedule_Check_Sunday", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Thursday {
            get {
                return ResourceManager.GetString("Schedule_Check_Thursday", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Tuesday {
            get {
                return ResourceManager.GetString("Schedule_Check_Tuesday", resourceCulture);
            }
        }
        
        internal static string Schedule_Check_Wednesday {
            get {
                return ResourceManager.GetString("Schedule_Check_Wednesday", resourceCulture);
            }
        }
        
        internal static string Schedule_Group_RecurrPattern {
            get {
                return ResourceManager.GetString("Schedule_Group_RecurrPattern", resourceCulture);
            }
        }
        
        internal static string Schedule_Group_Time {
            get {
                return ResourceManager.GetString("Schedule_Group_Time", resourceCulture);
            }
        }
        
        internal static string Schedule_Label_Hourly {
            get {
                return ResourceManager.GetString("Schedule_Label_Hourly", resourceCulture);
            }
        }
        
        internal static string Schedule_Label_Monthly {
            get {
                return ResourceManager.GetString("Schedule_Label_Monthly", resourceCulture);
            }
        }
        
        internal static string Schedule_Label_Note {
            get {
                return ResourceManager.GetString("Schedule_Label_Note", resourceCulture);
            }
        }
        
        internal static string Schedule_Label_StartTime {
            get {
                return ResourceManager.GetString("Schedule_Label_StartTime", resourceCulture);
            }
        }
        
        internal static string Schedule_Radio_Daily {
            get {
                return ResourceManager.GetString("Schedule_Radio_Daily", resourceCulture);
            }
        }
        
        internal static string Schedule_Radio_Hourly {
            get {
                return ResourceManager.GetString("Schedule_Radio_Hourly", resourceCulture);
            }
        }
        
        internal static string Schedule_Radio_Monthly {
            get {
                return ResourceManager.GetString("Schedule_Radio_Monthly", resourceCulture);
            }
        }
        
        internal static string Schedule_Radio_None {
            get {
                return ResourceManager.GetString("Schedule_Radio_None", resourceCulture);
            }
        }
        
        internal static string Schedule_Radio_Weekly {
            get {
                return ResourceManager.GetString("Schedule_Radio_Weekly", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_10 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_10", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1001 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1001", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1002 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1002", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1003 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1003", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1004 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1004", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1005 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1005", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1006 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1006", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_1007 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_1007", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_11 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_11", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_12 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_12", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_13 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_13", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_14 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_14", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_15 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_15", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_16 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_16", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_17 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_17", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_18 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_18", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_19 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_19", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_20 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_20", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_200 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_200", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_201 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_201", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_202 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_202", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_21 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_21", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_22 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_22", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_23 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_23", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_24 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_24", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_25 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_25", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_26 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_26", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_27 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_27", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_28 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_28", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_29 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_29", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_30 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_30", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_301 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_301", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_31 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_31", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_32 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_32", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_33 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_33", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_34 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_34", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_35 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_35", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_36 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_36", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_37 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_37", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_38 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_38", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_39 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_39", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_4 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_4", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_40 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_40", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_401 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_401", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_41 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_41", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_42 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_42", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_43 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_43", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_44 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_44", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_45 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_45", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_46 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_46", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_47 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_47", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_48 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_48", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_49 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_49", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_5 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_5", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_50 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_50", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_51 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_51", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_52 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_52", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_53 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_53", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_54 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_54", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_55 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_55", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_56 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_56", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_57 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_57", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_58 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_58", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_59 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_59", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_6 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_6", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_60 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_60", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_61 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_61", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_62 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_62", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_63 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_63", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_64 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_64", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_65 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_65", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_66 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_66", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_67 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_67", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_68 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_68", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_69 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_69", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_7 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_7", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_70 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_70", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_8 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_8", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_81 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_81", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_82 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_82", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_83 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_83", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_84 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_84", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_85 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_85", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_86 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_86", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_87 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_87", resourceCulture);
            }
        }
        
        internal static string Service_Exception_Error_88 {
            get {
                return ResourceManager.GetString("Service_Exception_Error_88", resourceCulture);
            }
        }
        
        internal static string Settings_Confirm_ConnChanged {
            get {
                return ResourceManager.GetString("Settings_Confirm_ConnChanged", resourceCulture);
            }
        }
        
        internal static string Settings_Info_RestartNeeded {
            get {
                return ResourceManager.GetString("Settings_Info_RestartNeeded", resourceCulture);
            }
        }
        
        internal static string Settings_Label_HeaderContent {
            get {
                return ResourceManager.GetString("Settings_Label_HeaderContent", resourceCulture);
            }
        }
        
        internal static string Settings_Label_HeaderTitle {
            get {
                return ResourceManager.GetString("Settings_Label_HeaderTitle", resourceCulture);
            }
        }
        
        internal static string Settings_Label_ServiceAddress {
            get {
                return ResourceManager.GetString("Settings_Label_ServiceAddress", resourceCulture);
            }
        }
        
        internal static string Settings_Label_ServiceGroupTitle {
            get {
                return ResourceManager.GetString("Settings_Label_ServiceGroupTitle", resourceCulture);
            }
        }
        
        internal static string Settings_Label_ServicePort {
            get {
                return ResourceManager.GetString("Settings_Label_ServicePort", resourceCulture);
            }
        }
        
        internal static string Settings_Title {
            get {
                return ResourceManager.GetString("Settings_Title", resourceCulture);
            }
        }
        
        internal static string System_Error_HelpNotFound {
            get {
                return ResourceManager.GetString("System_Error_HelpNotFound", resourceCulture);
            }
        }
        
        internal static string Task_Category_DataCollection {
            get {
                return ResourceManager.GetString("Task_Category_DataCollection", resourceCulture);
            }
        }
        
        internal static string Task_Category_DBMaintenance {
            get {
                return ResourceManager.GetString("Task_Category_DBMaintenance", resourceCulture);
            }
        }
        
        internal static string Task_Category_System {
            get {
                return ResourceManager.GetString("Task_Category_System", resourceCulture);
            }
        }
        
        internal static string Task_Column_Description {
            get {
                return ResourceManager.GetString("Task_Column_Description", resourceCulture);
            }
        }
        
        internal static string Task_Column_Name {
            get {
                return ResourceManager.GetString("Task_Column_Name", resourceCulture);
            }
        }
        
        internal static string Task_Column_Priority {
            get {
                return ResourceManager.GetString("Task_Column_Priority", resourceCulture);
            }
        }
        
        internal static string Task_Column_PublicationDate {
            get {
                return ResourceManager.GetString("Task_Column_PublicationDate", resourceCulture);
            }
        }
        
        internal static string Task_Column_Version {
            get {
                return ResourceManager.GetString("Task_Column_Version", resourceCulture);
            }
        }
        
        internal static string Task_Confirm_LowerVersionExist {
            get {
                return ResourceManager.GetString("Task_Confirm_LowerVersionExist", resourceCulture);
            }
        }
        
        internal static string Task_Error_HigherVersionExist {
            get {
                return ResourceManager.GetString("Task_Error_HigherVersionExist", resourceCulture);
            }
        }
        
        internal static string Task_Error_NoSelection {
            get {
                return ResourceManager.GetString("Task_Error_NoSelection", resourceCulture);
            }
        }
        
        internal static string Task_Exclusive_False {
            get {
                return ResourceManager.GetString("Task_Exclusive_False", resourceCulture);
            }
        }
        
        internal static string Task_Exclusive_Share {
            get {
                return ResourceManager.GetString("Task_Exclusive_Share", resourceCulture);
            }
        }
        
        internal static string Task_Exclusive_True {
            get {
                return ResourceManager.GetString("Task_Exclusive_True", resourceCulture);
            }
        }
        
        internal static string Task_ExecutionMode_AutoManual {
            get {
                return ResourceManager.GetString("Task_ExecutionMode_AutoManual", resourceCulture);
            }
        }
        
        internal static string Task_ExecutionMode_ManualOnly {
            get {
                return ResourceManager.GetString("Task_ExecutionMode_ManualOnly", resourceCulture);
            }
        }
        
        internal static string Task_Info_Canceled {
            get {
                return ResourceManager.GetString("Task_Info_Canceled", resourceCulture);
            }
        }
        
        internal static string Task_Info_DbRestore {
            get {
                return ResourceManager.GetString("Task_Info_DbRestore", resourceCulture);
            }
        }
        
        internal static string Task_Info_ImportSucceed {
            get {
                return ResourceManager.GetString("Task_Info_ImportSucceed", resourceCulture);
            }
        }
        
        internal static string Task_Info_ResultUploadReport {
            get {
                return ResourceManager.GetString("Task_Info_ResultUploadReport", resourceCulture);
            }
        }
        
        internal static string Task_Info_RetrieveReport {
            get {
                return ResourceManager.GetString("Task_Info_RetrieveReport", resourceCulture);
            }
        }
        
        internal static string Task_Info_TaskAlreadyExist {
            get {
                return ResourceManager.GetString("Task_Info_TaskAlreadyExist", resourceCulture);
            }
        }
        
        internal static string Task_Info_Uninstall {
            get {
                return ResourceManager.GetString("Task_Info_Uninstall", resourceCulture);
            }
        }
        
        internal static string Task_Label_EmptyMessage {
            get {
                return ResourceManager.GetString("Task_Label_EmptyMessage", resourceCulture);
            }
        }
        
        internal static string Task_Status_Active {
            get {
                return ResourceManager.GetString("Task_Status_Active", resourceCulture);
            }
        }
        
        internal static string Task_Status_Inactive {
            get {
                return ResourceManager.GetString("Task_Status_Inactive", resourceCulture);
            }
        }
        
        internal static string Task_Status_Incoming {
            get {
                return ResourceManager.GetString("Task_Status_Incoming", resourceCulture);
            }
        }
        
        internal static string Task_Status_Rejected {
            get {
                return ResourceManager.GetString("Task_Status_Rejected", resourceCulture);
            }
        }
        
        internal static string Task_Status_Uninstalled {
            get {
                return ResourceManager.GetString("Task_Status_Uninstalled", resourceCulture);
            }
        }
        
        internal static string TaskChannel_Label_CustomEmail {
            get {
                return ResourceManager.GetString("TaskChannel_Label_CustomEmail", resourceCulture);
            }
        }
        
        internal static string TaskChannel_Label_EmailNote {
            get {
                return ResourceManager.GetString("TaskChannel_Label_EmailNote", resourceCulture);
            }
        }
        
        internal static string TaskChannel_Label_SapNote {
            get {
                return ResourceManager.GetString("TaskChannel_Label_SapNote", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Confirm_EmptyEmail {
            get {
                return ResourceManager.GetString("TaskDetail_Confirm_EmptyEmail", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Confirm_Parameters {
            get {
                return ResourceManager.GetString("TaskDetail_Confirm_Parameters", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Confirm_Save {
            get {
                return ResourceManager.GetString("TaskDetail_Confirm_Save", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Error_NoCompany {
            get {
                return ResourceManager.GetString("TaskDetail_Error_NoCompany", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_ActivateSuccess {
            get {
                return ResourceManager.GetString("TaskDetail_Info_ActivateSuccess", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_ApproveSuccess {
            get {
                return ResourceManager.GetString("TaskDetail_Info_ApproveSuccess", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_DeactivateSucc {
            get {
                return ResourceManager.GetString("TaskDetail_Info_DeactivateSucc", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_NoChange {
            get {
                return ResourceManager.GetString("TaskDetail_Info_NoChange", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_RejectSuccess {
            get {
                return ResourceManager.GetString("TaskDetail_Info_RejectSuccess", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_SaveSuccess {
            get {
                return ResourceManager.GetString("TaskDetail_Info_SaveSuccess", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Info_UninstallSuccess {
            get {
                return ResourceManager.GetString("TaskDetail_Info_UninstallSuccess", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Category {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Category", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Description {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Description", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Exclusive {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Exclusive", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_ExecutionMode {
            get {
                return ResourceManager.GetString("TaskDetail_Label_ExecutionMode", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Guid {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Guid", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_LastUpdateDate {
            get {
                return ResourceManager.GetString("TaskDetail_Label_LastUpdateDate", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Name {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Name", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Priority {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Priority", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_PublicationDate {
            get {
                return ResourceManager.GetString("TaskDetail_Label_PublicationDate", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Status {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Status", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Label_Version {
            get {
                return ResourceManager.GetString("TaskDetail_Label_Version", resourceCulture);
            }
        }
        
        internal static string TaskDetail_List_Custom {
            get {
                return ResourceManager.GetString("TaskDetail_List_Custom", resourceCulture);
            }
        }
        
        internal static string TaskDetail_List_Default {
            get {
                return ResourceManager.GetString("TaskDetail_List_Default", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Tab_Communication {
            get {
                return ResourceManager.GetString("TaskDetail_Tab_Communication", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Tab_Configuration {
            get {
                return ResourceManager.GetString("TaskDetail_Tab_Configuration", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Tab_General {
            get {
                return ResourceManager.GetString("TaskDetail_Tab_General", resourceCulture);
            }
        }
        
        internal static string TaskDetail_Tab_Schedule {
            get {
                return ResourceManager.GetString("TaskDetail_Tab_Schedule", resourceCulture);
            }
        }
        
        internal static string TaskParams_Column_Name {
            get {
                return ResourceManager.GetString("TaskParams_Column_Name", resourceCulture);
            }
        }
        
        internal static string TaskParams_Column_Type {
            get {
                return ResourceManager.GetString("TaskParams_Column_Type", resourceCulture);
            }
        }
        
        internal static string TaskParams_Column_Value {
            get {
                return ResourceManager.GetString("TaskParams_Column_Value", resourceCulture);
            }
        }
        
        internal static string TaskParams_Label_Note {
            get {
                return ResourceManager.GetString("TaskParams_Label_Note", resourceCulture);
            }
        }
        
        internal static string TaskPriority_High {
            get {
                return ResourceManager.GetString("TaskPriority_High", resourceCulture);
            }
        }
        
        internal static string TaskPriority_Low {
            get {
                return ResourceManager.GetString("TaskPriority_Low", resourceCulture);
            }
        }
        
        internal static string TaskPriority_Medium {
            get {
                return ResourceManager.GetString("TaskPriority_Medium", resourceCulture);
            }
        }
        
        internal static string TaskPriority_VeryHigh {
            get {
                return ResourceManager.GetString("TaskPriority_VeryHigh", resourceCulture);
            }
        }
        
        internal static string TaskReport_Column_CompanyName {
            get {
                return ResourceManager.GetString("TaskReport_Column_CompanyName", resourceCulture);
            }
        }
        
        internal static string TaskReport_Column_Status {
            get {
                return ResourceManager.GetString("TaskReport_Column_Status", resourceCulture);
            }
        }
        
        internal static string TaskReport_Status_Error {
            get {
                return ResourceManager.GetString("TaskReport_Status_Error", resourceCulture);
            }
        }
        
        internal static string TaskReport_Status_Failed {
            get {
                return ResourceManager.GetString("TaskReport_Status_Failed", resourceCulture);
            }
        }
        
        internal static string TaskReport_Status_Success {
            get {
                return ResourceManager.GetString("TaskReport_Status_Success", resourceCulture);
            }
        }
        
        internal static string TaskReport_Title {
            get {
                return ResourceManager.GetString("TaskReport_Title", resourceCulture);
            }
        }
        
        internal static string TaskStatus_Active {
            get {
                return ResourceManager.GetString("TaskStatus_Active", resourceCulture);
            }
        }
        
        internal static string TaskStatus_Error {
            get {
                return ResourceManager.GetString("TaskStatus_Error", resourceCulture);
            }
        }
        
        internal static string TaskStatus_Inactive {
            get {
                return ResourceManager.GetString("TaskStatus_Inactive", resourceCulture);
            }
        }
        
        internal static string TaskStatus_New {
            get {
                return ResourceManager.GetString("TaskStatus_New", resourceCulture);
            }
        }
        
        internal static string TaskStatus_Rejected {
            get {
                return ResourceManager.GetString("TaskStatus_Rejected", resourceCulture);
            }
        }
        
        internal static string TaskStatus_Uninstalled {
            get {
                return ResourceManager.GetString("TaskStatus_Uninstalled", resourceCulture);
            }
        }
        
        internal static string ToolTip_Close {
            get {
                return ResourceManager.GetString("ToolTip_Close", resourceCulture);
            }
        }
        
        internal static string ToolTip_Minimize {
            get {
                return ResourceManager.GetString("ToolTip_Minimize", resourceCulture);
            }
        }
        
        internal static string UploadResultStatus_Failed {
            get {
                return ResourceManager.GetString("UploadResultStatus_Failed", resourceCulture);
            }
        }
        
        internal static string UploadResultStatus_None {
            get {
                return ResourceManager.GetString("UploadResultStatus_None", resourceCulture);
            }
        }
        
        internal static string UploadResultStatus_Successful {
            get {
                return ResourceManager.GetString("UploadResultStatus_Successful", resourceCulture);
            }
        }
        
        internal static string Val_Error_DataType {
            get {
                return ResourceManager.GetString("Val_Error_DataType", resourceCulture);
            }
        }
        
        internal static string Val_Error_DateTime {
            get {
                return ResourceManager.GetString("Val_Error_DateTime", resourceCulture);
            }
        }
        
        internal static string Val_Error_Day {
            get {
                return ResourceManager.GetString("Val_Error_Day", resourceCulture);
            }
        }
        
        internal static string Val_Error_DayRange {
            get {
                return ResourceManager.GetString("Val_Error_DayRange", resourceCulture);
            }
        }
        
        internal static string Val_Error_DirSize {
            get {
                return ResourceManager.GetString("Val_Error_DirSize", resourceCulture);
            }
        }
        
        internal static string Val_Error_DirSizeRange {
            get {
                return ResourceManager.GetString("Val_Error_DirSizeRange", resourceCulture);
            }
        }
        
        internal static string Val_Error_EmailSize {
            get {
                return ResourceManager.GetString("Val_Error_EmailSize", resourceCulture);
            }
        }
        
        internal static string Val_Error_EmailSizeRange {
            get {
                return ResourceManager.GetString("Val_Error_EmailSizeRange", resourceCulture);
            }
        }
        
        internal static string Val_Error_Hour {
            get {
                return ResourceManager.GetString("Val_Error_Hour", resourceCulture);
            }
        }
        
        internal static string Val_Error_HourFrequency {
            get {
                return ResourceManager.GetString("Val_Error_HourFrequency", resourceCulture);
            }
        }
        
        internal static string Val_Error_HourRange {
            get {
                return ResourceManager.GetString("Val_Error_HourRange", resourceCulture);
            }
        }
        
        internal static string Val_Error_Integer {
            get {
                return ResourceManager.GetString("Val_Error_Integer", resourceCulture);
            }
        }
        
        internal static string Val_Error_NoWeekDay {
            get {
                return ResourceManager.GetString("Val_Error_NoWeekDay", resourceCulture);
            }
        }
        
        internal static string Val_Error_ProxyPort {
            get {
                return ResourceManager.GetString("Val_Error_ProxyPort", resourceCulture);
            }
        }
        
        internal static string Val_Error_ProxyPortRange {
            get {
                return ResourceManager.GetString("Val_Error_ProxyPortRange", resourceCulture);
            }
        }
        
        internal static string Val_Error_ServicePort {
            get {
                return ResourceManager.GetString("Val_Error_ServicePort", resourceCulture);
            }
        }
        
        internal static string Val_Error_ServicePortRange {
            get {
                return ResourceManager.GetString("Val_Error_ServicePortRange", resourceCulture);
            }
        }
        
        internal static string Val_Error_SmtpPort {
            get {
                return ResourceManager.GetString("Val_Error_SmtpPort", resourceCulture);
            }
        }
        
        internal static string Val_Error_SmtpPortRange {
            get {
                return ResourceManager.GetString("Val_Error_SmtpPortRange", resourceCulture);
            }
        }
    }
}
