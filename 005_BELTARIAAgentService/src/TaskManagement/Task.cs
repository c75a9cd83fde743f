/*
 * Base class for a schedulable agent task. It turns a TaskEntity's step definitions into Step
 * objects, runs them through the workflow engine and records the outcome. Execute serves both
 * scheduled runs through Run and direct calls: it checks exclusivity against other running tasks
 * under a lock shared by every Task, sets runtime properties, then calls the derived SubExecute.
 * SubExecute implementations can call ExecuteSteps to build the result XML into ExecuteResult.
 * They then call OnExecutionSucceed or OnExecutionFailed, which turn that XML into a ResultEntity,
 * apply the approval policy, save it and write the audit log.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.Infrastructure.Workflow;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Runtime;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
using BELTARIA.Agent.Service.Business.Channel;
using BELTARIA.Agent.Service.Business.Utilities;
using System.Threading;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Task
    /// </summary>
    public abstract class Task : ISchedule
    {
        public const string GUID_RETRIEVAL = "0001290087";
        public const string GUID_UPLOAD = "0001290093";
        public const string GUID_EWA = "0001290086";

        #region Private Fields

        private TaskEntity taskEntity;
        private TaskContainer container;
        private bool exceptionOccurred = false;
        private string executeResult = string.Empty;
        private StepExecutionContext executionContext = null;
        /// <summary>
        /// Both timestamps start at construction time, so GetSpecialInfo reports that time until
        /// Execute and ExecuteSteps overwrite them.
        /// </summary>
        private DateTime dtBegin = DateTime.Now;
        private DateTime dtEnd = DateTime.Now;
        //if this task is executed from RTE, this flag should be set
        private bool isOutOfSchedule = false;
        //if this task is running, this flag should be set
        private bool isRunning = false;
        //guards the collision check and the running flag across tasks
        private static readonly object collisionLock = new object();
        /// <summary>
        /// Static, so one logger instance serves every task.
        /// </summary>
        protected static ILogger logger = LogManager.Logger;

        //Task runtime properties that applies to all the types of tasks
        private Dictionary<string, ParameterEntity> runtimeProperties = new Dictionary<string, ParameterEntity>();

        private List<Step> stepList = new List<Step>();

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="container">TaskContainer object</param>
        /// <param name="entity">TaskEntity object</param>
        public Task(TaskContainer container, TaskEntity entity)
        {
            // Fields are assigned before InitializeSteps because step construction receives this
            // task and reads taskEntity.Steps.
            this.container = container;
            taskEntity = entity;
            // This runs inside the base constructor, before any derived constructor body, so a
            // derived class's constructor-assigned fields are not yet set while steps are built.
            InitializeSteps();
        }

        #endregion Constructors

        #region Properties

        public int ID
        {
            get { return taskEntity.ID; }
        }

        public string Guid
        {
            get { return taskEntity.Guid; }
        }

        public string ReferredTaskID
        {
            get { return taskEntity.ReferredTaskID; }
        }

        public TaskEntity Entity
        {
            get { return taskEntity; }
        }

        /// <summary>
        /// TaskStatus
        /// </summary>
        public TaskStatus Status
        {
            get
            {
                return taskEntity.Status;
            }
            set
            {
                // Writes straight through to the shared TaskEntity, so the change is visible to
                // anyone holding the entity.
                taskEntity.Status = value;
            }
        }

        /// <summary>
        /// Task category
        /// </summary>
        public TaskCategory Category
        {
            get { return taskEntity.Category; }
        }

        /// <summary>
        /// Task description
        /// </summary>
        public string Description
        {
            get { return taskEntity.Description; }
        }

        public List<ParameterEntity> Parameters
        {
            get { return taskEntity.Parameters; }
        }

        public List<Step> StepList
        {
            get { return stepList; }
        }

        protected TaskContainer Container
        {
            get { return container; }
        }

        protected bool ExceptionOccurred
        {
            get { return exceptionOccurred; }
            set { exceptionOccurred = value; }
        }

        public virtual StepExecutionContext ExecutionContext
        {
            get { return executionContext; }
            set { executionContext = value; }
        }

        public string ExecuteResult
        {
            get { return executeResult; }
            set { executeResult = value; }
        }

        internal DateTime InstanceRunTime
        {
            get { return dtBegin; }
        }

        public bool IsRunning
        {
            get { return isRunning; }
            // Set true inside the collision lock in Execute and cleared in its finally block.
            set { isRunning = value; }

        }

        /// <summary>
        /// When judging whether a task is out of schedule or run in schedule, use this property
        /// </summary>
        public bool IsOutOfSchedule
        {
            get { return isOutOfSchedule; }
            set { isOutOfSchedule = value; }
        }

        public string Name
        {
            get { return taskEntity.Name; }
        }

        #endregion Properties

        #region Internal Methods

        #endregion Internal Methods

        #region Public Methods

        /// <summary>
        /// ISchedule Member
        /// </summary>
        public ScheduleEntity ScheduleInfo
        {
            get
            {
                return taskEntity.Schedule;
            }
        }

        /// <summary>
        /// ISchedule Member
        /// </summary>
        public void Run()
        {
            // Manual-only tasks are skipped here with a warning and no exception.
            if (!CanSchedule())
            {
                logger.Warning(string.Format("[{0}] Cannot run in schedule mode.", NameForLogger));
                return;
            }
            try
            {
                logger.Info(string.Format("[{0}] Running in schedule mode...", NameForLogger));
                // Scheduled runs use default execution parameters, so entry, full-backup and
                // database-name values come from a fresh TaskExecutionParameters.
                Execute(new TaskExecutionParameters());
                logger.Info(string.Format("[{0}] Run in schedule mode successfully.", NameForLogger));
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so a scheduled run never throws to its
                // caller; for a RemoteException the error code is appended, e.g. "…Failed to run
                // in schedule mode., RemoteException(Error Code = …)".
                string errorMsg = string.Format("[{0}] Failed to run in schedule mode.", NameForLogger);
                if (ex is RemoteException)
                {
                    errorMsg += ", RemoteException(Error Code = " + (ex as RemoteException).ErrorCode + ")";
                }
                logger.Error(errorMsg, ex);
            }
        }

        protected virtual bool CanSchedule()
        {
            logger.Debug(string.Format("[{0}] Execution mode: {1}.", NameForLogger, taskEntity.ExecutionMode));
            // Every execution mode other than ManualOnly may run from the schedule.
            return taskEntity.ExecutionMode != ExecutionModeType.ManualOnly;
        }

        public override int GetHashCode()
        {
            // The hash depends only on the GUID; a missing entity or an empty GUID both hash like
            // an empty string. NameForLogger embeds this value to tell log lines apart.
            return (taskEntity == null || string.IsNullOrEmpty(Guid))?string.Empty.GetHashCode():Guid.GetHashCode();
        }

        protected virtual void InitalizationBeforeExecute()
        {
            return;
        }

        protected virtual void FinializationAfterExecute()
        {
            return;
        }

        /// <summary>
        /// Execution logic, parent class part.
        /// </summary>
        /// <returns></returns>
        public ITaskReport Execute(TaskExecutionParameters taskExecutionParameters)
        {
            // This hook runs before the try block, so if it throws, FinializationAfterExecute is
            // not called.
            InitalizationBeforeExecute();
            BELTARIABizUtilities.RefreshThreadCulture(Thread.CurrentThread);
            logger.Info(string.Format("[{0}] Executing...", NameForLogger));
            // dtBegin is the run's start time that InstanceRunTime, the special info and the audit
            // log report.
            dtBegin = DateTime.Now;
            // The lock is static, so the collision check and the IsRunning flag are set as one
            // step with respect to every other Task's Execute. A task that fails CheckCollision or
            // validation throws from here, before the try, and never becomes running.
            lock (collisionLock)
            {
                CheckCollision();
                logger.Info(string.Format("[{0}] Validating...", NameForLogger));
                ValidationService.Instance.ValidateSystem(taskEntity);
                // Clears the exception flag and result text left from a previous run of this
                // instance.
                InitMembers();
                IsRunning = true;
            }
            try
            {
                // Each value is stored with ToString(), so a null value makes ToString throw a
                // NullReferenceException; the finally block still resets IsRunning.
                SetTaskRuntimeProperty("this_entry", ParameterType.String, taskExecutionParameters.Entry);
                SetTaskRuntimeProperty("this_full_backup", ParameterType.Boolean, taskExecutionParameters.FullBackup);
                // DBMaintenance tasks do not get a this_database_name runtime property.
                if (Category != TaskCategory.DBMaintenance)
                {
                    SetTaskRuntimeProperty("this_database_name", ParameterType.String, taskExecutionParameters.DatabaseName);
                }
                return SubExecute();
            }
            finally
            {
                // Reset even when SubExecute throws, so a failed task never blocks later collision
                // checks through this flag.
                IsRunning = false;
                FinializationAfterExecute();
            }
        }
        
        /// <summary>
        /// This is the real execution method in child class.
        /// </summary>
        public abstract ITaskReport SubExecute();

        private void InitMembers()
        {
            exceptionOccurred = false;
            executeResult = string.Empty;
        }
        
        private void CheckCollision()
        {
            logger.Info(string.Format("[{0}] Checking execution collision...", NameForLogger));
            // If current task is shareable
            if (this.Entity.Exclusive == ExclusiveMode.Share)
            {
                return;
            }
            //query runing tasks
            List<TaskEntity> nonShareRuningTaskEntities = container.GetNonShareRunningTaskEntities();
            
            if (nonShareRuningTaskEntities.Count > 0)
            {
                //if current task is exclusive
                if (this.Entity.Exclusive == ExclusiveMode.True)
                {
                    logger.Error(string.Format("[{0}] IGNORED, Exclusive task cannot run when other tasks are running.", NameForLogger));
                    throw (new RemoteException(ServiceErrorCode.CanNotBeExecutedByTime));
                }
                else
                {
                    foreach (TaskEntity item in nonShareRuningTaskEntities)
                    {
                        if (item.Exclusive == ExclusiveMode.True)
                        {
                            logger.Error(string.Format("[{0}] IGNORED,Some exclusive task {1} is running.", NameForLogger, item.Name));
                            throw (new RemoteException(ServiceErrorCode.ExclusiveTaskRunning));
                        }
                    }
                }
            }
            logger.Info(string.Format("[{0}] OK... No task execution collision found", NameForLogger));
        }

        public virtual string EnhanceResultXML(string result, StepExecutionContext context)
        {
            // The special info goes just before the first closing SpecialInfo tag. If the tag is
            // missing (-1) or at index 0, the result is returned unchanged.
            int pos = result.IndexOf("</SpecialInfo>");
            if (pos > 0)
            {
                string specialInfo = GetSpecialInfo();
                result = result.Insert(pos, specialInfo);
            }
            return result;
        }

        /// <summary>
        /// Generate special information which includes the begin and end time of the execution.
        /// </summary>
        /// <returns></returns>
        public string GetSpecialInfo()
        {
            // Times are formatted with BELTARIABizUtilities.Date2String; dtEnd is only updated by
            // ExecuteSteps.
            return string.Format("<BeginTime>{0}</BeginTime>\r\n<EndTime>{1}</EndTime>", BELTARIABizUtilities.Date2String(dtBegin), BELTARIABizUtilities.Date2String(dtEnd));
        }
        

        protected void ExecuteSteps(StepExecutionContext context, out bool allStepsSuccess)
        {
            // Cleared first so a failure inside the workflow engine leaves no text from an earlier
            // run.
            this.ExecuteResult = string.Empty;
            logger.Info(string.Format("[{0}] Executing task steps based on task work flow...", this.Name));
            RuntimeContext runtimeContext = new RuntimeContext(this);
            // The engine returns the step results as an XML fragment that is placed inside the
            // Steps element below.
            string stepsResult = WorkflowEngine.Execute(runtimeContext);
            dtEnd = DateTime.Now;
            // IsKeepSuccess is reported as the overall step success. A workflow exception is
            // recorded separately, and either one makes the Result attribute "Failed".
            allStepsSuccess = runtimeContext.IsKeepSuccess;
            if(runtimeContext.HasException)  
            { 
                this.ExceptionOccurred = true; 
            }

            // The template has placeholders {0} to {14}, matching the fifteen arguments below in
            // order. Only Name and Description are passed through ConvertXmlEntity; the other
            // values are inserted as they are.
            string xmlResult = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n" +
                                "<Task GUID=\"{0}\" ReferredTaskID=\"{1}\" Name=\"{2}\" Category=\"{3}\" TechnicalType=\"{4}\" \r\n" +
                                "PublishDate=\"{5}\" Priority=\"{6}\" Status=\"{7}\" Version=\"{8}\" \r\n" +
                                "SystemNumber=\"{9}\" BELTARIAVersion=\"{10}\" BELTARIABuildVersion=\"{11}\" Result=\"{12}\">\r\n" +
                                "   <SpecialInfo>\r\n" +
                                "   </SpecialInfo>\r\n" + 
                                "   <Description>{13}</Description>\t\r\n" +
                                "   <Steps>\r\n" + 
                                "       {14}\r\n" +
                                "   </Steps>\r\n" +
                                "</Task>";

            string xml = string.Format(xmlResult,
                taskEntity.Guid,
                taskEntity.ReferredTaskID,
                Utility.ConvertXmlEntity(taskEntity.Name),
                taskEntity.Category.ToString(),
                taskEntity.TechType.ToString(),
                taskEntity.PublishDate.ToString("yy-MM-dd"),
                taskEntity.Priority.ToString(),
                taskEntity.Status.ToString(),
                taskEntity.Version.ToString(),
                Business.B1ServerProxy.B1ServerProxy.GetSysNumber(),
                Business.B1ServerProxy.B1ServerProxy.GetBELTARIAVersion(),
                Business.B1ServerProxy.B1ServerProxy.GetBELTARIABuildVersion(),
                (allStepsSuccess && !this.ExceptionOccurred) ? "Succeeded" : "Failed",
                Utility.ConvertXmlEntity(taskEntity.Description),
                stepsResult);

            // ExecuteResult is stored before any rethrow, so callers still get the result XML when
            // the workflow failed.
            ExecuteResult = EnhanceResultXML(xml, context);

            if (this.ExceptionOccurred)
            {
                // Rethrows the exception captured by the workflow runtime once the result XML is
                // saved.
                throw runtimeContext.Exception;
            }
        }

        protected ResultEntity OnExecutionSucceed(TaskExecutionResult executionResult, string dbName)
        {
            logger.Debug(string.Format("[{0}] Task execution succeeded...", NameForLogger));
            ResultEntity result = ExecutionFinished(executionResult, dbName);
            return result;
        }

        protected ResultEntity OnExecutionFailed(TaskExecutionResult executionResult, string errorMessage, string dbName)
        {
            // Unlike NameForLogger, the name and hash are built inline here, in the same
            // "Name(hash)" form.
            logger.Debug("[" + this.taskEntity.Name + "(" + this.GetHashCode() + ")" + "]" + " Task execution failed...");
            ResultEntity result = ExecutionFinished(executionResult, dbName);
            // The failure notice is sent only after the result has been saved and audited, so a
            // save error stops the notification.
            NotificationService.Instance.NotifyTaskExecutionFailure(Name, errorMessage);
            return result;
        }

        private ResultEntity ExecutionFinished(TaskExecutionResult executionResult, string dbName)
        {
            // Uses ExecuteResult as the XML content, so ExecuteSteps should have run before this
            // for the result to carry step details.
            ResultEntity result = GenerateResultEntity(dbName, executionResult, this.ExecuteResult);
            SaveResultEntity(result);
            // Only AllStepsSucceeded is audited as Information; any other outcome is audited as
            // Error.
            AuditLogService.Instance.LogTaskExecution(executionResult == TaskExecutionResult.AllStepsSucceeded ? AuditType.Information : AuditType.Error, this.Entity, dtBegin, dtEnd, result, dbName);
            return result;
        }

        #endregion Public Methods

        #region Private Methods

        private void SaveResultEntity(ResultEntity resultEntity)
        {
            logger.Info(string.Format("[{0}] Saving task result...", NameForLogger));
            try
            {
                // The using block disposes the data accesser even when Save throws.
                using (DataAccesser da = new SqlDataAccesser())
                {
                    ResultProvider rp = new ResultProvider(da);
                    rp.Save(resultEntity);
                }
            }
            catch (InvalidConnectionException ex)
            {
                // A broken connection is rethrown as a RemoteException with
                // InvalidSourceConnection and the database name; any other exception passes
                // through unchanged.
                logger.Error("DB connection for [" + ex.DbName + "] is broken", ex);
                throw new RemoteException(ServiceErrorCode.InvalidSourceConnection, ex.DbName);
            }
        }

        private ResultEntity GenerateResultEntity(string dbName, TaskExecutionResult executionResult, 
            string xmlResult)
        {
            logger.Info(string.Format("[{0}] Generating task result entity...", NameForLogger));

            // "Some steps failed" covers every result other than AllStepsSucceeded and
            // AllStepsFailed.
            string description = "Some steps failed";
            if (executionResult == TaskExecutionResult.AllStepsSucceeded)
            {
                description = "All steps succeeded";
            }
            else if (executionResult == TaskExecutionResult.AllStepsFailed)
            {
                description = "All steps failed";
            }
            
            ResultEntity result = new ResultEntity();
            result.TaskID = ID;
            result.Name = Name;
            result.DbName = dbName;
            result.Status = ResultStatus.New;
            // The timestamp is the moment the entity is built, not dtEnd.
            result.Description = string.Format("Task [{0}] finished to execute in database [{1}] on {2}, {3}",
                Name, dbName, BELTARIABizUtilities.Date2String(DateTime.Now),description);
            result.XmlContent = xmlResult;

            logger.Info(string.Format("[{0}] Applying task result approval policy...", NameForLogger));
            ApprovalConfig ac = new ConfigProvider<ApprovalConfig>().GetConfig();
            // Auto sets the result to Approved, Disabled sets it to Rejected, and Mannual or any
            // other value leaves it New for manual approval.
            switch (ac.OutgoingDataApproval)
            {
                case ApprovalType.Auto:
                    result.Status = ResultStatus.Approved;
                    logger.Info(string.Format("[{0}] Task result approved automatically.", NameForLogger));
                    break;
                case ApprovalType.Mannual:
                    logger.Info(string.Format("[{0}] Task result needs to be approved manually.", NameForLogger));
                    break;
                case ApprovalType.Disabled:
                    result.Status = ResultStatus.Rejected;
                    logger.Info(string.Format("[{0}] Task result rejected automatically.", NameForLogger));
                    break;   
            }
            
            return result;
        }

        private string NameForLogger
        {
            get
            {
                // E.g. a task named "Backup" whose GUID hashes to 42 logs as "Backup(42)".
                return string.Format("{0}({1})", Name, GetHashCode());
            }
        }

        protected void InitializeSteps()
        {
            logger.Info(string.Format("[{0}] Initializing task steps...", NameForLogger));
            // A null step list leaves StepList empty rather than failing construction.
            if (taskEntity.Steps == null)
            {
                logger.Warning(string.Format("[{0}] Invalid task steps.", NameForLogger));
                return;
            }
            
            // Any failure while building a step stops the loop and is only logged. Steps added
            // before it stay in the list, and the task is still constructed.
            try
            {
                foreach (StepEntity se in taskEntity.Steps)
                {
                    switch (se.Type)
                    {
                        case StepType.Batch:
                            StepList.Add(new BatchStep(this, se));
                            break;
                        case StepType.Sql:
                            StepList.Add(new SQLStep(this, se));
                            break;
                        // Other steps are created by reflection from TechType, resolved
                        // case-insensitively inside the TaskManagement namespace and constructed
                        // with (Task, StepEntity). An unknown type name throws and ends
                        // initialization as described above. An empty TechType is skipped.
                        case StepType.Other:
                            if (se.TechType != string.Empty)
                            {
                                Type t = Type.GetType("BELTARIA.Agent.Service.TaskManagement." + se.TechType, true, true);
                                var step = Activator.CreateInstance(t, new object[]{this, se}) as Step;
                                StepList.Add(step);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("[{0}] Failed to initialize task steps.", NameForLogger), ex);
            }
        }

        /// <summary>
        /// Returns null for a null result or any distribution error; the error is logged, not
        /// thrown.
        /// </summary>
        protected virtual IDictionary<ChannelType, DistributionStatus> Distribute(ResultEntity result)
        {
            logger.Debug(string.Format("[{0}] Distributing the result...", NameForLogger));
            if (result == null)
            {
                return null;
            }
            IDictionary<ChannelType, DistributionStatus> ret = null;
            try
            {
                ChannelService service = new ChannelService();
                // Results go to the Directory and Email channels, in that order of registration.
                service.Register(ChannelType.Directory);
                service.Register(ChannelType.Email);

                ret = service.Distribute(result);

                // Not reached when Distribute throws, so channels registered on this service then
                // stay registered.
                service.DeregisterAll();
            }
            catch (Exception e)
            {
                logger.Error(string.Format("[{0}] Failed to distribute the result.", NameForLogger), e);
            }
            logger.Debug(string.Format("[{0}] Finish distributing the result...", NameForLogger));
            return ret;
        }

        /// <summary>
        /// The task's own parameters are searched first, so an entity parameter with a runtime
        /// property's name takes precedence over the runtime dictionary.
        /// </summary>
        public ParameterEntity GetParameter(string parameterName)
        {
            foreach (ParameterEntity pe in taskEntity.Parameters)
            {
                if (pe.Name == parameterName)
                {
                    return pe;
                }
            }

            // Runtime values are returned only for names RuntimeProperties recognises; any other
            // name returns null.
            if (RuntimeProperties.IsRuntimeTaskProperty(parameterName))
            {
                if (runtimeProperties.ContainsKey(parameterName))
                {
                    ParameterEntity value = runtimeProperties[parameterName];
                    if (value != null)
                    {
                        return value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Names not recognised by RuntimeProperties are ignored. An existing parameter with the
        /// name, whether from the entity or the runtime dictionary, has only its Value replaced.
        /// This means an entity parameter of that name is overwritten in place.
        /// </summary>
        public void SetTaskRuntimeProperty(string propertyName, ParameterType paramtype, object value)
        {
            if (RuntimeProperties.IsRuntimeTaskProperty(propertyName))
            {
                ParameterEntity parameter = GetParameter(propertyName);
                if (parameter != null)
                {
                    parameter.Value = value.ToString();
                }
                else
                {
                    // New runtime parameters are created as Never for user interposal and
                    // ReadWrite for visibility. The Add cannot hit a duplicate key because
                    // GetParameter has already checked the dictionary.
                    parameter = new ParameterEntity();
                    parameter.Name = propertyName;
                    parameter.Type = paramtype;
                    parameter.UserInterposal = UserInterposalType.Never;
                    parameter.Visibility = VisibilityType.ReadWrite;
                    parameter.Value = value.ToString();
                    runtimeProperties.Add(propertyName, parameter);
                }
            }
        }

        #endregion Private Methods
    }

    /// <summary>
    /// Holds one step's result XML as given to the constructor.
    /// </summary>
    public class StepExecutionResult
    {
        private string resultXml;

        public string ResultXml
        {
            get { return resultXml; }
            set { resultXml = value; }
        }

        public StepExecutionResult(string resultXml)
        {
            this.resultXml = resultXml;
        }
    }
}
