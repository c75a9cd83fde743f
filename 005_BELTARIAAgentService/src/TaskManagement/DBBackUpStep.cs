/*
 * Runs a SQL Server backup of one company database as a task step and writes a summary into the
 * step result. Execute chooses a full, differential or transaction-log backup from the step's
 * parameters. Each backup helper builds a BACKUP statement through GetBackupContent and runs it on
 * the data accessor; full and differential backups also update and save the company's differential
 * backup count. GetBackupPath names the .bak file from the company's folder, or a default folder,
 * plus a timestamp. Any exception inside the try fires a backup-failed event and is rethrown.
 */
using System;

using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    class DBBackUpStep : SQLStep
    {
        public DBBackUpStep(Task task, StepEntity stepEntity)
            : base(task, stepEntity)
        { }

        public override StepExecutionResult Execute(StepExecutionContext context)
        {
            // The type check sits before the try, so a wrong context type raises no DBBackupFailed
            // event and sets no result message.
            DbStepExecutionContext castContext = context as DbStepExecutionContext;
            if (castContext == null)
            {
                logger.Warning("Invalid step execution context, DbStepExecutionContext required");
                throw new ApplicationException("Invalid step execution context type, DbStepExecutionContext needed");
            }

            try
            {
                logger.Info("Check backup file existence for DB " + castContext.DbName);

                using (DataAccesser dao = new SqlDataAccesser())
                {
                    // A missing company throws inside the try, so it still fires the failed event
                    // and records the exception in the result.
                    CompanyEntity company = TaskMgr.Instance.CompanyManager.FindByName(castContext.DbName);
                    if (company == null)
                    {
                        throw new StepParameterException("Invalid company.");
                    }

                    string strBackupPath = string.Empty;


                    // With no step parameters, the reference parameter "this_full_backup" decides.
                    // Only a value that parses to false, such as "False", runs a log backup. A
                    // missing value, "True", or an unparsable value such as "yes" falls through to
                    // a full backup.
                    if (Parameters.Count == 0)
                    {
                        ParameterEntity thisRef = GetRefParameter("this_full_backup");
                        bool isFull;
                        if (thisRef != null && bool.TryParse(thisRef.Value, out isFull) && (!isFull))
                        {
                            //seq >0  run transacation log backup
                            logger.Info("seqNum != 0, run transaction log backup");
                            TransactionLogBackup(dao, company, out strBackupPath);
                            
                        }
                        else
                        {
                            //seq =0 run full backup
                            logger.Info("seqNum = 0, run full backup");
                            FullBackup(dao, company, out strBackupPath);
                        }
                    }
                    else if (Parameters.Count> 0 && Parameters[0].DirectionType == ParaDirectionType.Input)
                    {
                        // The first parameter's reference value is compared case-sensitively: "D"
                        // gives a full backup, "I" a differential one and "L" a log backup. Any
                        // other value, even "d", throws.
                        if (GetRefParameter(Parameters[0]).Value == "D")
                        {
                            logger.Info("force run full backup");
                            FullBackup(dao, company, out strBackupPath);
                        }
                        else if (GetRefParameter(Parameters[0]).Value == "I")
                        {
                            logger.Info("force run differential backup");
                            DifferentialBackup(dao, company, out strBackupPath);
                        }
                        else if (GetRefParameter(Parameters[0]).Value == "L")
                        {
                            logger.Info("force run transaction log backup");
                            TransactionLogBackup(dao, company, out strBackupPath);
                        }
                        else
                        {
                            throw new StepParameterException();
                        }
                    }
                    else
                    {
                        // Reached when parameters exist but the first one is not an Input
                        // parameter.
                        throw new StepParameterException();
                    }

                    // The name and path are filled in now. The statistics lines appended below
                    // bring fresh placeholders {0} to {2}, which are filled by a second Format
                    // call.
                    string message = string.Format("{0} to backup.\r\nDatabase Name:{1}\r\nBackup Path:  {2}\r\n", "Succeed", castContext.DbName, strBackupPath);

                    DbBackupInfo info = null;
                    // Only the first statistics entry is read. A null or empty list turns the
                    // message into "Fail", even though the BACKUP statement ran without an
                    // exception.
                    DbBackupInfoList list = B1ServerProxy.GetDbBackupStatistic(castContext.DbName);
                    if (list != null && list.Count > 0)
                    {
                        info = list[0];
                    }

                    if (info != null)
                    {
                        message += "Begin At:     {0}\r\nEnd At:       {1}\r\nBackup Size:  {2}M";
                        message = string.Format(message, info.StartDate, info.FinishDate, info.BackupSize);
                    }
                    else
                    {
                        message = string.Format("{0} to backup.\r\nDatabase Name:{1}\r\nBackup Path:  {2}\r\n", "Fail", castContext.DbName, strBackupPath);
                    }

                    SetMessage4Result(message);
                }

            }
            catch (Exception ex)
            {
                // The failure event fires and the exception is stored as the step message before
                // the exception is rethrown to the caller.
                CallbackHelper.FireSpecialEvent(SpecialEventType.DBBackupFailed);

                logger.Error("database backup execution failed", ex);
                SetMessage4Result(ex);
                throw;
            }

            return GetExecutionResult();
        }

        /// <summary>
        /// NOINIT appends to an existing file instead of overwriting it, and SKIP ignores
        /// backup-set expiration checks. Resetting DifferentialBackupCount to 0 marks a new base
        /// for later differential backups. Of the three backup kinds, only this one fires the
        /// succeed event.
        /// </summary>
        private void FullBackup(DataAccesser dao, CompanyEntity company, out string strBackupPath)
        {
            string query = GetBackupContent(company, "BACKUP DATABASE [${database_name}] TO DISK = N'${backup_file_fullpath}' WITH NOINIT, SKIP, NAME = N'${backup_name}'", "Full", "BELTARIA Backup", out strBackupPath);
            dao.ExecuteNonQueryScript(query, null);

            company.DifferentialBackupCount = 0;
            TaskMgr.Instance.CompanyManager.Save(company);

            CallbackHelper.FireSpecialEvent(SpecialEventType.DBBackupSucceed);
        }

        private void DifferentialBackup(DataAccesser dao, CompanyEntity company, out string strBackupPath)
        {
            string query = GetBackupContent(company, "BACKUP DATABASE [${database_name}] TO DISK = N'${backup_file_fullpath}' WITH NOINIT, SKIP, NAME = N'${backup_name}', DIFFERENTIAL", "Differential", "BELTARIA Backup", out strBackupPath);
            dao.ExecuteNonQueryScript(query, null);

            // Counts differential backups taken since the last full backup. The new count is saved
            // at once.
            company.DifferentialBackupCount += 1;
            TaskMgr.Instance.CompanyManager.Save(company);
        }

        private void TransactionLogBackup(DataAccesser dao, CompanyEntity company, out string strBackupPath)
        {
            string recoveryModel = B1ServerProxy.GetDbRecoveryModel(company.DbName);
            // SQL Server refuses log backups under the SIMPLE recovery model, so the step fails
            // with a parameter error instead. The comparison is exact, so any other value,
            // including null, goes ahead.
            if (recoveryModel != "SIMPLE")
            {
                string query = GetBackupContent(company, "BACKUP LOG [${database_name}] TO DISK = N'${backup_file_fullpath}' WITH NOINIT, SKIP, NAME = N'${backup_name}'", "Transaction_Log", "BELTARIA Backup", out strBackupPath);
                dao.ExecuteNonQueryScript(query, null);

            }
            else
            {
                logger.Error("Recovery model is SIMPLE, can not do transaction log backup.");
                throw new StepParameterException("Recovery model is SIMPLE, can not do transaction log backup.");
            }
        }

        /// <summary>
        /// Escapes values before substituting them into the template. "]" is doubled for the
        /// bracketed identifier, so "A]B" becomes "[A]]B]". Quotes are doubled for the N'...'
        /// literals. The path is returned through strBackupPath, so callers can report it.
        /// </summary>
        internal static string GetBackupContent(CompanyEntity company, string content, string backupTypeDesc, string backupName, out string strBackupPath)
        {
            string query = content;

            strBackupPath = GetBackupPath(company.DbName, backupTypeDesc);



            query = query.Replace("${database_name}", company.DbName == null ? null : company.DbName.Replace("]", "]]"));
            query = query.Replace("${backup_file_fullpath}", strBackupPath.Replace("'", "''"));
            query = query.Replace("${backup_name}", backupName == null ? null : backupName.Replace("'", "''"));

            return query;
        }

        static string GetBackupPath(string dbName, string backupTypeDesc)
        {
            CompanyEntity comEntity = TaskManagement.TaskMgr.Instance.CompanyManager.FindByName(dbName);
            // The timestamp has second resolution, so two backups of the same type and database in
            // the same second get the same file name. With NOINIT, the second backup is appended
            // to that file.
            string suffix = DateTime.Now.ToString("yyMMddHHmmss");
            if (comEntity != null && comEntity.BackupPath != null)
            {
                // Adds the separator so the file name joins the folder, e.g. "D:\Bak" and "SBO"
                // give "D:\Bak\SBO_Full_<stamp>_by_beltaria.bak".
                if (!comEntity.BackupPath.EndsWith("\\"))
                    comEntity.BackupPath += "\\";

                return string.Format("{0}{1}_{2}_{3}_by_beltaria.bak", comEntity.BackupPath, dbName, backupTypeDesc, suffix);
            }
            else
            {
                //default value
                return string.Format("{0}{1}_{2}_{3}_by_beltaria.bak", Utility.BackupFolder, dbName, backupTypeDesc, suffix);
            }
        }
    }
}
