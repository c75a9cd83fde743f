namespace BELTARIA.Agent.Console
{
    partial class FormTask
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTask));
            this.btnReject = new System.Windows.Forms.Button();
            this.btnRun = new System.Windows.Forms.Button();
            this.btnDeactivate = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnUninstall = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tabControl = new BELTARIA.Agent.Console.Controls.Basic.BELTARIATabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.lblStaticExclusive = new System.Windows.Forms.Label();
            this.lblExclusive = new System.Windows.Forms.Label();
            this.lblStaticExecutionMode = new System.Windows.Forms.Label();
            this.lblExecutionMode = new System.Windows.Forms.Label();
            this.pnlProgress = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblStaticDescription = new System.Windows.Forms.Label();
            this.lblStaticLastUpdate = new System.Windows.Forms.Label();
            this.lblStaticPublication = new System.Windows.Forms.Label();
            this.lblStaticVersion = new System.Windows.Forms.Label();
            this.lblStaticStatus = new System.Windows.Forms.Label();
            this.lblStaticCategory = new System.Windows.Forms.Label();
            this.lblStaticPriority = new System.Windows.Forms.Label();
            this.lblStaticGuid = new System.Windows.Forms.Label();
            this.lblDescription = new System.Windows.Forms.Label();
            this.lblLastUpdate = new System.Windows.Forms.Label();
            this.lblReleaseDate = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblStatus = new System.Windows.Forms.Label();
            this.lblType = new System.Windows.Forms.Label();
            this.lblPriority = new System.Windows.Forms.Label();
            this.lblTaskID = new System.Windows.Forms.Label();
            this.lblTaskName = new System.Windows.Forms.Label();
            this.lblStaticTaskName = new System.Windows.Forms.Label();
            this.rtfDocument = new System.Windows.Forms.RichTextBox();
            this.tabSchedule = new System.Windows.Forms.TabPage();
            this.scheduleControl = new BELTARIA.Agent.Console.Controls.ScheduleControl();
            this.tabConfig = new System.Windows.Forms.TabPage();
            this.parameterControl = new BELTARIA.Agent.Console.Controls.TaskParametersControl();
            this.tabCommunication = new System.Windows.Forms.TabPage();
            this.channelControl = new BELTARIA.Agent.Console.Controls.TaskChannelsContorl();
            this.btnApprove = new System.Windows.Forms.Button();
            this.colTaskID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label19 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.btnActivate = new System.Windows.Forms.Button();
            this.plTitle.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.pnlProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tabSchedule.SuspendLayout();
            this.tabConfig.SuspendLayout();
            this.tabCommunication.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            resources.ApplyResources(this.plTitle, "plTitle");
            // 
            // lblClose
            // 
            resources.ApplyResources(this.lblClose, "lblClose");
            // 
            // btnReject
            // 
            this.btnReject.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnReject.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnReject, "btnReject");
            this.btnReject.Name = "btnReject";
            this.btnReject.Tag = "TaskAction\\Reject";
            this.btnReject.UseVisualStyleBackColor = false;
            this.btnReject.Click += new System.EventHandler(this.buttonTaskActions_Click);
            // 
            // btnRun
            // 
            this.btnRun.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnRun.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnRun, "btnRun");
            this.btnRun.Name = "btnRun";
            this.btnRun.Tag = "TaskAction\\Execute";
            this.btnRun.UseVisualStyleBackColor = false;
            this.btnRun.Click += new System.EventHandler(this.buttonTaskActions_Click);
            // 
            // btnDeactivate
            // 
            this.btnDeactivate.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnDeactivate.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnDeactivate, "btnDeactivate");
            this.btnDeactivate.Name = "btnDeactivate";
            this.btnDeactivate.Tag = "TaskAction\\Deactivate";
            this.btnDeactivate.UseVisualStyleBackColor = false;
            this.btnDeactivate.Click += new System.EventHandler(this.buttonTaskActions_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnSave.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnUninstall
            // 
            this.btnUninstall.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnUninstall.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnUninstall, "btnUninstall");
            this.btnUninstall.Name = "btnUninstall";
            this.btnUninstall.Tag = "TaskAction\\Uninstall";
            this.btnUninstall.UseVisualStyleBackColor = false;
            this.btnUninstall.Click += new System.EventHandler(this.buttonTaskActions_Click);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tabControl
            // 
            this.tabControl.BorderColor = System.Drawing.Color.LightBlue;
            this.tabControl.Controls.Add(this.tabGeneral);
            this.tabControl.Controls.Add(this.tabSchedule);
            this.tabControl.Controls.Add(this.tabConfig);
            this.tabControl.Controls.Add(this.tabCommunication);
            this.tabControl.FocusedHeaderColor = System.Drawing.Color.Gold;
            resources.ApplyResources(this.tabControl, "tabControl");
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.SelectedPageHeaderColor = System.Drawing.Color.White;
            this.tabControl.SelectedTabHeaderIsBold = true;
            this.tabControl.SelectedTabHeaderIsUnderline = false;
            this.tabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.Color.White;
            this.tabGeneral.Controls.Add(this.lblStaticExclusive);
            this.tabGeneral.Controls.Add(this.lblExclusive);
            this.tabGeneral.Controls.Add(this.lblStaticExecutionMode);
            this.tabGeneral.Controls.Add(this.lblExecutionMode);
            this.tabGeneral.Controls.Add(this.pnlProgress);
            this.tabGeneral.Controls.Add(this.lblStaticDescription);
            this.tabGeneral.Controls.Add(this.lblStaticLastUpdate);
            this.tabGeneral.Controls.Add(this.lblStaticPublication);
            this.tabGeneral.Controls.Add(this.lblStaticVersion);
            this.tabGeneral.Controls.Add(this.lblStaticStatus);
            this.tabGeneral.Controls.Add(this.lblStaticCategory);
            this.tabGeneral.Controls.Add(this.lblStaticPriority);
            this.tabGeneral.Controls.Add(this.lblStaticGuid);
            this.tabGeneral.Controls.Add(this.lblDescription);
            this.tabGeneral.Controls.Add(this.lblLastUpdate);
            this.tabGeneral.Controls.Add(this.lblReleaseDate);
            this.tabGeneral.Controls.Add(this.lblVersion);
            this.tabGeneral.Controls.Add(this.lblStatus);
            this.tabGeneral.Controls.Add(this.lblType);
            this.tabGeneral.Controls.Add(this.lblPriority);
            this.tabGeneral.Controls.Add(this.lblTaskID);
            this.tabGeneral.Controls.Add(this.lblTaskName);
            this.tabGeneral.Controls.Add(this.lblStaticTaskName);
            this.tabGeneral.Controls.Add(this.rtfDocument);
            resources.ApplyResources(this.tabGeneral, "tabGeneral");
            this.tabGeneral.Name = "tabGeneral";
            // 
            // lblStaticExclusive
            // 
            resources.ApplyResources(this.lblStaticExclusive, "lblStaticExclusive");
            this.lblStaticExclusive.Name = "lblStaticExclusive";
            // 
            // lblExclusive
            // 
            resources.ApplyResources(this.lblExclusive, "lblExclusive");
            this.lblExclusive.Name = "lblExclusive";
            // 
            // lblStaticExecutionMode
            // 
            resources.ApplyResources(this.lblStaticExecutionMode, "lblStaticExecutionMode");
            this.lblStaticExecutionMode.Name = "lblStaticExecutionMode";
            // 
            // lblExecutionMode
            // 
            resources.ApplyResources(this.lblExecutionMode, "lblExecutionMode");
            this.lblExecutionMode.Name = "lblExecutionMode";
            // 
            // pnlProgress
            // 
            this.pnlProgress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlProgress.Controls.Add(this.label1);
            this.pnlProgress.Controls.Add(this.label17);
            this.pnlProgress.Controls.Add(this.pictureBox1);
            resources.ApplyResources(this.pnlProgress, "pnlProgress");
            this.pnlProgress.Name = "pnlProgress";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.FromArgb(131, 172, 216);
            resources.ApplyResources(this.label17, "label17");
            this.label17.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.label17.Name = "label17";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::BELTARIA.Agent.Console.Properties.Resources.progressbar;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // lblStaticDescription
            // 
            resources.ApplyResources(this.lblStaticDescription, "lblStaticDescription");
            this.lblStaticDescription.Name = "lblStaticDescription";
            // 
            // lblStaticLastUpdate
            // 
            resources.ApplyResources(this.lblStaticLastUpdate, "lblStaticLastUpdate");
            this.lblStaticLastUpdate.Name = "lblStaticLastUpdate";
            // 
            // lblStaticPublication
            // 
            resources.ApplyResources(this.lblStaticPublication, "lblStaticPublication");
            this.lblStaticPublication.Name = "lblStaticPublication";
            // 
            // lblStaticVersion
            // 
            resources.ApplyResources(this.lblStaticVersion, "lblStaticVersion");
            this.lblStaticVersion.Name = "lblStaticVersion";
            // 
            // lblStaticStatus
            // 
            resources.ApplyResources(this.lblStaticStatus, "lblStaticStatus");
            this.lblStaticStatus.Name = "lblStaticStatus";
            // 
            // lblStaticCategory
            // 
            resources.ApplyResources(this.lblStaticCategory, "lblStaticCategory");
            this.lblStaticCategory.Name = "lblStaticCategory";
            // 
            // lblStaticPriority
            // 
            resources.ApplyResources(this.lblStaticPriority, "lblStaticPriority");
            this.lblStaticPriority.Name = "lblStaticPriority";
            // 
            // lblStaticGuid
            // 
            resources.ApplyResources(this.lblStaticGuid, "lblStaticGuid");
            this.lblStaticGuid.Name = "lblStaticGuid";
            // 
            // lblDescription
            // 
            resources.ApplyResources(this.lblDescription, "lblDescription");
            this.lblDescription.Name = "lblDescription";
            // 
            // lblLastUpdate
            // 
            resources.ApplyResources(this.lblLastUpdate, "lblLastUpdate");
            this.lblLastUpdate.Name = "lblLastUpdate";
            // 
            // lblReleaseDate
            // 
            resources.ApplyResources(this.lblReleaseDate, "lblReleaseDate");
            this.lblReleaseDate.Name = "lblReleaseDate";
            // 
            // lblVersion
            // 
            resources.ApplyResources(this.lblVersion, "lblVersion");
            this.lblVersion.Name = "lblVersion";
            // 
            // lblStatus
            // 
            resources.ApplyResources(this.lblStatus, "lblStatus");
            this.lblStatus.Name = "lblStatus";
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            // 
            // lblPriority
            // 
            resources.ApplyResources(this.lblPriority, "lblPriority");
            this.lblPriority.Name = "lblPriority";
            // 
            // lblTaskID
            // 
            resources.ApplyResources(this.lblTaskID, "lblTaskID");
            this.lblTaskID.Name = "lblTaskID";
            // 
            // lblTaskName
            // 
            resources.ApplyResources(this.lblTaskName, "lblTaskName");
            this.lblTaskName.Name = "lblTaskName";
            // 
            // lblStaticTaskName
            // 
            resources.ApplyResources(this.lblStaticTaskName, "lblStaticTaskName");
            this.lblStaticTaskName.Name = "lblStaticTaskName";
            // 
            // rtfDocument
            // 
            this.rtfDocument.BackColor = System.Drawing.Color.White;
            resources.ApplyResources(this.rtfDocument, "rtfDocument");
            this.rtfDocument.Name = "rtfDocument";
            this.rtfDocument.ReadOnly = true;
            this.rtfDocument.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtfDocument_LinkClicked);
            // 
            // tabSchedule
            // 
            this.tabSchedule.BackColor = System.Drawing.Color.White;
            this.tabSchedule.Controls.Add(this.scheduleControl);
            resources.ApplyResources(this.tabSchedule, "tabSchedule");
            this.tabSchedule.Name = "tabSchedule";
            // 
            // scheduleControl
            // 
            this.scheduleControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.scheduleControl, "scheduleControl");
            this.scheduleControl.Name = "scheduleControl";
            this.scheduleControl.TabStop = false;
            // 
            // tabConfig
            // 
            this.tabConfig.BackColor = System.Drawing.Color.White;
            this.tabConfig.Controls.Add(this.parameterControl);
            resources.ApplyResources(this.tabConfig, "tabConfig");
            this.tabConfig.Name = "tabConfig";
            // 
            // parameterControl
            // 
            resources.ApplyResources(this.parameterControl, "parameterControl");
            this.parameterControl.BackColor = System.Drawing.Color.Transparent;
            this.parameterControl.Name = "parameterControl";
            // 
            // tabCommunication
            // 
            this.tabCommunication.BackColor = System.Drawing.Color.White;
            this.tabCommunication.Controls.Add(this.channelControl);
            resources.ApplyResources(this.tabCommunication, "tabCommunication");
            this.tabCommunication.Name = "tabCommunication";
            // 
            // channelControl
            // 
            this.channelControl.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.channelControl, "channelControl");
            this.channelControl.Name = "channelControl";
            // 
            // btnApprove
            // 
            this.btnApprove.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnApprove.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnApprove, "btnApprove");
            this.btnApprove.Name = "btnApprove";
            this.btnApprove.Tag = "TaskAction\\Approve";
            this.btnApprove.UseVisualStyleBackColor = false;
            this.btnApprove.Click += new System.EventHandler(this.buttonTaskActions_Click);
            // 
            // colTaskID
            // 
            resources.ApplyResources(this.colTaskID, "colTaskID");
            this.colTaskID.Name = "colTaskID";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = global::BELTARIA.Agent.Console.Properties.Resources.separator;
            resources.ApplyResources(this.pictureBox3, "pictureBox3");
            this.pictureBox3.InitialImage = global::BELTARIA.Agent.Console.Properties.Resources.separator;
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.TabStop = false;
            // 
            // btnActivate
            // 
            this.btnActivate.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnActivate.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            resources.ApplyResources(this.btnActivate, "btnActivate");
            this.btnActivate.Name = "btnActivate";
            this.btnActivate.Tag = "TaskAction\\Activate";
            this.btnActivate.UseVisualStyleBackColor = false;
            this.btnActivate.Click += new System.EventHandler(this.buttonTaskActions_Click);
            // 
            // FormTask
            // 
            this.AcceptButton = this.btnSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(234, 241, 247);
            this.BackgroundImage = global::BELTARIA.Agent.Console.Properties.Resources.TaskDetail;
            this.CancelButton = this.btnClose;
            this.Controls.Add(this.btnApprove);
            this.Controls.Add(this.btnActivate);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnUninstall);
            this.Controls.Add(this.btnReject);
            this.Controls.Add(this.btnDeactivate);
            this.Controls.Add(this.btnRun);
            this.Controls.Add(this.pictureBox3);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTask";
            this.Load += new System.EventHandler(this.FormTask_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTask_FormClosing);
            this.Controls.SetChildIndex(this.pictureBox3, 0);
            this.Controls.SetChildIndex(this.btnRun, 0);
            this.Controls.SetChildIndex(this.btnDeactivate, 0);
            this.Controls.SetChildIndex(this.btnReject, 0);
            this.Controls.SetChildIndex(this.btnUninstall, 0);
            this.Controls.SetChildIndex(this.btnClose, 0);
            this.Controls.SetChildIndex(this.btnSave, 0);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.Controls.SetChildIndex(this.plTitle, 0);
            this.Controls.SetChildIndex(this.btnActivate, 0);
            this.Controls.SetChildIndex(this.btnApprove, 0);
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.pnlProgress.ResumeLayout(false);
            this.pnlProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tabSchedule.ResumeLayout(false);
            this.tabConfig.ResumeLayout(false);
            this.tabConfig.PerformLayout();
            this.tabCommunication.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btnReject;
        private System.Windows.Forms.Button btnRun;
        private System.Windows.Forms.Button btnDeactivate;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnUninstall;
        private System.Windows.Forms.Button btnClose;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIATabControl tabControl;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabSchedule;
        private System.Windows.Forms.TabPage tabConfig;
        private System.Windows.Forms.RichTextBox rtfDocument;
        private System.Windows.Forms.Label lblStaticDescription;
        private System.Windows.Forms.Label lblStaticLastUpdate;
        private System.Windows.Forms.Label lblStaticPublication;
        private System.Windows.Forms.Label lblStaticVersion;
        private System.Windows.Forms.Label lblStaticStatus;
        private System.Windows.Forms.Label lblStaticCategory;
        private System.Windows.Forms.Label lblStaticPriority;
        private System.Windows.Forms.Label lblStaticGuid;
        private System.Windows.Forms.Label lblStaticTaskName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.Label lblLastUpdate;
        private System.Windows.Forms.Label lblReleaseDate;
        private System.Windows.Forms.Label lblVersion;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Label lblPriority;
        private System.Windows.Forms.Label lblTaskID;
        private System.Windows.Forms.Label lblTaskName;
        private BELTARIA.Agent.Console.Controls.ScheduleControl scheduleControl;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskID;
        private System.Windows.Forms.Panel pnlProgress;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblStaticExecutionMode;
        private System.Windows.Forms.Label lblExecutionMode;
        private System.Windows.Forms.Button btnActivate;
        private System.Windows.Forms.Button btnApprove;
        private BELTARIA.Agent.Console.Controls.TaskParametersControl parameterControl;
        private System.Windows.Forms.TabPage tabCommunication;
        private BELTARIA.Agent.Console.Controls.TaskChannelsContorl channelControl;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label lblStaticExclusive;
        private System.Windows.Forms.Label lblExclusive;
    }
}
