/*
 * Wizard page that shows a message and records one confirmation: clicking the button sets
 * Confirmed and then raises UserConfirmed, and Message reads and writes the label's text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELTARIA.Agent.Console.Wizards
{
    /// <summary>
    /// Wizard page that shows a message from the running task and asks the user to confirm it.
    /// </summary>
    public class UserConfirmControl : HealingWizardControl
    {
        private bool confirmed;

        /// <summary>
        /// Raised when the user clicks Confirm.
        /// </summary>
        public event EventHandler UserConfirmed;

        public UserConfirmControl()
        {
            // Builds the label and button into the base page's plMainArea; Message depends on the
            // label this creates.
            InitializeComponent();
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public bool Confirmed
        {
            get { return confirmed; }
        }

        private void btnConfirm_Click(object sender, EventArgs e)
        {
            // Set before the event is raised, so handlers that read Confirmed already see true;
            // nothing in this class clears it again.
            confirmed = true;
            if (UserConfirmed != null)
            {
                UserConfirmed(this, EventArgs.Empty);
            }
        }

        #region Windows Form Designer generated code

        private Label lblMessage;
        private Button btnConfirm;

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnConfirm = new Button();
            this.plMainArea.SuspendLayout();
            this.SuspendLayout();
            // 
            // plMainArea
            // 
            this.plMainArea.Controls.Add(this.lblMessage);
            this.plMainArea.Controls.Add(this.btnConfirm);
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(510, 150);
            this.lblMessage.TabIndex = 0;
            // 
            // btnConfirm
            // 
            this.btnConfirm.BackColor = Color.FromArgb(253, 236, 136);
            this.btnConfirm.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnConfirm.Location = new Point(12, 170);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(80, 24);
            this.btnConfirm.TabIndex = 1;
            this.btnConfirm.Text = "Confirm";
            this.btnConfirm.UseVisualStyleBackColor = false;
            this.btnConfirm.Click += new EventHandler(this.btnConfirm_Click);
            // 
            // UserConfirmControl
            // 
            this.Name = "UserConfirmControl";
            this.plMainArea.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
