namespace BELTARIA.Agent.Console.Controls.Config
{
    partial class AccountControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AccountControl));
            this.lblNewPasswordConfirm = new System.Windows.Forms.Label();
            this.txtEmail = new BELTARIA.Agent.Console.Controls.Basic.BELTARIARegexTextBox();
            this.txtNewPwdConfirm = new System.Windows.Forms.MaskedTextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtNewPwd = new System.Windows.Forms.MaskedTextBox();
            this.lblOldPassword = new System.Windows.Forms.Label();
            this.txtOldPwd = new System.Windows.Forms.MaskedTextBox();
            this.lblNewPassword = new System.Windows.Forms.Label();
            this.cbxUsers = new System.Windows.Forms.ComboBox();
            this.lblEmail = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblNewPasswordConfirm
            // 
            resources.ApplyResources(this.lblNewPasswordConfirm, "lblNewPasswordConfirm");
            this.lblNewPasswordConfirm.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPasswordConfirm.Name = "lblNewPasswordConfirm";
            // 
            // txtEmail
            // 
            this.txtEmail.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtEmail.GeneralErrorMessage = "Invalid email format.";
            resources.ApplyResources(this.txtEmail, "txtEmail");
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.RegularExpression = "\\b[\\w\\._%$+-]+@[\\w\\.-]+\\.[A-Za-z]{2,4}\\b";
            this.txtEmail.ValidateEnabled = true;
            // 
            // txtNewPwdConfirm
            // 
            this.txtNewPwdConfirm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtNewPwdConfirm, "txtNewPwdConfirm");
            this.txtNewPwdConfirm.Name = "txtNewPwdConfirm";
            this.txtNewPwdConfirm.PasswordChar = '*';
            // 
            // lblUserName
            // 
            resources.ApplyResources(this.lblUserName, "lblUserName");
            this.lblUserName.BackColor = System.Drawing.Color.Transparent;
            this.lblUserName.Name = "lblUserName";
            // 
            // txtNewPwd
            // 
            this.txtNewPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtNewPwd, "txtNewPwd");
            this.txtNewPwd.Name = "txtNewPwd";
            this.txtNewPwd.PasswordChar = '*';
            // 
            // lblOldPassword
            // 
            resources.ApplyResources(this.lblOldPassword, "lblOldPassword");
            this.lblOldPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblOldPassword.Name = "lblOldPassword";
            // 
            // txtOldPwd
            // 
            this.txtOldPwd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.txtOldPwd, "txtOldPwd");
            this.txtOldPwd.Name = "txtOldPwd";
            this.txtOldPwd.PasswordChar = '*';
            // 
            // lblNewPassword
            // 
            resources.ApplyResources(this.lblNewPassword, "lblNewPassword");
            this.lblNewPassword.BackColor = System.Drawing.Color.Transparent;
            this.lblNewPassword.Name = "lblNewPassword";
            // 
            // cbxUsers
            // 
            this.cbxUsers.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxUsers.FormattingEnabled = true;
            resources.ApplyResources(this.cbxUsers, "cbxUsers");
            this.cbxUsers.Name = "cbxUsers";
            // 
            // lblEmail
            // 
            resources.ApplyResources(this.lblEmail, "lblEmail");
            this.lblEmail.BackColor = System.Drawing.Color.Transparent;
            this.lblEmail.Name = "lblEmail";
            // 
            // AccountControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.lblNewPasswordConfirm);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.txtNewPwdConfirm);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtNewPwd);
            this.Controls.Add(this.lblOldPassword);
            this.Controls.Add(this.txtOldPwd);
            this.Controls.Add(this.lblNewPassword);
            this.Controls.Add(this.cbxUsers);
            this.Controls.Add(this.lblEmail);
            this.Name = "AccountControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblNewPasswordConfirm;
        private Basic.BELTARIARegexTextBox txtEmail;
        private System.Windows.Forms.MaskedTextBox txtNewPwdConfirm;
        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.MaskedTextBox txtNewPwd;
        private System.Windows.Forms.Label lblOldPassword;
        private System.Windows.Forms.MaskedTextBox txtOldPwd;
        private System.Windows.Forms.Label lblNewPassword;
        private System.Windows.Forms.ComboBox cbxUsers;
        private System.Windows.Forms.Label lblEmail;
    }
}
