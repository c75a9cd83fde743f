/*
 * Lists one row per report item, showing its target and a status text. The Report property must be
 * set before the form loads, because OnLoad fills the grid from it when the form loads. A null
 * report or a null item list leaves the grid empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console
{
    /// <summary>
    /// Shows the outcome of a task run per company database.
    /// </summary>
    public class FormTaskResult : BELTARIAForm
    {
        /// <summary>
        /// Set by the caller and read only in OnLoad.
        /// </summary>
        private CompanyBasedReport report;

        public FormTaskResult()
        {
            InitializeComponent();
        }

        public CompanyBasedReport Report
        {
            get { return report; }
            set { report = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Title = GeneralResources.TaskReport_Title;
            colCompany.HeaderText = GeneralResources.TaskReport_Column_CompanyName;
            colStatus.HeaderText = GeneralResources.TaskReport_Column_Status;
            btnClose.Text = GeneralResources.Button_Close;

            grdReport.Rows.Clear();
            if (report == null || report.Items == null)
            {
                return;
            }
            foreach (TaskReportItem item in report.Items)
            {
                // The first column takes item.Target as it is; the second takes the text from
                // FormatResult.
                grdReport.Rows.Add(item.Target, FormatResult(item.Result));
            }
        }

        private string FormatResult(TaskExecutionResult result)
        {
            // Success maps to the success text and Error to the failed text. Any other value maps
            // to the error text.
            switch (result)
            {
                case TaskExecutionResult.Success:
                    return GeneralResources.TaskReport_Status_Success;
                case TaskExecutionResult.Error:
                    return GeneralResources.TaskReport_Status_Failed;
                default:
                    return GeneralResources.TaskReport_Status_Error;
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region Windows Form Designer generated code

        private DataGridView grdReport;
        private DataGridViewTextBoxColumn colCompany;
        private DataGridViewTextBoxColumn colStatus;
        private Button btnClose;

        private void InitializeComponent()
        {
            this.grdReport = new DataGridView();
            this.colCompany = new DataGridViewTextBoxColumn();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.btnClose = new Button();
            this.plTitle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdReport)).BeginInit();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Size = new Size(420, 29);
            // 
            // lblClose
            // 
            this.lblClose.Location = new Point(399, 6);
            // 
            // grdReport
            // 
            this.grdReport.AllowUserToAddRows = false;
            this.grdReport.AllowUserToDeleteRows = false;
            this.grdReport.BackgroundColor = Color.White;
            this.grdReport.Columns.AddRange(new DataGridViewColumn[] { this.colCompany, this.colStatus });
            this.grdReport.Location = new Point(15, 40);
            this.grdReport.Name = "grdReport";
            this.grdReport.ReadOnly = true;
            this.grdReport.RowHeadersVisible = false;
            this.grdReport.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdReport.Size = new Size(390, 180);
            this.grdReport.TabIndex = 0;
            // 
            // colCompany
            // 
            this.colCompany.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colCompany.HeaderText = "Company";
            this.colCompany.Name = "colCompany";
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Width = 120;
            // 
            // btnClose
            // 
            this.btnClose.BackColor = Color.FromArgb(253, 236, 136);
            this.btnClose.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnClose.Location = new Point(335, 230);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(70, 24);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // FormTaskResult
            // 
            this.AcceptButton = this.btnClose;
            this.BackColor = Color.FromArgb(234, 241, 247);
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(420, 265);
            this.Controls.Add(this.grdReport);
            this.Controls.Add(this.btnClose);
            this.Name = "FormTaskResult";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Task report";
            this.plTitle.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdReport)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
