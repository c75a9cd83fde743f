using System;

namespace BELTARIA.Agent.Common.Logging
{
	/// <summary>
	/// Audit has no overload taking an exception, unlike the other levels.
	/// </summary>
	public interface ILogger
	{
		void Debug(object message);
		void Info(object message);
		void Warning(object message);
		void Error(object message);
		void Audit(object message);

		void Debug(object message, Exception exception);
		void Info(object message, Exception exception);
		void Warning(object message, Exception exception);
		void Error(object message, Exception exception);
	}

	/// <summary>
	/// Debug to Error rise in severity from 0 to 3; Audit at 1001 sits outside that range.
	/// </summary>
	internal enum LogLevel
	{
		/// <summary>
		/// Debug
		/// </summary>
		Debug = 0,
		/// <summary>
		/// Information
		/// </summary>
		Info = 1,
		/// <summary>
		/// Warning
		/// </summary>
		Warning = 2,
		/// <summary>
		/// Error
		/// </summary>
		Error = 3,
		/// <summary>
		/// Audit
		/// </summary>
		Audit = 1001
	}
	
}
