// Stands in for SQL Server: reads T-SQL batches and rewrites statements into the SQLite dialect, only as far as SQLite needs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    /// <summary>
    /// Tokenizes a T-SQL batch, splits it into statements at top-level semicolons and where a
    /// statement keyword starts a new one, and rewrites each statement's tokens into SQLite text.
    /// Translate first hands multi-part object names to a caller-supplied resolver, then rewrites
    /// hints, date literals, system variables, functions, TOP and CREATE TABLE column lists in
    /// place, and emits the tokens again with SQLite quoting. Tok objects may be changed in place
    /// during translation, so Translate copies only the list and not the tokens. The date helpers
    /// keep datetimes as one fixed text form so that they compare correctly as text.
    /// </summary>
    enum TokKind { Word, Quoted, String, Number, Binary, Variable, Op, Raw }

    class Tok
    {
        public TokKind Kind;
        public string Text;     // Word/Number/Op/Variable/Raw: as written; Quoted: the name; String: the value
        public Tok(TokKind kind, string text) { Kind = kind; Text = text; }

        public bool Is(string word) { return Kind == TokKind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase); }
        public bool IsOp(string op) { return Kind == TokKind.Op && Text == op; }
        public bool IsName { get { return Kind == TokKind.Word || Kind == TokKind.Quoted; } }
        public string Upper { get { return Text.ToUpperInvariant(); } }
        public override string ToString() { return TSql.Emit(this); }
    }

    class SqlError : Exception
    {
        public int Number; public byte Severity; public byte State;
        /// <summary>
        /// Every error made here carries state 1, whereas SQL Server reports a state that varies
        /// with where the error was raised.
        /// </summary>
        public SqlError(int number, byte severity, string message) : base(message) { Number = number; Severity = severity; State = 1; }
    }

    static class TSql
    {
        #region Tokenizer
        public static List<Tok> Tokenize(string sql)
        {
            List<Tok> toks = new List<Tok>();
            int i = 0, n = sql.Length;
            while (i < n)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && sql[i + 1] == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (i + 1 < n && sql[i] == '/' && sql[i + 1] == '*') { depth++; i += 2; }
                        else if (i + 1 < n && sql[i] == '*' && sql[i + 1] == '/') { depth--; i += 2; }
                        else i++;
                    } while (depth > 0 && i < n);
                    continue;
                }
                if ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\'') { i++; c = '\''; }
                if (c == '\'')
                {
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, 15, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (sql[i] == '\'') { if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    toks.Add(new Tok(TokKind.String, sb.ToString()));
                    continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"';
                    StringBuilder sb = new StringBuilder();
                    i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlError(105, 15, "Unclosed quotation mark after the character string '" + sb + "'.");
                        if (sql[i] == close) { if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; } i++; break; }
                        sb.Append(sql[i++]);
                    }
                    toks.Add(new Tok(TokKind.Quoted, sb.ToString()));
                    continue;
                }
                if (c == '0' && i + 1 < n && (sql[i + 1] == 'x' || sql[i + 1] == 'X'))
                {
                    int s = i; i += 2;
                    while (i < n && Uri.IsHexDigit(sql[i])) i++;
                    toks.Add(new Tok(TokKind.Binary, sql.Substring(s + 2, i - s - 2)));
                    continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
                {
                    int s = i;
                    while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                    if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || ((sql[i + 1] == '-' || sql[i + 1] == '+') && i + 2 < n && char.IsDigit(sql[i + 2]))))
                    {
                        i += 2;
                        while (i < n && char.IsDigit(sql[i])) i++;
                    }
                    toks.Add(new Tok(TokKind.Number, sql.Substring(s, i - s)));
                    continue;
                }
                if (c == '@' || char.IsLetter(c) || c == '_' || c == '#')
                {
                    int s = i;
                    i++;
                    while (i < n && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$')) i++;
                    string word = sql.Substring(s, i - s);
                    toks.Add(new Tok(c == '@' ? TokKind.Variable : TokKind.Word, word));
                    continue;
                }
                string two = i + 1 < n ? sql.Substring(i, 2) : null;
                if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "||")
                {
                    toks.Add(new Tok(TokKind.Op, two)); i += 2; continue;
                }
                toks.Add(new Tok(TokKind.Op, c.ToString()));
                i++;
            }
            return toks;
        }
        #endregion

        #region Statements
        static readonly HashSet<string> StatementStarts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "DROP", "ALTER", "EXEC", "EXECUTE", "USE", "BEGIN", "COMMIT",
            "ROLLBACK", "SET", "DECLARE", "PRINT", "KILL", "BACKUP", "TRUNCATE", "IF", "RESTORE", "SAVE"
        };

        /// <summary>Splits a batch into statements: at ';' and where a statement keyword starts a new one.</summary>
        public static List<List<Tok>> Split(List<Tok> toks)
        {
            List<List<Tok>> statements = new List<List<Tok>>();
            List<Tok> current = new List<Tok>();
            int depth = 0;
            bool sawSetOrValues = false;
            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                if (t.IsOp("(")) depth++;
                if (t.IsOp(")")) depth--;
                if (depth == 0 && t.IsOp(";"))
                {
                    if (current.Count > 0) statements.Add(current);
                    current = new List<Tok>(); sawSetOrValues = false;
                    continue;
                }
                if (depth == 0 && current.Count > 0 && t.Kind == TokKind.Word && StatementStarts.Contains(t.Text) && !Continues(current, t, toks, i, sawSetOrValues))
                {
                    statements.Add(current);
                    current = new List<Tok>(); sawSetOrValues = false;
                }
                if (depth == 0 && current.Count > 0 && (t.Is("SET") || t.Is("VALUES") || t.Is("SELECT"))) sawSetOrValues = true;
                current.Add(t);
            }
            if (current.Count > 0) statements.Add(current);
            return statements;
        }

        static bool Continues(List<Tok> current, Tok t, List<Tok> toks, int i, bool sawSetOrValues)
        {
            Tok first = current[0];
            Tok prev = current[current.Count - 1];
            if (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("ON") || prev.Is("FOR")) return true;
            if (t.Is("SELECT"))
            {
                if ((first.Is("INSERT") || first.Is("WITH")) && !sawSetOrValues) return true;
                if (first.Is("CREATE") && current.Any(x => x.Is("VIEW")) && prev.Is("AS")) return true;
                return false;
            }
            if (t.Is("SET")) return (first.Is("UPDATE") || first.Is("ALTER")) && !sawSetOrValues;
            if (t.Is("BEGIN") || t.Is("COMMIT") || t.Is("ROLLBACK") || t.Is("SAVE")) return false;
            if (t.Is("DELETE") || t.Is("UPDATE") || t.Is("INSERT")) return first.Is("CREATE") && current.Any(x => x.Is("TRIGGER"));
            return false;
        }
        #endregion

        #region Emitting
        public static string Quote(string name) { return "\"" + name.Replace("\"", "\"\"") + "\""; }
        public static string Literal(string value) { return "'" + value.Replace("'", "''") + "'"; }

        public static string Emit(Tok t)
        {
            switch (t.Kind)
            {
                case TokKind.Quoted: return Quote(t.Text);
                case TokKind.String: return Literal(t.Text);
                case TokKind.Binary: return "X'" + (t.Text.Length % 2 == 1 ? "0" : "") + t.Text + "'";
                case TokKind.Op:
                    if (t.Text == "!<") return ">=";
                    if (t.Text == "!>") return "<=";
                    return t.Text;
                default: return t.Text;
            }
        }

        public static string Emit(IList<Tok> toks)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < toks.Count; i++)
            {
                bool glue = i > 0 && (toks[i].IsOp(".") || toks[i - 1].IsOp(".") || (toks[i].IsOp("(") && toks[i - 1].Kind == TokKind.Word));
                if (i > 0 && !glue) sb.Append(' ');
                sb.Append(Emit(toks[i]));
            }
            return sb.ToString();
        }

        /// <summary>The statement as the client wrote it, for messages.</summary>
        public static string Text(IList<Tok> toks) { return Emit(toks); }
        #endregion

        #region Helpers
        public static int Close(List<Tok> toks, int open)
        {
            int depth = 0;
            for (int i = open; i < toks.Count; i++)
            {
                if (toks[i].IsOp("(")) depth++;
                else if (toks[i].IsOp(")")) { depth--; if (depth == 0) return i; }
            }
            throw new SqlError(102, 15, "Incorrect syntax near '('.");
        }

        /// <summary>Splits the tokens between an opening parenthesis and its match at top-level commas.</summary>
        public static List<List<Tok>> Arguments(List<Tok> toks, int open, out int close)
        {
            close = Close(toks, open);
            List<List<Tok>> args = new List<List<Tok>>();
            List<Tok> arg = new List<Tok>();
            int depth = 0;
            for (int i = open + 1; i < close; i++)
            {
                if (toks[i].IsOp("(")) depth++;
                if (toks[i].IsOp(")")) depth--;
                if (depth == 0 && toks[i].IsOp(",")) { args.Add(arg); arg = new List<Tok>(); continue; }
                arg.Add(toks[i]);
            }
            if (arg.Count > 0 || args.Count > 0) args.Add(arg);
            return args;
        }

        static Tok Raw(string text) { return new Tok(TokKind.Raw, text); }
        static Tok Word(string text) { return new Tok(TokKind.Word, text); }
        static Tok Op(string text) { return new Tok(TokKind.Op, text); }

        // '2024-01-31', '2024-01-31 10:00', '2024-01-31T10:00:00.5': datetimes are kept as 'yyyy-MM-dd HH:mm:ss[.fff]' text
        static readonly Regex IsoDate = new Regex(@"^(\d{4}-\d{2}-\d{2})(?:[T ](\d{2}:\d{2})(:\d{2})?(\.\d+)?)?$");

        public const string Now = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        #endregion

        #region Translation
        /// <summary>
        /// Rewrites one statement for SQLite. resolveName turns a multi-part object name (database, schema,
        /// object; null where left out) into the SQLite name to use, or null to leave it as written.
        /// </summary>
        public static string Translate(List<Tok> input, Func<string, string, string, string> resolveName)
        {
            List<Tok> toks = new List<Tok>(input);
            bool createTable = toks.Count > 1 && toks[0].Is("CREATE") && toks[1].Is("TABLE");

            // names: db.schema.object, schema.object, db..object
            for (int i = 0; i < toks.Count; i++)
            {
                if (!toks[i].IsName) continue;
                if (i > 0 && toks[i - 1].IsOp(".")) continue;
                List<string> parts = new List<string> { toks[i].Text };
                int j = i + 1;
                while (j < toks.Count && toks[j].IsOp("."))
                {
                    if (j + 1 < toks.Count && toks[j + 1].IsName) { parts.Add(toks[j + 1].Text); j += 2; }
                    else if (j + 1 < toks.Count && toks[j + 1].IsOp(".")) { parts.Add(null); j += 1; }
                    else break;
                }
                if (j < toks.Count && toks[j].IsOp("(") && parts.Count == 1) continue; // function call
                string resolved = null;
                if (parts.Count == 3) resolved = resolveName(parts[0], parts[1], parts[2]);
                else if (parts.Count == 2 && parts[0] != null && parts[0].Equals("dbo", StringComparison.OrdinalIgnoreCase)) resolved = resolveName(null, parts[0], parts[1]);
                else if (parts.Count == 1 && toks[i].Kind != TokKind.Raw) resolved = resolveName(null, null, parts[0]);
                if (resolved != null)
                {
                    toks.RemoveRange(i, j - i);
                    toks.Insert(i, Raw(resolved));
                }
            }

            for (int i = 0; i < toks.Count; i++)
            {
                Tok t = toks[i];
                Tok next = i + 1 < toks.Count ? toks[i + 1] : null;

                // table hints: WITH (NOLOCK) and (NOLOCK)
                if (t.IsOp("(") && next != null && next.Kind == TokKind.Word && IsHint(next.Text))
                {
                    // Locking and isolation hints are removed outright, so the locking SQL Server
                    // would apply for NOLOCK, UPDLOCK, HOLDLOCK and the like has no effect here.
                    int close = Close(toks, i);
                    int from = i > 0 && toks[i - 1].Is("WITH") ? i - 1 : i;
                    toks.RemoveRange(from, close - from + 1);
                    i = from - 1;
                    continue;
                }

                if (t.Kind == TokKind.String)
                {
                    Match m = IsoDate.Match(t.Text);
                    if (m.Success)
                    {
                        string time = m.Groups[2].Success ? m.Groups[2].Value + (m.Groups[3].Success ? m.Groups[3].Value : ":00") : "00:00:00";
                        t.Text = m.Groups[1].Value + " " + time + NormalizeFraction(m.Groups[4].Value);
                    }
                    continue;
                }

                if (t.Kind == TokKind.Variable)
                {
                    if (t.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) toks[i] = Raw("last_insert_rowid()");
                    else if (t.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase)) toks[i] = Raw("changes()");
                    else if (t.Text.StartsWith("@@")) toks[i] = Raw("SYSVAR(" + Literal(t.Text.Substring(2).ToUpperInvariant()) + ")");
                    continue;
                }

                if (t.Kind != TokKind.Word) continue;
                string u = t.Upper;

                if (u == "COLLATE" && next != null)
                {
                    next.Kind = TokKind.Raw;
                    // Any collation name containing _CI maps to NOCASE and every other one to
                    // BINARY. Accent, kana and width rules that SQL Server collations carry are
                    // not kept, and SQLite's NOCASE folds only ASCII letters.
                    next.Text = next.Text.ToUpperInvariant().Contains("_CI") ? "NOCASE" : "BINARY";
                    i++;
                    continue;
                }
                if (u == "CLUSTERED" || u == "NONCLUSTERED") { toks.RemoveAt(i); i--; continue; }

                if (next != null && next.IsOp("("))
                {
                    int close;
                    List<List<Tok>> args;
                    switch (u)
                    {
                        case "GETDATE":
                        case "SYSDATETIME":
                            close = Close(toks, i + 1);
                            toks.RemoveRange(i, close - i + 1);
                            // GETDATE and SYSDATETIME both become local time text with
                            // milliseconds, whereas SQL Server's SYSDATETIME has 100-nanosecond
                            // precision and GETDATE rounds to 1/300 second.
                            toks.Insert(i, Raw(Now));
                            // GETDATE() - 30: days
                            if (i + 2 < toks.Count && (toks[i + 1].IsOp("-") || toks[i + 1].IsOp("+")) && toks[i + 2].Kind == TokKind.Number)
                            {
                                string sign = toks[i + 1].Text == "-" ? "-" : "";
                                toks[i] = Raw("DATEADD('day', " + sign + toks[i + 2].Text + ", " + Now + ")");
                                toks.RemoveRange(i + 1, 2);
                            }
                            continue;
                        case "ISNULL": t.Text = "IFNULL"; continue;
                        case "LEN": t.Text = "LENGTH"; continue;
                        case "SUBSTRING": t.Text = "SUBSTR"; continue;
                        // SCOPE_IDENTITY and @@IDENTITY both become last_insert_rowid(), whereas
                        // SQL Server limits SCOPE_IDENTITY to the current scope and lets
                        // @@IDENTITY pick up identities inserted by triggers.
                        case "SCOPE_IDENTITY":
                            close = Close(toks, i + 1);
                            toks.RemoveRange(i, close - i + 1);
                            toks.Insert(i, Raw("last_insert_rowid()"));
                            continue;
                        case "DATEDIFF": case "DATEADD": case "DATEPART": case "DATENAME":
                            if (i + 2 < toks.Count && toks[i + 2].Kind == TokKind.Word) toks[i + 2] = new Tok(TokKind.String, toks[i + 2].Text.ToLowerInvariant());
                            continue;
                        case "CHARINDEX":
                            args = Arguments(toks, i + 1, out close);
                            if (args.Count >= 2)
                            {
                                // Only the first two arguments are kept, so a third start-position
                                // argument, which SQL Server honours, is dropped: CHARINDEX('b',
                                // x, 5) becomes INSTR(x, 'b').
                                List<Tok> repl = new List<Tok> { Word("INSTR"), Op("(") };
                                repl.AddRange(args[1]); repl.Add(Op(",")); repl.AddRange(args[0]); repl.Add(Op(")"));
                                toks.RemoveRange(i, close - i + 1);
                                toks.InsertRange(i, repl);
                            }
                            continue;
                        case "CONVERT":
                            args = Arguments(toks, i + 1, out close);
                            if (args.Count >= 2)
                            {
                                // A third style argument is dropped, so CONVERT(varchar, d, 112)
                                // becomes a plain cast with no formatting, where SQL Server would
                                // apply style 112.
                                List<Tok> repl = new List<Tok> { Word("CAST"), Op("(") };
                                repl.AddRange(args[1]); repl.Add(Word("AS")); repl.AddRange(args[0]); repl.Add(Op(")"));
                                toks.RemoveRange(i, close - i + 1);
                                toks.InsertRange(i, repl);
                                i--;
                            }
                            continue;
                    }
                }
                // nvarchar(max) / varbinary(max): SQLite type names take numbers only
                if (next != null && next.IsOp("(") && i + 3 < toks.Count && toks[i + 2].Is("MAX") && toks[i + 3].IsOp(")"))
                {
                    toks.RemoveRange(i + 1, 3);
                    continue;
                }
                if (u == "TOP" && i > 0 && (toks[i - 1].Is("SELECT") || toks[i - 1].Is("DISTINCT") || toks[i - 1].Is("ALL")))
                {
                    MoveTopToLimit(toks, i);
                    i--;
                    continue;
                }
                if (u == "DELETE" && i == 0 && next != null && !next.Is("FROM")) { toks.Insert(1, Word("FROM")); continue; }
                if (u == "INSERT" && i == 0 && next != null && !next.Is("INTO")) { toks.Insert(1, Word("INTO")); continue; }
            }

            // string concatenation: 'a' + x
            for (int i = 1; i + 1 < toks.Count; i++)
            {
                if (toks[i].IsOp("+") && (toks[i - 1].Kind == TokKind.String || toks[i + 1].Kind == TokKind.String)) toks[i] = Op("||");
            }

            if (createTable) TranslateCreateTable(toks);
            return Emit(toks);
        }

        static string NormalizeFraction(string fraction)
        {
            if (string.IsNullOrEmpty(fraction)) return "";
            // Fractions are cut to three digits, not rounded: '.12345' gives '.123' and '.5' gives
            // '.500'. SQL Server instead rounds datetime to steps of 1/300 second and keeps up to
            // seven digits in datetime2.
            string digits = fraction.Substring(1).PadRight(3, '0').Substring(0, 3);
            return digits == "000" ? "" : "." + digits;
        }

        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "READCOMMITTED", "ROWLOCK", "UPDLOCK", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "READPAST", "XLOCK", "NOWAIT", "SERIALIZABLE", "REPEATABLEREAD"
        };
        static bool IsHint(string word) { return Hints.Contains(word); }

        static void MoveTopToLimit(List<Tok> toks, int top)
        {
            // TOP n | TOP (n) [PERCENT] [WITH TIES]
            List<Tok> count;
            int end;
            if (toks[top + 1].IsOp("("))
            {
                int close = Close(toks, top + 1);
                count = toks.GetRange(top + 2, close - top - 2);
                end = close + 1;
            }
            else
            {
                count = new List<Tok> { toks[top + 1] };
                end = top + 2;
            }
            // PERCENT and WITH TIES are dropped, so TOP 10 PERCENT becomes LIMIT 10 rows and tied
            // rows are cut off, whereas SQL Server returns ten percent of the rows and includes
            // rows tied with the last one.
            if (end < toks.Count && toks[end].Is("PERCENT")) end++;
            if (end + 1 < toks.Count && toks[end].Is("WITH") && toks[end + 1].Is("TIES")) end += 2;
            toks.RemoveRange(top, end - top);

            // the SELECT ends where its parenthesis closes, at a set operator, or at the end
            int depth = 0, pos = top;
            for (; pos < toks.Count; pos++)
            {
                if (toks[pos].IsOp("(")) depth++;
                else if (toks[pos].IsOp(")")) { if (depth == 0) break; depth--; }
                else if (depth == 0 && (toks[pos].Is("UNION") || toks[pos].Is("EXCEPT") || toks[pos].Is("INTERSECT"))) break;
            }
            List<Tok> limit = new List<Tok> { Word("LIMIT") };
            limit.AddRange(count);
            toks.InsertRange(pos, limit);
        }

        static readonly string[] ConstraintWords = { "NOT", "NULL", "PRIMARY", "UNIQUE", "DEFAULT", "CHECK", "REFERENCES", "CONSTRAINT", "COLLATE", "IDENTITY", "FOREIGN" };
        static readonly string[] TextTypes = { "CHAR", "TEXT", "XML", "SYSNAME", "UNIQUEIDENTIFIER" };

        static void TranslateCreateTable(List<Tok> toks)
        {
            int open = toks.FindIndex(t => t.IsOp("("));
            if (open < 0) return;
            int close = Close(toks, open);
            // whatever follows the column list (ON [PRIMARY], TEXTIMAGE_ON ...) has no SQLite meaning
            toks.RemoveRange(close + 1, toks.Count - close - 1);

            List<List<Tok>> items = Arguments(toks, open, out close);
            string identity = null;
            foreach (List<Tok> item in items)
            {
                if (item.Count > 1 && item.Any(t => t.Is("IDENTITY"))) identity = item[0].Text;
            }
            List<Tok> body = new List<Tok>();
            foreach (List<Tok> item in items)
            {
                if (item.Count == 0) continue;
                bool tableConstraint = item[0].Is("CONSTRAINT") || item[0].Is("PRIMARY") || item[0].Is("UNIQUE") || item[0].Is("FOREIGN") || item[0].Is("CHECK");
                List<Tok> def = new List<Tok>(item);
                if (tableConstraint)
                {
                    int pk = def.FindIndex(t => t.Is("PRIMARY"));
                    if (pk >= 0 && identity != null)
                    {
                        // PRIMARY KEY (ID) on the identity column: the column already carries it
                        List<Tok> cols = def.Skip(pk + 2).Where(t => t.IsName && !t.Is("ASC") && !t.Is("DESC")).ToList();
                        if (cols.Count == 1 && cols[0].Text.Equals(identity, StringComparison.OrdinalIgnoreCase)) continue;
                    }
                }
                else
                {
                    int typeEnd = 1;
                    while (typeEnd < def.Count && !ConstraintWords.Any(w => def[typeEnd].Is(w))) typeEnd++;
                    string typeName = string.Join(" ", def.Skip(1).Take(typeEnd - 1).Select(t => t.Text)).ToUpperInvariant();
                    int ident = def.FindIndex(t => t.Is("IDENTITY"));
                    if (ident >= 0)
                    {
                        int identEnd = ident + 1;
                        if (identEnd < def.Count && def[identEnd].IsOp("(")) identEnd = Close(def, identEnd) + 1;
                        def.RemoveRange(ident, identEnd - ident);
                        int pk = def.FindIndex(t => t.Is("PRIMARY"));
                        if (pk >= 0) def.RemoveRange(pk, pk + 1 < def.Count && def[pk + 1].Is("KEY") ? 2 : 1);
                        def.RemoveRange(1, typeEnd - 1);
                        def.Insert(1, Raw("INTEGER PRIMARY KEY AUTOINCREMENT"));
                    }
                    else if (TextTypes.Any(x => typeName.Contains(x)) && !def.Any(t => t.Is("COLLATE")))
                    {
                        def.Insert(typeEnd, Raw("COLLATE NOCASE"));
                    }
                }
                if (body.Count > 0) body.Add(Op(","));
                body.AddRange(def);
            }
            toks.RemoveRange(open + 1, close - open - 1);
            toks.InsertRange(open + 1, body);
        }
        #endregion

        #region Values
        static readonly string[] DateFormats =
        {
            "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF",
            "yyyy-MM-ddTHH:mm:ss", "yyyy-MM-ddTHH:mm", "yyyyMMdd", "yyyyMMdd HH:mm:ss", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd"
        };

        public static readonly Regex DateText = new Regex(@"^\d{4}-\d{2}-\d{2}( \d{2}:\d{2}(:\d{2}(\.\d{1,7})?)?)?$");

        public static bool TryParseDate(object value, out DateTime date)
        {
            date = DateTime.MinValue;
            if (value is DateTime) { date = (DateTime)value; return true; }
            string s = value as string;
            if (s == null) return false;
            return DateTime.TryParseExact(s.Trim(), DateFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)
                || DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>The one text form datetimes are stored in, so that they compare as text.</summary>
        public static string FormatDate(DateTime d)
        {
            return d.Millisecond == 0 ? d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
        }
        #endregion
    }
}
