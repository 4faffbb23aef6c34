/*
 * Runs the printers monitor service's monitoring pass over printers stored in the host database of
 * the shared MonitorSite. It then checks what the pass leaves behind: counters and supply
 * readings, new NSL status files, open events, and, after a later pass, a sent event in a new NPA
 * file. The printers are served by PrinterAgent instances built from recorded walk files. The
 * offline case instead uses a loopback address on which nothing answers. Each test removes its
 * printers in a finally block, so the shared database holds only the printers of the test that is
 * running.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using JalvaTec.tormeTro.Host.Business;
using PrintersStatistics.Tests;
using Xunit;

namespace PrintersMonitor.Tests
{
    /// <summary>
    /// Prepares one site in a new temp folder for all classes in the "MonitorSite" collection; this
    /// class and ScheduledWorkTests both use it.
    /// </summary>
    public class MonitorSiteFixture
    {
        public string Folder { get; }

        public MonitorSiteFixture()
        {
            Folder = Path.Combine(Path.GetTempPath(), "printers-monitor-tests-" + Guid.NewGuid().ToString("N"));
            MonitorSite.Prepare(Folder);
        }
    }

    [CollectionDefinition("MonitorSite")]
    public class MonitorSiteCollection : ICollectionFixture<MonitorSiteFixture>
    {
    }

    /// <summary>
    /// The service's monitoring pass (Monitorarion(true), as the administration's "monitor now"
    /// calls it) over printers stored in the host database, each served by snmpd from a walk on
    /// port 161 of a loopback address (root, as in CI).
    /// </summary>
    [Collection("MonitorSite")]
    public class MonitoringPassTests
    {
        private readonly MonitorSiteFixture _site;

        public MonitoringPassTests(MonitorSiteFixture site)
        {
            _site = site;
        }

        /// <summary>
        /// The first line of a walk file is the address the agent serves, and the remaining
        /// non-blank lines are its recorded data. It is internal and static so ScheduledWorkTests
        /// can start the same agents.
        /// </summary>
        internal static PrinterAgent Agent(string walk)
        {
            string[] lines = File.ReadAllLines(Path.Combine(MonitorSite.BinFolder, "Walks", walk));
            return new PrinterAgent(lines[0], lines.Skip(1).Where(l => l.Length > 0).ToArray());
        }

        /// <summary>
        /// A folder the service has not created yet counts as empty instead of throwing, so the
        /// before/after differences also work on a first pass.
        /// </summary>
        private string[] Files(string folder)
        {
            string path = Path.Combine(_site.Folder, folder);
            return Directory.Exists(path) ? Directory.GetFiles(path) : new string[0];
        }

        [Fact]
        public void PassStoresCountersAndSuppliesWritesNslFilesAndSendsTheAlertAsAnEvent()
        {
            using (PrinterAgent hp = Agent("hp-laserjet.walk"))
            using (PrinterAgent dell = Agent("dell-2335dn.walk"))
            {
                PrinterDevice[] printers = { MonitorSite.AddPrinter(hp.Address, DateTime.MinValue), MonitorSite.AddPrinter(dell.Address, DateTime.MinValue) };
                // Snapshot taken before the pass, so the Except below keeps only the NSL files
                // written by this pass and not those of earlier tests in the shared folder.
                string[] nslBefore = Files("StatusLogs");
                try
                {
                    var service = new JalvaTec.tormeTro.Host.PrintersMonitor.Service.Service();
                    service.Monitorarion(true);

                    foreach (PrinterDevice printer in printers)
                    {
                        CountersGroupReading counters = CountersGroupReading.Retrieve(printer);
                        counters.LoadCountersList();
                        Assert.NotEmpty(counters.CountersList);
                        Assert.NotEmpty(SupplyReading.GetSuppliesReading(printer).SuppliesHistorics);
                    }
                    // The new files' text is joined, and each printer's serial number, one per
                    // walk, must appear somewhere in it.
                    string nsl = string.Concat(Files("StatusLogs").Except(nslBefore).Select(File.ReadAllText));
                    Assert.Contains("CNBCB12345", nsl);
                    Assert.Contains("DL2335X0042", nsl);

                    // Single requires exactly one open event for the HP printer, with code 8 and
                    // not yet sent; the Dell printer must have none.
                    Event jam = Event.GetAllOpenEventsByPrinter(printers[0].Id).Single();
                    Assert.Equal(8, jam.DescriptionCode);
                    Assert.False(jam.IsSent);
                    Assert.Empty(Event.GetAllOpenEventsByPrinter(printers[1].Id));

                    // Once the alert has lasted longer than TimeToEfetivationEvent, the next pass
                    // sends it in an NPA file.
                    jam.DateRaised = DateTime.Now.AddMinutes(-5).ToString("yyyy/MM/dd HH:mm:ss");
                    jam.Save();
                    // Snapshot of the NPA folder, so the second pass must add exactly one file to
                    // it.
                    string[] npaBefore = Files(@"Events/EventsFiles");
                    service.Monitorarion(true);

                    // The second pass marks the same event as sent instead of opening another one,
                    // since Single still finds only one.
                    Assert.True(Event.GetAllOpenEventsByPrinter(printers[0].Id).Single().IsSent);
                    Assert.Single(Files(@"Events/EventsFiles").Except(npaBefore));
                }
                finally
                {
                    // Removed in finally, so a failed assertion does not leave these printers for
                    // the next test to monitor.
                    foreach (PrinterDevice printer in printers)
                        printer.Remove(true);
                }
            }
        }

        [Fact]
        public void PrinterThatAnswersNothingGetsTheOfflineEvent()
        {
            // The last answer is set two hours back. After the pass it must still be older than an
            // hour, so a pass with no answer does not update it, and the printer must stay stored.
            DateTime lastAnswer = DateTime.Now.AddHours(-2);
            PrinterDevice printer = MonitorSite.AddPrinter(SilentLoopbackAddress(), lastAnswer);
            try
            {
                new JalvaTec.tormeTro.Host.PrintersMonitor.Service.Service().Monitorarion(true);

                Event offline = Event.GetAllOpenEventsByPrinter(printer.Id).Single();
                // The offline event is the single open event for the printer, and its code is -1.
                Assert.Equal(-1, offline.DescriptionCode);
                PrinterDevice stored = new PrinterDevice(printer.Id);
                Assert.False(stored.IsRemoved);
                Assert.True(stored.LastComunication < DateTime.Now.AddHours(-1));
            }
            finally
            {
                printer.Remove(true);
            }
        }

        /// <summary>
        /// A loopback address on which nothing holds UDP port 161.
        /// </summary>
        private static string SilentLoopbackAddress()
        {
            Random pick = new Random();
            for (int attempt = 0; attempt < 50; attempt++)
            {
                string address = "127.0.0." + pick.Next(2, 255);
                try
                {
                    using (Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                        socket.Bind(new IPEndPoint(IPAddress.Parse(address), 161));
                    return address;
                }
                catch (SocketException)
                {
                }
            }
            throw new InvalidOperationException("no loopback address with port 161 free (the tests need root)");
        }
    }
}
