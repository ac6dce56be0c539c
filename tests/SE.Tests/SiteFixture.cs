using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using Xunit;

namespace SE.Tests
{
    /// <summary>
    /// Starts the site with its stand-ins the way the README's start command does (run.sh), on a database and mail
    /// folder of its own (run/tests, new each time, not the user's run/), and points the data layers of this test process at it.
    /// </summary>
    public class SiteFixture : IDisposable
    {
        public const string BaseUrl = "http://127.0.0.1:8080/";
        public const string ConnectionString = "Data Source=127.0.0.1,14330;Initial Catalog=SEDB;User ID=sa;Password=sa;Encrypt=False";
        public static readonly string Root = FindRoot();
        public static readonly string RunFolder = Path.Combine(Root, "run", "tests");
        public static string MailFolder { get { return Path.Combine(RunFolder, "mail"); } }

        public SiteFixture()
        {
            Run("run.sh stop");
            Directory.Delete(RunFolder, true);
            if (PortOpen(8080))
            {
                throw new InvalidOperationException("The site is running: stop it (bash run.sh stop), the tests start it on their own data.");
            }
            Run("run.sh --no-build");
            DataAccess.DBConfig.ConnectionString = ConnectionString;
            BusinessLogic.CommonClass.DBConfig.ConnectionString = ConnectionString;
            BusinessLogic.CommonClass.DBConfig.ProviderName = "System.Data.SqlClient";
        }

        public void Dispose()
        {
            Run("run.sh stop");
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
            var info = new ProcessStartInfo("bash", args) { WorkingDirectory = Root, UseShellExecute = false };
            info.EnvironmentVariables["SE_RUN"] = RunFolder;
            var p = Process.Start(info);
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
