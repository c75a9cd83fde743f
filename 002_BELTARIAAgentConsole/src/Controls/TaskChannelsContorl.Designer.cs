namespace BELTARIA.Agent.Console.Controls
{
    partial class TaskChannelsContorl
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskChannelsContorl));
            this.ckSapChannel = new System.Windows.Forms.CheckBox();
            this.txtRecipients = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox();
            this.lblRecipientsNote = new System.Windows.Forms.Label();
            this.lblCustomEmailRecipients = new System.Windows.Forms.Label();
            this.cmbEmailLevel = new System.Windows.Forms.ComboBox();
            this.ckEmailChannel = new System.Windows.Forms.CheckBox();
            this.lblSapNote = new System.Windows.Forms.Label();
            this.lblEmailNote = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // ckSapChannel
            // 
            resources.ApplyResources(this.ckSapChannel, "ckSapChannel");
            this.ckSapChannel.BackColor = System.Drawing.Color.Transparent;
            this.ckSapChannel.Name = "ckSapChannel";
            this.ckSapChannel.UseVisualStyleBackColor = false;
            // 
            // txtRecipients
            // 
            this.txtRecipients.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRecipients.GeneralErrorMessage = "Invalid recipients email format.";
            resources.ApplyResources(this.txtRecipients, "txtRecipients");
            this.txtRecipients.Name = "txtRecipients";
            this.txtRecipients.RegularExpression = "(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;\\s*)*" + "(\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b\\s*;?\\s*)";
            this.txtRecipients.ValidateEnabled = true;
            // 
            // lblRecipientsNote
            // 
            resources.ApplyResources(this.lblRecipientsNote, "lblRecipientsNote");
            this.lblRecipientsNote.BackColor = System.Drawing.Color.Transparent;
            this.lblRecipientsNote.Name = "lblRecipientsNote";
            // 
            // lblCustomEmailRecipients
            // 
            resources.ApplyResources(this.lblCustomEmailRecipients, "lblCustomEmailRecipients");
            this.lblCustomEmailRecipients.BackColor = System.Drawing.Color.Transparent;
            this.lblCustomEmailRecipients.Name = "lblCustomEmailRecipients";
            // 
            // cmbEmailLevel
            // 
            this.cmbEmailLevel.AllowDrop = true;
            this.cmbEmailLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmailLevel.FormattingEnabled = true;
            this.cmbEmailLevel.Items.AddRange(new object[] {
            resources.GetString("cmbEmailLevel.Items"),
            resources.GetString("cmbEmailLevel.Items1")});
            resources.ApplyResources(this.cmbEmailLevel, "cmbEmailLevel");
            this.cmbEmailLevel.Name = "cmbEmailLevel";
            this.cmbEmailLevel.SelectedIndexChanged += new System.EventHandler(this.cmbEmailLevel_SelectedIndexChanged);
            // 
            // ckEmailChannel
            // 
            resources.ApplyResources(this.ckEmailChannel, "ckEmailChannel");
            this.ckEmailChannel.BackColor = System.Drawing.Color.Transparent;
            this.ckEmailChannel.Name = "ckEmailChannel";
            this.ckEmailChannel.UseVisualStyleBackColor = false;
            this.ckEmailChannel.CheckedChanged += new System.EventHandler(this.chbEmailChannel_CheckedChanged);
            // 
            // lblSapNote
            // 
            resources.ApplyResources(this.lblSapNote, "lblSapNote");
            this.lblSapNote.BackColor = System.Drawing.Color.Transparent;
            this.lblSapNote.Name = "lblSapNote";
            // 
            // lblEmailNote
            // 
            resources.ApplyResources(this.lblEmailNote, "lblEmailNote");
            this.lblEmailNote.BackColor = System.Drawing.Color.Transparent;
            this.lblEmailNote.Name = "lblEmailNote";
            // 
            // TaskChannelsContorl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblEmailNote);
            this.Controls.Add(this.lblSapNote);
            this.Controls.Add(this.ckSapChannel);
            this.Controls.Add(this.txtRecipients);
            this.Controls.Add(this.lblRecipientsNote);
            this.Controls.Add(this.lblCustomEmailRecipients);
            this.Controls.Add(this.cmbEmailLevel);
            this.Controls.Add(this.ckEmailChannel);
            this.Name = "TaskChannelsContorl";
            this.Load += new System.EventHandler(this.TaskChannelsContorl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox ckSapChannel;
        private Basic.BELTARIARegexTextBox txtRecipients;
        private System.Windows.Forms.Label lblRecipientsNote;
        private System.Windows.Forms.Label lblCustomEmailRecipients;
        private System.Windows.Forms.ComboBox cmbEmailLevel;
        private System.Windows.Forms.CheckBox ckEmailChannel;
        private System.Windows.Forms.Label lblSapNote;
        private System.Windows.Forms.Label lblEmailNote;
    }
}
