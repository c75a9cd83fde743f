/*
 * Provides SQL Server access on top of DataAccesser. Static helpers switch a database between
 * single- and multi-user mode, test credentials, and list sessions from sysprocesses. Instance
 * overrides do four things: collect server info messages, kill this program's own sessions and
 * clear pools, ping the database, and turn failed-login SQL errors into
 * InvalidConnectionException. Pooling and connection strings come from the shared
 * DbConnectionHelper.Instance. The infoMessage text is built up by the InfoMessage handler,
 * emptied by ClearMessage and copied into a result by AttachMessage.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;

namespace BELTARIA.Agent.Common.DataAccessing
{
    public class SqlDataAccesser : DataAccesser
    {
        #region Property
        /// <summary>
        /// 是否启用连接池
        /// </summary>
        public static bool PoolingEnabled
        {
            // The flag lives on the DbConnectionHelper singleton, so setting it affects every
            // accessor in the process, not just this class.
            get { return DbConnectionHelper.Instance.PoolingEnabled; }
            set { DbConnectionHelper.Instance.PoolingEnabled = value; }
        }

        #endregion

        #region constructor
        public SqlDataAccesser()
            : base()
        {
        }

        public SqlDataAccesser(string dbName)
            : base(dbName)
        {
        }
        #endregion

        #region static method

        public static void SetSingleUserMode(string dbName)
        {
            using (DataAccesser dataAccesser = new SqlDataAccesser())
            {
                // The accessor is built with the parameterless constructor, so the statement runs
                // against whatever database the base class picks by default. The name is
                // bracket-quoted after escaping: "a]b" becomes "[a]]b]".
                dataAccesser.ExecuteNonQueryScript(string.Format("ALTER DATABASE [{0}] SET SINGLE_USER", EscapeIdentifier(dbName)), null);
            }
        }

        public static void SetMultipleUserMode(string dbName)
        {
            using (DataAccesser dataAccesser = new SqlDataAccesser())
            {
                dataAccesser.ExecuteScript(string.Format("ALTER DATABASE [{0}] SET MULTI_USER", EscapeIdentifier(dbName)), null);
            }
        }

        /// <summary>
        /// 测试指定的连接参数是否可用于成功连接数据库
        /// </summary>
        /// <param name="server">数据库所在主机，可以是本地数据库，也可以使远程数据库(当远程数据库时，需要提供主机名与对应IP映射信息)</param>
        /// <param name="userName">连接所需的用户名</param>
        /// <param name="password">连接所需的密码</param>
        /// <returns>是否可用于成功连接数据库</returns>
        public static bool TestConnection(string server, string userName, string password)
        {
            // The database is the helper's default, taken from GetDbName(null). The template sets
            // Pooling=False, so the test connection is not kept in or served from a pool.
            string testConnString = string.Format(TestConnectionStringTemplate, server, userName, password, DbConnectionHelper.Instance.GetDbName(null));
            return TestConnection(testConnString);
        }

        private static string EscapeIdentifier(string name)
        {
            // Each "]" is doubled so the name stays inside the [ ] quoting in ALTER DATABASE.
            return name == null ? null : name.Replace("]", "]]");
        }

        private static string EscapeLiteral(string text)
        {
            // Each single quote is doubled so the text stays inside a '...' literal. For example,
            // O'Brien becomes O''Brien.
            return text == null ? null : text.Replace("'", "''");
        }
        #endregion

        #region override method
        protected override void OnConnectionInitializing()
        {
            SqlConnection con = Connection as SqlConnection;
            if (con != null)
            {
                // Informational messages the server sends on this connection are appended to
                // infoMessage by InfoMessageHandler.
                con.InfoMessage += InfoMessageHandler;
            }
        }

        protected override void OnConnectionDisposing()
        {
            Logger.Debug("Data accesser is disposing");
        }

        /// <summary>
        /// 测试指定的连接参数是否可用于成功连接数据库
        /// </summary>
        /// <param name="connectionString">使用该连接参数连接数据库</param>
        /// <returns>是否可用于成功连接数据库</returns>
        private static bool TestConnection(string connectionString)
        {
            // Any failure, whether in opening the connection or running the query, is logged and
            // reported as false rather than thrown.
            try
            {
                using (SqlConnection testConn = new SqlConnection(connectionString))
                {
                    testConn.Open();
                    DbCommand cmd = new SqlCommand(TestConnectionScript, testConn);
                    if (cmd.ExecuteReader() == null)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error("Failed to test connecting Database", ex);
                return false;
            }
        }

        /// <summary>
        /// 测试数据库是否可用
        /// </summary>
        /// <returns></returns>
        public override bool Ping()
        {
            // This builds a new connection from the helper's current connection string. It does
            // not use this instance's own Connection.
            return TestConnection(DbConnectionHelper.Instance.GetConnectionString());
        }

        public override void ClearConnections()
        {
            Logger.Debug("Clear & Release all connections");

            List<string> spids = new List<string>();

            // The query selects only sessions in DbName whose program_name is 'BELTARIA', which
            // are this program's own connections. GetSessions uses the opposite test.
            string sql = string.Format(@"SELECT SPID
FROM sysprocesses 
WHERE SPID >=0 
and SPID <= 32767 
and db_name(dbid)='{0}' 
and program_name = 'BELTARIA'", EscapeLiteral(DbName));

            try
            {
                // The work runs from master. This accessor's own connection is therefore not in
                // DbName and is never among the SPIDs it kills.
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    QueryDataResult result = dataAccesser.ExecuteQueryScript(sql);
                    if (result == null || result.Reader == null)
                    {
                        return;
                    }

                    IDataReader rdr = result.Reader;
                    while (rdr.Read())
                    {
                        spids.Add(rdr["SPID"].ToString());
                    }
                    // All SPIDs are read and the reader is closed before any KILL runs. The KILL
                    // commands use the same connection, which cannot run another command while a
                    // reader is open unless MARS is enabled.
                    rdr.Close();

                    foreach (var spid in spids)
                    {
                        dataAccesser.ExecuteNonQueryScript("KILL " + spid);
                    }

                    // The killed sessions would leave dead connections in the pools, so the pools
                    // are cleared afterwards through the master accessor's connection.
                    ClearAllPools();
                }
            }
            catch (Exception ex)
            {
                Logger.Debug("Get all DB connections failed", ex);
                // HandleException may itself throw InvalidConnectionException when the failure is
                // a SqlException with Number 18456. Otherwise the error is wrapped in
                // DataAccessException.
                HandleException(ex);
                throw new DataAccessException("Get connections failed", ex);
            }
        }

        protected override void ClearAllPools()
        {
            SqlConnection con = Connection as SqlConnection;
            if (con == null)
            {
                this.Logger.Warning("The DB connection is not SQL connection, cannot clear the pool");
                return;
            }

            this.Logger.Debug("Clear the connection pool, connection string = " + Connection.ConnectionString);
            // ClearPool empties the pool for this connection's string. ClearAllPools then empties
            // every SqlClient pool in the process.
            SqlConnection.ClearPool(con);
            SqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Get all db sessions for specified 
        /// </summary>
        /// <param name="dbName">DB name</param>
        /// <returns>DB session list</returns>
        public static List<DbSession> GetSessions(string dbName)
        {
            logger.Debug("Get all connections");

            List<DbSession> sessions = new List<DbSession>();

            // This lists sessions in dbName that belong to other programs. It returns an empty
            // list when no reader comes back.
            string sql = @"SELECT *
FROM sysprocesses 
WHERE SPID >=0 
and SPID <= 32767 
and db_name(dbid)='{0}'
and program_name <> 'BELTARIA'";

            sql = string.Format(sql, EscapeLiteral(dbName));

            try
            {
                using (DataAccesser dataAccesser = new SqlDataAccesser("master"))
                {
                    QueryDataResult result = dataAccesser.ExecuteQueryScript(sql);
                    if (result == null || result.Reader == null)
                    {
                        return sessions;
                    }

                    IDataReader rdr = result.Reader;
                    while (rdr.Read())
                    {
                        DbSession dbSession = new DbSession();
                        // Each column value is trimmed of surrounding spaces before it is stored
                        // on the DbSession.
                        dbSession.ProgramName = rdr["program_name"].ToString().Trim();
                        dbSession.HostName = rdr["hostname"].ToString().Trim();
                        dbSession.LoginUserName = rdr["loginame"].ToString().Trim();
                        dbSession.Status = rdr["status"].ToString().Trim();
                        sessions.Add(dbSession);
                    }
                    rdr.Close();
                }
                return sessions;
            }
            catch (Exception ex)
            {
                logger.Debug("Get all DB connections failed", ex);
                throw new DataAccessException("Get all DB connections failed", ex);
            }
        }
        #endregion

        #region info message
        /// <summary>
        /// Holds the server messages received since the last ClearMessage.
        /// </summary>
        private string infoMessage = string.Empty;
        private void InfoMessageHandler(object sender, SqlInfoMessageEventArgs e)
        {
            // 这里可以输出一些执行SQL的输出信息
            lock (infoMessage)
            {
                // Each message is appended with a trailing CRLF, so two messages give
                // "m1\r\nm2\r\n".
                infoMessage += e.Message + "\r\n";
            }
        }

        protected override void ClearMessage()
        {
            lock (infoMessage)
            {
                infoMessage = string.Empty;
            }
        }

        protected override void AttachMessage(DataResult result)
        {
            lock (infoMessage)
            {
                // The result gets all text gathered since the last ClearMessage, or an empty
                // string if nothing arrived.
                result.Message = infoMessage;
            }
        }
        #endregion

        /// <summary>
        /// The placeholders, in order, are server, user ID, password and database.
        /// </summary>
        private static string TestConnectionStringTemplate = "Server={0};User ID={1};Password={2};Database={3};Pooling=False";

        private static string TestConnectionScript = "SELECT GetDate() AS CurrentTime";

        protected override void HandleException(Exception ex)
        {
            base.HandleException(ex);

            Exception exception = ex;
            // This walks the whole InnerException chain, so a failed login wrapped inside other
            // exceptions is still detected.
            while (exception != null)
            {
                if (exception is SqlException && (exception as SqlException).Number == 18456)
                {
                    throw new InvalidConnectionException(DbName, ex);
                }
                exception = exception.InnerException;
            }
        }

    }
}
