using System;
using System.Configuration;
using System.Data.EntityClient;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Security.Tests
{
    /// <summary>Starts the SQL Server stand-in on a free port with a new database file, and stops it.</summary>
    public class SqlServerFixture : IDisposable
    {
        readonly Process server;
        public readonly int Port;

        public SqlServerFixture()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            string file = Path.Combine(Path.GetTempPath(), "comercio-" + Guid.NewGuid() + ".db");
            server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(dir, "SqlServer.exe") + "\" " + Port + " \"" + file + "\"") { UseShellExecute = false });
            for (int tries = 0; ; tries++)
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                        break;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
        }

        /// <summary>
        /// The ComercioEntities connection string of the tests' config (read from the file, as the
        /// runner under Mono does not hand it to the test domain); it points at run-web.sh's stand-in.
        /// </summary>
        public static string ConfigConnectionString => ConfigurationManager.OpenExeConfiguration(typeof(SqlServerFixture).Assembly.Location)
            .ConnectionStrings.ConnectionStrings["ComercioEntities"].ConnectionString;

        /// <summary>The same, pointed at this fixture's port.</summary>
        public string EntityConnectionString
        {
            get
            {
                EntityConnectionStringBuilder entity = new EntityConnectionStringBuilder(ConfigConnectionString);
                SqlConnectionStringBuilder sql = new SqlConnectionStringBuilder(entity.ProviderConnectionString) { DataSource = "127.0.0.1," + Port };
                entity.ProviderConnectionString = sql.ConnectionString;
                return entity.ConnectionString;
            }
        }

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
        }
    }
}
