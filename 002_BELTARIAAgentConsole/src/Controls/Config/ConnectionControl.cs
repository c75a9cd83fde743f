/*
 * Edits the database connection of the first bound entry and the licence file path of the second.
 * A button tests the typed connection through the service before anything is saved. Server, user
 * name and licence path are trimmed both when written out and when checked for changes, while the
 * password is taken exactly as typed. A successful test raises DbConnectionRefreshed; a failed one
 * only shows an error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Controls.Config
{
    /// <summary>
    /// The database server the service works on and the SAP Business One licence file.
    /// Binding: [0] DbConnectionConfig, [1] B1ServerConfig.
    /// </summary>
    public class ConnectionControl : BasicConfigControl
    {
        /// <summary>
        /// Raised after a connection test succeeded, so the console checks the database again.
        /// </summary>
        public event EventHandler DbConnectionRefreshed;

        public ConnectionControl()
        {
            InitializeComponent();
            // Filling the list with the DbServerType values lets SelectedItem be set to, and read
            // back as, the stored enum value.
            cbxDbType.DataSource = Enum.GetValues(typeof(DbServerType));
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            lblDbType.Text = GeneralResources.Connection_Label_DbType;
            lblServer.Text = GeneralResources.Connection_Label_ServerName;
            lblUserName.Text = GeneralResources.Connection_Label_UserName;
            lblPassword.Text = GeneralResources.Connection_Label_Password;
            lblLicenseFile.Text = GeneralResources.Connection_Label_LicenseFile;
            btnTestConnection.Text = GeneralResources.Button_TestConnection;
            btnBrowse.Text = GeneralResources.Button_Browse;
        }

        protected override void DataToControl()
        {
            // With fewer than two entries the fields are left as they are.
            if (configurationList == null || configurationList.Count < 2)
            {
                return;
            }
            DbConnectionConfig dbConfig = configurationList[0] as DbConnectionConfig;
            B1ServerConfig b1Config = configurationList[1] as B1ServerConfig;

            cbxDbType.SelectedItem = dbConfig.Type;
            txtServer.Text = dbConfig.Server;
            txtUserName.Text = dbConfig.UserName;
            txtPassword.Text = dbConfig.Password;
            txtLicenseFile.Text = b1Config.LicenseFilePath;
        }

        protected override void ControlToData()
        {
            // Expects the same layout that DataToControl reads: the connection first, the licence
            // settings second.
            DbConnectionConfig dbConfig = configurationList[0] as DbConnectionConfig;
            B1ServerConfig b1Config = configurationList[1] as B1ServerConfig;

            dbConfig.Type = SelectedDbType;
            dbConfig.Server = txtServer.Text.Trim();
            dbConfig.UserName = txtUserName.Text.Trim();
            dbConfig.Password = txtPassword.Text;
            b1Config.LicenseFilePath = txtLicenseFile.Text.Trim();
        }

        public override bool IsDirty()
        {
            DbConnectionConfig dbConfig = originConfigurationList[0] as DbConnectionConfig;
            B1ServerConfig b1Config = originConfigurationList[1] as B1ServerConfig;

            // Uses the same trimming as ControlToData, so the comparison matches what would be
            // saved.
            return dbConfig.Type != SelectedDbType
                || !StringsAreEqual(txtServer.Text.Trim(), dbConfig.Server)
                || !StringsAreEqual(txtUserName.Text.Trim(), dbConfig.UserName)
                || !StringsAreEqual(txtPassword.Text, dbConfig.Password)
                || !StringsAreEqual(txtLicenseFile.Text.Trim(), b1Config.LicenseFilePath);
        }

        private DbServerType SelectedDbType
        {
            get
            {
                // Before binding, or with nothing selected, MSSQL is used for saving, comparing
                // and testing.
                if (cbxDbType.SelectedItem == null)
                {
                    return DbServerType.MSSQL;
                }
                return (DbServerType)cbxDbType.SelectedItem;
            }
        }

        private void btnTestConnection_Click(object sender, EventArgs e)
        {
            bool connected = false;
            try
            {
                ConfigService configService = new ConfigService();
                // Tests the values in the fields, not the saved ones; an exception from the
                // service is logged and counts as a failed test.
                connected = configService.TestDbConnection(SelectedDbType, txtServer.Text.Trim(), txtUserName.Text.Trim(), txtPassword.Text);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Test connection to the database server failed", ex);
            }

            if (!connected)
            {
                MessageHelper.ShowError(ResourceHelper.Instance.FormatResourceString(GeneralResources.Config_Error_ConnectToDbFailed));
                return;
            }
            MessageHelper.ShowInformation(GeneralResources.Config_Info_DbConnectSuccess);
            if (DbConnectionRefreshed != null)
            {
                DbConnectionRefreshed(this, EventArgs.Empty);
            }
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            FormFolderBrowser f = new FormFolderBrowser();
            // The licence file lies on the server of the service.
            f.IsOnDBServer = false;
            f.IsShowFile = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The chosen path replaces the field's text; trimming happens when the data is
                // read back.
                txtLicenseFile.Text = f.SelectedPath;
            }
        }

        #region Windows Form Designer generated code

        private Label lblDbType;
        private ComboBox cbxDbType;
        private Label lblServer;
        private TextBox txtServer;
        private Label lblUserName;
        private TextBox txtUserName;
        private Label lblPassword;
        private TextBox txtPassword;
        private Button btnTestConnection;
        private Label lblLicenseFile;
        private TextBox txtLicenseFile;
        private Button btnBrowse;

        /// <summary>
        /// The type list is drop-down only, so only the enum values can be chosen, and the password
        /// field masks its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDbType = new Label();
            this.cbxDbType = new ComboBox();
            this.lblServer = new Label();
            this.txtServer = new TextBox();
            this.lblUserName = new Label();
            this.txtUserName = new TextBox();
            this.lblPassword = new Label();
            this.txtPassword = new TextBox();
            this.btnTestConnection = new Button();
            this.lblLicenseFile = new Label();
            this.txtLicenseFile = new TextBox();
            this.btnBrowse = new Button();
            this.SuspendLayout();
            // 
            // lblDbType
            // 
            this.lblDbType.Location = new Point(10, 14);
            this.lblDbType.Name = "lblDbType";
            this.lblDbType.Size = new Size(140, 20);
            this.lblDbType.Text = "Database type:";
            // 
            // cbxDbType
            // 
            this.cbxDbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbxDbType.Location = new Point(155, 11);
            this.cbxDbType.Name = "cbxDbType";
            this.cbxDbType.Size = new Size(220, 21);
            this.cbxDbType.TabIndex = 0;
            // 
            // lblServer
            // 
            this.lblServer.Location = new Point(10, 44);
            this.lblServer.Name = "lblServer";
            this.lblServer.Size = new Size(140, 20);
            this.lblServer.Text = "Server name:";
            // 
            // txtServer
            // 
            this.txtServer.Location = new Point(155, 41);
            this.txtServer.Name = "txtServer";
            this.txtServer.Size = new Size(220, 20);
            this.txtServer.TabIndex = 1;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new Point(10, 74);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(140, 20);
            this.lblUserName.Text = "User name:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new Point(155, 71);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new Size(220, 20);
            this.txtUserName.TabIndex = 2;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new Point(10, 104);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(140, 20);
            this.lblPassword.Text = "Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new Point(155, 101);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new Size(220, 20);
            this.txtPassword.TabIndex = 3;
            // 
            // btnTestConnection
            // 
            this.btnTestConnection.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTestConnection.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTestConnection.Location = new Point(155, 131);
            this.btnTestConnection.Name = "btnTestConnection";
            this.btnTestConnection.Size = new Size(120, 24);
            this.btnTestConnection.TabIndex = 4;
            this.btnTestConnection.Text = "Test connection";
            this.btnTestConnection.UseVisualStyleBackColor = false;
            this.btnTestConnection.Click += new EventHandler(this.btnTestConnection_Click);
            // 
            // lblLicenseFile
            // 
            this.lblLicenseFile.Location = new Point(10, 178);
            this.lblLicenseFile.Name = "lblLicenseFile";
            this.lblLicenseFile.Size = new Size(140, 20);
            this.lblLicenseFile.Text = "License file:";
            // 
            // txtLicenseFile
            // 
            this.txtLicenseFile.Location = new Point(155, 175);
            this.txtLicenseFile.Name = "txtLicenseFile";
            this.txtLicenseFile.Size = new Size(220, 20);
            this.txtLicenseFile.TabIndex = 5;
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = Color.FromArgb(253, 236, 136);
            this.btnBrowse.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnBrowse.Location = new Point(381, 173);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 24);
            this.btnBrowse.TabIndex = 6;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // ConnectionControl
            // 
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblDbType);
            this.Controls.Add(this.cbxDbType);
            this.Controls.Add(this.lblServer);
            this.Controls.Add(this.txtServer);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnTestConnection);
            this.Controls.Add(this.lblLicenseFile);
            this.Controls.Add(this.txtLicenseFile);
            this.Controls.Add(this.btnBrowse);
            this.Name = "ConnectionControl";
            this.Size = new Size(600, 230);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
