using System;
using System.Data.SqlServerCe;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using JalvaTec.Core.Win32;
using Xunit;

namespace DBManager.Tests
{
    /// <summary>
    /// A site installed by the setup stand-in: the four SQL CE files made from the DB manager's
    /// create scripts (the first version of each upgrade chain), then updated by the DB manager run
    /// with its update switches.
    /// </summary>
    public class SiteFixture
    {
        public const string HostKey = @"SOFTWARE\JalvaTec\tormeTro\Host";

        public string Folder { get; }

        public SiteFixture()
        {
            // The "N" format gives 32 hex digits with no hyphens, so every fixture gets a folder
            // of its own.
            Folder = Path.Combine(Path.GetTempPath(), "dbmanager-tests-" + Guid.NewGuid().ToString("N"));
            // This is set before Install so that the setup's registry writes, and those of the DB
            // manager processes it starts, go to the site's own file registry.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Folder, "registry"));
            Setup.Installation.Install(Folder, Path.Combine(Folder, "work"));
        }

        /// <summary>
        /// Each call opens and closes its own connection, and it returns the first column of the
        /// first row. The tests also send an INSERT and a CREATE TABLE through it, where the return
        /// value is ignored.
        /// </summary>
        public object Scalar(string file, string sql)
        {
            using (var connection = new SqlCeConnection("Data Source=" + Path.Combine(Folder, file)))
            using (var command = new SqlCeCommand(sql, connection))
            {
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        public static string Read(string name)
        {
            return Registry.Read(RegistryRoot.LocalMachine, HostKey, name, null);
        }

        /// <summary>
        /// The DB manager run from the command line, as the installer runs it.
        /// </summary>
        public static void DBManager(string arguments)
        {
            // The exe path is quoted so a folder with spaces stays one argument, while the
            // switches are appended exactly as given.
            var startInfo = new ProcessStartInfo("mono", "\"" + Path.Combine(Setup.Installation.BinFolder, "JalvaTec.tormeTro.Host.Tools.DBManager.exe") + "\" " + arguments)
            {
                UseShellExecute = false
            };
            // Turns on Mono's path mapping for the child process only.
            startInfo.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (var process = Process.Start(startInfo))
            {
                // There is no timeout, so a DB manager that hangs also hangs the test.
                process.WaitForExit();
                // The exit code is read as a signed byte, so a process that ends with 255 (a Unix
                // exit status runs from 0 to 255) counts as -1.
                Assert.Equal(-1, (int)(sbyte)process.ExitCode);
            }
        }
    }

    /// <summary>
    /// With IClassFixture, one SiteFixture is built for the class and every test in it shares that
    /// site.
    /// </summary>
    public class DBManagerTests : IClassFixture<SiteFixture>
    {
        private readonly SiteFixture _site;

        public DBManagerTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void TheSetupRaisesEachDatabaseFromItsFirstVersionThroughTheUpdateSwitches()
        {
            // Each expected value is the last version of that database's upgrade chain.
            Assert.Equal("16", _site.Scalar("tormeTroHost.sdf", "SELECT ParameterValue FROM Parameters WHERE ParameterName = 'DataBaseVersion'"));
            Assert.Equal("8", _site.Scalar("tormeTroHostCache.sdf", "SELECT Value FROM Parameters WHERE Name = 'DataBaseVersion'"));
            Assert.Equal("8", _site.Scalar("tormeTroHost360.sdf", "SELECT ParameterValue FROM Parameters WHERE ParameterName = 'DataBaseVersion'"));
            Assert.Equal("2", _site.Scalar("tormeTroHostLdapSyncCache.sdf", "SELECT ParameterValue FROM Parameters WHERE ParameterName = 'DataBaseVersion'"));

            // The last step of each chain ran: its column or its change is there.
            Assert.Equal(0, _site.Scalar("tormeTroHost.sdf", "SELECT COUNT(CertificateThumbPrint) FROM DomainsConnectionSettings"));
            // COUNT over a column throws if the column does not exist, so a count of 0 proves the
            // column was added.
            Assert.Equal(0, _site.Scalar("tormeTroHostCache.sdf", "SELECT COUNT(QuotaObjectType) FROM QuotaInfo"));
            // Cache steps 02 to 05 only stamp a SQL CE file: what they add comes from the create script.
            Assert.Equal(0, _site.Scalar("tormeTroHostCache.sdf", "SELECT COUNT(LdapPort) FROM Domains"));
            Assert.Equal(0, _site.Scalar("tormeTroHost360.sdf", "SELECT COUNT(DigitalizationOcrLanguage) FROM ScanFlowFiles"));
            // The insert fails unless the table has all five columns; nothing is asserted on the
            // result.
            _site.Scalar("tormeTroHostLdapSyncCache.sdf", "INSERT INTO SyncFileBatches (BatchServerID, LastChangeDate, TotalNsuCount, Status, FailureDescription) VALUES ('" + Guid.NewGuid() + "', '2024-01-01', 0, 0, NULL)");

            // The DB manager records success as "1" in the host key.
            Assert.Equal("1", SiteFixture.Read("UpdatetormeTroHostDBStatus"));
            Assert.Equal("Banco de dados atualizado com sucesso.", SiteFixture.Read("UpdatePrintHostDescription"));
        }

