/*
 * A WinForms user control that shows the tasks held by a TaskHandler in a grid, with action
 * buttons that match the status of the selected task. The constructor creates the handler and
 * subscribes to its refresh, count and button events. It also records the designer positions of
 * four buttons for RSPUIHelper.DisplayButtons. A handler refresh rebinds the grid through
 * RefreshTasks and then raises OnHandlerRefreshed. Selection changes and the handler's button
 * event both run RefreshTaskButtonStatus, which sets the visible buttons and the shared action
 * menu items. A button click passes the button's Tag string to RSPUIHelper.HandleAction, and
 * double-clicking a row opens FormTask for the selected task.
 */
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Utilities;
using BELTARIA.Agent.Common.Entities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Console.Controls
{
    public class TaskListControl : BELTARIABasicControl
    {
        #region Designer Declaration
        private IContainer components = null;
        private Label lblEmptyMessage;
        private Button btnTasksView;
        private Button btnTasksDeactivate;
        private Button btnTasksActivate;
        private Label lblTasksTitle;
        private BELTARIADataGridView grdTasks;
        private Button btnTasksUninstall;
        private Button btnTasksReject;
        private Button btnTasksApprove;
        private Panel plHeader;
        private Panel plButtons;
        private DataGridViewTextBoxColumn colTasks_Name;
        private DataGridViewTextBoxColumn colTasks_Description;
        private DataGridViewTextBoxColumn colTasks_Version;
        private DataGridViewTextBoxColumn colTasks_PublishDate;
        private DataGridViewTextBoxColumn colTasks_Guid;
        #endregion

        #region Declaration
        private TaskHandler taskHandler;

        /// <summary>
        /// Holds the designer positions of Approve, Reject, Uninstall and View, at x = 12, 94, 175
        /// and 258. Activate and Deactivate sit at the same point as Approve, so they add no
        /// position. The status mapping below never makes more than four buttons visible at once.
        /// </summary>
        private List<Point> taskActionButtonLocationList = new List<Point>();
        /// <summary>
        /// Holds all six action buttons, which RefreshTaskButtonStatus passes to DisplayButtons
        /// together with the subset that should show.
        /// </summary>
        private List<Button> allTaskActionButtons = new List<Button>();
        #endregion

        #region Properties
        /// <summary>
        /// The handler is created once in the constructor and never replaced, so subscribers see
        /// the same instance for the life of the control.
        /// </summary>
        public TaskHandler TaskHandler
        {
            get { return taskHandler; }
        }

        /// <summary>
        /// Read from the MainConsole singleton on every access; ViewTask hands it to FormTask.
        /// </summary>
        protected ResultHandler ResultHandler
        {
            get { return MainConsole.Instance.ResultHandler; }
        }
        #endregion

        #region Event Declaration
        /// <summary>
        /// Raised after the grid has been rebound, so listeners see the refreshed rows; this
        /// control is the sender.
        /// </summary>
        public event EventHandler OnHandlerRefreshed;
        /// <summary>
        /// Passes the handler's CountRefresh on to listeners, with this control as the sender
        /// instead of the handler.
        /// </summary>
        public event EventHandler OnCountRefreshed;
        #endregion

        #region Constructors
        public TaskListControl()
        {
            this.InitializeComponent();

            #region Initialize Task Data Handler
            // The handler is subscribed here, after InitializeComponent, because its callbacks
            // touch the grid and buttons, which must already exist.
            this.taskHandler = new TaskHandler();
            this.taskHandler.ButtonRefresh += new EventHandler(taskHandler_ButtonRefresh);
            this.taskHandler.CountRefresh += new EventHandler(taskHandler_CountRefresh);
            this.taskHandler.OnRefreshed += new HandlerDataRefreshDelegate(taskHandler_OnRefreshed);
            #endregion

            #region Standardize All Action Buttons' locations
            // These Location values are read after InitializeComponent has run, so they are the
            // designer coordinates.
            taskActionButtonLocationList.Add(btnTasksApprove.Location);
            taskActionButtonLocationList.Add(btnTasksReject.Location);
            taskActionButtonLocationList.Add(btnTasksUninstall.Location);
            taskActionButtonLocationList.Add(btnTasksView.Location);

            allTaskActionButtons.Add(btnTasksApprove);
            allTaskActionButtons.Add(btnTasksReject);
            allTaskActionButtons.Add(btnTasksActivate);
            allTaskActionButtons.Add(btnTasksDeactivate);
            allTaskActionButtons.Add(btnTasksUninstall);
            allTaskActionButtons.Add(btnTasksView);
            #endregion

            this.grdTasks.AdjustDatagridStyle();

            //Standardize the Location of Empty Message
            lblEmptyMessage.Location = new Point(10, 40);
        }
        #endregion

        #region Component Designer generated code
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The header panel is docked to the top and holds the title and a
        /// bottom-docked button bar, and the grid fills the rest. The grid columns bind by
        /// DataPropertyName, and the hidden Guid column is the one GetSelectedTaskGuid reads. All
        /// buttons start disabled, and Activate and Deactivate also start hidden. WinForms docks
        /// controls in reverse z-order: plHeader is added last, so it claims the top strip first
        /// and the grid fills what remains.
        /// </summary>
        private void InitializeComponent()
        {
            DataGridViewCellStyle alternatingRowsStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle columnHeadersStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle defaultCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle rowsStyle = new DataGridViewCellStyle();
            this.lblEmptyMessage = new Label();
            this.btnTasksView = new Button();
            this.btnTasksDeactivate = new Button();
            this.btnTasksActivate = new Button();
            this.lblTasksTitle = new Label();
            this.btnTasksUninstall = new Button();
            this.btnTasksReject = new Button();
            this.btnTasksApprove = new Button();
            this.plHeader = new Panel();
            this.plButtons = new Panel();
            this.grdTasks = new BELTARIADataGridView();
            this.colTasks_Name = new DataGridViewTextBoxColumn();
            this.colTasks_Description = new DataGridViewTextBoxColumn();
            this.colTasks_Version = new DataGridViewTextBoxColumn();
            this.colTasks_PublishDate = new DataGridViewTextBoxColumn();
            this.colTasks_Guid = new DataGridViewTextBoxColumn();
            this.plHeader.SuspendLayout();
            this.plButtons.SuspendLayout();
            ((ISupportInitialize)(this.grdTasks)).BeginInit();
            this.SuspendLayout();
            // 
            // lblEmptyMessage
            // 
            this.lblEmptyMessage.AutoSize = true;
            this.lblEmptyMessage.Font = new Font("Tahoma", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblEmptyMessage.ForeColor = Color.Black;
            this.lblEmptyMessage.ImeMode = ImeMode.NoControl;
            this.lblEmptyMessage.Location = new Point(9, 106);
            this.lblEmptyMessage.Name = "lblEmptyMessage";
            this.lblEmptyMessage.Size = new Size(139, 16);
            this.lblEmptyMessage.TabIndex = 22;
            this.lblEmptyMessage.Text = "No task in current view";
            this.lblEmptyMessage.Visible = false;
            // 
            // btnTasksView
            // 
            this.btnTasksView.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTasksView.Enabled = false;
            this.btnTasksView.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTasksView.ImeMode = ImeMode.NoControl;
            this.btnTasksView.Location = new Point(258, 5);
            this.btnTasksView.Name = "btnTasksView";
            this.btnTasksView.Size = new Size(80, 24);
            this.btnTasksView.TabIndex = 18;
            this.btnTasksView.Tag = "TaskAction\\Config";
            this.btnTasksView.Text = "View";
            this.btnTasksView.UseVisualStyleBackColor = false;
            this.btnTasksView.Click += new EventHandler(this.buttons_Clicked);
            // 
            // btnTasksDeactivate
            // 
            this.btnTasksDeactivate.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTasksDeactivate.Enabled = false;
            this.btnTasksDeactivate.FlatAppearance.BorderSize = 0;
            this.btnTasksDeactivate.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTasksDeactivate.ImeMode = ImeMode.NoControl;
            this.btnTasksDeactivate.Location = new Point(12, 5);
            this.btnTasksDeactivate.Margin = new Padding(0);
            this.btnTasksDeactivate.Name = "btnTasksDeactivate";
            this.btnTasksDeactivate.Size = new Size(80, 24);
            this.btnTasksDeactivate.TabIndex = 15;
            this.btnTasksDeactivate.Tag = "TaskAction\\Deactivate";
            this.btnTasksDeactivate.Text = "Deactivate";
            this.btnTasksDeactivate.UseVisualStyleBackColor = false;
            this.btnTasksDeactivate.Visible = false;
            this.btnTasksDeactivate.Click += new EventHandler(this.buttons_Clicked);
            // 
            // btnTasksActivate
            // 
            this.btnTasksActivate.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTasksActivate.Enabled = false;
            this.btnTasksActivate.FlatAppearance.BorderSize = 0;
            this.btnTasksActivate.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTasksActivate.ImeMode = ImeMode.NoControl;
            this.btnTasksActivate.Location = new Point(12, 5);
            this.btnTasksActivate.Margin = new Padding(0);
            this.btnTasksActivate.Name = "btnTasksActivate";
            this.btnTasksActivate.Size = new Size(80, 24);
            this.btnTasksActivate.TabIndex = 14;
            this.btnTasksActivate.Tag = "TaskAction\\Activate";
            this.btnTasksActivate.Text = "Activate";
            this.btnTasksActivate.UseVisualStyleBackColor = false;
            this.btnTasksActivate.Visible = false;
            this.btnTasksActivate.Click += new EventHandler(this.buttons_Clicked);
            // 
            // lblTasksTitle
            // 
            this.lblTasksTitle.AutoSize = true;
            this.lblTasksTitle.Font = new Font("Tahoma", 9F, FontStyle.Bold);
            this.lblTasksTitle.ForeColor = Color.FromArgb(13, 51, 113);
            this.lblTasksTitle.ImeMode = ImeMode.NoControl;
            this.lblTasksTitle.Location = new Point(9, 10);
            this.lblTasksTitle.Name = "lblTasksTitle";
            this.lblTasksTitle.Size = new Size(106, 14);
            this.lblTasksTitle.TabIndex = 21;
            this.lblTasksTitle.Text = "To-Be Approved";
            // 
            // btnTasksUninstall
            // 
            this.btnTasksUninstall.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTasksUninstall.Enabled = false;
            this.btnTasksUninstall.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTasksUninstall.ImeMode = ImeMode.NoControl;
            this.btnTasksUninstall.Location = new Point(175, 5);
            this.btnTasksUninstall.Name = "btnTasksUninstall";
            this.btnTasksUninstall.Size = new Size(80, 24);
            this.btnTasksUninstall.TabIndex = 17;
            this.btnTasksUninstall.Tag = "TaskAction\\Uninstall";
            this.btnTasksUninstall.Text = "Uninstall";
            this.btnTasksUninstall.UseVisualStyleBackColor = false;
            this.btnTasksUninstall.Click += new EventHandler(this.buttons_Clicked);
            // 
            // btnTasksReject
            // 
            this.btnTasksReject.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTasksReject.Enabled = false;
            this.btnTasksReject.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTasksReject.ImeMode = ImeMode.NoControl;
            this.btnTasksReject.Location = new Point(94, 5);
            this.btnTasksReject.Name = "btnTasksReject";
            this.btnTasksReject.Size = new Size(80, 24);
            this.btnTasksReject.TabIndex = 16;
            this.btnTasksReject.Tag = "TaskAction\\Reject";
            this.btnTasksReject.Text = "Reject";
            this.btnTasksReject.UseVisualStyleBackColor = false;
            this.btnTasksReject.Click += new EventHandler(this.buttons_Clicked);
            // 
            // btnTasksApprove
            // 
            this.btnTasksApprove.BackColor = Color.FromArgb(253, 236, 136);
            this.btnTasksApprove.Enabled = false;
            this.btnTasksApprove.FlatAppearance.BorderSize = 0;
            this.btnTasksApprove.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnTasksApprove.ImeMode = ImeMode.NoControl;
            this.btnTasksApprove.Location = new Point(12, 5);
            this.btnTasksApprove.Margin = new Padding(0);
            this.btnTasksApprove.Name = "btnTasksApprove";
            this.btnTasksApprove.Size = new Size(80, 24);
            this.btnTasksApprove.TabIndex = 13;
            this.btnTasksApprove.Tag = "TaskAction\\Approve";
            this.btnTasksApprove.Text = "Approve";
            this.btnTasksApprove.UseVisualStyleBackColor = false;
            this.btnTasksApprove.Click += new EventHandler(this.buttons_Clicked);
            // 
            // plHeader
            // 
            this.plHeader.BackColor = Color.Transparent;
            this.plHeader.Controls.Add(this.plButtons);
            this.plHeader.Controls.Add(this.lblTasksTitle);
            this.plHeader.Dock = DockStyle.Top;
            this.plHeader.Location = new Point(0, 0);
            this.plHeader.Name = "plHeader";
            this.plHeader.Size = new Size(724, 66);
            this.plHeader.TabIndex = 23;
            // 
            // plButtons
            // 
            this.plButtons.BackColor = Color.FromArgb(131, 172, 216);
            this.plButtons.Controls.Add(this.btnTasksDeactivate);
            this.plButtons.Controls.Add(this.btnTasksApprove);
            this.plButtons.Controls.Add(this.btnTasksView);
            this.plButtons.Controls.Add(this.btnTasksReject);
            this.plButtons.Controls.Add(this.btnTasksUninstall);
            this.plButtons.Controls.Add(this.btnTasksActivate);
            this.plButtons.Dock = DockStyle.Bottom;
            this.plButtons.Location = new Point(0, 32);
            this.plButtons.Name = "plButtons";
            this.plButtons.Size = new Size(724, 34);
            this.plButtons.TabIndex = 24;
            // 
            // grdTasks
            // 
            this.grdTasks.AllowUserToAddRows = false;
            this.grdTasks.AllowUserToDeleteRows = false;
            this.grdTasks.AllowUserToOrderColumns = true;
            this.grdTasks.AllowUserToResizeRows = false;
            alternatingRowsStyle.BackColor = Color.FromArgb(223, 232, 246);
            alternatingRowsStyle.ForeColor = Color.Black;
            alternatingRowsStyle.SelectionBackColor = Color.FromArgb(250, 245, 172);
            alternatingRowsStyle.SelectionForeColor = Color.Black;
            alternatingRowsStyle.WrapMode = DataGridViewTriState.False;
            this.grdTasks.AlternatingRowsDefaultCellStyle = alternatingRowsStyle;
            this.grdTasks.BackgroundColor = Color.White;
            this.grdTasks.BorderStyle = BorderStyle.None;
            this.grdTasks.CellBorderStyle = DataGridViewCellBorderStyle.None;
            this.grdTasks.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            columnHeadersStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = Color.FromArgb(226, 229, 233);
            columnHeadersStyle.Font = new Font("Tahoma", 8.25F);
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            columnHeadersStyle.WrapMode = DataGridViewTriState.False;
            this.grdTasks.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.grdTasks.Columns.AddRange(new DataGridViewColumn[] {
                this.colTasks_Name,
                this.colTasks_Description,
                this.colTasks_Version,
                this.colTasks_PublishDate,
                this.colTasks_Guid});
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = SystemColors.GradientInactiveCaption;
            defaultCellStyle.Font = new Font("Tahoma", 8.25F);
            defaultCellStyle.ForeColor = Color.Transparent;
            defaultCellStyle.SelectionBackColor = SystemColors.Info;
            defaultCellStyle.SelectionForeColor = SystemColors.ControlText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            this.grdTasks.DefaultCellStyle = defaultCellStyle;
            this.grdTasks.Dock = DockStyle.Fill;
            this.grdTasks.EnableHeadersVisualStyles = false;
            this.grdTasks.GridColor = Color.FromArgb(183, 184, 184);
            this.grdTasks.Location = new Point(0, 66);
            this.grdTasks.MultiSelect = false;
            this.grdTasks.Name = "grdTasks";
            this.grdTasks.RowHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
            this.grdTasks.RowHeadersVisible = false;
            rowsStyle.BackColor = Color.White;
            rowsStyle.ForeColor = Color.Black;
            rowsStyle.SelectionBackColor = Color.FromArgb(250, 245, 172);
            rowsStyle.SelectionForeColor = Color.Black;
            this.grdTasks.RowsDefaultCellStyle = rowsStyle;
            this.grdTasks.RowTemplate.DefaultCellStyle.ForeColor = Color.Black;
            this.grdTasks.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.FromArgb(253, 241, 211);
            this.grdTasks.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.grdTasks.Size = new Size(724, 438);
            this.grdTasks.TabIndex = 19;
            this.grdTasks.CellDoubleClick += new DataGridViewCellEventHandler(this.grdTasks_CellDoubleClick);
            this.grdTasks.SelectionChanged += new EventHandler(this.grdTasks_SelectionChanged);
            // 
            // colTasks_Name
            // 
            this.colTasks_Name.DataPropertyName = "Name";
            this.colTasks_Name.HeaderText = "Name";
            this.colTasks_Name.Name = "colTasks_Name";
            this.colTasks_Name.ReadOnly = true;
            this.colTasks_Name.Width = 150;
            // 
            // colTasks_Description
            // 
            this.colTasks_Description.DataPropertyName = "Description";
            this.colTasks_Description.HeaderText = "Description";
            this.colTasks_Description.Name = "colTasks_Description";
            this.colTasks_Description.ReadOnly = true;
            this.colTasks_Description.Width = 300;
            // 
            // colTasks_Version
            // 
            this.colTasks_Version.DataPropertyName = "Version";
            this.colTasks_Version.HeaderText = "Version";
            this.colTasks_Version.Name = "colTasks_Version";
            this.colTasks_Version.ReadOnly = true;
            this.colTasks_Version.Width = 80;
            // 
            // colTasks_PublishDate
            // 
            this.colTasks_PublishDate.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.colTasks_PublishDate.DataPropertyName = "PublishDate";
            this.colTasks_PublishDate.HeaderText = "Publication Date";
            this.colTasks_PublishDate.Name = "colTasks_PublishDate";
            this.colTasks_PublishDate.ReadOnly = true;
            // 
            // colTasks_Guid
            // 
            this.colTasks_Guid.DataPropertyName = "Guid";
            this.colTasks_Guid.HeaderText = "GUID";
            this.colTasks_Guid.Name = "colTasks_Guid";
            this.colTasks_Guid.Visible = false;
            // 
            // TaskListControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.lblEmptyMessage);
            this.Controls.Add(this.grdTasks);
            this.Controls.Add(this.plHeader);
            this.Name = "TaskListControl";
            this.Size = new Size(724, 504);
            this.plHeader.ResumeLayout(false);
            this.plHeader.PerformLayout();
            this.plButtons.ResumeLayout(false);
            ((ISupportInitialize)(this.grdTasks)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Resources Handling
        /// <summary>
        /// Replaces the designer's English texts with resource strings once the control loads. The
        /// hidden GUID column keeps its designer header.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            //Buttons
            btnTasksActivate.Text = GeneralResources.Button_Activate;
            btnTasksApprove.Text = GeneralResources.Button_Approve;
            btnTasksDeactivate.Text = GeneralResources.Button_Deactivate;
            btnTasksReject.Text = GeneralResources.Button_Reject;
            btnTasksUninstall.Text = GeneralResources.Button_Uninstall;
            btnTasksView.Text = GeneralResources.Button_View;

            //Labels
            lblEmptyMessage.Text = GeneralResources.Task_Label_EmptyMessage;

            //Grid
            colTasks_Name.HeaderText = GeneralResources.Task_Column_Name;
            colTasks_Description.HeaderText = GeneralResources.Task_Column_Description;
            colTasks_Version.HeaderText = GeneralResources.Task_Column_Version;
            colTasks_PublishDate.HeaderText = GeneralResources.Task_Column_PublicationDate;
        }
        #endregion

        #region Event Registration
        /// <summary>
        /// Rebinds first, so the grid already shows the new data when OnHandlerRefreshed fires.
        /// </summary>
        private void taskHandler_OnRefreshed(AbstractHandler handler)
        {
            this.RefreshTasks();

            if (OnHandlerRefreshed != null)
            {
                OnHandlerRefreshed(this, new EventArgs());
            }
        }

        private void taskHandler_CountRefresh(object sender, EventArgs e)
        {
            if (OnCountRefreshed != null)
            {
                OnCountRefreshed(this, new EventArgs());
            }
        }

        private void taskHandler_ButtonRefresh(object sender, EventArgs e)
        {
            this.RefreshTaskButtonStatus();
        }
        #endregion

        #region RefreshTasks
        /// <summary>
        /// AutoGenerateColumns is turned off before DataSource is set, so only the five designer
        /// columns appear, each matched to a property by DataPropertyName.
        /// </summary>
        public void RefreshTasks()
        {
            lblTasksTitle.Text = this.TaskHandler.HeaderText;
            this.grdTasks.AutoGenerateColumns = false;
            this.grdTasks.DataSource = this.TaskHandler.DisplayData;
        }
        #endregion

        #region Task Operation Methods

        /// <summary>
        /// Returns null when no row is selected. MultiSelect is false, so there is at most one
        /// selected row, and its GUID comes from the hidden column, addressed by its Name.
        /// </summary>
        public string GetSelectedTaskGuid()
        {
            if (grdTasks.SelectedRows.Count == 0)
            {
                LogManager.Logger.Debug("No task selected");
                return null;
            }

            return grdTasks.SelectedRows[0].Cells["colTasks_Guid"].Value.ToString();
        }

        /// <summary>
        /// Returns null when nothing is selected; otherwise it looks the task up in the handler by
        /// its GUID.
        /// </summary>
        private TaskEntity GetSelectedTask()
        {
            string entityGuid = GetSelectedTaskGuid();
            if (entityGuid == null)
            {
                return null;
            }

            return TaskHandler.GetTask(entityGuid);
        }


        /// <summary>
        /// Opens the task form modally, so this call returns only after the dialog closes.
        /// </summary>
        private void ViewTask()
        {
            FormTask frmTask = new FormTask(TaskHandler, ResultHandler, GetSelectedTaskGuid());
            frmTask.ShowDialog();
        }

        #endregion

        #region Button Clicked
        /// <summary>
        /// Ignores any sender that is not a Button. The Tag, such as "TaskAction\\Approve", is the
        /// action key passed on.
        /// </summary>
        private void buttons_Clicked(object sender, EventArgs e)
        {
            if (!(sender is Button))
            {
                return;
            }

            RSPUIHelper.HandleAction((sender as Button).Tag as string);
        }
        #endregion

        #region Double Click Rows

        /// <summary>
        /// A RowIndex of -1 means the column header was double-clicked, so only real rows open the
        /// task form.
        /// </summary>
        private void grdTasks_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            this.ViewTask();
        }

        #endregion

        #region Manage Grid Row Selection Change

        private void grdTasks_SelectionChanged(object sender, EventArgs e)
        {
            this.RefreshTaskButtonStatus();
        }

        /// <summary>
        /// Display Action Buttons accordingly, based on task status
        /// Its Widget mapping is defined IN THIS CLASS ONLY, for the sake of convinience
        /// </summary>
        public void RefreshTaskButtonStatus()
        {
            // These three flags are a second gate on Approve, Activate and Deactivate, applied
            // only when building the visible list. The menu items below use the btn flags alone.
            bool taskApprove = true;
            bool taskActivate = false;
            bool taskInactivate = false;

            bool btnApprove = false;
            bool btnReject = false;
            bool btnActivate = false;
            bool btnInactivate = false;
            bool btnUninstall = false;
            // With no selection, every flag stays false, so no button is visible and all six menu
            // items are disabled.
            bool btnView = false;//View button is visible whenever a task is selected because View button is only for GUI display;	

            TaskEntity task = GetSelectedTask();
            if (task != null)
            {
                btnView = true;

                // Any category other than System counts as public. System tasks never get Approve,
                // Reject or Uninstall; for example, an Active System task shows only Deactivate
                // and View.
                bool isPublicTask = (task.Category != TaskCategory.System);

                switch (task.Status)
                {
                    case TaskStatus.New:
                        btnApprove = isPublicTask;
                        btnReject = isPublicTask;
                        btnActivate = false;
                        btnInactivate = false;
                        btnUninstall = false;
                        break;
                    // Example: a public Active task gives Reject, Deactivate and Uninstall. With
                    // View, that makes four visible buttons, the largest set the mapping produces.
                    case TaskStatus.Active:
                        btnApprove = false;
                        btnReject = isPublicTask;
                        btnActivate = false;
                        btnInactivate = true;
                        btnUninstall = isPublicTask;
                        break;
                    case TaskStatus.Inactive:
                        btnApprove = false;
                        btnReject = false;
                        btnActivate = true;
                        btnInactivate = false;
                        btnUninstall = isPublicTask;
                        break;
                    case TaskStatus.Rejected:
                        btnApprove = isPublicTask;
                        btnReject = false;
                        btnActivate = false;
                        btnInactivate = false;
                        btnUninstall = isPublicTask;
                        break;
                    case TaskStatus.Uninstalled:
                        btnApprove = false;
                        btnReject = false;
                        btnActivate = false;
                        btnInactivate = false;
                        btnUninstall = false;
                        break;
                    // An unlisted status leaves every action off, so only View and its Edit menu
                    // item apply.
                    default:
                        //Retain default values
                        break;
                }

                //no need to check task visibility, just don't give the button most buttons for backup/restore/systemstatus

                if (task.Guid == BELTARIAContext.Instance.SystemStatusTaskGuid
                    || task.Guid == BELTARIAContext.Instance.BackupTaskGuid
                    || task.Guid == BELTARIAContext.Instance.RestoreTaskGuid
                    || task.Guid == BELTARIAContext.Instance.RetrieveTaskGuid
                    || task.Guid == BELTARIAContext.Instance.UploadResultTaskGuid)
                {
                    // Uninstall is withheld for the five task GUIDs held by the context, whatever
                    // their status or category.
                    btnUninstall = false;
                }

                #region Config Action Buttons' visibilities

                // For New and Rejected tasks taskApprove stays true, so Approve can show; Active
                // and Inactive swap it for Deactivate or Activate.
                if (task.Status == TaskStatus.Active)
                {
                    taskApprove = false;
                    taskActivate = false;
                    taskInactivate = true;
                }
                else if (task.Status == TaskStatus.Inactive)
                {
                    taskApprove = false;
                    taskActivate = true;
                    taskInactivate = false;
                }

                #endregion
            }

            #region Set Visibility for Buttons

            // Buttons are added in a fixed order: Approve, Activate, Deactivate, Reject,
            // Uninstall, View. DisplayButtons receives them in that order together with the
            // recorded positions.
            List<Button> visibleButtons = new List<Button>();

            if (taskApprove)
            {
                if (btnApprove)
                {
                    visibleButtons.Add(btnTasksApprove);
                }
            }
            if (taskActivate)
            {
                if (btnActivate)
                {
                    visibleButtons.Add(btnTasksActivate);
                }
            }
            if (taskInactivate)
            {
                if (btnInactivate)
                {
                    visibleButtons.Add(btnTasksDeactivate);
                }
            }
            if (btnReject)
            {
                visibleButtons.Add(btnTasksReject);
            }
            if (btnUninstall)
            {
                visibleButtons.Add(btnTasksUninstall);
            }
            if (btnView)
            {
                visibleButtons.Add(btnTasksView);
            }

            RSPUIHelper.DisplayButtons(this.allTaskActionButtons, visibleButtons, this.taskActionButtonLocationList);

            #endregion

            #region Configure MenuItems

            // The shared action menu is keyed by name and must already contain all six entries.
            // Each entry is enabled straight from the matching btn flag, and Edit follows View.
            RSPUIHelper.ActionMenuItems["Action-Approve"].Enabled = btnApprove;
            RSPUIHelper.ActionMenuItems["Action-Reject"].Enabled = btnReject;
            RSPUIHelper.ActionMenuItems["Action-Activate"].Enabled = btnActivate;
            RSPUIHelper.ActionMenuItems["Action-Inactivate"].Enabled = btnInactivate;
            RSPUIHelper.ActionMenuItems["Action-Uninstall"].Enabled = btnUninstall;
            RSPUIHelper.ActionMenuItems["Action-Edit"].Enabled = btnView;
            #endregion

            #region Config Control Visibility

            // View is added whenever a task is selected, so this is true exactly when a selection
            // exists; with no selection the button bar hides, and the grid hides and the empty
            // message shows only when the list has no rows.
            bool show = visibleButtons.Count > 0;
            bool hasTasks = grdTasks.Rows.Count > 0;
            plButtons.Visible = show;
            grdTasks.Visible = hasTasks;
            lblEmptyMessage.Visible = !hasTasks;

            #endregion
        }
        #endregion
    }
}
