// Stands in for SQL Server: a TDS listener for SqlClient that keeps each database in one SQLite file of a data folder.
//
//   mono SqlServer.exe [--address 127.0.0.1] [--port 1433] --data <folder> [--login sa] --password <password>
//   mono SqlServer.exe --data <folder> --script <file.sql> --database <name>   (runs a T-SQL script, creating the database if missing, and exits)
//
// Database <name> is the SQLite file <folder>/<name>.mdf; master and msdb are always there. Backups go by default to
// BACKUP beside a data folder named DATA (as SQL Server lays them out), else to <folder>/BACKUP.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace BELTARIA.Agent.Stubs.SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string address = "127.0.0.1", data = null, login = "sa", password = null, script = null, database = null;
            int port = 1433;
            for (int i = 0; i < args.Length; i++)
            {
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--address": address = value; i++; break;
                    case "--port": port = int.Parse(value); i++; break;
                    case "--data": data = value; i++; break;
                    case "--login": login = value; i++; break;
                    case "--password": password = value; i++; break;
                    case "--script": script = value; i++; break;
                    case "--database": database = value; i++; break;
                    default:
                        Console.Error.WriteLine("Unknown argument: " + args[i]);
                        return Usage();
                }
            }
            if (data == null || (script == null && password == null) || (script != null && database == null)) return Usage();

            Server server = new Server(Path.GetFullPath(data), login, password ?? "");
            if (script != null) return server.RunScript(script, database) ? 0 : 1;

            TcpListener listener = new TcpListener(IPAddress.Parse(address), port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on {0}:{1}, data in {2}", address, port, server.DataFolder);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Session session = new Session(server, client);
                Thread thread = new Thread(session.Run);
                thread.IsBackground = true;
                thread.Start();
            }
        }

        static int Usage()
        {
            Console.Error.WriteLine("usage: SqlServer.exe [--address 127.0.0.1] [--port 1433] --data <folder> [--login sa] --password <password>");
            Console.Error.WriteLine("       SqlServer.exe --data <folder> --script <file.sql> --database <name>");
            return 2;
        }
    }
}
