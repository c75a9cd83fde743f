/*
 * Pulls task definitions from the backend and brings the local task set in line with them.
 * SubExecute asks the backend proxy for the task list and matches each entry to a local task
 * through its referred ID. Published entries that are newer than the local copy are downloaded,
 * checked and rewritten, saved as XML files, and then imported through TaskMgr. Invalid entries
 * cause the matching installed task to be uninstalled. Each outcome is added to a
 * TaskRetrieveReport, which is returned to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.BackendProxy;
using BELTARIA.Agent.Service.Infrastructure;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// A SystemTask whose SubExecute performs one full retrieval pass and whose report lists a New,
    /// Update or Remove action for each task it handled.
    /// </summary>
    public class RetrievalTask : SystemTask
    {
        public RetrievalTask(TaskContainer container, Common.Entities.TaskEntity entity) : base(container, entity)
        {
        }

        /// <summary>
        /// Runs a retrieval pass and discards the report, so a caller of this method only sees the
        /// logging, the audit entries and any thrown exception.
        /// </summary>
        public void run()
        {
            SubExecute();
        }

        /// <summary>
        /// Errors for one backend entry are caught inside the loop, so one bad task does not stop
        /// the rest. Only failures outside that per-entry handling leave the method: a
        /// RemoteException is rethrown as it is, and any other exception is replaced by
        /// RemoteException(61).
        /// </summary>
        public override ITaskReport SubExecute()
        {
            logger.Info("Retrieval Task is running...");
            TaskRetrieveReport report = new TaskRetrieveReport();
            try
            {
                var ws = BackendProxy.GetInstance();
                var tm = TaskMgr.Instance;
                var l = ws.GetTaskList();

                // A null or empty list returns an empty report straight away, without logging the
                // finished message.
                if (l == null || l.Length == 0)
                {
                    return report;
                }
                // Holds the last error or status text for the current entry. It is only ever
                // logged and never reaches the report.
                string retrievalErrMsg;
                foreach (var t in l)
                {
                    // Looked up before the status check, because both branches need it: a null
                    // result means the task is not installed locally.
                    var currentTask = tm.TaskContainer.GetByReferredID(t.TASK_GUID);
                    // Entries whose status is neither "Published" nor "Invalid" are ignored.
                    if (t.STATUS_CURRENT_TEXT == "Published")
                    {
                        try
                        {
                            // The local version is padded to four characters and compared as a
                            // string with the backend value. For example, local "12" becomes
                            // "0012", which sorts before "0013", so the task is fetched again. The
                            // comparison is textual, so it only orders correctly when the backend
                            // version also has four digits.
                            if (currentTask == null || currentTask.Entity.Version.PadLeft(4, '0').CompareTo(t.VERSION) < 0)
                            {
                                // The GUID is padded to ten characters for this call, so "123" is
                                // sent as "0000000123".
                                string taskDefinition = ws.GetTaskByGUID(t.TASK_GUID.PadLeft(10, '0'));
                                XmlDocument xmlDoc = new XmlDocument();
                                xmlDoc.LoadXml(taskDefinition);
                                retrievalErrMsg = string.Empty;
                                XmlNode xmlNode = xmlDoc.SelectSingleNode("//task_template_content/head/task_name");
                                // Defaults stand in for missing head fields, so a template without
                                // a name or version can still go through the checks below.
                                string taskName = "TempTask";
                                if (xmlNode != null)
                                {
                                    taskName = xmlNode.InnerText.Trim();
                                }
                                else
                                {
                                    retrievalErrMsg = "No task name in task template note xml";
                                    logger.Error(retrievalErrMsg);
                                }

                                string taskGUID = "1";
                                xmlNode = xmlDoc.SelectSingleNode("//task_template_content/head/task_guid");
                                if (xmlNode != null)
                                {
                                    taskGUID = xmlNode.InnerText.Trim();
                                }

                                string version = "1";
                                xmlNode = xmlDoc.SelectSingleNode("//task_template_content/head/task_version");
                                if (xmlNode != null)
                                {
                                    version = xmlNode.InnerText.Trim();
                                    // Converting through decimal normalizes the text, so "0002"
                                    // becomes "2". A value that is not numeric throws here, and
                                    // the per-entry catch then skips the whole task.
                                    version = string.Format("{0}", Convert.ToDecimal(version));
                                }
                                else
                                {
                                    retrievalErrMsg = "No task version in task template note xml";
                                    logger.Error(retrievalErrMsg);
                                }

                                // The real task definition is carried as the inner text of the
                                // XML-typed attachment and is parsed as a second, separate
                                // document. Without it there is nothing to import, so the entry is
                                // skipped.
                                xmlNode = xmlDoc.SelectSingleNode("//task_template_content/attachments/attachment_volume[@mime_type='text/xml']");
                                if (xmlNode == null)
                                {
                                    retrievalErrMsg = "No task xml available in task package.Ignore this task. Task name:" + taskName;
                                    logger.Error(retrievalErrMsg);
                                    continue;
                                }
                                string taskFile = xmlNode.InnerText.Trim();
                                XmlDocument xmlDoc1 = new XmlDocument();
                                xmlDoc1.LoadXml(taskFile);
                                XmlAttribute versionAttribute = xmlDoc1.DocumentElement.GetAttributeNode("schema-version");
                                // validate schema version
                                if (versionAttribute == null)
                                {
                                    logger.Warning("Cannot get the schema version");
                                    AuditLogService.Instance.LogTaskOperation(Common.Entities.AuditType.Error, "Task Retrieve", string.Format("Task {0} is invalid, no schema version found", taskName));

                                    continue;
                                }
                                string schemaVersionText = versionAttribute.InnerText;
                                int ver = 0;
                                try
                                {
                                    // The en-US culture makes "." the decimal separator whatever
                                    // the machine locale is. The value is then truncated, so "2.1"
                                    // gives 2.
                                    float v = float.Parse(schemaVersionText,
                                                          new System.Globalization.CultureInfo("en-US"));
                                    ver = (int)v;
                                }
                                catch (FormatException)
                                {
                                    // Text that cannot be parsed becomes 0 and is then rejected by
                                    // the supported-version check.
                                    ver = 0;
                                }
                                if (ver != Const.TASK_VERSION_SUPPORTED_2)
                                {
                                    logger.Warning(string.Format("Unsupported task schema version {0}, task ignored",
                                                                 schemaVersionText));
                                    AuditLogService.Instance.LogTaskOperation(Common.Entities.AuditType.Error, "Task Retrieve", string.Format("Task {0} schema version {1} is not supported", taskName, schemaVersionText));

                                    continue;
                                }

                                if (TaskImporter.VerifyTask(xmlDoc1) == false)
                                {
                                    string message = string.Format("Task {0} is invalid", taskName);
                                    logger.Warning(message);
                                    AuditLogService.Instance.LogTaskOperation(Common.Entities.AuditType.Error, "Task Retrieve", message);

                                    continue;
                                }

                                // The task only continues if it declares the agent version range
                                // it supports, given as From and To attributes on this node.
                                XmlNode verNode = xmlDoc1.SelectSingleNode("/Definition/Tasks/Task/Validity/NORVETRAVersion/Version");
                                if (verNode == null)
                                {
                                    logger.Warning("BELTARIA version node not found");
                                    continue;
                                }

                                var fromVerNode = verNode.Attributes["From"];
                                var toVerNode = verNode.Attributes["To"];
                                if (fromVerNode == null || toVerNode == null)
                                {
                                    logger.Warning("BELTARIA version From/To is missing");
                                    continue;
                                }

                                #region Insert taskguid and version which get from server into task definition
                                // The range is checked against the fixed current version "210000".
                                // A task whose range excludes it is audited as an error and
                                // skipped.
                                if (!ValidationService.Instance.ValidateVersion(fromVerNode.InnerText, toVerNode.InnerText, "210000"))
                                {
                                    string message = string.Format("Task {0} only support BELTARIA version from {1} to {2}, current BELTARIA version: {3}", taskName, fromVerNode.InnerText, toVerNode.InnerText, "210000");
                                    logger.Warning(message);
                                    AuditLogService.Instance.LogTaskOperation(Common.Entities.AuditType.Error, "Task Retrieve", message);

                                    continue;
                                }

                                // The backend GUID and version from the template head overwrite
                                // ReferredTaskID, GUID and Version under each General node. Any of
                                // these elements that was not found is appended. The flags are set
                                // before the outer loop and are not reset for each General node,
                                // so they carry over from one node to the next.
                                XmlNodeList l_taskInfo = xmlDoc1.SelectNodes("/Definition/Tasks/Task/General");
                               

                                bool foundReferedTaskID = false;
                                bool foundVersion = false;
                                bool foundBeltariaGUID = false;
                                foreach (XmlNode node in l_taskInfo)
                                {
                                    foreach (XmlNode ChildNode in node.ChildNodes)
                                    {
                                        if (ChildNode.Name == "ReferredTaskID")
                                        {
                                            ChildNode.InnerText = taskGUID;
                                            foundReferedTaskID = true;
                                        }
                                        else if (ChildNode.Name == "Version")
                                        {
                                            ChildNode.InnerText = version;
                                            foundVersion = true;
                                        }
                                        else if (ChildNode.Name == "GUID")
                                        {
                                            ChildNode.InnerText = taskGUID;
                                            foundBeltariaGUID = true;
                                        }
                                    }

                                    if (!foundReferedTaskID)
                                    {
                                        System.Xml.XmlElement dictEntry = xmlDoc1.CreateElement("ReferredTaskID");
                                        dictEntry.InnerText = taskGUID;
                                        node.AppendChild(dictEntry);
                                    }

                                    if (!foundVersion)
                                    {
                                        System.Xml.XmlElement dictEntry = xmlDoc1.CreateElement("Version");
                                        dictEntry.InnerText = version;
                                        node.AppendChild(dictEntry);
                                    }

                                    if (!foundBeltariaGUID)
                                    {
                                        System.Xml.XmlElement dictEntry = xmlDoc1.CreateElement("GUID");
                                        dictEntry.InnerText = taskGUID;
                                        node.AppendChild(dictEntry);
                                    }

                                }
                                
                                #endregion
                                // The name can still be empty if the task_name node existed but
                                // held only whitespace, and the version can be empty for the same
                                // reason. Both values go into the file name below.
                                if (string.IsNullOrEmpty(taskName))
                                {
                                    taskName = "TempTask";
                                }
                                if (string.IsNullOrEmpty(version))
                                {
                                    version = "1";
                                }
                                taskFile = xmlDoc1.OuterXml;
                                // The path is the tasks folder followed directly by
                                // name_version.xml. For example, "Backup" at version "2" gives
                                // "Backup_2.xml" inside TasksFolder, and any file already at that
                                // path is overwritten.
                                string p = string.Format("{0}{1}_{2}.xml", Utility.TasksFolder, taskName, version);
                                try
                                {
                                    // A failed write is only logged. The import below still runs
                                    // against the same path.
                                    System.IO.File.WriteAllText(p, taskFile);
                                }
                                catch (Exception ex)
                                {
                                    string errorInfo = string.Format("Fail to save the task xml into file system. File path: {0}. Exception: {1}", p, ex.Message);
                                    logger.Error(errorInfo);
                                }
                                try
                                {
                                    // Every task returned by the import produces one report row.
                                    // The action is New when no local task existed before this
                                    // pass and Update otherwise.
                                    IList<Task> importedTask = TaskMgr.Instance.ImportTasks(p, false, true);
                                    foreach (var task in importedTask)
                                    {
                                        retrievalErrMsg = string.Format("Task {0} imported.", task.Name);
                                        bool retrievedres = true;
                                        if (task == null)
                                        {

                                            retrievalErrMsg = string.Format("Fail to import task {0}. Task file path: {1}",
                                                taskName, p);
                                            retrievedres = false;
                                        }
                                        // The message is logged at error level on success as well
                                        // as on failure.
                                        logger.Error(retrievalErrMsg);

                                        if (retrievedres)
                                        {
                                            if (currentTask == null)
                                            {
                                                report.Add(taskName, taskGUID, RetrieveAction.New,
                                                       TaskExecutionResult.Succeed);
                                            }
                                            else
                                            {
                                                report.Add(taskName, taskGUID, RetrieveAction.Update,
                                                       TaskExecutionResult.Succeed);
                                            }
                                        }
                                        else
                                        {
                                            if (currentTask == null)
                                            {
                                                report.Add(taskName, taskGUID, RetrieveAction.New,
                                                       TaskExecutionResult.Fail);
                                            }
                                            else
                                            {
                                                report.Add(taskName, taskGUID, RetrieveAction.Update,
                                                       TaskExecutionResult.Fail);
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    // An exception from the import is recorded as a failed New or
                                    // Update for this task and does not stop the loop.
                                    string errorInfo = string.Format("Fail to import the task. Task file path: {0}. Exception: {1}", p, e.Message);
                                    if (currentTask == null)
                                    {
                                        report.Add(taskName, taskGUID, RetrieveAction.New, TaskExecutionResult.Fail);
                                    }
                                    else
                                    {
                                        report.Add(taskName, taskGUID, RetrieveAction.Update, TaskExecutionResult.Fail);
                                    }

                                    logger.Error(errorInfo);
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            // This catches parse, conversion and backend errors for this entry, so
                            // the loop moves on to the next one.
                            logger.Error(ex.Message, ex);
                        }
                    }
                    else if (t.STATUS_CURRENT_TEXT == "Invalid")
                    {
                        try
                        {
                            // Tasks that are not installed, or that are already uninstalled, need
                            // no action.
                            if (currentTask == null || Common.Entities.TaskStatus.Uninstalled == currentTask.Status)
                            {
                                continue;
                            }
                            // Unlike the Published branch, equal versions also qualify here, so an
                            // invalidated task at the same version as the local copy is removed.
                            if (currentTask.Entity.Version.PadLeft(4, '0').CompareTo(t.VERSION) <= 0)
                            {
                                // The uninstall goes through the Container inherited from the base
                                // class, and the result decides whether the Remove row is recorded
                                // as succeeded or failed. The row uses the local task's name and
                                // Guid.
                                bool uninstalled = Container.UninstallTask(currentTask);
                                if (uninstalled)
                                {
                                    report.Add(currentTask.Name, currentTask.Guid, RetrieveAction.Remove,
                                               TaskExecutionResult.Succeed);
                                }
                                else
                                {
                                    report.Add(currentTask.Name, currentTask.Guid, RetrieveAction.Remove,
                                               TaskExecutionResult.Fail);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            logger.Error(ex.Message, ex);
                        }
                    }
                }
                logger.Info("Retrieval Task finished.");
                return report;
            }
            catch (BELTARIA.Agent.Remoting.RemoteException remoteEx)
            {
                logger.Error(remoteEx.Message);
                throw;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                // Any non-remote failure, for example when fetching the task list, is turned into
                // a RemoteException with code 61 after its message has been logged.
                throw new RemoteException(61);
            }
        }
    }
}
