/*
 * Turns an XML task definition file into Task objects and registers each one with TaskMgr.
 * ImportTasks loads the file and walks every /Definition/Tasks/Task node. It hands each node's
 * General, Validity, Schedule, Channels, Parameters, Steps and Workflow children to the matching
 * Import helpers, which fill one TaskEntity per node. Only after every node has parsed and every
 * name has passed ValidateTaskName does it build tasks through TaskFactory, add them and start
 * approval handling, so a parse or name error stops the file before any task is added. Failures
 * are logged, written to the audit log and raised as RemoteException carrying a TASK_INFOCODE
 * value, while VerifyTask and ManualImportFilter are separate public checks for a checksum and for
 * system or reserved-ID tasks.
 */
using System;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Collections;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Infrastructure.Workflow.Language;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.TaskManagement
{

    /// <summary>
    /// Holds no per-import state: every member is static, and each call builds its own XmlDocument
    /// and entity list.
    /// </summary>
    public static class TaskImporter
    {
        /// <summary>
        /// Taken once from LogManager when the class is initialised and shared by every method
        /// here.
        /// </summary>
        private static ILogger logger = LogManager.Logger;

        /// <summary>
        /// Guid starts with 10000 and has a length of 7 character is a default task
        /// </summary>
        private const int TASK_GUID_LENGTH_7 = 7;

        /// <summary>
        /// Guid starts with this prefix is a default task
        /// </summary>
        private const string PREFIX_GUID_RESERVED_7 = "10000";

        /// <summary>
        /// Guid starts with 00010000 and has a length of 10 character is a default task
        /// </summary>
        private const int TASK_GUID_LENGTH_10 = 10;

        /// <summary>
        /// Guid starts with this prefix is a default task
        /// </summary>
        private const string PREFIX_GUID_RESERVED_10 = "00010000";

        /// <summary>
        /// Import task in the xml file.
        /// </summary>
        public static IList<Task> ImportTasks(string filePath, bool manualImport, bool validateBeforeImport)
        {
            logger.Debug("Start to import task.");
            // A null, empty or nonexistent path is rejected before any parsing with
            // FILE_PATH_INVALID; the path itself appears only in the Debug log.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                logger.Debug(string.Format("Invalid file path, Null or empty file path, or file doesn't exist,\r\nPath = {0}.", filePath));
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_FILE_PATH_INVALID);
            }

            // Optional pre-check delegated to TaskMgr on the same path; anything it throws leaves
            // this method uncaught, before the document is loaded here.
            if (validateBeforeImport)
            {
                logger.Info(string.Format("Validating the task, file: {0}", filePath));
                TaskMgr.Instance.ValidateTasks(filePath, manualImport);
            }

            XmlDocument xmlDoc = null;
            try
            {
                xmlDoc = new XmlDocument();
                // With no resolver, Load does not fetch external DTDs or entities referenced by
                // the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(filePath);
            }
            catch (FileNotFoundException ex)
            {
                // Only FileNotFoundException is translated, covering a file removed between the
                // File.Exists check and Load. A malformed document throws XmlException from Load,
                // which this block does not catch, so that exception leaves the method as it is
                // rather than as a RemoteException.
                logger.Error("File not found: " + filePath, ex);
                AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    string.Format("File not found: {0}", filePath));
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_FILE_NOT_EXIST, filePath);
            }

            logger.Info(string.Format("Parsing XML, file: {0}", filePath));
            List<TaskEntity> taskEntityList = new List<TaskEntity>();
            try
            {
                // Absolute path: Task nodes are found only under a Definition root and its Tasks
                // child, so any other layout yields an empty list and reaches the count check
                // below.
                XmlNodeList taskNodeList = xmlDoc.SelectNodes("/Definition/Tasks/Task");
                logger.Info(string.Format("{0} tasks found in XML, file: {1}", taskNodeList.Count, filePath));

                foreach (XmlNode taskNode in taskNodeList)
                {
                    TaskEntity taskEntity = new TaskEntity();
                    XmlNode subNode = null;

                    // General is passed on even when absent; ImportTaskHeader then dereferences a
                    // null node, and the resulting NullReferenceException is caught below as an
                    // invalid format.
                    subNode = taskNode.SelectSingleNode("./General");
                    ImportTaskHeader(subNode, taskEntity);
                    // The remaining sections are optional and skipped when missing, leaving the
                    // corresponding entity properties as the TaskEntity constructor set them.
                    subNode = taskNode.SelectSingleNode("./Validity");
                    if (subNode != null)
                    {
                        ImportTaskValidity(subNode, taskEntity);
                    }

                    subNode = taskNode.SelectSingleNode("./Schedule");
                    if (subNode != null)
                    {
                        ImportTaskSchedule(subNode, taskEntity);
                    }

                    subNode = taskNode.SelectSingleNode("./Channels");
                    if (subNode != null)
                    {
                        ImportTaskChannels(subNode, taskEntity);
                    }

                    subNode = taskNode.SelectSingleNode("./Parameters");
                    if (subNode != null)
                    {
                        ImportTaskParameters(subNode, taskEntity);
                    }

                    subNode = taskNode.SelectSingleNode("./Steps");
                    if (subNode != null)
                    {
                        ImportTaskSteps(subNode, taskEntity);
                    }
                    
                    subNode = taskNode.SelectSingleNode("./Workflow");
                    if (subNode != null)
                    {
                        ImportTaskWorkflow(subNode, taskEntity);
                    }

                    // Entities are only collected here; nothing is registered with TaskMgr until
                    // the whole file has parsed.
                    taskEntityList.Add(taskEntity);
                }

                logger.Info(string.Format("XML parsed successfully, file: {0}", filePath));
            }
            catch (XmlException ex)
            {
                // The section parsers throw XmlException for their own checks, such as a missing
                // Guid and ReferredTaskID or a bad version number.
                logger.Error("Failed to parse XML.", ex);
                AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    string.Format("Failed to parse XML: {0}", filePath));
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID);
            }
            catch (Exception ex)
            {
                // Every other parse failure maps to the same XML_FORMAT_INVALID code as the
                // XmlException case: a missing required element (NullReferenceException), an
                // unknown enum name from Enum.Parse (ArgumentException) or non-numeric integer
                // text (FormatException). Callers cannot tell these apart by code.
                logger.Error("Invalid task xml",ex);
                AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    string.Format("Invalid task xml: {0}", filePath));
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID);
            }

            // Reached when the document loaded but held no Task nodes at the expected path.
            if (taskEntityList.Count < 1)
            {
                logger.Error("No task node found in XML, or it doesn't match the task schema.");
                AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    string.Format("No task node found in XML, or it doesn't match the task schema: {0}", filePath));
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_XML_FORMAT_INVALID);
            }

            // Names are checked for all entities before any task is created, so an illegal name
            // in, say, the third task stops the import with none of the three added. These checks
            // sit outside any try block, so their RemoteException codes reach the caller
            // unchanged.
            foreach (TaskEntity te in taskEntityList)
            {
                ValidateTaskName(te.Name);
            }
            
            try
            {
                List<Task> tasks = new List<Task>();
                // If a later task fails, earlier ones have already gone through AddTask and
                // approval handling and this method does not undo them; the caller then gets
                // UNKNOWN_ERROR and no list.
                foreach (TaskEntity te in taskEntityList)
                {
                    Task task = TaskFactory.CreateTask(te);
                    
                    bool isManualApprStarted = false;
                    TaskMgr.Instance.AddTask(task, out isManualApprStarted);

                    // Start a approval workflow for new task if task needs approval and manual approval is not running.
                    TaskMgr.Instance.ApprovalMgmt4NewTask(task, isManualApprStarted);
                    tasks.Add(task);
                    AuditLogService.Instance.LogSystemOperation(AuditType.Information,
                        "Import Task",
                        string.Format("Task {0} imported successfully", task.Name));
                }
                logger.Info("Task imported.");
                // The list keeps file order, one Task per Task node.
                return tasks;
            }
            catch (Exception ex)
            {
                logger.Error("Fail to add the task", ex);
                AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    string.Format("Fail to add the task: {0}", filePath));
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_UNKNOWN_ERROR);
            }
        }

        /// <summary>
        /// Checks the document against a checksum held in a top-level processing instruction named
        /// checksum, such as &lt;?checksum ...?&gt; placed beside the root element. The checked
        /// content is the root element's OuterXml, so the instruction itself and anything else
        /// outside the root are not covered. Returns false after logging when the instruction is
        /// missing or TaskValidator rejects the pair; it does not throw for either case.
        /// </summary>
        public static bool VerifyTask(XmlDocument doc)
        {
            string con = doc.DocumentElement.OuterXml;
            // This path selects only instructions that are direct children of the document node;
            // one nested inside the root element is not found.
            XmlProcessingInstruction node = doc.SelectSingleNode("/processing-instruction(\"checksum\")") as XmlProcessingInstruction;
            if (node == null)
            {
                logger.Error("Checksum is missing, importing failed");
                return false;
            }

            string checksum = node.Value;
            if (!TaskValidator.Current.VerifyChecksum(con, checksum))
            {
                logger.Error("Failed to verify task XML, make sure the task is kept intact");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Throws RemoteException with NAME_EMPTY for a null or empty name, or with
        /// NAME_ILLEGAL_CHARACTERS_USED when the name holds any of nine characters : / \ " ? * &lt;
        /// &gt; |. For example "Backup/Daily" fails on the slash. Returns normally otherwise.
        /// </summary>
        private static void ValidateTaskName(string taskName)
        {
            if (string.IsNullOrEmpty(taskName))
            {
                logger.Error("Importing task failed: task name is empty");
                AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    "Importing task failed: task name is empty");
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_NAME_EMPTY);
            }

            string illegalable = @":/\""?*<>|";
            // Stops at the first illegal character in list order; the audit and log messages name
            // the whole set, not the character found.
            foreach (char c in illegalable)
            {
                if (-1 != taskName.IndexOf(c))
                {
                    AuditLogService.Instance.LogSystemOperation(AuditType.Error,
                    "Import Task",
                    string.Format(@"Failed to import task {0}, name contains illegal characters: {1}", taskName, @":/\""?*<>|"));
                    logger.Error(@"Importing task failed: task name contains illegal characters: :/\""?*<>|");
                    throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_NAME_ILLEGAL_CHARACTERS_USED);
                }
            }
        }

        private static void ImportTaskWorkflow(XmlNode child, TaskEntity taskEntity)
        {
            logger.Info("Importing task workflow...");
            // Guard only; ImportTasks already skips a missing Workflow node.
            if (child == null)
            {
                return;
            }

            // Load runs over the node first, and an exception from it fails the whole file in
            // ImportTasks. The loaded WorkflowEntity is not kept: the entity stores the node's raw
            // markup, including the Workflow element itself.
            WorkflowEntity we = new WorkflowEntity();
            we.Load(child);

            taskEntity.Workflow = child.OuterXml;
        }

        /// <summary>
        /// Import task header information
        /// </summary>
        public static void ImportTaskHeader(XmlNode taskHeader, TaskEntity taskEntity)
        {
            logger.Info("Importing task general information...");
            XmlNode node = null;

            logger.Debug("Parsing \"ReferredTaskID\"...");
            // ReferredTaskID and GUID are optional elements. Category, Name, Priority, Exclusive,
            // ExecutionMode, PublishDate, TechnicalType, Version, Description and Document are
            // required, and a missing one throws NullReferenceException on InnerText.
            node = taskHeader.SelectSingleNode("./ReferredTaskID");
            if (node != null)
            {
                taskEntity.ReferredTaskID = node.InnerText.Trim();
            }

            logger.Debug("Parsing \"Category\"...");
            taskEntity.Category = (TaskCategory)Enum.Parse(typeof(TaskCategory), taskHeader.SelectSingleNode("./Category").InnerText);

            logger.Debug("Parsing \"GUID\"...");
            node = taskHeader.SelectSingleNode("./GUID");
            if (node != null)
            {
                taskEntity.Guid = node.InnerText.Trim();
            }

            // A Guid is derived only when the Guid equals string.Empty. If TaskMgr's container
            // already holds a task with the same ReferredTaskID, that task's Guid is reused, so
            // the entity carries the existing task's identity; otherwise BELTARIABizUtilities
            // makes one from the ReferredTaskID. With neither value the task is rejected with an
            // XmlException.
            if (taskEntity.Guid == string.Empty)
            {
                if (taskEntity.ReferredTaskID != string.Empty)
                {
                    Task task = TaskMgr.Instance.TaskContainer.GetByReferredID(taskEntity.ReferredTaskID);
                    taskEntity.Guid = task != null ? task.Guid : BELTARIABizUtilities.GetRandomNewTaskID(taskEntity.ReferredTaskID);
                }
                else
                {
                    throw new XmlException("Can not find ReferredTaskID or Guid.");
                }
            }

            logger.Debug("Parsing \"Name\"...");
            taskEntity.Name = taskHeader.SelectSingleNode("./Name").InnerText;

            logger.Debug("Parsing \"Priority\"...");
            taskEntity.Priority = (TaskPriority)Enum.Parse(typeof(TaskPriority), taskHeader.SelectSingleNode("./Priority").InnerText.Trim());

            logger.Debug("Parsing \"Exclusive\"...");
            // Exclusive alone is parsed case-insensitively (last argument true); the other enum
            // fields in this method must match case exactly.
            taskEntity.Exclusive = (ExclusiveMode)Enum.Parse(typeof(ExclusiveMode), taskHeader.SelectSingleNode("./Exclusive").InnerText.Trim(), true);

            logger.Debug("Parsing \"ExecutionMode\"...");
            taskEntity.ExecutionMode = (ExecutionModeType)Enum.Parse(typeof(ExecutionModeType), taskHeader.SelectSingleNode("./ExecutionMode").InnerText.Trim());
            
            logger.Debug("Parsing \"PublishDate\"...");
            // PublishDate is converted to local time, while the schedule times in
            // ImportTaskSchedule are converted to UTC.
            taskEntity.PublishDate = DateUtility.ToLocalTime(taskHeader.SelectSingleNode("./PublishDate").InnerText.Trim());

            // In service mode the file's Status element is ignored and need not exist, and every
            // imported task starts as New; otherwise Status is required.
            if (TaskMgr.Instance.InServiceMode)
            {
                taskEntity.Status = TaskStatus.New;
            }
            else
            {
                logger.Debug("Parsing \"TechnicalType\"...");
                taskEntity.Status = (TaskStatus)Enum.Parse(typeof(TaskStatus), taskHeader.SelectSingleNode("./Status").InnerText.Trim());
            }
            
            logger.Debug("Parsing \"TechnicalType\"...");
            taskEntity.TechType = (TechType)Enum.Parse(typeof(TechType), taskHeader.SelectSingleNode("./TechnicalType").InnerText.Trim());

            logger.Debug("Parsing \"Version\"...");

            taskEntity.Version = taskHeader.SelectSingleNode("./Version").InnerText.Trim();

            // The version must be a positive integer string such as "3". When Int32.Parse throws,
            // for "1.2", empty text or an overflowing value, the finally block still runs with
            // versionInt at 0 and throws XmlException, which replaces the parse exception. "0" or
            // "-1" parse but fail the same check. The stored Version stays the trimmed string.
            int versionInt = 0;
            try
            {
                versionInt = Int32.Parse(taskEntity.Version);
            }
            finally
            {
                if (versionInt <= 0)
                {
                    throw new XmlException("Wrong version number!");
                }
            }

            logger.Debug("Parsing \"Description\"...");
            taskEntity.Description = taskHeader.SelectSingleNode("./Description").InnerText.Trim();

            logger.Debug("Parsing \"Document\"...");
            taskEntity.Document = taskHeader.SelectSingleNode("./Document").InnerText.Trim();

            logger.Debug("Parsing \"Invisible\"...");
            node = taskHeader.SelectSingleNode("./Invisible");
            if (node != null)
            {
                // Only the exact, untrimmed text "true" makes the task invisible; "True" or " true
                // " set it to false.
                taskEntity.Invisible = node.InnerText.Equals("true");
            }

            logger.Info("Task generation information imported.");
        }

        /// <summary>
        /// Import the validity nodes under a task definition node
        /// </summary>
        /// <param name="taskValidity"> Valid xml node of validity under a task definition node</param>
        public static void ImportTaskValidity(XmlNode taskValidity, TaskEntity taskEntity)
        {
            logger.Info("Importing task validity...");
            try
            {
                ValidityEntity valid = new ValidityEntity();
                valid.TaskID = 0;
                // All six From/To attributes are required. A missing one makes SelectSingleNode
                // return null and InnerText throw, and the catch below logs and rethrows it.
                // Versions are kept as trimmed strings, not parsed.
                valid.B1VersionFrom = taskValidity.SelectSingleNode("./B1Version/Version/@From").InnerText.Trim();
                valid.B1VersionTo = taskValidity.SelectSingleNode("./B1Version/Version/@To").InnerText.Trim();
                valid.CompanyVersionFrom = taskValidity.SelectSingleNode("./CmpDbVersion/Version/@From").InnerText.Trim();
                valid.CompanyVersionTo = taskValidity.SelectSingleNode("./CmpDbVersion/Version/@To").InnerText.Trim();
                valid.EWAVersionFrom = taskValidity.SelectSingleNode("./EWAVersion/Version/@From").InnerText.Trim();
                valid.EWAVersionTo = taskValidity.SelectSingleNode("./EWAVersion/Version/@To").InnerText.Trim();

                // The three lists are always created, empty when their container elements are
                // absent; the dbTypeNodes variable is reused for each query.
                valid.DbTypeList = new List<string>();
                XmlNodeList dbTypeNodes = taskValidity.SelectNodes("./DbTypes/DbType");
                foreach (XmlNode node in dbTypeNodes)
                {
                    valid.DbTypeList.Add(node.InnerText.Trim());
                }

                valid.LocalizationList = new List<string>();
                dbTypeNodes = taskValidity.SelectNodes("./Localizations/Localization");
                foreach (XmlNode node in dbTypeNodes)
                {
                    valid.LocalizationList.Add(node.InnerText.Trim());
                }

                valid.OperatingSystemList = new List<string>();
                dbTypeNodes = taskValidity.SelectNodes("./OSs/OS");
                foreach (XmlNode node in dbTypeNodes)
                {
                    valid.OperatingSystemList.Add(node.InnerText.Trim());
                }

                taskEntity.Validity = valid;
                logger.Info("Task validity imported.");
            }
            catch (Exception e)
            {
                logger.Error("Parse validity information from task definition failed", e);
                // A bare throw keeps the original exception and stack, so ImportTasks can map it
                // to a format error.
                throw;
            }
        }

        /// <summary>
        /// Import the schedule nodes under a task definition node
        /// </summary>
        /// <param name="taskSchedule">valid xml node of schedule under a task definition node</param>
        public static void ImportTaskSchedule(XmlNode taskSchedule, TaskEntity taskEntity)
        {
            logger.Info("Importing task schedule...");

            taskEntity.Schedule = new ScheduleEntity();
            // Copies the entity's current ID, and nothing in this importer assigns one; the same
            // holds for the TaskID copies in the parameter, channel and step importers.
            taskEntity.Schedule.TaskID = taskEntity.ID;

            XmlNode node = null;
            // RangeStart, RangeEnd and RccurType are attributes of the Schedule element, while
            // StartTime and RecurrenceUnit are child elements. Each is optional and, when absent,
            // leaves the ScheduleEntity value untouched.
            node = taskSchedule.SelectSingleNode("./@RangeStart");
            if (node != null)
            {
                taskEntity.Schedule.RangeStart = DateUtility.ToUtcTime(node.InnerText.Trim());
            }

            node = taskSchedule.SelectSingleNode("./@RangeEnd");
            if (node != null)
            {
                taskEntity.Schedule.RangeEnd = DateUtility.ToUtcTime(node.InnerText.Trim());
            }

            node = taskSchedule.SelectSingleNode("./@RccurType");
            if (node != null)
            {
                taskEntity.Schedule.RecurrenceType = (RecurrenceType)Enum.Parse(typeof(RecurrenceType), node.InnerText.Trim());
            }

            node = taskSchedule.SelectSingleNode("./StartTime");
            if (node != null)
            {
                taskEntity.Schedule.StartTime = DateUtility.ToUtcTime(node.InnerText.Trim());
            }

            node = taskSchedule.SelectSingleNode("./RecurrenceUnit");
            if (node != null)
            {
                // Int32.Parse throws FormatException on non-numeric text, which ImportTasks turns
                // into a format error.
                taskEntity.Schedule.RecurrenceUnit = Int32.Parse(node.InnerText.Trim());
            }

            // Days is always assigned, as an empty list when there are no Day elements; each entry
            // must be an integer, so <Day>3</Day> gives 3.
            List<int> dayList = new List<int>();
            XmlNodeList dayNodes = taskSchedule.SelectNodes("./Days/Day");
            foreach (XmlNode dayNode in dayNodes)
            {
                dayList.Add(Int32.Parse(dayNode.InnerText.Trim()));
            }
            taskEntity.Schedule.Days = dayList;

            logger.Info("Task schedule imported.");
        }

        /// <summary>
        /// Import parameter nodes under a task definition node
        /// </summary>
        /// <param name="taskParameters">Valida xml node of parameter under a task definition node</param>
        public static void ImportTaskParameters(XmlNode taskParameters, TaskEntity taskEntity)
        {
            logger.Info("Importing task parameters...");

            // The null branch leaves Parameters unset; ImportTasks only calls this with an
            // existing node.
            if (taskParameters != null)
            {
                taskEntity.Parameters = new List<ParameterEntity>();
                XmlNodeList paraNodeList = taskParameters.SelectNodes("./Parameter");

                foreach (XmlNode paraNode in paraNodeList)
                {
                    ParameterEntity paraEntity = new ParameterEntity();
                    paraEntity.TaskID = taskEntity.ID;
                    XmlNode subNode = null;
                    // Name, Type and Value are required child elements; Visibility and
                    // UserInterposal are optional and keep their defaults when absent.
                    paraEntity.Name = paraNode.SelectSingleNode("./Name").InnerText.Trim();
                    paraEntity.Type = (ParameterType)Enum.Parse(typeof(ParameterType), paraNode.SelectSingleNode("./Type").InnerText.Trim());
                    paraEntity.Value = paraNode.SelectSingleNode("./Value").InnerText.Trim();

                    subNode = paraNode.SelectSingleNode("./Visibility");
                    if (subNode != null)
                    {
                        paraEntity.Visibility = (VisibilityType)Enum.Parse(typeof(VisibilityType), subNode.InnerText.Trim());
                    }
                    subNode = paraNode.SelectSingleNode("./UserInterposal");
                    if (subNode != null)
                    {
                        paraEntity.UserInterposal = (UserInterposalType)Enum.Parse(typeof(UserInterposalType), subNode.InnerText.Trim());
                    }
                    taskEntity.Parameters.Add(paraEntity);
                }
            }
            logger.Info("Task parameters imported.");
        }

        /// <summary>
        /// Import channel nodes under a task definition node
        /// </summary>
        /// <param name="taskChannels">Valid xml node of channel under a task definition node</param>
        public static void ImportTaskChannels(XmlNode taskChannels, TaskEntity taskEntity)
        {
            logger.Info("Importing task channels...");

            // Both early returns leave taskEntity.Channels untouched, so a Channels element
            // without Channel children is treated like a missing one.
            if (taskChannels == null)
            {
                logger.Warning("No channels found, use default task specific channels.");
                return;
            }

            XmlNodeList channelNodeList = taskChannels.SelectNodes("./Channel");

            if (channelNodeList == null || channelNodeList.Count == 0)
            {
                logger.Warning("No channels found, use default task specific channels.");
                return;
            }

            List<TaskChannelEntity> taskChannelEntities = new List<TaskChannelEntity>();

            foreach (XmlNode channelNode in channelNodeList)
            {
                TaskChannelEntity taskChannel = new TaskChannelEntity();
                taskChannel.TaskID = taskEntity.ID;
                // Type and Enabled attributes are required, and a missing one throws
                // NullReferenceException. Enabled is true only for the exact untrimmed text
                // "true".
                taskChannel.Type = (ChannelType)Enum.Parse(typeof(ChannelType), channelNode.Attributes.GetNamedItem("Type").InnerText.Trim());
                taskChannel.Enabled = channelNode.Attributes.GetNamedItem("Enabled").InnerText.Equals("true");

                XmlNode subNode = null;
                subNode = channelNode.Attributes.GetNamedItem("Level");
                if (subNode != null)
                {
                    taskChannel.Level = (ChannelLevelType)Enum.Parse(typeof(ChannelLevelType), subNode.InnerText.Trim());
                }

                taskChannel.Destinations = new List<string>();
                // The channel is listed before its destinations are filled; both refer to the same
                // object, so the destinations added below still appear through the list.
                taskChannelEntities.Add(taskChannel);

                XmlNodeList destNodes = channelNode.SelectNodes("./Destinations/Destination");
                if (destNodes != null)
                {
                    foreach (XmlNode destNode in destNodes)
                    {
                        taskChannel.Destinations.Add(destNode.InnerText.Trim());
                    }
                }
            }
            // Channels is replaced only when at least one Channel node exists.
            taskEntity.Channels = taskChannelEntities;
            logger.Info("Task channels imported.");
        }

        /// <summary>
        /// Import step nodes under a task definition node
        /// </summary>
        /// <param name="taskSteps">Valid xml node of a step under a task definition node</param>
        public static void ImportTaskSteps(XmlNode taskSteps, TaskEntity taskEntity)
        {
            logger.Info("Importing task steps...");
            // Steps is reset to an empty list first, so even without Step nodes the entity ends
            // with an empty, non-null list.
            taskEntity.Steps = new List<StepEntity>();
            XmlNodeList stepNodeList = null;
            if (taskSteps != null)
            {
                stepNodeList = taskSteps.SelectNodes("./Step");
            }

            if (stepNodeList == null || stepNodeList.Count == 0)
            {
                logger.Warning("No steps found");
                return;
            }

            foreach (XmlNode stepNode in stepNodeList)
            {
                StepEntity stepEntity = new StepEntity();
                stepEntity.TaskID = taskEntity.ID;
                // Type, TechType and Name attributes are required. Content and InteractMessage are
                // optional child elements, while Group, Url and IsInteractive are optional
                // attributes.
                stepEntity.Type = (StepType)Enum.Parse(typeof(StepType), stepNode.Attributes.GetNamedItem("Type").InnerText.Trim());
                stepEntity.TechType = stepNode.Attributes.GetNamedItem("TechType").InnerText.Trim();
                stepEntity.Name = stepNode.Attributes.GetNamedItem("Name").InnerText.Trim();
                XmlNode subNode = null;
                subNode = stepNode.SelectSingleNode("./Content");
                if (subNode != null)
                {
                    stepEntity.Content = subNode.InnerText.Trim();
                }

                subNode = stepNode.Attributes.GetNamedItem("Group");
                if (subNode != null)
                {
                    stepEntity.Group = subNode.InnerText.Trim();
                }

                subNode = stepNode.Attributes.GetNamedItem("Url");
                if (subNode != null)
                {
                    stepEntity.Url = subNode.InnerText.Trim();
                }

                subNode = stepNode.Attributes.GetNamedItem("IsInteractive");
                if (subNode != null)
                {
                    // Trimmed, then compared case-sensitively, so " true " counts but "True" does
                    // not.
                    stepEntity.Interactive = subNode.InnerText.Trim().Equals("true");
                }

                subNode = stepNode.SelectSingleNode("./InteractMessage");
                if (subNode != null)
                {
                    stepEntity.InteractMessage = subNode.InnerText.Trim();
                }

                stepEntity.Parameters = new List<StepParameterEntity>();
                // stepNodeList is reused for the parameter query. The outer foreach took its
                // enumerator from the original step list, so reassigning the variable does not
                // change which steps are visited.
                stepNodeList = stepNode.SelectNodes("./Parameters/Parameter");

                if (stepNodeList != null && 0 < stepNodeList.Count)
                {
                    foreach (XmlNode paraNode in stepNodeList)
                    {
                        StepParameterEntity entity = new StepParameterEntity();
                        // StepID is read from the StepEntity just created here, so it is whatever
                        // ID that object holds at this point.
                        entity.StepID = stepEntity.ID;
                        
                        // Ref and Type attributes are both optional, and a parameter with neither
                        // is still added with default values.
                        subNode = paraNode.Attributes.GetNamedItem("Ref");
                        if (subNode != null)
                        {
                            entity.Reference = subNode.InnerText.Trim();
                        }

                        subNode = paraNode.Attributes.GetNamedItem("Type");
                        if (subNode != null)
                        {
                            entity.DirectionType = (ParaDirectionType)Enum.Parse(typeof(ParaDirectionType), subNode.InnerText.Trim());
                        }
                        
                        stepEntity.Parameters.Add(entity);
                    }
                }
                taskEntity.Steps.Add(stepEntity);
            }
            logger.Info("Task steps imported.");
        }

        /// <summary>
        /// Rejects rather than skips: a task of category System throws NOT_APPLICABLE_FOR_IMPORT,
        /// and a reserved Guid throws DEFAULT_TASK_NOT_APPLICABLE.
        /// </summary>
        public static void ManualImportFilter(TaskEntity taskEntity)
        {
            logger.Info("Filting task in manual import mode...");
            if (taskEntity.Category == TaskCategory.System)
            {

                logger.Warning("System tasks cannot be imported, ignore it, task:" + taskEntity.Name);
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_NOT_APPLICABLE_FOR_IMPORT);
            }

            // Length and prefix must both match. "1000012" (7 characters starting with 10000) and
            // "0001000042" (10 characters starting with 00010000) are rejected, while "10000123"
            // (8 characters) passes. A null Guid throws NullReferenceException on Length.
            if ((TASK_GUID_LENGTH_7 == taskEntity.Guid.Length && taskEntity.Guid.StartsWith(PREFIX_GUID_RESERVED_7)) ||
                (TASK_GUID_LENGTH_10 == taskEntity.Guid.Length && taskEntity.Guid.StartsWith(PREFIX_GUID_RESERVED_10)))
            {
                logger.Warning("Default tasks cannot be imported, ignore it, task:" + taskEntity.Name);
                throw new RemoteException((int)TASK_INFOCODE.BELTARIA_INFO_TASK_IMPORT_FAILED_DEFAULT_TASK_NOT_APPLICABLE);
            }
            logger.Info("Manual import filter finished.");
        }
    }
}
