namespace BELTARIA.Agent.Console.Controls
{
    partial class ConfigNavigatorControl
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNavigatorTitle = new System.Windows.Forms.Label();
            this.rbConfig_Channels = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbConfig_Companies = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbConfig_Connection = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbConfig_Approval = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbConfig_Accounts = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.rbConfig_General = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton();
            this.SuspendLayout();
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
            this.lblNavigatorTitle.Size = new System.Drawing.Size(44, 16);
            this.lblNavigatorTitle.TabIndex = 17;
            this.lblNavigatorTitle.Text = "View:";
            // 
            // rbConfig_Channels
            // 
            this.rbConfig_Channels.AutoSize = true;
            this.rbConfig_Channels.ForeColor = System.Drawing.Color.Black;
            this.rbConfig_Channels.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbConfig_Channels.Location = new System.Drawing.Point(13, 177);
            this.rbConfig_Channels.Name = "rbConfig_Channels";
            this.rbConfig_Channels.Size = new System.Drawing.Size(69, 17);
            this.rbConfig_Channels.TabIndex = 11;
            this.rbConfig_Channels.Tag = "Configuration\\Channels";
            this.rbConfig_Channels.Text = "Channels";
            this.rbConfig_Channels.UseVisualStyleBackColor = true;
            this.rbConfig_Channels.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
            this.rbConfig_Channels.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbConfig_Companies
            // 
            this.rbConfig_Companies.AutoSize = true;
            this.rbConfig_Companies.ForeColor = System.Drawing.Color.Black;
            this.rbConfig_Companies.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbConfig_Companies.Location = new System.Drawing.Point(13, 149);
            this.rbConfig_Companies.Name = "rbConfig_Companies";
            this.rbConfig_Companies.Size = new System.Drawing.Size(77, 17);
            this.rbConfig_Companies.TabIndex = 10;
            this.rbConfig_Companies.Tag = "Configuration\\Companies";
            this.rbConfig_Companies.Text = "Companies";
            this.rbConfig_Companies.UseVisualStyleBackColor = true;
            this.rbConfig_Companies.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
            this.rbConfig_Companies.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbConfig_Connection
            // 
            this.rbConfig_Connection.AutoSize = true;
            this.rbConfig_Connection.ForeColor = System.Drawing.Color.Black;
            this.rbConfig_Connection.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbConfig_Connection.Location = new System.Drawing.Point(13, 121);
            this.rbConfig_Connection.Name = "rbConfig_Connection";
            this.rbConfig_Connection.Size = new System.Drawing.Size(79, 17);
            this.rbConfig_Connection.TabIndex = 9;
            this.rbConfig_Connection.Tag = "Configuration\\Connection";
            this.rbConfig_Connection.Text = "Connection";
            this.rbConfig_Connection.UseVisualStyleBackColor = true;
            this.rbConfig_Connection.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
            this.rbConfig_Connection.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbConfig_Approval
            // 
            this.rbConfig_Approval.AutoSize = true;
            this.rbConfig_Approval.ForeColor = System.Drawing.Color.Black;
            this.rbConfig_Approval.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbConfig_Approval.Location = new System.Drawing.Point(13, 93);
            this.rbConfig_Approval.Name = "rbConfig_Approval";
            this.rbConfig_Approval.Size = new System.Drawing.Size(67, 17);
            this.rbConfig_Approval.TabIndex = 8;
            this.rbConfig_Approval.Tag = "Configuration\\Approvals";
            this.rbConfig_Approval.Text = "Approval";
            this.rbConfig_Approval.UseVisualStyleBackColor = true;
            this.rbConfig_Approval.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
            this.rbConfig_Approval.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbConfig_Accounts
            // 
            this.rbConfig_Accounts.AutoSize = true;
            this.rbConfig_Accounts.ForeColor = System.Drawing.Color.Black;
            this.rbConfig_Accounts.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbConfig_Accounts.Location = new System.Drawing.Point(13, 65);
            this.rbConfig_Accounts.Name = "rbConfig_Accounts";
            this.rbConfig_Accounts.Size = new System.Drawing.Size(70, 17);
            this.rbConfig_Accounts.TabIndex = 7;
            this.rbConfig_Accounts.Tag = "Configuration\\Accounts";
            this.rbConfig_Accounts.Text = "Accounts";
            this.rbConfig_Accounts.UseVisualStyleBackColor = true;
            this.rbConfig_Accounts.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
            this.rbConfig_Accounts.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbConfig_General
            // 
            this.rbConfig_General.AutoSize = true;
            this.rbConfig_General.Checked = true;
            this.rbConfig_General.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.rbConfig_General.ForeColor = System.Drawing.Color.Black;
            this.rbConfig_General.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rbConfig_General.Location = new System.Drawing.Point(13, 37);
            this.rbConfig_General.Name = "rbConfig_General";
            this.rbConfig_General.Size = new System.Drawing.Size(69, 17);
            this.rbConfig_General.TabIndex = 6;
            this.rbConfig_General.TabStop = true;
            this.rbConfig_General.Tag = "Configuration\\General";
            this.rbConfig_General.Text = "General";
            this.rbConfig_General.UseVisualStyleBackColor = true;
            this.rbConfig_General.MouseDown += new System.Windows.Forms.MouseEventHandler(this.radioButton_MouseDown);
            this.rbConfig_General.CheckedChanged += new System.EventHandler(this.radioButton_SelectedChanged);
            // 
            // ConfigNavigatorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblNavigatorTitle);
            this.Controls.Add(this.rbConfig_Channels);
            this.Controls.Add(this.rbConfig_Companies);
            this.Controls.Add(this.rbConfig_Connection);
            this.Controls.Add(this.rbConfig_Approval);
            this.Controls.Add(this.rbConfig_Accounts);
            this.Controls.Add(this.rbConfig_General);
            this.Name = "ConfigNavigatorControl";
            this.Size = new System.Drawing.Size(151, 216);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbConfig_Channels;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbConfig_Companies;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbConfig_Connection;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbConfig_Approval;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbConfig_Accounts;
        private BELTARIA.Agent.Console.Controls.Basic.BELTARIARadioButton rbConfig_General;
        private System.Windows.Forms.Label lblNavigatorTitle;
    }
}
