/*
 * Lets a log entry pass only when the full name of the type reported by
 * LoggerUtility.GetOriginalCaller begins with the configured Source, and lets every entry pass
 * when Source is empty.
 */
using System;
using System.Reflection;

namespace BELTARIA.Agent.Common.Logging
{
    /// <summary>
    /// Filter to match with source of logger
    /// </summary>
    class SourceLoggerFilter : LoggerFilter
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="configuration"></param>
        public SourceLoggerFilter(LoggerFilterConfiguration configuration)
            : base(configuration)
        { }

        /// <summary>
        /// Source
        /// </summary>
        public string Source
        {
            get
            {
                // The as-cast yields null for any configuration that is not a
                // SourceLoggerFilterConfiguration, and reading Source then throws.
                return (this.Configuration as SourceLoggerFilterConfiguration).Source;
            }
        }

        /// <summary>
        /// Source filter
        /// </summary>
        /// <returns></returns>
        public override FilterResult Filter()
        {
            if (string.IsNullOrEmpty(Source))
            {
                return FilterResult.Continue;
            }
            MethodBase mi = LoggerUtility.GetOriginalCaller();
            string sourceFullName = mi.ReflectedType.FullName;
            // Case-sensitive prefix test. Example: Source BELTARIA.Agent also matches a type named
            // BELTARIA.AgentX.Foo.
            if (sourceFullName.StartsWith(Source))
            {
                return FilterResult.Continue;
            }
            else
            {
                return FilterResult.Ingore;
            }
        }
    }
}
