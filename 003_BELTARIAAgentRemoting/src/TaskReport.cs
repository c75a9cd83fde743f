/*
 * Serializable report types returned by task runs over remoting. ITaskReport is what ExecuteTask
 * returns, TaskReport is an empty abstract base that implements it, and UploadResultReport adds
 * success, failure and ignore counters. TaskReportItem and TaskRetrieveReportItem are plain
 * per-target and per-task records; because they are serializable, they reach the console as
 * copies.
 */
namespace BELTARIA.Agent.Remoting
{
	using System;
	using BELTARIA.Agent.Common.Entities;

	/// <summary>
	/// What a task execution gives back to the caller
	/// </summary>
	public interface ITaskReport
	{
	}

	/// <summary>
	/// SerializableAttribute is not inherited, so each subclass such as UploadResultReport must
	/// carry the attribute itself to cross remoting.
	/// </summary>
	[Serializable]
	public abstract class TaskReport : ITaskReport
	{
	}

	/// <summary>
	/// The outcome of a task in one target (company database)
	/// </summary>
	[Serializable]
	public class TaskReportItem
	{
		private string target;
		private TaskExecutionResult result;
		private ResultEntity resultEntity;

		public string Target
		{
			get { return target; }
			set { target = value; }
		}

		public TaskExecutionResult Result
		{
			get { return result; }
			set { result = value; }
		}

		public ResultEntity ResultEntity
		{
			get { return resultEntity; }
			set { resultEntity = value; }
		}
	}

	[Serializable]
	public class TaskRetrieveReportItem
	{
		private string taskName;
		private string guid;
		private RetrieveAction action;
		/// <summary>
		/// TaskExecutionResult has only two distinct values, Success and Error, so this records
		/// pass or fail.
		/// </summary>
		private TaskExecutionResult result;

		public string TaskName
		{
			get { return taskName; }
			set { taskName = value; }
		}

		public string Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		public RetrieveAction Action
		{
			get { return action; }
			set { action = value; }
		}

		public TaskExecutionResult Result
		{
			get { return result; }
			set { result = value; }
		}
	}

	[Serializable]
	public class UploadResultReport : TaskReport
	{
		private int successCount;
		private int failureCount;
		private int ignoreCount;

		public int SuccessCount
		{
			get { return successCount; }
			set { successCount = value; }
		}

		public int FailureCount
		{
			get { return failureCount; }
			set { failureCount = value; }
		}

		public int IgnoreCount
		{
			get { return ignoreCount; }
			set { ignoreCount = value; }
		}
	}
}
