/*
 * Provides one SQL Server process shared by every class in the SqlServer collection. The
 * constructor starts the server under mono on a free port with a random password, then waits until
 * the port accepts connections. It creates the BELTARIA repository from its script and an
 * SBO-COMMON database with an empty SRGC table. It copies the shipped configs into a temporary
 * folder and writes a system config whose encrypted password matches the server's. Finally it
 * initializes logging, points Utility.ConfigurationFolder there and records a licence file path in
 * B1ServerConfig. Dispose kills the server and deletes the temporary tree.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using BELTARIA.Agent.Common.Entities;
using BELTARIA.Agent.Common.Logging;
using BELTARIA.Agent.Common.Persisting;
using BELTARIA.Agent.Common.Utilities;
using BELTARIA.Agent.Common.Utilities.Security;
using Xunit;

namespace BELTARIA.Agent.Tests
{
    /// <summary>
    /// xUnit creates the fixture once for every class in this collection and passes it to their
    /// constructors; those classes do not run in parallel with each other.
    /// </summary>
    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture> { }

    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) on a free local port, creates the repository database
    /// BELTARIA from 004_BELTARIAAgentService/Database/Repository.sql and points the product's configuration at it.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        public const string Login = "sa";
        /// <summary>
        /// The same password goes to the server's command line and, encrypted, into the system
        /// config.
        /// </summary>
        public string Password { get; } = "Stand-in#" + Guid.NewGuid().ToString("N").Substring(0, 8);
        public int Port { get; }
        public string DataFolder { get; }
        public string ConfigFolder { get; }
        /// <summary>
        /// Computed once, on first use of the type, by walking up from the test binaries.
        /// </summary>
        public static string RepositoryRoot { get; } = FindRoot();

        private readonly Process server;

        public SqlServerFixture()
        {
            string temp = Path.Combine(Path.GetTempPath(), "beltaria-sql-" + Guid.NewGuid().ToString("N"));
            DataFolder = Path.Combine(temp, "DATA");
            // The trailing separator lets code append file names to ConfigFolder by plain
            // concatenation.
            ConfigFolder = Path.Combine(temp, "Config") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(DataFolder);
            Directory.CreateDirectory(ConfigFolder);

            Port = FreePort();

            ProcessStartInfo start = new ProcessStartInfo("mono",
                string.Format("\"{0}\" --address 127.0.0.1 --port {1} --data \"{2}\" --login {3} --password \"{4}\"",
                    Path.Combine(RepositoryRoot, "stubs", "SqlServer", "bin", "SqlServer.exe"), Port, DataFolder, Login, Password));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            server = Process.Start(start);
            // Standard output is read and discarded and standard error is echoed with a prefix;
            // reading both streams asynchronously keeps the child from blocking on a full pipe.
            server.OutputDataReceived += (s, e) => { };
            server.ErrorDataReceived += (s, e) => { if (e.Data != null) System.Console.Error.WriteLine("[SqlServer stand-in] " + e.Data); };
            server.BeginOutputReadLine();
            server.BeginErrorReadLine();
            // The database setup below needs the server to be listening first.
            WaitForServer();

            Execute("master", "CREATE DATABASE [BELTARIA]");
            // Execute splits the script on GO lines into separate batches.
            Execute("BELTARIA", File.ReadAllText(Path.Combine(RepositoryRoot, "004_BELTARIAAgentService", "Database", "Repository.sql")));
            // SAP Business One's common database with its company list; tests add the companies
            Execute("master", "CREATE DATABASE [SBO-COMMON]");
            Execute("SBO-COMMON", "CREATE TABLE SRGC (dbName nvarchar(100), cmpName nvarchar(100), versStr nvarchar(20))");

            string shipped = Path.Combine(RepositoryRoot, "004_BELTARIAAgentService", "Config");
            if (Directory.Exists(shipped))
            {
                foreach (string file in Directory.GetFiles(shipped, "*.config"))
                {
                    string copy = Path.Combine(ConfigFolder, Path.GetFileName(file));
                    File.Copy(file, copy, true);
                    // the tests save settings into these copies
                    File.SetAttributes(copy, FileAttributes.Normal);
                }
            }
            File.WriteAllText(Path.Combine(ConfigFolder, "BELTARIA.Agent.Common.System.config"), string.Format(SystemConfig,
                "127.0.0.1," + Port, Login, Cryptographer.SymmetricCryptographer.Encrypt(Password)));

            // ConfigurationFolder must be set before the ConfigProvider below, which reads and
            // saves B1ServerConfig in that folder.
            LogManager.Initialize();
            Utility.ConfigurationFolder = ConfigFolder;

            // Task results and the system report read the SAP Business One licence file
            string licence = Path.Combine(ConfigFolder, "b1-licence.txt");
            // Contains the three keys LicenseFile requires.
            File.WriteAllText(licence, "HARDWARE-KEY=D0123456789\r\nINSTNO=0123456789\r\nSYSTEM-NR=000000000312345678\r\n");
            ConfigProvider<B1ServerConfig> provider = new ConfigProvider<B1ServerConfig>();
            B1ServerConfig config = provider.GetConfig();
            config.LicenseFilePath = licence;
            // SetConfig writes into the copied config file, which is why the copies were made
            // writable above.
            provider.SetConfig(config);
        }

        /// <summary>A local TCP port where nothing listens now.</summary>
        public static int FreePort()
        {
            // Port 0 makes the OS assign a free port; stopping the listener releases it so the
            // server can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        /// <summary>
        /// A database counts as existing when a login to it succeeds; any SqlException, including a
        /// network failure, is treated as missing.
        /// </summary>
        public bool DatabaseExists(string database)
        {
            try
            {
                using (SqlConnection connection = new SqlConnection(ConnectionString(database)))
                {
                    connection.Open();
                    return true;
                }
            }
            catch (SqlException)
            {
                return false;
            }
        }

        public string ConnectionString(string database)
        {
            // No connection retry: SqlClient retries a login to a missing database after 10 seconds.
            return string.Format("Server=127.0.0.1,{0};User ID={1};Password={2};Database={3};Pooling=False;ConnectRetryCount=0", Port, Login, Password, database);
        }

        /// <summary>Runs T-SQL (batches separated by GO lines) in a database through SqlClient.</summary>
        public void Execute(string database, string sql)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString(database)))
            {
                connection.Open();
                // Multiline mode makes ^ and $ match at each line, so GO splits only when it
                // stands alone on its line, case-insensitive, with surrounding whitespace allowed.
                // For example, "A\nGO\nB" splits into "A\n" and "\nB".
                foreach (string batch in Regex.Split(sql, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                {
                    // Blank pieces, such as the one after a trailing GO, are skipped because
                    // SqlCommand refuses to execute empty command text.
                    if (batch.Trim().Length == 0) continue;
                    using (SqlCommand command = new SqlCommand(batch, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        private void WaitForServer()
        {
            // Polls every 100 ms for up to 30 seconds.
            DateTime until = DateTime.Now.AddSeconds(30);
            while (true)
            {
                // Checked first, so a server that crashed fails fast with its exit code instead of
                // waiting out the timeout.
                if (server.HasExited) throw new InvalidOperationException("The SQL Server stand-in exited with code " + server.ExitCode);
                try
                {
                    using (TcpClient client = new TcpClient())
                    {
                        client.Connect(IPAddress.Loopback, Port);
                        return;
                    }
                }
                catch (SocketException)
                {
                    // After the deadline, the last SocketException is rethrown unchanged.
                    if (DateTime.Now > until) throw;
                    Thread.Sleep(100);
                }
            }
        }

        private static string FindRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "BELTARIA.Agent.sln"))) dir = dir.Parent;
            if (dir == null) throw new InvalidOperationException("BELTARIA.Agent.sln not found above " + AppDomain.CurrentDomain.BaseDirectory);
            return dir.FullName;
        }

        public void Dispose()
        {
            // The product's own connections use pooling, so the pools are cleared before the
            // server goes away.
            SqlConnection.ClearAllPools();
            try
            {
                if (!server.HasExited)
                {
                    server.Kill();
                    server.WaitForExit(5000);
                }
            }
            catch (InvalidOperationException) { }
            server.Dispose();
            // Deletes the parent of DATA, the whole temporary tree including Config; an
            // IOException, such as a file still in use, is ignored.
            try { Directory.Delete(Path.GetDirectoryName(DataFolder), true); } catch (IOException) { }
        }

        /// <summary>
        /// Format placeholders are {0} for the server, {1} for the login and {2} for the encrypted
        /// password, with quotes doubled for the verbatim string. Others adds Application
        /// Name=BELTARIA, which is how the session test tells the agent's own connections apart.
        /// </summary>
        private const string SystemConfig = @"<?xml version=""1.0"" encoding=""utf-8""?>
<configuration>
  <configSections>
    <sectionGroup name=""BELTARIAConfiguration"">
      <section name=""dbConnection"" type=""BELTARIA.Agent.Common.Configuration.BELTARIAConfigSection, BELTARIA.Agent.Common"" />
      <section name=""orm"" type=""BELTARIA.Agent.Common.Configuration.BELTARIAConfigSection, BELTARIA.Agent.Common"" />
    </sectionGroup>
  </configSections>
  <BELTARIAConfiguration>
    <dbConnection name=""dbConnection"">
      <propertyList>
        <property name=""DbType"" value=""MSSQL"" />
        <property name=""ProviderType"" value=""System.Data.SqlClient"" />
        <property name=""Server"" value=""{0}"" />
        <property name=""Database"" value=""BELTARIA"" />
        <property name=""User ID"" value=""{1}"" />
        <property name=""Password"" value=""{2}"" />
        <property name=""Others"" value=""Max Pool Size=5; Min Pool Size=1;Connection Timeout=20;Application Name=BELTARIA;"" />
        <property name=""CommandTimeout"" value=""30"" />
      </propertyList>
    </dbConnection>
    <orm name=""orm"">
      <propertyList>
        <property name=""MapperName"" value=""SqlMapper"" />
      </propertyList>
    </orm>
  </BELTARIAConfiguration>
</configuration>
";
    }
}
