using System;
using System.Collections.Generic;
using System.IO;

using BELTARIA.Agent.Common.Entities;

using BELTARIA.Agent.Service.Infrastructure;
using BELTARIA.Agent.Service.TaskManagement;
using BELTARIA.Agent.Service.Business.Utilities;

namespace BELTARIA.Agent.Service.Business.Channel
{
    /// <summary>
    /// Mails the task result, attached as its result file, to the recipients
    /// </summary>
    class EmailChannel : Channel
    {
        public EmailChannel()
            : base(ChannelType.Email)
        {
        }

        protected override AgentChannelConfig GetAgentChannel()
        {
            return ChannelService.GetAgentChannelByType(ChannelType.Email);
        }

        /// <summary>
        /// A task channel at the Custom level sends to its own destinations; otherwise the
        /// recipients of the agent's email channel are used.
        /// </summary>
        protected override IList<String> GetDestinations(AgentChannelConfig agentChannel, TaskChannelEntity taskChannel)
        {
            if (taskChannel != null && taskChannel.Level == ChannelLevelType.Custom && taskChannel.Destinations.Count > 0)
            {
                return taskChannel.Destinations;
            }
            return ((EmailChannelConfig)agentChannel).Recipients;
        }

        /// <summary>
        /// Attaches the result file of the output folder (written there first when the directory
        /// channel has not done so) and sends it through SMTPService. A mail that is not sent gives
        /// Failed; every attempt is audited as the directory channel does.
        /// </summary>
        protected override DistributionResult DistributeResult(ResultEntity result, IList<String> destinations)
        {
            logger.Debug("Send task result by email");

            Boolean success = false;

            TaskEntity entity = TaskMgr.Instance.GetTaskEntityByID(result.TaskID);
            if (entity == null)
            {
                return new DistributionResult(ChannelType.Email, DistributionStatus.None);
            }

            try
            {
                String file = BELTARIABizUtilities.GetDirOutput() + result.ToFileName();
                if (!File.Exists(file))
                {
                    using (StreamWriter sw = new StreamWriter(file))
                    {
                        sw.Write(result.XmlContent);
                    }
                }

                String subject = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Subject_OutgoingResult), result.Name);
                String body = string.Format(ResourceHelper.Current.FormatResourceString(ServiceResources.Notif_Body_OutgoingResult), result.Name, result.DbName);

                success = SMTPService.SendMail(new List<string>(destinations ?? new List<string>()), subject, body,
                    new List<string>(new String[] { file }), entity.Guid);

                return new DistributionResult(ChannelType.Email, success ? DistributionStatus.Distributed : DistributionStatus.Failed);
            }
            catch (Exception ex)
            {
                logger.Error("Fail to distribute result in email channel", ex);
                return new DistributionResult(ChannelType.Email, DistributionStatus.Failed);
            }
            finally
            {
                String info = string.Format("{0} to distribute result {1}(Result ID= {2}, Task Guid ={3}) via Email channel",
                    success ? "Successful" : "Failed", result.Name,
                    result.ID, entity.ReferredTaskID);
                AuditLogService.Instance.LogSystemOperation(
                        success ? AuditType.Information : AuditType.Error,
                        "DistributeResult", info);
            }
        }
    }
}
