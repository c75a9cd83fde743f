/*
 * Pairs a channel type with the status of one distribution attempt; ChannelService.Distribute
 * gathers these into a map keyed by the type.
 */
using BELTARIA.Agent.Common.Entities;

namespace BELTARIA.Agent.Service.Business.Channel
{
    public class DistributionResult
    {
        private ChannelType channelType;

        public ChannelType ChannelType
        {
            get { return channelType; }
            set { channelType = value; }
        }
        private DistributionStatus status;

        public DistributionStatus Status
        {
            get { return status; }
            set { status = value; }
        }

        public DistributionResult(ChannelType cType, DistributionStatus dStatus)
        {
            channelType = cType;
            status = dStatus;
        }
    }
}
