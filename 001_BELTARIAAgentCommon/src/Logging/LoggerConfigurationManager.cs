/*
 * Builds the logging configuration from the component's configuration file into appender and
 * logger entries, held by one shared instance. Initialize fills a fresh LoggingConfiguration and
 * assigns it only at the end, so until it returns, readers of LoggingConfiguration still see the
 * previous one. ToDictionary flattens each property group into name/value pairs, and Read picks
 * each setting or keeps the default already on the new object.
 */
using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Configuration;

namespace BELTARIA.Agent.Common.Logging
{
	/// <summary>
	/// Loads the logging configuration from Config/BELTARIA.Agent.Common.Logging.config.
	/// Section "appenders" holds one propertyGroup per appender (Type, FormatterName, FileName,
	/// MaximumFileSize, SystemLogSource, SystemLogName, TableName); section "loggers" one
	/// propertyGroup per logger (Level, ExactLogging, Appenders separated by ';', Source).
	/// </summary>
	internal class LoggerConfigurationManager
	{
		#region Fields
		private const string CONFIG_COMPONENT = "BELTARIA.Agent.Common";
		private const string CONFIG_NAME = "Logging";
		private const string CONFIG_GROUP = "BELTARIAConfiguration";
		private const string APPENDERS_SECTION = "appenders";
		private const string LOGGERS_SECTION = "loggers";

		private static LoggerConfigurationManager current = new LoggerConfigurationManager();
		private LoggingConfiguration loggingConfiguration = new LoggingConfiguration();
		#endregion

		#region Properties
		internal static LoggerConfigurationManager Current
		{
			get { return current; }
		}

		internal LoggingConfiguration LoggingConfiguration
		{
			get { return loggingConfiguration; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Read the logging configuration file. A missing file gives no appenders and no loggers.
		/// </summary>
		internal void Initialize()
		{
			// If a parse below throws, the exception leaves Initialize before this object is
			// assigned, so the earlier configuration stays in place.
			LoggingConfiguration configuration = new LoggingConfiguration();
			if (ConfigurationManager.ConfigurationExists(CONFIG_COMPONENT, CONFIG_NAME))
			{
				BELTARIAConfiguration config = ConfigurationManager.getConfiguration(CONFIG_COMPONENT, CONFIG_NAME);

				foreach (PropertyCollection group in config.getBELTARIAConfigSection(CONFIG_GROUP, APPENDERS_SECTION).PropertyGroupList)
				{
					Dictionary<string, string> values = ToDictionary(group);
					LoggerAppenderConfiguation appender = new LoggerAppenderConfiguation();
					appender.Name = group.Name;
					appender.Type = Read(values, "Type", appender.Type);
					appender.FormatterName = Read(values, "FormatterName", appender.FormatterName);
					appender.FileName = Read(values, "FileName", appender.FileName);
					// The default goes through a string so that an absent or empty MaximumFileSize
					// keeps the appender's own default, while a non-numeric value makes int.Parse
					// throw.
					appender.MaximumFileSize = int.Parse(Read(values, "MaximumFileSize", appender.MaximumFileSize.ToString()));
					appender.SystemLogSource = Read(values, "SystemLogSource", appender.SystemLogSource);
					appender.SystemLogName = Read(values, "SystemLogName", appender.SystemLogName);
					appender.TableName = Read(values, "TableName", appender.TableName);
					configuration.AppenderConfigurations.Add(appender);
				}

				foreach (PropertyCollection group in config.getBELTARIAConfigSection(CONFIG_GROUP, LOGGERS_SECTION).PropertyGroupList)
				{
					Dictionary<string, string> values = ToDictionary(group);
					LoggerConfiguration logger = new LoggerConfiguration();
					logger.Name = group.Name;
					// Parsing ignores case, so debug and Debug give the same level; an unknown
					// name throws.
					logger.Level = (LogLevel)Enum.Parse(typeof(LogLevel), Read(values, "Level", logger.Level.ToString()), true);
					logger.ExactLogging = bool.Parse(Read(values, "ExactLogging", logger.ExactLogging.ToString()));
					// Empty entries are dropped and names are trimmed, so "File; Console;" refers
					// to File and Console.
					foreach (string appenderName in Read(values, "Appenders", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
					{
						LoggerAppenderReferrence referrence = new LoggerAppenderReferrence();
						referrence.ReferredAppenderName = appenderName.Trim();
						logger.AppenderReferrences.Add(referrence);
					}
					// Unlike the other settings, Source is read directly, so a present but empty
					// value still adds a filter with an empty source.
					if (values.ContainsKey("Source"))
					{
						SourceLoggerFilterConfiguration filter = new SourceLoggerFilterConfiguration();
						filter.Source = values["Source"];
						logger.FilterConfigurations.Add(filter);
					}
					configuration.LoggerConfigurations.Add(logger);
				}
			}
			loggingConfiguration = configuration;
		}

		private static Dictionary<string, string> ToDictionary(PropertyCollection group)
		{
			Dictionary<string, string> values = new Dictionary<string, string>();
			foreach (PropertyElement element in group)
			{
				// A name repeated within a group keeps its last value.
				values[element.Name] = element.Value;
			}
			return values;
		}

		private static string Read(Dictionary<string, string> values, string key, string defaultValue)
		{
			string value;
			// Missing keys and empty values both yield the default.
			return values.TryGetValue(key, out value) && !string.IsNullOrEmpty(value) ? value : defaultValue;
		}
		#endregion
	}
}
