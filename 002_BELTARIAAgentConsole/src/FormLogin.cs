/*
 * Logon window that sends the entered user name and password to BELTARIAContext.Logon. A
 * successful logon hides the window and runs the System\\OpenConsole action. Failed logons are
 * counted, and when the count reaches MaxRetryCount the window closes. Callers get the single
 * instance from Instance, and ResetForm shows that same window again after logout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Logs the user on to the agent service and then opens the console. It is the program's main
    /// window: closing it ends the console.
    /// </summary>
    public class FormLogin : BELTARIAForm
    {
        /// <summary>
        /// Failed logons allowed before the console closes.
        /// </summary>
        private const int MaxRetryCount = 3;

        /// <summary>
        /// Created on first use of Instance and not replaced here, so after the window has closed,
        /// Instance still returns the disposed form.
        /// </summary>
        private static FormLogin instance;

        /// <summary>
        /// Failed logons since the last success or the last ResetForm.
        /// </summary>
        private int retryCount;

        public static FormLogin Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FormLogin();
                }
                return instance;
            }
        }

        private FormLogin()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Title = GeneralResources.Logon_Title;
            lblUserName.Text = GeneralResources.Logon_Label_UserName;
            lblPassword.Text = GeneralResources.Logon_Label_Password;
            btnOK.Text = GeneralResources.Button_OK;
            btnCancel.Text = GeneralResources.Button_Cancel;
        }

        /// <summary>
        /// Clears the password and the failed count and shows the window again after logout.
        /// </summary>
        public void ResetForm()
        {
            // On exit the console logs out after this window has already been closed.
            if (IsDisposed)
            {
                return;
            }
            txtPassword.Text = "";
            retryCount = 0;
            ShowWindow();
            Activate();
            txtPassword.Focus();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            bool loggedOn;
            try
            {
                // The user name is trimmed; the password is sent exactly as typed.
                loggedOn = BELTARIAContext.Instance.Logon(txtUserName.Text.Trim(), txtPassword.Text);
            }
            catch (Exception ex)
            {
                // An exception is reported but does not count as a failed attempt.
                LogManager.Logger.Warning("Logon failed", ex);
                new ExceptionHelper(ex).Process();
                return;
            }

            if (!loggedOn)
            {
                retryCount++;
                // With MaxRetryCount at 3, the first and second false results show the retry
                // message and the third closes the window.
                if (retryCount >= MaxRetryCount)
                {
                    MessageHelper.ShowError(GeneralResources.Logon_Error_RetryCountReached);
                    Close();
                    return;
                }
                MessageHelper.ShowError(GeneralResources.Logon_Error_Retry);
                // Selecting the password lets the user type over it directly.
                txtPassword.SelectAll();
                txtPassword.Focus();
                return;
            }

            retryCount = 0;
            txtPassword.Text = "";
            // The window is hidden rather than closed, so ResetForm can show the same window
            // later.
            Hide();
            // With the session in place this shows the console.
            Action.Create("System\\OpenConsole").Execute();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnOK;
        private Button btnCancel;

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Size = new Size(330, 29);
            // 
            // lblClose
            // 
            this.lblClose.Location = new Point(309, 6);
            // 
            // lblUserName
            // 
            this.lblUserName.BackColor = Color.Transparent;
            this.lblUserName.Location = new Point(20, 52);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(95, 20);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(120, 50);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(190, 20);
            this.txtUserName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.BackColor = Color.Transparent;
            this.lblPassword.Location = new Point(20, 84);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(95, 20);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(120, 82);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(190, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.FromArgb(253, 236, 136);
            this.btnOK.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnOK.Location = new Point(164, 120);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(70, 24);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.FromArgb(253, 236, 136);
            this.btnCancel.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnCancel.Location = new Point(240, 120);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.btnOK;
            this.BackColor = Color.FromArgb(234, 241, 247);
            this.ClientSize = new Size(330, 160);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "FormLogin";
            this.ShowInTaskbar = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Logon";
            this.Title = "Logon";
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
