/*
 * Builds a logger from a LoggerConfiguration. At construction it resolves the named appenders
 * through LogManager and creates the filters. Log applies a level check, then the filters, then
 * writes to every appender with the calling method's full name as the source.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;

namespace BELTARIA.Agent.Common.Logging
{
    internal class Logger : AbstractLogger
    {
        LoggerConfiguration configuration;

        private List<LoggerFilter> filters = new List<LoggerFilter>();
        private List<LoggerAppender> appenders = new List<LoggerAppender>();

        internal Logger(LoggerConfiguration configuration)
        {
            this.configuration = configuration;

            Initialize();
        }

        private void Initialize()
        {
            foreach (LoggerAppenderReferrence referrence in configuration.AppenderReferrences)
            {
                appenders.Add(LogManager.GetLoggerAppender(referrence.ReferredAppenderName));
            }

            foreach (LoggerFilterConfiguration filterConfig in configuration.FilterConfigurations)
            {
                LoggerFilter filter = LoggerFilter.Create(filterConfig);
                filters.Add(filter);
            }
        }

        protected internal override void Log(LogLevel level, object message, Exception exception)
        {
            #region Filter by log level
            // In exact mode only the configured level passes. Otherwise any level not below it
            // passes, relying on LogLevel's numeric order. For example, with Warning configured,
            // Debug is dropped and Warning is written.
            if (configuration.ExactLogging == true)
            {// Exact mode
                if (level != configuration.Level)
                {
                    return;
                }
            }
            else
            {
                if (level < configuration.Level)
                {// level mode
                    return;
                }
            }
            #endregion

            // The caller is resolved before filtering, so it is computed even for entries a filter
            // then rejects. The source looks like "Namespace.Type.Method".
            MethodBase caller = LoggerUtility.GetOriginalCaller();
            string sourceName = caller.ReflectedType.FullName + "." + caller.Name;

            #region Apply filter
            // The filters are combined with OR: the first filter returning Continue lets the entry
            // through. With no filters configured, every entry that passes the level check is
            // written.
            if (filters.Count > 0)
            {
                bool filterPass = false;
                foreach (LoggerFilter filter in filters)
                {
                    if (filter.Filter() == FilterResult.Continue)
                    {
                        filterPass = true;
                        break;
                    }
                }
                if (filterPass == false)
                {
                    return; // Not passed the filter
                }
            }
            #endregion

            foreach (LoggerAppender appender in appenders)
            {
                appender.WriteEntry(level, sourceName, message, exception);
            }
        }

        protected override void DisposeManagedResources()
        {
            // The appenders obtained from LogManager are disposed together with this logger.
            foreach (LoggerAppender appender in appenders)
            {
                appender.Dispose();
            }
            base.DisposeManagedResources();
        }
    }
}
