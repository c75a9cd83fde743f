/*
 * Shows one grid row per corruption flag of the wizard's company, with the healing task for each
 * flag looked up on the service. The control keeps three lists aligned with the grid rows by
 * index: the looked-up tasks, the Corruption objects, and the selection, which is rebuilt from the
 * ticks. A tick is committed as soon as it is made, so every click rebuilds the selection and
 * raises CorruptionSelectionChanged. A click on a name opens a detail dialog for that row's task.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Model;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Wizards
{
    /// <summary>
    /// First wizard page: the company's corruption flags, each with the healing task that repairs
    /// it. The user ticks the ones to run; a click on a task name shows its description.
    /// </summary>
    public class CorruptionListControl : HealingWizardControl
    {
        /// <summary>
        /// May hold null entries for flags whose task the service did not return; entry i belongs
        /// to grid row i.
        /// </summary>
        private List<TaskEntity> healingTasks = new List<TaskEntity>();
        private List<Corruption> corruptions = new List<Corruption>();
        /// <summary>
        /// UpdateSelection replaces this list instead of clearing it, so a list handed out earlier
        /// by SelectedCorruptions keeps its old contents.
        /// </summary>
        private List<Corruption> selectedCorruptions = new List<Corruption>();

        public event EventHandler CorruptionSelectionChanged;

        public CorruptionListControl()
        {
            InitializeComponent();
        }

        public bool HasSelectedCorruptions
        {
            get { return selectedCorruptions.Count > 0; }
        }

        /// <summary>
        /// Kept up to date on the UI thread, so the executing thread can read it.
        /// </summary>
        public IList<Corruption> SelectedCorruptions
        {
            get { return selectedCorruptions; }
        }

        /// <summary>
        /// Lists the company's corruption flags; the healing task of each is read from the service.
        /// </summary>
        public void RefreshData()
        {
            grdCorruptions.Rows.Clear();
            healingTasks.Clear();
            corruptions.Clear();
            if (Company == null || Company.CorruptionFlags == null)
            {
                UpdateSelection();
                return;
            }

            try
            {
                TaskMgrService taskService = new TaskMgrService();
                foreach (CorruptionFlagEntity flag in Company.CorruptionFlags)
                {
                    TaskEntity task = taskService.GetTaskEntityByGUID(flag.HealingTaskGUID);
                    // When no task is found, the GUID is shown as the name, and the null is still
                    // added to healingTasks so that indices stay aligned.
                    string name = task == null ? flag.HealingTaskGUID : task.Name;
                    healingTasks.Add(task);
                    corruptions.Add(new Corruption(flag.HealingTaskGUID, name));
                    // Every row starts ticked, so right after a refresh every listed flag is
                    // selected.
                    grdCorruptions.Rows.Add(true, name, flag.IssueDateTime.ToString());
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Warning("Get healing tasks failed", ex);
                // If a lookup fails part-way, the rows added so far stay, and the selection is
                // still rebuilt below.
                new ExceptionHelper(ex).Process();
            }
            UpdateSelection();
        }

        private void UpdateSelection()
        {
            selectedCorruptions = new List<Corruption>();
            // Stops at the shorter of the grid and the list, so neither is indexed past its end.
            for (int i = 0; i < grdCorruptions.Rows.Count && i < corruptions.Count; i++)
            {
                object value = grdCorruptions.Rows[i].Cells[colSelected.Index].Value;
                // A cell that holds null or any non-bool value counts as unticked.
                if (value is bool && (bool)value)
                {
                    selectedCorruptions.Add(corruptions[i]);
                }
            }
            if (CorruptionSelectionChanged != null)
            {
                CorruptionSelectionChanged(this, EventArgs.Empty);
            }
        }

        private void grdCorruptions_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // A tick is committed at once, so the selection follows the check box.
            if (grdCorruptions.IsCurrentCellDirty)
            {
                // Without this commit, the check box change stays pending until the cell loses
                // focus, and CellValueChanged fires late.
                grdCorruptions.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void grdCorruptions_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == colSelected.Index)
            {
                UpdateSelection();
            }
        }

        private void grdCorruptions_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header clicks have row index -1; only a click on the name link of a row that has a
            // stored task goes on to the dialog.
            if (e.RowIndex < 0 || e.ColumnIndex != colName.Index || e.RowIndex >= healingTasks.Count)
            {
                return;
            }
            TaskEntity task = healingTasks[e.RowIndex];
            if (task == null)
            {
                return;
            }
            using (CorruptionDetailForm form = new CorruptionDetailForm())
            {
                form.FixingTask = task;
                form.ShowDialog(this);
            }
        }

        #region Windows Form Designer generated code

        private DataGridView grdCorruptions;
        private DataGridViewCheckBoxColumn colSelected;
        private DataGridViewLinkColumn colName;
        private DataGridViewTextBoxColumn colIssued;

        private void InitializeComponent()
        {
            this.grdCorruptions = new DataGridView();
            this.colSelected = new DataGridViewCheckBoxColumn();
            this.colName = new DataGridViewLinkColumn();
            this.colIssued = new DataGridViewTextBoxColumn();
            this.plMainArea.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCorruptions)).BeginInit();
            this.SuspendLayout();
            // 
            // plMainArea
            // 
            this.plMainArea.Controls.Add(this.grdCorruptions);
            // 
            // grdCorruptions
            // 
            this.grdCorruptions.AllowUserToAddRows = false;
            this.grdCorruptions.AllowUserToDeleteRows = false;
            this.grdCorruptions.AllowUserToResizeRows = false;
            this.grdCorruptions.BackgroundColor = Color.White;
            this.grdCorruptions.Columns.AddRange(new DataGridViewColumn[] { this.colSelected, this.colName, this.colIssued });
            this.grdCorruptions.Dock = DockStyle.Fill;
            this.grdCorruptions.MultiSelect = false;
            this.grdCorruptions.Name = "grdCorruptions";
            this.grdCorruptions.RowHeadersVisible = false;
            this.grdCorruptions.TabIndex = 0;
            this.grdCorruptions.CurrentCellDirtyStateChanged += new EventHandler(this.grdCorruptions_CurrentCellDirtyStateChanged);
            this.grdCorruptions.CellValueChanged += new DataGridViewCellEventHandler(this.grdCorruptions_CellValueChanged);
            this.grdCorruptions.CellContentClick += new DataGridViewCellEventHandler(this.grdCorruptions_CellContentClick);
            // 
            // colSelected
            // 
            this.colSelected.HeaderText = "";
            this.colSelected.Name = "colSelected";
            this.colSelected.Width = 30;
            // 
            // colName
            // 
            this.colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colName.HeaderText = "Update task";
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colIssued
            // 
            this.colIssued.HeaderText = "Found on";
            this.colIssued.Name = "colIssued";
            this.colIssued.ReadOnly = true;
            this.colIssued.Width = 140;
            // 
            // CorruptionListControl
            // 
            this.Name = "CorruptionListControl";
            this.plMainArea.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCorruptions)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
