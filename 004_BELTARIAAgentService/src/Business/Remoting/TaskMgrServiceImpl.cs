using System;
using System.Collections;
using System.Collections.Generic;

using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Business.Remoting
{
	/// <summary>
	/// This class is the entry point for all clients to all BELTARIA operations
	/// </summary>
	public class TaskMgrServiceImpl : TaskMgrService
	{
		/// <summary>
		/// Every call except PingService and GetServerName validates the session before anything
		/// else. An invalid session is therefore reported ahead of any argument check. The work
		/// itself goes to TaskMgr.Instance.
		/// </summary>
		private TaskMgr taskMgr;

		public TaskMgrServiceImpl()
		{
			taskMgr = TaskMgr.Instance;
		}

		#region Login/Logout

		/// <summary>
		/// Login
		/// </summary>
		/// <param name="strUserName"></param>
		/// <param name="strPassword"></param>
		/// <returns></returns>
		public override bool LogOn(string strUserName, string strPassword)
		{
			// LogOn is the only call here that passes true to ValidateSession. A session is
			// created only after TaskMgr accepts the credentials, so a failed log-on creates none.
			Session.SessionManager.Instance.ValidateSession(true);

			bool bSuccess = taskMgr.LogOn(strUserName, strPassword);
			if (bSuccess)
			{
				Session.SessionManager.Instance.CreateSession(strUserName, strPassword);
			}
			return bSuccess;
		}

		public override bool LogOff(string strUserName)
		{
			Session.SessionManager.Instance.ValidateSession();

			// A null or empty name returns false without touching any session.
			if (strUserName == null || strUserName.Length == 0)
				return false;

			Session.SessionManager.Instance.ClearSession(strUserName);

			return true;
		}

		#endregion

		#region GetInfo

		/// <summary>
		/// Get Task Entity by ID
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public override TaskEntity GetTaskEntityByID(int ID)
		{
			Session.SessionManager.Instance.ValidateSession();

			// Only negative IDs are turned away here, so 0 reaches TaskMgr.
			// GetLatestResultByTaskID, by contrast, rejects anything below 1.
			if (ID < 0)
				return null;

			return taskMgr.GetTaskEntityByID(ID);
		}

		/// <summary>
		/// Get Task Entity by GUID
		/// </summary>
		/// <param name="strGUID"></param>
		/// <returns></returns>
		public override TaskEntity GetTaskEntityByGUID(string strGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			// A null or empty GUID returns null instead of throwing, and TaskMgr is not called.
			// The other GUID lookups below follow the same rule.
			if (strGUID == null || strGUID.Length == 0)
				return null;

			return taskMgr.GetTaskEntityByGUID(strGUID);
		}

		/// <summary>
		/// Get Schedule by Task GUID
		/// </summary>
		/// <param name="strGUID"></param>
		/// <returns></returns>
		public override ScheduleEntity GetScheduleEntityByGUID(string strGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strGUID == null || strGUID.Length == 0)
				return null;

			return taskMgr.GetScheduleEntityByGUID(strGUID);
		}

		/// <summary>
		/// Get all parameters for the given task
		/// </summary>
		/// <param name="strGUID"></param>
		/// <returns></returns>
		public override List<ParameterEntity> GetParametersByGUID(string strGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strGUID == null || strGUID.Length == 0)
				return null;

			return taskMgr.GetParametersByGUID(strGUID);
		}

		/// <summary>
		/// Get All Step Entities by Task GUID
		/// </summary>
		/// <returns></returns>
		public override List<StepEntity> GetStepEntitiesByGUID(string strGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strGUID == null || strGUID.Length == 0)
				return null;

			return taskMgr.GetStepEntitiesByGUID(strGUID);
		}

		/// <summary>
		/// GetTaskEntitiesByStatus
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		public override ArrayList GetTaskEntitiesByStatus(TaskStatus status)
		{
			Session.SessionManager.Instance.ValidateSession();

			ArrayList arrList = taskMgr.GetTaskEntitiesByStatus(status);
			return arrList;
		}

		/// <summary>
		/// GetTaskEntitiesByCat
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public override ArrayList GetTaskEntitiesByCat(TaskCategory category)
		{
			Session.SessionManager.Instance.ValidateSession();

			ArrayList arrList = taskMgr.GetTaskEntitiesByCat(category);
			return arrList;
		}

		/// <summary>
		/// GetHistoryEntitiesByGUID
		/// </summary>
		/// <param name="strTaskGUID"></param>
		/// <returns></returns>
		public override ArrayList GetHistoryEntitiesByGUID(string strTaskGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strTaskGUID == null || strTaskGUID.Length == 0)
				return null;

			ArrayList arrList = taskMgr.GetHistoryEntitiesByGUID(strTaskGUID);
			return arrList;
		}

		/// <summary>
		/// GetTasksCountByStatus
		/// </summary>
		/// <param name="status"></param>
		/// <returns></returns>
		public override long GetTasksCountByStatus(TaskStatus status)
		{
			Session.SessionManager.Instance.ValidateSession();

			long lCount = (long)taskMgr.GetTasksCountByStatus(status);
			return lCount;
		}

		/// <summary>
		/// GetTasksCountByCat
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public override long GetTasksCountByCat(TaskCategory category)
		{
			Session.SessionManager.Instance.ValidateSession();

			long lCount = (long)taskMgr.GetTasksCountByCategory(category);
			return lCount;
		}

		/// <summary>
		/// GetResultsByStatus
		/// </summary>
		/// <param name="statusList"></param>
		/// <returns></returns>
		public override List<ResultEntity> GetResultsByStatus(params ResultStatus[] statusList)
		{
			Session.SessionManager.Instance.ValidateSession();

			List<ResultEntity> resultList = taskMgr.GetResultsByStatus(statusList);
			return resultList;
		}

		/// <summary>
		/// GetResultsByStatus
		/// </summary>
		/// <param name="pageSize"></param>
		/// <param name="pageIndex"></param>
		/// <param name="sortColumn"></param>
		/// <param name="ascending"></param>
		/// <param name="statusList"></param>
		/// <returns></returns>
		public override List<ResultEntity> GetResultsByStatus(
			int pageSize,
			int pageIndex,
			string sortColumn,
			bool ascending,
			params ResultStatus[] statusList)
		{
			Session.SessionManager.Instance.ValidateSession();

			List<ResultEntity> resultList = taskMgr.GetResultsByStatus(
				pageSize,
				pageIndex,
				sortColumn,
				ascending,
				statusList);
			return resultList;
		}

		/// <summary>
		/// GetResultsByStatus
		/// </summary>
		/// <param name="pageSize"></param>
		/// <param name="pageIndex"></param>
		/// <param name="sortColumn"></param>
		/// <param name="statusList"></param>
		/// <returns></returns>
		public override List<ResultEntity> GetResultsByStatus(
			int pageSize,
			int pageIndex,
			string sortColumn,
			params ResultStatus[] statusList)
		{
			Session.SessionManager.Instance.ValidateSession();

			List<ResultEntity> resultList = taskMgr.GetResultsByStatus(
				pageSize,
				pageIndex,
				sortColumn,
				statusList);
			return resultList;
		}

		/// <summary>
		/// GetResultsByStatus
		/// </summary>
		/// <param name="pageSize"></param>
		/// <param name="pageIndex"></param>
		/// <param name="statusList"></param>
		/// <returns></returns>
		public override List<ResultEntity> GetResultsByStatus(
			int pageSize,
			int pageIndex,
			params ResultStatus[] statusList)
		{
			Session.SessionManager.Instance.ValidateSession();

			List<ResultEntity> resultList = taskMgr.GetResultsByStatus(
				pageSize,
				pageIndex,
				statusList);
			return resultList;
		}

		public override List<User> GetUserList()
		{
			Session.SessionManager.Instance.ValidateSession();
			return taskMgr.GetUserList();
		}

		/// <summary>
		/// GetResultCountByStatus
		/// </summary>
		/// <param name="statusList"></param>
		/// <returns></returns>
		public override long GetResultCountByStatus(params ResultStatus[] statusList)
		{
			Session.SessionManager.Instance.ValidateSession();

			long lCount = 0;
			// This sums one count per status, so an empty list gives 0. A status listed twice is
			// counted twice: {A, A} with 3 results in A gives 6.
			foreach (ResultStatus status in statusList)
			{
				lCount += (long)taskMgr.GetResultCountByStatus(status);
			}
			return lCount;
		}

		#endregion

		#region Save

		/// <summary>
		/// Save Schedule
		/// </summary>
		/// <param name="te">Task Entity</param>
		/// <returns></returns>
		public override bool SaveScheduleEntity(TaskEntity te)
		{
			Session.SessionManager.Instance.ValidateSession();

			// A task without a schedule returns false, and TaskMgr is not called.
			if (te == null
				|| te.Schedule == null)
				return false;

			bool bSuccess = taskMgr.SaveScheduleEntity(te);
			return bSuccess;
		}

		/// <summary>
		/// Save changes to task parameters
		/// </summary>
		/// <param name="te">Task Entity</param>
		/// <returns></returns>
		public override bool SaveParameters(TaskEntity te)
		{
			Session.SessionManager.Instance.ValidateSession();

			// An empty parameter list returns false. It cannot be used to save an empty set of
			// parameters.
			if (te == null
				|| te.Parameters == null
				|| te.Parameters.Count == 0)
				return false;

			bool bSuccess = taskMgr.SaveParameters(te);
			return bSuccess;
		}

		/// <summary>
		/// Save changes to notification channels
		/// </summary>
		/// <param name="te">Task Entity</param>
		/// <returns></returns>
		public override bool SaveChannels(TaskEntity te)
		{
			Session.SessionManager.Instance.ValidateSession();

			// The same rule applies to channels: at least one channel is required.
			if (te == null
				|| te.Channels == null
				|| te.Channels.Count == 0)
				return false;

			bool bSuccess = taskMgr.SaveChannels(te);
			return bSuccess;
		}

		#endregion

		#region Import/Approve/Activate/Execute/Uninstall

		/// <summary>
		/// Validate the tasks in the given task config file
		/// </summary>
		/// <param name="strFilePath"></param>
		/// <returns></returns>
		public override IList<TaskEntity> ValidateTasks(string strFilePath)
		{
			Session.SessionManager.Instance.ValidateSession();

			// The bool-returning calls answer bad input with false, but this call has no such
			// value, so an empty path raises a RemoteException.
			if (strFilePath == null || strFilePath.Length == 0)
			{
				throw new RemoteException(ExceptionResons.WrongParameter);
			}

			return this.taskMgr.ValidateTasks(strFilePath, true);
		}

		public override VerionComparision CheckTaskVersion(TaskEntity entity)
		{
			Session.SessionManager.Instance.ValidateSession();
			return this.taskMgr.CheckTaskVersion(entity);
		}

		/// <summary>
		/// Import the given task config file. The task will be at inactive status
		/// </summary>
		/// <param name="strFilePath"></param>
		/// <param name="validateBeforeImport">if validate before import</param>
		public override void ImportTasks(string strFilePath, bool validateBeforeImport)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strFilePath == null || strFilePath.Length == 0)
			{
				throw new RemoteException(ExceptionResons.WrongParameter);
			}

			// validateBeforeImport comes from the client, while the second argument is fixed at
			// true, as in ValidateTasks.
			this.taskMgr.ImportTasks(strFilePath, true, validateBeforeImport);
		}

		/// <summary>
		/// Approve the specified task. The task will be at disabled status
		/// </summary>
		/// <param name="strTaskGUID"></param>
		/// <returns></returns>
		public override bool ApproveTask(string strTaskGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strTaskGUID == null || strTaskGUID.Length == 0)
				return false;

			bool bSuccess = taskMgr.ApproveTask(strTaskGUID);
			return bSuccess;
		}

		/// <summary>
		/// Reject the specified task. The task will be deleted
		/// </summary>
		/// <param name="strTaskGUID"></param>
		/// <returns></returns>
		public override bool RejectTask(string strTaskGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strTaskGUID == null || strTaskGUID.Length == 0)
				return false;

			bool bSuccess = taskMgr.RejectTask(strTaskGUID);
			return bSuccess;
		}

		/// <summary>
		/// Activate the specified task. The task will be up if the conditions met
		/// </summary>
		/// <param name="strTaskGUID"></param>
		/// <returns></returns>
		public override bool ActivateTask(string strTaskGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strTaskGUID == null || strTaskGUID.Length == 0)
				return false;

			bool bSuccess = taskMgr.ActivateTask(strTaskGUID);
			return bSuccess;
		}

		/// <summary>
		/// Inactivate the specified task. The task will be down if the conditions met
		/// </summary>
		/// <param name="strTaskGUID"></param>
		/// <returns></returns>
		public override bool InactivateTask(string strTaskGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strTaskGUID == null || strTaskGUID.Length == 0)
				return false;

			bool bSuccess = taskMgr.InactivateTask(strTaskGUID);
			return bSuccess;
		}

		/// <summary>
		/// Execute the specified task
		/// </summary>
		/// <param name="taskGuid"></param>
		/// <param name="taskExecutionParameters"></param>
		/// <param name="callerID"></param>
		/// <returns></returns>
		public override ITaskReport ExecuteTask(string taskGuid, TaskExecutionParameters taskExecutionParameters, string callerID)
		{
			// CallContext data travels with the logical call. Code reached through
			// taskMgr.ExecuteTask can fetch this service and the caller ID by these keys without
			// extra parameters, so the key names must match the code that reads them. Both values
			// are set before session validation and the argument check.
			System.Runtime.Remoting.Messaging.CallContext.SetData("TaskMgrService", this);
			System.Runtime.Remoting.Messaging.CallContext.SetData("CallerID", callerID);
			Session.SessionManager.Instance.ValidateSession();

			if (taskGuid == null || taskGuid.Length == 0)
				return null;

			ITaskReport report = taskMgr.ExecuteTask(taskGuid, taskExecutionParameters);
			return report;
		}

		/// <summary>
		/// Execute the upload task with the given result ID
		/// </summary>
		/// <param name="resultID"></param>
		/// <returns></returns>
		public override ITaskReport ExecuteUploadTaskWithResultID(int resultID)
		{
			Session.SessionManager.Instance.ValidateSession();

            // The upload task is looked up by a fixed GUID. "as" also yields null when that GUID
            // holds a task of another type, so both cases log and raise UploadTaskNotFound.
            UploadTask task = this.taskMgr.GetTaskByGUID("0001290093") as UploadTask;
			if (task == null)
			{
				LogManager.Logger.Warning("Unexisted upload task (GUID : {0001290093}). Unable to execute it.");
				throw new RemoteException(
					ExceptionResons.UploadTaskNotFound,
					"0001290093");
			}

			// resultID is passed to the task without a range check.
			return task.Execute(resultID);
		}

		/// <summary>
		/// Uninstall the specified task
		/// </summary>
		/// <param name="strTaskGUID"></param>
		/// <returns></returns>
		public override bool UninstallTask(string strTaskGUID)
		{
			Session.SessionManager.Instance.ValidateSession();

			if (strTaskGUID == null || strTaskGUID.Length == 0)
				return false;

			bool bSuccess = taskMgr.UninstallTask(strTaskGUID);
			return bSuccess;
		}

		#endregion

		#region Confirm/Reject results

		/// <summary>
		/// Confirm result with the specified result ID
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public override bool ConfirmResultByID(int ID)
		{
			Session.SessionManager.Instance.ValidateSession();

			return taskMgr.ConfirmResultByID(ID);
		}

		/// <summary>
		/// ConfirmAllResults
		/// </summary>
		/// <param name="resultStatusList"></param>
		/// <returns></returns>
		public override bool ConfirmAllResults(params ResultStatus[] resultStatusList)
		{
			Session.SessionManager.Instance.ValidateSession();

			return taskMgr.ConfirmAllResults(resultStatusList);
		}

		/// <summary>
		/// Reject result with the specified ID
		/// </summary>
		/// <param name="ID"></param>
		/// <returns></returns>
		public override bool RejectResultByID(int ID)
		{
			Session.SessionManager.Instance.ValidateSession();

			return taskMgr.RejectResultByID(ID);
		}

		#endregion

		public override bool CheckUserPassword(string strUserName, string strPassword)
		{
			Session.SessionManager.Instance.ValidateSession();

			// A null password is refused, but an empty one goes through to TaskMgr. A null or
			// empty user name is refused.
			if (strUserName == null || strPassword == null
				|| strUserName.Length == 0)
				return false;
			return taskMgr.CheckUserPassword(strUserName, strPassword);
		}

		public override bool SaveUser(User user)
		{
			Session.SessionManager.Instance.ValidateSession();
			if (user == null)
				return false;

			return taskMgr.SaveUser(user);
		}

		/// <summary>
		/// Get the latest task result entity of the given task
		/// </summary>
		/// <param name="taskID">Task ID</param>
		/// <returns></returns>
		public override ResultEntity GetLatestResultByTaskID(int taskID)
		{
			Session.SessionManager.Instance.ValidateSession();

			// IDs below 1 return null without a lookup.
			if (taskID < 1)
				return null;

			return taskMgr.GetLatestResultByTaskID(taskID);
		}

		/// <summary>
		/// Get the result report for the given result
		/// </summary>
		/// <param name="result">Result entity</param>
		/// <returns></returns>
		public override string GetResultHtmlReport(ResultEntity result)
		{
			Session.SessionManager.Instance.ValidateSession();

			// A null result is treated as an error: it is logged and thrown rather than answered
			// with null.
			if (result == null)
			{
				LogManager.Logger.Warning("Invalid result entity");
				throw new RemoteException(ExceptionResons.WrongParameter);
			}

			return taskMgr.GetResultByPath(result).ToString();
		}

		/// <summary>
		/// Get html report on multiple task results
		/// </summary>
		/// <param name="results">results</param>
		/// <returns></returns>
		public override string GetResultHtmlReport(ResultEntity[] results)
		{
			Session.SessionManager.Instance.ValidateSession();

			return this.taskMgr.GetResultHtml(results);
		}

		#region Server path

		public override bool IsExistPath(string path)
		{
			Session.SessionManager.Instance.ValidateSession();

			return Utilities.BELTARIABizUtilities.IsPathExists(path);
		}

		public override bool IsExistFile(string file)
		{
			Session.SessionManager.Instance.ValidateSession();

			return Utilities.BELTARIABizUtilities.IsFileExists(file);
		}

		#endregion

        #region B1Server or Backend Server Ping

	    public override bool PingBackendWithDefaultSetting()
	    {
			Session.SessionManager.Instance.ValidateSession();

	        return BELTARIA.Agent.Service.Business.BackendProxy.BackendProxy.GetInstance().Ping();
	    }

        /// <summary>
        /// Check if can connect the backend with the given user account.
        /// The sNumber is used as user name when no user name is given.
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool PingBackend(string userName, string password, string sNumber)
        {
			Session.SessionManager.Instance.ValidateSession();

            if (userName == null || userName.Length == 0)
                userName = sNumber;

            return BELTARIA.Agent.Service.Business.BackendProxy.BackendProxy.GetInstance().Ping(userName, password, sNumber);
        }

        /// <summary>
        /// There is no session check, so this answers even a caller that has not logged on.
        /// </summary>
        public override bool PingService()
        {
            return true;
        }

        public override bool PingDbServer()
        {
			Session.SessionManager.Instance.ValidateSession();

            return taskMgr.PingDbServer();
        }
        #endregion

        #region old b1 server

        /// <summary>
		/// Validate the given folder:
		/// 1) Does the path exist on the DB server
		/// 2) Are the drivers and folders all of the same case. Path exists regardless of case
		/// in WIndows Shell, but it is not so on Linux/Solaris OS versions
		/// </summary>
		/// <param name="folder"></param>
		/// <returns></returns>
		public override bool ValidateFolder(string folder)
		{
			Session.SessionManager.Instance.ValidateSession();

			return B1ServerProxy.B1ServerProxy.ValidateFolder(folder);
		}

		/// <summary>
		/// Get Free space of on Server in MB;
		/// </summary>
		/// <returns></returns>
		public override int GetFreeSpaceOnServer(string driverName)
		{
			Session.SessionManager.Instance.ValidateSession();

			try
			{
				// 1048576 is 1024 × 1024, so the result is whole MB rounded down. For example,
				// 5,368,709,120 bytes free gives 5120.
				System.IO.DriveInfo driver = new System.IO.DriveInfo(driverName);
				return (int)(driver.AvailableFreeSpace / 1048576L);
			}
			catch (Exception ex)
			{
				// Any failure, such as an unknown drive name or a drive that is not ready, is
				// logged and returned as 0. That result cannot be told apart from a full drive.
				LogManager.Logger.Warning(ex.ToString());
			}
			return 0;
		}

		/// <summary>
		/// Get SubFolder List for  File Brower.
		/// </summary>
		/// <returns></returns>
		public override string[] GetSubFolderList(string strCurFolder)
		{
			Session.SessionManager.Instance.ValidateSession();

			return B1ServerProxy.B1ServerProxy.GetSubFolderList(strCurFolder);
		}

		/// <summary>
		/// Check if the path is exist and is not null on the DB server
		/// </summary>
		/// <param name="strPath">the path where the file/Directory located </param>
		/// <returns></returns>
		public override bool IsPathVaildOnDBServer(string strPath)
		{
			Session.SessionManager.Instance.ValidateSession();

			return B1ServerProxy.B1ServerProxy.IsPathVaildOnDBServer(strPath);
		}

		/// <summary>
		/// Get the SubDirectories(to be displayed on the client via the FileDialog) via Remoting
		/// </summary>
		/// <param name="strCurFolder"></param>
		/// <returns></returns>
		public override string[] GetSubFoldersOnServer(string strCurFolder)
		{
			Session.SessionManager.Instance.ValidateSession();

			return B1ServerProxy.B1ServerProxy.GetSubFoldersOnServer(strCurFolder);
		}

		/// <summary>
		/// Get the files(to be displayed on the client via the FileDialog) via Remoting
		/// </summary>
		/// <param name="strCurFolder"></param>
		/// <returns></returns>
		public override string[] GetFolderFilesOnServer(string strCurFolder)
		{
			Session.SessionManager.Instance.ValidateSession();

			return B1ServerProxy.B1ServerProxy.GetFolderFilesOnServer(strCurFolder);
		}

		public override bool IsPathVaildOnServer(string strPath)
		{
			Session.SessionManager.Instance.ValidateSession();

			return B1ServerProxy.B1ServerProxy.IsPathVaildOnServer(strPath);
		}
		
		#endregion old b1 server
		
		/// <summary>
		/// Send a file to Repository
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="conent"></param>
		/// <returns></returns>
		public override bool SaveTaskXml2Repository(ref string fileName, string conent)
		{
			Session.SessionManager.Instance.ValidateSession();

			// Both a file name and content are required; otherwise the call returns false and
			// TaskMgr is not called.
			if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(conent))
			{
				LogManager.Logger.Warning("Null or empty filename or content.");
				return false;
			}

			// fileName is passed by ref, so any change TaskMgr makes to it is returned to the
			// remote caller.
			return this.taskMgr.SaveTaskXml2Repository(ref fileName, conent);
		}

		public override TaskChannelEntity GetChannelseByTaskIDandType(int taskID, ChannelType type)
		{
			Session.SessionManager.Instance.ValidateSession();

			return this.taskMgr.GetChannelseByTaskIDandType(taskID, type);
		}

        public override IList<TaskChannelEntity> GetChannelsByTaskID(int taskID)
        {
            Session.SessionManager.Instance.ValidateSession();

            return this.taskMgr.GetChannelsByTaskID(taskID);
        }

		/// <summary>
		/// There is no session check; any caller gets the machine name.
		/// </summary>
		public override string GetServerName()
		{
			return System.Environment.MachineName;
		}

		public override IList<CompanyEntity> GetCompanies()
		{
			Session.SessionManager.Instance.ValidateSession();

			return this.taskMgr.GetCompanies();
		}

		public override void SaveCompanies(IList<CompanyEntity> companies)
		{
			Session.SessionManager.Instance.ValidateSession();

			this.taskMgr.SaveCompanies(companies);
		}

	    public override List<DbSession> GetDbConnections(string dbName)
	    {
			Session.SessionManager.Instance.ValidateSession();

	        return this.taskMgr.GetDbConnections(dbName);
	    }
    }
}
