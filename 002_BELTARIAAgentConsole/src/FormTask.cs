/*
 * Shows one task fetched by guid from a TaskHandler, lets the user edit its schedule, parameters
 * and channels, and runs lifecycle actions on it. The constructor loads the task and drops tabs
 * that do not apply. OnLoad raises Load, whose handler calls SetFormData to fill labels, recompute
 * button state and push task data into the child controls. Every action button shares one click
 * handler: it offers to save pending edits, builds an action from the button's Tag path, executes
 * it, then reloads the task and repaints. Closing also offers to save, and DialogResult becomes
 * Yes only after an approve action has run.
 */
#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Console.Controls;
using BELTARIA.Agent.Console.Controls.Basic;
using BELTARIA.Agent.Console.Properties;
using BELTARIA.Agent.Console.Utilities;

#endregion

namespace BELTARIA.Agent.Console
{
    public partial class FormTask : BELTARIAForm
    {
        /// <summary>
        /// Holds the designer locations of the Run, Approve, Reject and Uninstall buttons, captured
        /// in the constructor right after InitializeComponent.
        /// </summary>
        private readonly List<Point> taskActionPositionList = new List<Point>();
        /// <summary>
        /// The six lifecycle buttons whose Tag holds an action path, collected in the constructor.
        /// </summary>
        private readonly List<Button> taskActionButtons = new List<Button>();
        /// <summary>
        /// Set by SelectConfigTab; when true the approve reminder is skipped because the config tab
        /// was already opened for the user.
        /// </summary>
        private bool showConfigTab = false;
        /// <summary>
        /// Becomes true only when the user answers Yes to the parameter reminder, so that reminder
        /// is shown at most once per accepted prompt.
        /// </summary>
        private bool parameterReminderAlready = false;
        /// <summary>
        /// Assigned to DialogResult when the form closes; it stays Cancel unless an approve action
        /// executes, which sets it to Yes.
        /// </summary>
        private DialogResult approveDialogResult = DialogResult.Cancel;
        /// <summary>
        /// The task being shown; it may be null if GetTask finds nothing, and it is replaced by
        /// RefreshTaskStatus after each action.
        /// </summary>
        private TaskEntity curTask;
        private TaskHandler taskHandler;
        private ResultHandler resultHandler;
        private readonly String taskGuid;

        /// <summary>
        /// GetTask runs before InitializeComponent, but tab visibility can only be set afterwards
        /// because the tab pages must already exist; each predicate returns false for a null task,
        /// so all three optional tabs are removed then.
        /// </summary>
        public FormTask(TaskHandler taskHandler, ResultHandler resultHandler, String taskGuid)
        {
            this.taskHandler = taskHandler;
            this.resultHandler = resultHandler;
            this.taskGuid = taskGuid;
            curTask = this.taskHandler.GetTask(taskGuid);
            InitializeComponent();

            taskActionButtons.Add(btnRun);
            taskActionButtons.Add(btnApprove);
            taskActionButtons.Add(btnActivate);
            taskActionButtons.Add(btnDeactivate);
            taskActionButtons.Add(btnReject);
            taskActionButtons.Add(btnUninstall);

            this.taskActionPositionList.Add(this.btnRun.Location);
            this.taskActionPositionList.Add(this.btnApprove.Location);
            this.taskActionPositionList.Add(this.btnReject.Location);
            this.taskActionPositionList.Add(this.btnUninstall.Location);

            SetTabPageVisible(tabSchedule, IsSchedulePageVisible());
            SetTabPageVisible(tabConfig, IsParametersPageVisible());
            SetTabPageVisible(tabCommunication, IsChannelPageVisible());
        }

