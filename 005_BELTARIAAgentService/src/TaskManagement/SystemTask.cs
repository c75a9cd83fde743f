/*
 * Runs two kinds of agent task. SystemTask executes its steps in a new context and creates one
 * result entity. It then sends an approval notification and distributes the result through
 * channels. If anything throws, it records a failure result instead, which is still distributed.
 * UploadTask replaces that execution: it gathers stored results, either all awaiting upload or one
 * by ID, and pushes each through an SAP-only ChannelService. It tallies the outcomes into an
 * UploadResultReport and saves the run time and overall status to the last-record config.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Remoting;
using BELTARIA.Agent.Service.Business.Channel;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Service.TaskManagement
{
    public class SystemTask : Task
    {
        public SystemTask(TaskContainer container, TaskEntity entity)
            : base(container, entity)
        { }

        /// <summary>
        /// Produces exactly one result entity however execution ends, but returns null, so callers
        /// get no ITaskReport from a system task.
        /// </summary>
        public override ITaskReport SubExecute()
        {
            logger.Debug(string.Format("[{0}] Start to executing.", this.Name));

            // Failed is the default, so a step run that finishes without throwing but reports
            // succeed=false still yields a Failed status.
            TaskExecutionResult finalResult = TaskExecutionResult.Failed;
            ResultEntity rseResult = null;

            try
            {
                StepExecutionContext context = new StepExecutionContext();
                // A new context is created on every run and exposed through ExecutionContext, so
                // each run starts with its own context.
                this.ExecutionContext = context;

                bool succeed;
                this.ExecuteSteps(context, out succeed);
                if (succeed)
                {
                    finalResult = TaskExecutionResult.Succeed;
                }

                ////add result
                rseResult = this.OnExecutionSucceed(finalResult, "System");

                // The result was created through OnExecutionSucceed even when the steps reported
                // failure, carrying finalResult as its status; this log line and the notification
                // below run in both cases.
                logger.Info(string.Format("[{0}] Task executed successfully",
                   this.Name));

                BELTARIA.Agent.Service.Infrastructure.NotificationService.Instance.NotifyNewResultToApprove(this.Entity, rseResult);
            }
            catch (Exception e)
            {
                logger.Error(string.Format("[{0}] Failed to execute task.",
                     this.Name), e);
                finalResult = TaskExecutionResult.Failed;
                // An exception from the steps, result creation or the notification ends here, and
                // this failure result replaces any result created earlier in the try block.
                rseResult = this.OnExecutionFailed(finalResult, "System task failed", "System");
            }

            // Distribution sits after the try/catch, so success and failure results are both sent
            // out; an exception thrown here reaches the caller.
            this.Distribute(rseResult);

            return null;
        }
    }
    public class UploadTask : SystemTask
    {
        public UploadTask(TaskContainer container, TaskEntity entity)
            : base(container, entity)
        { }

        public override ITaskReport SubExecute()
        {
            // The arguments false and 0 select every result awaiting upload; the ID is not used in
            // that case.
            List<ResultEntity> resultList = this.GetResults(false, 0);
            return this.UploadResults(resultList);
        }

        /// <summary>
        /// Uploads only the result with the given ID, after checking that its task's SAP channel is
        /// not switched off.
        /// </summary>
        public ITaskReport Execute(int resultID)
        {
            List<ResultEntity> resultList = this.GetResults(true, resultID);
            return this.UploadResults(resultList);
        }

        private List<ResultEntity> GetResults(bool specificResult, int resultID)
        {
            logger.Info("Preparing task results for uploading...");

            TaskMgr taskHelper = TaskMgr.Instance;

            if (false == specificResult)
            {
                logger.Info("Uploading all task results in status 'approved' and 'upload failed'");
                // Including UploadFailed means results whose earlier upload failed are tried again
                // on the next run.
                return taskHelper.GetResultsByStatus(
                    ResultStatus.Approved,
                    ResultStatus.UploadFailed);
            }
            else
            {
                logger.Info("Uploading single task result, Result ID = " + resultID);
                List<ResultEntity> resultList = new List<ResultEntity>();

                ResultEntity result = taskHelper.GetResultsByID(resultID);
                resultList.Add(result);

                TaskChannelEntity sapChannel = taskHelper.GetChannelseByTaskIDandType(result.TaskID, ChannelType.SAP);
                // A task with no SAP channel entry (null) is not blocked; only an existing channel
                // that is disabled stops the upload. The agent-level check in UploadResults still
                // applies.
                if (null != sapChannel && false == sapChannel.Enabled)
                {
                    logger.Error("Task specific SAP channel is disabled, result cannot be uploaded.");
                    throw new BELTARIA.Agent.Remoting.RemoteException(1007);
                }

                return resultList;
            }
        }

        private ITaskReport UploadResults(List<ResultEntity> resultList)
        {
            // Captured before any result is sent, so the recorded upload time is the start of the
            // run, not its end.
            DateTime lastProcessTime = DateTime.Now;


            logger.Info("Upload Task is running...");

            UploadResultReport report = new UploadResultReport();

            ConfigProvider<ChannelConfig> provider = new ConfigProvider<ChannelConfig>();
            ChannelConfig config = provider.GetConfig();
            // This agent-wide check comes before any distribution; throwing here returns no report
            // and leaves the last-record config untouched.
            if (false == config.SapChannel.Enabled)
            {
                logger.Warning("Cannot upload results: Agent level SAP channel is disabled.");
                throw new BELTARIA.Agent.Remoting.RemoteException(1007);
            }

            bool allSucceed = true;

            ChannelService channel = new ChannelService();
            // Only SAP is registered, so each Distribute call targets that channel alone and the
            // status dictionary is read for its SAP entry.
            channel.Register(ChannelType.SAP);
            foreach (ResultEntity result in resultList)
            {
                try
                {
                    IDictionary<ChannelType, DistributionStatus> statusDict = channel.Distribute(result);
                    // If Distribute or this lookup throws, the catch below counts the result as a
                    // failure and the loop continues with the next one.
                    DistributionStatus status = statusDict[ChannelType.SAP];

                    // A None status is treated like Disabled: the result counts as ignored, not
                    // failed.
                    if (DistributionStatus.Disabled == status || DistributionStatus.None == status)
                    {
                        logger.Warning("Task specific SAP Channel is disabled, ignore the result: " + result.Name);
                        report.IgnoreCount++;
                        continue;// ignore
                    }
                    else
                    {
                        allSucceed = allSucceed && (DistributionStatus.Distributed == status);
                    }

                    if (DistributionStatus.Distributed == status)
                    {
                        report.SuccessCount++;
                    }
                    else
                    {
                        report.FailureCount++;
                    }
                }
                catch (Exception e)
                {
                    logger.Warning("Upload result failed, result:" + result.Name, e);
                    allSucceed = false;
                    report.FailureCount++;
                }
            }
            // Per-result exceptions are caught inside the loop, so they cannot skip this
            // deregistration.
            channel.DeregisterAll();


            // A run where the list was empty or every result was ignored leaves the last activity
            // record unchanged.
            if (report.SuccessCount + report.FailureCount > 0)
            {
                try
                {
                    //update last execute date
                    ConfigProvider<LastRecordConfig> lastRecordProvider = new ConfigProvider<LastRecordConfig>();
                    LastRecordConfig lastRecordConfig = lastRecordProvider.GetConfig();
                    lastRecordConfig.LastUploadResultTime = lastProcessTime;

                    if (report.SuccessCount > 0)
                    {
                        lastRecordConfig.UploadResultStatus = ResultUploadStatus.Successful;
                    }
                    // Failure overrides success. For example, 3 successes and 1 failure record
                    // Failed; only a run with zero failures records Successful.
                    if (report.FailureCount > 0)
                    {
                        lastRecordConfig.UploadResultStatus = ResultUploadStatus.Failed;
                    }

                    logger.Debug("Updating the last activity record...");
                    lastRecordProvider.SetConfig(lastRecordConfig);
                    logger.Info("Last activity record updated.");
                }
                catch (Exception exception)
                {
                    // Errors while saving the record are logged and swallowed, so the upload
                    // report is still returned.
                    logger.Error("Failed to update last activity record", exception);
                }
            }

            logger.Info("Result Uploading Task finished.");
            return report;
        }

    }
}
