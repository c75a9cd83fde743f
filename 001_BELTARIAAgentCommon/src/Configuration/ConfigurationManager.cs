/*
 * Loads and checks the per-component configuration files kept in the shared configuration folder.
 * Both methods build the same file name, ConfigurationFolder + component + "." + name + ".config",
 * so if one changes the other must change too. For example, component "Agent" and name
 * "ClientService" give "Agent.ClientService.config".
 */
using System.IO;
using System.Configuration;

using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Common.Configuration
{
    /// <summary>
    /// 该类用于加载配置文件
    /// </summary>
    public class ConfigurationManager
    {
        /// <summary>
        /// 加载配置文件
        /// </summary>
        /// <param name="component">执行文件对应的组件</param>
        /// <param name="name">配置文件名称，如：对于 ClientService.exe.config，传入ClientService。</param>
        /// <returns></returns>
        public static BELTARIAConfiguration getConfiguration(string component, string name)
        {
            // The file map points OpenMappedExeConfiguration at this file instead of the running
            // executable's own .config file. ConfigurationFolder already ends with a separator, so
            // the name is appended directly.
            ExeConfigurationFileMap map = new ExeConfigurationFileMap();
            map.ExeConfigFilename = Utility.ConfigurationFolder + component + "." + name + ".config";

            System.Configuration.Configuration config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);

            return new BELTARIAConfiguration(config, component, name);
        }

        /// <summary>
        /// 对给定的配置文件，测试其是否存在
        /// </summary>
        /// <param name="component">执行文件对应的组件</param>
        /// <param name="name">配置文件名称，如：对于 ClientService.exe.config，传入ClientService。</param>
        /// <returns>表明配置文件存在与否的布尔值</returns>
        public static bool ConfigurationExists(string component, string name)
        {
            // This only tests whether the file exists. It does not open or parse the file.
            string exeConfigFilename = Utility.ConfigurationFolder + component + "." + name + ".config";

            FileInfo configFile = new FileInfo(exeConfigFilename);

            return (configFile.Exists);
        }
    }
}
