/*
 * Keeps at most one channel per ChannelType and fans a task result out to every registered
 * channel. Register creates the channel through CreateChannelByType only when its type is not
 * already in the map. Distribute asks each channel to distribute the result and collects the
 * status each one reports, keyed by its type. GetAgentChannelByType is static and reads the
 * channel configuration fresh on each call, so channels such as SAPChannel can fetch their
 * settings without holding this service.
 */
using System;
using System.Collections.Generic;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Persisting;

namespace BELTARIA.Agent.Service.Business.Channel
{
    /// <summary>
    /// Channel outcomes: SAPChannel reports None when the result's task is not found, Distributed
    /// on a successful upload and Failed otherwise.
    /// </summary>
    public enum DistributionStatus
    {
        Disabled, Distributed, Failed, None
    }

    public class ChannelService
    {
        protected static ILogger logger = LogManager.Logger;

        /// <summary>
        /// Registered channels keyed by type; Register keeps keys unique, and DeregisterAll empties
        /// the map.
        /// </summary>
        private IDictionary<ChannelType, Channel> channelServices;

        public ChannelService()
        {
            this.channelServices = new Dictionary<ChannelType, Channel>();
        }

        /// <summary>
        /// An empty registry yields an empty map. Channels run one after another, in the
        /// dictionary's enumeration order.
        /// </summary>
        public IDictionary<ChannelType, DistributionStatus> Distribute(ResultEntity result)
        {
            logger.Debug("Distribute the given task result through the registered channels");
            IDictionary<ChannelType, DistributionStatus> distributionStatusMap = new Dictionary<ChannelType, DistributionStatus>();
            foreach (Channel channel in this.channelServices.Values)
            {
                DistributionResult distribution = channel.Distribute(result);
                // The key is the type the channel reports, not the registry key, so two channels
                // reporting the same type make Add throw.
                distributionStatusMap.Add(distribution.ChannelType, distribution.Status);
            }

            return distributionStatusMap;
        }

        public void Register(ChannelType type)
        {
            // Registering the same type twice only logs a warning and keeps the existing channel.
            if (this.GetChannelByType(type) != null)
            {
                logger.Warning(string.Format("Channel [{0}] has already register.", type));
                return;
            }

            logger.Debug("Register a channel: " + type);
            Channel channelService = CreateChannelByType(type);

            this.channelServices.Add(type, channelService);
        }

        private void Deregister(ChannelType type)
        {
            logger.Debug("Deregister a channel: " + type);
            this.channelServices.Remove(type);
        }

        public void DeregisterAll()
        {
            logger.Debug("Deregister all channels");
            // The constructor always sets the field, so in practice this only returns early for a
            // partly built instance.
            if (this.channelServices == null)
            {
                return;
            }

            this.channelServices.Clear();
        }

        /// <summary>
        /// The switch maps Directory, Email and SAP to their sections of ChannelConfig. Any other
        /// type, or an exception while loading the configuration, is logged and gives null.
        /// </summary>
        public static AgentChannelConfig GetAgentChannelByType(ChannelType type)
        {
            try
            {
                ConfigProvider<ChannelConfig> provider = new ConfigProvider<ChannelConfig>();
                ChannelConfig config = provider.GetConfig();
                switch (type)
                {
                    case ChannelType.Directory:
                        return config.DirectoryChannel;

                    case ChannelType.Email:
                        return config.EmailChannel;

                    case ChannelType.SAP:
                        return config.SapChannel;

                    default:
                        logger.Warning("Unsupported channel type: " + type);
                        return null;
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Failed to channel configuration agent level", ex);
                return null;
            }
        }

        /// <summary>
        /// Factory for the three supported channel types. An unknown type, or a channel constructor
        /// that throws, is logged and gives null.
        /// </summary>
        private static Channel CreateChannelByType(ChannelType type)
        {
            logger.Debug("Create channel, channel type = " + type);
            try
            {
                switch (type)
                {
                    case ChannelType.Directory:
                        return new DirectoryChannel();

                    case ChannelType.Email:
                        return new EmailChannel();

                    case ChannelType.SAP:
                        return new SAPChannel();

                    default:
                        logger.Warning("Unsupported channel type: " + type);
                        return null;
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Faile to channel configuration agent level", ex);
                return null;
            }
        }

        /// <summary>
        /// Gives null when the type has no entry, so Register can test for an existing registration
        /// without catching KeyNotFoundException.
        /// </summary>
        private Channel GetChannelByType(ChannelType type)
        {
            if (!this.channelServices.ContainsKey(type))
            {
                return null;
            }

            return this.channelServices[type];
        }
    }
}
