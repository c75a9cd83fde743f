/*
 * Loads the task list filtered either by status or by category from the task service. It converts
 * the list into an all-string DataTable wrapped in a BindingSource as DisplayData, builds the
 * header, refreshes the per-status and per-category counts, and then raises the base events for
 * subscribed forms. The status or category last asked for is remembered, so the parameterless
 * Refresh that the import and state-change methods call after success reloads the same view. Every
 * task-service call is wrapped so that its failures go to ExceptionHelper instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Entities;
using System.Windows.Forms;
using System.Data;
using BELTARIA.Agent.Remoting;
using System.IO;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Console
{
    public class TaskHandler : AbstractHandler
    {
        /// <summary>
        /// Selects which of the two filters the parameterless Refresh reapplies; each typed Refresh
        /// overload sets it.
        /// </summary>
        private bool filterByStatus = true;

        public bool FilterByStatus
        {
            get { return filterByStatus; }
            set { filterByStatus = value; }
        }
        /// <summary>
        /// Starts on TaskStatus.New, so a first parameterless Refresh shows the tasks FormatStatus
        /// labels with the incoming text.
        /// </summary>
        private TaskStatus currentTaskStatus = TaskStatus.New;

        public TaskStatus CurrentTaskStatus
        {
            get { return currentTaskStatus; }
            set { currentTaskStatus = value; }
        }
        private TaskCategory currentTaskCategory;

        public TaskCategory CurrentTaskCategory
        {
            get { return currentTaskCategory; }
            set { currentTaskCategory = value; }
        }

        /// <summary>
        /// RefreshTaskCount updates this object in place but replaces it with a new all-zero one
        /// when the database is unavailable. Callers should therefore reread Count after each
        /// refresh rather than keep an old reference.
        /// </summary>
        TaskCount count = new TaskCount();
        public TaskCount Count
        {
            get { return count; }
        }

        #region base methors
        /// <summary>
        /// Reapplies whichever filter was used last, through the typed overloads below.
        /// </summary>
        public override void Refresh()
        {
            if (filterByStatus)
            {
                Refresh(currentTaskStatus);
            }
            else
            {
                Refresh(currentTaskCategory);
            }
        }

        /// <summary>
        /// The category and filter mode are recorded before the RefreshEnabled check, so a skipped
        /// refresh still decides what the next parameterless Refresh loads. When the database is
        /// unavailable or the service call throws, tasks stays empty, and the view is redrawn as an
        /// empty table with a count of 0 rather than left as it was.
        /// </summary>
        public void Refresh(TaskCategory category)
        {
            filterByStatus = false;
            currentTaskCategory = category;

            if (!RefreshEnabled)
            {
                LogManager.Logger.Info("Current form is not task, no need to refresh");
                return;
            }

            ArrayList tasks = new ArrayList();
            try
            {
                if (DbAvailable)
                {
                    tasks = taskService.GetTaskEntitiesByCat(category);
                }
            }
            catch (Exception ex)
            {
                new ExceptionHelper(ex).Process();
            }

            RefreshData(tasks);
        }

        /// <summary>
        /// Same flow as the category overload, filtering by status instead; here the failure is
        /// also logged.
        /// </summary>
        public void Refresh(TaskStatus status)
        {
            filterByStatus = true;
            currentTaskStatus = status;

            if (!RefreshEnabled)
            {
                LogManager.Logger.Info("Current form is not task, no need to refresh");
                return;
            }

            ArrayList tasks = new ArrayList();
            try
            {
                if (DbAvailable)
                {
                    tasks = taskService.GetTaskEntitiesByStatus(status);
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Get task entities failed", ex);
                new ExceptionHelper(ex).Process();
            }

            RefreshData(tasks);
        }

        /// <summary>
        /// The list must hold only TaskEntity objects, since the foreach casts each element.
        /// Copying into a List&lt;TaskEntity&gt; makes the generic ConvertList2Table build columns
        /// from TaskEntity even when no tasks came back. The order matters: data and header are set
        /// before OnRefreshed so subscribers read the new values, and counts are refreshed before
        /// CountRefresh is raised.
        /// </summary>
        private void RefreshData(ArrayList tasks)
        {
            List<TaskEntity> taskEntityList = new List<TaskEntity>();
            foreach (TaskEntity task in tasks)
            {
                taskEntityList.Add(task);
            }

            DataTable table = new DataTable();
            ConvertList2Table(taskEntityList, table);

            BindingSource bindingSource = new BindingSource();
            bindingSource.DataSource = table;

            this.displayData = bindingSource;
            // The status or category resource text is used as a format string with the task count
            // as {0}; a value with no case in the switch gives an empty header.
            headerText = string.Format(
                                       filterByStatus ?
                                       FormatStatus(currentTaskStatus) :
                                       FormatCategory(currentTaskCategory),
                                       tasks.Count);
            FireRefreshEvent();
            RefreshTaskCount();
            FireButtonRefreshEvent();
            FireCountRefreshEvent();
        }

        /// <summary>
        /// TaskStatus.New gets the incoming text, matching TaskCount.Incoming; any other unlisted
        /// value returns empty text.
        /// </summary>
        private string FormatStatus(TaskStatus status)
        {
            switch (status)
            {
                case TaskStatus.Active: return GeneralResources.Task_Status_Active;
                case TaskStatus.Inactive: return GeneralResources.Task_Status_Inactive;
                case TaskStatus.New: return GeneralResources.Task_Status_Incoming;
                case TaskStatus.Rejected: return GeneralResources.Task_Status_Rejected;
                case TaskStatus.Uninstalled: return GeneralResources.Task_Status_Uninstalled;
                default: return "";
            }
        }

        /// <summary>
        /// Only three categories have labels; any other category yields empty text.
        /// </summary>
        private string FormatCategory(TaskCategory category)
        {
            switch (category)
            {
                case TaskCategory.DataCollection: return GeneralResources.Task_Category_DataCollection;
                case TaskCategory.DBMaintenance: return GeneralResources.Task_Category_DBMaintenance;
                case TaskCategory.System: return GeneralResources.Task_Category_System;
                default: return "";
            }
        }

        /// <summary>
        /// Makes eight separate service calls, five by status and three by category. If one throws,
        /// the fields already set keep their new values and the rest keep their previous ones.
        /// </summary>
        private void RefreshTaskCount()
        {
            try
            {
                LogManager.Logger.Info("Get task counts, by status/category");
                if (!DbAvailable)
                {
                    count = new TaskCount();
                    return;
                }

                count.Incoming = taskService.GetTasksCountByStatus(TaskStatus.New);
                count.Active = taskService.GetTasksCountByStatus(TaskStatus.Active);
                count.Inactive = taskService.GetTasksCountByStatus(TaskStatus.Inactive);
                count.Rejected = taskService.GetTasksCountByStatus(TaskStatus.Rejected);
                count.Uninstalled = taskService.GetTasksCountByStatus(TaskStatus.Uninstalled);

                count.DataCollection = taskService.GetTasksCountByCat(TaskCategory.DataCollection);
                count.DbMaintainance = taskService.GetTasksCountByCat(TaskCategory.DBMaintenance);
                count.System = taskService.GetTasksCountByCat(TaskCategory.System);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Get task counts failed", ex);
                new ExceptionHelper(ex).Process();
            }
        }
        #endregion

        #region Handler related methors

        /// <summary>
        /// Returns null when the database is unavailable or the service lookup throws. The error is
        /// logged and handed on rather than thrown, so callers must test for null.
        /// </summary>
        public TaskEntity GetTask(string guid) 
        {
            if (!DbAvailable)
            {
                return null;
            }
            TaskEntity task = null;
            try
            {
                 task = taskService.GetTaskEntityByGUID(guid);
                 FilterParameters(task.Parameters);                
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Task operation failed", e);
                new ExceptionHelper(e).Process();
            }
            return task;
        }

        public void FilterParameters(List<ParameterEntity> parameters)
        {
        }

        /// <summary>
        /// Reads the whole file first. A missing file and any other read error are reported through
        /// ExceptionHelper with distinct RemoteException codes, and either one ends the import.
        /// </summary>
        public void Import(string strFileName)
        {
            if (!DbAvailable)
            {
                return;
            }

            #region Read xml file content
            string strContent = string.Empty;
            try
            {
                using (TextReader reader = new StreamReader(strFileName))
                {
                    strContent = reader.ReadToEnd();
                }
            }
            catch (FileNotFoundException ex)
            {
                string logContent = string.Format(
                    "The given task xml file nof found. Path: {0}", strFileName);
                LogManager.Logger.Error(logContent, ex);
                new ExceptionHelper(new RemoteException(ErrorCode.XmlFileNotFound)).Process();
                return;
            }
            catch (Exception ex)
            {
                string logContent = string.Format(
                    "Fail to read the task xml file. Path: {0}", strFileName);
                LogManager.Logger.Error(logContent, ex);
                new ExceptionHelper(new RemoteException(ErrorCode.XmlFileOperationFailure)).Process();
                return;
            }
            #endregion

            try
            {

                // strFileName is passed by ref, so the path the service leaves in it is the one
                // validated and imported below.
                taskService.SaveTaskXml2Repository(ref strFileName, strContent);

                LogManager.Logger.Info("Validating a task: " + strFileName);
                IList<TaskEntity> entities = taskService.ValidateTasks(strFileName);

                //32245 should still allow to back-apply a task with identical version id                
                LogManager.Logger.Info("Checking task version");
                // Only the first validated entity's version is checked, and its ReferredTaskID is
                // what the messages show. An empty result skips the check and goes straight to the
                // import.
                if (entities.Count >= 1)
                {
                    TaskEntity entity = entities[0];
                    VerionComparision taskversion = taskService.CheckTaskVersion(entity);
                    // Returns from Import without refreshing when the user declines or a higher
                    // version exists.
                    if (!CheckVersion(taskversion, entity.ReferredTaskID))
                    {
                        return;
                    }
                }

                LogManager.Logger.Info("Importing task");
                // Refresh runs only after a successful import, so the list and counts include the
                // new task before the success message.
                taskService.ImportTasks(strFileName, true);
                Refresh();
                MessageHelper.ShowInformation(GeneralResources.Task_Info_ImportSucceed);
                LogManager.Logger.Info("Task imported successfully");
            }
            catch (Exception e)
            {
                new ExceptionHelper(e).Process();
                LogManager.Logger.Warning("Task importing failed", e);
            }
        }

        /// <summary>
        /// Equal or Lower asks the user, and only an answer of No stops the import. Higher always
        /// shows an error and stops it, and any other comparison lets the import go on. Example:
        /// Lower answered with Yes returns true.
        /// </summary>
        private bool CheckVersion(VerionComparision version, string guid)
        {
            if (version == VerionComparision.Equal || version == VerionComparision.Lower)
            {
                string strMessage = "";
                if (version == VerionComparision.Equal)
                {
                    strMessage = string.Format(GeneralResources.Task_Info_TaskAlreadyExist, guid);
                }
                else
                {
                    strMessage = string.Format(GeneralResources.Task_Confirm_LowerVersionExist, guid);
                }
                //Log here
                LogManager.Logger.Warning("Equal or lower task exists.");
                if (MessageHelper.ShowConfirmation(strMessage) == DialogResult.No)
                {
                    return false;
                }
            }

            if (version == VerionComparision.Higher)
            {
                string strMessage = string.Format(GeneralResources.Task_Error_HigherVersionExist, guid);
                MessageHelper.ShowError(strMessage);
                LogManager.Logger.Warning(strMessage);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the service reports success, after reloading the current view so
        /// the task's new state shows. False covers an unavailable database, a false service result
        /// (with no message shown), or a caught exception. RejectTask, ActivateTask and
        /// DeactivateTask follow the same pattern.
        /// </summary>
        public bool ApproveTask(string guid)
        {
            if (!DbAvailable)
            {
                return false;
            }
            try
            {
                LogManager.Logger.Debug("Approve task:" + guid);
                if (taskService.ApproveTask(guid))
                {
                    Refresh();
                    MessageHelper.ShowInformation(GeneralResources.TaskDetail_Info_ApproveSuccess);
                    return true;
                }
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Approve task failed", e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        public bool RejectTask(string guid)
        {
            if (!DbAvailable)
            {
                return false;
            }
            try
            {
                LogManager.Logger.Debug("Reject task:" + guid);
                if (taskService.RejectTask(guid))
                {
                    Refresh();
                    MessageHelper.ShowInformation(GeneralResources.TaskDetail_Info_RejectSuccess);
                    return true;
                }
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Reject task failed", e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        public bool ActivateTask(string guid)
        {
            if (!DbAvailable)
            {
                return false;
            }
            try
            {
                LogManager.Logger.Debug("Activate task:" + guid);
                if (taskService.ActivateTask(guid))
                {
                    Refresh();
                    MessageHelper.ShowInformation(GeneralResources.TaskDetail_Info_ActivateSuccess);
                    return true;
                }
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Activate task failed", e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        public bool DeactivateTask(string guid)
        {
            if (!DbAvailable)
            {
                return false;
            }
            try
            {
                LogManager.Logger.Debug("Deactivate task:" + guid);
                if (taskService.InactivateTask(guid))
                {
                    Refresh();
                    MessageHelper.ShowInformation(GeneralResources.TaskDetail_Info_DeactivateSucc);
                    return true;
                }
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Deactivate task failed", e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        /// <returns>
        /// return true if the user confirm "no" or uninstall success.
        /// return false if uninstall failed.
        /// </returns>
        public bool UninstallTask(string guid)
        {
            // The confirmation comes before the database check, so the user is asked even when the
            // database is unavailable, and declining never touches the service.
            if (MessageHelper.ShowConfirmation(GeneralResources.Task_Info_Uninstall) == DialogResult.Yes)
            {
                if (!DbAvailable)
                {
                    return false;
                }
                try
                {
                    LogManager.Logger.Debug("Uninstall task:" + guid);
                    if (taskService.UninstallTask(guid))
                    {
                        Refresh();
                        MessageHelper.ShowInformation(GeneralResources.TaskDetail_Info_UninstallSuccess);
                        return true;
                    }
                }
                catch (Exception e)
                {
                    LogManager.Logger.Warning("Uninstall task failed", e);
                    new ExceptionHelper(e).Process();
                }
                return false;
            }
            return true;
        }

        #endregion

        #region Aditional parts in Task Control

        /// <summary>
        /// Always fetches again and overwrites task.Parameters, unlike LoadSchedule, which keeps a
        /// schedule already present.
        /// </summary>
        public bool LoadParameters(TaskEntity task)
        {
            if (task == null)
            {
                return false;
            }
            try
            {
                LogManager.Logger.Info("Get the task parameters, task ID=" + task.Guid);
                task.Parameters = taskService.GetParametersByGUID(task.Guid);
                return true;
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Get the task parameters failed, task ID=" + task.Guid, e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        // sanity check for task specific schedule not exist
        public bool LoadSchedule(TaskEntity task)
        {
            if (task == null)
            {
                return false;
            }
            // A non-null Schedule counts as loaded, so a reload needs Schedule set to null first.
            if (task.Schedule != null)
            {
                return true;
            }
            try
            {
                LogManager.Logger.Info("Get the schedule, task ID=" + task.Guid);
                task.Schedule = taskService.GetScheduleEntityByGUID(task.Guid);
                return true;
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Get the schedule failed, task ID=" + task.Guid, e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        /// <summary>
        /// Channels are looked up by task.ID, not Guid. The as cast sets Channels to null, while
        /// still returning true, when the returned object is not a List&lt;TaskChannelEntity&gt;.
        /// </summary>
        public bool LoadChannels(TaskEntity task)
        {
            if (task == null)
            {
                return false;
            }
            try
            {
                LogManager.Logger.Info("Get the task channels, task ID=" + task.Guid);
                task.Channels = taskService.GetChannelsByTaskID(task.ID) as List<TaskChannelEntity>;
                return true;
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Get the task channels failed, task ID=" + task.Guid, e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        /// <summary>
        /// Nothing to save counts as success, so null or empty Parameters return true without a
        /// service call. Otherwise the result is the service's answer, or false after a caught
        /// exception.
        /// </summary>
        public bool SaveParameters(TaskEntity task)
        {
            if (task == null)
                return false;

            //task.Parameters is null when current task doesn't have any parameters
            if (task.Parameters == null || task.Parameters.Count == 0)
                return true;

            try
            {
                LogManager.Logger.Info("Save the task parameters, task ID=" + task.Guid);
                return taskService.SaveParameters(task);
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Save the task parameters failed, task ID=" + task.Guid, e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        /// <summary>
        /// Unlike parameters and channels, a missing Schedule is a failure and returns false.
        /// </summary>
        public bool SaveSchedule(TaskEntity task)
        {
            if (task == null || task.Schedule == null)
                return false;
            try
            {
                LogManager.Logger.Info("Save the schedule, task ID=" + task.Guid);
                return taskService.SaveScheduleEntity(task);
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Save the schedule failed, task ID=" + task.Guid, e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }

        /// <summary>
        /// Null or empty Channels return true without a service call, matching SaveParameters.
        /// </summary>
        public bool SaveChannels(TaskEntity task)
        {
            if (task == null)
                return false;
            //task channels is null when current task doesn't have any channels
            if (task.Channels == null || task.Channels.Count == 0)
                return true;
            try
            {
                LogManager.Logger.Info("Save the task channels, task ID=" + task.Guid);
                return taskService.SaveChannels(task);
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Save the task parameters failed, task ID=" + task.Guid, e);
                new ExceptionHelper(e).Process();
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Dispatches on the report's runtime type, and the first matching branch wins; a report of
        /// none of the three types shows nothing. A CompanyBasedReport is shown in a modal
        /// FormTaskResult dialog. A retrieve report fills {0} to {3} of its message with the total,
        /// new, updated and uninstalled counts.
        /// </summary>
        public void DisplayReport(ITaskReport report)
        {
            CompanyBasedReport cReport = report as CompanyBasedReport;
            if (cReport != null)
            {
                FormTaskResult result = new FormTaskResult();
                result.Report = cReport;
                result.ShowDialog();
                return;
            }
            
            TaskRetrieveReport retrieveReport = report as TaskRetrieveReport;
            if(retrieveReport != null)
            {
                string strMessage = ResourceHelper.Instance.FormatResourceString(GeneralResources.Task_Info_RetrieveReport);
                MessageHelper.ShowInformation(string.Format(strMessage, retrieveReport.Count, retrieveReport.NewTaskCount,
                    retrieveReport.UpdateTaskCount, retrieveReport.UninstallTaskCount));
                return;
            }

            UploadResultReport uploadReport = report as UploadResultReport;
            if (uploadReport != null)
            {
                // The all-uploaded message needs no failures, no ignores and at least one success.
                // Counts of 5/0/0 give it, while 0/0/0 or 5/1/0 show the counts message instead.
                if (uploadReport.FailureCount == 0 && uploadReport.IgnoreCount == 0 && uploadReport.SuccessCount > 0)
                {
                    MessageHelper.ShowInformation(GeneralResources.Result_Message_AllUploaded);
                }
                else
                {
                    string strMessage = ResourceHelper.Instance.FormatResourceString(GeneralResources.Task_Info_ResultUploadReport);
                    MessageHelper.ShowInformation(string.Format(strMessage, uploadReport.SuccessCount, uploadReport.FailureCount, uploadReport.IgnoreCount));
                }
            }
        }

        /// <summary>
        /// View the latest result by task ID.
        /// </summary>
        public void ViewLatestResult(int taskID)
        {
            // A null latest result ends quietly; otherwise ViewHTMLReport opens the local report,
            // downloading it first if needed, and handles its own failures.
            try
            {
                ResultEntity entity = taskService.GetLatestResultByTaskID(taskID);
                if (entity == null)
                {
                    return;
                }
                ViewHTMLReport(entity);
            }
            catch (Exception e)
            {
                LogManager.Logger.Warning("Get latest result by task ID failed, task ID=" + taskID, e);
                new ExceptionHelper(e).Process();
            }
        }

    }
}
