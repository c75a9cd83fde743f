/*
 * Records audit events for tasks, results, configuration, backend and system actions. Each public
 * method builds an action and memo text and passes them to the full Log overload. That overload
 * fills an AuditLogEntity with the current session's user name, writes it as an XML snippet to the
 * audit logger, then saves it through an AuditLogProvider. Saving uses the caller's DataAccesser
 * when one is given; otherwise it opens and disposes a new SqlDataAccesser. A broken repository
 * connection becomes a RemoteException for the caller, while any other save failure is only
 * logged, so the entry reaches the log file but not the database.
 */
using System;
using System.Data.SqlClient;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Service.Business.Session;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.Infrastructure
{
    /// <summary>
    /// Service class handling audit logs
    /// </summary>
    internal class AuditLogService
    {
        /// <summary>
        /// Generic logger
        /// </summary>
        protected static ILogger logger = LogManager.Logger;

        /// <summary>
        /// Singleton share instance
        /// </summary>
        private static AuditLogService instance = null;

        private const string SUCCESSFUL = "Successful";
        private const string FAILED = "Failed";

        /// <summary>
        /// Use singleton Instance
        /// </summary>
        public static AuditLogService Instance
        {
            get
            {
                //create the singleton only if it is not created
                if (instance == null)
                {
                    instance = new AuditLogService();
                }
                return instance;
            }
        }

        /// <summary>
        /// Compose the audit log xml
        /// </summary>
        private void Log(AuditType type, DataAccesser dao, SourceType sourceType, string source, string action, string memo, DateTime startTime, DateTime endTime, ResultEntity resultEntity)
        {
            // The user comes from SessionManager's current session, so a session must be available
            // whenever any log method runs.
            AuditLogEntity logEntity = new AuditLogEntity
            {
                Type = type,
                UserID = SessionManager.Instance.CurrentSession.UserName,
                StartTime = startTime,
                EndTime = endTime,
                Source = source,
                SourceType = sourceType,
                Action = action,
                Memo = memo,
                Result = resultEntity,
            };

            // Values go into the text as they are. Dates use DateTime's default string form, and
            // the result element holds the result's ID, or is empty when there is no result.
            string s = string.Format(@"<audit>
    <user>{0}</user>
    <startTime>{1}</startTime>
    <endTime>{2}</endTime>
    <sourceType>{3}</sourceType>
    <source>{4}</source>
    <action>{5}</action>
    <memo>{6}</memo>
    <result>{7}</result>
    <type>{8}</type>
</audit>",
               logEntity.UserID,
               logEntity.StartTime,
                logEntity.EndTime,
                logEntity.SourceType,
               logEntity.Source,
                logEntity.Action,
                logEntity.Memo,
                logEntity.Result == null ? "" : logEntity.Result.ID.ToString(),
               logEntity.Type);

            // The file log is written before the database save, so it exists even when saving
            // fails.
            logger.Audit(s);
            LogToDatabase(dao, logEntity);
        }

        /// <summary>
        /// Compose the audit log xml
        /// </summary>
        private void Log(AuditType type, SourceType sourceType, string source, string action, string memo, ResultEntity resultEntity, DataAccesser dao)
        {
           // Start and end time are both the moment of logging.
           Log(type, dao, sourceType, source, action, memo, DateTime.Now, DateTime.Now, resultEntity);
        }

        /// <summary>
        /// Compose the audit log xml
        /// </summary>
        private void Log(AuditType type, SourceType sourceType, string source, string action, string memo, ResultEntity resultEntity)
        {
            Log(type, null, sourceType, source, action, memo, DateTime.Now, DateTime.Now, resultEntity);
        }

        /// <summary>
        /// Compose the audit log xml
        /// </summary>
        private void Log(AuditType type, SourceType sourceType, string source, string action, string memo)
        {
            Log(type, null, sourceType, source, action, memo, DateTime.Now, DateTime.Now, null);
        }

        /// <summary>
        /// Save the audit log to the database
        /// </summary>
        private void LogToDatabase(DataAccesser dataAccesser, AuditLogEntity audit)
        {
            try
            {
                // A caller-supplied accessor is used but not disposed here; only the accessor
                // created below is disposed, by its using block.
                if (dataAccesser != null)
                {
                    new AuditLogProvider(dataAccesser).Save(audit);
                }
                else
                {
                    using (DataAccesser sda = new SqlDataAccesser())
                    {
                        new AuditLogProvider(sda).Save(audit);
                    }
                }
            }
            catch (InvalidConnectionException e)
            {
                // A broken connection is rethrown to the remote caller with the repository-broken
                // code and the database name.
                logger.Error("DB connection for [" + e.DbName + "] is broken", e);
                int errorCode = (int)ErrorCode.RepositoryDatabaseBroken;
                throw new Remoting.RemoteException(errorCode, e.DbName);
            }
            catch (Exception e)
            {
                // Any other failure is swallowed: the entry is missing from the database, but the
                // calling operation continues.
                logger.Error("Save audit log failed", e);
            }
        }

        /// <summary>
        /// Log task execution
        /// </summary>
        public void LogTaskExecution(AuditType type, TaskEntity task, DateTime startTime, DateTime endTime, ResultEntity resultEntity)
        {
            // Passes an empty database name, so the memo ends with "on " and nothing after it.
            LogTaskExecution(type, task, startTime, endTime, resultEntity, "");
        }

        /// <summary>
        /// Log task execution
        /// </summary>
        public void LogTaskExecution(AuditType type, TaskEntity task, DateTime startTime, DateTime endTime, ResultEntity resultEntity, string dbName)
        {
            // Success is judged only by whether a result exists, and null means Failed. For
            // example, task Backup with a result on db Sales gives "Backup task - Successful to
            // Execute on Sales".
            string memo = string.Format("{0} task - {1} to {2} on {3}", task.Name, resultEntity != null ? SUCCESSFUL : FAILED, "Execute", dbName);
            // Uses the caller's start and end times rather than now. No accessor is passed, so a
            // new connection is opened.
            Log(type, null, SourceType.Task, task.Guid, "Execute", memo, startTime, endTime, resultEntity);
        }
        
        /// <summary>
        /// Log actions for a task, including: add, modify, delete
        /// </summary>
        public void LogTaskOperation(AuditType type, DataAccesser dao, TaskEntity task, string action)
        {
            // The memo always says Successful, and the save goes through the caller's accessor.
            string memo = string.Format("{0} task - {1} to {2}", task.Name, SUCCESSFUL, action);
            Log(type, SourceType.Task, task.Guid, action, memo, null, dao);
        }

        /// <summary>
        /// Log while updating results
        /// </summary>
        public void LogResultUpdateOperation(AuditType type, DataAccesser dao, ResultEntity result, ResultStatus newStatus)
        {
            // Default action for Uploaded and UploadFailed; Approved and Rejected replace it.
            string action = "Update Result";
            string memo;
            switch (newStatus)
            {
                case ResultStatus.Approved:
                    action = "Confirm";
                    memo = string.Format("Confirm to send result {0} to SAP", result.ID);
                    break;
                case ResultStatus.Rejected:
                    action = "Reject";
                    memo = string.Format("Reject to send result {0} to SAP", result.ID);
                    break;
                case ResultStatus.Uploaded:
                    memo = string.Format("Send result {0} to SAP successfully", result.ID);
                    break;
                case ResultStatus.UploadFailed:
                    memo = string.Format("Failed to send result {0} to SAP", result.ID);
                    break;
                // Any other status logs a warning and writes no audit entry.
                default: //should never run here
                    logger.Warning("Invalid result status:" + newStatus);
                    return;
            }

            // Source is the fixed text TaskMgr. The result entity is attached, so its ID appears
            // in the XML.
            Log(type, SourceType.Result, "TaskMgr", action, memo, result, dao);
        }

        /// <summary>
        /// Log while result delete
        /// </summary>
        public void LogResultDeleteOperation(AuditType type, TaskEntity task, ResultEntity result)
        {
            // The removal date goes through BELTARIABizUtilities.Date2String, while the creation time
            // uses the default DateTime text.
            string memo = string.Format("Task results in directory channel exceeds the max size. Result removed on {0}, created on {1}, Task Name/ID: {2}/{3}",
                                        BELTARIABizUtilities.Date2String(DateTime.Now), result.CreateTime, task.Name, task.Guid);

            // No accessor is passed, so a new connection is opened for the save.
            Log(type, SourceType.Result, task.Guid, "Delete", memo, result);
        }

        /// <summary>
        /// Log Backend audit log
        /// </summary>
        public void LogBackendOperation(AuditType type, string operation, string memo)
        {
            logger.Debug(string.Format("Record a backend audit log, operation = {0}, Memo = {1}", operation, memo));
            // The memo gets a prefix; for example, restart becomes "Backend activity:restart".
            Log(type, SourceType.Backend, "Backend", operation, string.Format("Backend activity:{0}", memo));
        }

        /// <summary>
        /// Log configuration audit log
        /// </summary>
        public void LogConfigSaveOperation(string configurationName, bool success)
        {
            string memo = string.Format("{0} configuration - {1} to update", configurationName, success ? SUCCESSFUL : FAILED);
            logger.Debug(string.Format("Record a backend audit log, Config = {0}, Memo = {1}", configurationName, memo));
            // The audit type follows the outcome: Information when the save succeeded, Error
            // otherwise.
            Log(success ? AuditType.Information : AuditType.Error, SourceType.Configuration, configurationName, "Update", memo);
        }

        /// <summary>
        /// Log Service/Backend/Computer/Smart Agent audit log
        /// </summary>
        public void LogSystemOperation(AuditType type, string operation, string memo)
        {
            logger.Debug(string.Format("Record a system audit log, Operation = {0}, Memo = {1}", operation, memo));
            Log(type, SourceType.System, "System", operation, memo);
        }

        /// <summary>
        /// Log Task audit log
        /// </summary>
        public void LogTaskOperation(AuditType type, string operation, string memo)
        {
            logger.Debug(string.Format("Record a task audit log, Operation = {0}, Memo = {1}", operation, memo));
            // Shares its name with the entity-based overload above, but takes free text with the
            // fixed source Task and opens its own connection.
            Log(type, SourceType.Task, "Task", operation, memo);
        }
    }
}