        /// <summary>
        /// Localized texts are assigned before base.OnLoad because that call raises Load, whose
        /// handler fills the value labels; the static captions are therefore in place first.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            this.btnActivate.Text = GeneralResources.Button_Activate;
            this.btnApprove.Text = GeneralResources.Button_Approve;
            this.btnDeactivate.Text = GeneralResources.Button_Deactivate;
            this.btnReject.Text = GeneralResources.Button_Reject;
            this.btnRun.Text = GeneralResources.Button_Run;
            this.btnUninstall.Text = GeneralResources.Button_Uninstall;
            this.btnSave.Text = GeneralResources.Button_Save;
            this.btnClose.Text = GeneralResources.Button_Close;
            this.tabGeneral.Text = GeneralResources.TaskDetail_Tab_General;
            this.tabSchedule.Text = GeneralResources.TaskDetail_Tab_Schedule;
            this.tabConfig.Text = GeneralResources.TaskDetail_Tab_Configuration;
            this.tabCommunication.Text = GeneralResources.TaskDetail_Tab_Communication;
            this.lblStaticTaskName.Text = GeneralResources.TaskDetail_Label_Name;
            this.lblStaticGuid.Text = GeneralResources.TaskDetail_Label_Guid;
            this.lblStaticExecutionMode.Text = GeneralResources.TaskDetail_Label_ExecutionMode;
            this.lblStaticExclusive.Text = GeneralResources.TaskDetail_Label_Exclusive;
            this.lblStaticPriority.Text = GeneralResources.TaskDetail_Label_Priority;
            this.lblStaticCategory.Text = GeneralResources.TaskDetail_Label_Category;
            this.lblStaticStatus.Text = GeneralResources.TaskDetail_Label_Status;
            this.lblStaticVersion.Text = GeneralResources.TaskDetail_Label_Version;
            this.lblStaticPublication.Text = GeneralResources.TaskDetail_Label_PublicationDate;
            this.lblStaticLastUpdate.Text = GeneralResources.TaskDetail_Label_LastUpdateDate;
            this.lblStaticDescription.Text = GeneralResources.TaskDetail_Label_Description;
            base.OnLoad(e);
        }

        /// <summary>
        /// Marks the config tab as seen so that a later approve does not ask whether the user wants
        /// to review parameters.
        /// </summary>
        public void SelectConfigTab()
        {
            this.showConfigTab = true;
            this.tabControl.SelectTab(this.tabConfig);
        }

        private void FormTask_Load(object sender, EventArgs e)
        {
            SetFormData();
        }

