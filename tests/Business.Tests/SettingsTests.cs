using System;
using System.IO;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using JalvaTec.tormeTro.Host.Business.Tracer;
using Xunit;

namespace Business.Tests
{
    [Collection("HostDatabase")]
    public class SettingsTests
    {
        private readonly HostDatabaseFixture _fixture;

        public SettingsTests(HostDatabaseFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void SettingsAreWrittenToAndReadBackFromTheParametersTable()
        {
            // The create script stores the schema version the DB manager's upgrades stop at.
            Assert.Equal(16, Settings.DataBaseVersion);

            Settings.ServerType = ServerType.Hybrid;
            Settings.LastCommunicationMPS = new DateTime(2024, 3, 5, 14, 7, 9);
            Settings.BlockedUsers = new[] { "ana", "bob" };
            Settings.BlockedUsers = new[] { "carl" };

            Assert.Equal(ServerType.Hybrid, Settings.ServerType);
            Assert.Equal("3", Parameters.Get("ServerType"));
            Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), Settings.LastCommunicationMPS);
            Assert.Equal(new[] { "carl" }, Settings.BlockedUsers);
        }

        [Fact]
        public void QuotaRecurrenceDayAndEnableRecurrenceAreKeptApart()
        {
            // The order the quotas wizard saves them in.
            QuotasImporterSettings.RecurrenceDay = 15;
            QuotasImporterSettings.EnableRecurrence = true;

            Assert.Equal(15, QuotasImporterSettings.RecurrenceDay);
            Assert.True(QuotasImporterSettings.EnableRecurrence);
        }

        [Fact]
        public void PinImporterDirectoryPasswordIsStoredEncrypted()
        {
            // A password saved in plain text before still reads back.
            Parameters.Set("PinPassAD", "old pass");
            Assert.Equal("old pass", CodePINImporterSettings.PinPassAD);

            CodePINImporterSettings.PinPassAD = "s3cret!";

            Assert.NotEqual("s3cret!", Parameters.Get("PinPassAD"));
            Assert.Equal("s3cret!", CodePINImporterSettings.PinPassAD);
        }

        [Fact]
        public void TraceHelperAppendsToTheDeviceTraceUnderWorkFolder()
        {
            new TraceHelper("Monitoration", "printer-a").Write("first line");
            new TraceHelper("Monitoration", "printer-a").Write("second line");
            new TraceHelper("Monitoration", "printer-b", false).Write("not traced");

            string folder = Path.Combine(_fixture.Folder, "Traces", "Monitoration");
            string[] lines = File.ReadAllLines(Path.Combine(folder, "printer-a.txt"));

            Assert.Equal(2, lines.Length);
            Assert.EndsWith(" - second line", lines[1]);
            Assert.False(File.Exists(Path.Combine(folder, "printer-b.txt")));
        }
    }
}
