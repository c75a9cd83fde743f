using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Infrastructure;

namespace BELTARIA.Agent.Service.Business.Utilities
{
    /// <summary>
    /// Small helpers shared by the business classes of the service
    /// </summary>
    public static class BELTARIABizUtilities
    {
        private static ILogger logger = LogManager.Logger;

        /// <summary>
        /// The UI culture of the service's threads (GeneralConfig.Language); read on first use.
        /// </summary>
        private static CultureInfo culture;

        public static string Date2String(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public static ChannelConfig GetChannelConfig()
        {
            return new ConfigProvider<ChannelConfig>().GetConfig();
        }

        /// <summary>
        /// The output folder of the directory channel (a relative path is taken from the working
        /// folder), created when missing, ending with a separator
        /// </summary>
        public static string GetDirOutput()
        {
            string output = GetChannelConfig().DirectoryChannel.OutputPath;
            if (!Path.IsPathRooted(output))
            {
                output = Utility.WorkingFolder + output;
            }
            return Utility.ValidateFolder(output + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// A new task GUID for a task known only by its referred ID
        /// </summary>
        public static string GetRandomNewTaskID(string referredTaskID)
        {
            return referredTaskID + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static bool IsFileExists(string file)
        {
            return File.Exists(file);
        }

        public static bool IsPathExists(string path)
        {
            return Directory.Exists(path);
        }

        public static string ListToString<T>(List<T> list, string separator)
        {
            if (list == null)
            {
                return string.Empty;
            }
            return string.Join(separator, list.ConvertAll<string>(delegate(T item) { return Convert.ToString(item); }).ToArray());
        }

        /// <summary>
        /// Take a new language for the service's threads
        /// </summary>
        public static void RefreshCultureSettings(string language)
        {
            try
            {
                culture = new CultureInfo(language);
            }
            catch (ArgumentException ex)
            {
                logger.Warning("Unknown language: " + language, ex);
                return;
            }
            RefreshThreadCulture(Thread.CurrentThread);
        }

        public static void RefreshThreadCulture(Thread thread)
        {
            if (culture == null)
            {
                try
                {
                    culture = new CultureInfo(new ConfigProvider<GeneralConfig>().GetConfig().Language);
                }
                catch (Exception ex)
                {
                    logger.Warning("Language setting not available, the thread keeps its culture", ex);
                    return;
                }
            }
            thread.CurrentUICulture = culture;
        }

        public static void SaveConfigurationAudit(string configurationName, bool success)
        {
            AuditLogService.Instance.LogConfigSaveOperation(configurationName, success);
        }
    }
}