        /// <summary>
        /// Modes other than AutoManual and ManualOnly yield an empty string, leaving the label
        /// blank.
        /// </summary>
        private string FormatExecutionMode(ExecutionModeType mode)
        {
            switch (mode)
            {
                case ExecutionModeType.AutoManual:
                    return GeneralResources.Task_ExecutionMode_AutoManual;
                case ExecutionModeType.ManualOnly:
                    return GeneralResources.Task_ExecutionMode_ManualOnly;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Only True, False and Share have text; any other value yields an empty string.
        /// </summary>
        private string FormatExclusive(ExclusiveMode exclusiveMode)
        {
            switch (exclusiveMode)
            {
                case ExclusiveMode.True:
                    return GeneralResources.Task_Exclusive_True;
                case ExclusiveMode.False:
                    return GeneralResources.Task_Exclusive_False;
                case ExclusiveMode.Share:
                    return GeneralResources.Task_Exclusive_Share;
                default:
                    return "";
            }
        }

        /// <summary>
        /// Error and any value not listed fall through to the error text.
        /// </summary>
        private string FormatStatus(TaskStatus status)
        {
            switch (status)
            {
                case TaskStatus.New:
                    return GeneralResources.TaskStatus_New;
                case TaskStatus.Active:
                    return GeneralResources.TaskStatus_Active;
                case TaskStatus.Inactive:
                    return GeneralResources.TaskStatus_Inactive;
                case TaskStatus.Rejected:
                    return GeneralResources.TaskStatus_Rejected;
                case TaskStatus.Uninstalled:
                    return GeneralResources.TaskStatus_Uninstalled;
                default:
                    return GeneralResources.TaskStatus_Error;
            }
        }

        /// <summary>
        /// Low has no case of its own: it and any unknown priority share the default branch.
        /// </summary>
        private string FormatPriority(TaskPriority priority)
        {
            switch (priority)
            {
                case TaskPriority.VeryHigh:
                    return GeneralResources.TaskPriority_VeryHigh;
                case TaskPriority.High:
                    return GeneralResources.TaskPriority_High;
                case TaskPriority.Medium:
                    return GeneralResources.TaskPriority_Medium;

                default:
                    return GeneralResources.TaskPriority_Low;
            }
        }

        /// <summary>
        /// With no task loaded the labels keep their designer values; otherwise buttons are
        /// recomputed first, then labels, then the three Refresh methods re-evaluate tab
        /// visibility, because a status change such as Uninstalled hides all optional tabs.
        /// </summary>
        private void SetFormData()
        {
            if (curTask == null)
                return;

            RefreshButtons();
            this.Title = curTask.Name;
            this.lblTaskName.Text = curTask.Name;
            this.lblTaskID.Text = curTask.ReferredTaskID;
            this.lblExecutionMode.Text = FormatExecutionMode(curTask.ExecutionMode);
            this.lblExclusive.Text = FormatExclusive(curTask.Exclusive);
            this.lblPriority.Text = FormatPriority(curTask.Priority);
            this.lblType.Text = curTask.Category.ToString();
            this.lblStatus.Text = FormatStatus(curTask.Status);
            this.lblVersion.Text = curTask.Version.ToString();
            this.lblReleaseDate.Text = curTask.PublishDate.ToString();
            this.lblLastUpdate.Text = curTask.PublishDate.ToString();
            this.lblDescription.Text = curTask.Description;

            this.rtfDocument.Text = curTask.Document;

            RefreshSchedule();
            RefreshParameters();
            RefreshChannels();
        }

        /// <summary>
        /// Adds or removes the page only when its presence differs from the wanted state, so
        /// repeated calls do nothing; a re-added page is appended, so it lands after any tabs still
        /// present.
        /// </summary>
        private void SetTabPageVisible(TabPage page, bool visible)
        {
            var oldVisible = this.tabControl.TabPages.Contains(page);
            if (oldVisible == visible)
                return;
            if (oldVisible)
                this.tabControl.TabPages.Remove(page);
            else
                this.tabControl.TabPages.Add(page);
        }

        /// <summary>
        /// Schedule is read only after the other checks pass, so it must be non-null for any task
        /// that is not ManualOnly or Uninstalled.
        /// </summary>
        private bool IsSchedulePageVisible()
        {
            return curTask != null &&
                curTask.Status != TaskStatus.Uninstalled &&
                curTask.ExecutionMode != ExecutionModeType.ManualOnly &&
                curTask.Schedule.RecurrenceType != RecurrenceType.Disabled;
        }

        /// <summary>
        /// Counts parameters that are not Invisible; for example two parameters, both Invisible,
        /// give a count of 0 and the Configuration tab is hidden.
        /// </summary>
        private bool IsParametersPageVisible()
        {
            if (curTask != null &&
              curTask.Status != TaskStatus.Uninstalled &&
              curTask.Parameters != null)
            {
                var count = 0;
                foreach (var parameter in curTask.Parameters)
                    if (parameter.Visibility != VisibilityType.Invisible)
                        count++;
                return count > 0;
            }

            return false;
        }

        private bool IsChannelPageVisible()
        {
            return curTask != null &&
              curTask.Status != TaskStatus.Uninstalled &&
              curTask.Channels != null &&
              curTask.Channels.Count > 0;
        }

        /// <summary>
        /// The first call toggles the page; the second check skips loading the control when the
        /// page is hidden, so the guid and schedule are only pushed for visible schedules.
        /// </summary>
        private void RefreshSchedule()
        {
            SetTabPageVisible(tabSchedule, IsSchedulePageVisible());
            if (!IsSchedulePageVisible())
                return;

            scheduleControl.TaskGuid = curTask.Guid;
            scheduleControl.Schedule = curTask.Schedule;
        }

        private void RefreshParameters()
        {
            SetTabPageVisible(tabConfig, IsParametersPageVisible());
            if (!IsParametersPageVisible())
                return;

            parameterControl.Parameters = curTask.Parameters;
        }

        /// <summary>
        /// Each Email or SAP channel is handed to the channel control; a later channel of the same
        /// type replaces an earlier one, and other types are ignored.
        /// </summary>
        private void RefreshChannels()
        {
            SetTabPageVisible(tabCommunication, IsChannelPageVisible());
            if (!IsChannelPageVisible())
                return;

            foreach (var channel in curTask.Channels)
            {
                if (ChannelType.Email == channel.Type)
                {
                    channelControl.TaskEmailChannel = channel;
                }
                if (ChannelType.SAP == channel.Type)
                {
                    channelControl.TaskSapChannel = channel;
                }
            }
        }

        /// <summary>
        /// Starts with every button enabled and Approve, Activate and Deactivate hidden, then
        /// narrows by category, by guid and by status. Example: an Inactive System task gets
        /// Uninstall and Reject disabled by the category and status rules, keeps Run enabled
        /// because only non-System inactive tasks lose it, and shows Activate.
        /// </summary>
        private void RefreshButtons()
        {
            var approveVisible = false;
            var activateVisible = false;
            var deactivateVisible = false;

            var runEnabled = true;
            var approveEnabled = true;
            var rejectEnabled = true;
            var activateEnabled = true;
            var deactivateEnabled = true;
            var uninstallEnabled = true;
            var saveEnabled = true;

            if (curTask.Category == TaskCategory.System)
            {
                uninstallEnabled = rejectEnabled = false;
            }

            // These five tasks are taken from the shared context and can never be uninstalled from
            // this form, whatever their status.
            if (curTask.Guid == BELTARIAContext.Instance.SystemStatusTaskGuid ||
                curTask.Guid == BELTARIAContext.Instance.BackupTaskGuid ||
                curTask.Guid == BELTARIAContext.Instance.RestoreTaskGuid ||
                curTask.Guid == BELTARIAContext.Instance.RetrieveTaskGuid ||
                curTask.Guid == BELTARIAContext.Instance.UploadResultTaskGuid)
            {
                uninstallEnabled = false;
            }

            switch (curTask.Status)
            {
                case TaskStatus.New:
                    runEnabled = false;
                    uninstallEnabled = false;
                    approveVisible = true;
                    break;

                case TaskStatus.Active:
                    deactivateVisible = true;
                    break;

                case TaskStatus.Rejected:
                    runEnabled = rejectEnabled = false;
                    approveVisible = true;
                    break;

                case TaskStatus.Inactive:
                    if (curTask.Category != TaskCategory.System)
                        runEnabled = false;
                    activateVisible = true;
                    rejectEnabled = false;
                    break;

                // Activate is shown but disabled and Save is disabled, so an uninstalled task is
                // effectively read-only here.
                case TaskStatus.Uninstalled:
                    runEnabled = false;
                    activateEnabled = false;
                    rejectEnabled = false;
                    saveEnabled = false;
                    uninstallEnabled = false;
                    activateVisible = true;
                    break;
                // Error keeps the defaults, apart from the category and guid rules applied above.
                case TaskStatus.Error:
                    break;
            }

            // approveEnabled and deactivateEnabled are never changed above, so those buttons are
            // enabled whenever they are visible.
            RSPUIHelper.SetButtonVisible(this.btnApprove, approveVisible);
            RSPUIHelper.SetButtonVisible(this.btnActivate, activateVisible);
            RSPUIHelper.SetButtonVisible(this.btnDeactivate, deactivateVisible);

            RSPUIHelper.SetButtonEnabled(btnRun, runEnabled);
            RSPUIHelper.SetButtonEnabled(btnApprove, approveEnabled);
            RSPUIHelper.SetButtonEnabled(btnActivate, activateEnabled);
            RSPUIHelper.SetButtonEnabled(btnDeactivate, deactivateEnabled);
            RSPUIHelper.SetButtonEnabled(btnReject, rejectEnabled);
            RSPUIHelper.SetButtonEnabled(btnUninstall, uninstallEnabled);
            RSPUIHelper.SetButtonEnabled(btnSave, saveEnabled);
        }

        /// <summary>
        /// Draws each tab header centered inside its tab rectangle, in black, using the tab
        /// control's font.
        /// </summary>
        private void tabControl_DrawItem(object sender, DrawItemEventArgs e)
        {
            var tabTextArea = (RectangleF)(this.tabControl.GetTabRect(e.Index));

            var g = e.Graphics;
            var sf = new StringFormat();
            sf.LineAlignment = StringAlignment.Center;
            sf.Alignment = StringAlignment.Center;

            var fontStyle = this.tabControl.Font;
            var singleBoldBrush = new SolidBrush(Color.Black);

            g.DrawString(((TabControl)sender).TabPages[e.Index].Text,
                fontStyle, singleBoldBrush, tabTextArea, sf);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Validation comes first and may switch to the failing tab; a save with no dirty control
        /// shows an error message instead of saving.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            if (!ValidateData())
                return;

            if (!CheckDirty())
            {
                MessageHelper.ShowError(GeneralResources.TaskDetail_Info_NoChange);
                return;
            }

            SaveTask();
        }

        /// <summary>
        /// Pending edits are offered for saving before any action; if the user accepts and
        /// validation fails, the action is abandoned.
        /// </summary>
        private void buttonTaskActions_Click(object sender, EventArgs e)
        {
            if (curTask == null)
                return;
            if (!SaveIfDirty())
                return;

            var button = sender as Button;
            if (button == null)
                return;

            var path = (string)button.Tag;
            // The action type comes from the button Tag path, and its context is assumed to be a
            // TaskActionContext so the guid can be set.
            Action action = Action.Create(path);
            ((TaskActionContext)action.Context).TaskGuid = curTask.Guid;

            // Before approving a task that has visible parameters, the user is asked whether to
            // review them unless the config tab was opened through SelectConfigTab or a reminder
            // was already accepted; answering Yes switches tabs and stops without approving,
            // answering No approves at once.
            if (action is ApproveTaskAction)
            {
                bool configExists = false;

                if (curTask.Parameters != null)
                {
                    foreach (ParameterEntity param in curTask.Parameters)
                    {
                        if (param.Visibility != VisibilityType.Invisible)
                        {
                            configExists = true;
                            break;
                        }
                    }
                }

                if (configExists && !showConfigTab && !parameterReminderAlready)
                {
                    if (DialogResult.Yes == MessageHelper.ShowConfirmation(ResourceHelper.Instance.FormatResourceString(GeneralResources.TaskDetail_Confirm_Parameters)))
                    {
                        this.tabControl.SelectTab(this.tabConfig);
                        parameterReminderAlready = true;
                        return;
                    }
                }
            }

            action.Execute();

            // Recorded so the caller learns through DialogResult that an approval happened.
            if (action is ApproveTaskAction)
            {
                approveDialogResult = DialogResult.Yes;
            }

            RefreshTaskStatus();
        }

        /// <summary>
        /// If reloading throws, the exception is processed and curTask keeps its previous object;
        /// SetFormData still runs so the form reflects whichever task is held.
        /// </summary>
        private void RefreshTaskStatus()
        {
            try
            {
                curTask = taskHandler.GetTask(curTask.Guid);
            }
            catch (Exception ex)
            {
                var handler = new ExceptionHelper(ex);
                handler.Process();
            }
            SetFormData();
        }

        /// <summary>
        /// Closing is cancelled only when the user agreed to save and validation failed; declining
        /// the save lets the form close.
        /// </summary>
        private void FormTask_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!SaveIfDirty())
            {
                e.Cancel = true;
                return;
            }

            // None is turned into Cancel so the caller never sees None.
            if (approveDialogResult == DialogResult.None)
                approveDialogResult = DialogResult.Cancel;

            // Send DialogResult values
            DialogResult = approveDialogResult;
        }

