/*
 * Generic gateway that loads and saves one configuration entity type, logging any failure and
 * wrapping it in PersistException. Each closed generic type, such as ConfigProvider<UserConfig>,
 * has its own static currentConfig. Both methods overwrite that field with the last entity saved
 * or loaded.
 */
using System;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Common.Persisting
{
    /// <summary>
    /// Save and get local configuration file
    /// </summary>
    public class ConfigProvider<Config> where Config : ConfigEntity, new()
    {
        #region member

        /// <summary>
        /// Logger reference
        /// </summary>
        protected static ILogger logger = LogManager.Logger;

        /// <summary>
        /// Configuration entity
        /// </summary>
        private static Config currentConfig;

        #endregion

        #region set config


        /// <summary>
        /// Set configuration
        /// </summary>
        /// <param name="config">Entity</param>
        /// <returns>TRUE - success / FALSE - failed</returns>
        public bool SetConfig(Config config)
        {
            try
            {
                // The cache is updated only after Save succeeds, so a failed save leaves the
                // previous entity in place.
                config.Save();
                currentConfig = config;
                return true;
            }
            catch (Exception ex)
            {
                ConfigProvider<Config>.logger.Error("Save configuration entity failed", ex);
                // The method either returns true or throws; it never returns false.
                throw new PersistException("Save configuration entity failed", ex);
            }
        }

        #endregion

        #region get config

        /// <summary>
        /// Get configuration
        /// </summary>
        /// <returns>Entity</returns>
        public Config GetConfig()
        {
            try
            {
                // A new instance is loaded on every call, and the cached entity is replaced, not
                // reused.
                Config config = new Config();
                config.Load();
                currentConfig = config;
                return config;
            }
            catch (Exception ex)
            {
                logger.Error("Load configuration entity failed", ex);
                throw new PersistException("Load configuration entity failed", ex);
            }
        }

        #endregion
    }
}
