using System.IO;
using Xunit;
using Updater = JalvaTec.tormeTro.LiveUpdate.Client.Proxy.Updater;

namespace SendFile.Tests
{
    [Collection("Host")]
    public class LiveUpdateTests
    {
        private readonly HostFixture _host;

        public LiveUpdateTests(HostFixture host)
        {
            _host = host;
        }

        [Fact]
        public void AnAgentUpdateRequestGetsTheLowestNewerPackageAndIsRecordedForTheMachine()
        {
            string packages = Path.Combine(_host.Folder, "LiveUpdate", "Packages", "tormeTro.Agent");
            foreach (string version in new[] { "2.0.0.0", "1.0.0.0", "1.2.0.0" })
            {
                Directory.CreateDirectory(Path.Combine(packages, version));
                File.WriteAllText(Path.Combine(packages, version, "tormeTroAgent-" + version + ".zip"), version);
            }
            string hasAvailableVersion, availableVersion, fileName, errorDescription;

            string result = Updater.RequestTormeTroAgentUpdate("1.1.0.0", "PC1", "SN1", out hasAvailableVersion, out availableVersion, out fileName, out errorDescription);

            Assert.Equal("", errorDescription);
            Assert.Equal("1", result);
            Assert.Equal("1", hasAvailableVersion);
            Assert.Equal("1.2.0.0", availableVersion);
            Assert.Equal("tormeTroAgent-1.2.0.0.zip", fileName);
            string machine = File.ReadAllText(Path.Combine(_host.Folder, "LiveUpdate", "Machines", "PC1_SN1.xml"));
            Assert.Contains("<RequestedVersion>1.2.0.0</RequestedVersion>", machine);
            Assert.Contains("<ActionType>Requested</ActionType>", machine);
        }
    }
}
