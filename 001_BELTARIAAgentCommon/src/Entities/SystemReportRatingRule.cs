/*
 * Loads all the system-report rating rules from one configuration, opened by the SystemReport
 * prefix and the name RatingRule, and exposes each rule as a read-only property. The constructor
 * builds all eight rules at once, each from its own section in the CompanyDBBackup, DatabaseAdmin
 * or SystemData group. Because getBELTARIAConfigSection adds any missing group or section, a
 * missing section reaches the rule constructor as a new section rather than as null. Any exception
 * from a rule constructor stops the whole object from being built.
 */
#region Using

using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.Utilities;
#endregion

namespace BELTARIA.Agent.Common.Entities
{
    public class SystemReportRatingRule
    {
        private const string SYSREPORTRATINGRULE_CONFIG_PREFIX_NAME = "BELTARIA.Agent.Service.SystemReport";
        private const string SYSREPORTRATINGRULE_CONFIG_NAME = "RatingRule";

        /// <summary>
        /// Kept after construction; sections added by the lookups below are changed only in memory,
        /// since nothing here calls save.
        /// </summary>
        private BELTARIAConfiguration config;

        private FromToRatingRule statistic;
        private FromToRatingRule databaseGrow;
        private FromToRatingRule dBExpressSize;
        private DataBaseReleaseRule dataBaseRelease;
        private DataBaseSettingsRule dataBaseSettings;
        private FromToRatingRule transactionLog;
        private DiskSpaceRule diskSpace;
        private ReleaseInfoRule releaseInfo;

        /// <summary>
        /// Statistic
        /// </summary>
        public FromToRatingRule Statistic
        {
            get
            {
                return statistic;
            }
        }

        /// <summary>
        /// DatabaseGrow
        /// </summary>
        public FromToRatingRule DatabaseGrow
        {
            get
            {
                return databaseGrow;
            }
        }

        /// <summary>
        /// DBExpressSize
        /// </summary>
        public FromToRatingRule DBExpressSize
        {
            get
            {
                return dBExpressSize;
            }
        }

        /// <summary>
        /// DataBaseRelease
        /// </summary>
        public DataBaseReleaseRule DataBaseRelease
        {
            get
            {
                return dataBaseRelease;
            }
        }

        /// <summary>
        /// DataBaseSettings
        /// </summary>
        public DataBaseSettingsRule DataBaseSettings
        {
            get
            {
                return dataBaseSettings;
            }
        }

        /// <summary>
        /// TransactionLog
        /// </summary>
        public FromToRatingRule TransactionLog
        {
            get
            {
                return transactionLog;
            }
        }

        /// <summary>
        /// DiskSpace
        /// </summary>
        public DiskSpaceRule DiskSpace
        {
            get
            {
                return diskSpace;
            }
        }

        /// <summary>
        /// ReleaseInfo
        /// </summary>
        public ReleaseInfoRule ReleaseInfo
        {
            get
            {
                return releaseInfo;
            }
        }

        public SystemReportRatingRule()
        {
            config = ConfigurationManager.getConfiguration(SYSREPORTRATINGRULE_CONFIG_PREFIX_NAME, SYSREPORTRATINGRULE_CONFIG_NAME);
            // Statistic is the only rule taken from the CompanyDBBackup group.
            statistic = new FromToRatingRule(config.getBELTARIAConfigSection("CompanyDBBackup", "Statistic"));
            databaseGrow = new FromToRatingRule(config.getBELTARIAConfigSection("DatabaseAdmin", "DatabaseGrow"));
            dBExpressSize = new FromToRatingRule(config.getBELTARIAConfigSection("DatabaseAdmin", "DBExpressSize"));
            // The release and settings rules parse their row counts from these sections, so a
            // section without those entries makes construction throw.
            dataBaseRelease = new DataBaseReleaseRule(config.getBELTARIAConfigSection("DatabaseAdmin", "DataBaseRelease"));
            dataBaseSettings = new DataBaseSettingsRule(config.getBELTARIAConfigSection("DatabaseAdmin", "DataBaseSettings"));
            transactionLog = new FromToRatingRule(config.getBELTARIAConfigSection("DatabaseAdmin", "TransactionLog"));
            // Disk space and release info come from the SystemData group.
            diskSpace = new DiskSpaceRule(config.getBELTARIAConfigSection("SystemData", "DiskSpace"));
            releaseInfo = new ReleaseInfoRule(config.getBELTARIAConfigSection("SystemData", "ReleaseInfo"));
        }
    }
}
