namespace BELTARIA.Agent.Console.Controls
{
    partial class ResultNavigatorControl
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
            this.pnlTaskResult = new System.Windows.Forms.Panel();
            this.rbUploaded = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbRejected = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbOutbox = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbToBeConfirmed = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbAll = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.lblNavigatorTitle = new System.Windows.Forms.Label();
            this.pnlTaskResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlTaskResult
            // 
            this.pnlTaskResult.BackColor = System.Drawing.Color.Transparent;
            this.pnlTaskResult.Controls.Add(this.rbUploaded);
            this.pnlTaskResult.Controls.Add(this.rbRejected);
            this.pnlTaskResult.Controls.Add(this.rbOutbox);
            this.pnlTaskResult.Controls.Add(this.rbToBeConfirmed);
            this.pnlTaskResult.Controls.Add(this.rbAll);
            this.pnlTaskResult.Location = new System.Drawing.Point(10, 27);
            this.pnlTaskResult.Name = "pnlTaskResult";
            this.pnlTaskResult.Size = new System.Drawing.Size(158, 198);
            this.pnlTaskResult.TabIndex = 1;
            // 
            // rbUploaded
            // 
            this.rbUploaded.AutoSize = true;
            this.rbUploaded.BackColor = System.Drawing.Color.Transparent;
            this.rbUploaded.Font = new System.Drawing.Font("Arial", 8.25F);
            this.rbUploaded.ForeColor = System.Drawing.Color.Black;
            this.rbUploaded.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbUploaded.Location = new System.Drawing.Point(1, 123);
            this.rbUploaded.Name = "rbUploaded";
            this.rbUploaded.Size = new System.Drawing.Size(70, 18);
            this.rbUploaded.TabIndex = 4;
            this.rbUploaded.Tag = "Results\\Uploaded";
            this.rbUploaded.Text = "Uploaded";
            this.rbUploaded.UseVisualStyleBackColor = false;
            this.rbUploaded.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbRejected
            // 
            this.rbRejected.AutoSize = true;
            this.rbRejected.BackColor = System.Drawing.Color.Transparent;
            this.rbRejected.Font = new System.Drawing.Font("Arial", 8.25F);
            this.rbRejected.ForeColor = System.Drawing.Color.Black;
            this.rbRejected.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbRejected.Location = new System.Drawing.Point(1, 96);
            this.rbRejected.Name = "rbRejected";
            this.rbRejected.Size = new System.Drawing.Size(67, 18);
            this.rbRejected.TabIndex = 3;
            this.rbRejected.Tag = "Results\\Rejected";
            this.rbRejected.Text = "Rejected";
            this.rbRejected.UseVisualStyleBackColor = false;
            this.rbRejected.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbOutbox
            // 
            this.rbOutbox.AutoSize = true;
            this.rbOutbox.BackColor = System.Drawing.Color.Transparent;
            this.rbOutbox.Font = new System.Drawing.Font("Arial", 8.25F);
            this.rbOutbox.ForeColor = System.Drawing.Color.Black;
            this.rbOutbox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbOutbox.Location = new System.Drawing.Point(1, 66);
            this.rbOutbox.Name = "rbOutbox";
            this.rbOutbox.Size = new System.Drawing.Size(74, 18);
            this.rbOutbox.TabIndex = 2;
            this.rbOutbox.Tag = "Results\\Outbox";
            this.rbOutbox.Text = "Confirmed";
            this.rbOutbox.UseVisualStyleBackColor = false;
            this.rbOutbox.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbToBeConfirmed
            // 
            this.rbToBeConfirmed.AutoSize = true;
            this.rbToBeConfirmed.BackColor = System.Drawing.Color.Transparent;
            this.rbToBeConfirmed.Checked = true;
            this.rbToBeConfirmed.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold);
            this.rbToBeConfirmed.ForeColor = System.Drawing.Color.Black;
            this.rbToBeConfirmed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbToBeConfirmed.Location = new System.Drawing.Point(1, 40);
            this.rbToBeConfirmed.Name = "rbToBeConfirmed";
            this.rbToBeConfirmed.Size = new System.Drawing.Size(122, 18);
            this.rbToBeConfirmed.TabIndex = 1;
            this.rbToBeConfirmed.TabStop = true;
            this.rbToBeConfirmed.Tag = "Results\\ToBeConfirmed";
            this.rbToBeConfirmed.Text = "To Be Comfirmed";
            this.rbToBeConfirmed.UseVisualStyleBackColor = false;
            this.rbToBeConfirmed.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbAll
            // 
            this.rbAll.AutoSize = true;
            this.rbAll.BackColor = System.Drawing.Color.Transparent;
            this.rbAll.Font = new System.Drawing.Font("Arial", 8.25F);
            this.rbAll.ForeColor = System.Drawing.Color.Black;
            this.rbAll.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbAll.Location = new System.Drawing.Point(1, 10);
            this.rbAll.Name = "rbAll";
            this.rbAll.Size = new System.Drawing.Size(37, 18);
            this.rbAll.TabIndex = 0;
            this.rbAll.Tag = "Results\\All";
            this.rbAll.Text = "All";
            this.rbAll.UseVisualStyleBackColor = false;
            this.rbAll.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // lblNavigatorTitle
            // 
            this.lblNavigatorTitle.AutoSize = true;
            this.lblNavigatorTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblNavigatorTitle.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold);
            this.lblNavigatorTitle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(51)))), ((int)(((byte)(113)))));
            this.lblNavigatorTitle.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblNavigatorTitle.Location = new System.Drawing.Point(10, 7);
            this.lblNavigatorTitle.Name = "lblNavigatorTitle";
            this.lblNavigatorTitle.Size = new System.Drawing.Size(77, 16);
            this.lblNavigatorTitle.TabIndex = 16;
            this.lblNavigatorTitle.Text = "Task View:";
            // 
            // ResultNavigatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblNavigatorTitle);
            this.Controls.Add(this.pnlTaskResult);
            this.Name = "ResultNavigatorControl";
            this.Size = new System.Drawing.Size(189, 233);
            this.pnlTaskResult.ResumeLayout(false);
            this.pnlTaskResult.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlTaskResult;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbUploaded;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbRejected;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbOutbox;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbToBeConfirmed;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbAll;
        private System.Windows.Forms.Label lblNavigatorTitle;
    }
}
