/*
 * Shows the companies of the first bound entry as grid rows and writes back only the enabled flag
 * and the backup path, pairing rows with companies by index. DataToControl fills the grid, while
 * ControlToData and IsDirty read it against the bound list and the original list. IsValid asks the
 * service whether each enabled row's backup folder exists on the database server. Every method
 * that reads the grid first commits the cell being edited.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console.Controls.Config
{
    /// <summary>
    /// The company databases the service works on: which are enabled and where their backups go.
    /// Binding: [0] B1CompanyConfig.
    /// </summary>
    public class CompanyControl : BasicConfigControl
    {
        public CompanyControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            colName.HeaderText = GeneralResources.Company_Column_CompanyName;
            colDbName.HeaderText = GeneralResources.Company_Column_DbName;
            colVersion.HeaderText = GeneralResources.Company_Column_Version;
            colBackupPath.HeaderText = GeneralResources.Company_Column_BackupPath;
            lblNote.Text = GeneralResources.Company_Label_Note;
            btnBrowse.Text = GeneralResources.Button_Browse;
        }

        /// <summary>
        /// Returns null when the list is null or empty or its first entry is not a B1CompanyConfig,
        /// and the callers then do nothing.
        /// </summary>
        private List<CompanyEntity> Companies(List<ConfigEntity> list)
        {
            if (list == null || list.Count < 1)
            {
                return null;
            }
            B1CompanyConfig config = list[0] as B1CompanyConfig;
            return config == null ? null : config.Companies;
        }

        protected override void DataToControl()
        {
            // Cleared first so that binding again does not duplicate rows.
            grdCompanies.Rows.Clear();
            List<CompanyEntity> companies = Companies(configurationList);
            if (companies == null)
            {
                return;
            }
            foreach (CompanyEntity company in companies)
            {
                // The values follow the designer's column order: enabled check, name, database,
                // version, backup path.
                grdCompanies.Rows.Add(company.Enabled, company.Name, company.DbName, company.Version, company.BackupPath);
            }
        }

        protected override void ControlToData()
        {
            grdCompanies.EndEdit();
            List<CompanyEntity> companies = Companies(configurationList);
            // Stops at the shorter of the company list and the grid. Name, database and version
            // are never written back, since those columns are read-only.
            for (int i = 0; companies != null && i < companies.Count && i < grdCompanies.Rows.Count; i++)
            {
                companies[i].Enabled = RowEnabled(i);
                companies[i].BackupPath = RowBackupPath(i);
            }
        }

        public override bool IsDirty()
        {
            grdCompanies.EndEdit();
            // Compares against the copy kept at binding or at the last save, so only edits to the
            // enabled flag and the trimmed backup path count.
            List<CompanyEntity> companies = Companies(originConfigurationList);
            for (int i = 0; companies != null && i < companies.Count && i < grdCompanies.Rows.Count; i++)
            {
                if (companies[i].Enabled != RowEnabled(i) || !StringsAreEqual(companies[i].BackupPath, RowBackupPath(i)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// An enabled company needs a backup folder that exists on the database server.
        /// </summary>
        public override bool IsValid()
        {
            grdCompanies.EndEdit();
            for (int i = 0; i < grdCompanies.Rows.Count; i++)
            {
                if (!RowEnabled(i))
                {
                    continue;
                }
                string path = RowBackupPath(i);
                bool valid = false;
                try
                {
                    // An empty path fails without asking the service, and a service error is
                    // logged and treated as invalid.
                    valid = path.Length > 0 && taskService.IsPathVaildOnDBServer(path);
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Warning("Validate backup path failed: " + path, ex);
                }
                if (!valid)
                {
                    // Moves the grid to the failing cell and stops at the first invalid row.
                    grdCompanies.CurrentCell = grdCompanies.Rows[i].Cells[colBackupPath.Index];
                    MessageHelper.ShowError(ResourceHelper.Instance.FormatResourceString(
                        string.Format(GeneralResources.Config_Error_InvalidBackupPath, grdCompanies.Rows[i].Cells[colDbName.Index].Value)));
                    return false;
                }
            }
            return true;
        }

        private bool RowEnabled(int row)
        {
            object value = grdCompanies.Rows[row].Cells[colEnabled.Index].Value;
            // A null or non-bool cell reads as disabled.
            return value is bool && (bool)value;
        }

        private string RowBackupPath(int row)
        {
            object value = grdCompanies.Rows[row].Cells[colBackupPath.Index].Value;
            return value == null ? "" : value.ToString().Trim();
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (grdCompanies.CurrentRow == null)
            {
                return;
            }
            // Backups are written by the database server, so its folders are shown.
            FormFolderBrowser f = new FormFolderBrowser();
            f.IsOnDBServer = true;
            if (f.ShowDialog() == DialogResult.OK)
            {
                // The chosen path is stored as given; RowBackupPath trims it when it is read.
                grdCompanies.CurrentRow.Cells[colBackupPath.Index].Value = f.SelectedPath;
            }
        }

        #region Windows Form Designer generated code

        private DataGridView grdCompanies;
        private DataGridViewCheckBoxColumn colEnabled;
        private DataGridViewTextBoxColumn colName;
        private DataGridViewTextBoxColumn colDbName;
        private DataGridViewTextBoxColumn colVersion;
        private DataGridViewTextBoxColumn colBackupPath;
        private Label lblNote;
        private Button btnBrowse;

        /// <summary>
        /// Users cannot add or delete rows, which keeps the grid rows matched one-to-one with the
        /// bound companies.
        /// </summary>
        private void InitializeComponent()
        {
            this.grdCompanies = new DataGridView();
            this.colEnabled = new DataGridViewCheckBoxColumn();
            this.colName = new DataGridViewTextBoxColumn();
            this.colDbName = new DataGridViewTextBoxColumn();
            this.colVersion = new DataGridViewTextBoxColumn();
            this.colBackupPath = new DataGridViewTextBoxColumn();
            this.lblNote = new Label();
            this.btnBrowse = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.grdCompanies)).BeginInit();
            this.SuspendLayout();
            // 
            // grdCompanies
            // 
            this.grdCompanies.AllowUserToAddRows = false;
            this.grdCompanies.AllowUserToDeleteRows = false;
            this.grdCompanies.AllowUserToResizeRows = false;
            this.grdCompanies.BackgroundColor = Color.White;
            this.grdCompanies.Columns.AddRange(new DataGridViewColumn[] { this.colEnabled, this.colName, this.colDbName, this.colVersion, this.colBackupPath });
            this.grdCompanies.Location = new Point(10, 10);
            this.grdCompanies.MultiSelect = false;
            this.grdCompanies.Name = "grdCompanies";
            this.grdCompanies.RowHeadersVisible = false;
            this.grdCompanies.Size = new Size(580, 180);
            this.grdCompanies.TabIndex = 0;
            // 
            // colEnabled
            // 
            this.colEnabled.HeaderText = "";
            this.colEnabled.Name = "colEnabled";
            this.colEnabled.Width = 30;
            // 
            // colName
            // 
            this.colName.HeaderText = "Company";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            this.colName.Width = 140;
            // 
            // colDbName
            // 
            this.colDbName.HeaderText = "Database";
            this.colDbName.Name = "colDbName";
            this.colDbName.ReadOnly = true;
            this.colDbName.Width = 110;
            // 
            // colVersion
            // 
            this.colVersion.HeaderText = "Version";
            this.colVersion.Name = "colVersion";
            this.colVersion.ReadOnly = true;
            this.colVersion.Width = 80;
            // 
            // colBackupPath
            // 
            this.colBackupPath.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colBackupPath.HeaderText = "Backup path";
            this.colBackupPath.Name = "colBackupPath";
            // 
            // lblNote
            // 
            this.lblNote.Location = new Point(10, 200);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new Size(490, 40);
            // 
            // btnBrowse
            // 
            this.btnBrowse.BackColor = Color.FromArgb(253, 236, 136);
            this.btnBrowse.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnBrowse.Location = new Point(515, 198);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(75, 24);
            this.btnBrowse.TabIndex = 1;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = false;
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            // 
            // CompanyControl
            // 
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.grdCompanies);
            this.Controls.Add(this.lblNote);
            this.Controls.Add(this.btnBrowse);
            this.Name = "CompanyControl";
            this.Size = new Size(600, 250);
            ((System.ComponentModel.ISupportInitialize)(this.grdCompanies)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
