/*
 * Holds the vendor channel's account number, user name, password and backend address. URL falls
 * back to a built-in address list when no address is set, and Clone copies the stored fields.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    [Serializable]
    public class SAPChannelConfig : AgentChannelConfig
    {
        private string s_Number;
        private string userName;
        private string password;
        private string[] urls = new string[] { "https://websmpbsp.sap-ag.de/sap/support/soap/rspws" };
        private string url = null;

        public string S_Number
        {
            get { return s_Number; }
            set { UpdateProperty<string>("s_Number", value); }
        }

        public string UserName
        {
            get { return userName; }
            set { UpdateProperty<string>("userName", value); }
        }

        public string Password
        {
            get { return password; }
            set { UpdateProperty<string>("password", value); }
        }

        public string URL
        {
            get
            {
                if (url == null || url.Length == 0)
                {
                    // The index is the current millisecond modulo the list length, spreading picks
                    // over the entries; with one entry it is always 0.
                    return urls[DateTime.Now.Millisecond % urls.Length];
                }
                return url;
            }
            // Stored directly rather than through UpdateProperty, unlike the other properties.
            set { url = value; }
        }
        #region implement ICloneable

        public override object Clone()
        {
            SAPChannelConfig channel = new SAPChannelConfig();
            channel.enabled = this.enabled;
            channel.s_Number = this.s_Number;
            channel.userName = this.userName;
            channel.password = this.password;
            // Copies the raw url field, so a copy without an explicit address still falls back
            // through the getter.
            channel.url = this.url;

            return channel;
        }
        #endregion
    }
}