        /// <summary>
        /// Channels are rebuilt from the channel control in Email then SAP order, replacing
        /// whatever list the task held.
        /// </summary>
        private void SaveTask()
        {
            if (curTask == null)
                return;

            if (curTask.Channels != null)
                curTask.Channels.Clear();
            else
                curTask.Channels = new List<TaskChannelEntity>();

            var emailChannel = channelControl.TaskEmailChannel;
            if (emailChannel != null)
                curTask.Channels.Add(emailChannel);
            var sapChannel = channelControl.TaskSapChannel;
            if (sapChannel != null) curTask.Channels.Add(sapChannel);

            // A custom-level email channel with no recipients in the global channel config needs
            // confirmation; answering No returns before schedule, parameters or any handler save
            // is touched.
            if (emailChannel != null && emailChannel.Level == ChannelLevelType.Custom)
            {
                var config = ConfigService.ChannelConfig;
                if (config.EmailChannel.Recipients.Count == 0)
                {
                    DialogResult result = MessageHelper.ShowConfirmation(GeneralResources.TaskDetail_Confirm_EmptyEmail);
                    if (result == DialogResult.No) return;
                }
            }

            // Values are copied back only from visible pages, since hidden pages were never loaded
            // with this task's data.
            if (IsSchedulePageVisible())
                curTask.Schedule = scheduleControl.Schedule;

            if (IsParametersPageVisible())
                curTask.Parameters = parameterControl.Parameters;

            // The && chain short-circuits: if SaveSchedule returns false, parameters and channels
            // are not saved and no success message appears, yet the dirty flags are still reset
            // below.
            var result1 = taskHandler.SaveSchedule(curTask) &&
              taskHandler.SaveParameters(curTask) &&
              taskHandler.SaveChannels(curTask);

            if (result1)
            {
                // Resetting the parameter control clears its dirty state so CheckDirty no longer
                // reports the just-saved edits.
                if (IsParametersPageVisible())
                    parameterControl.Reset();

                MessageHelper.ShowInformation(GeneralResources.TaskDetail_Info_SaveSuccess);
            }
            curTask.ResetDirty();
        }

