/*
 * Shows the task navigator as two tabs of radio buttons, one grouping tasks by status and one by
 * category, and passes the user's choice on to the rest of the console. Each radio button carries
 * a backslash-separated Tag, and checking a button sends that Tag to RSPUIHelper.HandleAction.
 * Switching tabs tells the shared TaskHandler whether to filter by status and refreshes it.
 * SetTaskStatus and TriggerFromMenu select the status tab and check a button, so the same
 * CheckedChanged path runs. RefreshCount rewrites the button captions with current totals.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BELTARIA.Agent.Console.Properties;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;

namespace BELTARIA.Agent.Console.Controls
{
    /// <summary>
    /// This control is used on the MainConsole form to display the Tasks navigator view/controls.
    /// </summary>
    public class TaskNavigatorControl : BELTARIABasicControl
    {
        private System.ComponentModel.IContainer components;
        private BELTARIATabControl tabTasks;
        private TabPage tabPageStatus;
        private BELTARIARadioButton rbActive;
        private BELTARIARadioButton rbIncoming;
        private BELTARIARadioButton rbUninstalled;
        private BELTARIARadioButton rbInactive;
        private BELTARIARadioButton rbRejected;
        private TabPage tabPageType;
        private BELTARIARadioButton rbSystem;
        private BELTARIARadioButton rbDataCollection;
        private BELTARIARadioButton rbDbMaintenance;
        private Label lblNavigatorTitle;

        /// <summary>
        /// Indexes of the two tab pages, matching the order in which InitializeComponent adds
        /// tabPageStatus and then tabPageType to tabTasks.
        /// </summary>
        protected readonly int StatusTabIndex = 0;
        protected readonly int CategoryTabIndex = 1;
       
        #region Overrides

        #region Form
        public TaskNavigatorControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            lblNavigatorTitle.Text = GeneralResources.Navigator_Title_Task;
            tabPageStatus.Text = GeneralResources.Navigator_Tab_ByStatus;
            tabPageType.Text = GeneralResources.Navigator_Tab_ByCategory;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion

        #region Public & Internal Members

        /// <summary>
        /// Refresh all the count related to tasks.
        /// </summary>
        public void RefreshCount(TaskCount count)
        {
            // Each total is passed as the only format argument to its resource pattern, so the
            // caption wording comes entirely from the resources.
            rbIncoming.Text = string.Format(GeneralResources.Task_Status_Incoming, count.Incoming);
            rbActive.Text = string.Format(GeneralResources.Task_Status_Active, count.Active);
            rbInactive.Text = string.Format(GeneralResources.Task_Status_Inactive, count.Inactive);
            rbRejected.Text = string.Format(GeneralResources.Task_Status_Rejected, count.Rejected);
            rbUninstalled.Text = string.Format(GeneralResources.Task_Status_Uninstalled, count.Uninstalled);
            
            rbDataCollection.Text = string.Format(GeneralResources.Task_Category_DataCollection, count.DataCollection);
            rbDbMaintenance.Text = string.Format(GeneralResources.Task_Category_DBMaintenance, count.DbMaintainance);
            rbSystem.Text = string.Format(GeneralResources.Task_Category_System, count.System);
    
        }

        /// <summary>
        /// Check the appropriate radio button for the given Task Status.
        /// </summary>
        internal void SetTaskStatus(TaskStatus status)
        {
            // Switching to the status tab first raises SelectedIndexChanged when the tab actually
            // changes, so TaskHandler is already filtering by status before the button's own event
            // runs. A status with no case below leaves the current check untouched.
            tabTasks.SelectedIndex = StatusTabIndex;
            switch (status)
            {
                case TaskStatus.New:
                    rbIncoming.Checked = true;
                    break;
                case TaskStatus.Active:
                    rbActive.Checked = true;
                    break;
                case TaskStatus.Inactive:
                    rbInactive.Checked = true;
                    break;
                case TaskStatus.Rejected:
                    rbRejected.Checked = true;
                    break;
                case TaskStatus.Uninstalled:
                    rbUninstalled.Checked = true; 
                    break;
            }
        }

        /// <summary>
        /// Force reload the selected tasks.
        /// </summary>
        /// <param name="menuTag">menutag associated with the menu item.</param>
        public void TriggerFromMenu(string menuTag)
        {
            //Force reload the corresponding tasks.
            string[] arItems = menuTag.Split('\\');
            RadioButton rb = null;
            // Uses the third backslash-separated segment of the tag; for "A\B\Active" the segments
            // are A, B and Active, so rbActive is chosen.
            switch (arItems[2])
            {
                case "New":
                    rb = rbIncoming;
                    break;
                case "Active":
                    rb = rbActive;
                    break;
                case "Inactive":
                    rb = rbInactive;
                    break;
                case "Rejected":
                    rb = rbRejected;
                    break;
                case "Uninstalled":
                    rb = rbUninstalled;
                    break;
            }
            tabTasks.SelectedIndex = StatusTabIndex;
            // Setting Checked to true on a button that is already checked raises no
            // CheckedChanged, so the action is built from the menu tag and run directly to force
            // the reload; otherwise checking the button lets radioButton_SelectedChanged dispatch
            // its Tag.
            if (rb.Checked)
            {
                Action.Create(menuTag).Execute();
            }
            else
            {
                rb.Checked = true;
            }
        }
        #endregion

        #region Private & Protected Members

        protected TaskHandler TaskHandler
        {
            get
            {
                // Looked up on every access rather than cached, so it follows whatever TaskHandler
                // the console currently holds.
                return MainConsole.Instance.TaskHandler;
            }
        }

        #region Event Handlers
        private void tabTasks_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 turns status filtering on; the category tab turns it off, and the list is
            // refreshed with the new mode.
            TaskHandler.FilterByStatus = tabTasks.SelectedIndex == StatusTabIndex;
            TaskHandler.Refresh();
        }

        /// <summary>
        /// Handle the Radio Buttons on the Tasks Navigator.  Pass the tag to the RSPUIHelper to process
        /// further.
        /// </summary>
        /// <param name="sender">Radio Button</param>
        private void radioButton_SelectedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for the button being cleared as well as the one being checked;
            // skipping the cleared one means a switch dispatches exactly one action.
            if ((!(sender is RadioButton)) || !((sender as RadioButton).Checked))
            {
                return;
            }

            RSPUIHelper.HandleAction((sender as RadioButton).Tag as string);
        }
        #endregion
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Radio buttons on tabPageStatus and tabPageType sit in different containers, so each tab
        /// keeps its own checked default, rbIncoming and rbDataCollection. Their Checked flags are
        /// set before CheckedChanged is wired, so these defaults raise no action during
        /// construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblNavigatorTitle = new Label();
            this.tabTasks = new BELTARIATabControl();
            this.tabPageStatus = new TabPage();
            this.rbActive = new BELTARIARadioButton();
            this.rbIncoming = new BELTARIARadioButton();
            this.rbUninstalled = new BELTARIARadioButton();
            this.rbInactive = new BELTARIARadioButton();
            this.rbRejected = new BELTARIARadioButton();
            this.tabPageType = new TabPage();
            this.rbSystem = new BELTARIARadioButton();
            this.rbDataCollection = new BELTARIARadioButton();
            this.rbDbMaintenance = new BELTARIARadioButton();
            this.tabTasks.SuspendLayout();
            this.tabPageStatus.SuspendLayout();
            this.tabPageType.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNavigatorTitle
            // 
            this.lblNavigatorTitle.AutoSize = true;
            this.lblNavigatorTitle.BackColor = Color.Transparent;
            this.lblNavigatorTitle.Font = new Font("Arial", 9.75F, FontStyle.Bold);
            this.lblNavigatorTitle.ForeColor = Color.FromArgb(13, 51, 113);
            this.lblNavigatorTitle.ImeMode = ImeMode.NoControl;
            this.lblNavigatorTitle.Location = new Point(4, 7);
            this.lblNavigatorTitle.Name = "lblNavigatorTitle";
            this.lblNavigatorTitle.Size = new Size(77, 16);
            this.lblNavigatorTitle.TabIndex = 17;
            this.lblNavigatorTitle.Text = "Task View:";
            // 
            // tabTasks
            // 
            this.tabTasks.BackColor = Color.Transparent;
            this.tabTasks.BorderColor = Color.LightBlue;
            this.tabTasks.Controls.Add(this.tabPageStatus);
            this.tabTasks.Controls.Add(this.tabPageType);
            this.tabTasks.FocusedHeaderColor = Color.Gold;
            this.tabTasks.Location = new Point(4, 37);
            this.tabTasks.Name = "tabTasks";
            this.tabTasks.SelectedIndex = 0;
            this.tabTasks.SelectedPageHeaderColor = Color.White;
            this.tabTasks.SelectedTabHeaderIsBold = true;
            this.tabTasks.SelectedTabHeaderIsUnderline = false;
            this.tabTasks.Size = new Size(173, 172);
            this.tabTasks.TabIndex = 8;
            this.tabTasks.SelectedIndexChanged += new EventHandler(this.tabTasks_SelectedIndexChanged);
            // 
            // tabPageStatus
            // 
            this.tabPageStatus.BackColor = Color.White;
            this.tabPageStatus.Controls.Add(this.rbActive);
            this.tabPageStatus.Controls.Add(this.rbIncoming);
            this.tabPageStatus.Controls.Add(this.rbUninstalled);
            this.tabPageStatus.Controls.Add(this.rbInactive);
            this.tabPageStatus.Controls.Add(this.rbRejected);
            this.tabPageStatus.ForeColor = Color.Black;
            this.tabPageStatus.Location = new Point(4, 25);
            this.tabPageStatus.Name = "tabPageStatus";
            this.tabPageStatus.Padding = new Padding(3);
            this.tabPageStatus.Size = new Size(165, 143);
            this.tabPageStatus.TabIndex = 0;
            this.tabPageStatus.Text = "By Status";
            this.tabPageStatus.UseVisualStyleBackColor = true;
            // 
            // rbActive
            // 
            this.rbActive.AutoSize = true;
            this.rbActive.BackColor = Color.Transparent;
            this.rbActive.ForeColor = Color.Black;
            this.rbActive.ImeMode = ImeMode.NoControl;
            this.rbActive.Location = new Point(6, 29);
            this.rbActive.Name = "rbActive";
            this.rbActive.Size = new Size(55, 17);
            this.rbActive.TabIndex = 8;
            this.rbActive.Tag = "Tasks\\Active";
            this.rbActive.Text = "Active";
            this.rbActive.UseVisualStyleBackColor = false;
            this.rbActive.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbIncoming
            // 
            this.rbIncoming.AutoSize = true;
            this.rbIncoming.BackColor = Color.Transparent;
            this.rbIncoming.Checked = true;
            this.rbIncoming.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.rbIncoming.ImeMode = ImeMode.NoControl;
            this.rbIncoming.Location = new Point(6, 6);
            this.rbIncoming.Name = "rbIncoming";
            this.rbIncoming.Size = new Size(121, 17);
            this.rbIncoming.TabIndex = 6;
            this.rbIncoming.TabStop = true;
            this.rbIncoming.Tag = "Tasks\\New";
            this.rbIncoming.Text = "To Be Approved ";
            this.rbIncoming.UseVisualStyleBackColor = false;
            this.rbIncoming.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbUninstalled
            // 
            this.rbUninstalled.AutoSize = true;
            this.rbUninstalled.BackColor = Color.Transparent;
            this.rbUninstalled.ForeColor = Color.Black;
            this.rbUninstalled.ImeMode = ImeMode.NoControl;
            this.rbUninstalled.Location = new Point(6, 98);
            this.rbUninstalled.Name = "rbUninstalled";
            this.rbUninstalled.Size = new Size(77, 17);
            this.rbUninstalled.TabIndex = 17;
            this.rbUninstalled.Tag = "Tasks\\Uninstalled";
            this.rbUninstalled.Text = "Uninstalled";
            this.rbUninstalled.UseVisualStyleBackColor = false;
            this.rbUninstalled.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbInactive
            // 
            this.rbInactive.AutoSize = true;
            this.rbInactive.BackColor = Color.Transparent;
            this.rbInactive.ForeColor = Color.Black;
            this.rbInactive.ImeMode = ImeMode.NoControl;
            this.rbInactive.Location = new Point(6, 52);
            this.rbInactive.Name = "rbInactive";
            this.rbInactive.Size = new Size(63, 17);
            this.rbInactive.TabIndex = 13;
            this.rbInactive.Tag = "Tasks\\Inactive";
            this.rbInactive.Text = "Inactive";
            this.rbInactive.UseVisualStyleBackColor = false;
            this.rbInactive.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbRejected
            // 
            this.rbRejected.AutoSize = true;
            this.rbRejected.BackColor = Color.Transparent;
            this.rbRejected.ForeColor = Color.Black;
            this.rbRejected.ImeMode = ImeMode.NoControl;
            this.rbRejected.Location = new Point(6, 75);
            this.rbRejected.Name = "rbRejected";
            this.rbRejected.Size = new Size(68, 17);
            this.rbRejected.TabIndex = 16;
            this.rbRejected.Tag = "Tasks\\Rejected";
            this.rbRejected.Text = "Rejected";
            this.rbRejected.UseVisualStyleBackColor = false;
            this.rbRejected.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // tabPageType
            // 
            this.tabPageType.BackColor = Color.White;
            this.tabPageType.Controls.Add(this.rbSystem);
            this.tabPageType.Controls.Add(this.rbDataCollection);
            this.tabPageType.Controls.Add(this.rbDbMaintenance);
            this.tabPageType.ForeColor = Color.Black;
            this.tabPageType.Location = new Point(4, 25);
            this.tabPageType.Name = "tabPageType";
            this.tabPageType.Padding = new Padding(3);
            this.tabPageType.Size = new Size(165, 143);
            this.tabPageType.TabIndex = 1;
            this.tabPageType.Text = "By Category";
            this.tabPageType.UseVisualStyleBackColor = true;
            // 
            // rbSystem
            // 
            this.rbSystem.AutoSize = true;
            this.rbSystem.BackColor = Color.Transparent;
            this.rbSystem.ImeMode = ImeMode.NoControl;
            this.rbSystem.Location = new Point(15, 78);
            this.rbSystem.Name = "rbSystem";
            this.rbSystem.Size = new Size(86, 17);
            this.rbSystem.TabIndex = 13;
            this.rbSystem.TabStop = true;
            this.rbSystem.Tag = "Tasks\\System";
            this.rbSystem.Text = "System Task";
            this.rbSystem.UseVisualStyleBackColor = false;
            this.rbSystem.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbDataCollection
            // 
            this.rbDataCollection.AutoSize = true;
            this.rbDataCollection.BackColor = Color.Transparent;
            this.rbDataCollection.Checked = true;
            this.rbDataCollection.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
            this.rbDataCollection.ImeMode = ImeMode.NoControl;
            this.rbDataCollection.Location = new Point(15, 16);
            this.rbDataCollection.Name = "rbDataCollection";
            this.rbDataCollection.Size = new Size(112, 17);
            this.rbDataCollection.TabIndex = 7;
            this.rbDataCollection.TabStop = true;
            this.rbDataCollection.Tag = "Tasks\\DataCollection";
            this.rbDataCollection.Text = "Data Collection";
            this.rbDataCollection.UseVisualStyleBackColor = false;
            this.rbDataCollection.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // rbDbMaintenance
            // 
            this.rbDbMaintenance.AutoSize = true;
            this.rbDbMaintenance.BackColor = Color.Transparent;
            this.rbDbMaintenance.ForeColor = Color.Black;
            this.rbDbMaintenance.ImeMode = ImeMode.NoControl;
            this.rbDbMaintenance.Location = new Point(15, 47);
            this.rbDbMaintenance.Name = "rbDbMaintenance";
            this.rbDbMaintenance.Size = new Size(105, 17);
            this.rbDbMaintenance.TabIndex = 12;
            this.rbDbMaintenance.Tag = "Tasks\\DBMaintenance";
            this.rbDbMaintenance.Text = "DB Maintenance";
            this.rbDbMaintenance.UseVisualStyleBackColor = false;
            this.rbDbMaintenance.CheckedChanged += new EventHandler(this.radioButton_SelectedChanged);
            // 
            // TaskNavigatorControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblNavigatorTitle);
            this.Controls.Add(this.tabTasks);
            this.Name = "TaskNavigatorControl";
            this.Size = new Size(184, 226);
            this.tabTasks.ResumeLayout(false);
            this.tabPageStatus.ResumeLayout(false);
            this.tabPageStatus.PerformLayout();
            this.tabPageType.ResumeLayout(false);
            this.tabPageType.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
