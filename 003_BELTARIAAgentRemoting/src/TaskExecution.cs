namespace BELTARIA.Agent.Remoting
{
	using System;

	/// <summary>
	/// The parameters a caller gives to a task execution. The defaults are those of a scheduled run.
	/// </summary>
	[Serializable]
	public class TaskExecutionParameters
	{
		private int entry;
		private string databaseName = string.Empty;
		private bool fullBackup;

		public int Entry
		{
			get { return entry; }
			set { entry = value; }
		}

		public string DatabaseName
		{
			get { return databaseName; }
			set { databaseName = value; }
		}

		public bool FullBackup
		{
			get { return fullBackup; }
			set { fullBackup = value; }
		}
	}

	/// <summary>
	/// The outcome of a task execution. The service and the console name the same outcome in
	/// several ways; each name of one outcome has the same value.
	/// </summary>
	public enum TaskExecutionResult
	{
		Success = 0,
		Succeed = Success,
		SUCCESS = Success,
		AllStepsSucceeded = Success,
		Error = 1,
		Fail = Error,
		Failed = Error,
		AllStepsFailed = Error
	}

	/// <summary>
	/// What the task retrieval did with a task
	/// </summary>
	public enum RetrieveAction
	{
		New,
		Update,
		Uninstall,
		Remove = Uninstall
	}
}
