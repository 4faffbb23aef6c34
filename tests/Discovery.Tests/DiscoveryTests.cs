using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.DiscoveryPrinters.Business;
using Business.Tests;
using PrintersStatistics.Tests;
using Xunit;
using DiscoverySettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.DiscoverySettings;
using MonitorationSettings = JalvaTec.tormeTro.Host.Business.AdvancedSettings.MonitorationSettings;

namespace Discovery.Tests
{
    /// <summary>
    /// Tests in this collection run one at a time and share its host database, so the static
    /// settings and saved ranges set here cannot clash with another test.
    /// </summary>
    [Collection("HostDatabase")]
    public class DiscoveryTests
    {
        [Fact]
        public void RangeSearchFindsThePrinterOnALoopbackAddressWithItsMakerAndModel()
        {
            // The agent answers SNMP requests on a loopback address with the values listed here,
            // each written as an OID, a type and a value.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 600 M602;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"",
                ".1.3.6.1.2.1.43.5.1.1.17.1 octet_str \"CNBCB12345\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 52000"))
            {
                DiscoverySettings.BroadcastSearchEnabled = false;
                DiscoverySettings.UnicastSearchEnabled = true;
                DiscoverySettings.DiscoveryManufacturerRestrictionEnabled = false;
                MonitorationSettings.EnablePingTest = true;

                // The walk stops at the final address without reading it, so the range is the
                // agent's address and the one after it.
                IPRange.RemoveAll();
                new IPRange { InitialIP = agent.Address, FinalIP = ServerDiscoveryUtils.GetNextIp(agent.Address), Mask = "255.0.0.0" }.Save();

                List<PrinterDevice> found = new ManagerDiscoveryPrinters(new[] { "wrong-community", "public" }).Execute();

                PrinterDevice printer = Assert.Single(found);
                Assert.Equal(agent.Address, printer.AddressName);
                // The maker and the model are split out of "HP LaserJet 600 M602" into "HP" and
                // "LaserJet 600 M602".
                Assert.Equal("HP", printer.Manufacturer);
                Assert.Equal("LaserJet 600 M602", printer.Model);
                Assert.Equal("CNBCB12345", printer.SerialNumber);
                Assert.Equal("public", printer.SnmpEntry.CommunityRead);
            }
        }

        [Fact]
        public void ARangeSearchCancelledWhileItRunsEndsWithoutAnError()
        {
            DiscoverySettings.BroadcastSearchEnabled = false;
            DiscoverySettings.UnicastSearchEnabled = true;
            MonitorationSettings.EnablePingTest = true;
            IPRange.RemoveAll();
            // The range holds about 65,000 addresses, so the search is still running when the
            // cancel comes after one second.
            new IPRange { InitialIP = "10.254.0.1", FinalIP = "10.254.255.250", Mask = "255.0.0.0" }.Save();
            var manager = new ManagerDiscoveryPrinters(new[] { "public" });
            Exception error = null;
            // An exception on another thread would not fail the test, so it is caught and checked
            // after Join.
            var search = new Thread(() => { try { manager.Execute(); } catch (Exception e) { error = e; } });
            search.Start();
            Thread.Sleep(1000);

            manager.Cancel();

            // Join returns false if the thread has not ended within 60 seconds.
            Assert.True(search.Join(TimeSpan.FromSeconds(60)));
            Assert.Null(error);
        }

        [Fact]
        public void ABroadcastSearchReportsAPrinterThatAnswersAfterFiftyMilliseconds()
        {
            string address = PrinterAgent.FreeLoopbackAddress();
            // A plain UDP socket on port 161 of a free loopback address plays the printer.
            using (UdpClient printer = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 161)))
            using (ManualResetEventSlim found = new ManualResetEventSlim())
            {
                // With a timeout, Receive throws after five seconds instead of blocking the test
                // forever if no request arrives.
                printer.Client.ReceiveTimeout = 5000;
                BroacastSearch search = new BroacastSearch(new IPBroadcast { IPAddress = address }, new[] { "public" });
                search.FoundPrinterDeviceEvent += (ip, community) => { if (ip == address && community == "public") found.Set(); };
                search.Start();

                // BroacastSearch reads only the sender and the community of a reply, so the request
                // sent back serves as the printer's answer.
                IPEndPoint searcher = null;
                byte[] request = printer.Receive(ref searcher);
                // The reply is sent 50 milliseconds later, so the search must still be listening
                // when it arrives.
                Thread.Sleep(50);
                printer.Send(request, request.Length, searcher);

                Assert.True(found.Wait(TimeSpan.FromSeconds(5)));
            }
        }

        [Fact]
        public void ABroadcastSearchCancelledAfterItsStartEndsWithoutAnError()
        {
            BroacastSearch search = new BroacastSearch(new IPBroadcast { IPAddress = PrinterAgent.FreeLoopbackAddress() }, new[] { "public" });
            // The test passes as long as neither Start nor Cancel throws.
            search.Start();

            search.Cancel();
        }

        [Fact]
        public void APrinterUnderADiscardRuleIsNotReported()
        {
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"",
                ".1.3.6.1.2.1.43.5.1.1.17.1 octet_str \"CNDISCARD1\""))
            {
                DiscoverySettings.BroadcastSearchEnabled = false;
                DiscoverySettings.UnicastSearchEnabled = true;
                DiscoverySettings.DiscoveryManufacturerRestrictionEnabled = false;
                MonitorationSettings.EnablePingTest = true;
                IPRange.RemoveAll();
                new IPRange { InitialIP = agent.Address, FinalIP = ServerDiscoveryUtils.GetNextIp(agent.Address), Mask = "255.0.0.0" }.Save();
                // The rule is saved in lower case while the agent reports "CNDISCARD1". An empty
                // result therefore shows that the serial number matches the rule regardless of
                // case.
                DiscardRule.SaveSerialNumberDiscardRules(new List<string> { "cndiscard1" });
                try
                {
                    Assert.Empty(new ManagerDiscoveryPrinters(new[] { "public" }).Execute());
                }
                finally
                {
                    // The rule is removed even if the assert fails, so later tests in the
                    // collection still report this serial number.
                    DiscardRule.RemoveSerialNumberDiscardRules(new List<string> { "cndiscard1" });
                }
            }
        }
    }
}
