/*
 * Holds the mail channel's settings (server, port, credentials, sender address, recipient list and
 * attachment limit), each written through UpdateProperty. Clone returns a copy with its own
 * recipient list.
 */
using System;
using System.Collections.Generic;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class EmailChannelConfig : AgentChannelConfig
    {
        private string smtpServer;
        private int smtpPort;
        private string smtpUserName;
        /// <summary>
        /// Holds the password in plain text; ChannelConfig encrypts it only when writing to the
        /// section.
        /// </summary>
        private string smtpPassword;
        private string agentEmail;
        /// <summary>
        /// Starts as an empty list, so reading Recipients on a new instance yields no entries
        /// rather than null.
        /// </summary>
        private List<string> recipients = new List<string>();
        private int maxAttachmentSize;

        public string SmtpServer
        {
            get { return smtpServer; }
            set { UpdateProperty<string>("smtpServer", value); }
        }

        public int SmtpPort
        {
            get { return smtpPort; }
            set { UpdateProperty<int>("smtpPort", value); }
        }

        public string SmtpUserName
        {
            get { return smtpUserName; }
            set { UpdateProperty<string>("smtpUserName", value); }
        }

        public string SmtpPassword
        {
            get { return smtpPassword; }
            set { UpdateProperty<string>("smtpPassword", value); }
        }

        public string AgentEmail
        {
            get { return agentEmail; }
            set { UpdateProperty<string>("agentEmail", value); }
        }

        public IList<string> Recipients
        {
            get { return recipients; }
            set { UpdateProperty<string>("recipients", value); }
        }

        public int MaxAttachmentSize
        {
            get { return maxAttachmentSize; }
            set { UpdateProperty<int>("maxAttachmentSize", value); }
        }
        #region implement ICloneable

        /// <summary>
        /// Fields are copied directly. The recipient list becomes a new List holding the same
        /// strings, so adding or removing recipients on the copy leaves the original unchanged, and
        /// a null list stays null.
        /// </summary>
        public override object Clone()
        {
            EmailChannelConfig channel = new EmailChannelConfig();
            channel.enabled = this.enabled;
            channel.smtpServer = this.smtpServer;
            channel.smtpPort = this.smtpPort;
            channel.smtpUserName = this.smtpUserName;
            channel.smtpPassword = this.smtpPassword;
            channel.agentEmail = this.agentEmail;
            if (this.recipients == null)
            {
                channel.recipients = null;
            }
            else
            {
                channel.recipients = new List<string>();
                channel.recipients.AddRange(this.recipients);
            }

            channel.maxAttachmentSize = this.maxAttachmentSize;
            return channel;
        }

        #endregion
    }
}
