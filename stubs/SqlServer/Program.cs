// SQL Server stand-in (see Tds.cs, Store.cs, TSql.cs): listens on 127.0.0.1 for the project's SqlClient
// connections and keeps the data in a SQLite file.
//   SqlServerStandIn [--port N] [--db FILE] [--schema FILE] [--seed FILE]
//   env: SQL_PORT (default 14330), SQL_DB (default ./pos.db), SQL_SCHEMA (default 003_PosCommons/sql/schema.sql),
//        SQL_SEED (no default: the seed is loaded only when asked for, and only into a new database file)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("SQL_PORT") ?? "14330";
            string db = Environment.GetEnvironmentVariable("SQL_DB") ?? "pos.db";
            string schema = Environment.GetEnvironmentVariable("SQL_SCHEMA")
                ?? Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "003_PosCommons", "sql", "schema.sql"));
            string seed = Environment.GetEnvironmentVariable("SQL_SEED");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = args[i + 1]; break;
                    case "--db": db = args[i + 1]; break;
                    case "--schema": schema = args[i + 1]; break;
                    case "--seed": seed = args[i + 1]; break;
                    default: Console.Error.WriteLine("usage: SqlServerStandIn [--port N] [--db FILE] [--schema FILE] [--seed FILE]"); return 2;
                }
            }
            if (string.IsNullOrEmpty(seed)) seed = null;
            db = Path.GetFullPath(db);
            Store.Init(db, schema, seed);

            var listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1," + port + " with " + db);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                var t = new Thread(() => new Session(client, db).Run()) { IsBackground = true };
                t.Start();
            }
        }
    }
}
