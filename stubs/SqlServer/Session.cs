// Stands in for SQL Server: one client session (login, batches, RPC, transactions) over a SQLite connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using Mono.Data.Sqlite;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    partial class Session
    {
        /// <summary>
        /// Serves one client: Run answers pre-login and login, then ReadRequests queues incoming
        /// requests on its own thread while Run executes them one at a time and acknowledges
        /// attentions. Each statement is either handled here or translated through TSql and run on
        /// the session's SQLite connection, with other databases attached under their names, and
        /// Materialize types the results for TDS. Current marks the session on the thread executing
        /// it so the SQL functions can find it; the second constructor serves scripts, without a
        /// client.
        /// </summary>
        [ThreadStatic] public static Session Current;

        public readonly Server Server;
        public int Spid;
        public string LoginName = "", HostName = "", AppName = "", NetAddress = "";
        public int ClientPid;
        public string Database, LoginDatabase;
        public DateTime LoginTime = DateTime.Now, LastBatch = DateTime.Now;
        public volatile string Status = "sleeping";
        public volatile bool Killed;

        readonly TcpClient client;
        TdsStream tds;
        SqliteConnection conn;
        readonly HashSet<string> attached = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        bool inTransaction;
        long transactionId;
        static long lastTransactionId;
        bool noCount;
        TokenWriter output;
        string scriptError;

        public Session(Server server, TcpClient client)
        {
            Server = server;
            this.client = client;
        }

        /// <summary>A session without a client, for running scripts.</summary>
        public Session(Server server, string database)
        {
            Server = server;
            LoginName = server.Login;
            AppName = "script";
            Spid = server.AddSession(this);
            Open(server.Find(database));
        }

        public bool Uses(string database) { return string.Equals(Database, database, StringComparison.OrdinalIgnoreCase); }
        public bool InTransaction { get { return inTransaction; } }

        #region Connection loop
        class Request { public byte Type, Status; public byte[] Message; }

        readonly System.Collections.Concurrent.BlockingCollection<Request> requests = new System.Collections.Concurrent.BlockingCollection<Request>();
        int attentionsPending, attentionsAnswered;

        public void Run()
        {
            try
            {
                IPEndPoint remote = client.Client.RemoteEndPoint as IPEndPoint;
                NetAddress = remote == null ? "" : remote.Address.ToString();
                tds = new TdsStream(client.GetStream());
                if (!Handshake()) return;
                // Requests are read on their own thread, so that an attention can stop the one running.
                System.Threading.Thread reader = new System.Threading.Thread(ReadRequests);
                reader.IsBackground = true;
                reader.Start();
                foreach (Request request in requests.GetConsumingEnumerable())
                {
                    if (Killed) break;
                    if (request.Type == PacketType.Attention)
                    {
                        System.Threading.Interlocked.Decrement(ref attentionsPending);
                        if (attentionsAnswered > 0) { attentionsAnswered--; continue; }
                        output = new TokenWriter();
                        output.DoneToken(Done.TokenDone, Done.Attention, 0, 0);
                        tds.Write(PacketType.TabularResult, output.ToArray(), Spid);
                        continue;
                    }
                    Current = this;
                    Status = "runnable";
                    LastBatch = DateTime.Now;
                    output = new TokenWriter();
                    if ((request.Status & 0x18) != 0) ResetConnection((request.Status & 0x10) == 0);
                    try
                    {
                        switch (request.Type)
                        {
                            case PacketType.SqlBatch: Batch(request.Message); break;
                            case PacketType.Rpc: Rpc(request.Message); break;
                            case PacketType.TransactionManager: TransactionManager(request.Message); break;
                            default: throw new SqlError(4002, 16, "The incoming tabular data stream (TDS) protocol stream is incorrect.");
                        }
                    }
                    catch (SqlError e)
                    {
                        Error(e);
                        output.DoneToken(Done.TokenDone, Done.Error, 0, 0);
                    }
                    Status = "sleeping";
                    if (Killed) break;
                    if (attentionsPending > 0)
                    {
                        // stopped by an attention: the client waits for its acknowledgement
                        output.DoneToken(Done.TokenDone, Done.Attention, 0, 0);
                        attentionsAnswered++;
                    }
                    tds.Write(PacketType.TabularResult, output.ToArray(), Spid);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            catch (Exception e)
            {
                Console.Error.WriteLine("Session {0}: {1}", Spid, e);
            }
            finally
            {
                Close();
                try { client.Close(); } catch { }
            }
        }

        void ReadRequests()
        {
            try
            {
                while (true)
                {
                    Request request = new Request();
                    request.Message = tds.Read(out request.Type, out request.Status);
                    if (request.Message == null) break;
                    if (request.Type == PacketType.Attention)
                    {
                        System.Threading.Interlocked.Increment(ref attentionsPending);
                        Interrupt();
                    }
                    requests.Add(request);
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
            finally
            {
                requests.CompleteAdding();
            }
        }

        /// <summary>Stops the SQLite statement running on this session's connection (sqlite3_interrupt).</summary>
        void Interrupt()
        {
            try
            {
                SqliteConnection c = conn;
                if (c == null) return;
                object sqlite = typeof(SqliteConnection).GetField("_sql", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(c);
                if (sqlite != null) sqlite.GetType().GetMethod("Cancel", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(sqlite, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Session {0}: cannot interrupt: {1}", Spid, e.Message);
            }
        }

        public void Close()
        {
            Server.RemoveSession(this);
            CloseDatabase();
        }

        /// <summary>Ends the session from another one (KILL).</summary>
        public void Kill()
        {
            Killed = true;
            Interrupt();
            try { if (client != null) client.Client.Shutdown(SocketShutdown.Both); } catch { }
            try { if (client != null) client.Close(); } catch { }
        }

        /// <summary>
        /// Resets only NOCOUNT, an open transaction and the current database; SQL Server's
        /// connection reset also restores the other SET options and drops temporary tables.
        /// </summary>
        void ResetConnection(bool resetTransaction)
        {
            noCount = false;
            if (resetTransaction && inTransaction) EndTransaction(false, false);
            if (!Uses(LoginDatabase))
            {
                DatabaseInfo db = Server.Find(LoginDatabase);
                if (db != null) Open(db);
            }
        }
        #endregion

        #region Login
        bool Handshake()
        {
            byte type, status;
            byte[] message = tds.Read(out type, out status);
            if (message == null) return false;
            if (type == PacketType.PreLogin)
            {
                // The client's pre-login options are not read, so the same fixed answer goes out
                // every time.
                tds.Write(PacketType.TabularResult, PreLoginResponse(), 0);
                message = tds.Read(out type, out status);
                if (message == null) return false;
            }
            if (type != PacketType.Login7) return false;

            Login7 login = new Login7(message);
            output = new TokenWriter();
            Spid = Server.AddSession(this);
            LoginName = login.UserName;
            HostName = login.HostName;
            AppName = login.AppName;
            ClientPid = login.ClientPid;
            string requested = string.IsNullOrEmpty(login.Database) ? "master" : login.Database;

            // Only SQL authentication as the one configured login is accepted; SQL Server also
            // knows its other logins and Windows authentication, which this check refuses.
            if (!string.Equals(login.UserName, Server.Login, StringComparison.OrdinalIgnoreCase) || login.Password != Server.Password)
            {
                return Refuse(18456, 14, 1, "Login failed for user '" + login.UserName + "'.");
            }
            DatabaseInfo db = Server.Find(requested);
            string refusal = db == null ? null : CheckSingleUser(db);
            if (db == null || refusal != null)
            {
                if (db == null) output.Message(true, 4060, 1, 11, "Cannot open database \"" + requested + "\" requested by the login. The login failed.", ServerName, "", 1);
                else output.Message(true, 924, 1, 14, refusal, ServerName, "", 1);
                return Refuse(18456, 14, 1, "Login failed for user '" + login.UserName + "'.");
            }

            Open(db);
            LoginDatabase = Database;
            output.EnvChange(1, Database, "master");
            output.Message(false, 5701, 2, 0, "Changed database context to '" + Database + "'.", ServerName, "", 1);
            output.EnvChangeBinary(7, TokenWriter.Collation, null);
            output.EnvChange(2, "us_english", "");
            output.Message(false, 5703, 1, 0, "Changed language setting to us_english.", ServerName, "", 1);
            output.LoginAck(Server.TdsVersion, "Microsoft SQL Server", Server.VersionMajor, Server.VersionMinor, Server.VersionBuild);
            int packetSize = login.PacketSize >= 512 && login.PacketSize <= 32767 ? login.PacketSize : 4096;
            output.EnvChange(4, packetSize.ToString(), "4096");
            output.DoneToken(Done.TokenDone, Done.Final, 0, 0);
            tds.Write(PacketType.TabularResult, output.ToArray(), Spid);
            tds.PacketSize = packetSize;
            return true;
        }

        bool Refuse(int number, byte severity, byte state, string text)
        {
            output.Message(true, number, state, severity, text, ServerName, "", 1);
            output.DoneToken(Done.TokenDone, Done.Error, 0, 0);
            tds.Write(PacketType.TabularResult, output.ToArray(), Spid);
            return false;
        }

        static byte[] PreLoginResponse()
        {
            // VERSION, ENCRYPTION (not supported), INSTOPT, MARS, terminator
            byte[][] data =
            {
                new byte[] { Server.VersionMajor, Server.VersionMinor, (byte)(Server.VersionBuild >> 8), unchecked((byte)Server.VersionBuild), 0, 0 },
                new byte[] { 2 }, new byte[] { 0 }, new byte[] { 0 }
            };
            byte[] tokens = { 0, 1, 2, 4 };
            MemoryStream ms = new MemoryStream();
            int offset = tokens.Length * 5 + 1;
            for (int i = 0; i < tokens.Length; i++)
            {
                ms.WriteByte(tokens[i]);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(data[i].Length >> 8)); ms.WriteByte((byte)data[i].Length);
                offset += data[i].Length;
            }
            ms.WriteByte(0xFF);
            foreach (byte[] d in data) ms.Write(d, 0, d.Length);
            return ms.ToArray();
        }

        class Login7
        {
            public string HostName, UserName, Password, AppName, Database;
            public int PacketSize, ClientPid;

            public Login7(byte[] m)
            {
                PacketSize = BitConverter.ToInt32(m, 8);
                ClientPid = BitConverter.ToInt32(m, 16);
                HostName = Text(m, 36);
                UserName = Text(m, 40);
                AppName = Text(m, 48);
                Database = Text(m, 68);
                int offset = BitConverter.ToUInt16(m, 44), length = BitConverter.ToUInt16(m, 46);
                byte[] pwd = new byte[length * 2];
                for (int i = 0; i < pwd.Length; i++)
                {
                    byte b = (byte)(m[offset + i] ^ 0xA5);
                    pwd[i] = (byte)((b << 4) | (b >> 4));
                }
                Password = Encoding.Unicode.GetString(pwd);
            }

            static string Text(byte[] m, int at)
            {
                int offset = BitConverter.ToUInt16(m, at), length = BitConverter.ToUInt16(m, at + 2);
                return Encoding.Unicode.GetString(m, offset, length * 2);
            }
        }

        public static string ServerName { get { return Environment.MachineName; } }
        #endregion

        #region Database connection
        string CheckSingleUser(DatabaseInfo db)
        {
            if (db.UserAccess != "SINGLE_USER") return null;
            if (Server.Sessions().Any(s => s != this && s.DatabasesInUse().Contains(db.Name, StringComparer.OrdinalIgnoreCase)))
                return "Database '" + db.Name + "' is already open and can only have one user at a time.";
            return null;
        }

        void Open(DatabaseInfo db)
        {
            CloseDatabase();
            conn = Server.OpenFile(db.File);
            Database = db.Name;
        }

        void CloseDatabase()
        {
            if (conn != null)
            {
                try { if (inTransaction) Server.Run(conn, "ROLLBACK"); } catch { }
                inTransaction = false;
                conn.Dispose();
                conn = null;
            }
            attached.Clear();
        }

        void Use(string name)
        {
            DatabaseInfo db = Server.Find(name);
            if (db == null) throw new SqlError(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            if (db.Name.Equals(Database, StringComparison.OrdinalIgnoreCase)) return;
            string refusal = CheckSingleUser(db);
            if (refusal != null) throw new SqlError(924, 14, refusal);
            // SQL Server allows USE inside a transaction; here the switch opens a new connection,
            // and CloseDatabase would roll the open transaction back.
            if (inTransaction) throw new SqlError(50000, 16, "The stand-in cannot change the database inside a transaction.");
            string old = Database;
            Open(db);
            output.EnvChange(1, Database, old);
            output.Message(false, 5701, 1, 0, "Changed database context to '" + Database + "'.", ServerName, "", 1);
        }

        /// <summary>Makes another database reachable from this connection under its own name.</summary>
        string Attach(string name)
        {
            DatabaseInfo db = Server.Find(name);
            if (db == null) throw new SqlError(911, 16, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            if (db.Name.Equals(Database, StringComparison.OrdinalIgnoreCase)) return null;
            if (!attached.Contains(db.Name))
            {
                string refusal = CheckSingleUser(db);
                if (refusal != null) throw new SqlError(924, 14, refusal);
                if (inTransaction) throw new SqlError(50000, 16, "The stand-in cannot reach database '" + db.Name + "' for the first time inside a transaction.");
                // SQL Server sets no such limit; here, once 8 databases are attached, all of them
                // are detached before the next is attached.
                if (attached.Count >= 8)
                {
                    foreach (string a in attached) Server.Run(conn, "DETACH DATABASE " + TSql.Quote(a));
                    attached.Clear();
                }
                Server.Run(conn, "ATTACH DATABASE " + TSql.Literal(db.File) + " AS " + TSql.Quote(db.Name));
                attached.Add(db.Name);
            }
            return TSql.Quote(db.Name);
        }

        /// <summary>The names of the databases this session is in or has reached.</summary>
        public IEnumerable<string> DatabasesInUse()
        {
            // Attached databases count as in use, so DROP DATABASE and the single-user check see
            // this session in every database it has reached, whereas SQL Server refuses a drop
            // only for sessions whose current database it is.
            if (Database != null) yield return Database;
            foreach (string a in attached) yield return a;
        }
        #endregion

        #region Requests
        static void ReadAllHeaders(BinaryReader r)
        {
            uint total = r.ReadUInt32();
            r.ReadBytes((int)total - 4);
        }

        void Batch(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            ReadAllHeaders(r);
            string sql = Encoding.Unicode.GetString(message, (int)r.BaseStream.Position, message.Length - (int)r.BaseStream.Position);
            ExecuteBatch(sql, null, false);
        }

        void Rpc(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            ReadAllHeaders(r);
            while (r.BaseStream.Position < r.BaseStream.Length)
            {
                ushort nameLength = r.ReadUInt16();
                string proc;
                if (nameLength == 0xFFFF)
                {
                    ushort id = r.ReadUInt16();
                    // Only procedure id 10 gets a name; the other ids SQL Server serves, such as
                    // sp_prepare and sp_prepexec, are not mapped.
                    proc = id == 10 ? "sp_executesql" : "#" + id;
                }
                else proc = Encoding.Unicode.GetString(r.ReadBytes(nameLength * 2));
                r.ReadUInt16(); // option flags
                List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
                List<int> outputs = new List<int>();
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    if (message[r.BaseStream.Position] == 0x80 || message[r.BaseStream.Position] == 0xFF) { r.ReadByte(); break; }
                    int len = r.ReadByte();
                    string name = Encoding.Unicode.GetString(r.ReadBytes(len * 2));
                    if ((r.ReadByte() & 0x01) != 0) outputs.Add(args.Count); // by reference: an output parameter
                    args.Add(new KeyValuePair<string, object>(name, TdsValueReader.ReadParameter(r)));
                }
                if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    string stmt = args.Count > 0 ? args[0].Value as string : null;
                    Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    // The second argument, the parameter declarations, is skipped, so values keep
                    // the types the client sent instead of being converted to the declared types
                    // as SQL Server does.
                    for (int i = 2; i < args.Count; i++) parameters[args[i].Key] = args[i].Value;
                    ExecuteBatch(stmt ?? "", parameters, true, outputs.Select(i => new KeyValuePair<int, string>(i, args[i].Key)).ToList());
                }
                else
                {
                    ExecuteRpcProcedure(proc, args);
                }
            }
        }

        void ExecuteRpcProcedure(string proc, List<KeyValuePair<string, object>> args)
        {
            try
            {
                List<Tok> name = TSql.Tokenize(proc);
                CallProcedure(name.Where(t => t.IsName).Select(t => t.Text).ToList(), args);
                output.ReturnStatus(0);
                output.DoneToken(Done.TokenDoneProc, Done.Final, 0, 0);
            }
            catch (SqlError e)
            {
                Error(e);
                output.ReturnStatus(-6);
                output.DoneToken(Done.TokenDoneProc, Done.Error, 0, 0);
            }
            catch (SqliteException e)
            {
                Error(Translate(e));
                output.ReturnStatus(-6);
                output.DoneToken(Done.TokenDoneProc, Done.Error, 0, 0);
            }
        }

        void TransactionManager(byte[] message)
        {
            BinaryReader r = new BinaryReader(new MemoryStream(message));
            ReadAllHeaders(r);
            ushort request = r.ReadUInt16();
            switch (request)
            {
                case 5: BeginTransaction(); break;                     // TM_BEGIN_XACT
                case 7: EndTransaction(true, true); break;             // TM_COMMIT_XACT
                case 8: EndTransaction(false, true); break;            // TM_ROLLBACK_XACT
                // A savepoint request is acknowledged but saves nothing, unlike SQL Server, which
                // creates the savepoint.
                case 9: break;                                         // TM_SAVE_XACT
                default: throw new SqlError(3933, 16, "Distributed transactions are not supported by the stand-in.");
            }
            output.DoneToken(Done.TokenDone, Done.Final, 0, 0);
        }

        void BeginTransaction()
        {
            // A nested BEGIN is ignored, so the first COMMIT ends the whole transaction, whereas
            // SQL Server counts nesting levels and commits only at the outermost COMMIT.
            if (inTransaction) return;
            // IMMEDIATE takes SQLite's write lock on the whole database file at once, so
            // concurrent transactions wait for each other, unlike SQL Server's row and page locks.
            Server.Run(conn, "BEGIN IMMEDIATE");
            inTransaction = true;
            transactionId = System.Threading.Interlocked.Increment(ref lastTransactionId);
            output.EnvChangeBinary(8, BitConverter.GetBytes(transactionId), null);
        }

        void EndTransaction(bool commit, bool report)
        {
            if (!inTransaction)
            {
                if (commit) throw new SqlError(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
                throw new SqlError(3903, 16, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            }
            Server.Run(conn, commit ? "COMMIT" : "ROLLBACK");
            inTransaction = false;
            if (report) output.EnvChangeBinary((byte)(commit ? 9 : 10), null, BitConverter.GetBytes(transactionId));
        }
        #endregion

        #region Batches
        /// <summary>For scripts: runs one batch and returns its first error, or null.</summary>
        public string ExecuteScriptBatch(string sql)
        {
            Current = this;
            output = new TokenWriter();
            scriptError = null;
            ExecuteBatch(sql, null, false);
            return scriptError;
        }

        void ExecuteBatch(string sql, Dictionary<string, object> parameters, bool rpc, List<KeyValuePair<int, string>> outputs = null)
        {
            byte done = rpc ? Done.TokenDoneInProc : Done.TokenDone;
            List<List<Tok>> statements;
            try
            {
                statements = TSql.Split(TSql.Tokenize(sql));
            }
            catch (SqlError e)
            {
                Error(e);
                output.DoneToken(rpc ? Done.TokenDoneProc : Done.TokenDone, Done.Error, 0, 0);
                return;
            }
            ushort tran = 0;
            if (parameters == null) parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < statements.Count; i++)
            {
                try
                {
                    ushort curCmd;
                    long count = ExecuteStatement(statements[i], parameters, out curCmd);
                    tran = inTransaction ? Done.InTransaction : (ushort)0;
                    ushort status = (ushort)(tran | (count >= 0 && !(noCount && curCmd != Done.CmdSelect) ? Done.Count : 0));
                    if (rpc || i < statements.Count - 1) status |= Done.More;
                    output.DoneToken(done, status, curCmd, Math.Max(count, 0));
                }
                catch (SqlError e)
                {
                    Error(e);
                    output.DoneToken(done, (ushort)(Done.Error | (rpc ? Done.More : 0)), 0, 0);
                    if (rpc) break;
                    // The rest of the batch is skipped after any error, whereas SQL Server goes on
                    // with the next statement after statement-level errors such as a key
                    // violation, unless XACT_ABORT is on.
                    return;
                }
                catch (SqliteException e)
                {
                    if (attentionsPending > 0) return; // stopped by the client: answered with the attention's DONE
                    Error(Translate(e));
                    output.DoneToken(done, (ushort)(Done.Error | (rpc ? Done.More : 0)), 0, 0);
                    if (rpc) break;
                    return;
                }
            }
            if (statements.Count == 0 && !rpc) output.DoneToken(Done.TokenDone, Done.Final, 0, 0);
            if (rpc)
            {
                output.ReturnStatus(0);
                foreach (KeyValuePair<int, string> o in outputs ?? new List<KeyValuePair<int, string>>())
                {
                    object value;
                    parameters.TryGetValue(o.Value, out value);
                    // Output parameters go back typed from their values, and as nvarchar when
                    // null, whereas SQL Server returns each with its declared type.
                    Column c = new Column(o.Value, SqlType.NVarChar);
                    TypeOf(c, null, value == null ? new List<object>() : new List<object> { value });
                    if (value == null) c.Type = SqlType.NVarChar;
                    output.ReturnValue((ushort)o.Key, c, ToColumn(c, value));
                }
                output.DoneToken(Done.TokenDoneProc, tran, 0, 0);
            }
        }

        void Error(SqlError e)
        {
            if (scriptError == null) scriptError = "Msg " + e.Number + ": " + e.Message;
            output.Message(true, e.Number, e.State, e.Severity, e.Message, ServerName, "", 1);
        }

        public void Info(string text)
        {
            output.Message(false, 0, 1, 0, text, ServerName, "", 1);
        }

        static SqlError Translate(SqliteException e)
        {
            // SQLSTANDIN_DEBUG=1 prints each SQLite failure
            if (Environment.GetEnvironmentVariable("SQLSTANDIN_DEBUG") != null) Console.Error.WriteLine(e);
            string m = e.Message;
            int nl = m.IndexOf('\n');
            string detail = nl >= 0 ? m.Substring(nl + 1).Trim() : m;
            System.Text.RegularExpressions.Match match;
            if ((match = System.Text.RegularExpressions.Regex.Match(detail, @"no such table: (?:\w+\.)?(.+)$")).Success)
                return new SqlError(208, 16, "Invalid object name '" + match.Groups[1].Value + "'.");
            if ((match = System.Text.RegularExpressions.Regex.Match(detail, @"no such function: (.+)$")).Success)
                return new SqlError(195, 15, "'" + match.Groups[1].Value + "' is not a recognized built-in function name.");
            if ((match = System.Text.RegularExpressions.Regex.Match(detail, @"(?:no such column: |has no column named )(.+)$")).Success)
                return new SqlError(207, 16, "Invalid column name '" + match.Groups[1].Value + "'.");
            // Every uniqueness failure becomes 2627, though SQL Server reports 2601 for a unique
            // index that is not a constraint, and its message names the object and key instead of
            // carrying SQLite's text.
            if (detail.Contains("UNIQUE constraint failed") || detail.Contains("is not unique"))
                return new SqlError(2627, 14, "Violation of UNIQUE KEY constraint. Cannot insert duplicate key. (" + detail + ")");
            if (detail.Contains("already exists"))
                return new SqlError(2714, 16, "There is already an object named in the database. (" + detail + ")");
            if (detail.Contains("NOT NULL constraint failed"))
                return new SqlError(515, 16, "Cannot insert the value NULL into column. (" + detail + ")");
            if (detail.Contains("syntax error"))
                return new SqlError(102, 15, "Incorrect syntax. (" + detail + ")");
            // A wait ends here after SQLite's 30-second busy timeout, whereas SQL Server by
            // default waits for a lock indefinitely and raises 1222 only under SET LOCK_TIMEOUT.
            if (detail.Contains("locked") || detail.Contains("busy"))
                return new SqlError(1222, 16, "Lock request time out period exceeded. (" + detail + ")");
            return new SqlError(50000, 16, detail);
        }

        long ExecuteStatement(List<Tok> s, Dictionary<string, object> parameters, out ushort curCmd)
        {
            curCmd = Done.CmdNone;
            Tok first = s[0];
            string text = TSql.Text(s);
            if (first.Is("USE") && s.Count == 2 && s[1].IsName) { Use(s[1].Text); return -1; }
            if (first.Is("BEGIN") && s.Count >= 2 && (s[1].Is("TRAN") || s[1].Is("TRANSACTION"))) { BeginTransaction(); return -1; }
            // A name after TRAN is ignored, so ROLLBACK TRAN to a savepoint rolls back the whole
            // transaction, unlike SQL Server.
            if ((first.Is("COMMIT") || first.Is("ROLLBACK")) && (s.Count == 1 || s[1].Is("TRAN") || s[1].Is("TRANSACTION") || s[1].Is("WORK")))
            {
                EndTransaction(first.Is("COMMIT"), true);
                return -1;
            }
            if (first.Is("DECLARE")) { Declare(s, parameters); return -1; }
            if (first.Is("SET") && s.Count >= 3 && s[1].Kind == TokKind.Variable && s[2].IsOp("="))
            {
                parameters[s[1].Text] = Evaluate(s.Skip(3).ToList(), parameters);
                return -1;
            }
            if (first.Is("SELECT") && AssignSelect(s, parameters)) return -1;
            if (first.Is("SET"))
            {
                // Every other SET option, such as XACT_ABORT, DATEFIRST or LOCK_TIMEOUT, is
                // accepted and ignored, though SQL Server applies it.
                if (s.Count >= 3 && s[1].Is("NOCOUNT")) noCount = s[2].Is("ON");
                return -1;
            }
            // Only the name is used; ON, COLLATE and other clauses that SQL Server would honour
            // are ignored.
            if (first.Is("CREATE") && s.Count >= 3 && s[1].Is("DATABASE") && s[2].IsName) { Server.CreateDatabase(s[2].Text); return -1; }
            if (first.Is("DROP") && s.Count >= 3 && s[1].Is("DATABASE") && s[2].IsName) { Server.DropDatabase(s[2].Text); return -1; }
            if (first.Is("PRINT"))
            {
                ResultSet value = Query("SELECT " + TSql.Translate(s.Skip(1).ToList(), ResolveName), s, parameters);
                Info(value.Rows.Count > 0 ? System.Convert.ToString(value.Rows[0][0]) : "");
                return -1;
            }
            if (first.Is("EXEC") || first.Is("EXECUTE"))
            {
                ExecStatement(s.Skip(1).ToList(), parameters);
                return -1;
            }
            long special;
            if (SystemStatement(s, out special)) return special;
            if (first.Is("IF") || first.Is("RESTORE") || first.Is("SAVE") || first.Is("BEGIN"))
                throw new SqlError(50000, 16, "The stand-in does not run '" + first.Text.ToUpperInvariant() + "' statements.");
            // SQL Server lets the EXEC keyword be left out only for the first statement of a
            // batch; here any statement starting with an unlisted word is called as a procedure.
            if (first.Kind == TokKind.Word && !TSqlStarts.Contains(first.Text))
            {
                // a batch that starts with a procedure name runs it
                ExecStatement(s, parameters);
                return -1;
            }

            string sql = TSql.Translate(s, ResolveName);
            if (first.Is("SELECT") || first.Is("WITH") || first.Is("VALUES"))
            {
                curCmd = Done.CmdSelect;
                ResultSet rs = Query(sql, s, parameters);
                output.ColMetadata(rs.Columns);
                foreach (object[] row in rs.Rows) output.Row(rs.Columns, row);
                return rs.Rows.Count;
            }
            if (first.Is("INSERT")) curCmd = Done.CmdInsert;
            else if (first.Is("UPDATE")) curCmd = Done.CmdUpdate;
            else if (first.Is("DELETE")) curCmd = Done.CmdDelete;
            int changed = NonQuery(sql, s, parameters);
            return curCmd == Done.CmdNone ? -1 : changed;
        }

        object Evaluate(List<Tok> expression, Dictionary<string, object> parameters)
        {
            ResultSet v = Query("SELECT " + TSql.Translate(expression, ResolveName), expression, parameters);
            return v.Rows.Count > 0 ? v.Rows[0][0] : null;
        }

        /// <summary>DECLARE @a type [= value] [, @b type [= value]]</summary>
        void Declare(List<Tok> s, Dictionary<string, object> parameters)
        {
            List<Tok> list = new List<Tok> { new Tok(TokKind.Op, "(") };
            list.AddRange(s.Skip(1));
            list.Add(new Tok(TokKind.Op, ")"));
            int close;
            foreach (List<Tok> item in TSql.Arguments(list, 0, out close))
            {
                if (item.Count == 0 || item[0].Kind != TokKind.Variable) throw new SqlError(102, 15, "Incorrect syntax near 'DECLARE'.");
                int eq = item.FindIndex(t => t.IsOp("="));
                // The declared type is ignored, so the variable keeps whatever the expression
                // yields, whereas SQL Server converts it: DECLARE @i int = '5' holds 5 there but
                // the text '5' here.
                parameters[item[0].Text] = eq > 0 ? Evaluate(item.Skip(eq + 1).ToList(), parameters) : null;
            }
        }

        /// <summary>SELECT @a = expr, @b = expr [FROM ...]: the values of the last row go into the variables.</summary>
        bool AssignSelect(List<Tok> s, Dictionary<string, object> parameters)
        {
            List<string> targets = new List<string>();
            List<Tok> query = new List<Tok>();
            int depth = 0;
            bool inList = true, itemStart = true;
            for (int i = 0; i < s.Count; i++)
            {
                Tok t = s[i];
                if (t.IsOp("(")) depth++;
                if (t.IsOp(")")) depth--;
                if (depth == 0 && (t.Is("FROM") || t.Is("WHERE") || t.Is("GROUP") || t.Is("ORDER") || t.Is("UNION") || t.Is("INTO"))) inList = false;
                if (inList && depth == 0 && itemStart && i > 0 && t.Kind == TokKind.Variable && i + 1 < s.Count && s[i + 1].IsOp("="))
                {
                    targets.Add(t.Text);
                    i++;
                    itemStart = false;
                    continue;
                }
                itemStart = i == 0 || (depth == 0 && t.IsOp(",")) || t.Is("DISTINCT");
                query.Add(t);
            }
            if (targets.Count == 0) return false;
            ResultSet rs = Query(TSql.Translate(query, ResolveName), s, parameters);
            if (rs.Rows.Count == 0) return true;
            object[] last = rs.Rows[rs.Rows.Count - 1];
            for (int i = 0; i < targets.Count && i < last.Length; i++) parameters[targets[i]] = last[i];
            return true;
        }

        static readonly HashSet<string> TSqlStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "WITH", "VALUES", "TRUNCATE", "REPLACE"
        };

        /// <summary>EXEC proc arg, arg | EXEC proc @name = arg</summary>
        void ExecStatement(List<Tok> s, Dictionary<string, object> parameters)
        {
            int i = 0;
            List<string> name = new List<string>();
            if (i < s.Count && s[i].IsName) name.Add(s[i++].Text);
            while (name.Count > 0 && i < s.Count && s[i].IsOp("."))
            {
                i++;
                if (i < s.Count && s[i].IsName) name.Add(s[i++].Text);
                else name.Add(null);
            }
            if (name.Count == 0) throw new SqlError(102, 15, "Incorrect syntax near 'EXEC'.");
            List<KeyValuePair<string, object>> args = new List<KeyValuePair<string, object>>();
            List<Tok> rest = s.Skip(i).ToList();
            List<Tok> arg = new List<Tok>();
            foreach (Tok t in rest.Concat(new[] { new Tok(TokKind.Op, ",") }))
            {
                if (!t.IsOp(",")) { arg.Add(t); continue; }
                if (arg.Count == 0) continue;
                string argName = "";
                if (arg.Count >= 3 && arg[0].Kind == TokKind.Variable && arg[1].IsOp("=")) { argName = arg[0].Text; arg = arg.Skip(2).ToList(); }
                object value;
                if (arg.Count == 1 && arg[0].Kind == TokKind.Variable)
                {
                    parameters.TryGetValue(arg[0].Text, out value);
                }
                else if (arg.Count == 1 && arg[0].Kind == TokKind.String) value = arg[0].Text;
                else if (arg.Count == 1 && arg[0].Kind == TokKind.Word) value = arg[0].Text; // EXEC xp_msver ProductVersion
                else if (arg.Count == 1 && arg[0].Is("NULL")) value = null;
                else
                {
                    ResultSet v = Query("SELECT " + TSql.Translate(arg, ResolveName), arg, parameters);
                    value = v.Rows.Count > 0 ? v.Rows[0][0] : null;
                }
                args.Add(new KeyValuePair<string, object>(argName, value));
                arg = new List<Tok>();
            }
            CallProcedure(name, args);
        }

        /// <summary>Runs a procedure by its (possibly qualified) name.</summary>
        void CallProcedure(List<string> name, List<KeyValuePair<string, object>> args)
        {
            string proc = name[name.Count - 1];
            string db = name.Count >= 3 ? name[name.Count - 3] : null;
            if (proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                for (int i = 2; i < args.Count; i++) parameters[args[i].Key] = args[i].Value;
                foreach (List<Tok> s in TSql.Split(TSql.Tokenize(args.Count > 0 ? System.Convert.ToString(args[0].Value) : "")))
                {
                    ushort curCmd;
                    long count = ExecuteStatement(s, parameters, out curCmd);
                    output.DoneToken(Done.TokenDoneInProc, (ushort)(Done.More | (count >= 0 ? Done.Count : 0)), curCmd, Math.Max(count, 0));
                }
                return;
            }
            if (!SystemProcedure(db ?? Database, proc, args.Select(a => a.Value).ToList()))
                throw new SqlError(2812, 16, "Could not find stored procedure '" + string.Join(".", name.Select(n => n ?? "")) + "'.");
        }
        #endregion

        #region SQLite
        string ResolveName(string db, string schema, string obj)
        {
            string system = SystemObject(db, obj);
            if (system != null) return system;
            if (db == null && schema == null) return null;
            if (db == null || db.Equals(Database, StringComparison.OrdinalIgnoreCase)) return TSql.Quote(obj);
            string alias = Attach(db);
            return alias == null ? TSql.Quote(obj) : alias + "." + TSql.Quote(obj);
        }

        SqliteCommand Command(string sql, List<Tok> source, Dictionary<string, object> parameters)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            cmd.CommandTimeout = 30;
            if (parameters != null)
            {
                foreach (string name in source.Where(t => t.Kind == TokKind.Variable && !t.Text.StartsWith("@@")).Select(t => t.Text).Distinct(StringComparer.OrdinalIgnoreCase))
                {
                    object value;
                    if (!parameters.TryGetValue(name, out value))
                        throw new SqlError(137, 15, "Must declare the scalar variable \"" + name + "\".");
                    cmd.Parameters.Add(new SqliteParameter(name, ToSqlite(value)));
                }
            }
            return cmd;
        }

        static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is DateTime) return TSql.FormatDate((DateTime)value);
            if (value is bool) return (bool)value ? 1L : 0L;
            // Decimals go to SQLite as double, so digits beyond double precision are lost, unlike
            // SQL Server's exact decimal arithmetic.
            if (value is decimal) return (double)(decimal)value;
            if (value is byte || value is short || value is int) return System.Convert.ToInt64(value);
            return value;
        }

        public int NonQuery(string sql, List<Tok> source, Dictionary<string, object> parameters)
        {
            using (SqliteCommand cmd = Command(sql, source, parameters))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public ResultSet Query(string sql, List<Tok> source, Dictionary<string, object> parameters)
        {
            using (SqliteCommand cmd = Command(sql, source, parameters))
            using (SqliteDataReader r = cmd.ExecuteReader())
            {
                return Materialize(r);
            }
        }

        /// <summary>Reads a SQLite result and gives each column the SQL Server type its declaration or its values call for.</summary>
        static ResultSet Materialize(SqliteDataReader r)
        {
            ResultSet rs = new ResultSet();
            int n = r.FieldCount;
            string[] declared = new string[n];
            bool typed = false;
            while (r.Read())
            {
                if (!typed) { for (int i = 0; i < n; i++) declared[i] = DeclaredType(r, i); typed = true; }
                object[] row = new object[n];
                for (int i = 0; i < n; i++) row[i] = Value(r, i);
                rs.Rows.Add(row);
            }
            if (!typed) for (int i = 0; i < n; i++) declared[i] = DeclaredType(r, i);
            for (int i = 0; i < n; i++)
            {
                Column c = new Column(r.GetName(i), SqlType.Int);
                List<object> values = rs.Rows.Select(row => row[i]).Where(v => v != null).ToList();
                TypeOf(c, declared[i], values);
                foreach (object[] row in rs.Rows) row[i] = ToColumn(c, row[i]);
                rs.Columns.Add(c);
            }
            return rs;
        }

        static string DeclaredType(SqliteDataReader r, int i)
        {
            try
            {
                string t = r.GetDataTypeName(i);
                // without a declaration Mono.Data.Sqlite names the CLR type of the value
                if (t == null || new[] { "Int64", "Double", "String", "Byte[]", "Object", "DBNull", "" }.Contains(t)) return null;
                return t.ToUpperInvariant();
            }
            catch { return null; }
        }

        static object Value(SqliteDataReader r, int i)
        {
            if (r.IsDBNull(i)) return null;
            try { return r.GetValue(i); }
            catch
            {
                try { return r.GetString(i); } catch { return null; }
            }
        }

        /// <summary>
        /// A column with no declared type and no non-null value goes out as int, whereas SQL Server
        /// types it from the expression.
        /// </summary>
        static void TypeOf(Column c, string decl, List<object> values)
        {
            // Every declared DATE or TIME type becomes datetime, while SQL Server 2008 sends date,
            // time and datetime2 as types of their own.
            if (decl != null)
            {
                if (decl.Contains("BIGINT")) c.Type = SqlType.BigInt;
                else if (decl.Contains("SMALLINT")) c.Type = SqlType.SmallInt;
                else if (decl.Contains("TINYINT")) c.Type = SqlType.TinyInt;
                else if (decl.Contains("INT")) c.Type = values.Any(v => IsInteger(v) && !FitsInt(v)) ? SqlType.BigInt : SqlType.Int;
                else if (decl.Contains("BIT") || decl.Contains("BOOL")) c.Type = SqlType.Bit;
                else if (decl.Contains("FLOAT") || decl.Contains("REAL") || decl.Contains("DOUBLE")) c.Type = SqlType.Float;
                else if (decl.Contains("DEC") || decl.Contains("NUMERIC") || decl.Contains("MONEY"))
                {
                    c.Type = SqlType.Decimal;
                    System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(decl, @"\(\s*\d+\s*,\s*(\d+)\s*\)");
                    // MONEY columns become decimal with scale 4, unlike SQL Server, which sends
                    // the money type; the precision in the declaration is not used.
                    c.Scale = (byte)(m.Success ? Math.Min(28, int.Parse(m.Groups[1].Value)) : decl.Contains("MONEY") ? 4 : 0);
                }
                else if (decl.Contains("DATE") || decl.Contains("TIME") && !decl.Contains("TIMESTAMP")) c.Type = SqlType.DateTime;
                else if (decl.Contains("BINARY") || decl.Contains("IMAGE") || decl.Contains("BLOB") || decl.Contains("TIMESTAMP") || decl.Contains("ROWVERSION")) c.Type = SqlType.VarBinary;
                else c.Type = SqlType.NVarChar;
            }
            else if (values.Count == 0) c.Type = SqlType.Int;
            else if (values.All(v => v is bool)) c.Type = SqlType.Bit;
            else if (values.All(IsInteger)) c.Type = values.All(FitsInt) ? SqlType.Int : SqlType.BigInt;
            else if (values.All(v => v is decimal)) { c.Type = SqlType.Decimal; c.Scale = (byte)values.Max(v => (decimal.GetBits((decimal)v)[3] >> 16) & 0xFF); }
            else if (values.All(v => IsInteger(v) || v is double || v is float || v is decimal)) c.Type = SqlType.Float;
            else if (values.All(v => v is DateTime || (v is string && TSql.DateText.IsMatch((string)v)))) c.Type = SqlType.DateTime;
            else if (values.All(v => v is byte[])) c.Type = SqlType.VarBinary;
            else c.Type = SqlType.NVarChar;

            if (c.Type == SqlType.NVarChar) c.Max = values.Any(v => Text(v).Length > 4000);
            if (c.Type == SqlType.VarBinary) c.Max = values.Any(v => v is byte[] && ((byte[])v).Length > 8000);
        }

        static bool IsInteger(object v) { return v is long || v is int || v is short || v is byte || v is sbyte || v is uint || v is ushort; }
        static bool FitsInt(object v) { long l = System.Convert.ToInt64(v); return l >= int.MinValue && l <= int.MaxValue; }
        static string Text(object v) { return v is DateTime ? TSql.FormatDate((DateTime)v) : System.Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture); }

        /// <summary>
        /// A value that does not convert becomes NULL instead of raising an error, unlike SQL
        /// Server, which fails the statement with a conversion error.
        /// </summary>
        static object ToColumn(Column c, object v)
        {
            if (v == null) return null;
            try
            {
                switch (c.Type)
                {
                    case SqlType.Int: case SqlType.BigInt: case SqlType.SmallInt: case SqlType.TinyInt:
                        if (v is string) { long l; return long.TryParse((string)v, out l) ? (object)l : null; }
                        if (v is double || v is float || v is decimal) return (long)System.Convert.ToDouble(v);
                        return v is bool ? ((bool)v ? 1L : 0L) : System.Convert.ToInt64(v);
                    case SqlType.Bit: return v is string ? (object)(((string)v).Trim() == "1" || ((string)v).Trim().ToLowerInvariant() == "true") : System.Convert.ToBoolean(v);
                    case SqlType.Float: return System.Convert.ToDouble(v, System.Globalization.CultureInfo.InvariantCulture);
                    case SqlType.Decimal: return System.Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture);
                    case SqlType.DateTime:
                        DateTime d;
                        return TSql.TryParseDate(v, out d) ? (object)d : null;
                    case SqlType.NVarChar: return v is byte[] ? Encoding.UTF8.GetString((byte[])v) : Text(v);
                    default: return v;
                }
            }
            catch (FormatException) { return null; }
            catch (InvalidCastException) { return null; }
            catch (OverflowException) { return null; }
        }
        #endregion
    }
}
