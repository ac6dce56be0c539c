// Stand-in for Microsoft SQL Server. SE talks to SQL Server through System.Data.SqlClient; no SQL Server can be
// had here, so this program listens for TDS on a loopback port and runs the SQL on a SQLite file instead.
//   dotnet SqlServer.dll --port 14330 --db run/SEDB.db --schema src/App_Data/SEDB.sql [--verbose]
// Connection string: "Data Source=127.0.0.1,14330;Initial Catalog=SEDB;User ID=sa;Password=sa;Encrypt=False"
// (any user and password are accepted; Encrypt=False, the stand-in has no TLS).
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    public static class Program
    {
        /// <summary>--verbose: print each request and the SQLite statements it became.</summary>
        public static bool Verbose;

        public static int Main(string[] args)
        {
            int port = 14330;
            string dbPath = "SEDB.db", schema = null;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--db": dbPath = args[++i]; break;
                    case "--schema": schema = args[++i]; break;
                    case "--verbose": Verbose = true; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServer [--port 14330] [--db SEDB.db] [--schema SEDB.sql] [--verbose]");
                        return 2;
                }
            }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            dbPath = Path.GetFullPath(dbPath);
            Directory.CreateDirectory(Path.GetDirectoryName(dbPath));
            bool isNew = !File.Exists(dbPath);
            using (var db = new Database(dbPath))
            {
                db.Exec("PRAGMA journal_mode = WAL");
                if (isNew && schema != null && !RunScript(db, schema))
                {
                    db.Dispose();
                    foreach (var f in new[] { "", "-wal", "-shm" }) File.Delete(dbPath + f);
                    return 1;
                }
            }

            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", database " + dbPath);
            while (true)
            {
                var client = listener.AcceptTcpClient();
                client.NoDelay = true;
                new Thread(() =>
                {
                    try { new TdsSession(client, dbPath).Run(); }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("connection ended: " + e.GetType().Name + ": " + e.Message);
                    }
                    finally { client.Dispose(); }
                }) { IsBackground = true }.Start();
            }
        }

        /// <summary>Runs a T-SQL script whose batches are separated by GO lines; false (and a message) on an error.</summary>
        static bool RunScript(Database db, string path)
        {
            if (!File.Exists(path))
            {
                Console.Error.WriteLine("schema " + path + " not found; the database starts empty");
                return true;
            }
            var batches = Regex.Split(File.ReadAllText(path), @"^\s*GO\s*(?:--.*)?$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            foreach (var batch in batches)
            {
                try
                {
                    db.ExecuteBatch(batch, null, new List<Result>());
                }
                catch (SqlError e)
                {
                    Console.Error.WriteLine("schema " + path + ": " + e.Message + "\nin the batch:\n" + batch.Trim());
                    return false;
                }
            }
            Console.WriteLine("created the database from " + path);
            return true;
        }
    }
}
