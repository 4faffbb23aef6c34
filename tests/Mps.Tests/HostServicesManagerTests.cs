/*
 * Runs HostServicesManager.ValidateHostServices against the host record that the shared
 * MpsHostFixture serves over HTTP, and checks what it does to the host's services as MPS reports
 * the host disabled or enabled. The first test records the calls in a fake IServicesManager. The
 * second uses the real ServicesManager and reads the start types back. Both tests set the static
 * Settings.ServerType and Settings.MPSHostKey, and each writes its host.json under the folder
 * named by that key.
 */
using System;
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.MPS.Infra.Data.DcApi;
using JalvaTec.tormeTro.Host.MPS.Infra.Framework.SyncHelper;
using tormeTro.Host.Infra.Services.Manager;
using tormeTro.Host.Infra.Services.Manager.Interfaces;
using tormeTro.Host.MPS.Application;
using Xunit;
using ServerType = JalvaTec.tormeTro.Host.Business.ServerSettings.ServerType;

namespace Mps.Tests
{
    /// <summary>
    /// xUnit gives every class in the "MpsHost" collection the same MpsHostFixture and runs them
    /// one after another, which the shared static Settings rely on.
    /// </summary>
    [Collection("MpsHost")]
    public class HostServicesManagerTests
    {
        private readonly MpsHostFixture _host;

        public HostServicesManagerTests(MpsHostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// The service control manager as the calls it gets: start types and calls, in order.
        /// </summary>
        private class RecordingServicesManager : IServicesManager
        {
            /// <summary>
            /// Empty at first, so every service counts as enabled until Disable adds it; Enable
            /// takes it out again.
            /// </summary>
            public readonly HashSet<string> Disabled = new HashSet<string>();
            public readonly List<string> Calls = new List<string>();

            public bool IsEnabled(string serviceName) => !Disabled.Contains(serviceName);
            public void Enable(string serviceName) { Disabled.Remove(serviceName); Calls.Add("Enable " + serviceName); }
            public void Disable(string serviceName) { Disabled.Add(serviceName); Calls.Add("Disable " + serviceName); }
            public void Start(string serviceName, int timeoutMilliseconds) => Calls.Add("Start " + serviceName);
            public void Stop(string serviceName, int timeoutMilliseconds) => Calls.Add("Stop " + serviceName);
        }

        /// <summary>
        /// Built fresh for each validation; the one StatusApi instance goes both to the validation
        /// service and to the manager.
        /// </summary>
        private HostServicesManager Manager(IServicesManager servicesManager)
        {
            var statusApi = new StatusApi(_host.ServerAddress);
            return new HostServicesManager(new ValidationDataCenterService(new PrintHostsApi(_host.ServerAddress), statusApi), servicesManager, statusApi);
        }

        /// <summary>
        /// Services stop only three days after MPS disabled the host; within the grace period the
        /// disabled services are enabled and started again.
        /// </summary>
        [Fact]
        public void HostServicesFollowTheHostStatusAtMps()
        {
            const string key = "services-host";
            _host.WriteMps(new { IsWorking = true, Version = 5 }, "status.json");
            Settings.ServerType = ServerType.Cloud;
            Settings.MPSHostKey = key;
            var services = new RecordingServicesManager();

            // A DisabledDate four days back is past the three-day grace period, so this run is
            // expected to stop and disable the services.
            _host.WriteMps(new { EnterpriseKey = "EK-SERVICES", IsDisabled = true, DisabledDate = DateTime.Now.AddDays(-4) }, "print-hosts", key, "host.json");
            Manager(services).ValidateHostServices();

            // Sixteen calls with eight names left in Disabled fit a Stop and a Disable for each of
            // eight services, with ApiService stopped first and only then disabled.
            Assert.Equal(16, services.Calls.Count);
            Assert.Equal(new[] { "Stop tormeTro.Host.ApiService", "Disable tormeTro.Host.ApiService" }, services.Calls.GetRange(0, 2));
            Assert.Equal(8, services.Disabled.Count);

            // Only the call log is cleared; Disabled keeps the eight names, so the second run sees
            // those services as disabled.
            services.Calls.Clear();
            // One day disabled is within the grace period, so each disabled service must be
            // enabled and then started, which leaves Disabled empty.
            _host.WriteMps(new { EnterpriseKey = "EK-SERVICES", IsDisabled = true, DisabledDate = DateTime.Now.AddDays(-1) }, "print-hosts", key, "host.json");
            Manager(services).ValidateHostServices();

            Assert.Equal(new[] { "Enable tormeTro.Host.ApiService", "Start tormeTro.Host.ApiService" }, services.Calls.GetRange(0, 2));
            Assert.Empty(services.Disabled);
        }

        /// <summary>
        /// With no service control manager (Mono) the real services manager keeps the start types in
        /// the registry: a host disabled at MPS has its services disabled, an enabled one enabled.
        /// </summary>
        [Fact]
        public void HostServicesStartTypesFollowTheHostStatusAtMps()
        {
            _host.WriteMps(new { IsWorking = true, Version = 5 }, "status.json");
            Settings.ServerType = ServerType.Cloud;
            Settings.MPSHostKey = "scm-host";
            // The real manager keeps no list; the state carries from one validation to the next
            // only through the start types in the registry under MONO_REGISTRY_PATH.
            var services = new ServicesManager();

            _host.WriteMps(new { EnterpriseKey = "EK-SERVICES", IsDisabled = true, DisabledDate = DateTime.Now.AddDays(-4) }, "print-hosts", "scm-host", "host.json");
            Manager(services).ValidateHostServices();
            Assert.False(services.IsEnabled("tormeTro.Host.PrintersMonitor"));

            // With no IsDisabled in the record, the host counts as enabled at MPS, and the start
            // type disabled by the first validation must be enabled again.
            _host.WriteMps(new { EnterpriseKey = "EK-SERVICES" }, "print-hosts", "scm-host", "host.json");
            Manager(services).ValidateHostServices();
            Assert.True(services.IsEnabled("tormeTro.Host.PrintersMonitor"));
        }
    }
}
