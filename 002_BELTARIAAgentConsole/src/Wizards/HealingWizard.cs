/*
 * Runs a WinForms wizard that lets the user pick corruptions for a company, runs the matching
 * healing tasks on a worker thread and shows their progress and results. The stage field drives
 * which child panel is in front, which buttons are usable (RefreshButtons) and what Previous and
 * Next do. The worker passes this wizard to each task in a parameter dictionary, so tasks can call
 * back into CheckConnection, UserConfirm and the OnStep wrappers. Those callbacks marshal to the
 * UI thread with Invoke and then block on an AutoResetEvent until UI-side code sets it. When every
 * selected task has run, HealingExecutionFinished switches to the finished stage and reports
 * backup or restore failures, and closing the form in that stage raises OnHealingFinished.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Model;
using BELTARIA.Agent.Remoting;

namespace BELTARIA.Agent.Console.Wizards
{
    /// <summary>
    /// A wizard that guide user through the repairing process
    /// 
    /// The wizard contains several stages, please see "SAPRSP Self-Healing Solution.vsd":
    /// ==============================
    /// -> CorruptionList
    ///  |  Shows detailed corruption list that the user could execute
    ///  |   
    /// -> DbConnections
    ///  |  Shows connections to the database and wait until all connections are closed before starting repairing
    ///  |
    /// -> Executing
    /// -> ExecuteFinished
    ///    Executes repairing tasks and shows the result
    /// ==============================
    /// </summary>
    public class HealingWizard : BELTARIAForm
    {
        // 表示数据库备份和恢复是否失败的Flag，用于执行结束后的提示
        private const string DB_BACKUP_FLAG = "DBBackup";
        /// <summary>
        /// Both keys live in errorFlags, and a key that was never written reads as false through
        /// CheckFlagExists.
        /// </summary>
        private const string DB_RESTORE_FLAG = "DBRestore";

        /// <summary>
        /// Assigned once in the constructor and handed to the list and connection controls; its
        /// DbName becomes the DatabaseName of every task run.
        /// </summary>
        private readonly CompanyEntity company;

        /// <summary>
        /// Current wizard step; RefreshButtons, both button handlers and FormClosing all branch on
        /// it, so every stage change must be followed by RefreshButtons to keep the buttons
        /// consistent.
        /// </summary>
        WizardStage stage;

        /// <summary>
        /// Keyed by the flag constants; entries are created lazily with a false value.
        /// </summary>
        Dictionary<string, bool> errorFlags = new Dictionary<string, bool>();

        /// <summary>
        /// The worker waits on this in CheckConnection and CheckDbConnections sets it once no
        /// connections remain. Being auto-reset, a Set that happens before WaitOne is kept and
        /// consumed by the next wait, which then returns at once.
        /// </summary>
        AutoResetEvent dbCheckEvent = new AutoResetEvent(false);
        /// <summary>
        /// Released by ContinueExecution; the worker waits on it in UserConfirm.
        /// </summary>
        AutoResetEvent userConfirmEvent = new AutoResetEvent(false);

        /// <summary>
        /// Reading this before anything wrote it inserts a false entry and returns false.
        /// </summary>
        public bool DbRestoreFailed
        {
            get
            {
                CheckFlagExists(DB_RESTORE_FLAG);
                return errorFlags[DB_RESTORE_FLAG];
            }
            set
            {
                CheckFlagExists(DB_RESTORE_FLAG);
                errorFlags[DB_RESTORE_FLAG] = value;
            }
        }

        public bool DbBackupFailed
        {
            get
            {
                CheckFlagExists(DB_BACKUP_FLAG);
                return errorFlags[DB_BACKUP_FLAG];
            }
            set
            {
                CheckFlagExists(DB_BACKUP_FLAG);
                errorFlags[DB_BACKUP_FLAG] = value;
            }
        }

        /// <summary>
        /// Guarantees the dictionary indexer in the properties finds the key, by adding it with
        /// false when absent.
        /// </summary>
        private void CheckFlagExists(string flag)
        {
            if (!errorFlags.ContainsKey(flag))
            {
                errorFlags.Add(flag, false);
            }
        }

        /// <summary>
        /// Triggered when healing is finished
        /// </summary>
        public event EventHandler OnHealingFinished;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="company">The company where the corruptions belong to</param>
        public HealingWizard(CompanyEntity company)
        {
            this.company = company;
            // Must run before the two assignments below, because it creates the controls they
            // write to.
            InitializeComponent();
            this.ctrlCorruptionList.Company = this.company;
            this.ctrlConnectionCheck.Company = this.company;
        }

        /// <summary>
        /// Displays database corruptions
        /// </summary>
        private void DisplayCorruptions()
        {
            // With a null company the list panel is still brought forward and the stage set, but
            // the buttons are not refreshed.
            this.ctrlCorruptionList.BringToFront();
            stage = WizardStage.CorruptionList;
            if (company == null)
            {
                return;
            }
            this.RefreshButtons();
        }

        /// <summary>
        /// Displays database connections
        /// </summary>
        private void DisplayConnections()
        {
            // Reached only through CheckConnection when connections are still open.
            this.ctrlConnectionCheck.BringToFront();
            stage = WizardStage.DbConnections;
            this.RefreshButtons();
        }

        private void DisplayConfirmation()
        {
            this.ctrlUserConfirm.BringToFront();
            stage = WizardStage.UserConfirm;
            this.RefreshButtons();
        }

        /// <summary>
        /// Called when fixing tasks are finished
        /// </summary>
        private void HealingExecutionFinished()
        {
            // The worker calls this after its loop; Invoke reruns the method on the UI thread and
            // blocks the worker until that call returns.
            if (this.InvokeRequired)
            {
                this.Invoke(new HealingDelegate(HealingExecutionFinished));
            }
            else
            {
                stage = WizardStage.ExecuteFinished;
                this.ctrlHealingExecution.BringToFront();
                this.ctrlHealingExecution.OnFinished();
                this.RefreshButtons();

                // The backup flag is checked first, so when both flags are true only the backup
                // message appears.
                if (DbBackupFailed)
                {
                    MessageHelper.ShowError("Database backup failed, please contact your IT administrator");
                }
                else if (DbRestoreFailed)
                {
                    MessageHelper.ShowError("Database restore failed, please contact your IT administrator");
                }
            }
        }

        /// <summary>
        /// Checks database connections, whether there are connections that need to be closed
        /// 
        /// Continues to the execution stage if there are no connections left
        /// </summary>
        private void CheckDbConnections()
        {
            // Runs from CheckConnection on the UI thread and from Next in the DbConnections stage.
            // While connections remain it does nothing, so the user has to press Next again once
            // they are closed.
            if (!this.ctrlConnectionCheck.HasConnections)
            {
                this.dbCheckEvent.Set();
                this.ctrlHealingExecution.BringToFront();
                stage = WizardStage.Executing;
                this.RefreshButtons();
            }
        }

        /// <summary>
        /// Called when the user confirmed to continue
        /// </summary>
        private void ContinueExecution()
        {
            // Releases the worker waiting in UserConfirm and returns the display to the execution
            // panel.
            this.userConfirmEvent.Set();
            this.ctrlHealingExecution.BringToFront();
            stage = WizardStage.Executing;
            this.RefreshButtons();
        }

        /// <summary>
        /// Called by the fixing thread,
        /// Shows database connections and waits user to close them on the "DbConnections" stage
        /// </summary>
        internal void CheckConnection()
        {
            // On the worker, Invoke runs the else branch on the UI thread and then WaitOne blocks.
            // Example: with no connections, the else branch reaches CheckDbConnections, which sets
            // the event at once, so WaitOne returns immediately. With connections open, the
            // connection panel is shown and the worker stays blocked until Next is pressed with
            // none left.
            if (this.InvokeRequired)
            {
                this.Invoke(new HealingDelegate(CheckConnection));
                dbCheckEvent.WaitOne();
            }
            else
            {
                // The connection panel is shown only when connections exist; otherwise the wizard
                // goes straight back to executing.
                if (this.ctrlConnectionCheck.HasConnections)
                {
                    this.DisplayConnections();
                }
                CheckDbConnections();
            }
        }

        /// <summary>
        /// On the worker it returns 0 when ctrlUserConfirm.Confirmed is true after the wait and -1
        /// otherwise. Invoke's own return value is discarded. Called directly on the UI thread it
        /// only shows the panel and returns 0 without waiting.
        /// </summary>
        internal int UserConfirm()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new HealingDelegateWithReturn(UserConfirm));
                userConfirmEvent.WaitOne();
                if (this.ctrlUserConfirm.Confirmed)
                {
                    return 0;
                }
                return -1;
            }

            this.DisplayConfirmation();
            return 0;
        }

        /// <summary>
        /// Goes to the real execution stage
        /// </summary>
        private void Execute()
        {
            // Stage and buttons are set before the thread starts, so the Next button is already
            // disabled while tasks run.
            this.ctrlHealingExecution.BringToFront();
            stage = WizardStage.Executing;
            this.RefreshButtons();

            // Do the execution on another thread
            Thread thread = new Thread(new ThreadStart(ExecuteFixingTasks));
            // The DbConnections and UserConfirm stages are reached later only through task
            // callbacks on this thread.
            thread.Start();
        }

        /// <summary>
        /// Executes fixing tasks on another thread
        /// </summary>
        private void ExecuteFixingTasks()
        {
            // For each selected corruption it reports the start, runs the task by its healing GUID
            // against the company database, and reports success or failure from the first report
            // item. A malformed report or an exception skips to the next corruption without a
            // success or failure event for that task. The scope is disposed before the finishing
            // step runs.
            TaskMgrService taskService = new TaskMgrService();

            // 执行Task时候的参数，将这个Wizard作为参数传递进去，在Task中，就可以对这个Wizard进行回调
            // 主要用来进行数据库的连接检查，数据库的状态跟踪
            Dictionary<string, object> parameters = new Dictionary<string, object> { { "HealingWizard", this } };

            // 使用该执行上下文执行时，Task根据上下文内容是否需要做强制的备份和恢复
            using (TaskMgrServiceEventScope scope = new TaskMgrServiceEventScope(parameters))
            {
                // The count is read from the list control on each pass.
                for (int i = 0; i < this.ctrlCorruptionList.SelectedCorruptions.Count; i++)
                {
                    Corruption corrupt = this.ctrlCorruptionList.SelectedCorruptions[i];
                    try
                    {
                        // 触发Task开始事件
                        OnTaskStarted(corrupt.HealingTaskName);
                        TaskExecutionParameters param = new TaskExecutionParameters();
                        param.Entry = 1;
                        param.DatabaseName = company.DbName;
                        param.FullBackup = true;

                        // 执行具体的Task
                        ITaskReport report = taskService.ExecuteTask(corrupt.HealingTaskGuid,param, scope.CallerID);

                        CompanyBasedReport companyReport = report as CompanyBasedReport;
                        if (companyReport == null || companyReport.Items.Count < 1)
                        {
                            // 基本上不会发生这种状况，除非Agent那边实现的Task有问题
                            // 我这里先硬约束，要求所有的实现类，必须的对应的返回内容
                            LogManager.Logger.Warning("Healing report is broken");
                            continue;
                        }

                        // Only the first report item decides whether the task counts as succeeded.
                        BELTARIA.Agent.Remoting.TaskReportItem item = companyReport.Items[0];
                        if (item.Result == TaskExecutionResult.SUCCESS)
                        {
                            // 触发Task成功完成事件
                            OnTaskSucceeded(corrupt.HealingTaskName, item.ResultEntity);
                        }
                        else
                        {
                            // 触发Task执行失败事件
                            OnTaskFailed(corrupt.HealingTaskName, item.ResultEntity);
                        }
                    }
                    catch (Exception exp)
                    {
                        // 不会发生这样的问题，除非我的实现有问题
                        new ExceptionHelper(exp).Process();
                    }
                }
            }

            // 所有的Task都执行完了，执行收尾工作
            HealingExecutionFinished();
        }

        /// <summary>
        /// Refreshes wizard buttons
        /// </summary>
        private void RefreshButtons()
        {
            // Example: in ExecuteFinished, Next becomes Finish and moves to the Cancel position
            // while Cancel is hidden. In Executing, Previous is disabled but not hidden.
            switch (stage)
            {
                case WizardStage.CorruptionList:
                    this.btnPrev.Visible = false;
                    // Next is usable only while at least one corruption is selected.
                    this.btnNext.Enabled = this.ctrlCorruptionList.HasSelectedCorruptions;
                    this.CloseButton.Enabled = this.btnCancel.Enabled = true;
                    this.btnNext.Text = "Next";
                    break;
                case WizardStage.DbConnections:
                    this.btnPrev.Visible = true;
                    // Next becomes usable once the connection list reports no connections;
                    // ctrlConnectionCheck_OnRefresh keeps this current.
                    this.btnNext.Enabled = !this.ctrlConnectionCheck.HasConnections;
                    // Cancel and the title close button stay disabled while the worker waits for
                    // connections to close.
                    this.CloseButton.Enabled = this.btnCancel.Enabled = false;
                    this.btnNext.Text = "Next";
                    break;
                case WizardStage.Executing:
                    this.btnPrev.Enabled = false;
                    this.btnNext.Enabled = false;
                    this.CloseButton.Enabled = this.btnCancel.Enabled = false;
                    this.btnNext.Text = "Next";
                    break;
                case WizardStage.ExecuteFinished:
                    this.btnPrev.Visible = false;
                    // The chained assignment writes false to both btnCancel.Visible and
                    // CloseButton.Enabled.
                    this.CloseButton.Enabled = this.btnCancel.Visible = false;
                    this.btnNext.Enabled = true;
                    this.btnNext.Text = "Finish";
                    // 将Next按钮移到原来取消的位置
                    this.btnNext.Location = btnCancel.Location;
                    break;
                case WizardStage.UserConfirm:
                    this.btnPrev.Visible = false;
                    this.CloseButton.Enabled = this.btnCancel.Visible = false;
                    // Next is enabled as soon as this stage is shown;
                    // ctrlUserConfirm_UserConfirmed enables it as well.
                    this.btnNext.Enabled = true;
                    this.btnNext.Text = "Next";
                    break;
            }
        }

        /// <summary>
        /// Only the DbConnections stage reacts; it switches back to the list panel and stage.
        /// </summary>
        private void btnPrev_Click(object sender, EventArgs e)
        {
            switch (stage)
            {
                case WizardStage.DbConnections:
                    this.DisplayCorruptions();
                    break;
            }
        }

        /// <summary>
        /// Next starts execution from the list, rechecks connections, releases a waiting
        /// confirmation, or closes the finished wizard; in Executing it does nothing.
        /// </summary>
        private void btnNext_Click(object sender, EventArgs e)
        {
            switch (stage)
            {
                case WizardStage.CorruptionList:
                    this.Execute();
                    break;
                case WizardStage.DbConnections:
                    CheckDbConnections();
                    break;
                case WizardStage.UserConfirm:
                    this.ContinueExecution();
                    break;                
                case WizardStage.ExecuteFinished:
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// btnCancel is also the form's CancelButton, so the Escape key takes the same path.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Both controls load their data before DisplayCorruptions, so RefreshButtons sees the
        /// current selection and connections.
        /// </summary>
        private void HealingWizard_Load(object sender, EventArgs e)
        {
            this.ctrlCorruptionList.RefreshData();
            this.ctrlConnectionCheck.RefreshData();
            this.DisplayCorruptions();
        }

        /// <summary>
        /// Keeps Next in step with whether anything is selected.
        /// </summary>
        private void ctrlCorruptionList_CorruptionSelectionChanged(object sender, EventArgs e)
        {
            this.RefreshButtons();
        }

        /// <summary>
        /// Re-evaluates Next whenever the connection list refreshes.
        /// </summary>
        private void ctrlConnectionCheck_OnRefresh(object sender, EventArgs e)
        {
            this.RefreshButtons();
        }

        /// <summary>
        /// Fires the healing finished event when healing is finished
        /// </summary>
        private void HealingWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The event is raised only when the form closes in the finished stage; closing at any
            // earlier stage raises nothing.
            if (stage == WizardStage.ExecuteFinished && OnHealingFinished != null)
            {
                OnHealingFinished(this, new EventArgs());
            }
        }

        #region 包装对显示控件的调用
        // 在界面线程和本线程之间进行切换

        /// <summary>
        /// The wrapper of corruption execution report display.
        /// This is because this panel "HealingExecutionControl"'s method will update UI,
        /// so we should call them on the UI thread
        /// </summary>
        /// <param name="taskName">Calls "ctrlHealingExecution.OnTaskStarted(taskName)" on UI thread</param>
        private void OnTaskStarted(string taskName)
        {
            // From the worker, Invoke reruns this method on the UI thread, where the else branch
            // updates the control; the worker waits until that finishes.
            if (this.ctrlHealingExecution.InvokeRequired)
            {
                RefreshReportDelegate caller = new RefreshReportDelegate(OnTaskStarted);
                this.Invoke(caller, new object[] { taskName });
            }
            else
            {
                this.ctrlHealingExecution.OnTaskStarted(taskName);
            }
        }
        /// <summary>
        /// Same marshalling pattern, using a method-group conversion to build the delegate.
        /// </summary>
        private void OnTaskSucceeded(string taskName,ResultEntity result)
        {
            if (this.ctrlHealingExecution.InvokeRequired)
            {
                RefreshTaskReportDelegate caller = OnTaskSucceeded;
                this.Invoke(caller, new object[] { taskName ,result});
            }
            else
            {
                this.ctrlHealingExecution.OnTaskSucceeded(taskName,result);
            }
        }
        /// <summary>
        /// Mirrors OnTaskSucceeded but forwards to the control's failure display.
        /// </summary>
        private void OnTaskFailed(string taskName, ResultEntity result)
        {
            if (this.ctrlHealingExecution.InvokeRequired)
            {
                RefreshTaskReportDelegate caller = OnTaskFailed;
                this.Invoke(caller, new object[] { taskName, result });
            }
            else
            {
                this.ctrlHealingExecution.OnTaskFailed(taskName, result);
            }
        }
        /// <summary>
        /// The wrapper of corruption execution report display.
        /// This is because this panel "HealingExecutionControl"'s method will update UI,
        /// so we should call them on the UI thread
        /// </summary>
        /// <param name="stepName">Calls "ctrlHealingExecution.OnStepStarted(stepName)" on UI thread</param>
        internal void OnStepStarted(string stepName)
        {
            // Internal so tasks holding the wizard reference can report step progress.
            if (this.ctrlHealingExecution.InvokeRequired)
            {
                RefreshReportDelegate caller = new RefreshReportDelegate(OnStepStarted);
                this.Invoke(caller, new object[] { stepName });
            }
            else
            {
                this.ctrlHealingExecution.OnStepStarted(stepName);
            }
        }
        /// <summary>
        /// The wrapper of corruption execution report display.
        /// This is because this panel "HealingExecutionControl"'s method will update UI,
        /// so we should call them on the UI thread
        /// </summary>
        /// <param name="stepName">Calls "ctrlHealingExecution.OnStepSucceeded(stepName)" on UI thread</param>
        internal void OnStepCompleted(string stepName)
        {
            // Forwards to the control's OnStepSucceeded method.
            if (this.ctrlHealingExecution.InvokeRequired)
            {
                RefreshReportDelegate caller = new RefreshReportDelegate(OnStepCompleted);
                this.Invoke(caller, new object[] { stepName });
            }
            else
            {
                this.ctrlHealingExecution.OnStepSucceeded(stepName);
            }
        }
        /// <summary>
        /// The wrapper of corruption execution report display.
        /// This is because this panel "HealingExecutionControl"'s method will update UI,
        /// so we should call them on the UI thread
        /// </summary>
        /// <param name="stepName">Calls "ctrlHealingExecution.OnStepFailed(stepName)" on UI thread</param>
        internal void OnStepFailed(string stepName)
        {
            // Same UI-thread marshalling as the other step wrappers.
            if (this.ctrlHealingExecution.InvokeRequired)
            {
                RefreshReportDelegate caller = new RefreshReportDelegate(OnStepFailed);
                this.Invoke(caller, new object[] { stepName });
            }
            else
            {
                this.ctrlHealingExecution.OnStepFailed(stepName);
            }
        }
        #endregion

        /// <summary>
        /// Enables Next once the confirmation control raises UserConfirmed.
        /// </summary>
        private void ctrlUserConfirm_UserConfirmed(object sender, EventArgs e)
        {
            this.btnNext.Enabled = true;
        }

        /// <summary>
        /// Signatures match the parameterless callbacks so they can be passed to Invoke.
        /// </summary>
        private delegate void HealingDelegate();
        private delegate int HealingDelegateWithReturn();

        #region Windows Form Designer generated code

        private IContainer components = null;
        private Button btnPrev;
        private Button btnNext;
        private Button btnCancel;
        private Panel plMain;
        private CorruptionListControl ctrlCorruptionList;
        private DbConnectionCheckControl ctrlConnectionCheck;
        private HealingExecutionControl ctrlHealingExecution;
        private ErrorMessageControl ctrlErrorMessage;
        private UserConfirmControl ctrlUserConfirm;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only when disposing is true and it was created.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// plTitle, lblClose, btnMinimize and CloseButton come from BELTARIAForm. All panels share
        /// plMain, so BringToFront on one of them picks the visible stage. The SetChildIndex calls
        /// at the end leave plMain at the front of the form's controls.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnPrev = new Button();
            this.btnNext = new Button();
            this.btnCancel = new Button();
            this.plMain = new Panel();
            this.ctrlUserConfirm = new UserConfirmControl();
            this.ctrlConnectionCheck = new DbConnectionCheckControl();
            this.ctrlHealingExecution = new HealingExecutionControl();
            this.ctrlCorruptionList = new CorruptionListControl();
            this.ctrlErrorMessage = new ErrorMessageControl();
            this.plTitle.SuspendLayout();
            this.plMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // plTitle
            // 
            this.plTitle.Size = new Size(593, 29);
            // 
            // lblClose
            // 
            this.lblClose.Location = new Point(572, 6);
            // 
            // btnMinimize
            // 
            this.btnMinimize.Location = new Point(552, 5);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = Color.FromArgb(253, 236, 136);
            this.btnPrev.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnPrev.ImeMode = ImeMode.NoControl;
            this.btnPrev.Location = new Point(359, 344);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new Size(70, 24);
            this.btnPrev.TabIndex = 8;
            this.btnPrev.Tag = "";
            this.btnPrev.Text = "Previous";
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new EventHandler(this.btnPrev_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = Color.FromArgb(253, 236, 136);
            this.btnNext.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnNext.ImeMode = ImeMode.NoControl;
            this.btnNext.Location = new Point(435, 344);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new Size(70, 24);
            this.btnNext.TabIndex = 9;
            this.btnNext.Tag = "";
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new EventHandler(this.btnNext_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = Color.FromArgb(253, 236, 136);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.ForeColor = Color.FromArgb(71, 71, 71);
            this.btnCancel.ImeMode = ImeMode.NoControl;
            this.btnCancel.Location = new Point(511, 344);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 24);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Tag = "";
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // plMain
            // 
            this.plMain.BackColor = Color.Transparent;
            this.plMain.Controls.Add(this.ctrlUserConfirm);
            this.plMain.Controls.Add(this.ctrlConnectionCheck);
            this.plMain.Controls.Add(this.ctrlHealingExecution);
            this.plMain.Controls.Add(this.ctrlCorruptionList);
            this.plMain.Controls.Add(this.ctrlErrorMessage);
            this.plMain.Location = new Point(18, 33);
            this.plMain.Name = "plMain";
            this.plMain.Size = new Size(563, 303);
            this.plMain.TabIndex = 11;
            // 
            // ctrlUserConfirm
            // 
            this.ctrlUserConfirm.BackColor = Color.Transparent;
            this.ctrlUserConfirm.DetailedDescription = "Click \"Confirm\" button to continue.";
            this.ctrlUserConfirm.DisplayCompanyBar = true;
            this.ctrlUserConfirm.HeaderText = "User Confirmation";
            this.ctrlUserConfirm.Location = new Point(0, 0);
            this.ctrlUserConfirm.Message = "Here is the execution message, you should also put\r\nthe report URL here, like:\r\nPlease View the report <Report URL>";
            this.ctrlUserConfirm.Name = "ctrlUserConfirm";
            this.ctrlUserConfirm.Size = new Size(557, 305);
            this.ctrlUserConfirm.TabIndex = 3;
            this.ctrlUserConfirm.UserConfirmed += new EventHandler(this.ctrlUserConfirm_UserConfirmed);
            // 
            // ctrlConnectionCheck
            // 
            this.ctrlConnectionCheck.BackColor = Color.Transparent;
            this.ctrlConnectionCheck.DetailedDescription = "Click ¡°Next¡± till no applications are connecting current database.";
            this.ctrlConnectionCheck.DisplayCompanyBar = true;
            this.ctrlConnectionCheck.HeaderText = "Database Activity Check";
            this.ctrlConnectionCheck.Location = new Point(0, 0);
            this.ctrlConnectionCheck.Name = "ctrlConnectionCheck";
            this.ctrlConnectionCheck.Size = new Size(557, 303);
            this.ctrlConnectionCheck.TabIndex = 1;
            this.ctrlConnectionCheck.DbConnectionRefreshed += new EventHandler(this.ctrlConnectionCheck_OnRefresh);
            // 
            // ctrlHealingExecution
            // 
            this.ctrlHealingExecution.BackColor = Color.Transparent;
            this.ctrlHealingExecution.DetailedDescription = "Executing...";
            this.ctrlHealingExecution.DisplayCompanyBar = false;
            this.ctrlHealingExecution.Dock = DockStyle.Fill;
            this.ctrlHealingExecution.HeaderText = "Update";
            this.ctrlHealingExecution.Location = new Point(0, 0);
            this.ctrlHealingExecution.Name = "ctrlHealingExecution";
            this.ctrlHealingExecution.Size = new Size(563, 303);
            this.ctrlHealingExecution.TabIndex = 0;
            // 
            // ctrlCorruptionList
            // 
            this.ctrlCorruptionList.BackColor = Color.Transparent;
            this.ctrlCorruptionList.DetailedDescription = "Choose update tasks.";
            this.ctrlCorruptionList.DisplayCompanyBar = true;
            this.ctrlCorruptionList.Dock = DockStyle.Fill;
            this.ctrlCorruptionList.HeaderText = "Update Overview";
            this.ctrlCorruptionList.Location = new Point(0, 0);
            this.ctrlCorruptionList.Name = "ctrlCorruptionList";
            this.ctrlCorruptionList.Size = new Size(563, 303);
            this.ctrlCorruptionList.TabIndex = 2;
            this.ctrlCorruptionList.CorruptionSelectionChanged += new EventHandler(this.ctrlCorruptionList_CorruptionSelectionChanged);
            // 
            // ctrlErrorMessage
            // 
            this.ctrlErrorMessage.AutoSize = true;
            this.ctrlErrorMessage.BackColor = Color.Transparent;
            this.ctrlErrorMessage.DetailedDescription = "Detailed description";
            this.ctrlErrorMessage.DisplayCompanyBar = true;
            this.ctrlErrorMessage.Dock = DockStyle.Fill;
            this.ctrlErrorMessage.HeaderText = "Header text";
            this.ctrlErrorMessage.Location = new Point(0, 0);
            this.ctrlErrorMessage.Name = "ctrlErrorMessage";
            this.ctrlErrorMessage.Size = new Size(563, 303);
            this.ctrlErrorMessage.TabIndex = 0;
            // 
            // HealingWizard
            // 
            this.AcceptButton = this.btnNext;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Properties.Resources.wizard;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(593, 379);
            this.Controls.Add(this.plMain);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrev);
            this.Name = "HealingWizard";
            this.ShowMinimizeBox = true;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "SAP remote support platform ¨C Database Update";
            this.Title = "SAP remote support platform ¨C Database Update";
            this.Load += new EventHandler(this.HealingWizard_Load);
            this.FormClosing += new FormClosingEventHandler(this.HealingWizard_FormClosing);
            this.Controls.SetChildIndex(this.plTitle, 0);
            this.Controls.SetChildIndex(this.btnPrev, 0);
            this.Controls.SetChildIndex(this.btnNext, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.plMain, 0);
            this.plTitle.ResumeLayout(false);
            this.plTitle.PerformLayout();
            this.plMain.ResumeLayout(false);
            this.plMain.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
