/*
 * Sends notification mail through the agent's email channel. The five-argument SendMail does the
 * work, and the shorter overloads pass null for attachments and task id and drop its boolean
 * result. It reads the channel settings and refuses to send without recipients or SMTP settings.
 * Otherwise it fills a new SmtpClient, lets MailThresholdProxy trim the attachment list, and
 * sends. An instance can hold a TxContext, but the mail methods are static and cannot use it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELTARIA.Agent.Common.Utilities.Communication;
using BELTARIA.Agent.Service.Business.Utilities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Service.Business.Channel;
using BELTARIA.Agent.Service.Business.Threshold;

namespace BELTARIA.Agent.Service.Infrastructure
{
    public class SMTPService : ITransaction
    {
        private TxContext txContext;

        public static SmtpClient GetSmtpClient()
        {
            SmtpClient exSmtpClient = new SmtpClient();
            return exSmtpClient;
        }

        public SMTPService(TxContext tx)
        {
            this.txContext = tx;
        }

        public SMTPService()
        {
        }

        public static void SendMail(IList<string> recipients, string subject, string body)
        {
            SendMail(recipients, subject, body, null, null);
        }

        public static void SendMail(IList<string> recipients, string subject, string body, IList<string> attachments)
        {
            SendMail(recipients, subject, body, attachments, null);
        }

        public static bool SendMail(IList<string> recipients, string subject, string body, IList<string> attachments, string taskGuid)
        {
            LogManager.Logger.Info("Sending email...");
            // The channel returned for the Email type is cast to EmailChannelConfig, and its
            // sender, server, port and credentials feed the later Set calls.
            EmailChannelConfig emailChConfig = (EmailChannelConfig)ChannelService.GetAgentChannelByType(ChannelType.Email);

            //validate recipients
            if (recipients == null || recipients.Count < 1)
            {
                LogManager.Logger.Warning("Empty email recipients, cannot send the email.");
                // Returning false sends nothing, but the void overloads discard this result, so
                // their callers see the skip only in the warning log.
                return false;
            }

            // Check For Email Configuration Properly Config
            if (emailChConfig.AgentEmail == string.Empty || emailChConfig.SmtpServer == string.Empty || emailChConfig.SmtpPort == 0)
            {
                // Only exact empty strings and a zero port are rejected here, and any other values
                // go to the client as they are.
                LogManager.Logger.Warning("Cannot send the email, empty Agent Email/SMTP Server/SMTP port.");
                return false;
            } 

            // create a SmtpClient object
            SmtpClient exSmtpClient = GetSmtpClient();

            //add list of recipients to email
            foreach (String recipient in recipients)
            {
                exSmtpClient.AddTo(recipient);
            }
            
            //set email from
            exSmtpClient.SetFrom(emailChConfig.AgentEmail);

            //set smtp connection
            exSmtpClient.SetConnection(emailChConfig.SmtpServer, emailChConfig.SmtpPort);

            //set credential
            exSmtpClient.SetCredentials(emailChConfig.SmtpUserName, emailChConfig.SmtpPassword);

            //set email subject
            exSmtpClient.SetSubject(subject);

            // Check For Max Attachment Size And If it's too big than produce one 
            if (attachments != null)
            {
                // Original Size
                long originalSize = 0;
                long afterThresholdSize = 0;

                // The count is taken before the proxy runs because the proxy gets the list by ref
                // and may replace or shorten it; counts, not byte sizes, are compared afterwards.
                originalSize = attachments.Count;

                MailThresholdProxy proxy = new MailThresholdProxy(recipients, ref attachments, taskGuid);
                proxy.Trigger();

                afterThresholdSize = attachments.Count;

                // With three attachments in and one left after the proxy, 3 != 1, so the body gets
                // the notice with the configured maximum attachment size; an unchanged count adds
                // nothing.
                if (originalSize != afterThresholdSize)
                {
                    long channelConfigAttachmentSize = BELTARIABizUtilities.GetChannelConfig().EmailChannel.MaxAttachmentSize;
                    body += String.Format(ServiceResources.Notif_Text_AttachSizeExceeded, channelConfigAttachmentSize);
                }

                // This reads the list as the proxy left it, so only the remaining files are
                // attached, and the body is set afterwards so any notice is included.
                foreach (string attachment in attachments)
                {
                    exSmtpClient.AddAttachment(attachment);
                }
            }
            
            //set email body
            exSmtpClient.SetBody(body);

            //send email
            exSmtpClient.Send();

            // If Send throws, the exception propagates and this log and the true result are
            // skipped.
            LogManager.Logger.Info("Finished sending email.");
            return true;
        }

        public void commit(object source)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void rollback(object source)
        {
            throw new Exception("The method or operation is not implemented.");
        }


    }
}
