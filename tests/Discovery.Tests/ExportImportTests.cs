using System.IO;
using System.Linq;
using Business.Tests;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Tools.ExportPrintersData;
using Xunit;

namespace Discovery.Tests
{
    [Collection("HostDatabase")]
    public class ExportImportTests
    {
        private readonly HostDatabaseFixture _fixture;

        public ExportImportTests(HostDatabaseFixture fixture)
        {
            _fixture = fixture;
        }

        private static void EmptyDatabase()
        {
            PrinterDevice.RemoveAll();
            HttpCredential.RemoveAll();
            foreach (SnmpEntry entry in SnmpEntry.GetAllEntries())
                SnmpEntry.Delete(entry.Id);
        }

        [Fact]
        public void ExportedPrintersComeBackWithTheirCredentialsInAnEmptyDatabase()
        {
            EmptyDatabase();
            HttpCredential web = new HttpCredential { Name = "web admin", UserName = "admin", Password = "s3cret" };
            web.Save();
            SnmpEntry v2c = new SnmpEntry { Name = "office v2c", Version = SnmpVersion.Version2, CommunityRead = "public", CommunityWrite = "private" };
            v2c.Save();
            SnmpEntry v3 = new SnmpEntry
            {
                Name = "secure v3", Version = SnmpVersion.Version3, UserReadV3 = "reader", UserWriteV3 = "writer",
                PassUserReadV3 = "read-pass", PassUserWriteV3 = "write-pass", AuthenticationHashV3 = AuthenticationDigests.SHA1,
                AuthenticationLevelV3 = PrivacyProtocols.AES128, UseAuthentication = true, UsePrivacy = true, Retries = 2, Timeout = 5000
            };
            v3.Save();
            new PrinterDevice { AddressName = "printer-v2c", SerialNumber = "SER-EXP-1", SnmpEntry = v2c, HttpCredential = web }.Save();
            new PrinterDevice { AddressName = "printer-v3", SerialNumber = "SER-EXP-2", SnmpEntry = v3 }.Save();

            string file = Path.Combine(_fixture.Folder, "printers.csv");
            new ExportPrintersHelper(file).ExportData(PrinterDevice.GetAllPrintersDevices());
            EmptyDatabase();
            Assert.Empty(PrinterDevice.GetAllPrintersDevices());
            Assert.Empty(SnmpEntry.GetAllEntries());

            ImportPrintersHelper import = new ImportPrintersHelper(file);
            import.LoadFile();
            import.ImportAllData();

            PrinterDevice byV2c = PrinterDevice.GetAllPrintersDevices().Single(p => p.AddressName == "printer-v2c");
            Assert.Equal(SnmpVersion.Version2, byV2c.SnmpEntry.Version);
            Assert.Equal("public", byV2c.SnmpEntry.CommunityRead);
            Assert.Equal("private", byV2c.SnmpEntry.CommunityWrite);
            Assert.Equal("admin", byV2c.HttpCredential.UserName);
            Assert.Equal("s3cret", byV2c.HttpCredential.Password);

            SnmpEntry byV3 = PrinterDevice.GetAllPrintersDevices().Single(p => p.AddressName == "printer-v3").SnmpEntry;
            Assert.Equal(SnmpVersion.Version3, byV3.Version);
            Assert.Equal("reader", byV3.UserReadV3);
            Assert.Equal("writer", byV3.UserWriteV3);
            Assert.Equal("read-pass", byV3.PassUserReadV3);
            Assert.Equal("write-pass", byV3.PassUserWriteV3);
            Assert.Equal(AuthenticationDigests.SHA1, byV3.AuthenticationHashV3);
            Assert.Equal(PrivacyProtocols.AES128, byV3.AuthenticationLevelV3);
            Assert.Equal(2, byV3.Retries);
            Assert.Equal(5000, byV3.Timeout);
        }

        [Fact]
        public void ALineWithAnotherFieldCountImportsNothing()
        {
            string file = Path.Combine(_fixture.Folder, "short.csv");
            File.WriteAllText(file, "printer-short,,,,office v2c,2,public");

            ImportPrintersHelper import = new ImportPrintersHelper(file);
            import.LoadFile();
            import.ImportAllData();

            Assert.DoesNotContain(PrinterDevice.GetAllPrintersDevices(), p => p.AddressName == "printer-short");
        }
    }
}
