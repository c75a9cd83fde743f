/*
 * Holds proxy settings: an enabled flag, host, port, user name and password, each set through
 * UpdateProperty with its field name. GeneralConfig fills it from its configuration section and
 * writes it back there, decrypting and encrypting the password along the way.
 */
using System;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Proxy in supplemental config
    /// </summary>
    [Serializable]
    public class Proxy : Entity, ICloneable
    {
        private bool enabled;
        private string host;
        private int port;
        private string userName;
        private string password;

        public bool Enabled
        {
            get { return enabled; }
            set { UpdateProperty<bool>("enabled", value); }
        }

        public string Host
        {
            get { return host; }
            set { UpdateProperty<string>("host", value); }
        }

        public int Port
        {
            get { return port; }
            set { UpdateProperty<int>("port", value); }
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

        /// <summary>
        /// A field-by-field copy is complete here, since every field is a value type or an
        /// immutable string.
        /// </summary>
        public object Clone()
        {
            Proxy clone = new Proxy();

            clone.enabled = this.enabled;
            clone.host = this.host;
            clone.port = this.port;
            clone.userName = this.userName;
            clone.password = this.password;

            return clone;
        }
    }
}
