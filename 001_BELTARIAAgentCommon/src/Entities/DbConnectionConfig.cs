/*
 * Holds the local database connection settings and maps them to and from the "dbConnection"
 * section of the "System" configuration, under the "BELTARIA.Agent.Common" prefix. ConfigToObject
 * fills the private fields from the section and decrypts the password. ObjectToConfig writes back
 * only the properties the base class reports as changed, and encrypts the password again. The
 * provider name is not stored; it is derived from the server type each time it is read.
 */
using System;

using BELTARIA.Agent.Common.Utilities.Security;

namespace BELTARIA.Agent.Common.Entities
{
    /// <summary>
    /// Local database connection configuration.
    /// </summary>
    [Serializable()]
    public class DbConnectionConfig : ConfigEntity
    {
        #region properties

        /// <summary>
        /// Database type
        /// </summary>
        public DbServerType Type
        {
            get { return this.type; }
            set
            {
                UpdateProperty("type", value);
            }
        }

        public string ProviderType
        {
            // Computed on every read from the current type, so it has no setter and no backing
            // field.
            get { return this.ParseProviderType(this.type); }
        }

        /// <summary>
        /// Server instance
        /// </summary>
        public string Server
        {
            get { return this.server; }
            set
            {
                UpdateProperty("server", value);
            }
        }

        /// <summary>
        /// Connection user name
        /// </summary>
        public string UserName
        {
            get { return this.userName; }
            set
            {
                UpdateProperty("userName", value);
            }
        }

        /// <summary>
        /// Connection password
        /// </summary>
        public string Password
        {
            get { return this.password; }
            set
            {
                UpdateProperty("password", value);
            }
        }

        #endregion

        #region member variables
        /// <summary>
        /// Database type
        /// </summary>
        private DbServerType type;

        /// <summary>
        /// Server information
        /// </summary>
        private string server;

        /// <summary>
        /// User name
        /// </summary>
        private string userName;

        /// <summary>
        /// Password
        /// </summary>
        private string password;

        #endregion

        #region helper methods

        /// <summary>
        ///  Determine ProviderType identity according to ServerType.
        /// </summary>
        /// <param name="serverType">ServerType.</param>
        /// <returns>ProviderType identity.</returns>
        private string ParseProviderType(DbServerType serverType)
        {
            switch (serverType)
            {
                // Only MSSQL maps to a provider invariant name. Every other DbServerType value
                // yields the literal "No provider".
                case DbServerType.MSSQL:
                    return "System.Data.SqlClient";
                default:
                    return "No provider";
            }
        }

        #endregion
        #region override methods
        protected override string ConfigName
        {
            get { return "System"; }
        }

        protected override string ConfigSectionName
        {
            get { return "dbConnection"; }
        }

        protected override string ConfigPrefixName
        {
            get { return "BELTARIA.Agent.Common"; }
        }

        protected override void ConfigToObject()
        {
            // Enum.Parse here is case-sensitive. It throws if the DbType key is missing or names
            // no DbServerType member, so a bad entry fails the whole load.
            this.type = (DbServerType)Enum.Parse(typeof(DbServerType), Section["DbType"]);

            this.server = Section["Server"];

            // The section key is "User ID", the connection-string keyword, not the property name.
            this.userName = Section["User ID"];

            // The section holds only ciphertext. The plain password exists only in the field after
            // loading, and ObjectToConfig encrypts it again before writing.
            this.password = Cryptographer.SymmetricCryptographer.Decrypt(Section["Password"]);
        }

        protected override void ObjectToConfig()
        {
            // Each block writes only when the named property changed, so untouched keys keep the
            // text already in the section.
            if (IsPropertyChanged("Type"))
            {
                Section["DbType"] = this.type.ToString();
            }

            if (IsPropertyChanged("ProviderType"))
            {
                Section["ProviderType"] = this.ParseProviderType(this.type);
            }

            if (IsPropertyChanged("Server"))
            {
                Section["Server"] = this.server;
            }

            if (IsPropertyChanged("UserName"))
            {
                Section["User ID"] = this.userName;
            }

            if (IsPropertyChanged("Password"))
            {
                Section["Password"] = Cryptographer.SymmetricCryptographer.Encrypt(this.password);
            }
        }

        /// <summary>
        /// Copies the four fields directly, bypassing UpdateProperty, so the clone carries the same
        /// values, including the decrypted password.
        /// </summary>
        public override object Clone()
        {
            DbConnectionConfig result = new DbConnectionConfig();
            result.type = this.type;
            result.server = this.server;
            result.userName = this.userName;
            result.password = this.password;

            return result;
        }


        #endregion

    }
}
