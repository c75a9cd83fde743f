/*
 * Builds database connection strings and exposes database settings read from the "dbConnection"
 * section of the configuration, or from a section assigned in memory. GetConnectionString joins
 * the server, user, decrypted password and extra options from GetParitialString with a database
 * name chosen by GetDbName, then ProcessConnectionString forces pooling off when PoolingEnabled is
 * false. Every setting is read through DbConfigurationSection on each access, so assigning that
 * property redirects all later reads. A shared instance is reachable through Instance.
 */
using System;
using System.Text;
using BELTARIA.Agent.Common.Configuration;
using static BELTARIA.Agent.Common.Utilities.Security.Cryptographer;
using System.Text.RegularExpressions;

namespace BELTARIA.Agent.Common.DataAccessing
{
    public class DbConnectionHelper
    {
        /// <summary>
        /// 得到缺省数据库的连接串。
        /// </summary>
        /// <returns></returns>
        public string GetConnectionString()
        {
            // Passing null makes GetDbName fall back to the configured "Database" value.
            return ProcessConnectionString(GetParitialString() + "Database=" + GetDbName(null) + ";");
        }

        /// <summary>
        /// 得到指定数据库名的数据库连接串。
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public string GetConnectionString(string dbName)
        {
            return ProcessConnectionString(GetParitialString() + "Database=" + GetDbName(dbName) + ";");
        }

        /// <summary>
        /// 得到数据名。如果非空，返回dbName,否则返回配置中的缺省名。
        /// </summary>
        /// <param name="dbName"></param>
        /// <returns></returns>
        public string GetDbName(string dbName)
        {
            // Both null and an empty string select the configured default name.
            if (string.IsNullOrEmpty(dbName))
            {
                return this.DbConfigurationSection["Database"];
            }
            else
            {
                return dbName;
            }
        }

        /// <summary>
        /// Produces "Server=...;User ID=...;Password=...;" followed by Others exactly as
        /// configured, with no separator added after it; the callers append "Database=...;"
        /// directly behind it.
        /// </summary>
        private string GetParitialString()
        {
            BELTARIAConfigSection dbSection = this.DbConfigurationSection;
            StringBuilder sb = new StringBuilder();

            sb.Append("Server=").Append(dbSection["Server"]).Append(";");

            sb.Append("User ID=").Append(dbSection["User ID"]).Append(";");

            // The stored password is encrypted and is decrypted again each time a string is built.
            string pass = SymmetricCryptographer.Decrypt(dbSection["Password"]);

            sb.Append("Password=").Append(pass).Append(";");

            sb.Append(dbSection["Others"]);

            return sb.ToString();
        }

        /// <summary>
        /// 处理连接字符串，判断是否允许连接池进行连接。如果不允许，则将连接串中的 pooling=true|false 去掉，追加未pooling=False;后输出。
        /// </summary>
        /// <param name="connectionString"></param>
        /// <returns></returns>
        private string ProcessConnectionString(string connectionString)
        {
            // With pooling allowed, which is the default, the string is returned unchanged.
            if (PoolingEnabled) return connectionString;
            // Matches "Pooling" or "pooling", then "=" with optional spaces, then True, true,
            // False or false; other casings such as "POOLING" are not matched.
            Regex regex = new Regex("(?:[Pp]ooling)\\s*=\\s*((?:[Ff]alse)|(?:[Tt]rue))");
            Match match = regex.Match(connectionString);
            if (match.Success)
            {
                // Replace removes every match, while Match only checks that one exists. Example:
                // "...;Pooling=true;Database=x;" becomes "...;;Database=x;" and then
                // "...;;Database=x;;Pooling=False;".
                connectionString = regex.Replace(connectionString, "");
            }
            return connectionString + ";Pooling=False;";
        }

        //得到数据库。
        #region 属性 DbConfigurationSection
        /// <summary>
        /// 得到数据库配置节。
        /// </summary>
        internal BELTARIAConfigSection DbConfigurationSection
        {
            get
            {
                //如果内存中有该配置，返回。
                if (this.memoryConfigurationSection != null) return this.memoryConfigurationSection;

                BELTARIAConfiguration instanceConfiguration = ConfigurationManager.getConfiguration("BELTARIA.Agent.Common", "System");

                return instanceConfiguration.getBELTARIAConfigSection("BELTARIAConfiguration", "dbConnection");
            }
            set
            {
                // Assigning null returns all later reads to the configuration lookup.
                memoryConfigurationSection = value;
            }
        }


        private BELTARIAConfigSection memoryConfigurationSection;
        #endregion

        #region singleton
        private static DbConnectionHelper instance;
        public static DbConnectionHelper Instance
        {
            get
            {
                // Created lazily on first read, with no locking; the setter can replace the shared
                // instance.
                if (instance == null)
                {
                    instance = new DbConnectionHelper();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }


        #endregion

        #region 属性：数据库类型。
        /// <summary>
        /// 数据库类型。典型有 MSSQL, JET(access), MYSQL
        /// </summary>
        public string DbType
        {
            get
            {
                return this.DbConfigurationSection["DbType"];
            }
        }
        #endregion

        #region 属性：CommandTimeout
        public int CommandTimeout
        {
            get
            {
                // 30 is returned when the key is missing or its value does not parse as an
                // integer.
                int timeout = 30;
                string to = DbConfigurationSection["CommandTimeout"];
                if (to == null) return timeout;
                try
                {
                    // A parse failure is swallowed by the empty catch, leaving the default of 30.
                    timeout = int.Parse(this.DbConfigurationSection["CommandTimeout"]);

                }
                catch { }

                return timeout;
            }
        }
        #endregion

        #region 属性：程序集
        public string ProviderType
        {
            get
            {
                return this.DbConfigurationSection["ProviderType"];
            }
        }
        #endregion

        #region 属性：PoolingEnabled
        /// <summary>
        /// 是否允许连接池来建立数据库的连接。
        /// </summary>
        internal bool PoolingEnabled
        {
            // Only ProcessConnectionString reads this flag, and being internal it can only be
            // changed from within this assembly.
            get { return poolingEnabled; }
            set { poolingEnabled = value; }
        }
        /// <summary>
        /// 是否允许连接池 
        /// </summary>
        private bool poolingEnabled = true;

        #endregion

    }
}
