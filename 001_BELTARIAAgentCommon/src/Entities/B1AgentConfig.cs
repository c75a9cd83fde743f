/*
 * Binds configuration entities to named sections in stored configuration files. ConfigEntity finds
 * its file through a prefix and ConfigName and its section through ConfigSectionName, and
 * subclasses move values between their fields and that section in ConfigToObject and
 * ObjectToConfig. Load and Save both fetch the configuration and section afresh before mapping,
 * and both end by resetting the dirty state. GeneralConfig maps the general agent settings,
 * including a nested Notification and Proxy, parsing numbers and flags from section strings and
 * passing the proxy password through the symmetric cryptographer in each direction.
 */
using System;
using BELTARIA.Agent.Common.Configuration;
using BELTARIA.Agent.Common.Utilities.Security;
using BELTARIA.Agent.Common.Entities.ORMapping;
using BELTARIA.Agent.Common.Utilities;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public abstract class ConfigEntity : Entity, ICloneable
    {
        protected const string AGENT_SERVICE_CONFIG_PREFIX = "BELTARIA.Agent.Service.Config";
        protected const string AGENT_CONSOLE_CONFIG_PREFIX = "BELTARIA.Agent.Console.Config";
        protected const string AGENT_CONFIG_CLASS_NAME = "BELTARIAConfiguration";
        protected const char STRING_LIST_SEPARATOR = ';';

        /// <summary>
        /// Both this and section are excluded from serialization, so a deserialized entity holds no
        /// configuration until Load or Save calls Initialize again.
        /// </summary>
        [NonSerialized]
        private BELTARIAConfiguration config;
        [NonSerialized]
        private BELTARIAConfigSection section;

        protected abstract void ConfigToObject();

        protected abstract void ObjectToConfig();

        protected abstract string ConfigName { get; }
        protected abstract string ConfigSectionName { get; }

        /// <summary>
        /// True once more than one hour has passed since this instance was constructed; each Clone
        /// shown builds a new object, so a clone gets a fresh createTime.
        /// </summary>
        [NonPersist]
        internal bool IsExpired
        {
            get
            {
                TimeSpan span = (DateTime.Now - createTime);
                return span.TotalHours > 1;
            }
        }

        protected BELTARIAConfigSection Section
        {
            set { section = value; }
            get { return section; }
        }

        /// <summary>
        /// Initialize must run first, because ObjectToConfig writes through Section and config.save
        /// needs the configuration that Initialize loaded; ClearBeforeSave sits between them as a
        /// hook that does nothing unless overridden.
        /// </summary>
        internal void Save()
        {
            Initialize();
            ClearBeforeSave();
            ObjectToConfig();
            config.save();
            ResetDirty();
        }

        internal void Load()
        {
            Initialize();
            ConfigToObject();
            ResetDirty();
        }

        protected virtual void ClearBeforeSave()
        {
        }

        /// <summary>
        /// Uses the service prefix by default; ConsoleGeneralConfig overrides it to read the
        /// console settings.
        /// </summary>
        protected virtual string ConfigPrefixName
        {
            get { return AGENT_SERVICE_CONFIG_PREFIX; }
        }

        private void Initialize()
        {
            config = ConfigurationManager.getConfiguration(ConfigPrefixName, ConfigName);
            section = config.getBELTARIAConfigSection(AGENT_CONFIG_CLASS_NAME, ConfigSectionName);
        }

        /// <summary>
        /// Set at construction and, not being NonSerialized, kept through serialization, so
        /// IsExpired measures from the original creation.
        /// </summary>
        private DateTime createTime = DateTime.Now;

        public abstract object Clone();
    }

    /// <summary>
    /// Supplemental Configuration
    /// </summary>
    [Serializable]
    public class GeneralConfig : ConfigEntity
    {
        private int fullBackupInterval;
        /// <summary>
        /// These defaults apply until Load replaces them from the section.
        /// </summary>
        private int sumLogfileLimitedMaxSize = 100;
        private string sharedFolder;
        private string language = "en-US";
        private Notification notification = new Notification();
        private Proxy proxy = new Proxy();
        private int rejectedResultMaxSize = 0;

        public int FullBackupInterval
        {
            get { return fullBackupInterval; }
        }

        public int SumLogfileLimitedMaxSize
        {
            get
            {
                return sumLogfileLimitedMaxSize;
            }
        }

        public string Language
        {
            get { return language; }
            set { UpdateProperty<string>("language", value); }
        }

        public string SharedFolder
        {
            get { return sharedFolder; }
            set { UpdateProperty<string>("sharedFolder", value); }
        }

        public Notification Notification
        {
            get { return notification; }
        }

        public Proxy Proxy
        {
            get { return proxy; }
        }

        public int RejectedResultMaxSize
        {
            get { return rejectedResultMaxSize; }
        }

        protected override string ConfigName
        {
            get { return "General"; }
        }

        protected override string ConfigSectionName
        {
            get { return "generalConfig"; }
        }

        protected override void ConfigToObject()
        {
            // Int32.Parse and Boolean.Parse throw when a key is missing or its text is not a
            // number or flag, so Load fails on any such entry instead of falling back to the
            // defaults.
            fullBackupInterval = Int32.Parse(Section["FullBackupInterval"]);
            sumLogfileLimitedMaxSize = Int32.Parse(Section["SumLogfileLimitedMaxSize"]);
            sharedFolder = Section["SharedFolder"];
            language = Section["Language"];
            notification.Enabled = Boolean.Parse(Section["Notification.Enabled"]);
            // Recipients are stored as one semicolon-separated string; for example, "first;
            // second;" becomes the list first, second.
            notification.Recipients = StringUtility.ParseStringList(Section["Notification.Recipients"]);
            proxy.Enabled = Boolean.Parse(Section["Proxy.Enabled"]);
            proxy.Host = Section["Proxy.Host"];
            proxy.Port = Int32.Parse(Section["Proxy.Port"]);
            proxy.UserName = Section["Proxy.User"];
            proxy.Password = Cryptographer.SymmetricCryptographer.Decrypt(Section["Proxy.Password"]);
            rejectedResultMaxSize = Int32.Parse(Section["RejectedResultMaxSize"]);
        }

        protected override void ObjectToConfig()
        {
            // Every loaded field except SumLogfileLimitedMaxSize is written back, so that key
            // keeps the value already in the file.
            Section["FullBackupInterval"] = fullBackupInterval.ToString();
            Section["SharedFolder"] = sharedFolder;
            Section["Language"] = language;
            Section["Notification.Enabled"] = notification.Enabled.ToString();
            // Merging puts a semicolon after each recipient, so first and second are stored as
            // "first;second;".
            Section["Notification.Recipients"] = StringUtility.MergeStringList(notification.Recipients);
            Section["Proxy.Enabled"] = proxy.Enabled.ToString();
            Section["Proxy.Host"] = proxy.Host;
            Section["Proxy.Port"] = proxy.Port.ToString();
            Section["Proxy.User"] = proxy.UserName;
            Section["Proxy.Password"] = Cryptographer.SymmetricCryptographer.Encrypt(proxy.Password);
            Section["RejectedResultMaxSize"] = rejectedResultMaxSize.ToString();
        }

        /// <summary>
        /// Copies the plain fields and clones Notification and Proxy, so edits on the copy don't
        /// reach this instance; config and section are not copied.
        /// </summary>
        public override object Clone()
        {
            GeneralConfig clone = new GeneralConfig();

            clone.fullBackupInterval = fullBackupInterval;
            clone.sumLogfileLimitedMaxSize = sumLogfileLimitedMaxSize;
            clone.rejectedResultMaxSize = rejectedResultMaxSize;
            clone.sharedFolder = sharedFolder;
            clone.language = language;
            clone.notification = (Notification) notification.Clone();
            clone.proxy = (Proxy) proxy.Clone();

            return clone;
        }
    }
}
