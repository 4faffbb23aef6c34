/*
 * Runs the printers monitor service's scheduled-work and send passes on a hybrid host whose 360
 * and MPS addresses both point at a CloudServer started for each test. It then looks at what the
 * server received and what the host kept: printers found by a scheduled search, an imported users
 * file, print logs merged into one sent file, and queued status and event files. The constructor
 * sets static settings before each test. Dispose stops the server and sets the server type back to
 * Cloud, as MonitorSite.Prepare stores it, for the monitoring pass tests that share the site.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CloudServices;
using JalvaTec.tormeTro.Common.Metadata.General;
using JalvaTec.tormeTro.Common.Metadata.PrintLogs9;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AdvancedSettings;
using JalvaTec.tormeTro.Host.Business.ServerSettings;
using PrintersStatistics.Tests;
using Xunit;
using MonitorService = JalvaTec.tormeTro.Host.PrintersMonitor.Service.Service;

namespace PrintersMonitor.Tests
{
    /// <summary>
    /// The service's passes of scheduled work and of the send (ExecuteScheduledWork and
    /// SendQueuedFiles, as its timers run them) on a hybrid host whose servers are the cloud
    /// stand-in and take no enterprise key.
    /// </summary>
    [Collection("MonitorSite")]
    public class ScheduledWorkTests : IDisposable
    {
        private readonly MonitorSiteFixture _site;
        private readonly CloudServer _cloud;

        public ScheduledWorkTests(MonitorSiteFixture site)
        {
            _site = site;
            // A new server data folder for each test, so Received sees only the files this test
            // caused to be sent.
            _cloud = new CloudServer(Path.Combine(site.Folder, "cloud-" + Guid.NewGuid().ToString("N")));
            // Port 0 lets the system pick a free port; the Port it picked goes into the addresses
            // below.
            _cloud.Start(0);
            Settings.ServerType = ServerType.Hybrid;
            HybridTormetro.IsUseEnterpriseKeyFor360 = false;
            // A chained assignment: all three flags are set to false.
            HybridTormetro.IsUseHTTPS360 = HybridTormetro.IsUseHTTPSMPS = HybridTormetro.IsDatacenterJalvaTecMPS = false;
            HybridTormetro.OtherAddress360 = HybridTormetro.OtherAddressMPS = "127.0.0.1:" + _cloud.Port;
            SendFileSettings.SendTimeType = SendTimeType.Interval;
            SendFileSettings.SendInterval = new DateTime(2013, 4, 1, 1, 0, 0);
        }

        public void Dispose()
        {
            _cloud.Dispose();
            Settings.ServerType = ServerType.Cloud;
        }

        private string[] Received(string service, string fileType)
        {
            string folder = Path.Combine(_cloud.DataFolder, "filestransfer", "received", service, fileType);
            return Directory.Exists(folder) ? Directory.GetFiles(folder) : new string[0];
        }

        [Fact]
        public void ASearchScheduledForNowStoresThePrintersItFinds()
        {
            using (PrinterAgent hp = MonitoringPassTests.Agent("hp-laserjet.walk"))
            using (PrinterAgent dell = MonitoringPassTests.Agent("dell-2335dn.walk"))
            {
                PrinterAgent[] agents = { hp, dell };
                DiscoverySettings.UnicastSearchEnabled = true;
                // Clears the stored ranges, so the search covers only the two single-address
                // ranges of the agents.
                IPRange.RemoveAll();
                foreach (PrinterAgent agent in agents)
                    new IPRange { InitialIP = agent.Address, FinalIP = agent.Address, Mask = "255.0.0.0" }.Save();
                // This minute, and the next should the minute turn before the pass.
                Settings.TimeToExecuteDiscoveryPrinters = DateTime.Now;
                Settings.SchedulePrintersSearch = DateTime.Now.AddMinutes(1).ToString("HH:mm");
                try
                {
                    // A single pass must run the search, since it is due now, and store both
                    // printers with the serial numbers from their walks.
                    new MonitorService().ExecuteScheduledWork();

                    Assert.Equal("CNBCB12345", PrinterDevice.GetPrinterDeviceByAdressName(hp.Address).SerialNumber);
                    Assert.Equal("DL2335X0042", PrinterDevice.GetPrinterDeviceByAdressName(dell.Address).SerialNumber);
                    // The search's last execution must be stamped by this pass, within the last
                    // two minutes.
                    Assert.True(Settings.DiscoveryPrintersLastExecution > DateTime.Now.AddMinutes(-2));
                }
                finally
                {
                    // The search is switched off again, and the null-conditional call is there
                    // because a failed search may have stored no printer at that address.
                    DiscoverySettings.UnicastSearchEnabled = false;
                    foreach (PrinterAgent agent in agents)
                        PrinterDevice.GetPrinterDeviceByAdressName(agent.Address)?.Remove(true);
                }
            }
        }

        [Fact]
        public void AnImportScheduledForTodayRunsAndItsFileReachesTheCloud()
        {
            // The users file and mapper the file wizard leaves, and its daily schedule.
            string folder = Path.Combine(_site.Folder, "Importer", "Users");
            // The CSV has a semicolon-separated header and one user. Each "name:index" pair below
            // becomes a Field element with that Name attribute and an Index child in the mapper.
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "users.csv"), "logon;domain;name\nalice;EXAMPLE;Alice Able\n");
            new XElement("XMLSync", new XElement("RefreshHistoric", "NoHistory"), new XElement("validFirstLine", true),
                new XElement("Fields", new[] { "domainName:1", "logonName:0", "fullName:1", "costCenterName:-1", "code:-1", "email:-1", "password:-1" }
                    .Select(f => new XElement("Field", new XAttribute("Name", f.Split(':')[0]), new XElement("Index", f.Split(':')[1])))))
                .Save(Path.Combine(folder, "AccountsSyncMapper.asm"));
            // A daily import at today's midnight that has never run is due on this pass.
            UserImporterSettings.IntervalType = UserImporterSettings.Type.Daily;
            UserImporterSettings.Hour = DateTime.Today;
            UserImporterSettings.LastExecution = DateTime.MinValue;

            new MonitorService().ExecuteScheduledWork();

            // Exactly one file must reach the server under nHWS_5/12, no .nui file may remain in
            // the import folder, and LastExecution must be stamped by this pass.
            Assert.Single(Received("nHWS_5", "12"));
            Assert.Empty(Directory.GetFiles(folder, "*.nui"));
            Assert.True(UserImporterSettings.LastExecution > DateTime.Now.AddMinutes(-2));
        }

        [Fact]
        public void QueuedPrintLogsOfAWorkstationAreConsolidatedAndSent()
        {
            string logs = Path.Combine(_site.Folder, "Logs");
            Directory.CreateDirectory(logs);
            string[] titles = { "Report", "Slides" };
            for (int i = 0; i < titles.Length; i++)
            {
                // Two log files a minute apart, one job each, for the same user and computer, both
                // written into the Logs folder the send pass reads.
                FileLogInfo info = new FileLogInfo("10.1.2.3", DateTime.Now.AddMinutes(-i), CompressionMethod.cmpGZipStream, CryptographyMethod.crtTripleDES);
                LogsManager log = new LogsManager { Folder = logs, LogName = info.Name, FileLogInfo = info, ProductName = "tormeTro Client" };
                log.Computer.ComputerName = "HOST1";
                log.Users.Add(new User { UserID = 3, LogonName = "ann", DomainName = "DOM", FullName = "Ann Lee" });
                PrintJob job = new PrintJob();
                job.Data.AccountID = 3;
                job.Data.PagesMono = 5;
                job.Data.DatePrinted = DateTime.Now;
                job.Data.Title = titles[i];
                log.PrintJobs.Add(job);
                log.WriteFile();
            }

            new MonitorService().SendQueuedFiles();

            // After the send, no .npl file may remain, and the server must hold a single file
            // under nHWS_5/2 that reads back with both jobs. The titles are sorted because the
            // merged order is not fixed.
            Assert.Empty(Directory.GetFiles(logs, "*.npl"));
            LogsManager sent = new LogsManager(Received("nHWS_5", "2").Single());
            Assert.Equal(titles, sent.PrintJobs.Select(j => j.Data.Title).OrderBy(t => t));
        }

        [Fact]
        public void QueuedFilesAreSentAtTheSendIntervalAndNotBefore()
        {
            // Two queued files of 700 zero bytes each, one NSL status file and one NPA event file,
            // are placed in their queue folders.
            string[] queued =
            {
                Path.Combine(_site.Folder, "StatusLogs", "FilesToSend", "06-11-20240506070811000-010001002003-E3F.nsl"),
                Path.Combine(_site.Folder, "Events", "EventsFiles", "02-11-20240506070812000-010001002003-A1B.npa")
            };
            foreach (string file in queued)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                File.WriteAllBytes(file, new byte[700]);
            }
            MonitorService service = new MonitorService();

            // The first send delivers the NSL file under nHWS_5/5 and the NPA file under
            // nAWS_5/10.
            service.SendQueuedFiles();

            Assert.Contains(Received("nHWS_5", "5"), f => f.EndsWith(Path.GetFileName(queued[0])));
            Assert.Contains(Received("nAWS_5", "10"), f => f.EndsWith(Path.GetFileName(queued[1])));
            // The NSL file is rewritten and sent again on the same service at once. Because the
            // hour's send interval has not passed, it must still be in the queue.
            File.WriteAllBytes(queued[0], new byte[700]);
            service.SendQueuedFiles();
            Assert.True(File.Exists(queued[0]));
        }
    }
}
