/*
 * Checks that RecoveryManager export and import round-trip printers and SNMP entries. The test
 * creates the cache database, saves an SNMP entry and a printer that refers to it, and exports to
 * a folder. It then empties the host tables with direct SQL and imports the exported file. Finally
 * it looks the rows up again through the domain classes.
 */
using System.Data.SqlServerCe;
using System.IO;
using System.Linq;
using Antares.Tests;
using JalvaTec.tormeTro.Host.Business;
using tormeTro.Host.Application.Recovery;
using Xunit;

namespace HostServices.Tests
{
    public class RecoveryManagerTests
    {
        /// <summary>
        /// Connection string for the host database in the install folder of the test environment.
        /// </summary>
        private static string HostDatabase => "Data Source=" + Path.Combine(HostEnvironment.Init(), "install", "tormeTroHost.sdf");

        /// <summary>
        /// The cache database beside the host one, which the recovery reads its parameters from,
        /// made by the setup stand-in from the DB manager's create script.
        /// </summary>
        private static void CreateCacheDatabase()
        {
            Setup.Installation.Install(Path.Combine(HostEnvironment.Init(), "install"), HostEnvironment.WorkFolder, "tormeTroHostCache.sdf");
        }

        /// <summary>
        /// Runs each statement in order on one open connection. A failing statement throws and
        /// skips the rest.
        /// </summary>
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
            // The entry is saved first so the printer can refer to it when it is saved.
            var entry = new SnmpEntry { Name = "recovery v2", Version = SnmpVersion.Version2, CommunityRead = "recovery-read" };
            entry.Save();
            new PrinterDevice { AddressName = "printer-recovery", SerialNumber = "SER-RECOVERY", Manufacturer = "Maker", Model = "Model 1", SnmpEntry = entry }.Save();
            string folder = Path.Combine(HostEnvironment.WorkFolder, "recovery");
            Directory.CreateDirectory(folder);

            // Import below reads HostRecovery.nhb from this folder, so export must write that name
            // there.
            new RecoveryManager().ExportData(folder);
            // The three tables are emptied in this order.
            Execute(HostDatabase, "DELETE FROM [PrintersDevices]", "DELETE FROM [SnmpEntries]", "DELETE FROM [HttpCredentials]");
            // Proves the import, not leftover rows, is what brings the printer back.
            Assert.Empty(PrinterDevice.GetAllPrintersDevices());

            new RecoveryManager().ImportData(Path.Combine(folder, "HostRecovery.nhb"));

            Assert.Contains(SnmpEntry.GetAllEntries(), e => e.Name == "recovery v2" && e.CommunityRead == "recovery-read");
            // Single also fails if the import added the printer twice.
            var printer = PrinterDevice.GetAllPrintersDevices().Single(p => p.SerialNumber == "SER-RECOVERY");
            Assert.Equal("printer-recovery", printer.AddressName);
        }
    }
}
