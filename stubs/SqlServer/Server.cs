// Stands in for SQL Server: the server's state (its databases, one SQLite file each, and its open sessions).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    class DatabaseInfo
    {
        public int Id;
        public string Name;
        public DateTime Created;
        public string Recovery;     // FULL | SIMPLE
        public string UserAccess;   // MULTI_USER | SINGLE_USER
        public string File;
    }

    class Server
    {
        public const string Version = "10.50.6000.34";   // SQL Server 2008 R2
        public const byte VersionMajor = 10, VersionMinor = 50;
        public const ushort VersionBuild = 6000;
        public const uint TdsVersion = 0x730B0003;       // TDS 7.3

        public readonly string DataFolder;
        public readonly string BackupFolder;
        public readonly string Login;
        public readonly string Password;
        public readonly object Sync = new object();
        readonly List<Session> sessions = new List<Session>();
        /// <summary>
        /// Ids start at 51 and only grow, so no id is handed out twice, whereas SQL Server reuses
        /// the ids of ended sessions.
        /// </summary>
        int nextSpid = 51;

        public Server(string dataFolder, string login, string password)
        {
            DataFolder = dataFolder;
            Login = login;
            Password = password;
            Directory.CreateDirectory(dataFolder);
            // the default backup folder: BACKUP beside a data folder named DATA (as SQL Server lays them out), else inside it
            DirectoryInfo data = new DirectoryInfo(dataFolder);
            BackupFolder = data.Name.Equals("DATA", StringComparison.OrdinalIgnoreCase) && data.Parent != null
                ? Path.Combine(data.Parent.FullName, "BACKUP") : Path.Combine(dataFolder, "BACKUP");
            Directory.CreateDirectory(BackupFolder);
            SqlFunctions.Register(this);
            using (SqliteConnection master = OpenFile(FileOf("master")))
            {
                Run(master, "CREATE TABLE IF NOT EXISTS databases (dbid INTEGER PRIMARY KEY, name TEXT COLLATE NOCASE UNIQUE, crdate TEXT, recovery TEXT, user_access TEXT)");
                // Only master and msdb exist; tempdb (2) and model (3), always present in SQL
                // Server, are absent here.
                Register(master, "master", 1);
                Register(master, "msdb", 4);
                // files put into the folder by hand are databases too
                foreach (string file in Directory.GetFiles(dataFolder, "*" + Extension))
                {
                    Register(master, Path.GetFileNameWithoutExtension(file), 0);
                }
            }
            using (SqliteConnection msdb = OpenFile(FileOf("msdb")))
            {
                Run(msdb, @"CREATE TABLE IF NOT EXISTS backupset (backup_set_id INTEGER PRIMARY KEY AUTOINCREMENT, name nvarchar(128) COLLATE NOCASE,
database_name nvarchar(128) COLLATE NOCASE, type char(1), backup_start_date datetime, backup_finish_date datetime, backup_size numeric(20,0),
physical_device_name nvarchar(260), server_name nvarchar(128), user_name nvarchar(128), is_copy_only bit)");
            }
        }

        #region Databases
        public const string Extension = ".mdf";   // each database is one SQLite file, <name>.mdf

        public string FileOf(string name) { return Path.Combine(DataFolder, name + Extension); }

        public static SqliteConnection OpenFile(string file)
        {
            SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Version=3;Journal Mode=WAL;");
            c.Open();
            Run(c, "PRAGMA busy_timeout=30000");
            return c;
        }

        public static void Run(SqliteConnection c, string sql)
        {
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();
            }
        }

        void Register(SqliteConnection master, string name, int id)
        {
            using (SqliteCommand cmd = master.CreateCommand())
            {
                cmd.CommandText = "INSERT OR IGNORE INTO databases (dbid, name, crdate, recovery, user_access) VALUES (@id, @name, @crdate, 'FULL', 'MULTI_USER')";
                cmd.Parameters.Add(new SqliteParameter("@id", id == 0 ? (object)DBNull.Value : id));
                cmd.Parameters.Add(new SqliteParameter("@name", name));
                string file = FileOf(name);
                cmd.Parameters.Add(new SqliteParameter("@crdate", TSql.FormatDate(File.Exists(file) ? File.GetLastWriteTime(file) : DateTime.Now)));
                cmd.ExecuteNonQuery();
            }
            if (!File.Exists(FileOf(name))) OpenFile(FileOf(name)).Dispose();
        }

        /// <summary>All databases, from master's list, as far as their files are there.</summary>
        public List<DatabaseInfo> Databases()
        {
            lock (Sync)
            {
                List<DatabaseInfo> list = new List<DatabaseInfo>();
                using (SqliteConnection master = OpenFile(FileOf("master")))
                using (SqliteCommand cmd = master.CreateCommand())
                {
                    cmd.CommandText = "SELECT dbid, name, crdate, recovery, user_access FROM databases ORDER BY dbid";
                    using (SqliteDataReader r = cmd.ExecuteReader())
                    {
                        while (r.Read())
                        {
                            DatabaseInfo db = new DatabaseInfo();
                            db.Id = Convert.ToInt32(r.GetValue(0));
                            db.Name = r.GetString(1);
                            DateTime created;
                            TSql.TryParseDate(r.GetString(2), out created);
                            db.Created = created;
                            db.Recovery = r.GetString(3);
                            db.UserAccess = r.GetString(4);
                            db.File = FileOf(db.Name);
                            if (File.Exists(db.File)) list.Add(db);
                        }
                    }
                }
                return list;
            }
        }

        public DatabaseInfo Find(string name)
        {
            if (name == null) return null;
            return Databases().FirstOrDefault(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
        }

        public DatabaseInfo Find(int id)
        {
            return Databases().FirstOrDefault(d => d.Id == id);
        }

        static readonly Regex ValidName = new Regex(@"^[^\\/:*?""<>|\x00-\x1F]{1,128}$");

        public void CreateDatabase(string name)
        {
            lock (Sync)
            {
                if (Find(name) != null) throw new SqlError(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
                if (!ValidName.IsMatch(name) || name.Trim().Length == 0 || name.StartsWith(".")) throw new SqlError(5105, 16, "A file activation error occurred. The physical file name '" + FileOf(name) + "' may be incorrect.");
                using (SqliteConnection master = OpenFile(FileOf("master")))
                {
                    using (SqliteCommand cmd = master.CreateCommand())
                    {
                        cmd.CommandText = "DELETE FROM databases WHERE name = @name";
                        cmd.Parameters.Add(new SqliteParameter("@name", name));
                        cmd.ExecuteNonQuery();
                    }
                    // A file already present under that name is deleted and replaced, whereas SQL
                    // Server refuses CREATE DATABASE when its data file already exists.
                    if (File.Exists(FileOf(name))) File.Delete(FileOf(name));
                    Register(master, name, 0);
                }
            }
        }

        public void DropDatabase(string name)
        {
            lock (Sync)
            {
                DatabaseInfo db = Find(name);
                if (db == null) throw new SqlError(3701, 11, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
                if (db.Id <= 4) throw new SqlError(3708, 16, "Cannot drop the database '" + db.Name + "' because it is a system database.");
                if (Sessions().Any(s => s.DatabasesInUse().Contains(db.Name, StringComparer.OrdinalIgnoreCase)))
                    throw new SqlError(3702, 16, "Cannot drop database \"" + db.Name + "\" because it is currently in use.");
                using (SqliteConnection master = OpenFile(FileOf("master")))
                using (SqliteCommand cmd = master.CreateCommand())
                {
                    cmd.CommandText = "DELETE FROM databases WHERE dbid = @id";
                    cmd.Parameters.Add(new SqliteParameter("@id", db.Id));
                    cmd.ExecuteNonQuery();
                }
                Mono.Data.Sqlite.SqliteConnection.ClearAllPools();
                foreach (string f in new[] { db.File, db.File + "-wal", db.File + "-shm", db.File + "-journal" })
                {
                    if (File.Exists(f)) File.Delete(f);
                }
            }
        }

        public void SetDatabaseOption(DatabaseInfo db, string column, string value)
        {
            lock (Sync)
            {
                using (SqliteConnection master = OpenFile(FileOf("master")))
                using (SqliteCommand cmd = master.CreateCommand())
                {
                    cmd.CommandText = "UPDATE databases SET " + column + " = @value WHERE dbid = @id";
                    cmd.Parameters.Add(new SqliteParameter("@value", value));
                    cmd.Parameters.Add(new SqliteParameter("@id", db.Id));
                    cmd.ExecuteNonQuery();
                }
            }
        }
        #endregion

        #region Sessions
        public int AddSession(Session s)
        {
            lock (Sync)
            {
                int spid = nextSpid++;
                sessions.Add(s);
                return spid;
            }
        }

        public void RemoveSession(Session s)
        {
            lock (Sync) { sessions.Remove(s); }
        }

        public List<Session> Sessions()
        {
            lock (Sync) { return new List<Session>(sessions); }
        }
        #endregion

        /// <summary>Runs a T-SQL script (batches separated by GO lines) in a database, creating the database when missing.</summary>
        public bool RunScript(string file, string database)
        {
            if (Find(database) == null) CreateDatabase(database);
            Session session = new Session(this, database);
            // Only a line holding GO alone splits batches, so sqlcmd's GO with a repeat count is
            // not recognized, and the first failing batch ends the script, whereas sqlcmd by
            // default goes on to the next.
            string[] batches = Regex.Split(File.ReadAllText(file), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            try
            {
                foreach (string batch in batches)
                {
                    if (batch.Trim().Length == 0) continue;
                    string error = session.ExecuteScriptBatch(batch);
                    if (error != null)
                    {
                        Console.Error.WriteLine(error);
                        return false;
                    }
                }
            }
            finally
            {
                session.Close();
            }
            Console.WriteLine("Script {0} ran in database {1}", file, database);
            return true;
        }
    }
}
