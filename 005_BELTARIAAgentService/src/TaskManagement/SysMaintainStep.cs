/*
 * A step that runs system maintenance. Execute triggers the logger threshold check and then the
 * directory channel size check for this task, records a completion message and returns the step
 * result.
 */
using System;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Utilities.Threshold;
using BELTARIA.Agent.Service.Business.Threshold;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.TaskManagement
{
    class SysMaintainStep : Step
    {
        public SysMaintainStep(Task task, StepEntity stepEntity)
            : base(task, stepEntity)
        {

        }

        #region IFeatureProvider 成员

        public override StepExecutionResult Execute(StepExecutionContext context)
        {
            logger.Info("System maintain step starting...");
            logger.Info("System Maintenance Task is running...");
            try
            {
                LoggerThreshodlerProxy loggerProxy = new LoggerThreshodlerProxy();
                // This check runs first; if it throws, the directory check is skipped.
                loggerProxy.Trigger();

                // The task Guid becomes the task ID written into each deleted-file log entry.
                DirChannelThresholdProxy dirChannelProxy = new DirChannelThresholdProxy(this.Task.Guid);
                dirChannelProxy.Trigger();
            }
            catch (Exception ex)
            {
                logger.Error("Run System Maintenance Task Failed.", ex);
                // Rethrowing after logging makes the step fail, and the completion message is not
                // set.
                throw;
            }
            logger.Info("System Maintenance Task finished.");
            SetMessage4Result("maintenance completed");
            return this.GetExecutionResult();
        }


        private string GetGUID()
        {
            String guid = "";
            return guid;
        }

        #endregion
    }
}
