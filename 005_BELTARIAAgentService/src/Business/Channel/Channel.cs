/*
 * Base for the result channels. Distribute gets the agent-level config from the subclass and the
 * task's own channel entry from TaskMgr, checks both, and then hands the result and destination
 * list to the subclass's DistributeResult. Subclasses must supply GetAgentChannel and
 * DistributeResult; the enablement check, task lookup and destination choice can be overridden.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.TaskManagement;

namespace BELTARIA.Agent.Service.Business.Channel
{
    /// <summary>
    /// Base of the result channels. Distribute sends a result only when the agent-level channel
    /// config and the task's own channel both allow it; a task without its own channel entry
    /// follows the agent-level setting.
    /// </summary>
    public abstract class Channel
    {
        protected static ILogger logger = LogManager.Logger;

        private ChannelType channelType;

        public ChannelType ChannelType
        {
            get { return channelType; }
        }

        protected Channel(ChannelType type)
        {
            this.channelType = type;
        }

        public DistributionResult Distribute(ResultEntity result)
        {
            AgentChannelConfig agentChannel = GetAgentChannel();
            TaskChannelEntity taskChannel = GetTaskChannel(result.TaskID);
            if (!IsEnabled(agentChannel, taskChannel))
            {
                logger.Debug(string.Format("Channel [{0}] is disabled for result {1}", channelType, result.Name));
                // A disabled channel returns a Disabled result instead of throwing, and
                // DistributeResult is not called.
                return new DistributionResult(channelType, DistributionStatus.Disabled);
            }

            return DistributeResult(result, GetDestinations(agentChannel, taskChannel));
        }

        protected abstract AgentChannelConfig GetAgentChannel();

        protected abstract DistributionResult DistributeResult(ResultEntity result, IList<String> destinations);

        protected virtual TaskChannelEntity GetTaskChannel(int taskID)
        {
            return TaskMgr.Instance.GetChannelseByTaskIDandType(taskID, channelType);
        }

        protected virtual bool IsEnabled(AgentChannelConfig agentChannel, TaskChannelEntity taskChannel)
        {
            if (agentChannel == null || !agentChannel.Enabled)
            {
                // A missing agent config counts as disabled, whatever the task entry says.
                return false;
            }
            // With the agent channel on: no task entry gives true, an enabled entry gives true,
            // and a disabled entry gives false.
            return taskChannel == null || taskChannel.Enabled;
        }

        protected virtual IList<String> GetDestinations(AgentChannelConfig agentChannel, TaskChannelEntity taskChannel)
        {
            // Without a task entry the destinations are null, so DistributeResult receives null as
            // well as real lists.
            return taskChannel == null ? null : taskChannel.Destinations;
        }
    }
}
