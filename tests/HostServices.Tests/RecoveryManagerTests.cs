using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Antares.Tests;
using JalvaTec.Core.Win32;
using JalvaTec.tormeTro.Host.Business;
using tormeTro.Host.Application.Recovery;
using Xunit;

namespace HostServices.Tests
{
    public class RecoveryManagerTests
    {
        private static string HostDatabase => "Data Source=" + Path.Combine(HostEnvironment.Init(), "install", "tormeTroHost.sdf");

        /// <summary>
        /// The cache database beside the host one, with the parameters table its recovery reads
        /// (the DB manager's cache create script is not in the repository yet).
        /// </summary>
        private static void CreateCacheDatabase()
        {
            string file = Path.Combine(HostEnvironment.Init(), "install", "tormeTroHostCache.sdf");
            Registry.Write(RegistryRoot.LocalMachine, @"SOFTWARE\JalvaTec\tormeTro\Host", "CacheDataProviderType", "1");
            if (File.Exists(file))
                return;
            using (var engine = new SqlCeEngine("Data Source=" + file))
                engine.CreateDatabase();
            Execute("Data Source=" + file, "CREATE TABLE [Parameters] ([ParameterId] INT IDENTITY(1,1) PRIMARY KEY NOT NULL, [Name] NVARCHAR(255) NOT NULL, [Value] NVARCHAR(4000) NULL)");
        }

        private static void Execute(string connectionString, params string[] statements)
        {
            using (var connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
                foreach (string statement in statements)
                    using (var command = new SqlCeCommand(statement, connection))
                        command.ExecuteNonQuery();
            }
        }

        [Fact]
        public void ExportedPrintersAndSnmpEntriesComeBackIntoAnEmptyHostDatabase()
        {
            CreateCacheDatabase();
            var entry = new SnmpEntry { Name = "recovery v2", Version = SnmpVersion.Version2, CommunityRead = "recovery-read" };
            entry.Save();
            new PrinterDevice { AddressName = "printer-recovery", SerialNumber = "SER-RECOVERY", Manufacturer = "Maker", Model = "Model 1", SnmpEntry = entry }.Save();
            string folder = Path.Combine(HostEnvironment.WorkFolder, "recovery");
            Directory.CreateDirectory(folder);

            new RecoveryManager().ExportData(folder);
            Execute(HostDatabase, "DELETE FROM [PrintersDevices]", "DELETE FROM [SnmpEntries]", "DELETE FROM [HttpCredentials]");
            Assert.Empty(PrinterDevice.GetAllPrintersDevices());

            new RecoveryManager().ImportData(Path.Combine(folder, "HostRecovery.nhb"));

            Assert.Contains(SnmpEntry.GetAllEntries(), e => e.Name == "recovery v2" && e.CommunityRead == "recovery-read");
            var printer = PrinterDevice.GetAllPrintersDevices().Single(p => p.SerialNumber == "SER-RECOVERY");
            Assert.Equal("printer-recovery", printer.AddressName);
        }
    }
}
