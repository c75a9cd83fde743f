/*
 * Serves remote requests to read and save the agent's configuration sections. Every getter and
 * setter, and the connection test, calls SessionManager.Instance.ValidateSession before doing any
 * work. Each section is read or written through a ConfigProvider for its type, and any load or
 * save failure is logged and rethrown to the caller as a RemoteException carrying only a GET or
 * SAVE error code. General, approval, B1 server and database connection settings are cached in
 * instance fields after the first load, while channel and last record settings are read anew on
 * each get. Saving the general settings also refreshes culture settings, and saving the database
 * connection settings also refreshes the scheduled tasks.
 */
using System;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.Session;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Business.Remoting
{
    public class ConfigServiceImpl : ConfigService
    {
        #region Fields

        /// <summary>
        /// Per-instance caches, null until a getter loads the section or a setter assigns it; once
        /// non-null, getters return them without touching the file again.
        /// </summary>
        private GeneralConfig genConfig;
        private ApprovalConfig approvalConfig;
        private B1ServerConfig b1SvrConfig;
        private DbConnectionConfig dbConnectionConfig;

        #endregion

        #region ConfigService members

        /// <summary>
        /// see base
        /// </summary>
        public override GeneralConfig GenConfig
        {
            get
            {
                LogManager.Logger.Info("Getting general configuration...");
                // Validation runs before the cache check, so even a cached value is returned only
                // to a caller that passes the session check.
                SessionManager.Instance.ValidateSession();

                // Lazy load: if GetConfig returns null the field stays null, so the next get tries
                // the file again instead of caching the miss.
                if (genConfig == null)
                {
                    try
                    {
                        LogManager.Logger.Info("Loading general configuration from file...");
                        // A new provider is created for each load or save, so no provider state
                        // carries over between calls.
                        ConfigProvider<GeneralConfig> configProvider = new ConfigProvider<GeneralConfig>();
                        genConfig = configProvider.GetConfig();
                        LogManager.Logger.Info("General configuration loaded.");
                    }
                    catch (Exception e)
                    {
                        LogManager.Logger.Error("Loading general configuration failed.", e);
                        // The original exception is only logged here; the remote caller receives
                        // just the error code, so the log is the only place the cause appears.
                        throw new RemoteException(RemoteException.RemoteErrorCodes.GET_CONFIGURATION_FAILED);
                    }
                }

                return genConfig;
            }
            set
            {
                LogManager.Logger.Info("Saving general configuration...");
                SessionManager.Instance.ValidateSession();
                // The cache takes the new value before the write, so later gets on this instance
                // return it whether or not SetConfig succeeds.
                genConfig = value;
                try
                {
                    ConfigProvider<GeneralConfig> configProvider = new ConfigProvider<GeneralConfig>();

                    configProvider.SetConfig(genConfig);
                    // The success audit is written only after SetConfig returns, so a true entry
                    // means the file write completed.
                    BELTARIABizUtilities.SaveConfigurationAudit("General", true);
                    LogManager.Logger.Info("General configuration saved.");
                    // Culture refresh uses the language from the value just saved; if it throws,
                    // the catch below also records a failed audit, even though the file was
                    // written and a success audit was already recorded.
                    BELTARIABizUtilities.RefreshCultureSettings(genConfig.Language);
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Saving general configuration failed", e);
                    // A failed save is audited under the same "General" label as a successful one,
                    // with the flag distinguishing the outcome.
                    BELTARIABizUtilities.SaveConfigurationAudit("General", false);
                    throw new RemoteException(RemoteException.RemoteErrorCodes.SAVE_CONFIGURATION_FAILED);
                }
            }
        }

        /// <summary>
        /// see base
        /// </summary>
        public override ApprovalConfig ApprovalConfig
        {
            get
            {
                LogManager.Logger.Info("Getting approval configuration...");
                SessionManager.Instance.ValidateSession();

                // Same lazy-load rule as the general settings: a null result is not cached and is
                // reloaded on the next get.
                if (approvalConfig == null)
                {
                    try
                    {
                        LogManager.Logger.Info("Loading approval configuration from file...");
                        ConfigProvider<ApprovalConfig> configProvider = new ConfigProvider<ApprovalConfig>();
                        approvalConfig = configProvider.GetConfig();
                        LogManager.Logger.Info("Approval configuration loaded.");
                    }
                    catch (Exception e)
                    {
                        LogManager.Logger.Error("Loading approval configuration failed", e);
                        throw new RemoteException(RemoteException.RemoteErrorCodes.GET_CONFIGURATION_FAILED);
                    }
                }

                return approvalConfig;
            }
            set
            {
                LogManager.Logger.Info("Saving approval configuration...");
                SessionManager.Instance.ValidateSession();
                // As with the general settings, the cache is updated before the write is
                // attempted.
                approvalConfig = value;
                try
                {
                    ConfigProvider<ApprovalConfig> configProvider = new ConfigProvider<ApprovalConfig>();
                    configProvider.SetConfig(approvalConfig);
                    // Approval saves are audited under "Approvals"; unlike the general setter, no
                    // follow-up refresh runs after the write.
                    BELTARIABizUtilities.SaveConfigurationAudit("Approvals", true);                    
                    LogManager.Logger.Info("Approval configuration saved.");
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Saving approval configuration failed", e);
                    BELTARIABizUtilities.SaveConfigurationAudit("Approvals", false);                    
                    throw new RemoteException(RemoteException.RemoteErrorCodes.SAVE_CONFIGURATION_FAILED);
                }
            }
        }

        /// <summary>
        /// see base
        /// </summary>
        public override B1ServerConfig B1SvrConfig
        {
            get
            {
                LogManager.Logger.Info("Getting B1 server configuration...");
                SessionManager.Instance.ValidateSession();

                if (b1SvrConfig == null)
                {
                    try
                    {
                        LogManager.Logger.Info("Loading B1 server configuration from file...");
                        ConfigProvider<B1ServerConfig> configProvider = new ConfigProvider<B1ServerConfig>();
                        b1SvrConfig = configProvider.GetConfig();
                        // GetConfig can return null without throwing; the error is logged, but the
                        // "loaded" message below is still written and null is returned to the
                        // caller.
                        if (b1SvrConfig == null)
                        {
                            LogManager.Logger.Error("Cannot get the B1 server configuration");
                        }
                        else
                        {
                            // Only logged when a configuration object exists, because reading
                            // LicenseFilePath on a null result would throw inside this try and be
                            // reported as a load failure.
                            LogManager.Logger.Debug("The B1 license file:" + b1SvrConfig.LicenseFilePath);
                        }
                        LogManager.Logger.Info("B1 server configuration loaded.");
                    }
                    catch (Exception e)
                    {
                        LogManager.Logger.Error("Loading B1 server configuration failed", e);
                        throw new RemoteException(RemoteException.RemoteErrorCodes.GET_CONFIGURATION_FAILED);
                    }
                }

                return b1SvrConfig;
            }
            set
            {
                LogManager.Logger.Info("Saving B1 server configuration...");
                SessionManager.Instance.ValidateSession();
                // The cache is assigned before persisting, following the same order as the other
                // cached sections.
                b1SvrConfig = value;
                try
                {
                    ConfigProvider<B1ServerConfig> configProvider = new ConfigProvider<B1ServerConfig>();
                    configProvider.SetConfig(b1SvrConfig);
                    // This label is the audit category for B1 server saves; success and failure
                    // entries use the identical string.
                    BELTARIABizUtilities.SaveConfigurationAudit("Connnection", true); 
                    LogManager.Logger.Info("B1 server configuration saved.");
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Saving B1 server configuration failed", e);
                    BELTARIABizUtilities.SaveConfigurationAudit("Connnection", false); 
                    throw new RemoteException(RemoteException.RemoteErrorCodes.SAVE_CONFIGURATION_FAILED);
                }
            }
        }

        /// <summary>
        /// see base
        /// </summary>
        public override ChannelConfig ChannelConfig
        {
            get
            {
                LogManager.Logger.Info("Getting channel configuration...");
                SessionManager.Instance.ValidateSession();

                // No cache field exists for channel settings, so every get goes through
                // BELTARIABizUtilities.GetChannelConfig and sees the current stored values.
                try
                {
                    LogManager.Logger.Info("Loading channel configuration from file...");
                    return BELTARIABizUtilities.GetChannelConfig();
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Loading channel configuration failed", e);
                    throw new RemoteException(RemoteException.RemoteErrorCodes.GET_CONFIGURATION_FAILED);
                }
            }
            set
            {
                LogManager.Logger.Info("Saving channel configuration...");
                SessionManager.Instance.ValidateSession();
                try
                {
                    ConfigProvider<ChannelConfig> configProvider = new ConfigProvider<ChannelConfig>();
                    // The value is written straight to the provider without being kept here; the
                    // next get reads it back through GetChannelConfig.
                    configProvider.SetConfig(value);
                    BELTARIABizUtilities.SaveConfigurationAudit("Channel", true); 
                    LogManager.Logger.Info("Channel configuration saved.");
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Saving channel configuration failed", e);
                    BELTARIABizUtilities.SaveConfigurationAudit("Channel", false); 
                    throw new RemoteException(RemoteException.RemoteErrorCodes.SAVE_CONFIGURATION_FAILED);
                }
            }
        }

        /// <summary>
        /// see base
        /// </summary>
        public override LastRecordConfig LastRecordConfig
        {
            get
            {
                LogManager.Logger.Info("Getting last record configuration...");
                SessionManager.Instance.ValidateSession();

                try
                {
                    // Read fresh on every get with no caching, so values written by other code
                    // paths are visible immediately.
                    LogManager.Logger.Info("Loading last record configuration from file...");
                    ConfigProvider<LastRecordConfig> configProvider = new ConfigProvider<LastRecordConfig>();
                    return configProvider.GetConfig();
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Loading last record configuration failed", e);
                    throw new RemoteException(RemoteException.RemoteErrorCodes.GET_CONFIGURATION_FAILED);
                }
            }
            set
            {
                LogManager.Logger.Info("Saving last record configuration...");
                SessionManager.Instance.ValidateSession();

                try
                {
                    ConfigProvider<LastRecordConfig> configProvider = new ConfigProvider<LastRecordConfig>();
                    // Nothing is cached, so a failed write leaves later gets returning whatever is
                    // still stored.
                    configProvider.SetConfig(value);
                    BELTARIABizUtilities.SaveConfigurationAudit("Last Record", true); 
                    LogManager.Logger.Info("Last Record configuration saved.");
                }
                catch (Exception e)
                {
                    // Here the failure audit is written before the error is logged, the reverse of
                    // the other setters; the outcome for the caller is the same RemoteException.
                    BELTARIABizUtilities.SaveConfigurationAudit("Last Record", false); 
                    LogManager.Logger.Error("Saving last record configuration failed", e);
                    throw new RemoteException(RemoteException.RemoteErrorCodes.SAVE_CONFIGURATION_FAILED);
                }
            }
        }

        /// <summary>
        /// See base
        /// </summary>
        public override DbConnectionConfig DbConnectionConfig
        {
            get
            {
                LogManager.Logger.Info("Getting database connection configuration...");
                SessionManager.Instance.ValidateSession();

                // Same lazy-load rule as the other cached sections; a null result is not cached.
                if (dbConnectionConfig == null)
                {
                    try
                    {
                        LogManager.Logger.Info("Loading database connection configuration from file...");
                        ConfigProvider<DbConnectionConfig> configProvider = new ConfigProvider<DbConnectionConfig>();
                        dbConnectionConfig = configProvider.GetConfig();
                        LogManager.Logger.Info("Database connection configuration loaded.");
                    }
                    catch (Exception e)
                    {
                        LogManager.Logger.Error("Loading database connection configuration failed", e);
                        throw new RemoteException(RemoteException.RemoteErrorCodes.GET_CONFIGURATION_FAILED);
                    }
                }

                return dbConnectionConfig;
            }
            set
            {
                LogManager.Logger.Info("Saving database connection configuration...");
                SessionManager.Instance.ValidateSession();
                // The cache is updated first, so the task refresh below and later gets on this
                // instance use the new settings.
                dbConnectionConfig = value;
                try
                {
                    ConfigProvider<DbConnectionConfig> configProvider = new ConfigProvider<DbConnectionConfig>();
                    // The incoming value is persisted directly; it is the same reference just
                    // stored in the cache field.
                    configProvider.SetConfig(value);
                    BELTARIABizUtilities.SaveConfigurationAudit("DB Connection", true);
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Saving database connection configuration failed", e);
                    BELTARIABizUtilities.SaveConfigurationAudit("DB Connection", false);
                    throw new RemoteException(RemoteException.RemoteErrorCodes.SAVE_CONFIGURATION_FAILED);
                }

                // Task refresh sits in its own try block after the save has succeeded and been
                // audited, so a refresh failure is only logged and the setter still returns
                // normally.
                try
                {
                    TaskMgr.Instance.RefreshTasks();
                    // The "saved" message is logged only after the refresh succeeds; when the
                    // refresh fails, the log shows the refresh error without a "saved" line,
                    // although the settings were written.
                    LogManager.Logger.Info("Database connection configuration saved.");
                }
                catch (Exception e)
                {
                    LogManager.Logger.Error("Failed to refresh tasks when applying new database connection settings", e);
                }
            }
        }

        /// <summary>
        /// <see cref="BELTARIA.Agent.Remoting.ConfigService.TestDbConnection"/>
        /// </summary>        
        public override bool TestDbConnection(DbServerType dbServerType, string server, string userName, string password)
        {
            // Server type, server name and user name are logged, but the password is left out of
            // the message.
            LogManager.Logger.Info(String.Format("Testing database connection, \r\nDatabase Server Type = {0}" +
                                      "\r\nDatabase Server Name = {1}" +
                                      "\r\nUser Name = {2}", dbServerType, server, userName));
            SessionManager.Instance.ValidateSession();
            // The result comes straight from TaskMgr; unlike the properties, exceptions it throws
            // are not wrapped in a RemoteException here.
            return TaskMgr.Instance.TestDbConnection(dbServerType, server, userName, password);
        }

        #endregion ConfigService members
    }
}
