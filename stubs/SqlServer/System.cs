// Stands in for SQL Server: its system tables, procedures and commands, answered from the stand-in's own state
// (its databases and their files, its sessions, the backups it made) and from this machine.
// This machine is shown as a Windows host whose drive C: is the root of the file system: a path such as
// C:\tmp\x\DATA\master.mdf is /tmp/x/DATA/master.mdf here; plain /paths are taken as they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Mono.Data.Sqlite;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    partial class Session
    {
        #region Paths
        /// <summary>A path as the client gives it (C:\a\b or /a/b) on this machine.</summary>
        public static string LocalPath(string path)
        {
            if (path == null) return null;
            string p = path.Trim().Replace('\\', '/');
            if (p.Length >= 2 && char.IsLetter(p[0]) && p[1] == ':')
            {
                if (char.ToUpperInvariant(p[0]) != 'C') return null; // the host has one fixed drive
                p = p.Substring(2);
                if (p.Length == 0) p = "/";
            }
            return p;
        }

        /// <summary>A local path as SQL Server shows it (C:\...).</summary>
        public static string HostPath(string local)
        {
            return "C:" + Path.GetFullPath(local).Replace('/', '\\');
        }
        #endregion

        #region Result sets
        void Send(ResultSet rs)
        {
            output.ColMetadata(rs.Columns);
            foreach (object[] row in rs.Rows) output.Row(rs.Columns, row);
            output.DoneToken(Done.TokenDoneInProc, Done.More | Done.Count, Done.CmdSelect, rs.Rows.Count);
        }

        /// <summary>Fills a temporary table of this connection with the rows of a system table.</summary>
        string TempTable(string name, ResultSet rs)
        {
            string table = "temp." + TSql.Quote(name);
            Server.Run(conn, "DROP TABLE IF EXISTS " + table);
            // The NOCASE collation folds only ASCII letters, so name comparisons on these copied
            // system tables are case-sensitive for non-ASCII letters. A case-insensitive SQL
            // Server collation folds those letters too.
            Server.Run(conn, "CREATE TABLE " + table + " (" + string.Join(", ", rs.Columns.Select(c => TSql.Quote(c.Name) + " " + DeclaredName(c.Type) + (c.Type == SqlType.NVarChar ? " COLLATE NOCASE" : ""))) + ")");
            foreach (object[] row in rs.Rows)
            {
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO " + table + " VALUES (" + string.Join(", ", rs.Columns.Select((c, i) => "@p" + i)) + ")";
                    for (int i = 0; i < row.Length; i++) cmd.Parameters.Add(new SqliteParameter("@p" + i, ToSqlite(row[i])));
                    cmd.ExecuteNonQuery();
                }
            }
            return table;
        }

        static string DeclaredName(SqlType t)
        {
            switch (t)
            {
                case SqlType.Int: return "int";
                case SqlType.BigInt: return "bigint";
                case SqlType.SmallInt: return "smallint";
                case SqlType.TinyInt: return "tinyint";
                case SqlType.Bit: return "bit";
                case SqlType.Float: return "float";
                case SqlType.Decimal: return "numeric(20,0)";
                case SqlType.DateTime: return "datetime";
                case SqlType.VarBinary: return "varbinary";
                default: return "nvarchar";
            }
        }
        #endregion

        #region System tables
        string SystemObject(string db, string obj)
        {
            switch (obj.ToLowerInvariant())
            {
                case "sysprocesses": return TempTable("sysprocesses", SysProcesses());
                case "sysdatabases": return TempTable("sysdatabases", SysDatabases());
                case "sysaltfiles": return TempTable("sysaltfiles", SysFiles(Server.Databases(), true));
                case "sysfiles":
                    DatabaseInfo info = Server.Find(db ?? Database);
                    if (info == null) throw new SqlError(911, 16, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
                    return TempTable("sysfiles$" + info.Name, SysFiles(new List<DatabaseInfo> { info }, false));
                default: return null;
            }
        }

        ResultSet SysProcesses()
        {
            ResultSet rs = new ResultSet()
                .Add("spid", SqlType.SmallInt).Add("blocked", SqlType.SmallInt).Add("dbid", SqlType.SmallInt).Add("login_time", SqlType.DateTime)
                .Add("last_batch", SqlType.DateTime).Add("open_tran", SqlType.SmallInt).Add("status", SqlType.NVarChar).Add("hostname", SqlType.NVarChar)
                .Add("program_name", SqlType.NVarChar).Add("hostprocess", SqlType.NVarChar).Add("cmd", SqlType.NVarChar).Add("net_address", SqlType.NVarChar)
                .Add("loginame", SqlType.NVarChar);
            List<DatabaseInfo> dbs = Server.Databases();
            foreach (Session s in Server.Sessions().OrderBy(x => x.Spid))
            {
                DatabaseInfo db = dbs.FirstOrDefault(d => s.Uses(d.Name));
                // The blocked column is always 0 and cmd is only SELECT or AWAITING COMMAND. SQL
                // Server reports the blocking spid and the command that is actually running.
                rs.Row(s.Spid, 0, db == null ? 0 : db.Id, s.LoginTime, s.LastBatch, s.InTransaction ? 1 : 0, s.Status, s.HostName, s.AppName,
                    s.ClientPid.ToString(CultureInfo.InvariantCulture), s.Status == "runnable" ? "SELECT" : "AWAITING COMMAND", s.NetAddress, s.LoginName);
            }
            return rs;
        }

        ResultSet SysDatabases()
        {
            ResultSet rs = new ResultSet().Add("name", SqlType.NVarChar).Add("dbid", SqlType.SmallInt).Add("mode", SqlType.SmallInt).Add("status", SqlType.Int)
                .Add("crdate", SqlType.DateTime).Add("cmptlevel", SqlType.TinyInt).Add("filename", SqlType.NVarChar).Add("version", SqlType.SmallInt);
            foreach (DatabaseInfo db in Server.Databases())
            {
                // status bits: 4096 single user, 8 trunc. log on chkpt (simple recovery)
                int status = (db.UserAccess == "SINGLE_USER" ? 4096 : 0) | (db.Recovery == "SIMPLE" ? 8 : 0);
                // Mode, cmptlevel and version are the same fixed values for every database here.
                // SQL Server reports each database's own compatibility level and version.
                rs.Row(db.Name, db.Id, 0, status, db.Created, 100, HostPath(db.File), 661);
            }
            return rs;
        }

        /// <summary>sysaltfiles / sysfiles: the data file (the SQLite file) and the log (its write-ahead log) of each database.</summary>
        static ResultSet SysFiles(List<DatabaseInfo> dbs, bool withDbid)
        {
            ResultSet rs = new ResultSet().Add("fileid", SqlType.SmallInt).Add("groupid", SqlType.SmallInt).Add("size", SqlType.Int).Add("maxsize", SqlType.Int)
                .Add("growth", SqlType.Int).Add("status", SqlType.Int).Add("name", SqlType.NVarChar).Add("filename", SqlType.NVarChar);
            if (withDbid) rs.Add("dbid", SqlType.SmallInt);
            foreach (DatabaseInfo db in dbs)
            {
                foreach (DbFile f in Files(db))
                {
                    object[] row = { f.FileId, f.FileId == 1 ? 1 : 0, Pages(f.Bytes), -1, Pages(PageSize(db)), f.FileId == 1 ? 2 : 66, f.Name, HostPath(f.Path) };
                    rs.Rows.Add(withDbid ? row.Concat(new object[] { db.Id }).ToArray() : row);
                }
            }
            return rs;
        }

        class DbFile { public int FileId; public string Name, Path; public long Bytes; }

        static List<DbFile> Files(DatabaseInfo db)
        {
            string wal = db.File + "-wal";
            return new List<DbFile>
            {
                new DbFile { FileId = 1, Name = db.Name, Path = db.File, Bytes = new FileInfo(db.File).Length },
                new DbFile { FileId = 2, Name = db.Name + "_log", Path = wal, Bytes = File.Exists(wal) ? new FileInfo(wal).Length : 0 }
            };
        }

        /// <summary>Sizes in 8 KB pages, as SQL Server counts them.</summary>
        static int Pages(long bytes) { return (int)((bytes + 8191) / 8192); }

        static long PageSize(DatabaseInfo db)
        {
            using (SqliteConnection c = Server.OpenFile(db.File))
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = "PRAGMA page_size";
                return System.Convert.ToInt64(cmd.ExecuteScalar());
            }
        }
        #endregion

        #region Commands
        bool SystemStatement(List<Tok> s, out long count)
        {
            count = -1;
            if (s[0].Is("KILL")) { Kill(s); return true; }
            if (s[0].Is("ALTER") && s.Count > 2 && s[1].Is("DATABASE")) { AlterDatabase(s); return true; }
            if (s[0].Is("BACKUP")) { Backup(s); return true; }
            return false;
        }

        void Kill(List<Tok> s)
        {
            int spid;
            if (s.Count != 2 || !int.TryParse(s[1].Text, out spid)) throw new SqlError(102, 15, "Incorrect syntax near 'KILL'.");
            if (spid == Spid) throw new SqlError(6104, 16, "Cannot use KILL to kill your own process.");
            Session target = Server.Sessions().FirstOrDefault(x => x.Spid == spid);
            if (target == null) throw new SqlError(6106, 16, "Process ID " + spid + " is not an active process ID.");
            Server.RemoveSession(target);
            target.Kill();
        }

        void AlterDatabase(List<Tok> s)
        {
            DatabaseInfo db = Server.Find(s[2].Text);
            if (db == null) throw new SqlError(5011, 14, "User does not have permission to alter database '" + s[2].Text + "', the database does not exist, or the database is not in a state that allows access checks.");
            int set = s.FindIndex(t => t.Is("SET"));
            if (set < 0 || set + 1 >= s.Count) throw new SqlError(102, 15, "Incorrect syntax near '" + s[2].Text + "'.");
            Tok option = s[set + 1];
            if (option.Is("RECOVERY") && set + 2 < s.Count)
            {
                string model = s[set + 2].Upper;
                // Any model other than SIMPLE is stored as FULL, so SET RECOVERY BULK_LOGGED reads
                // back as FULL. SQL Server keeps BULK_LOGGED.
                Server.SetDatabaseOption(db, "recovery", model == "SIMPLE" ? "SIMPLE" : "FULL");
                return;
            }
            if (!option.Is("SINGLE_USER") && !option.Is("MULTI_USER") && !option.Is("RESTRICTED_USER"))
                throw new SqlError(50000, 16, "The stand-in does not change database option " + option.Text.ToUpperInvariant() + ".");
            // RESTRICTED_USER falls through to the else branch and is recorded as MULTI_USER. SQL
            // Server keeps RESTRICTED_USER as its own access mode.
            if (option.Is("SINGLE_USER"))
            {
                // Any ROLLBACK token, including ROLLBACK AFTER n, drops the other sessions at once
                // and ignores the seconds. SQL Server waits n seconds before rolling them back.
                bool rollback = s.Any(t => t.Is("ROLLBACK"));
                bool noWait = s.Any(t => t.Is("NO_WAIT"));
                DateTime until = DateTime.Now.AddSeconds(20);
                while (true)
                {
                    List<Session> others = Server.Sessions().Where(x => x != this && x.DatabasesInUse().Contains(db.Name, StringComparer.OrdinalIgnoreCase)).ToList();
                    if (others.Count == 0) break;
                    if (rollback)
                    {
                        foreach (Session other in others) { Server.RemoveSession(other); other.Kill(); }
                        break;
                    }
                    if (noWait) throw new SqlError(5070, 16, "Database state cannot be changed while other users are using the database '" + db.Name + "'");
                    if (DateTime.Now > until)
                        throw new SqlError(5061, 16, "ALTER DATABASE failed because a lock could not be placed on database '" + db.Name + "'. Try again later.");
                    Thread.Sleep(200);
                }
                Server.SetDatabaseOption(db, "user_access", "SINGLE_USER");
            }
            else Server.SetDatabaseOption(db, "user_access", "MULTI_USER");
            Info("Nonqualified transactions are being rolled back. Estimated rollback completion: 100%.");
        }

        /// <summary>BACKUP DATABASE|LOG [db] TO DISK = N'path' [WITH INIT|NOINIT, SKIP, NAME = N'..', DIFFERENTIAL, ...]</summary>
        void Backup(List<Tok> s)
        {
            // Only this exact form with one DISK device is accepted. SQL Server also takes several
            // devices, TAPE or URL targets, and variables for the database name or path.
            if (s.Count < 7 || !(s[1].Is("DATABASE") || s[1].Is("LOG")) || !s[3].Is("TO") || !s[4].Is("DISK") || !s[5].IsOp("=") || s[6].Kind != TokKind.String)
                throw new SqlError(102, 15, "Incorrect syntax near 'BACKUP'.");
            bool log = s[1].Is("LOG");
            string statement = log ? "BACKUP LOG" : "BACKUP DATABASE";
            if (inTransaction) throw new SqlError(3021, 16, "Cannot perform a backup or restore operation within a transaction.");
            DatabaseInfo db = Server.Find(s[2].Text);
            if (db == null) throw new SqlError(911, 16, "Database '" + s[2].Text + "' does not exist. Make sure that the name is entered correctly.");

            List<Tok> with = s.Skip(7).ToList();
            bool differential = with.Any(t => t.Is("DIFFERENTIAL"));
            // FORMAT only overwrites the file here, the same as INIT. No media header is written.
            bool init = with.Any(t => t.Is("INIT") || t.Is("FORMAT"));
            int nameAt = with.FindIndex(t => t.Is("NAME"));
            string setName = nameAt >= 0 && nameAt + 2 < with.Count && with[nameAt + 2].Kind == TokKind.String ? with[nameAt + 2].Text : null;
            // COPY_ONLY is never read and every row gets is_copy_only 0, so a copy-only full
            // backup satisfies HasFullBackup for a later differential. SQL Server does not use a
            // copy-only backup as a differential base.
            string type = log ? "L" : differential ? "I" : "D";

            if ((log || differential) && !HasFullBackup(db))
            {
                if (log) throw new SqlError(4214, 16, "BACKUP LOG cannot be performed because there is no current database backup.");
                throw new SqlError(3035, 16, "Cannot perform a differential backup for database \"" + db.Name + "\", because a current database backup does not exist. Perform a full database backup by reissuing BACKUP DATABASE, omitting the WITH DIFFERENTIAL option.");
            }
            if (log && db.Recovery == "SIMPLE")
                throw new SqlError(4208, 16, "The statement BACKUP LOG is not allowed while the recovery model is SIMPLE. Use BACKUP DATABASE or change the recovery model using ALTER DATABASE.");

            string device = s[6].Text;
            string path = LocalPath(device);
            if (path != null && !Path.IsPathRooted(path)) path = Path.Combine(Server.BackupFolder, path);
            if (path == null || !Directory.Exists(Path.GetDirectoryName(path)))
            {
                output.Message(true, 3201, 1, 16, "Cannot open backup device '" + device + "'. Operating system error 3(The system cannot find the path specified.).", ServerName, "", 1);
                throw new SqlError(3013, 16, statement + " is terminating abnormally.");
            }

            DateTime start = DateTime.Now;
            byte[] data = log ? LogContent(db) : Snapshot(db);
            // Each set is one text header line followed by the raw SQLite bytes, not SQL Server's
            // own backup media format, so SQL Server's RESTORE cannot read these files.
            string header = string.Format(CultureInfo.InvariantCulture, "BACKUP SET name={0};database={1};type={2};start={3};length={4}\n",
                setName, db.Name, type, TSql.FormatDate(start), data.Length);
            using (FileStream f = new FileStream(path, init ? FileMode.Create : FileMode.Append, FileAccess.Write))
            {
                byte[] h = Encoding.UTF8.GetBytes(header);
                f.Write(h, 0, h.Length);
                f.Write(data, 0, data.Length);
            }
            DateTime finish = DateTime.Now;

            using (SqliteConnection msdb = Server.OpenFile(Server.FileOf("msdb")))
            using (SqliteCommand cmd = msdb.CreateCommand())
            {
                cmd.CommandText = @"INSERT INTO backupset (name, database_name, type, backup_start_date, backup_finish_date, backup_size, physical_device_name, server_name, user_name, is_copy_only)
VALUES (@name, @db, @type, @start, @finish, @size, @device, @server, @user, 0)";
                cmd.Parameters.Add(new SqliteParameter("@name", (object)setName ?? DBNull.Value));
                cmd.Parameters.Add(new SqliteParameter("@db", db.Name));
                cmd.Parameters.Add(new SqliteParameter("@type", type));
                cmd.Parameters.Add(new SqliteParameter("@start", TSql.FormatDate(start)));
                cmd.Parameters.Add(new SqliteParameter("@finish", TSql.FormatDate(finish)));
                cmd.Parameters.Add(new SqliteParameter("@size", (long)(data.Length + header.Length)));
                cmd.Parameters.Add(new SqliteParameter("@device", device));
                cmd.Parameters.Add(new SqliteParameter("@server", ServerName));
                cmd.Parameters.Add(new SqliteParameter("@user", LoginName));
                cmd.ExecuteNonQuery();
            }
            int pages = Pages(data.Length);
            double seconds = Math.Max(0.001, (finish - start).TotalSeconds);
            // The message always says "on file 1", even when NOINIT appends a further set to an
            // existing file. SQL Server reports the set's position within the media.
            Info(string.Format(CultureInfo.InvariantCulture, "Processed {0} pages for database '{1}', file '{2}' on file 1.", pages, db.Name, log ? db.Name + "_log" : db.Name));
            Info(string.Format(CultureInfo.InvariantCulture, "{0} successfully processed {1} pages in {2:0.000} seconds ({3:0.000} MB/sec).",
                log ? "BACKUP LOG" : differential ? "BACKUP DATABASE WITH DIFFERENTIAL" : "BACKUP DATABASE", pages, seconds, data.Length / 1048576.0 / seconds));
        }

        bool HasFullBackup(DatabaseInfo db)
        {
            using (SqliteConnection msdb = Server.OpenFile(Server.FileOf("msdb")))
            using (SqliteCommand cmd = msdb.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(*) FROM backupset WHERE database_name = @db AND type = 'D'";
                cmd.Parameters.Add(new SqliteParameter("@db", db.Name));
                return System.Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// A consistent copy of the whole database file. A differential set holds the whole database too:
        /// SQLite keeps no map of the pages changed since the last full backup.
        /// </summary>
        byte[] Snapshot(DatabaseInfo db)
        {
            string copy = Path.Combine(Path.GetTempPath(), "sqlserver-standin-" + Guid.NewGuid().ToString("N") + ".bak");
            try
            {
                using (SqliteConnection c = Server.OpenFile(db.File))
                {
                    Server.Run(c, "VACUUM main INTO " + TSql.Literal(copy));
                }
                return File.ReadAllBytes(copy);
            }
            finally
            {
                if (File.Exists(copy)) File.Delete(copy);
            }
        }

        /// <summary>The log since the last log backup (the write-ahead log), which is then truncated.</summary>
        byte[] LogContent(DatabaseInfo db)
        {
            string wal = db.File + "-wal";
            byte[] data;
            using (FileStream f = new FileStream(wal, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                data = new byte[f.Length];
                int read = 0;
                while (read < data.Length) { int n = f.Read(data, read, data.Length - read); if (n <= 0) break; read += n; }
            }
            using (SqliteConnection c = Server.OpenFile(db.File))
            {
                Server.Run(c, "PRAGMA wal_checkpoint(PASSIVE)");
            }
            return data;
        }
        #endregion

        #region Procedures
        bool SystemProcedure(string db, string proc, List<object> args)
        {
            string arg0 = args.Count > 0 && args[0] != null ? System.Convert.ToString(args[0], CultureInfo.InvariantCulture) : null;
            switch (proc.ToLowerInvariant())
            {
                case "xp_msver": Send(MsVer(arg0)); return true;
                case "xp_getnetname": Send(new ResultSet().Add("Server Net Name", SqlType.NVarChar).Row(Environment.MachineName)); return true;
                case "xp_fixeddrives":
                    Send(new ResultSet().Add("drive", SqlType.NVarChar).Add("MB free", SqlType.Int).Row("C", (int)(new DriveInfo("/").AvailableFreeSpace / 1048576)));
                    return true;
                case "xp_subdirs": Send(SubDirs(arg0)); return true;
                case "xp_fileexist": Send(FileExist(arg0)); return true;
                case "sp_helpdb": HelpDb(arg0); return true;
                case "tmsp_refreshcomplist":
                    if (!string.Equals(db, "SBO-COMMON", StringComparison.OrdinalIgnoreCase)) return false;
                    RefreshCompanyList();
                    return true;
                default: return false;
            }
        }

        static ResultSet MsVer(string name)
        {
            ResultSet rs = new ResultSet().Add("Index", SqlType.Int).Add("Name", SqlType.NVarChar).Add("Internal_Value", SqlType.Int).Add("Character_Value", SqlType.NVarChar);
            Version os = Environment.OSVersion.Version;
            Architecture arch = RuntimeInformation.OSArchitecture;
            long memory = PhysicalMemory();
            // Only seven of the rows that SQL Server returns are given. A name not in this list,
            // such as Language, yields an empty result set rather than its row.
            object[][] rows =
            {
                new object[] { 1, "ProductName", null, "Microsoft SQL Server" },
                new object[] { 2, "ProductVersion", (Server.VersionMajor << 16) | Server.VersionMinor, Server.Version },
                new object[] { 4, "Platform", null, (Environment.OSVersion.Platform == PlatformID.Unix ? "Unix " : "NT ") + arch.ToString().ToLowerInvariant() },
                new object[] { 15, "WindowsVersion", (Math.Max(os.Build, 0) << 16) | (os.Minor << 8) | os.Major, string.Format("{0}.{1} ({2})", os.Major, os.Minor, Math.Max(os.Build, 0)) },
                new object[] { 16, "ProcessorCount", Environment.ProcessorCount, Environment.ProcessorCount.ToString() },
                new object[] { 18, "ProcessorType", arch == Architecture.X64 ? 8664 : arch == Architecture.X86 ? 586 : 0,
                    arch == Architecture.X64 ? "PROCESSOR_AMD_X8664" : arch == Architecture.X86 ? "PROCESSOR_INTEL_PENTIUM" : "PROCESSOR_" + arch.ToString().ToUpperInvariant() },
                new object[] { 19, "PhysicalMemory", (int)(memory / 1048576), string.Format("{0} ({1})", memory / 1048576, memory) },
            };
            foreach (object[] row in rows)
            {
                if (name == null || name.Equals((string)row[1], StringComparison.OrdinalIgnoreCase)) rs.Rows.Add(row);
            }
            return rs;
        }

        static long PhysicalMemory()
        {
            try
            {
                foreach (string line in File.ReadAllLines("/proc/meminfo"))
                {
                    if (line.StartsWith("MemTotal:")) return long.Parse(line.Substring(9).Trim().Split(' ')[0]) * 1024;
                }
            }
            catch (IOException) { }
            catch (UnauthorizedAccessException) { }
            // On a host without a readable /proc/meminfo, PhysicalMemory is reported as 0.
            return 0;
        }

        static ResultSet SubDirs(string folder)
        {
            string path = LocalPath(folder);
            if (path == null || !Directory.Exists(path))
                throw new SqlError(22001, 16, "xp_subdirs could not access '" + folder + "': FindFirstFile() returned error 3, 'The system cannot find the path specified.'");
            ResultSet rs = new ResultSet().Add("subdirectory", SqlType.NVarChar);
            foreach (string dir in Directory.GetDirectories(path).Select(Path.GetFileName).OrderBy(d => d, StringComparer.OrdinalIgnoreCase)) rs.Row(dir);
            return rs;
        }

        static ResultSet FileExist(string file)
        {
            string path = LocalPath(file);
            bool isFile = path != null && File.Exists(path), isDir = path != null && Directory.Exists(path);
            string trimmed = path == null ? "" : path.TrimEnd('/');
            string parent = trimmed.Length == 0 ? null : Path.GetDirectoryName(trimmed);
            bool parentExists = path != null && (parent == null || parent.Length == 0 || Directory.Exists(parent));
            return new ResultSet().Add("File Exists", SqlType.Int).Add("File is a Directory", SqlType.Int).Add("Parent Directory Exists", SqlType.Int)
                .Row(isFile ? 1 : 0, isDir ? 1 : 0, parentExists ? 1 : 0);
        }

        void HelpDb(string name)
        {
            ResultSet dbs = new ResultSet().Add("name", SqlType.NVarChar).Add("db_size", SqlType.NVarChar).Add("owner", SqlType.NVarChar).Add("dbid", SqlType.SmallInt)
                .Add("created", SqlType.NVarChar).Add("status", SqlType.NVarChar).Add("compatibility_level", SqlType.TinyInt);
            List<DatabaseInfo> list = Server.Databases();
            if (name != null)
            {
                list = list.Where(d => d.Name.Equals(name, StringComparison.OrdinalIgnoreCase)).ToList();
                if (list.Count == 0) throw new SqlError(15010, 16, "The database '" + name + "' does not exist. Supply a valid database name. To see available databases, use sys.databases.");
            }
            foreach (DatabaseInfo db in list)
            {
                long bytes = Files(db).Sum(f => f.Bytes);
                // Status, updateability, collation and version in this text are fixed for every
                // database. Only UserAccess and Recovery come from the database's own state.
                string status = string.Format("Status=ONLINE, Updateability=READ_WRITE, UserAccess={0}, Recovery={1}, Version=661, Collation=SQL_Latin1_General_CP1_CI_AS, SQLSortOrder=52, IsAutoCreateStatistics, IsAutoUpdateStatistics",
                    db.UserAccess, db.Recovery);
                // Owner is the server's login for every database, and compatibility_level is
                // always 100. SQL Server shows each database's actual owner and level.
                dbs.Row(db.Name, string.Format(CultureInfo.InvariantCulture, "{0,14:0.00} MB", bytes / 1048576.0), Server.Login, db.Id,
                    db.Created.ToString("MMM dd yyyy", CultureInfo.InvariantCulture), status, 100);
            }
            Send(dbs);
            if (name == null) return;

            DatabaseInfo one = list[0];
            ResultSet files = new ResultSet().Add("name", SqlType.NVarChar).Add("fileid", SqlType.SmallInt).Add("filename", SqlType.NVarChar).Add("filegroup", SqlType.NVarChar)
                .Add("size", SqlType.NVarChar).Add("maxsize", SqlType.NVarChar).Add("growth", SqlType.NVarChar).Add("usage", SqlType.NVarChar);
            long growth = PageSize(one) / 1024;
            foreach (DbFile f in Files(one))
            {
                // Maxsize is always Unlimited and growth is one SQLite page in KB. SQL Server
                // shows each file's configured limits here.
                files.Row(f.Name, f.FileId, HostPath(f.Path), f.FileId == 1 ? "PRIMARY" : null, (f.Bytes / 1024) + " KB", "Unlimited", growth + " KB", f.FileId == 1 ? "data only" : "log only");
            }
            Send(files);
        }

        /// <summary>SBO-COMMON's TmSp_RefreshCompList: SRGC gets one row per company database (one with CINF and OADM tables).</summary>
        void RefreshCompanyList()
        {
            List<string[]> companies = new List<string[]>();
            foreach (DatabaseInfo db in Server.Databases())
            {
                if (db.Id <= 4 || db.Name.Equals("SBO-COMMON", StringComparison.OrdinalIgnoreCase)) continue;
                using (SqliteConnection c = Server.OpenFile(db.File))
                {
                    if (!HasTable(c, "CINF") || !HasTable(c, "OADM")) continue;
                    companies.Add(new[] { db.Name, Scalar(c, "SELECT CompnyName FROM OADM LIMIT 1"), Scalar(c, "SELECT Version FROM CINF LIMIT 1") });
                }
            }
            string srgc = ResolveName("SBO-COMMON", "dbo", "SRGC");
            NonQuery("DELETE FROM " + srgc, new List<Tok>(), null);
            foreach (string[] company in companies)
            {
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "INSERT INTO " + srgc + " (dbName, cmpName, versStr) VALUES (@db, @name, @version)";
                    cmd.Parameters.Add(new SqliteParameter("@db", company[0]));
                    cmd.Parameters.Add(new SqliteParameter("@name", (object)company[1] ?? DBNull.Value));
                    cmd.Parameters.Add(new SqliteParameter("@version", (object)company[2] ?? DBNull.Value));
                    cmd.ExecuteNonQuery();
                }
            }
            output.DoneToken(Done.TokenDoneInProc, Done.More | Done.Count, Done.CmdInsert, companies.Count);
        }

        static bool HasTable(SqliteConnection c, string table)
        {
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table' AND name = @t COLLATE NOCASE";
                cmd.Parameters.Add(new SqliteParameter("@t", table));
                return System.Convert.ToInt64(cmd.ExecuteScalar()) > 0;
            }
        }

        static string Scalar(SqliteConnection c, string sql)
        {
            using (SqliteCommand cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                object v = cmd.ExecuteScalar();
                return v == null || v is DBNull ? null : System.Convert.ToString(v, CultureInfo.InvariantCulture);
            }
        }
        #endregion
    }
}
