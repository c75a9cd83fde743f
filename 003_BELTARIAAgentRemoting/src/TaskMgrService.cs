/*
 * Client-side remoting type for the agent's task manager. Only RemoteEvent and FireRemoteEvent
 * have working bodies here. Each console subscribes to RemoteEvent with the FireCallback of its
 * RemoteEventWrapper. FireRemoteEvent calls every subscriber, and each wrapper passes on only the
 * arguments whose CallerID matches its own. The answer of the last wrapper that returns a nonzero
 * value comes back to the service. Every other member throws NotSupportedException in this class,
 * so its result comes from the object the service publishes under this type.
 */
namespace BELTARIA.Agent.Remoting
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using BELTARIA.Agent.Common.Entities;

	/// <summary>
	/// The task manager service of the agent. The service publishes its implementation
	/// (TaskMgrServiceImpl); a client that has registered this type as a well-known client type
	/// gets a proxy to it from "new TaskMgrService()".
	/// </summary>
	public class TaskMgrService : MarshalByRefObject
	{
		/// <summary>
		/// Callbacks to the consoles. A console adds the FireCallback of its RemoteEventWrapper.
		/// </summary>
		public event RemoteEventHandler RemoteEvent;

		/// <summary>
		/// Raise RemoteEvent for one caller; a subscriber that can't be reached is removed.
		/// Returns the answer of the last subscriber that answered.
		/// </summary>
		public int FireRemoteEvent(RemoteEventArgs args)
		{
			int answer = 0;
			// Copying the delegate to a local means that subscribers added or removed while the
			// loop runs, including the removals below, don't change the list being walked.
			RemoteEventHandler handler = RemoteEvent;
			if (handler == null)
			{
				// With no subscribers the answer is 0.
				return answer;
			}
			// Each subscriber is called on its own, so an exception from one console still lets
			// the rest receive the event.
			foreach (RemoteEventHandler subscriber in handler.GetInvocationList())
			{
				try
				{
					// A wrapper whose CallerID differs from args.CallerID, or that has no handler,
					// returns 0 here.
					int value = subscriber(this, args);
					// A 0 answer never replaces an earlier one. With answers 3, 0, 5 in that order
					// the result is 5; with 3, 0 it is 3.
					if (value != 0)
					{
						answer = value;
					}
				}
				catch (Exception)
				{
					// Any exception from the call, such as a remoting failure, removes that
					// subscriber, so later events don't try it again.
					RemoteEvent -= subscriber;
				}
			}
			return answer;
		}

		/// <summary>
		/// A null lease means the remoting runtime never disconnects this object for being idle.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		/// <summary>
		/// From here on, each body only throws NotSupportedException when run on this class, so
		/// callers get results through the proxy to the published object.
		/// </summary>
		public virtual bool LogOn(string strUserName, string strPassword) { throw new NotSupportedException(); }
		public virtual bool LogOff(string strUserName) { throw new NotSupportedException(); }
		public virtual TaskEntity GetTaskEntityByID(int ID) { throw new NotSupportedException(); }
		public virtual TaskEntity GetTaskEntityByGUID(string strGUID) { throw new NotSupportedException(); }
		public virtual ScheduleEntity GetScheduleEntityByGUID(string strGUID) { throw new NotSupportedException(); }
		public virtual List<ParameterEntity> GetParametersByGUID(string strGUID) { throw new NotSupportedException(); }
		public virtual List<StepEntity> GetStepEntitiesByGUID(string strGUID) { throw new NotSupportedException(); }
		public virtual ArrayList GetTaskEntitiesByStatus(TaskStatus status) { throw new NotSupportedException(); }
		public virtual ArrayList GetTaskEntitiesByCat(TaskCategory category) { throw new NotSupportedException(); }
		public virtual ArrayList GetHistoryEntitiesByGUID(string strTaskGUID) { throw new NotSupportedException(); }
		public virtual long GetTasksCountByStatus(TaskStatus status) { throw new NotSupportedException(); }
		public virtual long GetTasksCountByCat(TaskCategory category) { throw new NotSupportedException(); }
		/// <summary>
		/// The four GetResultsByStatus overloads differ only in the paging and sorting arguments
		/// ahead of the status list. The params array lets a caller name any number of statuses.
		/// </summary>
		public virtual List<ResultEntity> GetResultsByStatus(params ResultStatus[] statusList) { throw new NotSupportedException(); }
		public virtual List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, string sortColumn, bool ascending, params ResultStatus[] statusList) { throw new NotSupportedException(); }
		public virtual List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, string sortColumn, params ResultStatus[] statusList) { throw new NotSupportedException(); }
		public virtual List<ResultEntity> GetResultsByStatus(int pageSize, int pageIndex, params ResultStatus[] statusList) { throw new NotSupportedException(); }
		public virtual List<User> GetUserList() { throw new NotSupportedException(); }
		public virtual long GetResultCountByStatus(params ResultStatus[] statusList) { throw new NotSupportedException(); }
		public virtual bool SaveScheduleEntity(TaskEntity te) { throw new NotSupportedException(); }
		public virtual bool SaveParameters(TaskEntity te) { throw new NotSupportedException(); }
		public virtual bool SaveChannels(TaskEntity te) { throw new NotSupportedException(); }
		public virtual IList<TaskEntity> ValidateTasks(string strFilePath) { throw new NotSupportedException(); }
		public virtual VerionComparision CheckTaskVersion(TaskEntity entity) { throw new NotSupportedException(); }
		public virtual void ImportTasks(string strFilePath, bool validateBeforeImport) { throw new NotSupportedException(); }
		public virtual bool ApproveTask(string strTaskGUID) { throw new NotSupportedException(); }
		public virtual bool RejectTask(string strTaskGUID) { throw new NotSupportedException(); }
		public virtual bool ActivateTask(string strTaskGUID) { throw new NotSupportedException(); }
		public virtual bool InactivateTask(string strTaskGUID) { throw new NotSupportedException(); }
		/// <summary>
		/// Takes a callerID, the same kind of value that RemoteEventArgs carries and that a
		/// RemoteEventWrapper compares against its own before passing an event on.
		/// </summary>
		public virtual ITaskReport ExecuteTask(string taskGuid, TaskExecutionParameters taskExecutionParameters, string callerID) { throw new NotSupportedException(); }
		public virtual ITaskReport ExecuteUploadTaskWithResultID(int resultID) { throw new NotSupportedException(); }
		public virtual bool UninstallTask(string strTaskGUID) { throw new NotSupportedException(); }
		public virtual bool ConfirmResultByID(int ID) { throw new NotSupportedException(); }
		public virtual bool ConfirmAllResults(params ResultStatus[] resultStatusList) { throw new NotSupportedException(); }
		public virtual bool RejectResultByID(int ID) { throw new NotSupportedException(); }
		public virtual bool CheckUserPassword(string strUserName, string strPassword) { throw new NotSupportedException(); }
		public virtual bool SaveUser(User user) { throw new NotSupportedException(); }
		public virtual ResultEntity GetLatestResultByTaskID(int taskID) { throw new NotSupportedException(); }
		public virtual string GetResultHtmlReport(ResultEntity result) { throw new NotSupportedException(); }
		public virtual string GetResultHtmlReport(ResultEntity[] results) { throw new NotSupportedException(); }
		public virtual bool IsExistPath(string path) { throw new NotSupportedException(); }
		public virtual bool IsExistFile(string file) { throw new NotSupportedException(); }
		public virtual bool PingBackendWithDefaultSetting() { throw new NotSupportedException(); }
		public virtual bool PingBackend(string userName, string password, string sNumber) { throw new NotSupportedException(); }
		public virtual bool PingService() { throw new NotSupportedException(); }
		public virtual bool PingDbServer() { throw new NotSupportedException(); }
		public virtual bool ValidateFolder(string folder) { throw new NotSupportedException(); }
		public virtual int GetFreeSpaceOnServer(string driverName) { throw new NotSupportedException(); }
		public virtual string[] GetSubFolderList(string strCurFolder) { throw new NotSupportedException(); }
		public virtual bool IsPathVaildOnDBServer(string strPath) { throw new NotSupportedException(); }
		public virtual string[] GetSubFoldersOnServer(string strCurFolder) { throw new NotSupportedException(); }
		public virtual string[] GetFolderFilesOnServer(string strCurFolder) { throw new NotSupportedException(); }
		public virtual bool IsPathVaildOnServer(string strPath) { throw new NotSupportedException(); }
		/// <summary>
		/// fileName is passed by ref, so the call can change the caller's variable.
		/// </summary>
		public virtual bool SaveTaskXml2Repository(ref string fileName, string conent) { throw new NotSupportedException(); }
		public virtual TaskChannelEntity GetChannelseByTaskIDandType(int taskID, ChannelType type) { throw new NotSupportedException(); }
		public virtual IList<TaskChannelEntity> GetChannelsByTaskID(int taskID) { throw new NotSupportedException(); }
		public virtual string GetServerName() { throw new NotSupportedException(); }
		public virtual IList<CompanyEntity> GetCompanies() { throw new NotSupportedException(); }
		public virtual void SaveCompanies(IList<CompanyEntity> companies) { throw new NotSupportedException(); }
		public virtual List<DbSession> GetDbConnections(string dbName) { throw new NotSupportedException(); }
	}
}
