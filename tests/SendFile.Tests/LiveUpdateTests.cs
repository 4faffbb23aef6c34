/*
 * Runs the LiveUpdate client code against the shared host installation. The agent update request
 * picks a package from version folders under the install folder and writes a record for the
 * requesting machine. The proxy settings are loaded from static SendFileSettings. A host update
 * check goes through a remoting service started with mono-service, and that service reaches a
 * local cloud server at the port named in the service's own config.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceModel.Configuration;
using System.Threading;
using CloudServices;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.LiveUpdate.Client.Business;
using Xunit;
using RemotingUpdater = JalvaTec.tormeTro.LiveUpdate.Client.Business.Updater;
using Updater = JalvaTec.tormeTro.LiveUpdate.Client.Proxy.Updater;

namespace SendFile.Tests
{
    /// <summary>
    /// Joins the "Host" collection, so it shares one HostFixture with the other classes there, and
    /// xUnit does not run those classes in parallel.
    /// </summary>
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
            // The versions are created out of order, so the result cannot come from the order the
            // folders are listed in.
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
            // The machine record is named from the machine name and the serial number joined by an
            // underscore.
            string machine = File.ReadAllText(Path.Combine(_host.Folder, "LiveUpdate", "Machines", "PC1_SN1.xml"));
            Assert.Contains("<RequestedVersion>1.2.0.0</RequestedVersion>", machine);
            Assert.Contains("<ActionType>Requested</ActionType>", machine);
        }

        [Fact]
        public void AProxyWithoutCredentialsIsReachedAtItsConfiguredAddress()
        {
            // These settings are static and shared with the rest of the collection; UseProxy is
            // set back in finally so later tests do not go through a proxy.
            SendFileSettings.UseProxy = true;
            SendFileSettings.UseCredentials = false;
            SendFileSettings.ProxyServer = "proxy.example:3128";
            try
            {
                var proxy = new ProxySettings();
                proxy.Load();

                Assert.Equal("proxy.example:3128", proxy.ServerAddress);
            }
            finally
            {
                SendFileSettings.UseProxy = false;
            }
        }

        /// <summary>
        /// 044's update check: through the LiveUpdate host service (mono-service, remoting on 56665)
        /// to the LiveUpdate server its config names, the cloud stand-in on that port, which offers
        /// its newest host package above the installed version, downloadable at the address given.
        /// </summary>
        [Fact]
        public void AHostUpdateCheckThroughTheRemotingServiceGetsTheNewestPackageAndItsDownload()
        {
            // With 5.4.3 installed, 5.5.0 and 5.6.0 are both newer, and this host check expects
            // the newest one, 5.6.0, unlike the agent request above.
            string data = _host.NewFolder("cloud");
            foreach (string version in new[] { "5.4.0", "5.6.0", "5.5.0" })
            {
                string folder = Path.Combine(data, "liveupdate", "packages", "tormeTro.Host", version);
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, "tormeTroHost-" + version + ".exe"), version);
            }
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "JalvaTec.tormeTro.LiveUpdate.Client.Service.exe");
            // Reads the service's own config, so the cloud server is started on exactly the port
            // the service will call.
            var client = (ClientSection)ConfigurationManager.OpenExeConfiguration(exe).GetSection("system.serviceModel/client");

            using (CloudServer cloud = new CloudServer(data))
            using (Process service = Process.Start(new ProcessStartInfo("mono-service", "--no-daemon -l:" + Path.Combine(data, "service.lock") + " " + exe) { UseShellExecute = false }))
            {
                try
                {
                    cloud.Start(client.Endpoints[0].Address.Port);
                    // GetObject only creates a proxy without connecting, so the first call shows
                    // whether the service is ready.
                    var updater = (RemotingUpdater)Activator.GetObject(typeof(RemotingUpdater), "tcp://localhost:56665/LiveUpdateRemoting");
                    DateTime limit = DateTime.UtcNow.AddSeconds(30);
                    while (true)
                    {
                        try
                        {
                            updater.IsRemotingAlive();
                            break;
                        }
                        catch (Exception) when (DateTime.UtcNow < limit && !service.HasExited)
                        {
                            Thread.Sleep(200);
                        }
                    }
                    string fileName, availableVersion, urlDownload;

                    Assert.True(updater.RequestTormeTroHostUpdateByRemoting("5.4.3", "key", "Enterprise", "PC1", "SN1", out fileName, out availableVersion, out urlDownload));

                    Assert.Equal("5.6.0", availableVersion);
                    Assert.Equal("tormeTroHost-5.6.0.exe", fileName);
                    using (WebClient web = new WebClient())
                        Assert.Equal("5.6.0", web.DownloadString(urlDownload));
                }
                finally
                {
                    // Killed in finally, because disposing the Process object only releases the
                    // handle and would leave the service running.
                    service.Kill();
                }
            }
        }
    }
}
