/*
 * Lets the user edit settings for three output channels (a result directory, email over SMTP and
 * the SAP/EWA backend), all held in one ChannelConfig taken from the first entry of
 * configurationList. DataToControl copies that object into the controls, and ControlToData writes
 * the control values back into the same object. IsValid checks the directory size against free
 * space on the server, then runs each validating text box. IsDirty compares the controls with the
 * first entry of originConfigurationList. Each channel check box turns its own inputs on or off,
 * and the test button pings the backend through taskService.
 */
using System;
using System.Windows.Forms;

using BELTARIA.Agent.Console.Utilities;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console.Controls.Config
{
    /// <summary>
    /// A user control used to configure the global configuration information for channel 
    /// </summary>
    public partial class ChannelControl : BasicConfigControl
    {
        #region events 

        /// <summary>
        /// Handle the check changed event of the channel directory
        /// Enable or disable the controls relative to the directory channel
        /// </summary>
        /// <param name="sender">the object which sends the message</param>
        /// <param name="e">arguments</param>
        private void ckDirectory_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = ckDirectory.Checked;

            // The result folder box is read-only, so Browse is the only way to change the path;
            // disabling Browse freezes the path while the directory channel is off.
            btnBrowse.Enabled = isChecked;
            txtDirectoryMaxSize.Enabled = isChecked;
        }

        /// <summary>
        /// Handle the check changed event of the channel email
        /// Enable or disable the controls relative to the email channel
        /// </summary>
        /// <param name="sender">the object which sends the message</param>
        /// <param name="e">arguments</param>
        private void ckEmail_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = ckEmail.Checked;

            // Only the input boxes are toggled. The email labels stay enabled whatever the check
            // box state.
            txtSMTPServer.Enabled  = isChecked;
            txtSMTPPort.Enabled    = isChecked;
            txtSMTPUser.Enabled    = isChecked;
            txtSMTPPassword.Enabled = isChecked;
            txtAgentEmail.Enabled  = isChecked; 
            txtRecipients.Enabled  = isChecked; 
            txtAttachmentMaxSize.Enabled = isChecked;
        }

        /// <summary>
        /// Handle the check changed event of the channel SAP
        /// Enable or disable the controls relative to the SAP channel
        /// </summary>
        /// <param name="sender">the object which sends the message</param>
        /// <param name="e">arguments</param>
        private void ckSAP_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = ckSAP.Checked;

            // The test button is disabled along with the credentials, so a test can only run while
            // the SAP channel is checked.
            txtBackendUserName.Enabled = isChecked;
            txtBackendPassword.Enabled = isChecked;
            btnTestBackendConnection.Enabled = isChecked;
        }

        /// <summary>
        /// Handle the click event of the button browse
        /// Display the folder browse form to let user select a directory
        /// </summary>
        /// <param name="sender">the object which sends the message</param>
        /// <param name="e">arguments</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FormFolderBrowser f = new FormFolderBrowser();
            f.IsOnDBServer = false; // Browse button clicked, so it is not on DB Server client

            // The path is replaced only when the dialog returns OK; cancelling keeps the previous
            // path.
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The selected path is used as it is, without normalization.
                txtResultFolder.Text = f.SelectedPath;
            }
        }

        /// <summary>
        /// Test connection to SAP channel 
        /// </summary>
        private void btnTestBackendConnection_Click(object sender, EventArgs e)
        {
            // The box labelled as the backend user name holds the S number, which is passed on as
            // sNumber.
            string sNumber = txtBackendUserName.Text;

            // Only the S number is used to connect to the EWA backend
            string userName = "";

            string password = txtBackendPassword.Text;
            // This stays false if the test throws, so an exception ends in the same error message
            // as a failed ping.
            bool connected = false;

            try
            {
                // TestSAPChannelConnection logs and rethrows. The exception is logged again here
                // and not propagated further, so the click handler never throws.
                connected = TestSAPChannelConnection(sNumber, userName, password);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Test connection to SAP channel failed", ex);
            }

            if (connected)
                MessageHelper.ShowInformation(GeneralResources.Config_Info_SapConnectSuccess);
            else
                MessageHelper.ShowError(ResourceHelper.Instance.FormatResourceString(GeneralResources.Config_Error_ConnectToSAPFailed));
        }

        /// <summary>
        /// Returns the result of PingBackend and logs each outcome. PingBackend takes userName,
        /// password and then sNumber, which is a different order from this method's own parameters.
        /// Exceptions are logged and rethrown to the caller.
        /// </summary>
        private bool TestSAPChannelConnection(string sNumber, string userName, string password)
        {
            try
            {
                if (taskService.PingBackend(userName, password , sNumber))
                {
                    LogManager.Logger.Info("Ping EWA backend successfully. ");
                    return true;
                }
                else
                {
                    LogManager.Logger.Info("Ping EWA backend failed. ");
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Exception happened when ping EWA backend server", ex);

                // A bare throw keeps the original stack trace for the caller's log entry.
                throw;
            }
        }

        #endregion     

        #region implement the base class


        /// <summary>
        /// Load control resource values from resource dictionary file.
        /// We can add some control initialition logic here.
        /// </summary>
        /// <param name="e">arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first. The texts set by the designer, including the hard-coded
            // English validation messages, are then replaced by GeneralResources strings, so the
            // designer messages are shown only before load.
            base.OnLoad(e);

            ckDirectory.Text = GeneralResources.Channel_Directory;
            lblResultDirectory.Text = GeneralResources.Channel_Lable_DirectoryPath;
            lblMaxDirectoryDize.Text = GeneralResources.Channel_Lable_DirectoryMaxSize;
            btnBrowse.Text = GeneralResources.Button_Browse;

            ckEmail.Text = GeneralResources.Channel_Email;
            lblEmailDesc.Text = GeneralResources.Channel_Label_EmailNote;
            lblSmtpServer.Text = GeneralResources.Channel_Label_SmtpServer;
            lblSmtpPort.Text = GeneralResources.Channel_Label_SmtpPort;
            lblSmtpUserName.Text = GeneralResources.Channel_Label_SmtpUserName;
            lblSmtpPassword.Text = GeneralResources.Channel_Label_SmtpPassword;
            lblAgentMail.Text = GeneralResources.Channel_Label_SmtpAgentEmail;
            lblEmailRecipients.Text = GeneralResources.Email_Recipients;
            lblEmailRecipientsNote.Text = GeneralResources.Email_RecipientsNote;
            lblMaxAttachmentSize.Text = GeneralResources.Channel_Label_MaxAttachSize;

            ckSAP.Text = GeneralResources.Channel_Sap;
            lblSAPDesc.Text = GeneralResources.Channel_Label_SapNote;
            lblSapUser.Text = GeneralResources.Channel_Label_SapUserName;
            lblSapPassword.Text = GeneralResources.Channel_Label_SapPassword;
            btnTestBackendConnection.Text = GeneralResources.Button_TestConnection;

            txtAgentEmail.GeneralErrorMessage = GeneralResources.Email_Error_InvalidFormat;

            txtSMTPPort.GeneralErrorMessage = GeneralResources.Val_Error_SmtpPort;
            txtSMTPPort.ValueOutOfRangeErrorMessage = GeneralResources.Val_Error_SmtpPortRange;

            txtDirectoryMaxSize.GeneralErrorMessage = GeneralResources.Val_Error_DirSize;
            txtDirectoryMaxSize.ValueOutOfRangeErrorMessage = GeneralResources.Val_Error_DirSizeRange;

            txtAttachmentMaxSize.GeneralErrorMessage = GeneralResources.Val_Error_EmailSize;
            txtAttachmentMaxSize.ValueOutOfRangeErrorMessage = GeneralResources.Val_Error_EmailSizeRange;      

            // The recipients box and the agent email box both show the same format error message.
            txtRecipients.GeneralErrorMessage  = GeneralResources.Email_Error_InvalidFormat;
        }

        /// <summary>
        /// Fill the controls with the configuration information
        /// </summary>
        protected override void DataToControl()
        {
            // With a null or empty list the controls keep their designer defaults: all three
            // channels checked and the number boxes at 0.
            if (this.configurationList == null || this.configurationList.Count < 1)
                return;

            // The first entry must be a ChannelConfig. Otherwise the as-cast gives null and the
            // first member access below throws.
            ChannelConfig config = this.configurationList[0] as ChannelConfig;

            // Assigning Checked raises CheckedChanged only when the value actually changes. The
            // explicit Enabled assignments below set the input boxes either way.
            ckDirectory.Checked  = config.DirectoryChannel.Enabled;
            txtResultFolder.Text = config.DirectoryChannel.OutputPath;
            txtDirectoryMaxSize.Value = config.DirectoryChannel.MaximumSize;

            ckEmail.Checked    = config.EmailChannel.Enabled;
            txtSMTPServer.Text = config.EmailChannel.SmtpServer;
            txtSMTPPort.Value  = config.EmailChannel.SmtpPort;
            txtSMTPUser.Text   = config.EmailChannel.SmtpUserName;
            txtSMTPPassword.Text = config.EmailChannel.SmtpPassword;
            txtAgentEmail.Text = config.EmailChannel.AgentEmail;
            // The recipient list becomes one string here; ControlToData splits it back with
            // ParseStringList.
            txtRecipients.Text = Common.Utilities.StringUtility.MergeStringList(config.EmailChannel.Recipients);
            txtAttachmentMaxSize.Value = config.EmailChannel.MaxAttachmentSize;

            ckSAP.Checked      = config.SapChannel.Enabled;
            txtBackendUserName.Text = config.SapChannel.S_Number;
            txtBackendPassword.Text = config.SapChannel.Password;

            txtDirectoryMaxSize.Enabled  = config.DirectoryChannel.Enabled;

            txtSMTPServer.Enabled        = config.EmailChannel.Enabled;
            txtSMTPPort.Enabled          = config.EmailChannel.Enabled;
            txtSMTPUser.Enabled          = config.EmailChannel.Enabled;
            txtSMTPPassword.Enabled      = config.EmailChannel.Enabled;
            txtAgentEmail.Enabled        = config.EmailChannel.Enabled;
            txtRecipients.Enabled        = config.EmailChannel.Enabled;
            txtAttachmentMaxSize.Enabled = config.EmailChannel.Enabled;

            txtBackendUserName.Enabled   = config.SapChannel.Enabled;
            txtBackendPassword.Enabled   = config.SapChannel.Enabled;
        }

        /// <summary>
        /// There is no empty-list guard here, so this needs a populated configurationList. The
        /// values are written into the same object that DataToControl read.
        /// </summary>
        protected override void ControlToData()
        {
            ChannelConfig config = this.configurationList[0] as ChannelConfig;

            config.DirectoryChannel.Enabled     = ckDirectory.Checked;
            // The path and the other text values are stored as typed. Only the S number is
            // trimmed.
            config.DirectoryChannel.OutputPath  = txtResultFolder.Text;
            config.DirectoryChannel.MaximumSize = txtDirectoryMaxSize.Value;

            config.EmailChannel.Enabled        = ckEmail.Checked;
            config.EmailChannel.SmtpServer     = txtSMTPServer.Text;
            config.EmailChannel.SmtpPort       = txtSMTPPort.Value;
            config.EmailChannel.SmtpUserName   = txtSMTPUser.Text;
            config.EmailChannel.SmtpPassword   = txtSMTPPassword.Text;
            config.EmailChannel.AgentEmail     = txtAgentEmail.Text;
            config.EmailChannel.Recipients     = Common.Utilities.StringUtility.ParseStringList(txtRecipients.Text);
            config.EmailChannel.MaxAttachmentSize = txtAttachmentMaxSize.Value;

            config.SapChannel.Enabled    = ckSAP.Checked;
            // Trimming means " S1 " is stored as "S1". IsDirty compares the untrimmed text, so
            // such input still counts as a change until it is reloaded.
            config.SapChannel.S_Number   = txtBackendUserName.Text.Trim();
            config.SapChannel.Password   = txtBackendPassword.Text;
        }

        /// <summary>
        /// Check whether the information is valid
        /// </summary>
        /// <returns>true if it is valid or false</returns>
        public override bool IsValid()
        {
            // The drive is the first character of the path: "D:\Results" gives "D". If the size
            // entered is larger than the free space reported for that drive, the error shows the
            // free-space figure and focus moves to the size box.
            if (ckDirectory.Checked && !string.IsNullOrEmpty(txtResultFolder.Text))
            {
                // Check the maximum directory size against the free space on the server.
                string sPartion = txtResultFolder.Text.Substring(0, 1);
                long sFreeSpace = taskService.GetFreeSpaceOnServer(sPartion);

                if (txtDirectoryMaxSize.Value > sFreeSpace)
                {
                    MessageHelper.ShowError(string.Format(GeneralResources.Config_Error_DirectoryOverSize, sFreeSpace));
                    txtDirectoryMaxSize.SelectAll();
                    txtDirectoryMaxSize.Focus();
                    return false;
                }
            }

            // An empty agent email or recipient list on an enabled, editable box only shows a
            // warning and does not make validation fail.
            if ((txtAgentEmail.Enabled && !txtAgentEmail.ReadOnly && txtAgentEmail.Text == "")
                ||(txtRecipients.Enabled && !txtRecipients.ReadOnly && txtRecipients.Text == ""))
            {
                MessageHelper.ShowWarning(GeneralResources.Email_Warning_Empty);
            }

            // The && chain stops at the first box that fails, so this order decides which error
            // the user sees first.
            return txtDirectoryMaxSize.Validate() && txtSMTPPort.Validate() && txtAgentEmail.Validate()
                && txtRecipients.Validate() && txtAttachmentMaxSize.Validate();
        }

        /// <summary>
        /// Compares against originConfigurationList, not configurationList, so changes already
        /// written by ControlToData still count as dirty. Number boxes are compared by their
        /// displayed text against ToString of the stored number. Each section returns true at the
        /// first difference it finds.
        /// </summary>
        public override bool IsDirty()
        {
            ChannelConfig config = originConfigurationList[0] as ChannelConfig;

            //Directory
            if (config.DirectoryChannel.Enabled != ckDirectory.Checked)
                return true;

            if (!StringsAreEqual(txtResultFolder.Text, config.DirectoryChannel.OutputPath) ||
                !StringsAreEqual(txtDirectoryMaxSize.Text, config.DirectoryChannel.MaximumSize.ToString()))
                return true;

            //Email
            if (config.EmailChannel.Enabled != ckEmail.Checked)
                return true;

            if (!StringsAreEqual(txtSMTPServer.Text, config.EmailChannel.SmtpServer) ||
                !StringsAreEqual(txtSMTPPort.Text, config.EmailChannel.SmtpPort.ToString()) ||
                !StringsAreEqual(txtSMTPUser.Text, config.EmailChannel.SmtpUserName) ||
                !StringsAreEqual(txtSMTPPassword.Text, config.EmailChannel.SmtpPassword) ||
                !EmailUtility.EmailsAreEqual(txtAgentEmail.Text, config.EmailChannel.AgentEmail) ||
                !EmailUtility.EmailsAreEqual(Common.Utilities.StringUtility.MergeStringList(config.EmailChannel.Recipients), txtRecipients.Text) || 
                !StringsAreEqual(txtAttachmentMaxSize.Text, config.EmailChannel.MaxAttachmentSize.ToString()))
                return true;

            //Backend
            if (config.SapChannel.Enabled != ckSAP.Checked)
                return true;

            if (!StringsAreEqual(txtBackendUserName.Text, config.SapChannel.S_Number) ||
                !StringsAreEqual(txtBackendPassword.Text, config.SapChannel.Password))
                return true;

            // Reached only when every enabled flag and field matches the original.
            return false;
        }

        #endregion 

        /// <summary>
        /// Only builds the designer controls; no configuration is loaded until DataToControl runs.
        /// </summary>
        public ChannelControl()
        {
            InitializeComponent();
        }
    }
}
