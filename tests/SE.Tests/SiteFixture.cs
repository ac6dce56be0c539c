using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Xunit;

namespace SE.Tests
{
    /// <summary>
    /// Starts the site with its stand-ins the way the README's start command does (run.sh), unless it is running
    /// already, and points the data layers of this test process at the same database.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public const string BaseUrl = "http://127.0.0.1:8080/";
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=SEDB;User ID=sa;Password=sa;Encrypt=False";
        public static readonly string Root = FindRoot();
        public static string MailFolder { get { return Path.Combine(Root, "run", "mail"); } }
        private readonly bool started;

        public SiteFixture()
        {
            if (!PortOpen(8080))
            {
                Run("run.sh --no-build");
                started = true;
            }
            DataAccess.DBConfig.ConnectionString = ConnectionString;
            BusinessLogic.CommonClass.DBConfig.ConnectionString = ConnectionString;
            BusinessLogic.CommonClass.DBConfig.ProviderName = "System.Data.SqlClient";
        }

        public void Dispose()
        {
            if (started)
            {
                Run("run.sh stop");
            }
        }

        /// <summary>The first message the mail server received that contains text, waiting for it a while; null if none came.</summary>
        public static string WaitForMail(string text, int seconds = 30)
        {
            for (int i = 0; i < seconds * 2; i++)
            {
                foreach (var f in Directory.Exists(MailFolder) ? Directory.GetFiles(MailFolder, "*", SearchOption.AllDirectories) : new string[0])
                {
                    string m = File.ReadAllText(f);
                    if (m.Contains(text)) return m;
                }
                System.Threading.Thread.Sleep(500);
            }
            return null;
        }

        private static void Run(string args)
        {
            var p = Process.Start(new ProcessStartInfo("bash", args) { WorkingDirectory = Root, UseShellExecute = false });
            p.WaitForExit();
            if (p.ExitCode != 0)
            {
                throw new InvalidOperationException("bash " + args + " failed: " + p.ExitCode);
            }
        }

        private static bool PortOpen(int port)
        {
            try
            {
                using (var c = new TcpClient("127.0.0.1", port)) { return true; }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, "run.sh")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    [CollectionDefinition("site")]
    public class SiteCollection : ICollectionFixture<SiteFixture>
    {
    }
}
