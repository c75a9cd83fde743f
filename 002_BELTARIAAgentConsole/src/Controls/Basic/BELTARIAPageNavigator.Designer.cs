namespace BELTARIA.Agent.Console.Controls.Basic
{
    partial class BELTARIAPageNavigator
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnFirst = new System.Windows.Forms.LinkLabel();
            this.btnPrevious = new System.Windows.Forms.LinkLabel();
            this.btnNext = new System.Windows.Forms.LinkLabel();
            this.btnLast = new System.Windows.Forms.LinkLabel();
            this.lblPageCount = new System.Windows.Forms.Label();
            this.txtPage = new BELTARIANumberTextBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnFirst
            // 
            this.btnFirst.AutoSize = true;
            this.btnFirst.Location = new System.Drawing.Point(3, 7);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(22, 13);
            this.btnFirst.TabIndex = 0;
            this.btnFirst.TabStop = true;
            this.btnFirst.Text = "<< ";
            this.btnFirst.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnFirst_LinkClicked);
            // 
            // btnPrevious
            // 
            this.btnPrevious.AutoSize = true;
            this.btnPrevious.Location = new System.Drawing.Point(28, 7);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(19, 13);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.TabStop = true;
            this.btnPrevious.Text = " < ";
            this.btnPrevious.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnPrevious_LinkClicked);
            // 
            // btnNext
            // 
            this.btnNext.AutoSize = true;
            this.btnNext.Location = new System.Drawing.Point(47, 7);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(19, 13);
            this.btnNext.TabIndex = 2;
            this.btnNext.TabStop = true;
            this.btnNext.Text = " > ";
            this.btnNext.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnNext_LinkClicked);
            // 
            // btnLast
            // 
            this.btnLast.AutoSize = true;
            this.btnLast.Location = new System.Drawing.Point(66, 7);
            this.btnLast.Name = "btnLast";
            this.btnLast.Size = new System.Drawing.Size(22, 13);
            this.btnLast.TabIndex = 3;
            this.btnLast.TabStop = true;
            this.btnLast.Text = ">> ";
            this.btnLast.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.btnLast_LinkClicked);
            // 
            // lblPageCount
            // 
            this.lblPageCount.AutoSize = true;
            this.lblPageCount.BackColor = System.Drawing.Color.Transparent;
            this.lblPageCount.Location = new System.Drawing.Point(99, 7);
            this.lblPageCount.Name = "lblPageCount";
            this.lblPageCount.Size = new System.Drawing.Size(13, 13);
            this.lblPageCount.TabIndex = 4;
            this.lblPageCount.Text = "0";
            // 
            // txtPage
            // 
            this.txtPage.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtPage.GeneralErrorMessage = "Invalid input";
            this.txtPage.Location = new System.Drawing.Point(161, 4);
            this.txtPage.MaximumValue = 2147483647;
            this.txtPage.MinimumValue = 1;
            this.txtPage.Name = "txtPage";
            this.txtPage.Size = new System.Drawing.Size(36, 20);
            this.txtPage.TabIndex = 5;
            this.txtPage.Text = "1";
            this.txtPage.ValidateEnabled = true;
            this.txtPage.Value = 1;
            this.txtPage.ValueOutOfRangeErrorMessage = "You can browse to pages between {0} and {1} only.";
            this.txtPage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtPage_KeyPress);
            // 
            // btnGo
            // 
            this.btnGo.Location = new System.Drawing.Point(203, 2);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(46, 23);
            this.btnGo.TabIndex = 6;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // BELTARIAPagerFooter
            // 
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.txtPage);
            this.Controls.Add(this.lblPageCount);
            this.Controls.Add(this.btnLast);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.btnFirst);
            this.Name = "BELTARIAPagerFooter";
            this.Size = new System.Drawing.Size(254, 26);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.LinkLabel btnFirst;
        private System.Windows.Forms.LinkLabel btnPrevious;
        private System.Windows.Forms.LinkLabel btnNext;
        private System.Windows.Forms.LinkLabel btnLast;
        private System.Windows.Forms.Label lblPageCount;
        private BELTARIANumberTextBox txtPage;
        private System.Windows.Forms.Button btnGo;
    }
}
