using System;
using System.Configuration;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;
using static BELTARIA.Agent.Common.Utilities.Security.Cryptographer;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    public partial class FormAuthentication : BELTARIAForm
    {
        /// <summary>
        /// Cache for ServerName; null until that property is first read.
        /// </summary>
        private string serverName;

        public FormAuthentication()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it writes into the user and password text
            // boxes.
            LoadConfig();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Title = GeneralResources.Auth_Title;

            // The first read of ServerName loads and parses the remoting config file. A missing
            // file or node throws here.
            lblGeneralDescription.Text = string.Format(GeneralResources.Auth_Text_GeneralDescription, ServerName);
            lblDetailDescription.Text = string.Format(GeneralResources.Auth_Text_DetailDescription, ServerName);
            lblUserName.Text = GeneralResources.Auth_Label_UserName;
            lblPassword.Text = GeneralResources.Auth_Label_Password;
            btnOK.Text = GeneralResources.Button_OK;
            btnCancel.Text = GeneralResources.Button_Cancel;
        }

        private Configuration AuthenticationConfig
        {
            get
            {
                // Each read opens a fresh Configuration object. The path is plain concatenation,
                // so Utility.ConfigurationFolder must already end with a separator.
                ExeConfigurationFileMap configFile = new ExeConfigurationFileMap();
                configFile.ExeConfigFilename =
                    Utility.ConfigurationFolder + "BELTARIA.Agent.Console.Remoting.config";
                Configuration c =
                    ConfigurationManager.OpenMappedExeConfiguration(configFile,
                        ConfigurationUserLevel.None);
                return c;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Compares the stripped user part, not the raw text. For example "@corp" and "corp\"
            // both give an empty user and stop here.
            if (UserName == "")
            {
                MessageHelper.ShowError(GeneralResources.Auth_Text_InputUser);
                return;
            }

            // CheckAuthenticate pings through a second TaskMgrService instance, not the one
            // Authenticate configured.
            Authenticate();
            if (!CheckAuthenticate())
            {
                MessageHelper.ShowError(GeneralResources.Auth_Text_Failed);
                return;
            }

            // Credentials are stored only after a successful ping, so a failed attempt leaves the
            // saved values as they were.
            SaveConfig();

            Close();
        }

        private void Authenticate()
        {
            TaskMgrService service = new TaskMgrService();

            // The proxy is not kept. Only its channel sink properties are set, under the keys
            // "domain", "username" and "password".
            ChannelServices.GetChannelSinkProperties(service)["domain"] = Domain;
            ChannelServices.GetChannelSinkProperties(service)["username"] = UserName;
            ChannelServices.GetChannelSinkProperties(service)["password"] = Password;
        }

        /// <summary>
        /// Only the two authentication exception types map to false. Any other exception from
        /// PingService reaches the caller.
        /// </summary>
        public static bool CheckAuthenticate()
        {
            try
            {
                TaskMgrService service = new TaskMgrService();
                service.PingService();
            }
            catch (System.Security.Authentication.InvalidCredentialException ex)
            {
                LogManager.Logger.Debug("Ping service failed", ex);
                return false;
            }
            catch (System.Security.Authentication.AuthenticationException ex)
            {
                LogManager.Logger.Debug("Ping service failed", ex);
                return false;
            }
            return true;
        }

        private string ServerName
        {
            get
            {
                // Parsed once and then cached. The XmlResolver is set to null so no external
                // resources are resolved while loading.
                if (serverName == null)
                {
                    string filePath = Utility.ConfigurationFolder + "BELTARIA.Agent.Console.Remoting.config";
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(filePath);
                    XmlNode node = doc.SelectSingleNode("//configuration/system.runtime.remoting/application/client/wellknown");
                    XmlNode attr = node.Attributes["url"];
                    string url = attr.Value;
                    Regex regex = new Regex(@"(?<=([\w\W]+)://)([\w\W]+)(?=:)");
                    serverName = regex.Match(url).Value;
                }
                return serverName;
            }
        }

        /// <summary>
        /// Removes the domain part: "alice@corp" and "corp\alice" both give "alice". '@' is tested
        /// first, so "corp\alice@x" gives "corp\alice".
        /// </summary>
        private string UserName
        {
            get
            {
                string userName = txtUserName.Text.Trim();
                if (userName.IndexOf('@') >= 0)
                {
                    return userName.Substring(0, userName.IndexOf('@'));
                }
                if (userName.IndexOf('\\') >= 0)
                {
                    return userName.Substring(userName.IndexOf('\\') + 1);
                }
                return userName;
            }
            set
            {
                txtUserName.Text = value;
            }
        }
        private string Password
        {
            get
            {
                return txtPassword.Text;
            }
            set
            {
                txtPassword.Text = value;
            }
        }
        /// <summary>
        /// The counterpart of UserName: "alice@corp" and "corp\alice" give "corp", and a bare
        /// "alice" falls back to the server name.
        /// </summary>
        private string Domain
        {
            get
            {
                string userName = txtUserName.Text.Trim();
                if (userName.IndexOf('@') >= 0)
                {
                    return userName.Substring(userName.IndexOf('@') + 1);
                }
                if (userName.IndexOf('\\') >= 0)
                {
                    return userName.Substring(0, userName.IndexOf('\\'));
                }
                return ServerName;
            }
        }

        private void LoadConfig()
        {
            try
            {
                Configuration config = AuthenticationConfig;
                string domain = SymmetricCryptographer.Decrypt(config.AppSettings.Settings["Domain"].Value);
                string userName = SymmetricCryptographer.Decrypt(config.AppSettings.Settings["UserName"].Value);
                UserName = domain + @"\" + userName;
                Password = SymmetricCryptographer.Decrypt(config.AppSettings.Settings["Password"].Value);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Load authentication configuration failed", ex);
            }
        }
        /// <summary>
        /// Each value is encrypted and assigned only when the stored ciphertext differs, then the
        /// file is saved in Modified mode. The three keys must already exist. A missing one throws,
        /// and the whole save is logged as a failure.
        /// </summary>
        private void SaveConfig()
        {
            try
            {
                Configuration config = AuthenticationConfig;

                string domain = SymmetricCryptographer.Encrypt(Domain);
                if (config.AppSettings.Settings["Domain"].Value != domain)
                {
                    config.AppSettings.Settings["Domain"].Value = domain;
                }
                string userName = SymmetricCryptographer.Encrypt(UserName);
                if (config.AppSettings.Settings["UserName"].Value != userName)
                {
                    config.AppSettings.Settings["UserName"].Value = userName;
                }
                string password = SymmetricCryptographer.Encrypt(Password);
                if (config.AppSettings.Settings["Password"].Value != password)
                {
                    config.AppSettings.Settings["Password"].Value = password;
                }
                config.Save(ConfigurationSaveMode.Modified);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Save authentication configuration failed", ex);
            }
        }
    }
}
