using System;
using System.Security.Principal;

namespace BELTARIA.Agent.Common.Entities
{
	/// <summary>
	/// This datatype is used to represent the type of period. 
	/// </summary>
	[Serializable]
	public enum RecurrenceType
	{
		None,
		Hourly,
		Daily,
		Weekly,
		Monthly,
		/// <summary>
		/// Set to 100, apart from the running values 0 to 4.
		/// </summary>
		Disabled=100
	}

	/// <summary>
	/// The priority of one audit
	/// </summary>
	[Serializable]
	public enum AuditPriority
	{
		/// <summary>
		/// Default
		/// </summary>
		Default
	}

	/// <summary>
	/// Enum type of Condition Action Priority.
	/// </summary>
	[Serializable]
	public enum TaskPriority
	{
		/// <summary>
		/// Low
		/// </summary>
		Low,
		/// <summary>
		/// Medium
		/// </summary>
		Medium,
		/// <summary>
		/// High
		/// </summary>
		High,
		/// <summary>
		/// VeryHigh
		/// </summary>
		VeryHigh
	}

	/// <summary>
	/// Status of task
	/// </summary>
	[Serializable]
	public enum TaskStatus
	{
		/// <summary>
		/// New
		/// </summary>
		New = 0x0001,
		/// <summary>
		/// Active
		/// </summary>
		Active = 0x0002,
		/// <summary>
		/// Inactive
		/// </summary>
		Inactive = 0x0004,
		/// <summary>
		/// Rejected
		/// </summary>
		Rejected = 0x0008,
		/// <summary>
		/// Uninstalled
		/// </summary>
		Uninstalled = 0x0020,
		/// <summary>
		/// Error
		/// </summary>
		Error = 0x0040
	}

    [Serializable]
    public enum ExecutionModeType
    {
        /// <summary>
        /// auto complete, then pause
        /// </summary>
        AutoManual,
        /// <summary>
        /// manual complete only.
        /// </summary>
        ManualOnly
    }

    [Serializable]
    public enum ChannelType
    {
        Directory,
        Email,
        SAP
    }

    [Serializable]
    public enum UserInterposalType
    {
        /// <summary>
        /// Default, never interpose before running.
        /// </summary>
        Never,
        /// <summary>
        /// Show while review.
        /// </summary>
        DuringApprove,
        /// <summary>
        /// Show before running.
        /// </summary>
        BeforeRunning
    }

    [Serializable]
    public enum ParameterType
    {
        Boolean,
        Int,
        Long,
        Currency,
        Double,
        String,
        DateTime
    }

    [Serializable]
    public enum ParaDirectionType
    {
        Input,
        Output,
        InputOutput,
        ReturnValue,
    }

    [Serializable]
    public enum ResultStatus
    {
        New,
        Approved,
        Rejected,
        Uploaded,
        UploadFailed
    }

    [Serializable]
    public enum ResultUploadStatus
    {
        None,
        Failed,
        Successful
    }

    [Serializable]
    public enum ChannelLevelType
    {
        Default,
        Custom
    }

    [Serializable]
    public enum VerionComparision
    {
        None,
        Lower,
        Equal,
        Higher
    }

    [Serializable]
    public enum ApprovalType
    {
        Mannual,
        Auto,
        Disabled
    }

    [Serializable]
    public enum DbServerType
    {
        MSSQL
    }
    [Serializable]
    public enum SourceType
    {
        Configuration,
        Task,
        Backend,
        System,
        Result
    }
    [Serializable]
    public enum AuditType
    {
        Information,
        Warning,
        Error
    }


    [Serializable]
    public enum TaskCategory
    {
        DataCollection,
        DBMaintenance,
        /// <summary>
        /// Explicit 3 makes Healing 4; DataCollection is 0 and DBMaintenance 1, leaving 2 unused.
        /// </summary>
        System = 3,
        Healing
    }

    [Serializable]
    public enum StepType
    {
        /// <summary>
        /// Values are explicit, so Other is 5 and Sql follows as 6; stored numbers depend on this.
        /// </summary>
        Batch = 3,
        Other = 5,
        Sql
    }

    [Serializable]
    public enum VisibilityType
    {
        ReadWrite,
        Invisible
    }

    [Serializable]
    public enum ExclusiveMode
    {
        False,
        True,
        Share
    }

    [Serializable]
    public enum TechType
    {
        Sql,
        Batch,
        Mixed
    }
}
