/*
 * Two internal property bags for logger appenders. LoggerAppenderConfiguation holds an appender's
 * name, type and formatter plus its file, system-log and table targets, each with a default.
 * LoggerAppenderReferrence holds only the name of an appender being referred to. Neither class has
 * logic, and every string field starts non-null.
 */
using System;

namespace BELTARIA.Agent.Common.Logging
{
    /// <summary>
    /// the logger appender configuration.
    /// </summary>
    internal class LoggerAppenderConfiguation
    {
        private string name = "";
        private string type = "";
        /// <summary>
        /// Every new appender configuration names DefaultLogFormatter until FormatterName is set.
        /// </summary>
        private string formatterName = "DefaultLogFormatter";
        private string fileName = "";
        private int maximumFileSize = 2;
        private string systemLogSource = "";
        private string systemLogName = "";
        /// <summary>
        /// Table-based output defaults to a table named Log.
        /// </summary>
        private string tableName = "Log";

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public string FormatterName
        {
            get { return formatterName; }
            set { formatterName = value; }
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public int MaximumFileSize
        {
            get { return maximumFileSize; }
            set { maximumFileSize = value; }
        }

        public string SystemLogSource
        {
            get { return systemLogSource; }
            set { systemLogSource = value; }
        }

        public string SystemLogName
        {
            get { return systemLogName; }
            set { systemLogName = value; }
        }


        public string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }
    }


    /// <summary>
    /// the referred appenders.
    /// </summary>
    internal class LoggerAppenderReferrence
    {
        private string referredAppenderName = "";

        public string ReferredAppenderName
        {
            get { return referredAppenderName; }
            set { referredAppenderName = value; }
        }

    }
}
