namespace BELTARIA.Agent.Console.Controls.Config
{
    partial class GeneralControl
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralControl));
            this.txtProxyPort = new BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox();
            this.lblEmailRecipientsNote = new System.Windows.Forms.Label();
            this.lblProxyPort = new System.Windows.Forms.Label();
            this.txtProxyAddress = new System.Windows.Forms.TextBox();
            this.txtRecipients = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox();
            this.lblProxyAddress = new System.Windows.Forms.Label();
            this.lblEmailRecipients = new System.Windows.Forms.Label();
            this.cbxLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.chkProxy = new System.Windows.Forms.CheckBox();
            this.chkNotification = new System.Windows.Forms.CheckBox();
            this.txtProxyPassword = new System.Windows.Forms.MaskedTextBox();
            this.txtProxyUserName = new System.Windows.Forms.TextBox();
            this.lblProxyPassword = new System.Windows.Forms.Label();
            this.lblProxyUserName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // txtProxyPort
            // 
            this.txtProxyPort.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtProxyPort.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtProxyPort.GeneralErrorMessage = "Proxy port must be an integer.";
            resources.ApplyResources(this.txtProxyPort, "txtProxyPort");
            this.txtProxyPort.MaximumValue = 65535;
            this.txtProxyPort.MinimumValue = 1;
            this.txtProxyPort.Name = "txtProxyPort";
            this.txtProxyPort.ValidateEnabled = true;
            this.txtProxyPort.Value = 8080;
            this.txtProxyPort.ValueOutOfRangeErrorMessage = "Proxy port must be between {0} and {1}.";
            // 
            // lblEmailRecipientsNote
            // 
            resources.ApplyResources(this.lblEmailRecipientsNote, "lblEmailRecipientsNote");
            this.lblEmailRecipientsNote.Name = "lblEmailRecipientsNote";
            // 
            // lblProxyPort
            // 
            resources.ApplyResources(this.lblProxyPort, "lblProxyPort");
            this.lblProxyPort.Name = "lblProxyPort";
            // 
            // txtProxyAddress
            // 
            this.txtProxyAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtProxyAddress, "txtProxyAddress");
            this.txtProxyAddress.Name = "txtProxyAddress";
            // 
            // txtRecipients
            // 
            this.txtRecipients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRecipients.GeneralErrorMessage = "Invalid recipients email format.";
            resources.ApplyResources(this.txtRecipients, "txtRecipients");
            this.txtRecipients.Name = "txtRecipients";
            this.txtRecipients.RegularExpression = "(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;\\s*)*(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;?\\s*)";
            this.txtRecipients.ValidateEnabled = true;
            // 
            // lblProxyAddress
            // 
            resources.ApplyResources(this.lblProxyAddress, "lblProxyAddress");
            this.lblProxyAddress.Name = "lblProxyAddress";
            // 
            // lblEmailRecipients
            // 
            resources.ApplyResources(this.lblEmailRecipients, "lblEmailRecipients");
            this.lblEmailRecipients.Name = "lblEmailRecipients";
            // 
            // cbxLanguage
            // 
            this.cbxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxLanguage.FormattingEnabled = true;
            this.cbxLanguage.Items.AddRange(new object[] {
            resources.GetString("cbxLanguage.Items")});
            resources.ApplyResources(this.cbxLanguage, "cbxLanguage");
            this.cbxLanguage.Name = "cbxLanguage";
            // 
            // lblLanguage
            // 
            resources.ApplyResources(this.lblLanguage, "lblLanguage");
            this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
            this.lblLanguage.Name = "lblLanguage";
            // 
            // chkProxy
            // 
            resources.ApplyResources(this.chkProxy, "chkProxy");
            this.chkProxy.BackColor = System.Drawing.Color.Transparent;
            this.chkProxy.Name = "chkProxy";
            this.chkProxy.UseVisualStyleBackColor = false;
            this.chkProxy.CheckedChanged += new System.EventHandler(this.chkProxy_CheckedChanged);
            // 
            // chkNotification
            // 
            resources.ApplyResources(this.chkNotification, "chkNotification");
            this.chkNotification.BackColor = System.Drawing.Color.Transparent;
            this.chkNotification.Name = "chkNotification";
            this.chkNotification.UseVisualStyleBackColor = false;
            this.chkNotification.CheckedChanged += new System.EventHandler(this.chkNotification_CheckedChanged);
            // 
            // txtProxyPassword
            // 
            this.txtProxyPassword.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtProxyPassword, "txtProxyPassword");
            this.txtProxyPassword.Name = "txtProxyPassword";
            this.txtProxyPassword.PasswordChar = '*';
            // 
            // txtProxyUserName
            // 
            this.txtProxyUserName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtProxyUserName, "txtProxyUserName");
            this.txtProxyUserName.Name = "txtProxyUserName";
            // 
            // lblProxyPassword
            // 
            resources.ApplyResources(this.lblProxyPassword, "lblProxyPassword");
            this.lblProxyPassword.Name = "lblProxyPassword";
            // 
            // lblProxyUserName
            // 
            resources.ApplyResources(this.lblProxyUserName, "lblProxyUserName");
            this.lblProxyUserName.Name = "lblProxyUserName";
            // 
            // GeneralControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.txtProxyPassword);
            this.Controls.Add(this.txtProxyUserName);
            this.Controls.Add(this.lblProxyPassword);
            this.Controls.Add(this.lblProxyUserName);
            this.Controls.Add(this.txtProxyPort);
            this.Controls.Add(this.lblEmailRecipientsNote);
            this.Controls.Add(this.lblProxyPort);
            this.Controls.Add(this.txtProxyAddress);
            this.Controls.Add(this.txtRecipients);
            this.Controls.Add(this.lblProxyAddress);
            this.Controls.Add(this.lblEmailRecipients);
            this.Controls.Add(this.cbxLanguage);
            this.Controls.Add(this.lblLanguage);
            this.Controls.Add(this.chkProxy);
            this.Controls.Add(this.chkNotification);
            this.Name = "GeneralControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BELTARIA.Agent.Console.Controls.Basic.BELTARIANumberTextBox txtProxyPort;
        private System.Windows.Forms.Label lblEmailRecipientsNote;
        private System.Windows.Forms.Label lblProxyPort;
        private System.Windows.Forms.TextBox txtProxyAddress;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox txtRecipients;
        private System.Windows.Forms.Label lblProxyAddress;
        private System.Windows.Forms.Label lblEmailRecipients;
        private System.Windows.Forms.ComboBox cbxLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.CheckBox chkProxy;
        private System.Windows.Forms.CheckBox chkNotification;
        private System.Windows.Forms.MaskedTextBox txtProxyPassword;
        private System.Windows.Forms.TextBox txtProxyUserName;
        private System.Windows.Forms.Label lblProxyPassword;
        private System.Windows.Forms.Label lblProxyUserName;
    }
}
