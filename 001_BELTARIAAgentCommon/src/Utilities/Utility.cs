/*
 * Resolves the application's folder layout relative to the binary folder. The working folder is
 * the parent of the binary folder, and Config, Logs, Audit, Backup, Tasks, Results and Help sit
 * under it. Each path goes through ValidateFolder, which creates the directory if it is missing,
 * so reading any of these properties can create folders on disk. Only ConfigurationFolder is
 * cached, and it can be overridden. ConvertXmlEntity escapes XML special characters.
 */
using System;
using System.IO;

namespace BELTARIA.Agent.Common.Utilities
{
    /// <version>1.00 - 7/Jan/2009</version>
    public static class Utility
    {
        public static string WorkingFolder
        {
            get
            {
                DirectoryInfo binDir = new DirectoryInfo(BinaryFolder);
                // The parent of the binary folder is taken. For example, C:\App\bin\ gives
                // C:\App\, and Config then resolves to C:\App\Config\.
                return ValidateFolder(binDir.Parent.FullName + Path.DirectorySeparatorChar);
            }
        }

        public static string BinaryFolder
        {
            get
            {
                string binaryPath = AppDomain.CurrentDomain.BaseDirectory;
                return ValidateFolder(binaryPath);
            }
        }

        /// <summary>
        /// An empty value means "not set yet". Setting null or empty makes the next read compute
        /// the default path again.
        /// </summary>
        private static string configurationFolder = string.Empty;

        public static string ConfigurationFolder
        {
            get
            {
                // The default is computed, and the folder created, only on the first read. Later
                // reads return the cached value even if the folder is removed.
                if (string.IsNullOrEmpty(configurationFolder)==true)
                {
                    configurationFolder = ValidateFolder(WorkingFolder + "Config" + Path.DirectorySeparatorChar);
                }
                return configurationFolder;
            }
            set
            {
                configurationFolder=value;
            }
        }

        public static string LogFolder
        {
            get
            {
                return ValidateFolder(WorkingFolder + "Logs" + Path.DirectorySeparatorChar);
            }
        }

        public static string AuditLogFolder
        {
            get
            {
                return ValidateFolder(WorkingFolder + "Audit" + Path.DirectorySeparatorChar);
            }
        }

        public static string BackupFolder
        {
            get
            {
                return ValidateFolder(WorkingFolder + "Backup" + Path.DirectorySeparatorChar);
            }
        }

        public static string TasksFolder
        {
            get
            {
                return ValidateFolder(WorkingFolder + "Tasks" + Path.DirectorySeparatorChar);
            }
        }


        public static string ResultsFolder
        {
            get
            {
                return ValidateFolder(WorkingFolder + "Results" + Path.DirectorySeparatorChar);
            }
        }

        public static string HelpFolder
        {
            get
            {
                return ValidateFolder(WorkingFolder + "Help" + Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Validates the folder.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        public static string ValidateFolder(string path)
        {
            DirectoryInfo dirInfo = new DirectoryInfo(path);
            // A missing directory is created, including any missing parents, before its full path
            // is returned.
            if (dirInfo.Exists == false)
            {
                dirInfo.Create();
            }
            return dirInfo.FullName;
        }

        public static string TempFolder
        {
            get
            {
                return Path.GetTempPath() + Path.DirectorySeparatorChar;
            }
        }


        /// <summary>
        /// Converts the XML entity.
        /// </summary>
        public static string ConvertXmlEntity(string entityContent)
        {
            // & has to be replaced first; otherwise the & in the entities added afterwards would
            // be escaped again, turning &lt; into &amp;lt;.
            if (entityContent != null && entityContent.Length > 0)
            {
                entityContent = entityContent.Replace("&", "&amp;");
                entityContent = entityContent.Replace("\"", "&quot;");
                entityContent = entityContent.Replace("'", "&apos;");
                entityContent = entityContent.Replace(">", "&gt;");
                entityContent = entityContent.Replace("<", "&lt;");
            }
            // Null and empty input is returned unchanged. For example, a<b & "c" becomes a&lt;b
            // &amp; &quot;c&quot;.
            return entityContent;
        }
    }
}
