/*
 * Lists the sessions that the service reports on the company database and records whether there
 * are any. A 3000 ms timer reloads the list and raises DbConnectionRefreshed, but only while this
 * control is first among its parent's children. Reading HasConnections also reloads the list, so
 * every read makes one service call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Wizards
{
    /// <summary>
    /// Wizard page listing the other programs connected to the company database. While it is the
    /// front page it asks the service again every few seconds, so the wizard sees when the
    /// connections are closed.
    /// </summary>
    public class DbConnectionCheckControl : HealingWizardControl
    {
        /// <summary>
        /// Holds the last successful answer; a failed load or a null Company leaves the value
        /// unchanged.
        /// </summary>
        private bool hasConnections;

        /// <summary>
        /// Raised after each refresh of the connection list.
        /// </summary>
        public event EventHandler DbConnectionRefreshed;

        public DbConnectionCheckControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Asks the service each time it is read, so the answer is current when a task asks.
        /// </summary>
        public bool HasConnections
        {
            get
            {
                // When the load fails, the failure is only logged and the previous value is
                // returned.
                LoadConnections();
                return hasConnections;
            }
        }

        /// <summary>
        /// Reloads the list and raises DbConnectionRefreshed.
        /// </summary>
        public void RefreshData()
        {
            LoadConnections();
            if (DbConnectionRefreshed != null)
            {
                DbConnectionRefreshed(this, EventArgs.Empty);
            }
        }

        private void LoadConnections()
        {
            if (Company == null)
            {
                return;
            }
            try
            {
                List<DbSession> sessions = new TaskMgrService().GetDbConnections(Company.DbName);
                // The grid is cleared only after the call returns, so after a failure the old rows
                // stay on screen.
                grdConnections.Rows.Clear();
                if (sessions != null)
                {
                    foreach (DbSession session in sessions)
                    {
                        grdConnections.Rows.Add(session.ProgramName, session.HostName, session.LoginUserName, session.Status);
                    }
                }
                // A null list counts as no connections.
                hasConnections = sessions != null && sessions.Count > 0;
            }
            catch (Exception ex)
            {
                // The failure is only logged, so a failing timer tick shows the user nothing.
                LogManager.Logger.Warning("Get database connections failed, database: " + Company.DbName, ex);
            }
        }

        /// <summary>
        /// Child index 0 is the top of the parent's z-order, which is the page in front; a control
        /// without a parent never refreshes.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            // Only the page in front refreshes itself.
            if (Parent != null && Parent.Controls.GetChildIndex(this) == 0)
            {
                RefreshData();
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposing the container also disposes the timer, which ends its ticks.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private DataGridView grdConnections;
        private DataGridViewTextBoxColumn colProgram;
        private DataGridViewTextBoxColumn colHost;
        private DataGridViewTextBoxColumn colUser;
        private DataGridViewTextBoxColumn colStatus;
        private Timer timer;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.grdConnections = new DataGridView();
            this.colProgram = new DataGridViewTextBoxColumn();
            this.colHost = new DataGridViewTextBoxColumn();
            this.colUser = new DataGridViewTextBoxColumn();
            this.colStatus = new DataGridViewTextBoxColumn();
            this.timer = new Timer(this.components);
            this.plMainArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections)).BeginInit();
            this.SuspendLayout();
            // 
            // plMainArea
            // 
            this.plMainArea.Controls.Add(this.grdConnections);
            // 
            // grdConnections
            // 
            this.grdConnections.AllowUserToAddRows = false;
            this.grdConnections.AllowUserToDeleteRows = false;
            this.grdConnections.AllowUserToResizeRows = false;
            this.grdConnections.BackgroundColor = Color.White;
            this.grdConnections.Columns.AddRange(new DataGridViewColumn[] { this.colProgram, this.colHost, this.colUser, this.colStatus });
            this.grdConnections.Dock = DockStyle.Fill;
            this.grdConnections.Name = "grdConnections";
            this.grdConnections.ReadOnly = true;
            this.grdConnections.RowHeadersVisible = false;
            this.grdConnections.TabIndex = 0;
            // 
            // colProgram
            // 
            this.colProgram.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colProgram.HeaderText = "Program";
            this.colProgram.Name = "colProgram";
            // 
            // colHost
            // 
            this.colHost.HeaderText = "Host";
            this.colHost.Name = "colHost";
            this.colHost.Width = 110;
            // 
            // colUser
            // 
            this.colUser.HeaderText = "User";
            this.colUser.Name = "colUser";
            this.colUser.Width = 90;
            // 
            // colStatus
            // 
            this.colStatus.HeaderText = "Status";
            this.colStatus.Name = "colStatus";
            this.colStatus.Width = 80;
            // 
            // timer
            // 
            this.timer.Enabled = true;
            this.timer.Interval = 3000;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            // 
            // DbConnectionCheckControl
            // 
            this.Name = "DbConnectionCheckControl";
            this.plMainArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdConnections)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
