/*
 * Writes a task result's XML content to a file in the agent's local output directory, acting as
 * the directory distribution channel, and records the outcome in the audit log. The base Channel
 * is set up with ChannelType.Directory. The overrides report the channel as enabled regardless of
 * settings and supply no destination list. DistributeResult does the write: it looks up the owning
 * task first, and every attempt that gets past that lookup ends with an audit entry.
 */
using System;
using System.Collections.Generic;

using BELTARIA.Agent.Common;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.DataAccessing;
using BELTARIA.Agent.Common.Persisting;

using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.TaskManagement;
using System.IO;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.Business.Channel
{
    /// <summary>
    /// Saved the task result / message into the local directory
    /// </summary>
    class DirectoryChannel : Channel
    {
        public DirectoryChannel()
            : base(ChannelType.Directory)
        {
        }

        protected override AgentChannelConfig GetAgentChannel()
        {
            return ChannelService.GetAgentChannelByType(ChannelType.Directory);
        }

        protected override bool IsEnabled(AgentChannelConfig agentChannel, TaskChannelEntity taskChannel)
        {
            return true;
        }

        protected override IList<String> GetDestinations(AgentChannelConfig agentChannel, TaskChannelEntity taskChannel)
        {
            return null;
        }

        protected override DistributionResult DistributeResult(ResultEntity result, IList<String> destinations)
        {
            logger.Debug("Save task result to file");

            Boolean success = false;

            // The task is looked up so its ReferredTaskID can go into the audit message; when it
            // is missing the method returns DistributionStatus.None before the try, so no file is
            // written and nothing is audited.
            TaskEntity entity = TaskMgr.Instance.GetTaskEntityByID(result.TaskID);
            if (entity == null)
            {
                return new DistributionResult(ChannelType.Directory, DistributionStatus.None);
            }

            try
            {
                String dir = BELTARIABizUtilities.GetDirOutput();
                // The path is the output directory string with the result's file name appended
                // directly; no separator is inserted here.
                dir += result.ToFileName();

                // StreamWriter opened on a path creates the file, or overwrites it if it already
                // exists.
                using (StreamWriter sw = new StreamWriter(dir))
                {
                    sw.Write(result.XmlContent);
                }

                success = true;

                return new DistributionResult(ChannelType.Directory, DistributionStatus.Distributed);
            }
            catch (Exception ex)
            {
                logger.Error("Fail to distribute result in directory channel", ex);
                // The exception is rethrown after logging, but the finally block still writes an
                // Error audit entry saying Failed, because success is still false.
                throw;
            }
            finally
            {
                String info = string.Format("{0} to distribute result {1}(Result ID= {2}, Task Guid ={3}) via Directory channel", 
                    success ? "Successful" : "Failed", result.Name, 
                    result.ID, entity.ReferredTaskID);
                AuditLogService.Instance.LogSystemOperation(
                        success ? AuditType.Information : AuditType.Error,
                        "DistributeResult", info);
            }
        }
    }
}
