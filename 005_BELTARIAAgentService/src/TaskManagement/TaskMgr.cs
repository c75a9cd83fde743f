/*
 * Serves as the single entry point through which the remoting facade reaches the agent's tasks,
 * users, results and company databases. Start records the service mode, configures remoting once
 * per process, initializes the companies, fills the shared task container and starts its monitor.
 * Stop reverses this by stopping the monitor, disposing the container and halting the channels.
 * Task operations look a task up by GUID in the container and hand it on, while settings edits are
 * copied onto the cached entity and saved with a fresh checksum in one repository transaction.
 * Result queries open a short-lived data accesser per call, and reports are rendered as HTML from
 * each result's stored XML.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Text;
using System.Threading;
using System.Xml;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.Notification;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.Infrastructure;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// The task manager: starts and stops the service (remoting server, companies, task cache,
    /// scheduler, cache monitor) and carries out what the remoting facade asks for, through the
    /// task container, the company manager and the repository providers.
    /// The constructor loads nothing: TaskFactory reaches TaskMgr.Instance while tasks load.
    /// </summary>
    public class TaskMgr
    {
        #region Fields

        /// <summary>
        /// Joined to Utility.ConfigurationFolder by plain string concatenation, so that folder
        /// value has to carry its trailing separator.
        /// </summary>
        private const string REMOTING_CONFIG_FILE = "BELTARIA.Agent.Service.Remoting.config";

        private static ILogger logger = LogManager.Logger;
        /// <summary>
        /// Created lazily by Instance under syncRoot and then kept for the life of the process.
        /// </summary>
        private static TaskMgr instance;
        private static object syncRoot = new object();
        /// <summary>
        /// Static so it outlives a Stop followed by a new Start. The later Start only resumes
        /// listening instead of configuring remoting a second time.
        /// </summary>
        private static bool remotingConfigured = false;

        /// <summary>
        /// Both are created with the instance and never replaced, so the TaskContainer and
        /// CompanyManager properties always return the same objects.
        /// </summary>
        private TaskContainer taskContainer = new TaskContainer();
        private CompanyManager companyManager = new CompanyManager();
        /// <summary>
        /// Null until Start and set back to null by Stop, so a second Stop skips it.
        /// </summary>
        private TaskContainerMonitor monitor;
        private bool inServiceMode = false;

        #endregion

        #region Properties

        public static TaskMgr Instance
        {
            get
            {
                // The lock is taken on every read, not only the first, so concurrent first callers
                // still get one instance. The empty constructor cannot fail or start loading while
                // the lock is held.
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        instance = new TaskMgr();
                    }
                    return instance;
                }
            }
        }

        private TaskMgr()
        {
        }

        /// <summary>
        /// True when the tasks run inside the service (tasks imported then wait for approval)
        /// </summary>
        public bool InServiceMode
        {
            get { return inServiceMode; }
        }

        public TaskContainer TaskContainer
        {
            get { return taskContainer; }
        }

        public CompanyManager CompanyManager
        {
            get { return companyManager; }
        }

        #endregion

        #region Start/Stop

        /// <summary>
        /// Start the service. A repository that is down is logged; the cache monitor keeps
        /// loading the tasks until it is back.
        /// </summary>
        public void Start(bool inServiceMode)
        {
            // Stored before any other step, so that code reached from the steps below already sees
            // the mode of this start.
            this.inServiceMode = inServiceMode;
            BELTARIABizUtilities.RefreshThreadCulture(Thread.CurrentThread);
            logger.Info("Starting BELTARIA Agent Service...");
            try
            {
                // A remoting failure is not caught here. It reaches the outer catch, which mails
                // and rethrows, so the service does not start. Failures to initialize companies or
                // load tasks are only logged, and the start goes on.
                StartRemoting();

                try
                {
                    companyManager.Init();
                }
                catch (Exception ex)
                {
                    logger.Error("Initializing companies failed", ex);
                }

                try
                {
                    taskContainer.Refresh();
                }
                catch (Exception ex)
                {
                    logger.Error("Loading tasks failed, the task container monitor retries", ex);
                }

                // The monitor is created even when the load above failed, since per the method's
                // contract it keeps retrying until the repository is back.
                monitor = new TaskContainerMonitor(taskContainer);
                monitor.Start();

                logger.Info("BELTARIA Agent Service started.");
                AuditLogService.Instance.LogSystemOperation(AuditType.Information, "Start Service", "BELTARIA Agent Service started");
            }
            catch (Exception ex)
            {
                logger.Error("Starting BELTARIA Agent Service failed", ex);
                // The email notification is wrapped first by the general decorator and then by the
                // system-exception decorator carrying the failure. The bare throw below then
                // rethrows the original exception with its stack.
                new SysExceptionNotificationDecorator(new GeneralNotificationDecorator(new EmailNotification()), ex).Notify();
                throw;
            }
        }

        public void Stop()
        {
            logger.Info("Stopping BELTARIA Agent Service...");
            // The monitor is stopped before the container is disposed, so it is no longer
            // refreshing the container that is being torn down.
            if (monitor != null)
            {
                monitor.Stop();
                monitor = null;
            }
            taskContainer.Dispose();
            // Only stops listening. The channels stay registered, which lets StartRemoting resume
            // them on a later Start.
            SetListening(false);
            AuditLogService.Instance.LogSystemOperation(AuditType.Information, "Stop Service", "BELTARIA Agent Service stopped");
            logger.Info("BELTARIA Agent Service stopped.");
        }

        /// <summary>
        /// Register the remoting channel and the service objects (TaskMgrServiceImpl and
        /// ConfigServiceImpl as singletons) from Config/BELTARIA.Agent.Service.Remoting.config.
        /// A second start listens again on the channel registered by the first.
        /// </summary>
        private void StartRemoting()
        {
            if (remotingConfigured)
            {
                // On a repeated start the channels registered by the first configuration are
                // reused, so the config file is not read again.
                SetListening(true);
                return;
            }
            string file = Utility.ConfigurationFolder + REMOTING_CONFIG_FILE;
            logger.Info("Configuring remoting from " + file);
            RemotingConfiguration.Configure(file, false);
            // Set only after Configure returns, so a configuration that threw is attempted again
            // on the next Start.
            remotingConfigured = true;
        }

        private static void SetListening(bool listening)
        {
            foreach (IChannel channel in ChannelServices.RegisteredChannels)
            {
                // Only channels that receive can listen; client-only channels are skipped.
                IChannelReceiver receiver = channel as IChannelReceiver;
                if (receiver == null)
                {
                    continue;
                }
                if (listening)
                {
                    receiver.StartListening(null);
                }
                else
                {
                    receiver.StopListening(null);
                }
            }
        }

        #endregion

        #region Users

        public bool LogOn(string userName, string password)
        {
            // On failure the warning and audit entry are written and the last-record config is
            // left untouched.
            if (!CheckUserPassword(userName, password))
            {
                logger.Warning("Logon failed for user " + userName);
                AuditLogService.Instance.LogSystemOperation(AuditType.Warning, "Logon", "Logon failed: " + userName);
                return false;
            }

            // The last-record config is read, changed and written back as a whole.
            ConfigProvider<LastRecordConfig> provider = new ConfigProvider<LastRecordConfig>();
            LastRecordConfig record = provider.GetConfig();
            // Setting the current logon keeps the previous one as the last logon
            record.CurrentLogonUserName = userName;
            record.CurrentLogonTime = DateTime.Now;
            provider.SetConfig(record);

            AuditLogService.Instance.LogSystemOperation(AuditType.Information, "Logon", "Logon: " + userName);
            return true;
        }

        public bool CheckUserPassword(string userName, string password)
        {
            // False for an unknown user or a null password. Otherwise the password is hashed and
            // compared with the stored value by ordinal string equality, so no plain-text
            // comparison happens here.
            User user = new UserProvider().GetConfig().GetUser(userName);
            return user != null && password != null
                && Cryptographer.HashCryptographer.Encrypt(password) == user.Password;
        }

        public bool SaveUser(User user)
        {
            return new UserProvider().SaveUser(user);
        }

        public List<User> GetUserList()
        {
            // The list comes from a freshly read user config on each call.
            return new UserProvider().GetConfig().Users;
        }

        #endregion

        #region Tasks

        public Task GetTaskByID(int id)
        {
            // Returns null for an unknown ID. The entity helpers below pass that null on instead
            // of throwing, unlike GetExistingTask.
            return taskContainer.GetByID(id);
        }

        public Task GetTaskByGUID(string guid)
        {
            return taskContainer.GetByGuid(guid);
        }

        public TaskEntity GetTaskEntityByID(int id)
        {
            Task task = GetTaskByID(id);
            return task == null ? null : task.Entity;
        }

        public TaskEntity GetTaskEntityByGUID(string guid)
        {
            Task task = GetTaskByGUID(guid);
            return task == null ? null : task.Entity;
        }

        public ScheduleEntity GetScheduleEntityByGUID(string guid)
        {
            TaskEntity entity = GetTaskEntityByGUID(guid);
            return entity == null ? null : entity.Schedule;
        }

        public List<ParameterEntity> GetParametersByGUID(string guid)
        {
            TaskEntity entity = GetTaskEntityByGUID(guid);
            return entity == null ? null : entity.Parameters;
        }

        public List<StepEntity> GetStepEntitiesByGUID(string guid)
        {
            TaskEntity entity = GetTaskEntityByGUID(guid);
            return entity == null ? null : entity.Steps;
        }

        public ArrayList GetTaskEntitiesByStatus(TaskStatus status)
        {
            return VisibleEntities(taskContainer.GetByStatus(status));
        }

        public ArrayList GetTaskEntitiesByCat(TaskCategory category)
        {
            return VisibleEntities(taskContainer.GetByCategory(category));
        }

        /// <summary>
        /// Tasks whose entity is marked Invisible are left out. The entities themselves are
        /// returned, not copies made here.
        /// </summary>
        private static ArrayList VisibleEntities(List<Task> tasks)
        {
            ArrayList entities = new ArrayList();
            foreach (Task task in tasks)
            {
                if (!task.Entity.Invisible)
                {
                    entities.Add(task.Entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// The results the task has produced, newest first
        /// </summary>
        public ArrayList GetHistoryEntitiesByGUID(string guid)
        {
            // An unknown GUID yields an empty list rather than null. Results are matched by the
            // task's numeric ID and sorted newest first.
            Task task = GetTaskByGUID(guid);
            if (task == null)
            {
                return new ArrayList();
            }
            using (DataAccesser da = new SqlDataAccesser())
            {
                return new ArrayList(new ResultProvider(da).GetEntities("WHERE TaskID = @TaskID", new List<DbParameter> { new SqlParameter("@TaskID", task.ID) }, "ORDER BY CreateTime DESC"));
            }
        }

        public long GetTasksCountByStatus(TaskStatus status)
        {
            // Unlike the list methods above, no Invisible filter is applied here; the count is
            // whatever the container returns.
            return taskContainer.GetCountByStatus(status);
        }

        public long GetTasksCountByCategory(TaskCategory category)
        {
            return taskContainer.GetCountByCategory(category);
        }

        /// <summary>
        /// The version of a task to import against the one installed
        /// </summary>
        public VerionComparision CheckTaskVersion(TaskEntity entity)
        {
            Task task = taskContainer.GetByGuid(entity.Guid);
            // An uninstalled task counts as not installed, so importing it again compares as None.
            if (task == null || task.Status == TaskStatus.Uninstalled)
            {
                return VerionComparision.None;
            }
            int installed, imported;
            // Numeric versions are compared as integers, otherwise the strings are compared
            // ordinally. For example, installed "10" against imported "9" gives 10.CompareTo(9) =
            // 1, so Higher. Installed "1.2" against "1.10" falls to the ordinal path, where '2' >
            // '1' also gives Higher.
            int compare = int.TryParse(task.Entity.Version, out installed) && int.TryParse(entity.Version, out imported)
                ? installed.CompareTo(imported)
                : string.Compare(task.Entity.Version, entity.Version, StringComparison.Ordinal);
            // The result describes the installed version relative to the imported one: Lower means
            // the file carries a newer version.
            return compare < 0 ? VerionComparision.Lower : compare == 0 ? VerionComparision.Equal : VerionComparision.Higher;
        }

        /// <summary>
        /// Read the tasks of a task file without importing them: its checksum, its schema version
        /// and, for a manual import, the tasks a user may import.
        /// </summary>
        public IList<TaskEntity> ValidateTasks(string filePath, bool manualImport)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external resources such as DTDs or entities
            // referenced by the file.
            doc.XmlResolver = null;
            try
            {
                doc.Load(filePath);
            }
            catch (IOException ex)
            {
                logger.Error("Task file not found: " + filePath, ex);
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_FILE_NOT_EXIST, filePath);
            }
            catch (XmlException ex)
            {
                logger.Error("Task file is not XML: " + filePath, ex);
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID);
            }

            // DocumentElement exists because Load succeeded. A missing schema-version attribute
            // fails the check below.
            XmlAttribute schemaVersion = doc.DocumentElement.Attributes["schema-version"];
            float version;
            // VerifyTask runs first, and the version is parsed with the invariant culture, so the
            // thread culture set in Start does not change how "2.5" parses. The cast truncates, so
            // a version of 2.9 is compared as 2.
            if (!TaskImporter.VerifyTask(doc) || schemaVersion == null
                || !float.TryParse(schemaVersion.Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out version)
                || (int)version != Const.TASK_VERSION_SUPPORTED_2)
            {
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID);
            }

            List<TaskEntity> entities = new List<TaskEntity>();
            try
            {
                // Only each task's General header is read here; its steps are not parsed. Any
                // exception while reading a header is reported as an invalid format.
                foreach (XmlNode taskNode in doc.SelectNodes("/Definition/Tasks/Task"))
                {
                    TaskEntity entity = new TaskEntity();
                    TaskImporter.ImportTaskHeader(taskNode.SelectSingleNode("./General"), entity);
                    entities.Add(entity);
                }
            }
            catch (Exception ex)
            {
                logger.Error("Invalid task xml: " + filePath, ex);
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID);
            }
            // The filter is applied only for a manual import. The list keeps every entity either
            // way, since nothing is removed here.
            if (manualImport)
            {
                foreach (TaskEntity entity in entities)
                {
                    TaskImporter.ManualImportFilter(entity);
                }
            }
            return entities;
        }

        public IList<Task> ImportTasks(string filePath, bool manualImport, bool validateBeforeImport)
        {
            return TaskImporter.ImportTasks(filePath, manualImport, validateBeforeImport);
        }

        /// <summary>
        /// Put a task in the cache and the repository. A task that replaces an installed one goes
        /// through the update approval; manualApprovalStarted tells whether its mail went out.
        /// </summary>
        public bool AddTask(Task task, out bool manualApprovalStarted)
        {
            // Set first so the out value is defined on every path, including when Add throws.
            manualApprovalStarted = false;
            bool exist;
            bool added = taskContainer.Add(task, out exist);
            // The update approval runs only when the task was added and the container reports it
            // already existed. The approval type is read fresh from config on each call.
            if (added && exist)
            {
                manualApprovalStarted = ApprovalMgmt(task, new ConfigProvider<ApprovalConfig>().GetConfig().UpdateTaskApproval, true);
            }
            return added;
        }

        /// <summary>
        /// The approval of a new task, unless its approval has started already
        /// </summary>
        public void ApprovalMgmt4NewTask(Task task, bool manualApprovalStarted)
        {
            // Skipped when AddTask already mailed an update approval, or when the task is no
            // longer New, so a task is not put through approval twice.
            if (manualApprovalStarted || task.Status != TaskStatus.New)
            {
                return;
            }
            ApprovalMgmt(task, new ConfigProvider<ApprovalConfig>().GetConfig().NewTaskApproval, false);
        }

        /// <summary>
        /// Auto approves, Disabled rejects, Mannual mails the approvers; returns whether the mail
        /// approval started.
        /// </summary>
        private bool ApprovalMgmt(Task task, ApprovalType approvalType, bool update)
        {
            switch (approvalType)
            {
                // The return value tells only whether a mail approval started, so Auto and
                // Disabled return false after acting directly.
                case ApprovalType.Auto:
                    taskContainer.ApproveTask(task);
                    return false;
                case ApprovalType.Disabled:
                    taskContainer.RejectTask(task);
                    return false;
                // Covers the manual type and any other value of ApprovalType.
                default:
                    ApprovalNotificationDecorator notification = new ApprovalNotificationDecorator(new EmailNotification());
                    // The update flag picks the updating-approval decorator, otherwise the
                    // new-task one. Both wrap the same approval and email chain.
                    SingleNotification approval = update
                        ? (SingleNotification)new TaskUpdatingApprDecorator(notification, task.Entity)
                        : new NewTaskApprovalDecorator(notification, task.Entity);
                    try
                    {
                        approval.Notify();
                    }
                    catch (Exception ex)
                    {
                        // A failed mail is logged and swallowed. The method still returns true, so
                        // the caller treats the approval as started.
                        logger.Error("Sending the task approval mail failed: " + task.Name, ex);
                    }
                    return true;
            }
        }

        public bool ApproveTask(string guid)
        {
            // GetExistingTask throws for an unknown GUID, so the container is never called with
            // null. Its bool result is passed straight back.
            return taskContainer.ApproveTask(GetExistingTask(guid));
        }

        public bool RejectTask(string guid)
        {
            return taskContainer.RejectTask(GetExistingTask(guid));
        }

        public bool ActivateTask(string guid)
        {
            return taskContainer.ActivateTask(GetExistingTask(guid));
        }

        public bool InactivateTask(string guid)
        {
            return taskContainer.DeactivateTask(GetExistingTask(guid));
        }

        public bool UninstallTask(string guid)
        {
            return taskContainer.UninstallTask(GetExistingTask(guid));
        }

        private Task GetExistingTask(string guid)
        {
            Task task = taskContainer.GetByGuid(guid);
            if (task == null)
            {
                logger.Warning("Task not found: " + guid);
                // Sent to the console as code GetTaskByGuidFailed with the GUID as detail.
                throw new RemoteException((int)ReturnCode.GetTaskByGuidFailed, guid);
            }
            return task;
        }

        /// <summary>
        /// Run a task now, out of its schedule
        /// </summary>
        public ITaskReport ExecuteTask(string guid, TaskExecutionParameters parameters)
        {
            Task task = GetExistingTask(guid);
            // The flag stays set only for this run and is cleared in finally, even when Execute
            // throws. Null parameters are replaced by defaults.
            task.IsOutOfSchedule = true;
            try
            {
                return task.Execute(parameters ?? new TaskExecutionParameters());
            }
            finally
            {
                task.IsOutOfSchedule = false;
            }
        }

        /// <summary>
        /// Save the schedule the console edited (the console's entity carries no steps)
        /// </summary>
        public bool SaveScheduleEntity(TaskEntity entity)
        {
            Task task = GetExistingTask(entity.Guid);
            // The task is unscheduled before its schedule is replaced, so the old trigger is
            // removed. It is rescheduled with the new one after the save.
            taskContainer.UnscheduleTask(task);
            task.Entity.Schedule = entity.Schedule;
            bool saved = SaveTaskPart(task, delegate(TaskProvider provider) { return provider.SaveSchedule(task.Entity); });
            taskContainer.ScheduleTask(task);
            return saved;
        }

        public bool SaveParameters(TaskEntity entity)
        {
            Task task = GetExistingTask(entity.Guid);
            // Edited values are matched to the task's parameters by name, and only Value is
            // copied, so type and direction stay as installed. An edited name the task lacks is
            // ignored. For example, an edit {Path = "D:\\bak"} changes only the Path parameter,
            // and every task parameter with that name if there are several.
            foreach (ParameterEntity edited in entity.Parameters)
            {
                foreach (ParameterEntity parameter in task.Entity.Parameters)
                {
                    if (parameter.Name == edited.Name)
                    {
                        parameter.Value = edited.Value;
                    }
                }
            }
            return SaveTaskPart(task, delegate(TaskProvider provider) { return provider.SaveParameters(task.Entity); });
        }

        public bool SaveChannels(TaskEntity entity)
        {
            Task task = GetExistingTask(entity.Guid);
            // The channel list is replaced as a whole by the console's list, not merged.
            task.Entity.Channels = entity.Channels;
            return SaveTaskPart(task, delegate(TaskProvider provider) { return provider.SaveChannels(task.Entity); });
        }

        private delegate bool SavePart(TaskProvider provider);

        /// <summary>
        /// Save a part of a task and its new checksum in one transaction
        /// </summary>
        private bool SaveTaskPart(Task task, SavePart savePart)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                try
                {
                    // The part, the checksum-bearing entity and the audit entry share one
                    // transaction on this accesser, so they commit or roll back together.
                    da.StartTransaction();
                    TaskProvider provider = new TaskProvider(da);
                    bool saved = savePart(provider);
                    // The checksum is regenerated after the part is applied, because the entity
                    // content has changed, and before Save writes the entity.
                    task.Entity.Checksum = TaskValidator.Current.GenerateChecksum(task.Entity);
                    // The non-short-circuit &= still runs Save when the part save returned false.
                    // The result is true only if both returned true.
                    saved &= provider.Save(task.Entity);
                    AuditLogService.Instance.LogTaskOperation(AuditType.Information, da, task.Entity, "Update task settings");
                    da.CommitTransaction();
                    return saved;
                }
                catch (InvalidConnectionException ex)
                {
                    da.RollbackTransaction();
                    logger.Error("DB connection for [" + ex.DbName + "] is broken", ex);
                    // Connection failures are reported as DBBroken with the database name. Persist
                    // failures below are reported as UpdateTaskFailed with the task name.
                    throw new RemoteException((int)ReturnCode.DBBroken, ex.DbName);
                }
                catch (PersistException ex)
                {
                    da.RollbackTransaction();
                    logger.Error("Saving the task failed: " + task.Name, ex);
                    throw new RemoteException((int)ReturnCode.UpdateTaskFailed, task.Name);
                }
            }
        }

        public TaskChannelEntity GetChannelseByTaskIDandType(int taskID, ChannelType type)
        {
            // Returns the first channel of the type in list order. Null for an unknown task or a
            // type the task lacks.
            foreach (TaskChannelEntity channel in GetChannelsByTaskID(taskID))
            {
                if (channel.Type == type)
                {
                    return channel;
                }
            }
            return null;
        }

        public IList<TaskChannelEntity> GetChannelsByTaskID(int taskID)
        {
            TaskEntity entity = GetTaskEntityByID(taskID);
            // An unknown task ID gives an empty list rather than null.
            return entity == null ? new List<TaskChannelEntity>() : entity.Channels;
        }

        /// <summary>
        /// Write a task file the console sent into the Tasks folder; fileName becomes its path there.
        /// </summary>
        public bool SaveTaskXml2Repository(ref string fileName, string content)
        {
            // Backslashes become the platform separator so that Path.GetFileName strips any
            // directory part. For example, "C:\\in\\a.xml" becomes TasksFolder + "a.xml". An
            // existing file with that name is overwritten.
            string path = Utility.TasksFolder + Path.GetFileName(fileName.Replace('\\', Path.DirectorySeparatorChar));
            File.WriteAllText(path, content, Encoding.UTF8);
            // The ref parameter hands the full written path back to the caller.
            fileName = path;
            return true;
        }

        public void RefreshTasks()
        {
            // Clearing the pools makes the reload open fresh connections rather than reuse pooled
            // ones.
            SqlConnection.ClearAllPools();
            taskContainer.Refresh();
        }

        #endregion

        #region Results

        public List<ResultEntity> GetResultsByStatus(params ResultStatus[] statusList)
        {
            // Each query opens its own accesser and disposes it before returning.
            using (DataAccesser da = new SqlDataAccesser())
            {
                return new ResultProvider(da).GetResultsByStatus(statusList);
            }
        }

        public List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, string sortColumn, bool ascending, params ResultStatus[] statusList)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                return new ResultProvider(da).GetResultsByStatus(pageSize, pageIndex, sortColumn, ascending, statusList);
            }
        }

        public List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, string sortColumn, params ResultStatus[] statusList)
        {
            // The shorter overloads fill in defaults: descending order, and "CreateTime" as sort
            // column when none is given, so results come newest first.
            return GetResultsByStatus(pageSize, pageIndex, sortColumn, false, statusList);
        }

        public List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, params ResultStatus[] statusList)
        {
            return GetResultsByStatus(pageSize, pageIndex, "CreateTime", false, statusList);
        }

        public long GetResultCountByStatus(ResultStatus status)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                return new ResultProvider(da).GetResultCountByStatus(status);
            }
        }

        public ResultEntity GetResultsByID(int resultID)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                return new ResultProvider(da).GetEntity(resultID);
            }
        }

        public ResultEntity GetLatestResultByTaskID(int taskID)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                return new ResultProvider(da).GetLatestResultByTaskID(taskID);
            }
        }

        /// <summary>
        /// The newest result of a task in the given status, or null
        /// </summary>
        public ResultEntity GetLastResultByStatus(int taskID, ResultStatus status)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                // Every matching result is fetched and sorted newest first, and only the first one
                // is kept.
                List<ResultEntity> results = new ResultProvider(da).GetEntities(
                    "WHERE TaskID = @TaskID AND Status = @Status", new List<DbParameter> { new SqlParameter("@TaskID", taskID), new SqlParameter("@Status", (int)status) }, "ORDER BY CreateTime DESC");
                return results.Count > 0 ? results[0] : null;
            }
        }

        /// <summary>
        /// Save a result's new status with its audit entry in one transaction
        /// </summary>
        public bool UpdateResultStatus(ResultEntity result, ResultStatus status)
        {
            using (DataAccesser da = new SqlDataAccesser())
            {
                try
                {
                    // The status change and its audit entry share one transaction. A persist
                    // failure rolls both back and returns false instead of throwing.
                    da.StartTransaction();
                    result.Status = status;
                    bool saved = new ResultProvider(da).Save(result);
                    AuditLogService.Instance.LogResultUpdateOperation(AuditType.Information, da, result, status);
                    da.CommitTransaction();
                    return saved;
                }
                catch (PersistException ex)
                {
                    da.RollbackTransaction();
                    logger.Error("Updating the result status failed: " + result.ID, ex);
                    return false;
                }
            }
        }

        public bool ConfirmResultByID(int resultID)
        {
            ResultEntity result = GetResultsByID(resultID);
            // An unknown ID returns false without saving anything.
            return result != null && UpdateResultStatus(result, ResultStatus.Approved);
        }

        public bool ConfirmAllResults(params ResultStatus[] statusList)
        {
            bool confirmed = true;
            foreach (ResultEntity result in GetResultsByStatus(statusList))
            {
                // The non-short-circuit &= updates every result even after a failure. For example,
                // three results where the second fails still update all three and return false. An
                // empty list returns true.
                confirmed &= UpdateResultStatus(result, ResultStatus.Approved);
            }
            return confirmed;
        }

        public bool RejectResultByID(int resultID)
        {
            ResultEntity result = GetResultsByID(resultID);
            return result != null && UpdateResultStatus(result, ResultStatus.Rejected);
        }

        /// <summary>
        /// The HTML report of a result, read again from the repository (a result sent by the
        /// console carries no content)
        /// </summary>
        public StringBuilder GetResultByPath(ResultEntity result)
        {
            // The result is read again by ID, falling back to the entity passed in when the
            // repository has none.
            ResultEntity stored = GetResultsByID(result.ID) ?? result;
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"/><title>").Append(Encode(stored.Name)).Append("</title></head><body>");
            AppendResultHtml(html, stored);
            html.Append("</body></html>");
            return html;
        }

        public string GetResultHtml(ResultEntity[] results)
        {
            StringBuilder html = new StringBuilder();
            html.Append("<html><head><meta charset=\"utf-8\"/><title>Task results</title></head><body>");
            foreach (ResultEntity result in results)
            {
                // Null entries are skipped. Each result is followed by a rule.
                if (result == null)
                {
                    continue;
                }
                AppendResultHtml(html, GetResultsByID(result.ID) ?? result);
                html.Append("<hr/>");
            }
            html.Append("</body></html>");
            return html.ToString();
        }

        /// <summary>
        /// A result: its task, description and times, then each step with the rows it returned
        /// </summary>
        private static void AppendResultHtml(StringBuilder html, ResultEntity result)
        {
            // Every text taken from the result goes through Encode. Only Status is appended
            // directly, as its enum name.
            html.Append("<h2>").Append(Encode(result.Name)).Append("</h2>");
            html.Append("<p>").Append(Encode(result.Description)).Append("</p>");
            html.Append("<p>Company database: ").Append(Encode(result.DbName))
                .Append("<br/>Created: ").Append(Encode(BELTARIABizUtilities.Date2String(result.CreateTime)))
                .Append("<br/>Status: ").Append(result.Status).Append("</p>");
            // Without stored XML, only the header paragraphs are written.
            if (string.IsNullOrEmpty(result.XmlContent))
            {
                return;
            }
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(result.XmlContent);
            }
            catch (XmlException)
            {
                // XML that does not parse is shown escaped inside a pre block instead of failing
                // the whole report.
                html.Append("<pre>").Append(Encode(result.XmlContent)).Append("</pre>");
                return;
            }
            XmlElement task = doc.DocumentElement;
            html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
            // The root element's attributes and each child of SpecialInfo each become one
            // name/value row of the summary table.
            foreach (XmlAttribute attribute in task.Attributes)
            {
                html.Append("<tr><th align=\"left\">").Append(Encode(attribute.Name)).Append("</th><td>").Append(Encode(attribute.Value)).Append("</td></tr>");
            }
            foreach (XmlNode info in task.SelectNodes("SpecialInfo/*"))
            {
                html.Append("<tr><th align=\"left\">").Append(Encode(info.Name)).Append("</th><td>").Append(Encode(info.InnerText)).Append("</td></tr>");
            }
            html.Append("</table>");
            // Each Overview section gives a heading with its overall rating and a table of its
            // groups' names and ratings.
            foreach (XmlElement overview in task.SelectNodes("Overview"))
            {
                html.Append("<h3>Overall rating: ").Append(Encode(overview.GetAttribute("Rating"))).Append("</h3>");
                html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
                foreach (XmlElement group in overview.SelectNodes("Group"))
                {
                    html.Append("<tr><th align=\"left\">").Append(Encode(group.GetAttribute("Name"))).Append("</th><td>").Append(Encode(group.GetAttribute("Rating"))).Append("</td></tr>");
                }
                html.Append("</table>");
            }
            foreach (XmlElement step in task.SelectNodes("Steps/Step"))
            {
                html.Append("<h3>").Append(Encode(step.GetAttribute("Name"))).Append("</h3><p>")
                    .Append(Encode(step.GetAttribute("BeginTime"))).Append(" - ").Append(Encode(step.GetAttribute("EndTime"))).Append("</p>");
                foreach (XmlElement stepResult in step.SelectNodes("Result"))
                {
                    html.Append("<p>Status: ").Append(Encode(stepResult.GetAttribute("Status")));
                    if (stepResult.HasAttribute("Rating"))
                    {
                        html.Append(", rating: ").Append(Encode(stepResult.GetAttribute("Rating")));
                    }
                    html.Append("</p>");
                    // Without Row elements, the whole result text, including any Message text
                    // inside it, goes into a pre block, and the loop moves on to the next result.
                    XmlNodeList rows = stepResult.SelectNodes("Row");
                    if (rows.Count == 0)
                    {
                        html.Append("<pre>").Append(Encode(stepResult.InnerText.Trim())).Append("</pre>");
                        continue;
                    }
                    html.Append("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\"><tr>");
                    // The header cells are taken from the Column names of the first row only.
                    // Later rows add one cell per Column they hold.
                    foreach (XmlElement column in ((XmlElement)rows[0]).SelectNodes("Column"))
                    {
                        html.Append("<th>").Append(Encode(column.GetAttribute("Name"))).Append("</th>");
                    }
                    html.Append("</tr>");
                    foreach (XmlElement row in rows)
                    {
                        html.Append("<tr>");
                        foreach (XmlElement column in row.SelectNodes("Column"))
                        {
                            html.Append("<td>").Append(Encode(column.InnerText)).Append("</td>");
                        }
                        html.Append("</tr>");
                    }
                    html.Append("</table>");
                    foreach (XmlElement message in stepResult.SelectNodes("Message"))
                    {
                        html.Append("<p>").Append(Encode(message.InnerText)).Append("</p>");
                    }
                }
            }
        }

        private static string Encode(string text)
        {
            // Escape replaces <, >, ", ' and & with entities. Null becomes the empty string, so
            // missing values render as blank.
            return System.Security.SecurityElement.Escape(text ?? string.Empty);
        }

        #endregion

        #region Companies and database

        public IList<CompanyEntity> GetCompanies()
        {
            return companyManager.FindAll();
        }

        public void SaveCompanies(IList<CompanyEntity> companies)
        {
            companyManager.SaveAll(companies);
        }

        public List<DbSession> GetDbConnections(string dbName)
        {
            return SqlDataAccesser.GetSessions(dbName);
        }

        public bool TestDbConnection(DbServerType dbServerType, string server, string userName, string password)
        {
            return SqlDataAccesser.TestConnection(server, userName, password);
        }

        public bool PingDbServer()
        {
            try
            {
                // Any exception, including one thrown while creating the accesser, is logged as a
                // warning and reported as false.
                using (DataAccesser da = new SqlDataAccesser())
                {
                    return da.Ping();
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Repository database not reachable", ex);
                return false;
            }
        }

        #endregion
    }
}
