using System.Collections.Generic;
using System.IO;

using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Logging
{
	/// <summary>
	/// Log manager. This class is the main entrance for Agent Logging
	/// </summary>
	public static class LogManager
	{
		#region Fields
		static ILogger defaultLogger = null;
		static bool initialized = false;
		static object syncRoot = new object();

		static string loggerFolder = string.Empty;
		static string auditLoggerFolder = string.Empty;
		static Dictionary<string, LoggerAppender> appenders = new Dictionary<string, LoggerAppender>();
		static Dictionary<string, Logger> loggers = new Dictionary<string, Logger>();
		#endregion

		#region Properties
		/// <summary>
		/// Singleton accessor point to Agent Logger
		/// </summary>
		public static ILogger Logger
		{
			// Throws until Initialize has run. The composite default logger wraps every named
			// logger and is built once on first access; later loggers are not added to it.
			get
			{
				lock (syncRoot)
				{
					if(!initialized)
					{
						throw new LogException("Log manager is not initialized yet");
					}
				}
				if (defaultLogger == null)
				{
					List<Logger> l = new List<Logger>();
					foreach (Logger logger in loggers.Values)
					{
						l.Add(logger);
					}
					defaultLogger = new CompositeLogger(l.ToArray());
				}
				return defaultLogger;
			}
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Initialize log manager (must call it in your application)
		/// </summary>
		public static void Initialize()
		{
			Initialize(null);
		}

		/// <summary>
		/// Initialize log manager (must call it in your application)
		/// </summary>
		public static void Initialize(string loggerFolder)
		{
			// Only the first call configures the folders; later calls return immediately, even
			// with a different folder.
			lock (syncRoot)
			{
				if (initialized)
				{
					return;
				}
				// A null folder makes the folder getters fall back to Utility.LogFolder and
				// Utility.AuditLogFolder.
				LoggerFolder = loggerFolder;
				AuditLoggerFolder = loggerFolder;
				initialized = true;
			}
			//try to load configuration file
			LoggerConfigurationManager.Current.Initialize();

			//intialize appenders
			List<LoggerAppenderConfiguation> appenderConfigurations = LoggerConfigurationManager.Current.LoggingConfiguration.AppenderConfigurations;
			foreach (LoggerAppenderConfiguation appenderConfig in appenderConfigurations)
			{
				LoggerAppender appender = LoggerAppender.Create(appenderConfig); 
				// Appenders are registered before loggers, so loggers can resolve them by name
				// while being built. A duplicate appender or logger name makes Dictionary.Add
				// throw.
				appenders.Add(appenderConfig.Name, appender);
			}
			
			//load all named loggers
			{
				List<LoggerConfiguration> loggerConfigurations = LoggerConfigurationManager.Current.LoggingConfiguration.LoggerConfigurations;
				foreach (LoggerConfiguration loggerConfig in loggerConfigurations)
				{
					loggers.Add(loggerConfig.Name, new Logger(loggerConfig));
				}
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// The folder to put log file. 
		/// Set to NULL to use the default path provided by Utility.LogFolder
		/// </summary>
		internal static string LoggerFolder
		{
			// An empty stored value is replaced by the default on first read, so later reads keep
			// that default.
			get
			{
				if (string.IsNullOrEmpty(loggerFolder))
				{
					loggerFolder = Utility.LogFolder;
				}
				return Utility.ValidateFolder(loggerFolder);
			}
			set
			{
				loggerFolder = value;
			}
		}

		/// <summary>
		/// The folder to put audit log file. 
		/// Set to NULL to use the default path provided by Utility.AuditLogFolder
		/// </summary>
		internal static string AuditLoggerFolder
		{
			get
			{
				if (string.IsNullOrEmpty(auditLoggerFolder))
				{
					auditLoggerFolder = Utility.AuditLogFolder;
				}
				return Utility.ValidateFolder(auditLoggerFolder);
			}
			set
			{
				auditLoggerFolder = value;
			}
		}

		/// <summary>
		/// Get the appender by name
		/// </summary>
		internal static LoggerAppender GetLoggerAppender(string appenderName)
		{
			// Throws LogException for an unknown name instead of returning null.
			if (appenders.ContainsKey(appenderName))
			{
				return appenders[appenderName];
			}
			else 
			{
				throw new LogException("Cannot find the appender: " + appenderName);
			}
		}
		#endregion
	}
}
