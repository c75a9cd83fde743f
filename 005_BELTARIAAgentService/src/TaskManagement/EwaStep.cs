/*
 * Produces one section of the system status report. Execute first requires a database step context
 * and an EwaTask. It then switches on the step's Content to a section builder. Each builder
 * fetches its data from EwaTask or B1ServerProxy, starts from its group's base rating, merges in
 * rule ratings with SystemOverRating.UpdateRating, and stores the section XML in strXmlStepResult
 * before GetExecutionResult is returned. Rating groups live on the task's shared Rating object, so
 * every EwaStep of one task feeds the same groups through Rate.
 */
using System;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
using BELTARIA.Agent.Service.Business.TaskManagement;

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Plug-in step of the system status report (EwaTask, TechType "EwaStep"). The step's content
    /// names the report section it writes, after the RatingStep* methods of the rating groups:
    /// GeneralInformation, CustomerInformation, B1Information, AddonInformation,
    /// HardwareInformation, DiskspaceInformation, DatabaseReleaseInformation,
    /// DatabaseSettingsInformation, CompanyDatabaseStatistic, BusinessSettings or ReportAdjustment.
    /// The section is rated by its RatingStep* method and the task's rating rules (lowest wins),
    /// and the rating is folded into the task's Overview under the step's group.
    /// </summary>
    class EwaStep : Step
    {
        public EwaStep(Task task, StepEntity stepEntity)
            : base(task, stepEntity)
        {
        }

        public override StepExecutionResult Execute(StepExecutionContext context)
        {
            // Both casts are checked together, so a step run outside a database context, or in a
            // task that is not an EwaTask, fails before any data is read.
            DbStepExecutionContext dbContext = context as DbStepExecutionContext;
            EwaTask ewaTask = this.Task as EwaTask;
            if (dbContext == null || ewaTask == null)
            {
                logger.Warning("Invalid step execution context, DbStepExecutionContext and EwaTask required");
                throw new ApplicationException("Invalid step execution context type, DbStepExecutionContext and EwaTask needed");
            }

            // The database name comes from the step context, so each run of the step reports on
            // the database it was given.
            string dbName = dbContext.DbName;
            // The task's rating object is shared by all its EwaSteps, so every section folds into
            // the same group objects.
            SystemOverRating overRating = ewaTask.Rating;
            logger.Info(string.Format("System report step [{0}] starting, DB={1}", Content, dbName));

            try
            {
                RatingValue rating;
                // Content must match a section name exactly, case included; any other value
                // reaches default and throws.
                switch (Content)
                {
                    case "GeneralInformation":
                        {
                            GeneralInfo info = ewaTask.GetGeneralInfo(dbName);
                            // General and customer information take only their group's base
                            // rating; no rule from SysReportRatingRule is applied to them.
                            info.Rating = Rate(overRating.GeneralInfoRating, overRating.GeneralInfoRating.RatingStepGeneralInformation());
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "CustomerInformation":
                        {
                            CustomerInfo info = EwaTask.GetCustomerInfo(dbName);
                            info.Rating = Rate(overRating.CustomerInfoRating, overRating.CustomerInfoRating.RatingStepCustomerInformation());
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "B1Information":
                        {
                            B1SoftwareInfo info = B1ServerProxy.GetB1SoftwareInfo(dbName);
                            // Starts from the group's base rating; the release rule can then lower
                            // it through UpdateRating.
                            rating = overRating.BusinessOneInfoRating.RatingStepB1Information();
                            int release;
                            // The release rule applies only when B1ReleaseVer parses as an
                            // integer; otherwise the section keeps the base rating.
                            if (int.TryParse(info.B1ReleaseVer, out release))
                            {
                                SystemOverRating.UpdateRating(ref rating, ewaTask.SysReportRatingRule.ReleaseInfo.Rating(release));
                            }
                            info.Rating = Rate(overRating.BusinessOneInfoRating, rating);
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "AddonInformation":
                        {
                            AddOnInfoList info = EwaTask.GetInstalledAddOns(dbName);
                            // Add-on information is folded into the same BusinessOneInfoRating
                            // group as B1Information.
                            info.Rating = Rate(overRating.BusinessOneInfoRating, overRating.BusinessOneInfoRating.RatingStepAddonInformation());
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "HardwareInformation":
                        {
                            HardwareInfoList info = B1ServerProxy.GetHardwareInfoList();
                            // Hardware takes only the base rating; DiskspaceInformation folds into
                            // the same HardwareInfoRating group.
                            info.Rating = Rate(overRating.HardwareInfoRating, overRating.HardwareInfoRating.RatingStepHardwareInformation());
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "DiskspaceInformation":
                        {
                            // WMI first; where it cannot be reached, GetDiskSpace falls back to
                            // xp_fixeddrives, which gives free space only (FreeSpacePerc -1).
                            DiskSpaceInfoList info = B1ServerProxy.GetDiskSpace(null);
                            // Each disk gets its own rule rating, which is stored on the disk and
                            // also merged into the section rating; with no disks the base rating
                            // stands.
                            rating = overRating.HardwareInfoRating.RatingStepDiskspaceInformation();
                            foreach (DiskSpaceInfo disk in info.diskSpaceInfoList)
                            {
                                // The disk-space rule receives the free space and the percentage
                                // divided by 100.
                                disk.Rating = ewaTask.SysReportRatingRule.DiskSpace.Rating(disk.FreeSpace, disk.FreeSpacePerc / 100);
                                SystemOverRating.UpdateRating(ref rating, disk.Rating);
                            }
                            info.Rating = Rate(overRating.HardwareInfoRating, rating);
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "DatabaseReleaseInformation":
                        {
                            DbReleaseInfo info = B1ServerProxy.GetDbRealeaseInfo();
                            rating = overRating.DatabaseInfoRating.RatingStepDatabaseReleaseInformation();
                            // The database version is rated against the server type, so the same
                            // version can rate differently on different servers.
                            SystemOverRating.UpdateRating(ref rating, ewaTask.SysReportRatingRule.DataBaseRelease.Rating(info.DbVersion, B1ServerProxy.GetDBType()));
                            info.Rating = Rate(overRating.DatabaseInfoRating, rating);
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "DatabaseSettingsInformation":
                        {
                            DbBasicInfoList info = B1ServerProxy.GetDbBasicInfo4CommonAndRunningCmp(dbName);
                            // The rule set, server type and edition are read once before the loop,
                            // so every database is rated against the same server facts.
                            SystemReportRatingRule rule = ewaTask.SysReportRatingRule;
                            DbServerType dbType = B1ServerProxy.GetDBType();
                            bool isExpress = B1ServerProxy.IsExpressEdition();
                            rating = overRating.DatabaseInfoRating.RatingStepDatabaseSettingsInformation();
                            foreach (DbBasicInfo db in info)
                            {
                                // Each database starts from its recovery-model rating, and the
                                // growth and transaction-log ratings are merged into it; its own
                                // rating is stored on the database before being merged into the
                                // section rating.
                                RatingValue dbRating = rule.DataBaseSettings.Rating(db.ReoveryModel, dbType);
                                SystemOverRating.UpdateRating(ref dbRating, rule.DatabaseGrow.Rating(db.DbGrowthPerc, dbType));
                                SystemOverRating.UpdateRating(ref dbRating, rule.TransactionLog.Rating(db.LogSize, dbType));
                                // An Express database is also rated by its size; an Acceptable or
                                // Poor size adds the matching Express message to the report.
                                if (isExpress)
                                {
                                    db.ExpressMessageType = rule.DBExpressSize.Rating(db.DbSize, dbType);
                                    SystemOverRating.UpdateRating(ref dbRating, db.ExpressMessageType);
                                }
                                db.Rating = dbRating;
                                SystemOverRating.UpdateRating(ref rating, dbRating);
                            }
                            info.Rating = Rate(overRating.DatabaseInfoRating, rating);
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "CompanyDatabaseStatistic":
                        {
                            DbBackupInfoList info = B1ServerProxy.GetDbBackupStatistic(dbName);
                            rating = overRating.DatabaseInfoRating.RatingStepCompanyDatabaseStatistic();
                            // The statistic rule rates the number of backups in the latest month,
                            // which is fetched in a separate call from the listed backup
                            // statistics.
                            SystemOverRating.UpdateRating(ref rating, ewaTask.SysReportRatingRule.Statistic.Rating(B1ServerProxy.GetDbBackupCountLatestMonth(dbName), B1ServerProxy.GetDBType()));
                            info.Rating = Rate(overRating.DatabaseInfoRating, rating);
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "BusinessSettings":
                        {
                            BusiSettingInfo info = B1ServerProxy.GetBusinessSettings(dbName);
                            // Business settings arrive with their rating already set; Rate only
                            // folds that rating into BusinessInfoRating, and its return value is
                            // not used.
                            Rate(overRating.BusinessInfoRating, info.Rating);
                            strXmlStepResult = info.ToXml();
                            break;
                        }
                    case "ReportAdjustment":
                        {
                            // The adjustment section is neither rated nor folded into any group.
                            strXmlStepResult = B1ServerProxy.GetReportAdjustmentInfo().ToXml();
                            break;
                        }
                    default:
                        // Thrown inside the try, so the catch logs it with the section and
                        // database like any data failure before it reaches the caller.
                        throw new StepParameterException("Unknown system report section " + Content);
                }
            }
            catch (Exception ex)
            {
                logger.Error(string.Format("System report step [{0}] failed, DB={1}", Content, dbName), ex);
                // A bare throw rethrows the same exception with its original stack trace instead
                // of wrapping it.
                throw;
            }

            logger.Info(string.Format("System report step [{0}] finished.", Content));
            return GetExecutionResult();
        }

        /// <summary>
        /// Folds a section's rating into its group (named after the step's group) and returns it.
        /// </summary>
        private RatingValue Rate(RatingGroup group, RatingValue rating)
        {
            // GroupName is overwritten on every call, so a group takes the name of whichever step
            // last rated into it.
            group.GroupName = this.Group;
            group.UpdateWithPartialRating(rating);
            // Returns the section's own rating unchanged, so the caller can store it on the
            // section object as well.
            return rating;
        }
    }
}
