using System.Collections.Generic;
using System.Xml.Serialization;

namespace BELTARIA.Agent.Common.Logging
{
	/// <summary>
	/// The logger configuration object, represents a named logger
	/// defines the level and destination of output
	/// </summary>
	class LoggerConfiguration
	{
		#region Fields
		/// <summary>
		/// Defaults: empty name, Info level, exact stack-trace logging off.
		/// </summary>
		private string name = "";
		private LogLevel level = LogLevel.Info;
		private bool exactLogging = false;

		/// <summary>
		/// Lists start empty rather than null, so a configuration without appender references or
		/// filters can be iterated safely.
		/// </summary>
		private List<LoggerAppenderReferrence> appenderReferrences = new List<LoggerAppenderReferrence>();
		private List<LoggerFilterConfiguration> filterConfigrations = new List<LoggerFilterConfiguration>();
		#endregion
		#region Properties
		/// <summary>
		/// The Name of the logger, e.g default, audit etc.
		/// </summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// The initial level of the logger
		/// </summary>
		internal LogLevel Level
		{
			get { return level; }
			set { level = value; }
		}


		/// <summary>
		/// If turning on exact stacktrace logging
		/// </summary>
		public bool ExactLogging
		{
			get { return exactLogging; }
			set { exactLogging = value; }
		}

		/// <summary>
		/// The list of configured appender reference
		/// </summary>
		internal List<LoggerAppenderReferrence> AppenderReferrences
		{
			get { return appenderReferrences; }
			set { appenderReferrences = value; }
		}
		/// <summary>
		/// The list of configured filters
		/// </summary>
		internal List<LoggerFilterConfiguration> FilterConfigurations
		{
			get { return filterConfigrations; }
			set { filterConfigrations = value; }
		}
		#endregion
	}

	/// <summary>
	/// This class represents the root of the logging configuration settings
	/// </summary>
	class LoggingConfiguration
	{
		#region Fields
		/// <summary>
		/// Both lists start empty, so LogManager can iterate them even when the configuration
		/// defines no loggers or appenders.
		/// </summary>
		private List<LoggerConfiguration> loggerConfigurations = new List<LoggerConfiguration>();
		private List<LoggerAppenderConfiguation> appenderConfigurations = new List<LoggerAppenderConfiguation>();
		#endregion
		#region Properties
		/// <summary>
		/// The logger configurations
		/// </summary>
		internal List<LoggerConfiguration> LoggerConfigurations
		{
			get { return loggerConfigurations; }
			set { loggerConfigurations = value; }
		}
		/// <summary>
		/// The logger Appender Configuration 
		/// </summary>
		internal List<LoggerAppenderConfiguation> AppenderConfigurations
		{
			get { return appenderConfigurations; }
			set { appenderConfigurations = value; }
		}
		#endregion
	}
}
