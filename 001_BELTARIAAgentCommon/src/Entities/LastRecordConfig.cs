/*
 * Keeps the agent's last and current logon user and time, plus the last result upload status and
 * time, loaded from and saved to a configuration section through the ConfigEntity base. Setting
 * the current user or time first shifts the old current value into the matching last value, so
 * after each logon the pair holds that logon and the one before. ConfigToObject parses the stored
 * strings back into fields. ObjectToConfig writes the last-logon pair every time but writes the
 * other four values only when they are reported as changed.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// the last record configuration.
    /// </summary>
    [Serializable]
    public class LastRecordConfig : ConfigEntity
    {
        private string lastLogonUserName;
        private DateTime lastLogonTime = DateTime.Now;
        private string currentLogonUserName;
        private DateTime currentLogonTime = DateTime.Now;
        private ResultUploadStatus uploadResultStatus;
        private DateTime lastUploadResultTime = DateTime.Now;

        #region Properties
        /// <summary>
        /// the last logon user name.
        /// </summary>
        public string LastLogonUserName
        {
            get { return lastLogonUserName; }
            // The setter is private, so these last-logon values change only through the
            // current-logon setters below.
            private set { UpdateProperty<string>("lastLogonUserName", value); }
        }

        /// <summary>
        /// the last logon time
        /// </summary>
        public DateTime LastLogonTime
        {
            get { return lastLogonTime; }
            private set { UpdateProperty<DateTime>("lastLogonTime", value); }
        }

        /// <summary>
        /// the current logon user name.
        /// </summary>
        public string CurrentLogonUserName
        {
            get { return currentLogonUserName; }
            set
            {
                // The copy must come before UpdateProperty replaces the current value: if the
                // current user is A and B logs on, LastLogonUserName becomes A and
                // CurrentLogonUserName becomes B.
                LastLogonUserName = currentLogonUserName; //fire the update lastLogonUserName event
                UpdateProperty<string>("currentLogonUserName", value);
            }
        }

        /// <summary>
        /// the current logon time
        /// </summary>
        public DateTime CurrentLogonTime
        {
            get { return currentLogonTime; }
            set
            {
                LastLogonTime = currentLogonTime; //fire the update last logon time event
                UpdateProperty<DateTime>("currentLogonTime", value);
            }
        }

        /// <summary>
        /// the last upload result status
        /// </summary>
        public ResultUploadStatus UploadResultStatus
        {
            get { return uploadResultStatus; }
            set { UpdateProperty<ResultUploadStatus>("uploadResultStatus", value); }
        }

        /// <summary>
        /// the last result upload time
        /// </summary>
        public DateTime LastUploadResultTime
        {
            get { return lastUploadResultTime; }
            set { UpdateProperty<DateTime>("lastUploadResultTime", value); }
        }

        protected override string ConfigName
        {
            get { return "Record"; }
        }

        protected override string ConfigSectionName
        {
            get { return "lastRecord"; }
        }


        protected override string ConfigPrefixName
        {
            get { return "BELTARIA.Agent.Service"; }
        }

        protected override void ConfigToObject()
        {
            lastLogonUserName = Section["LastLogonUserName"];
            // A stored value that is not a valid date or enum name makes DateTime.Parse or
            // Enum.Parse throw, and Enum.Parse here matches names case-sensitively.
            lastLogonTime = DateTime.Parse(Section["LastLogonTime"]);
            currentLogonUserName = Section["CurrentLogonUserName"];
            currentLogonTime = DateTime.Parse(Section["CurrentLogonTime"]);
            uploadResultStatus = (ResultUploadStatus)Enum.Parse(typeof(ResultUploadStatus), Section["UploadResultStatus"]);
            lastUploadResultTime = DateTime.Parse(Section["LastUploadResultTime"]);
        }

        protected override void ObjectToConfig()
        {
            Section["LastLogonUserName"] = lastLogonUserName;
            // Times are saved to whole seconds in 24-hour form, so a time of 14:05:07.250 comes
            // back from ConfigToObject as 14:05:07.
            Section["LastLogonTime"] = lastLogonTime.ToString("yyyy-MM-dd HH:mm:ss");

            // Unchanged values are left as they are in the section rather than rewritten.
            if (IsPropertyChanged("CurrentLogonUserName"))
            {
                Section["CurrentLogonUserName"] = currentLogonUserName;
            }

            if (IsPropertyChanged("CurrentLogonTime"))
            {
                Section["CurrentLogonTime"] = currentLogonTime.ToString("yyyy-MM-dd HH:mm:ss");
            }

            if (IsPropertyChanged("UploadResultStatus"))
            {
                Section["UploadResultStatus"] = uploadResultStatus.ToString(); ;
            }

            if (IsPropertyChanged("LastUploadResultTime"))
            {
                Section["LastUploadResultTime"] = lastUploadResultTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override object Clone()
        {
            // Fields are copied directly, bypassing the setters, so the clone does not shift
            // current values into last ones or go through UpdateProperty.
            LastRecordConfig obj = new LastRecordConfig();
            obj.lastLogonUserName = this.lastLogonUserName;
            obj.lastLogonTime = this.lastLogonTime;
            obj.currentLogonUserName = this.currentLogonUserName;
            obj.currentLogonTime = this.currentLogonTime;
            obj.uploadResultStatus = this.uploadResultStatus;
            obj.lastUploadResultTime = this.lastUploadResultTime;
            return obj;
        }


        #endregion
    }

}
