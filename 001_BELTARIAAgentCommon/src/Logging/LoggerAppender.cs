/*
 * Defines an abstract log sink and five concrete sinks: file, audit file, system event log,
 * database and console. Create picks the sink by matching the configuration's Type against class
 * names, and the constructor picks the formatter the same way from FormatterName. The public
 * WriteEntry runs Initialize once on first use, formats the entry outside the lock, then calls the
 * subclass's WriteEntry under that same lock, so subclasses write one entry at a time. Disposal
 * follows the usual pattern: managed resources are released only from Dispose, unmanaged ones from
 * Dispose or the finalizer, and a flag makes a second call do nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace BELTARIA.Agent.Common.Logging
{
    internal abstract class LoggerAppender : IDisposable
    {
        private bool initialized = false;
        protected ILogFormatter formatter;
        
        private LoggerAppenderConfiguation configuration;

        private bool disposed = false;

        protected abstract void WriteEntry(LogLevel level, string entry);

        /// <summary>
        /// Type is compared case-sensitively with short class names, so "FileAppender" yields a
        /// FileAppender, while "fileappender" or any other name throws LogException.
        /// </summary>
        internal static LoggerAppender Create(LoggerAppenderConfiguation configuration)
        {
            if (configuration.Type == typeof(FileAppender).Name)
            {
                return new FileAppender(configuration);
            }
            else if (configuration.Type == typeof(SystemEventAppender).Name)
            {
                return new SystemEventAppender(configuration);
            }
            else if (configuration.Type == typeof(DatabaseAppender).Name)
            {
                return new DatabaseAppender(configuration);
            }
            else if (configuration.Type == typeof(ConsoleAppender).Name)
            {
                return new ConsoleAppender(configuration);
            }
            else if (configuration.Type == typeof(AuditAppender).Name)
            {
                return new AuditAppender(configuration);
            }
            else
            {
                throw new LogException("Unsupported appender type: " + configuration.Type);
            }
        }

        /// <summary>
        /// Calling Equals on formatterName means a null FormatterName throws NullReferenceException
        /// rather than LogException.
        /// </summary>
        private static ILogFormatter GetFormatter(string formatterName)
        {
            if(formatterName.Equals(typeof(DefaultLogFormatter).Name))
            {
                return new DefaultLogFormatter();
            }
            else if(formatterName.Equals(typeof(HtmlLogFormatter).Name))
            {
                return new HtmlLogFormatter();
            }
            else if(formatterName.Equals(typeof(AuditLogFormatter).Name))
            {
                return new AuditLogFormatter();
            }
            else
            {
                throw new LogException("Invalid formatter:" + formatterName);
            }
        }

        protected LoggerAppenderConfiguation Configuration
        {
            get { return this.configuration; }
        }

        private object syncRoot = new object();

        protected LoggerAppender(LoggerAppenderConfiguation configuration)
        {
            this.configuration = configuration;
            // The formatter is resolved here, so an unknown formatter name fails when the appender
            // is created, not on its first write.
            this.formatter = GetFormatter(this.configuration.FormatterName);
        }

        protected virtual void Initialize()
        {
        }

        public void WriteEntry(LogLevel level, string moduleName, object message, Exception exception)
        {
            lock(syncRoot)
            {
                // initialized is set only after Initialize returns, so if Initialize throws, the
                // next write tries it again.
                if(!initialized)
                {
                    Initialize();
                    initialized = true;
                }
            }

            // The timestamp is taken outside the lock, so concurrent writers may reach the sink in
            // a different order from their timestamps.
            string logEntry = formatter.Format(moduleName,DateTime.Now, level, message, exception);

            lock(syncRoot)
            {
                // This two-argument call goes to the subclass's abstract overload, not back into
                // this method.
                WriteEntry(level, logEntry);
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    DisposeManagedResources();
                }

                DisposeUnmanagedResources();
                disposed = true;
            }
        }

        protected virtual void DisposeManagedResources()
        {
        }

        protected virtual void DisposeUnmanagedResources()
        {
        }

        ~LoggerAppender()
        {
            // false keeps managed objects untouched, because they may already have been finalized.
            Dispose(false);
        }

        #endregion
    }

    internal class FileAppender : LoggerAppender
    {
        protected const string TimestampPlaceholder = "{timestamp}";
        protected const string ApplicationPlaceholder = "{application}";
        protected const string TimestampFormat = "yyyyMMddHHmmss";

        private StreamWriter writer;

        internal FileAppender(LoggerAppenderConfiguation configuration) : base(configuration)
        {
        }

        protected override void Initialize()
        {
            CreateLogFile();
        }

        protected override void WriteEntry(LogLevel level, string entry)
        {
            // MaximumFileSize is in megabytes: 5 gives 5 × 1024 × 1024 = 5,242,880 bytes; the
            // 1024L makes the product a long. The size is checked before writing, so a file can
            // pass the limit by one entry.
            long maxSize = Configuration.MaximumFileSize * 1024L * 1024;

            if(writer.BaseStream.Length >= maxSize)
            {
                writer.Close();
                // The new name comes from the pattern; if it has no {timestamp}, or two rollovers
                // fall in the same second, the name repeats and Append reopens the same file.
                CreateLogFile();
            }

            writer.WriteLine(entry);
        }

        protected override void DisposeManagedResources()
        {
            base.DisposeManagedResources();

            // An IOException while closing is ignored, so disposal still completes and writer is
            // cleared.
            try
            {
                if(writer != null)
                {
                    writer.Dispose();
                    writer = null;
                }
            }
            catch(IOException)
            {
            }
        } 

        private void CreateLogFile()
        {
            string fileName = GenerateNewFileName();
			
            try
            {
                // Append keeps existing content: if the name already exists, writing continues at
                // the end of the old content.
                writer = new StreamWriter(new FileStream(fileName, FileMode.Append, FileAccess.Write));
                writer.AutoFlush = true;
            }
            catch(Exception e)			
            {
                throw new LogException("Failed to create log file", e);
            }

            // Called after the writer exists because it writes through the writer.
            WriteInitialMessage(fileName);
        }

        protected virtual void WriteInitialMessage(string logFileName)
        {
            string message = string.Format("Create a new log file: {0}", logFileName);

            // The header is formatted as an Info entry under this type's full name plus
            // ".CreateLogFile", and is written straight to the writer, bypassing the size check.
            string logEntry = formatter.Format(this.GetType().FullName + ".CreateLogFile",DateTime.Now, LogLevel.Info, message, null);

            writer.WriteLine(logEntry);
        }

        protected string GenerateNewFileName()
        {
            // GetEntryAssembly can return null, for example when called from unmanaged code, in
            // which case the name stays "BELTARIA".
            Assembly assembly = Assembly.GetEntryAssembly();

            string applicationName = "BELTARIA";
            if(assembly != null)
            {
                applicationName = assembly.ManifestModule.Name;
                // Strips the extension from the module name, e.g. "Agent.exe" becomes "Agent";
                // with no entry assembly "BELTARIA" is used.
                applicationName = applicationName.Substring(0, applicationName.LastIndexOf("."));
            }

            // Folder and name are joined with no separator added, so a folder "logs\" and pattern
            // "{application}_{timestamp}.log" give "logs\Agent_" followed by 14 timestamp digits
            // and ".log".
            string logFileName = this.GetLogFolder()+this.Configuration.FileName.Replace(TimestampPlaceholder, DateTime.Now.ToString(TimestampFormat))
                .Replace(ApplicationPlaceholder, applicationName);

            return logFileName;
        }
        
        protected virtual string GetLogFolder()
        {
            return LogManager.LoggerFolder;
        }
    }

    /// <summary>
    /// Rolls files exactly like FileAppender, but writes them to the audit folder and adds no
    /// header line.
    /// </summary>
    internal class AuditAppender:FileAppender
    {
        internal AuditAppender(LoggerAppenderConfiguation configuration) : base(configuration)
        {
        }
        protected override void WriteInitialMessage(string logFileName)
        {
            //Don't need it
        }

        protected override string GetLogFolder()
        {
            return LogManager.AuditLoggerFolder;
        }
    }

    internal class SystemEventAppender:LoggerAppender
    {
        private EventLog systemLogger;

        internal SystemEventAppender(LoggerAppenderConfiguation configuration) : base(configuration)
        {
        }

        protected override void Initialize()
        {
			// This runs on the first write, not at construction; the source is set on the EventLog
			// and then created if it doesn't exist.
			systemLogger = new EventLog(Configuration.SystemLogName);
            systemLogger.Source = Configuration.SystemLogSource;
            if(false == EventLog.SourceExists(Configuration.SystemLogSource))
            {
                EventLog.CreateEventSource(Configuration.SystemLogSource, Configuration.SystemLogName);
            }
        }

        protected override void WriteEntry(LogLevel level, string entry)
        {
            EventLogEntryType eventLogLevel;

            switch(level)
            {
                case LogLevel.Info:
                    eventLogLevel = EventLogEntryType.Information;
                    break;
                case LogLevel.Warning:
                    eventLogLevel = EventLogEntryType.Warning;
                    break;
                case LogLevel.Error:
                    eventLogLevel = EventLogEntryType.Error;
                    break;
                // Only Info, Warning and Error reach the event log; Debug and Audit entries are
                // silently dropped here.
                default:
                    return;
            }
            
            systemLogger.WriteEntry(entry, eventLogLevel);
        }

        protected override void DisposeManagedResources()
        {
            base.DisposeManagedResources();
            if(systemLogger != null)
            {
                systemLogger.Dispose();
                systemLogger = null;
            }
        }
    }

    internal class DatabaseAppender:LoggerAppender
    {
        internal DatabaseAppender(LoggerAppenderConfiguation configuration) : base(configuration)
        {
        }

        protected override void WriteEntry(LogLevel level, string entry)
        {
        }
    }

    internal class ConsoleAppender:LoggerAppender
    {
        internal ConsoleAppender(LoggerAppenderConfiguation configuration) : base(configuration)
        {
        }

        /// <summary>
        /// Writes every level, unlike the event log sink.
        /// </summary>
        protected override void WriteEntry(LogLevel level, string entry)
        {
            System.Console.WriteLine(entry);
        }
    }
}
