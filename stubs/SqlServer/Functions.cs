// Stands in for SQL Server: the T-SQL built-in functions SQLite lacks, registered with Mono.Data.Sqlite.
using System;
using System.Linq;
using Mono.Data.Sqlite;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    /// <summary>
    /// Adds T-SQL date, session and server functions to SQLite: Register keeps the first server it
    /// is given and registers every nested SqliteFunction subclass, and the functions reach the
    /// calling session through the thread's Session.Current.
    /// </summary>
    static class SqlFunctions
    {
        public static Server Server;

        public static void Register(Server server)
        {
            if (Server != null) return;
            Server = server;
            foreach (Type t in typeof(SqlFunctions).GetNestedTypes(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
            {
                if (t.IsSubclassOf(typeof(SqliteFunction))) SqliteFunction.RegisterFunction(t);
            }
        }

        static DateTime Date(object v)
        {
            DateTime d;
            if (v is double || v is long) return DateTime.FromOADate(Convert.ToDouble(v) + 2); // numbers count days from 1900-01-01
            if (!TSql.TryParseDate(v, out d)) throw new SqlError(241, 16, "Conversion failed when converting date and/or time from character string.");
            return d;
        }

        static string Part(object v)
        {
            switch (Convert.ToString(v).ToLowerInvariant())
            {
                case "year": case "yy": case "yyyy": return "year";
                case "quarter": case "qq": case "q": return "quarter";
                case "month": case "mm": case "m": return "month";
                case "dayofyear": case "dy": case "y": return "dayofyear";
                case "day": case "dd": case "d": return "day";
                case "week": case "wk": case "ww": return "week";
                case "weekday": case "dw": case "w": return "weekday";
                case "hour": case "hh": return "hour";
                case "minute": case "mi": case "n": return "minute";
                case "second": case "ss": case "s": return "second";
                case "millisecond": case "ms": return "millisecond";
                // SQL Server 2008 also accepts iso_week, microsecond and nanosecond here, while
                // this stub rejects them with error 155.
                default: throw new SqlError(155, 15, "'" + v + "' is not a recognized datepart option.");
            }
        }

        [SqliteFunction(Name = "DATEADD", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class DateAdd : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull || args[2] is DBNull) return null;
                DateTime d = Date(args[2]);
                int n = Convert.ToInt32(args[1]);
                switch (Part(args[0]))
                {
                    case "year": d = d.AddYears(n); break;
                    case "quarter": d = d.AddMonths(3 * n); break;
                    case "month": d = d.AddMonths(n); break;
                    case "week": d = d.AddDays(7 * n); break;
                    case "hour": d = d.AddHours(n); break;
                    case "minute": d = d.AddMinutes(n); break;
                    case "second": d = d.AddSeconds(n); break;
                    case "millisecond": d = d.AddMilliseconds(n); break;
                    default: d = d.AddDays(n); break;
                }
                return TSql.FormatDate(d);
            }
        }

        [SqliteFunction(Name = "DATEDIFF", Arguments = 3, FuncType = FunctionType.Scalar)]
        public class DateDiff : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull || args[2] is DBNull) return null;
                DateTime a = Date(args[1]), b = Date(args[2]);
                // SQL Server counts the boundaries crossed
                switch (Part(args[0]))
                {
                    case "year": return (long)(b.Year - a.Year);
                    case "quarter": return (long)((b.Year * 4 + (b.Month - 1) / 3) - (a.Year * 4 + (a.Month - 1) / 3));
                    case "month": return (long)((b.Year * 12 + b.Month) - (a.Year * 12 + a.Month));
                    case "week": return (long)((b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7);
                    case "hour": return (long)(Trunc(b, TimeSpan.TicksPerHour) - Trunc(a, TimeSpan.TicksPerHour)) / TimeSpan.TicksPerHour;
                    case "minute": return (long)(Trunc(b, TimeSpan.TicksPerMinute) - Trunc(a, TimeSpan.TicksPerMinute)) / TimeSpan.TicksPerMinute;
                    case "second": return (long)(Trunc(b, TimeSpan.TicksPerSecond) - Trunc(a, TimeSpan.TicksPerSecond)) / TimeSpan.TicksPerSecond;
                    // Counts come back as long with no range check, whereas SQL Server's DATEDIFF
                    // returns int and raises an overflow error beyond that range, as for
                    // milliseconds over about 24 days.
                    case "millisecond": return (long)(b - a).TotalMilliseconds;
                    default: return (long)(b.Date - a.Date).TotalDays;
                }
            }
            static long Trunc(DateTime d, long unit) { return d.Ticks / unit * unit; }
        }

        [SqliteFunction(Name = "DATEPART", Arguments = 2, FuncType = FunctionType.Scalar)]
        public class DatePart : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[1] is DBNull) return null;
                DateTime d = Date(args[1]);
                switch (Part(args[0]))
                {
                    case "year": return (long)d.Year;
                    case "quarter": return (long)((d.Month - 1) / 3 + 1);
                    case "month": return (long)d.Month;
                    case "dayofyear": return (long)d.DayOfYear;
                    // Sunday counts as the first day, matching SQL Server's default us_english
                    // setting, but SET DATEFIRST, which SQL Server applies to week and weekday,
                    // has no effect here.
                    case "week": return (long)((d.DayOfYear + (int)new DateTime(d.Year, 1, 1).DayOfWeek - 1) / 7 + 1);
                    case "weekday": return (long)d.DayOfWeek + 1;
                    case "hour": return (long)d.Hour;
                    case "minute": return (long)d.Minute;
                    case "second": return (long)d.Second;
                    case "millisecond": return (long)d.Millisecond;
                    default: return (long)d.Day;
                }
            }
        }

        [SqliteFunction(Name = "YEAR", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class Year : SqliteFunction { public override object Invoke(object[] a) { return a[0] is DBNull ? null : (object)(long)Date(a[0]).Year; } }

        [SqliteFunction(Name = "MONTH", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class Month : SqliteFunction { public override object Invoke(object[] a) { return a[0] is DBNull ? null : (object)(long)Date(a[0]).Month; } }

        [SqliteFunction(Name = "DAY", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class Day : SqliteFunction { public override object Invoke(object[] a) { return a[0] is DBNull ? null : (object)(long)Date(a[0]).Day; } }

        [SqliteFunction(Name = "GETUTCDATE", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class GetUtcDate : SqliteFunction { public override object Invoke(object[] a) { return TSql.FormatDate(DateTime.UtcNow); } }

        [SqliteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class NewId : SqliteFunction { public override object Invoke(object[] a) { return Guid.NewGuid().ToString().ToUpperInvariant(); } }

        [SqliteFunction(Name = "HOST_NAME", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class HostName : SqliteFunction { public override object Invoke(object[] a) { return Session.Current == null ? null : Session.Current.HostName; } }

        [SqliteFunction(Name = "APP_NAME", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class AppName : SqliteFunction { public override object Invoke(object[] a) { return Session.Current == null ? null : Session.Current.AppName; } }

        [SqliteFunction(Name = "SUSER_SNAME", Arguments = 0, FuncType = FunctionType.Scalar)]
        public class SuserSname : SqliteFunction { public override object Invoke(object[] a) { return Session.Current == null ? null : Session.Current.LoginName; } }

        [SqliteFunction(Name = "DB_NAME", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class DbName : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args.Length == 0 || args[0] is DBNull) return Session.Current == null ? null : Session.Current.Database;
                DatabaseInfo db = Server.Find(Convert.ToInt32(args[0]));
                return db == null ? null : db.Name;
            }
        }

        [SqliteFunction(Name = "DB_ID", Arguments = -1, FuncType = FunctionType.Scalar)]
        public class DbId : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                string name = args.Length == 0 || args[0] is DBNull ? (Session.Current == null ? null : Session.Current.Database) : Convert.ToString(args[0]);
                DatabaseInfo db = Server.Find(name);
                return db == null ? null : (object)(long)db.Id;
            }
        }

        [SqliteFunction(Name = "SERVERPROPERTY", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class ServerProperty : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                switch (Convert.ToString(args[0]).ToLowerInvariant())
                {
                    case "productversion": return Server.Version;
                    // Level, edition and collation are fixed values, unlike SQL Server, which
                    // reports those of the running instance.
                    case "productlevel": return "SP3";
                    case "edition": return "Enterprise Edition (64-bit)";
                    case "engineedition": return 3L;
                    case "machinename": case "servername": return Environment.MachineName;
                    case "collation": return "SQL_Latin1_General_CP1_CI_AS";
                    case "issingleuser": return 0L;
                    case "isclustered": return 0L;
                    default: return null;
                }
            }
        }

        [SqliteFunction(Name = "SYSVAR", Arguments = 1, FuncType = FunctionType.Scalar)]
        public class SysVar : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                Session s = Session.Current;
                switch (Convert.ToString(args[0]))
                {
                    case "VERSION": return "Microsoft SQL Server 2008 R2 (SP3) - " + Server.Version + " (stand-in on SQLite " + SqliteConnection.SQLiteVersion + ")";
                    case "SERVERNAME": return Environment.MachineName;
                    case "SPID": return s == null ? null : (object)(long)s.Spid;
                    // Only 0 or 1 comes back, whereas SQL Server's @@TRANCOUNT rises with each
                    // nested BEGIN TRAN; @@ERROR is always 0 here instead of the last statement's
                    // error number.
                    case "TRANCOUNT": return s != null && s.InTransaction ? 1L : 0L;
                    case "LANGUAGE": return "us_english";
                    case "MAX_CONNECTIONS": return 32767L;
                    case "ERROR": return 0L;
                    default: throw new SqlError(137, 15, "Must declare the scalar variable \"@@" + args[0] + "\".");
                }
            }
        }
    }
}