        /// <summary>
        /// Schedule and parameter controls count only when their page is visible; the channel
        /// control is checked whether or not its tab is shown.
        /// </summary>
        private bool CheckDirty()
        {
            if (IsSchedulePageVisible() && scheduleControl.IsDirty())
                return true;

            if (IsParametersPageVisible() && parameterControl.IsDirty())
                return true;

            if (channelControl.IsDirty())
                return true;

            return false;
        }

        /// <summary>
        /// Checks the schedule first, then channels, and selects the tab of the first failure;
        /// parameters are not validated here.
        /// </summary>
        private bool ValidateData()
        {
            if (IsSchedulePageVisible() && !scheduleControl.IsValidate())
            {
                this.tabControl.SelectTab(this.tabSchedule);
                return false;
            }

            if (!channelControl.IsValidate())
            {
                this.tabControl.SelectTab(this.tabCommunication);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns false only when the user chose to save and validation failed. Declining reloads
        /// the controls from curTask, discarding edits, and the method still returns true even if
        /// SaveTask stopped at the empty-recipient prompt.
        /// </summary>
        private bool SaveIfDirty()
        {
            if (!CheckDirty())
                return true;

            if (MessageHelper.ShowConfirmation(GeneralResources.TaskDetail_Confirm_Save) == DialogResult.Yes)
            {
                // Need to do validation
                if (!ValidateData())
                {
                    return false;
                }
                SaveTask();
            }
            else
            {
                RefreshSchedule();
                RefreshParameters();
                RefreshChannels();
            }
            return true;
        }

        /// <summary>
        /// Only absolute http, https and mailto links are passed to the shell; anything else
        /// clicked in the document is ignored.
        /// </summary>
        private void rtfDocument_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            Uri link;
            if (!Uri.TryCreate(e.LinkText, UriKind.Absolute, out link))
                return;
            if (link.Scheme != Uri.UriSchemeHttp &&
                link.Scheme != Uri.UriSchemeHttps &&
                link.Scheme != Uri.UriSchemeMailto)
                return;

            Process.Start(link.AbsoluteUri);
        }
    }
}
