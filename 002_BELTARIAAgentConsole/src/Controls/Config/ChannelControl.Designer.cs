using System;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Controls.Config
{
    partial class ChannelControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChannelControl));
            this.txtRecipients = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox();
            this.txtBackendUserName = new System.Windows.Forms.TextBox();
            this.txtBackendPassword = new System.Windows.Forms.TextBox();
            this.txtSMTPPassword = new System.Windows.Forms.MaskedTextBox();
            this.lblSapPassword = new System.Windows.Forms.Label();
            this.lblEmailRecipientsNote = new System.Windows.Forms.Label();
            this.lblResultDirectory = new System.Windows.Forms.Label();
            this.lblEmailRecipients = new System.Windows.Forms.Label();
            this.lblSapUser = new System.Windows.Forms.Label();
            this.lblAgentMail = new System.Windows.Forms.Label();
            this.btnTestBackendConnection = new System.Windows.Forms.Button();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.lblSmtpPassword = new System.Windows.Forms.Label();
            this.ckDirectory = new System.Windows.Forms.CheckBox();
            this.lblSmtpUserName = new System.Windows.Forms.Label();
            this.txtAgentEmail = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox();
            this.txtResultFolder = new System.Windows.Forms.TextBox();
            this.txtSMTPUser = new System.Windows.Forms.TextBox();
            this.txtSMTPPort = new BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox();
            this.ckSAP = new System.Windows.Forms.CheckBox();
            this.ckEmail = new System.Windows.Forms.CheckBox();
            this.txtSMTPServer = new System.Windows.Forms.TextBox();
            this.lblSmtpPort = new System.Windows.Forms.Label();
            this.lblSmtpServer = new System.Windows.Forms.Label();
            this.lblMaxDirectoryDize = new System.Windows.Forms.Label();
            this.txtDirectoryMaxSize = new BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtAttachmentMaxSize = new BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox();
            this.lblMaxAttachmentSize = new System.Windows.Forms.Label();
            this.lblEmailDesc = new System.Windows.Forms.Label();
            this.lblSAPDesc = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtRecipients
            // 
            resources.ApplyResources(this.txtRecipients, "txtRecipients");
            this.txtRecipients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRecipients.GeneralErrorMessage = "Invalid recipients email format.";
            this.txtRecipients.Name = "txtRecipients";
            this.txtRecipients.RegularExpression = "(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;\\s*)*(\\b[\\w\\._%$+-]+@[\\w\\.-]+" +
                "\\.[A-Za-z]{2,4}\\b\\s*;?\\s*)";
            this.txtRecipients.ValidateEnabled = true;
            // 
            // txtBackendUserName
            // 
            resources.ApplyResources(this.txtBackendUserName, "txtBackendUserName");
            this.txtBackendUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackendUserName.Name = "txtBackendUserName";
            // 
            // txtBackendPassword
            // 
            resources.ApplyResources(this.txtBackendPassword, "txtBackendPassword");
            this.txtBackendPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBackendPassword.Name = "txtBackendPassword";
            // 
            // txtSMTPPassword
            // 
            resources.ApplyResources(this.txtSMTPPassword, "txtSMTPPassword");
            this.txtSMTPPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSMTPPassword.Name = "txtSMTPPassword";
            this.txtSMTPPassword.PasswordChar = '*';
            // 
            // lblSapPassword
            // 
            resources.ApplyResources(this.lblSapPassword, "lblSapPassword");
            this.lblSapPassword.Name = "lblSapPassword";
            // 
            // lblEmailRecipientsNote
            // 
            resources.ApplyResources(this.lblEmailRecipientsNote, "lblEmailRecipientsNote");
            this.lblEmailRecipientsNote.Name = "lblEmailRecipientsNote";
            // 
            // lblResultDirectory
            // 
            resources.ApplyResources(this.lblResultDirectory, "lblResultDirectory");
            this.lblResultDirectory.Name = "lblResultDirectory";
            // 
            // lblEmailRecipients
            // 
            resources.ApplyResources(this.lblEmailRecipients, "lblEmailRecipients");
            this.lblEmailRecipients.Name = "lblEmailRecipients";
            // 
            // lblSapUser
            // 
            resources.ApplyResources(this.lblSapUser, "lblSapUser");
            this.lblSapUser.Name = "lblSapUser";
            // 
            // lblAgentMail
            // 
            resources.ApplyResources(this.lblAgentMail, "lblAgentMail");
            this.lblAgentMail.Name = "lblAgentMail";
            // 
            // btnTestBackendConnection
            // 
            resources.ApplyResources(this.btnTestBackendConnection, "btnTestBackendConnection");
            this.btnTestBackendConnection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(136)))));
            this.btnTestBackendConnection.Name = "btnTestBackendConnection";
            this.btnTestBackendConnection.UseVisualStyleBackColor = false;
            this.btnTestBackendConnection.Click += new System.EventHandler(this.btnTestBackendConnection_Click);
            // 
            // btnBrowse
            // 
            resources.ApplyResources(this.btnBrowse, "btnBrowse");
            this.btnBrowse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(253)))), ((int)(((byte)(236)))), ((int)(((byte)(136)))));
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // lblSmtpPassword
            // 
            resources.ApplyResources(this.lblSmtpPassword, "lblSmtpPassword");
            this.lblSmtpPassword.Name = "lblSmtpPassword";
            // 
            // ckDirectory
            // 
            resources.ApplyResources(this.ckDirectory, "ckDirectory");
            this.ckDirectory.BackColor = System.Drawing.Color.Transparent;
            this.ckDirectory.Checked = true;
            this.ckDirectory.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckDirectory.Name = "ckDirectory";
            this.ckDirectory.UseVisualStyleBackColor = false;
            this.ckDirectory.CheckedChanged += new System.EventHandler(this.ckDirectory_CheckedChanged);
            // 
            // lblSmtpUserName
            // 
            resources.ApplyResources(this.lblSmtpUserName, "lblSmtpUserName");
            this.lblSmtpUserName.Name = "lblSmtpUserName";
            // 
            // txtAgentEmail
            // 
            resources.ApplyResources(this.txtAgentEmail, "txtAgentEmail");
            this.txtAgentEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAgentEmail.GeneralErrorMessage = "Invalid EWA agent email format.";
            this.txtAgentEmail.Name = "txtAgentEmail";
            this.txtAgentEmail.RegularExpression = "\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b";
            this.txtAgentEmail.ValidateEnabled = true;
            // 
            // txtResultFolder
            // 
            resources.ApplyResources(this.txtResultFolder, "txtResultFolder");
            this.txtResultFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtResultFolder.Name = "txtResultFolder";
            this.txtResultFolder.ReadOnly = true;
            // 
            // txtSMTPUser
            // 
            resources.ApplyResources(this.txtSMTPUser, "txtSMTPUser");
            this.txtSMTPUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSMTPUser.Name = "txtSMTPUser";
            // 
            // txtSMTPPort
            // 
            resources.ApplyResources(this.txtSMTPPort, "txtSMTPPort");
            this.txtSMTPPort.BackColor = System.Drawing.SystemColors.Window;
            this.txtSMTPPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSMTPPort.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtSMTPPort.GeneralErrorMessage = "SMTP port must be an integer.";
            this.txtSMTPPort.MaximumValue = 65535;
            this.txtSMTPPort.MinimumValue = 1;
            this.txtSMTPPort.Name = "txtSMTPPort";
            this.txtSMTPPort.ValidateEnabled = true;
            this.txtSMTPPort.Value = 0;
            this.txtSMTPPort.ValueOutOfRangeErrorMessage = "SMTP port must be between {0} and {1}.";
            // 
            // ckSAP
            // 
            resources.ApplyResources(this.ckSAP, "ckSAP");
            this.ckSAP.BackColor = System.Drawing.Color.Transparent;
            this.ckSAP.Checked = true;
            this.ckSAP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckSAP.Name = "ckSAP";
            this.ckSAP.UseVisualStyleBackColor = false;
            this.ckSAP.CheckedChanged += new System.EventHandler(this.ckSAP_CheckedChanged);
            // 
            // ckEmail
            // 
            resources.ApplyResources(this.ckEmail, "ckEmail");
            this.ckEmail.BackColor = System.Drawing.Color.Transparent;
            this.ckEmail.Checked = true;
            this.ckEmail.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckEmail.Name = "ckEmail";
            this.ckEmail.UseVisualStyleBackColor = false;
            this.ckEmail.CheckedChanged += new System.EventHandler(this.ckEmail_CheckedChanged);
            // 
            // txtSMTPServer
            // 
            resources.ApplyResources(this.txtSMTPServer, "txtSMTPServer");
            this.txtSMTPServer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSMTPServer.Name = "txtSMTPServer";
            // 
            // lblSmtpPort
            // 
            resources.ApplyResources(this.lblSmtpPort, "lblSmtpPort");
            this.lblSmtpPort.Name = "lblSmtpPort";
            // 
            // lblSmtpServer
            // 
            resources.ApplyResources(this.lblSmtpServer, "lblSmtpServer");
            this.lblSmtpServer.Name = "lblSmtpServer";
            // 
            // lblMaxDirectoryDize
            // 
            resources.ApplyResources(this.lblMaxDirectoryDize, "lblMaxDirectoryDize");
            this.lblMaxDirectoryDize.Name = "lblMaxDirectoryDize";
            // 
            // txtDirectoryMaxSize
            // 
            resources.ApplyResources(this.txtDirectoryMaxSize, "txtDirectoryMaxSize");
            this.txtDirectoryMaxSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDirectoryMaxSize.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtDirectoryMaxSize.GeneralErrorMessage = "Maximum directory size must be an integer.";
            this.txtDirectoryMaxSize.MaximumValue = 1024;
            this.txtDirectoryMaxSize.MinimumValue = 20;
            this.txtDirectoryMaxSize.Name = "txtDirectoryMaxSize";
            this.txtDirectoryMaxSize.ValidateEnabled = true;
            this.txtDirectoryMaxSize.Value = 0;
            this.txtDirectoryMaxSize.ValueOutOfRangeErrorMessage = "Maximum directory size must be between {0} and {1}.";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtAttachmentMaxSize
            // 
            resources.ApplyResources(this.txtAttachmentMaxSize, "txtAttachmentMaxSize");
            this.txtAttachmentMaxSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtAttachmentMaxSize.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtAttachmentMaxSize.GeneralErrorMessage = "Maximum email attachment size must be a integer.";
            this.txtAttachmentMaxSize.MaximumValue = 100;
            this.txtAttachmentMaxSize.MinimumValue = 0;
            this.txtAttachmentMaxSize.Name = "txtAttachmentMaxSize";
            this.txtAttachmentMaxSize.ValidateEnabled = true;
            this.txtAttachmentMaxSize.Value = 0;
            this.txtAttachmentMaxSize.ValueOutOfRangeErrorMessage = "Maximum email attachment size must be between {0} and {1}.";
            // 
            // lblMaxAttachmentSize
            // 
            resources.ApplyResources(this.lblMaxAttachmentSize, "lblMaxAttachmentSize");
            this.lblMaxAttachmentSize.Name = "lblMaxAttachmentSize";
            // 
            // lblEmailDesc
            // 
            resources.ApplyResources(this.lblEmailDesc, "lblEmailDesc");
            this.lblEmailDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailDesc.Name = "lblEmailDesc";
            // 
            // lblSAPDesc
            // 
            resources.ApplyResources(this.lblSAPDesc, "lblSAPDesc");
            this.lblSAPDesc.BackColor = System.Drawing.Color.Transparent;
            this.lblSAPDesc.Name = "lblSAPDesc";
            // 
            // ChannelControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblSAPDesc);
            this.Controls.Add(this.lblEmailDesc);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtAttachmentMaxSize);
            this.Controls.Add(this.lblMaxAttachmentSize);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtDirectoryMaxSize);
            this.Controls.Add(this.lblMaxDirectoryDize);
            this.Controls.Add(this.txtRecipients);
            this.Controls.Add(this.txtBackendUserName);
            this.Controls.Add(this.txtBackendPassword);
            this.Controls.Add(this.txtSMTPPassword);
            this.Controls.Add(this.lblSapPassword);
            this.Controls.Add(this.lblEmailRecipientsNote);
            this.Controls.Add(this.lblResultDirectory);
            this.Controls.Add(this.lblEmailRecipients);
            this.Controls.Add(this.lblSapUser);
            this.Controls.Add(this.lblAgentMail);
            this.Controls.Add(this.btnTestBackendConnection);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.lblSmtpPassword);
            this.Controls.Add(this.ckDirectory);
            this.Controls.Add(this.lblSmtpUserName);
            this.Controls.Add(this.txtAgentEmail);
            this.Controls.Add(this.txtResultFolder);
            this.Controls.Add(this.txtSMTPUser);
            this.Controls.Add(this.txtSMTPPort);
            this.Controls.Add(this.ckSAP);
            this.Controls.Add(this.ckEmail);
            this.Controls.Add(this.txtSMTPServer);
            this.Controls.Add(this.lblSmtpPort);
            this.Controls.Add(this.lblSmtpServer);
            this.Name = "ChannelControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox txtRecipients;
        private TextBox txtBackendUserName;
        private TextBox txtBackendPassword;
        private MaskedTextBox txtSMTPPassword;
        private Label lblSapPassword;
        private Label lblEmailRecipientsNote;
        private Label lblResultDirectory;
        private Label lblEmailRecipients;
        private Label lblSapUser;
        private Label lblAgentMail;
        private Button btnTestBackendConnection;
        private Button btnBrowse;
        private Label lblSmtpPassword;
        private CheckBox ckDirectory;
        private Label lblSmtpUserName;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox txtAgentEmail;
        private TextBox txtResultFolder;
        private TextBox txtSMTPUser;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox txtSMTPPort;
        private CheckBox ckSAP;
        private CheckBox ckEmail;
        private TextBox txtSMTPServer;
        private Label lblSmtpPort;
        private Label lblSmtpServer;
        private Label lblMaxDirectoryDize;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox txtDirectoryMaxSize;
        private Label label2;
        private Label label3;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox txtAttachmentMaxSize;
        private Label lblMaxAttachmentSize;
        private Label lblEmailDesc;
        private Label lblSAPDesc;
    }
}
