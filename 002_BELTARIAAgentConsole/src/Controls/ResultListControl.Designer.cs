namespace BELTARIA.Agent.Console.Controls
{
    partial class ResultListControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.plResultPager = new System.Windows.Forms.Panel();
            this.resultPageFooter = new BELTARIA.Agent.Console.Controls.Basic.BELTARIAPageNavigator();
            this.lblTaskResultsTitle = new System.Windows.Forms.Label();
            this.btnTaskResultsUploadAll = new System.Windows.Forms.Button();
            this.btnTaskResultsUpload = new System.Windows.Forms.Button();
            this.btnTaskResultsConfirmAll = new System.Windows.Forms.Button();
            this.btnTaskResultsView = new System.Windows.Forms.Button();
            this.btnTaskResultsReject = new System.Windows.Forms.Button();
            this.btnTaskResultsConfirm = new System.Windows.Forms.Button();
            this.plHeader = new System.Windows.Forms.Panel();
            this.plButtonArea = new System.Windows.Forms.Panel();
            this.lblEmptyMessage = new System.Windows.Forms.Label();
            this.grdTaskResults = new BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView();
            this.colTaskResults_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskResults_Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskResults_Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskResults_CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskResults_Guid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskResults_Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colTaskResults_FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.plResultPager.SuspendLayout();
            this.plHeader.SuspendLayout();
            this.plButtonArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdTaskResults)).BeginInit();
            this.SuspendLayout();
            // 
            // plResultPager
            // 
            this.plResultPager.BackColor = System.Drawing.Color.FromArgb(224, 234, 244);
            this.plResultPager.Controls.Add(this.resultPageFooter);
            this.plResultPager.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plResultPager.Location = new System.Drawing.Point(0, 547);
            this.plResultPager.Name = "plResultPager";
            this.plResultPager.Size = new System.Drawing.Size(743, 41);
            this.plResultPager.TabIndex = 14;
            // 
            // resultPageFooter
            // 
            this.resultPageFooter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.resultPageFooter.BackColor = System.Drawing.Color.Transparent;
            this.resultPageFooter.ForeColor = System.Drawing.SystemColors.ControlText;
            this.resultPageFooter.Location = new System.Drawing.Point(477, 3);
            this.resultPageFooter.Name = "resultPageFooter";
            this.resultPageFooter.Size = new System.Drawing.Size(263, 30);
            this.resultPageFooter.TabIndex = 0;
            this.resultPageFooter.OnPageNavigation += new BELTARIA.Agent.Console.Controls.Basic.PageNavigationDelegate(this.resultPageFooter_OnPageNavigation);
            // 
            // lblTaskResultsTitle
            // 
            this.lblTaskResultsTitle.AutoSize = true;
            this.lblTaskResultsTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblTaskResultsTitle.ForeColor = System.Drawing.Color.FromArgb(13, 51, 113);
            this.lblTaskResultsTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTaskResultsTitle.Location = new System.Drawing.Point(3, 9);
            this.lblTaskResultsTitle.Name = "lblTaskResultsTitle";
            this.lblTaskResultsTitle.Size = new System.Drawing.Size(91, 16);
            this.lblTaskResultsTitle.TabIndex = 11;
            this.lblTaskResultsTitle.Text = "Task results:";
            // 
            // btnTaskResultsUploadAll
            // 
            this.btnTaskResultsUploadAll.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnTaskResultsUploadAll.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.btnTaskResultsUploadAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTaskResultsUploadAll.Location = new System.Drawing.Point(409, 3);
            this.btnTaskResultsUploadAll.Name = "btnTaskResultsUploadAll";
            this.btnTaskResultsUploadAll.Size = new System.Drawing.Size(80, 24);
            this.btnTaskResultsUploadAll.TabIndex = 20;
            this.btnTaskResultsUploadAll.Tag = "ResultAction\\UploadAll";
            this.btnTaskResultsUploadAll.Text = "Upload All";
            this.btnTaskResultsUploadAll.UseVisualStyleBackColor = false;
            this.btnTaskResultsUploadAll.Click += new System.EventHandler(this.buttons_Clicked);
            // 
            // btnTaskResultsUpload
            // 
            this.btnTaskResultsUpload.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnTaskResultsUpload.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.btnTaskResultsUpload.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTaskResultsUpload.Location = new System.Drawing.Point(328, 3);
            this.btnTaskResultsUpload.Name = "btnTaskResultsUpload";
            this.btnTaskResultsUpload.Size = new System.Drawing.Size(80, 24);
            this.btnTaskResultsUpload.TabIndex = 19;
            this.btnTaskResultsUpload.Tag = "ResultAction\\Upload";
            this.btnTaskResultsUpload.Text = "Upload";
            this.btnTaskResultsUpload.UseVisualStyleBackColor = false;
            this.btnTaskResultsUpload.Click += new System.EventHandler(this.buttons_Clicked);
            // 
            // btnTaskResultsConfirmAll
            // 
            this.btnTaskResultsConfirmAll.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnTaskResultsConfirmAll.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.btnTaskResultsConfirmAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTaskResultsConfirmAll.Location = new System.Drawing.Point(85, 3);
            this.btnTaskResultsConfirmAll.Name = "btnTaskResultsConfirmAll";
            this.btnTaskResultsConfirmAll.Size = new System.Drawing.Size(80, 24);
            this.btnTaskResultsConfirmAll.TabIndex = 16;
            this.btnTaskResultsConfirmAll.Tag = "ResultAction\\ConfirmAll";
            this.btnTaskResultsConfirmAll.Text = "Confirm All";
            this.btnTaskResultsConfirmAll.UseVisualStyleBackColor = false;
            this.btnTaskResultsConfirmAll.Click += new System.EventHandler(this.buttons_Clicked);
            // 
            // btnTaskResultsView
            // 
            this.btnTaskResultsView.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnTaskResultsView.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.btnTaskResultsView.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTaskResultsView.Location = new System.Drawing.Point(247, 3);
            this.btnTaskResultsView.Name = "btnTaskResultsView";
            this.btnTaskResultsView.Size = new System.Drawing.Size(80, 24);
            this.btnTaskResultsView.TabIndex = 18;
            this.btnTaskResultsView.Tag = "ResultAction\\View";
            this.btnTaskResultsView.Text = "View";
            this.btnTaskResultsView.UseVisualStyleBackColor = false;
            this.btnTaskResultsView.Click += new System.EventHandler(this.buttons_Clicked);
            // 
            // btnTaskResultsReject
            // 
            this.btnTaskResultsReject.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnTaskResultsReject.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.btnTaskResultsReject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTaskResultsReject.Location = new System.Drawing.Point(166, 3);
            this.btnTaskResultsReject.Name = "btnTaskResultsReject";
            this.btnTaskResultsReject.Size = new System.Drawing.Size(80, 24);
            this.btnTaskResultsReject.TabIndex = 17;
            this.btnTaskResultsReject.Tag = "ResultAction\\Reject";
            this.btnTaskResultsReject.Text = "Reject";
            this.btnTaskResultsReject.UseVisualStyleBackColor = false;
            this.btnTaskResultsReject.Click += new System.EventHandler(this.buttons_Clicked);
            // 
            // btnTaskResultsConfirm
            // 
            this.btnTaskResultsConfirm.BackColor = System.Drawing.Color.FromArgb(253, 236, 136);
            this.btnTaskResultsConfirm.ForeColor = System.Drawing.Color.FromArgb(71, 71, 71);
            this.btnTaskResultsConfirm.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnTaskResultsConfirm.Location = new System.Drawing.Point(3, 3);
            this.btnTaskResultsConfirm.Name = "btnTaskResultsConfirm";
            this.btnTaskResultsConfirm.Size = new System.Drawing.Size(80, 24);
            this.btnTaskResultsConfirm.TabIndex = 15;
            this.btnTaskResultsConfirm.Tag = "ResultAction\\Confirm";
            this.btnTaskResultsConfirm.Text = "Confirm";
            this.btnTaskResultsConfirm.UseVisualStyleBackColor = false;
            this.btnTaskResultsConfirm.Click += new System.EventHandler(this.buttons_Clicked);
            // 
            // plHeader
            // 
            this.plHeader.BackColor = System.Drawing.Color.Transparent;
            this.plHeader.Controls.Add(this.plButtonArea);
            this.plHeader.Controls.Add(this.lblTaskResultsTitle);
            this.plHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.plHeader.Location = new System.Drawing.Point(0, 0);
            this.plHeader.Name = "plHeader";
            this.plHeader.Size = new System.Drawing.Size(743, 66);
            this.plHeader.TabIndex = 21;
            // 
            // plButtonArea
            // 
            this.plButtonArea.BackColor = System.Drawing.Color.FromArgb(131, 172, 216);
            this.plButtonArea.Controls.Add(this.btnTaskResultsConfirm);
            this.plButtonArea.Controls.Add(this.btnTaskResultsUploadAll);
            this.plButtonArea.Controls.Add(this.btnTaskResultsConfirmAll);
            this.plButtonArea.Controls.Add(this.btnTaskResultsReject);
            this.plButtonArea.Controls.Add(this.btnTaskResultsView);
            this.plButtonArea.Controls.Add(this.btnTaskResultsUpload);
            this.plButtonArea.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.plButtonArea.Location = new System.Drawing.Point(0, 32);
            this.plButtonArea.Name = "plButtonArea";
            this.plButtonArea.Size = new System.Drawing.Size(743, 34);
            this.plButtonArea.TabIndex = 22;
            // 
            // lblEmptyMessage
            // 
            this.lblEmptyMessage.AutoSize = true;
            this.lblEmptyMessage.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEmptyMessage.ForeColor = System.Drawing.Color.Black;
            this.lblEmptyMessage.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEmptyMessage.Location = new System.Drawing.Point(3, 103);
            this.lblEmptyMessage.Name = "lblEmptyMessage";
            this.lblEmptyMessage.Size = new System.Drawing.Size(181, 16);
            this.lblEmptyMessage.TabIndex = 22;
            this.lblEmptyMessage.Text = "No task results in current view";
            this.lblEmptyMessage.Visible = false;
            // 
            // grdTaskResults
            // 
            this.grdTaskResults.AllowUserToAddRows = false;
            this.grdTaskResults.AllowUserToDeleteRows = false;
            this.grdTaskResults.AllowUserToOrderColumns = true;
            this.grdTaskResults.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(223, 232, 246);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(250, 245, 172);
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Black;
            this.grdTaskResults.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.grdTaskResults.BackgroundColor = System.Drawing.Color.White;
            this.grdTaskResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.grdTaskResults.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.grdTaskResults.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(226, 230, 233);
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grdTaskResults.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.grdTaskResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grdTaskResults.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colTaskResults_Name,
            this.colTaskResults_Description,
            this.colTaskResults_Status,
            this.colTaskResults_CreateTime,
            this.colTaskResults_Guid,
            this.colTaskResults_Id,
            this.colTaskResults_FilePath});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Tahoma", 8.25F);
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Transparent;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Info;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grdTaskResults.DefaultCellStyle = dataGridViewCellStyle3;
            this.grdTaskResults.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdTaskResults.EnableHeadersVisualStyles = false;
            this.grdTaskResults.Location = new System.Drawing.Point(0, 66);
            this.grdTaskResults.MultiSelect = false;
            this.grdTaskResults.Name = "grdTaskResults";
            this.grdTaskResults.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.grdTaskResults.RowHeadersVisible = false;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.FromArgb(250, 245, 172);
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.grdTaskResults.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.grdTaskResults.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Black;
            this.grdTaskResults.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grdTaskResults.Size = new System.Drawing.Size(743, 481);
            this.grdTaskResults.TabIndex = 12;
            this.grdTaskResults.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdTaskResultsList_CellDoubleClick);
            this.grdTaskResults.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grdTaskResults_CellFormatting);
            this.grdTaskResults.SelectionChanged += new System.EventHandler(this.grdTaskResults_SelectionChanged);
            // 
            // colTaskResults_Name
            // 
            this.colTaskResults_Name.DataPropertyName = "Name";
            this.colTaskResults_Name.HeaderText = "Name";
            this.colTaskResults_Name.Name = "colTaskResults_Name";
            this.colTaskResults_Name.ReadOnly = true;
            this.colTaskResults_Name.Width = 130;
            // 
            // colTaskResults_Description
            // 
            this.colTaskResults_Description.DataPropertyName = "Description";
            this.colTaskResults_Description.HeaderText = "Description";
            this.colTaskResults_Description.Name = "colTaskResults_Description";
            this.colTaskResults_Description.ReadOnly = true;
            this.colTaskResults_Description.Width = 300;
            // 
            // colTaskResults_Status
            // 
            this.colTaskResults_Status.DataPropertyName = "Status";
            this.colTaskResults_Status.HeaderText = "Status";
            this.colTaskResults_Status.Name = "colTaskResults_Status";
            this.colTaskResults_Status.ReadOnly = true;
            this.colTaskResults_Status.Width = 70;
            // 
            // colTaskResults_CreateTime
            // 
            this.colTaskResults_CreateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.colTaskResults_CreateTime.DataPropertyName = "CreateTime";
            dataGridViewCellStyle5.NullValue = null;
            this.colTaskResults_CreateTime.DefaultCellStyle = dataGridViewCellStyle5;
            this.colTaskResults_CreateTime.HeaderText = "Creation Time";
            this.colTaskResults_CreateTime.Name = "colTaskResults_CreateTime";
            this.colTaskResults_CreateTime.ReadOnly = true;
            // 
            // colTaskResults_Guid
            // 
            this.colTaskResults_Guid.DataPropertyName = "TaskID";
            this.colTaskResults_Guid.HeaderText = "TaskID";
            this.colTaskResults_Guid.Name = "colTaskResults_Guid";
            this.colTaskResults_Guid.Visible = false;
            // 
            // colTaskResults_Id
            // 
            this.colTaskResults_Id.DataPropertyName = "ID";
            this.colTaskResults_Id.HeaderText = "ResultID";
            this.colTaskResults_Id.Name = "colTaskResults_Id";
            this.colTaskResults_Id.Visible = false;
            // 
            // colTaskResults_FilePath
            // 
            this.colTaskResults_FilePath.DataPropertyName = "FilePath";
            this.colTaskResults_FilePath.HeaderText = "FilePath";
            this.colTaskResults_FilePath.Name = "colTaskResults_FilePath";
            this.colTaskResults_FilePath.Visible = false;
            this.colTaskResults_FilePath.Width = 10;
            // 
            // ResultListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.grdTaskResults);
            this.Controls.Add(this.lblEmptyMessage);
            this.Controls.Add(this.plResultPager);
            this.Controls.Add(this.plHeader);
            this.Name = "ResultListControl";
            this.Size = new System.Drawing.Size(743, 588);
            this.plResultPager.ResumeLayout(false);
            this.plHeader.ResumeLayout(false);
            this.plHeader.PerformLayout();
            this.plButtonArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdTaskResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Panel plResultPager;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIAPageNavigator resultPageFooter;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIADataGridView grdTaskResults;
        private System.Windows.Forms.Label lblTaskResultsTitle;
        private System.Windows.Forms.Button btnTaskResultsUploadAll;
        private System.Windows.Forms.Button btnTaskResultsUpload;
        private System.Windows.Forms.Button btnTaskResultsConfirmAll;
        private System.Windows.Forms.Button btnTaskResultsView;
        private System.Windows.Forms.Button btnTaskResultsReject;
        private System.Windows.Forms.Button btnTaskResultsConfirm;
        private System.Windows.Forms.Panel plHeader;
        private System.Windows.Forms.Panel plButtonArea;
        private System.Windows.Forms.Label lblEmptyMessage;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_Description;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_Status;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_CreateTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_Guid;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn colTaskResults_FilePath;
    }
}