        [Fact]
        public void AnUpdateToAVersionWithNoScriptFailsAndSaysSo()
        {
            // The site is already at 16, and no script exists for 17.
            SiteFixture.DBManager("/UpdatetormeTroHostDB:17");

            Assert.Equal("0", SiteFixture.Read("UpdatetormeTroHostDBStatus"));
            Assert.Contains("17", SiteFixture.Read("UpdatePrintHostDescription"));
            // A failed update leaves the version where it was.
            Assert.Equal("16", _site.Scalar("tormeTroHost.sdf", "SELECT ParameterValue FROM Parameters WHERE ParameterName = 'DataBaseVersion'"));
        }

        [Fact]
        public void AHost360UpdateWhoseLastStepFailsKeepsTheVersionBelowIt()
        {
            string file = Path.Combine(_site.Folder, "tormeTroHost360.sdf");
            // The shared site's file is moved aside and restored in the finally block, so the
            // other tests still find version 8.
            File.Move(file, file + ".kept");
            try
            {
                // A first-version file that already holds the SyncExecutionInfo table step 2 creates last.
                Setup.Installation.Create("Data Source=" + file, Path.Combine(Setup.Installation.BinFolder, "Scripts", "Create", "tormeTroHost360.sql"));
                // Step 2's final CREATE of this table now fails because the table already exists.
                _site.Scalar("tormeTroHost360.sdf", "CREATE TABLE [SyncExecutionInfo] (SyncExecutionInfoID INT)");

                SiteFixture.DBManager("/UpdatetormeTroHost360DB:2");

                Assert.Equal("0", SiteFixture.Read("UpdatetormeTroHost360DBStatus"));
                // Version 1 is the create script's version, which shows that a failed last step
                // leaves the version unchanged.
                Assert.Equal("1", _site.Scalar("tormeTroHost360.sdf", "SELECT ParameterValue FROM Parameters WHERE ParameterName = 'DataBaseVersion'"));
            }
            finally
            {
                File.Delete(file);
                File.Move(file + ".kept", file);
            }
        }

        [Fact]
        public void TestSqlConnectionToAServerThatIsNotThereWritesTheFailureStatus()
        {
            // Port 0 lets the OS pick a free port. The listener is then stopped, so nothing
            // answers on that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // The status is set to "1" first, so reading "0" afterwards proves the DB manager
            // wrote it.
            Registry.Write(RegistryRoot.LocalMachine, SiteFixture.HostKey, "tormeTroHostTestSqlConnectionStatus", "1");

            // The switch's parts are joined by ¬, and the whole switch is quoted so it reaches the
            // DB manager as one argument.
            SiteFixture.DBManager("\"/TestSqlConnection¬127.0.0.1," + port + "¬sa¬secret\"");

            Assert.Equal("0", SiteFixture.Read("tormeTroHostTestSqlConnectionStatus"));
            // The connection error, not a switch whose parts were not found.
            string description = SiteFixture.Read("tormeTroHostTestSqlConnectionDescription");
            Assert.False(string.IsNullOrEmpty(description));
            Assert.DoesNotContain("Index", description);
        }
    }
}
