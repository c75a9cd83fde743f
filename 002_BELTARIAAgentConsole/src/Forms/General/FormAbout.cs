using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using BELTARIA.Agent.Console.Controls.Basic;

namespace BELTARIA.Agent.Console.Forms.General
{
    /// <summary>
    /// The console's version and copyright.
    /// </summary>
    public class FormAbout : BELTARIAForm
    {
        public FormAbout()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The menu text carries an access-key ampersand, so, for example, "&About" becomes
            // "About" as a window title.
            Title = GeneralResources.Main_Menu_HelpAbout.Replace("&", "");
            lblVersion.Text = string.Format(GeneralResources.About_Label_VersionInfo, Assembly.GetExecutingAssembly().GetName().Version);
            lblCopyright.Text = GeneralResources.About_Label_CopyrightInfo;
            btnOK.Text = GeneralResources.Button_OK;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private Label lblVersion;
        private Label lblCopyright;
        private Button btnOK;

        /// <summary>
        /// OK is both the accept and the cancel button, so Enter and Esc close the dialog just as a
        /// click does.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblVersion = new Label();
            this.lblCopyright = new Label();
            this.btnOK = new Button();
            this.plTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Size = new Size(360, 29);
            // 
            // lblClose
            // 
            this.lblClose.Location = new Point(339, 6);
            // 
            // lblVersion
            // 
            this.lblVersion.BackColor = Color.Transparent;
            this.lblVersion.Location = new Point(20, 50);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(320, 20);
            this.lblVersion.TabIndex = 0;
            // 
            // lblCopyright
            // 
            this.lblCopyright.BackColor = Color.Transparent;
            this.lblCopyright.Location = new Point(20, 78);
            this.lblCopyright.Name = "lblCopyright";
            this.lblCopyright.Size = new Size(320, 40);
            this.lblCopyright.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.BackColor = Color.FromArgb(253, 236, 136);
            this.btnOK.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnOK.Location = new Point(270, 125);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(70, 24);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // FormAbout
            // 
            this.AcceptButton = this.btnOK;
            this.BackColor = Color.FromArgb(234, 241, 247);
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(360, 165);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.lblCopyright);
            this.Controls.Add(this.btnOK);
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.plTitle.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
