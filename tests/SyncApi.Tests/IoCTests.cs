/*
 * Checks that the IoC kernel, built on the shared host installation, reads the server type and
 * cloud address from the host database and resolves the services the Sync API uses. The collection
 * attribute gives it the same HostSetup, so the kernel sees the registry and databases written
 * there.
 */
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowBatchModule;
using JalvaTec.tormeTro.Host._360.Domain.ScanFlowModule.ScanFlowDestinationModule;
using JalvaTec.tormeTro.Host._360.Domain.ServerSyncModule;
using JalvaTec.tormeTro.Host._360.LdapSync.Application.Interfaces;
using JalvaTec.tormeTro.Host.Application.Interfaces;
using JalvaTec.tormeTro.Host.Domain.ServerConfigurationModule;
using JalvaTec.tormeTro.Host.Infra.Framework.IoC;
using tormeTro.Host.Antares.Application.Interfaces;
using Xunit;

namespace SyncApi.Tests
{
    [Collection(HostSetup.Collection)]
    public class IoCTests
    {
        private readonly HostSetup _host;

        public IoCTests(HostSetup host)
        {
            _host = host;
        }

        [Fact]
        public void IoC_BuildsFromTheServerSettingsInTheHostDatabaseTheRegistryNames()
        {
            var ioc = IoC.GetInstance();
            var configuration = ioc.Get<IServerConfigurationService>();

            Assert.Equal(ServerType.Cloud, configuration.GetServerType());
            Assert.Equal(_host.Cloud.BaseAddress, configuration.GetServerSettings().SyncHostAPI360ServerAddress);
            // What the Sync API service and its modules take from the kernel.
            Assert.NotNull(ioc.Get<IAgentsSdkManager>());
            Assert.NotNull(ioc.Get<ILdapSynchronizationManager>());
            Assert.NotNull(ioc.Get<IDomainConnectionSettingsService>());
            Assert.NotNull(ioc.Get<I360SyncService>());
            Assert.NotNull(ioc.Get<IScanFlowDestinationManager>());
            Assert.NotNull(ioc.Get<IScanFlowOcrService>());
        }
    }
}
