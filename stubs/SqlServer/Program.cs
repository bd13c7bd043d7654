// A stand-in for the product's Microsoft SQL Server (for local runs and tests), not a real SQL Server.
// It speaks just enough TDS for System.Data.SqlClient and runs the statements on a SQLite file.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 1433;
            string dbPath = "webhelper.db";
            string schemaPath = Path.Combine(AppContext.BaseDirectory, "schema.sql");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--db": dbPath = args[i + 1]; break;
                    case "--schema": schemaPath = args[i + 1]; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServerStandIn [--port N] [--db PATH] [--schema PATH]");
                        return 2;
                }
            }

            bool isNew = !File.Exists(dbPath);
            var db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = dbPath }.ToString());
            db.Open();
            if (isNew)
            {
                using (SqliteCommand cmd = db.CreateCommand())
                {
                    cmd.CommandText = File.ReadAllText(schemaPath);
                    cmd.ExecuteNonQuery();
                }
            }
            var database = new Database(db);

            // Unlike SQL Server, only connections from this same machine are accepted, and each
            // client is served on its own background thread.
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.Out.WriteLine("listening on 127.0.0.1:" + port);
            Console.Out.Flush();
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                var session = new TdsSession(client, database);
                var thread = new Thread(session.Run) { IsBackground = true };
                thread.Start();
            }
        }
    }
}
