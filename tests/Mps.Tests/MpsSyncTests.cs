/*
 * These tests run the MPS synchronization services, taken from the IoC container, against the
 * cloud data folder of the shared host fixture. Each test writes JSON files under print-hosts and
 * its own host key, sets Settings.MPSHostKey, and calls a service. It then checks the local SNMP
 * entries, printers, discard rules or parameters that result. ParametersAreMappedBothWays also
 * runs the migration and reads back the JSON the host sent. The two MPSParameterManager tests map
 * a single parameter to its local form and back again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using JalvaTec.tormeTro.Host.MPS.Application.Sync.Interfaces;
using JalvaTec.tormeTro.Host.MPS.Domain.Exceptions;
using JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Mps.Tests
{
    /// <summary>
    /// The collection gives every test class in it one MpsHostFixture, and xUnit does not run tests
    /// of the same collection in parallel, so the tests share one database and registry in turn.
    /// </summary>
    [Collection("MpsHost")]
    public class MpsSyncTests
    {
        private readonly MpsHostFixture _host;

        public MpsSyncTests(MpsHostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// The property names of the anonymous object become the JSON keys of a cloud configuration
        /// entry.
        /// </summary>
        private static object Configuration(string key, string value)
        {
            return new { PrintHostConfigurationKey = key, PrintHostConfigurationValue = value };
        }

        /// <summary>
        /// A host's first sync: its SNMP community becomes the default entry, the two addresses to
        /// monitor become printers using it, and the address to ignore becomes a discard rule.
        /// </summary>
        [Fact]
        public void SyncFillsPrintersSnmpEntriesAndDiscardRulesFromMps()
        {
            // Each test uses its own host key, so the files it writes do not overlap with other
            // tests in the shared cloud folder.
            const string key = "printers-host";
            _host.WriteMps(new { EnterpriseKey = "EK-PRINTERS" }, "print-hosts", key, "host.json");
            _host.WriteMps(new[] { new { SnmpName = "Office", TimeoutValue = 3, RetriesNumber = 2, IsSNMPVersion3 = false, ReadingCommunity = "office-ro", WritingCommunity = "office-rw" } },
                "print-hosts", key, "snmp-communities.json");
            _host.WriteMps(new
            {
                SynchronizationID = 7,
                AddressesToMonitor = new[] { new { Address = "printer-a.example", Removed = false }, new { Address = "printer-b.example", Removed = false } },
                AddressesToIgnore = new[] { new { Address = "plotter.example", Removed = false } },
                SerialNumbersToIgnore = new object[0]
            }, "print-hosts", key, "printers.json");

            // The services read the host key from Settings, so it must be set before they are
            // called.
            Settings.MPSHostKey = key;

            // Credentials are synchronized first; the assertions below expect every printer to use
            // the SNMP entry that this step creates.
            IoC.GetInstance().Get<ICredentialsSyncService>().SynchronizeSnmpCredentials();
            IoC.GetInstance().Get<IPrintersSyncService>().SynchronizePrinterMonitoringConfiguration();

            // Single requires the shared database to hold exactly this one SNMP entry.
            SnmpEntry office = SnmpEntry.GetAllEntries().Single();
            Assert.Equal(new object[] { "Office", "office-ro", "office-rw" }, new object[] { office.Name, office.CommunityRead, office.CommunityWrite });
            Assert.Equal(office.Id, Settings.DefaultSnmpEntry.Id);

            List<PrinterDevice> printers = PrinterDevice.GetAllPrintersDevices();
            // The addresses are sorted because the test does not rely on the order in which
            // printers are stored.
            Assert.Equal(new[] { "printer-a.example", "printer-b.example" }, printers.Select(p => p.AddressName).OrderBy(a => a));
            Assert.All(printers, p => Assert.Equal(office.Id, p.SnmpEntry.Id));

            DiscardRule rule = DiscardRule.GetAll().Single();
            Assert.Equal(DiscardRuleType.NetworkAddress, rule.DiscardRuleType);
            // ignoreCase lets the stored rule value differ in case from the address given.
            Assert.Equal("plotter.example", rule.DiscardRuleValue, ignoreCase: true);
            // The SynchronizationID of 7 in printers.json is kept as the host's last printers sync
            // ID.
            Assert.Equal(7, Settings.MPSPrintersToMonitorSynchronizationID);
        }

        [Fact]
        public void UnknownHostKeyIsRefused()
        {
            _host.WriteMps(new { EnterpriseKey = "EK-VALID" }, "print-hosts", "known-host", "host.json");
            var validation = IoC.GetInstance().Get<IValidationSyncService>();

            Assert.True(validation.ValidateHostKey("known-host", "EK-VALID"));
            // The same enterprise key with a host key that has no host.json must throw, not return
            // false.
            var refused = Assert.Throws<MPSValidationException>(() => validation.ValidateHostKey("unknown-host", "EK-VALID"));
            // Contains is used, so the message may carry more text as long as it names the missing
            // key.
            Assert.Contains("Print host key unknown-host not found.", refused.Message);
        }

        /// <summary>
        /// Cloud keys come in through MPSParameterManager as local parameters, and go back out
        /// under their cloud keys when the host migrates.
        /// </summary>
        [Fact]
        public void ParametersAreMappedBothWays()
        {
            const string key = "parameters-host";
            _host.WriteMps(new { EnterpriseKey = "EK-PARAMETERS" }, "print-hosts", key, "host.json");
            _host.WriteMps(new[]
            {
                Configuration("USE_FIXED_TIME", "false"),
                Configuration("SEND_DATA_TIME_VALUE", "02:15"),
                Configuration("SEND_MONITORED_INFO_INTERVAL", "01:30"),
                Configuration("SCHEDULE_SEARCH_PRINTERS_ADDITIONAL", "[NONE]"),
                Configuration("EVENTS_MONITORING", "true"),
                Configuration("DALVALIN_AGENT_TENANT_ID", "tenant"),
                Configuration("NOT_A_HOST_PARAMETER", "x")
            }, "print-hosts", key, "configurations.json");
            Settings.MPSHostKey = key;

            IoC.GetInstance().Get<IParametersSyncService>().SynchronizeParameters();

            Assert.Equal("02:15", Parameters.Get("SendInterval"));
            // The interval is given as hours and minutes and stored in minutes: "01:30" is 1 × 60
            // + 30 = 90.
            Assert.Equal("90", Parameters.Get("SendHostMonitorationInfoToMPSInterval"));
            // The "[NONE]" marker is stored locally as an empty string, and the migration below
            // must turn it back into "[NONE]".
            Assert.Equal("", Parameters.Get("SchedulePrintersSearch"));
            Assert.Equal("true", Parameters.Get("EventsMonitorEnabled"));
            // A cloud key with no local equivalent is dropped rather than stored under its own
            // name.
            Assert.Null(Parameters.Get("NOT_A_HOST_PARAMETER"));

            // The migration writes the host's configurations to migrated.json, in the host's cloud
            // folder, with camel-case property names.
            IoC.GetInstance().Get<IMigrateToCloudService>().ExecuteMigration();

            Dictionary<string, string> sent = JObject.Parse(_host.ReadMps("print-hosts", key, "migrated.json"))["configurations"]
                .ToDictionary(c => (string)c["printHostConfigurationKey"], c => (string)c["printHostConfigurationValue"]);
            Assert.Equal("false", sent["USE_FIXED_TIME"]);
            Assert.Equal("02:15", sent["SEND_DATA_TIME_VALUE"]);
            Assert.Equal("01:30", sent["SEND_MONITORED_INFO_INTERVAL"]);
            Assert.Equal("[NONE]", sent["SCHEDULE_SEARCH_PRINTERS_ADDITIONAL"]);
            Assert.Equal("true", sent["EVENTS_MONITORING"]);
        }

        /// <summary>
        /// The configuration mode is kept locally as the enum's number and goes back to the cloud
        /// as the "true" or "false" it came as.
        /// </summary>
        [Theory]
        [InlineData("true")]
        [InlineData("false")]
        public void ConfigurationModeGoesBackToTheCloudAsItCame(string useCloudConfig)
        {
            // The local value is the configuration-mode enum's number, so the reverse mapping must
            // rebuild the original "true" or "false" from it.
            var local = MPSParameterManager.GetHostParameter("USE_CLOUD_CONFIG", useCloudConfig);
            var cloud = MPSParameterManager.GetMPSEquivalentParameter(local.Name, local.Value);

            Assert.Equal(new[] { "USE_CLOUD_CONFIG", useCloudConfig }, new[] { cloud.Name, cloud.Value });
        }

        /// <summary>
        /// The cloud's "send contact and location" flag keeps its meaning locally, where true
        /// means the NSL carries them, and goes back to the cloud unflipped.
        /// </summary>
        [Fact]
        public void SendingPrinterLocationKeepsItsMeaningBothWays()
        {
            var local = MPSParameterManager.GetHostParameter("PRINTER_CONTACTANDLOCATION_SEND", "true");
            var cloud = MPSParameterManager.GetMPSEquivalentParameter(local.Name, local.Value);

            // The local name differs from the cloud key, and the value comes back capitalized:
            // "true" becomes "True" locally and stays "True", not negated, on the way back out.
            Assert.Equal(new[] { "SendPrinterLocation", "True", "True" }, new[] { local.Name, local.Value, cloud.Value });
        }
    }
}
