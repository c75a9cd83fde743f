/*
 * Runs a task once per customer company database and builds a report with one item per database.
 * SubExecute picks the target companies: either the one company named by a parameter, or the
 * selected companies. It drops companies whose version fails validation, then calls
 * ExecuteByDatabase for each remaining company. ExecuteByDatabase runs the task's steps in a
 * database context, records success or failure, and distributes the result. EnhanceResultXML and
 * GetSpecialInfo add customer, database and version elements inside the result XML's SpecialInfo
 * element.
 */
#region using

using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Service.Business.B1ServerProxy;
using BELTARIA.Agent.Service.Infrastructure;
using System.Data.SqlClient;

#endregion using

namespace BELTARIA.Agent.Service.TaskManagement
{
    /// <summary>
    /// Database step based task, all step busines logic are based and performed on database,
    /// all the task business is executed for the customer databases
    /// </summary>
    public class DatabaseTask : Task
    {
        #region Constructors

        public DatabaseTask(TaskContainer container, TaskEntity entity)
            : base(container, entity)
        {
        }

        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Execute task according to paramter dbName
        /// </summary>
        /// <param name="dbName">Database name of the company as task target</param>
        /// <returns>task report</returns>
        protected TaskReportItem ExecuteByDatabase(string dbName)
        {
            // The existence check comes first, so a database that is not found throws
            // RemoteException 55 before any report item is built. That exception passes through
            // both catch blocks in SubExecute and stops the loop for any later companies.
            if (!B1ServerProxy.CheckDatabaseExistence(dbName))
            {
                logger.Error(string.Format("[{0}] The company database {1} doesn't exists", Name, dbName));
                throw new RemoteException(55, dbName);
            }

            TaskReportItem reportItem = new TaskReportItem();
            reportItem.Target = dbName;
            if (string.IsNullOrEmpty(dbName))
            {
                logger.Error(string.Format("[{0}] Invalid company database name. Empty or NULL DB name", Name));
                reportItem.Result = TaskExecutionResult.Error;
                return reportItem;
            }
            logger.Info(string.Format("[{0}] Start to execute in company database [{1}] .", Name, dbName));

            // This starts as Error, so the generic catch below passes Error to OnExecutionFailed
            // even if the failure happened before the result was assigned.
            TaskExecutionResult executeResult = TaskExecutionResult.Error;
            ResultEntity resultEntity = null;
            try
            {
                // A new context is created for each database, and ExecutionContext is overwritten
                // on every call, so it only reflects the database being processed now.
                StepExecutionContext context = new DbStepExecutionContext(dbName);
                ExecutionContext = context;
                bool isSuccessExecute;
                ExecuteSteps(context, out isSuccessExecute);

                // A step run counts as successful only if ExecuteSteps reports success and the
                // ExceptionOccurred flag is not set.
                isSuccessExecute = isSuccessExecute && !ExceptionOccurred;

                if (isSuccessExecute)
                {
                    executeResult = TaskExecutionResult.Success;
                    resultEntity = OnExecutionSucceed(executeResult, dbName);
                    logger.Info(string.Format("[{0}] Task executed successfully in company database [{1}].", Name, dbName));
                    // Only a successful run raises the approval notification; a business-logic
                    // failure only logs and records a failed result.
                    NotificationService.Instance.NotifyNewResultToApprove(this.Entity, resultEntity);
                }
                else
                {
                    executeResult = TaskExecutionResult.Error;
                    resultEntity = OnExecutionFailed(executeResult, "Business Logic Error", dbName);
                    logger.Error(string.Format("[{0}] Failed to execute in company database [{1}].", Name, dbName));
                }
            }
            catch (RemoteException)
            {
                // RemoteExceptions are rethrown unchanged so their codes reach the caller instead
                // of being turned into a failed report item.
                throw;
            }
            catch (Exception e)
            {
                logger.Error(string.Format("[{0}] Failed to execute in company database [{1}].", Name, dbName), e);
                string failReason = string.Format("Failed to execute task in DB {0}, \nError details: {1}", dbName, e.GetBaseException().Message);
                resultEntity = OnExecutionFailed(executeResult, failReason, dbName);
                executeResult = TaskExecutionResult.Error;
            }
            reportItem.Result = executeResult;
            reportItem.ResultEntity = resultEntity;
            // The result entity is distributed after both the success path and the handled-failure
            // path, once the report item is filled in.
            this.Distribute(resultEntity);
            return reportItem;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Execute the task in the selected company databases
        /// </summary>
        /// <returns></returns>
        public sealed override ITaskReport SubExecute()
        {
            logger.Debug(string.Format("[{0}] Executing task...", Name));

            // The report keeps its default items unless the loop over companies completes, because
            // Items is assigned only after all databases have been processed.
            CompanyBasedReport report = new CompanyBasedReport(); ;
            List<TaskReportItem> reportItems = new List<TaskReportItem>();

            try
            {
                IList<CompanyEntity> companyList = TaskMgr.Instance.CompanyManager.FindAll();
                IList<CompanyEntity> selectedCompanyList = TaskMgr.Instance.CompanyManager.FindSelectedCompanies();
                if (companyList == null || companyList.Count == 0)
                {
                    logger.Warning(string.Format("[{0}] No company database available", Name));
                    NotificationService.Instance.NotifyNoDbAvailable();
                    // A null report, not an empty one, is returned when no companies exist.
                    // Callers get the same null from the other early exits below.
                    return null;
                }

                #region Specify method

                ParameterEntity specifyDbNameParam = null;
                ParameterEntity param1 = GetParameter("database_name");
                // database_name takes priority when its value is anything other than the empty
                // string; otherwise this_database_name is looked up as the alternative source.
                if (param1 != null && param1.Value != String.Empty)
                {
                    specifyDbNameParam = param1;
                }
                else
                {
                    specifyDbNameParam = GetParameter("this_database_name");
                }

                if (specifyDbNameParam != null && specifyDbNameParam.Value != String.Empty)
                {
                    bool isValid = false;
                    foreach (CompanyEntity comp in companyList)
                    {
                        if (comp.DbName == specifyDbNameParam.Value)
                        {
                            // A match on DbName replaces the selected list with a new list holding
                            // only that company, so the company runs even if it was not selected.
                            // Only the first match is used.
                            selectedCompanyList = new List<CompanyEntity>();
                            selectedCompanyList.Add(comp);
                            isValid = true;
                            break;
                        }
                    }
                    if (!isValid)
                    {
                        // An unmatched database name returns null without logging or a
                        // notification, unlike the other early exits.
                        return null;
                    }
                }

                #endregion

                if (selectedCompanyList == null || selectedCompanyList.Count == 0)
                {
                    logger.Error(string.Format("[{0}] No company database selected", Name));
                    NotificationService.Instance.NotifyNoDbSelected();
                    return null;
                }

                #region Check Company Version

                // The loop walks backwards so that RemoveAt does not shift the indices of entries
                // not yet visited. For example, with three companies, removing index 2 leaves
                // indices 1 and 0 unchanged.
                for (int index = selectedCompanyList.Count - 1; index >= 0; index--)
                {
                    CompanyEntity company = selectedCompanyList[index];
                    if (!ValidationService.Instance.ValidateCompanyVersion(this.Entity, company.Version))
                    {
                        logger.Warning(string.Format("[{0}] Company version validation failed, ignore the execution, \r\nCompany Name = {1} \r\nCompany DB Name = {2}\r\nCompany Version = {3}",
                            Name, company.Name, company.DbName, company.Version));
                        selectedCompanyList.RemoveAt(index);
                    }
                }

                if (selectedCompanyList.Count < 1)
                {
                    logger.Warning("No company selected meets the task validity");
                    // If every target company fails version validation, this raises
                    // RemoteException 301 instead of returning a report.
                    throw new RemoteException(301);
                }

                #endregion

                foreach (CompanyEntity company in selectedCompanyList)
                {
                    // These runtime properties are set before each ExecuteByDatabase call, so the
                    // steps for each database see that company's name, backup path and drive.
                    this.SetTaskRuntimeProperty("this_database_name", ParameterType.String, company.DbName);
                    this.SetTaskRuntimeProperty("this_database_backup_path", ParameterType.String, company.BackupPath);

                    // The drive is the first character of the company's backup path, or of the
                    // global backup folder when the company has none. For example, a backup path
                    // of "D:\Backups" gives "D".
                    string thisDbDriver = !string.IsNullOrEmpty(company.BackupPath) ? company.BackupPath.Substring(0, 1) : Utility.BackupFolder.Substring(0, 1);
                    this.SetTaskRuntimeProperty("this_database_backup_drive", ParameterType.String, thisDbDriver);

                    TaskReportItem reportItem = ExecuteByDatabase(company.DbName);
                    reportItems.Add(reportItem);
                    // A healing task that succeeded in the company clears the company's flag that names it.
                    if (Entity.Category == TaskCategory.Healing && reportItem.Result == TaskExecutionResult.Success)
                    {
                        // The flag passed to ResetCorruptionFlag carries only this task's GUID.
                        CorruptionFlagEntity flag = new CorruptionFlagEntity();
                        flag.HealingTaskGUID = Entity.Guid;
                        TaskMgr.Instance.CompanyManager.ResetCorruptionFlag(company, flag);
                    }
                }

                report.Items = reportItems;

            }
            catch (RemoteException)
            {
                throw;
            }
            catch (Exception e)
            {
                logger.Error(string.Format("[{0}] Failed to execute task. ", Name), e);
                // Any other failure while choosing or running companies is logged and wrapped as
                // RemoteException 59, and any items gathered so far are discarded.
                throw new RemoteException(59);
            }
            return report;
        }

        /// <summary>
        /// Modify parameter and system information in result xml.
        /// </summary>
        /// <param name="result">Old result xml.</param>
        /// <param name="context">DB step execution context</param>
        /// <returns>new result xml.</returns>
        public override string EnhanceResultXML(string result, StepExecutionContext context)
        {
            // The base enhancement runs first, and the special info is then inserted into its
            // output.
            result = base.EnhanceResultXML(result, context);
            int indexSpecialInfo = result.IndexOf("</SpecialInfo>");
            // A missing closing tag gives -1, and this check also returns the XML unchanged when
            // the tag sits at position 0.
            if (indexSpecialInfo <= 0)
            {
                return result;
            }
            string specialInfo = GetSpecialInfo(context);
            // Inserting at the closing tag's index places the new elements as the last children of
            // SpecialInfo.
            result = result.Insert(indexSpecialInfo, specialInfo);
            return result;
        }

        public string GetSpecialInfo(StepExecutionContext context)
        {
            string dbName = "";
            string customerName = "";
            string b1Version = "";
            string dbVersion = "";
            string specialInfo;
            try
            {
                if (!(context is DbStepExecutionContext))
                {
                    //If context IS NOT instance of DbStepExecutionContext, we will let the catch clause run to return empty <specialInfo>
                    logger.Warning(string.Format("[{0}] Invalid step execution context, DbStepExecutionContext required", Name));
                    // Throwing here sends control to the catch block, which builds the same
                    // elements with all four values still empty.
                    throw new StepParameterException();
                }
                DbStepExecutionContext dbContext = context as DbStepExecutionContext;

                // Each value is assigned only after its lookup succeeds. If a later lookup throws,
                // the catch block still outputs the values gathered before it.
                CustomerInfo customerInfo = EwaTask.GetCustomerInfo(dbContext.DbName);
                customerName = customerInfo.Name;
                dbName = dbContext.DbName;
                b1Version = B1ServerProxy.GetB1CompanyVersion(dbContext.DbName);
                DbReleaseInfo releaseInfo = B1ServerProxy.GetDbRealeaseInfo();
                dbVersion = releaseInfo.DbVersion;
                // Customer and database names pass through ConvertXmlEntity before being embedded;
                // the two version strings are inserted as returned.
                specialInfo = string.Format("<CustomerName>{0}</CustomerName>\r\n" +
                                            "<DBName>{1}</DBName>\r\n" +
                                            "<B1Version>{2}</B1Version>\r\n" +
                                            "<DBVersion>{3}</DBVersion>",
                            Utility.ConvertXmlEntity(customerName),
                            Utility.ConvertXmlEntity(dbName),
                            b1Version,
                            dbVersion);
            }
            catch (Exception exp)
            {
                logger.Warning(string.Format("[{0}] Get information from step execution context failed", Name), exp);
                // This fallback uses the same layout as the success path. For example, if
                // GetB1CompanyVersion throws, CustomerName and DBName hold real values and both
                // version elements are empty.
                specialInfo = string.Format("<CustomerName>{0}</CustomerName>\r\n" +
                                            "<DBName>{1}</DBName>\r\n" +
                                            "<B1Version>{2}</B1Version>\r\n" +
                                            "<DBVersion>{3}</DBVersion>",
                            Utility.ConvertXmlEntity(customerName),
                            Utility.ConvertXmlEntity(dbName),
                            b1Version,
                            dbVersion);
            }
            // The method returns an element string in every case, because the catch block never
            // rethrows and always sets specialInfo.
            return specialInfo;
        }
        #endregion Public Methods
    }
}
