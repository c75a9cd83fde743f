/*
 * Loads and saves the agent's channel settings. ConfigToObject reads keys under three prefixes
 * from the channelConfig section into three channel objects, and ObjectToConfig writes changed
 * values back. The constructor creates the three channel objects, so they exist before any load.
 * Passwords pass through SymmetricCryptographer in both directions, so the section holds the
 * encrypted form while the objects hold plain text. Clone builds a separate ChannelConfig from
 * clones of each channel.
 */
using System;

using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class ChannelConfig : ConfigEntity
    {
        private DirectoryChannelConfig directoryChannel;
        private EmailChannelConfig emailChannel;
        private SAPChannelConfig sapChannel;

        public DirectoryChannelConfig DirectoryChannel
        {
            get { return directoryChannel; }
        }

        public EmailChannelConfig EmailChannel
        {
            get { return emailChannel; }
        }

        public SAPChannelConfig SapChannel
        {
            get { return sapChannel; }
        }

        public ChannelConfig()
        {
            directoryChannel = new DirectoryChannelConfig();
            emailChannel = new EmailChannelConfig();
            sapChannel = new SAPChannelConfig();
        }

	#region configuration implementation

        protected override string ConfigName
        {
            get { return "Channels"; }
        }

        protected override string ConfigSectionName
        {
            get { return "channelConfig"; }
        }

        /// <summary>
        /// Reads every channel value from Section in a fixed order. A value that bool.Parse or
        /// int.Parse rejects throws and stops the load, and the channels already read keep their
        /// new values.
        /// </summary>
        protected override void ConfigToObject()
        {
            directoryChannel.Enabled = bool.Parse(Section["Directory.Enabled"]);
            directoryChannel.OutputPath = Section["Directory.OutputPath"];
            directoryChannel.MaximumSize = int.Parse(Section["Directory.MaximumSize"]);
            directoryChannel.MinimumSize = int.Parse(Section["Directory.MinimumSize"]);
            directoryChannel.PercentToFree = int.Parse(Section["Directory.PercentToFree"]);

            emailChannel.Enabled = bool.Parse(Section["Email.Enabled"]);
            emailChannel.SmtpServer = Section["Email.Server"];
            emailChannel.SmtpPort = int.Parse(Section["Email.Port"]);
            emailChannel.SmtpUserName = Section["Email.UserName"];
            // The section stores the password encrypted and the object keeps the decrypted text;
            // ObjectToConfig encrypts it again on write.
            emailChannel.SmtpPassword = Utilities.Security.Cryptographer.SymmetricCryptographer.Decrypt(Section["Email.Password"]);
            emailChannel.AgentEmail = Section["Email.Agent"];
            // Recipients is stored as one string and split into a list here; ObjectToConfig joins
            // it again with MergeStringList.
            emailChannel.Recipients = StringUtility.ParseStringList(Section["Email.Recipients"]);
            emailChannel.MaxAttachmentSize = int.Parse(Section["Email.MaxAttachmentSize"]);

            sapChannel.Enabled = bool.Parse(Section["SAP.Enabled"]);
            sapChannel.S_Number = Section["SAP.S_Number"];
            sapChannel.Password = Utilities.Security.Cryptographer.SymmetricCryptographer.Decrypt(Section["SAP.Password"]);
            // Optional: without the key the built-in backend address is used.
            sapChannel.URL = Section["SAP.URL"];
            // The finally block runs whether or not reading the user name throws, so a null or
            // empty name is replaced by S_Number before any exception leaves the method. Example:
            // an empty stored UserName with S_Number "S123" gives UserName "S123".
            try
            {
                sapChannel.UserName = Section["SAP.UserName"];
            }
            finally
            {
                if (sapChannel.UserName == null || sapChannel.UserName.Length == 0)
                {
                    sapChannel.UserName = sapChannel.S_Number;
                }
            }
        }

        /// <summary>
        /// Writes back only changed properties of channels that are new or dirty. The vendor
        /// UserName has no write-back here, so an empty stored name keeps following S_Number.
        /// </summary>
        protected override void ObjectToConfig()
        {
            if (directoryChannel.IsNew || directoryChannel.IsDirty)
            {
                if (directoryChannel.IsPropertyChanged("Enabled"))
                {
                    // bool.ToString writes "True" or "False", which bool.Parse in ConfigToObject
                    // reads back.
                    Section["Directory.Enabled"] = directoryChannel.Enabled.ToString();
                }
                if (directoryChannel.IsPropertyChanged("OutputPath"))
                {
                    Section["Directory.OutputPath"] = directoryChannel.OutputPath;
                }
                if (directoryChannel.IsPropertyChanged("MaximumSize"))
                {
                    Section["Directory.MaximumSize"] = directoryChannel.MaximumSize.ToString();
                }
                if (directoryChannel.IsPropertyChanged("MinimumSize"))
                {
                    Section["Directory.MinimumSize"] = directoryChannel.MinimumSize.ToString();
                }
                if (directoryChannel.IsPropertyChanged("PercentToFree"))
                {
                    Section["Directory.PercentToFree"] = directoryChannel.PercentToFree.ToString();
                }
            }
            if (emailChannel.IsNew || emailChannel.IsDirty)
            {
                if (emailChannel.IsPropertyChanged("Enabled"))
                {
                    Section["Email.Enabled"] = emailChannel.Enabled.ToString();
                }
                if (emailChannel.IsPropertyChanged("SmtpServer"))
                {
                    Section["Email.Server"] = emailChannel.SmtpServer;
                }
                if (emailChannel.IsPropertyChanged("SmtpPort"))
                {
                    Section["Email.Port"] = emailChannel.SmtpPort.ToString();
                }
                if (emailChannel.IsPropertyChanged("SmtpUserName"))
                {
                    Section["Email.UserName"] = emailChannel.SmtpUserName;
                }
                if (emailChannel.IsPropertyChanged("SmtpPassword"))
                {
                    // Encrypted before storing, matching the Decrypt call in ConfigToObject, so
                    // the section receives only the encrypted form.
                    Section["Email.Password"] = Utilities.Security.Cryptographer.SymmetricCryptographer.Encrypt(emailChannel.SmtpPassword);
                }
                if (emailChannel.IsPropertyChanged("AgentEmail"))
                {
                    Section["Email.Agent"] = emailChannel.AgentEmail;
                }
                if (emailChannel.IsPropertyChanged("Recipients"))
                {
                    Section["Email.Recipients"] = StringUtility.MergeStringList(emailChannel.Recipients);
                }
                if (emailChannel.IsPropertyChanged("MaxAttachmentSize"))
                {
                    Section["Email.MaxAttachmentSize"] = emailChannel.MaxAttachmentSize.ToString();
                }
            }
            // URL is loaded but not saved here, so changing it in memory leaves the section
            // unchanged.
            if (sapChannel.IsNew || sapChannel.IsDirty)
            {
                if (sapChannel.IsPropertyChanged("Enabled"))
                {
                    Section["SAP.Enabled"] = sapChannel.Enabled.ToString();
                }
                if (sapChannel.IsPropertyChanged("S_Number"))
                {
                    Section["SAP.S_Number"] = sapChannel.S_Number;
                }
                if (sapChannel.IsPropertyChanged("Password"))
                {
                    Section["SAP.Password"] = Utilities.Security.Cryptographer.SymmetricCryptographer.Encrypt(sapChannel.Password);
                }
            }
        }
        #endregion

        #region implement ICloneable

        /// <summary>
        /// Each channel field is replaced with that channel's own Clone, which discards the
        /// constructor's fresh channels. If a channel's Clone returned another type, the as cast
        /// would leave that field null.
        /// </summary>
        public override object Clone()
        {
            ChannelConfig channelConfig = new ChannelConfig();
            channelConfig.directoryChannel = this.directoryChannel.Clone() as DirectoryChannelConfig;
            channelConfig.emailChannel = this.emailChannel.Clone() as EmailChannelConfig;
            channelConfig.sapChannel = this.sapChannel.Clone() as SAPChannelConfig;

            return channelConfig;
        }

        #endregion
    }
}
