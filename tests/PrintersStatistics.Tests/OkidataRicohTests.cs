/*
 * Checks how the monitor reads Okidata and Ricoh printers. Each test starts a PrinterAgent with a
 * small walk, reads it, and asserts on the counters or supplies of the resulting PrinterDevice.
 * Most tests read through agent.Read(). Two supply tests skip model selection and run the C5750
 * reader directly through ReadC5750Supplies. The using block disposes the agent, which stops its
 * snmpd, so every test has an agent of its own. The Ricoh family 4.134 tests cover both sources of
 * its counters: a web counter page served with agent.Serve, and SNMP when no page is served.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// Okidata and Ricoh printers served on a local snmpd and read the way the monitor does.
    /// </summary>
    public class OkidataRicohTests
    {
        [Fact]
        public void OkidataCopierImpressionTotalCountsBlackAndWhiteCopies()
        {
            // Prefix of the Okidata counter table. Each walk line below appends "<row>.1 integer
            // VALUE" to it.
            const string counters = ".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.";
            using (PrinterAgent agent = new PrinterAgent("OKI OkiLAN 8450e",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"OKI MC999\"",
                // Copier colour (14, 15) and black-and-white (16, 17) counts.
                counters + "14.1 integer 10", counters + "15.1 integer 5",
                counters + "16.1 integer 100", counters + "17.1 integer 40"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Counter copies = printer.CountersList.Single(c => c.Type == CounterType.Copier_Impression_Count);
                // Colour is the sum of the two copier colour rows: 10 + 5 = 25.
                Assert.Equal(25, copies.Color);
                Assert.Equal(240, copies.Mono);
                // The total is colour plus mono: 25 + 240 = 265.
                Assert.Equal(265, copies.Total);
            }
        }

        [Fact]
        public void RicohWithoutAFamilyIdIsReadByTheDefaultModel()
        {
            const string counters = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.";
            // The walk has no Ricoh family OID (the one Family134 sets), so no family-specific
            // reader applies.
            using (PrinterAgent agent = new PrinterAgent("RICOH SP 5200S 1.00 / RICOH Network Printer C model",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"RICOH SP 5200S 1.00\"",
                counters + "2.1 integer 10", counters + "9.1 integer 5100"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // Of the two counter entries served, the total is expected to be 5100 from the
                // entry ending 9.1, not 10 from 2.1.
                Assert.Equal(5100, printer.CountersList.Single(c => c.Type == CounterType.Total).Total);
            }
        }

        [Fact]
        public void OkidataES5461ReadsTheColorantOfItsSupplies()
        {
            // The supply's colorant index (43.11.1.1.3) is 1, which points at colorant row 1
            // (43.12.1.1.4) holding "black".
            using (PrinterAgent agent = new PrinterAgent("OKI OkiLAN 8450e",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"OKI ES5461\"",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Toner Cartridge\"", ".1.3.6.1.2.1.43.11.1.1.3.1.1 integer 1",
                ".1.3.6.1.2.1.43.12.1.1.4.1.1 octet_str \"black\""))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("black", printer.SuppliesList.Single().ColorantValue);
            }
        }

        [Fact]
        public void OkidataC5750WithTenSuppliesReadsItsLastTwo()
        {
            // Four toners, four drums, then the belt (row 9) and the fuser (row 10).
            using (PrinterAgent agent = new PrinterAgent("OKI OkiLAN 8450e", Enumerable.Range(1, 10)
                .Select(row => ".1.3.6.1.2.1.43.11.1.1.6.1." + row + " octet_str \"Supply " + row + "\"")
                .Concat(new[] { ".1.3.6.1.2.1.43.11.1.1.5.1.10 integer 15" }).ToArray()))
            {
                // Rows 1 to 10 have only a description, and row 10 also has supply type 15, which
                // is fuser in the Printer MIB.
                PrinterDevice printer = ReadC5750Supplies(agent);

                // Index 9 is the tenth supply, which is row 10.
                Assert.Equal(SupplyType.Fuser, printer.SuppliesList[9].Type);
            }
        }

        [Fact]
        public void OkidataC5750DrumWithSomeLeftIsNotReportedEmpty()
        {
            // Level -3 on the first drum (row 5) means some remains.
            using (PrinterAgent agent = new PrinterAgent("OKI OkiLAN 8450e", Enumerable.Range(1, 8)
                .Select(row => ".1.3.6.1.2.1.43.11.1.1.6.1." + row + " octet_str \"Supply " + row + "\"")
                .Concat(new[] { ".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.4.1 integer 20000", ".1.3.6.1.4.1.2001.1.1.1.1.100.4.1.1.3.1 integer -3" }).ToArray()))
            {
                // The walk sets two Okidata private-table values for the drum: 20000 and a level
                // of -3.
                PrinterDevice printer = ReadC5750Supplies(agent);

                // SuppliesList[4] is row 5, the first drum. It is expected to report -100 rather
                // than an empty status.
                Assert.Equal(-100, printer.SuppliesList[4].StatusRemain);
            }
        }

        /// <summary>
        /// Loads the supplies with the C5750 reader, which no model name selects.
        /// </summary>
        private static PrinterDevice ReadC5750Supplies(PrinterAgent agent)
        {
            // A device with this agent's SNMP v2c settings. The reader fills its supplies list in
            // place.
            PrinterDevice printer = agent.NewPrinterDevice();
            // Read sets the resolved address the same way before reading.
            printer.IpAddressResolved = agent.Address;
            // Looked up by full name in the assembly that holds Statistic. If the name does not
            // match, GetType returns null and CreateInstance throws.
            Type c5750 = typeof(Statistic).Assembly.GetType("JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels.c5750");
            ((Statistic)Activator.CreateInstance(c5750, printer)).LoadSuppliesList();
            return printer;
        }

        // A Ricoh of family 4.134: its counters come from the web counter page, else from SNMP.
        private const string Family134 = ".1.3.6.1.4.1.367.3.2.1.1.1.5.0 octet_str \"1.3.6.1.4.1.367.1.2.1.1.4.134\"";

        /// <summary>
        /// SNMP gives a marker life count of 720 and 50 at 19.3.0. The served page gives Print 600
        /// and Copy 50.
        /// </summary>
        [Fact]
        public void RicohFamily134CountsItsCopiesOnceWhenTheCounterPageIsRead()
        {
            using (PrinterAgent agent = new PrinterAgent("RICOH SP 8300DN 1.00 / RICOH Network Printer C model",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"RICOH SP 8300DN 1.00\"", Family134,
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 720", ".1.3.6.1.4.1.367.3.2.1.2.19.3.0 integer 50"))
            using (agent.Serve("/", "<html><body><h2>Page Counter</h2><table><tr><td>Print</td><td>600</td><td>200</td><td>400</td></tr>"
                + "<tr><td>Duplex</td><td>100</td><td>0</td><td>100</td></tr><tr><td>Scan</td><td>70</td><td>0</td><td>70</td></tr>"
                + "<tr><td>Copy</td><td>50</td><td>10</td><td>40</td></tr></table></body></html>"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // Print pages come from the page's Print row (600), not from the SNMP life count
                // (720).
                Assert.Equal(600, printer.CountersList.Single(c => c.Type == CounterType.NUM_PRINT_PAGES).Total);
                // Copies are expected to be 50, counted once, even though the walk also carries
                // 50.
                Assert.Equal(50, printer.CountersList.Single(c => c.Type == CounterType.TOTAL_COPIES).Total);
            }
        }

        [Fact]
        public void RicohFamily134WithoutItsCounterPageKeepsItsSnmpPrintAndScanCounts()
        {
            const string counters = ".1.3.6.1.4.1.367.3.2.1.2.19.";
            // No web page is served here, so only the SNMP entries of the Ricoh table are
            // available.
            using (PrinterAgent agent = new PrinterAgent("RICOH SP 8300DN 1.00 / RICOH Network Printer C model",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"RICOH SP 8300DN 1.00\"", Family134,
                counters + "2.0 integer 600", counters + "5.1.9.2 integer 400",
                counters + "4.0 integer 70", counters + "5.1.9.4 integer 60"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Counter prints = printer.CountersList.Single(c => c.Type == CounterType.NUM_PRINT_PAGES);
                Assert.Equal(200, prints.Color);
                Counter scans = printer.CountersList.Single(c => c.Type == CounterType.NUM_SCAN_PAGES);
                Assert.Equal(70, scans.Total);
                // Scans work the same way: 70 - 60 = 10.
                Assert.Equal(10, scans.Color);
            }
        }
    }
}
