/*
 * Runs Brother, Canon and Epson SNMP walks through a PrinterAgent and checks the device the reader
 * builds from them. Each walk line is an OID, a type and a value. The first constructor argument
 * plays the sysDescr. Most tests call Read() and assert on the resulting PrinterDevice's Model,
 * SuppliesList or CountersList. The drum test calls DeviceExtensions.SetStatusAndLevel directly on
 * two hand-made supply lists, with no agent. Assertions use Single() where possible, so a
 * duplicated counter or supply fails the test as surely as a wrong value does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// Brother, Canon and Epson printers served on a local snmpd and read the way the monitor
    /// does, through DataInformation.
    /// </summary>
    public class BrotherCanonEpsonTests
    {
        [Fact]
        public void BrotherInkjetKeepsTheInkOfItsMaintenanceBlockAndNotTheWasteTank()
        {
            // Records ID, tag, length, content: black ink at 80% (8000), waste tank at 40%, end.
            using (PrinterAgent agent = new PrinterAgent("Brother NC-8300w, Firmware Ver.1.04",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Brother DCP-J105\"",
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0 octet_str \"81 01 04 00 00 1F 40 85 01 04 00 00 0F A0 FF\""))
            {
                // Read() serves the walk, runs the monitor's reading path, and hands back an
                // object whose PrinterDevice carries the parsed model, supplies and counters.
                PrinterDevice printer = agent.Read().PrinterDevice;

                // hrDeviceDescr gives "Brother DCP-J105", and the expected Model is that text
                // without the maker prefix.
                Assert.Equal("DCP-J105", printer.Model);
                // Single() is what proves the waste-tank record was left out: a second supply from
                // the 40% record would throw here.
                Supply ink = printer.SuppliesList.Single();
                Assert.Equal("Ink Black", ink.Description);
                Assert.Equal(SupplyType.InkCartridge, ink.Type);
                // The record carries 8000 and the expected remaining level is 80, so the value is
                // read in hundredths of a percent: 8000 / 100 = 80.
                Assert.Equal(80, ink.StatusRemain);
            }
        }

        /// <summary>
        /// Both models share one walk; the model only decides which counter type receives the
        /// split.
        /// </summary>
        [Theory]
        [InlineData("HL-4150CDN", CounterType.Copies)]
        [InlineData("HL-3040CN", CounterType.TotalPrinted)]
        public void BrotherColourSplitIsTakenFromTheFallbackTotal(string model, CounterType type)
        {
            // No general total; the counter block reports colour 300 (id 02, tag 01, 4 bytes) and
            // the vendor table a total of 1000.
            using (PrinterAgent agent = new PrinterAgent("Brother NC-6800h, Firmware Ver.1.01",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Brother " + model + "\"",
                ".1.3.6.1.2.1.43.10.2.1.6.1.1 integer 4",
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.10.0 octet_str 0x0201040000012C",
                ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.31.1.3.1 integer 1000"))
            {
                // The type comes from InlineData, so the same figures must land under Copies for
                // the HL-4150CDN and under TotalPrinted for the HL-3040CN.
                Counter counter = agent.Read().PrinterDevice.CountersList.Single(c => c.Type == type);
                Assert.Equal(1000, counter.Total);
                Assert.Equal(300, counter.Color);
                // Total comes from the vendor table and Color from the counter block, and Mono is
                // what is left: 1000 - 300 = 700.
                Assert.Equal(700, counter.Mono);
            }
        }

        [Fact]
        public void BrotherDcpJ140WReadsItsScannerTotalFromItsOwnRow()
        {
            // The row number is appended per walk line; only rows 2 and 7 are served.
            const string table = ".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.52.21.1.3.";
            using (PrinterAgent agent = new PrinterAgent("Brother NC-8300w, Firmware Ver.1.04",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Brother DCP-J140W\"",
                table + "2 integer 30",
                table + "7 integer 120"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The scanner total must be row 7's 120 and not row 2's 30.
                Assert.Equal(120, printer.CountersList.Single(c => c.Type == CounterType.TotalPageAsScanner).Total);
            }
        }

        [Fact]
        public void BrotherDrumCountLeavesTheRemainingLevel()
        {
            // The drum has done 600 of its 3000 pages.
            Supply drum = new Supply(SupplyType.PaperFeed) { ColorantValue = "Black", MaxCapacity = 3000, Level = -2 };
            // The count supply matches the drum by colorant, and its Level holds pages already
            // used rather than pages left.
            Supply count = new Supply(SupplyType.PaperFeed) { ColorantValue = "Black", Description = "Drum Black Count", Level = 600 };

            // The first list holds the usage counts and the second the supplies whose status and
            // level are set from them.
            DeviceExtensions.SetStatusAndLevel(new List<Supply> { count }, new List<Supply> { drum });

            // Remaining share of capacity: (3000 - 600) / 3000 = 80%.
            Assert.Equal(80, drum.StatusRemain);
            // Level ends as pages left, 3000 - 600 = 2400, replacing the drum's starting value of
            // -2.
            Assert.Equal(2400, drum.Level);
        }

        [Fact]
        public void CanonWithOnlyTheSecondaryCounterTableIsReadFromIt()
        {
            // Only rows 101 and 108 of this table are served; the walk has no entries from any
            // other Canon counter table.
            const string secondary = ".1.3.6.1.4.1.1602.1.11.1.3.1.4.";
            using (PrinterAgent agent = new PrinterAgent("Canon iR C3580 /P",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Canon iR C3580\"",
                secondary + "101 integer 5000",
                secondary + "108 integer 3000"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // First() rather than Single(), so more than one Pages counter may exist, and the
                // test checks only the first.
                Counter pages = printer.CountersList.First(c => c.Type == CounterType.Pages);
                Assert.Equal(5000, pages.Total);
                // Total is row 101's 5000 and Mono is row 108's 3000.
                Assert.Equal(3000, pages.Mono);
            }
        }

        [Fact]
        public void EpsonScS40600CountsItsPrintedPagesAsImpressionsNotScans()
        {
            // The only counter served is prtMarkerLifeCount, at 5000.
            using (PrinterAgent agent = new PrinterAgent("EPSON Built-in 11b/g/n Print Server",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"EPSON SC-S40600 Series\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 5000"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal(5000, printer.CountersList.Single(c => c.Type == CounterType.ImpCounter).Total);
                // The same 5000 must not also produce a scan-quantity counter.
                Assert.DoesNotContain(printer.CountersList, c => c.Type == CounterType.ScanQtde);
            }
        }

        [Fact]
        public void EpsonWfC879RRecordsItsScannerRowsAsScannerNotTotal()
        {
            // Rows under 4.3 and 7.3 are served, each with a .1 and a .2 entry.
            const string table = ".1.3.6.1.4.1.1248.1.4.2.6.1.1.";
            using (PrinterAgent agent = new PrinterAgent("EPSON Built-in 11b/g/n Print Server",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"EPSON WF-C879R Series\"",
                table + "4.3.1 integer 300", table + "4.3.2 integer 200",
                table + "7.3.1 integer 100", table + "7.3.2 integer 50"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Counter scanner = printer.CountersList.Single(c => c.Type == CounterType.Scanner);
                // 500 is the two rows under 4.3 added together: 300 + 200.
                Assert.Equal(500, scanner.Total);
                // 150 is the two rows under 7.3: 100 + 50.
                Assert.Equal(150, scanner.Color);
                // The scanner rows must not also produce a general Total counter.
                Assert.DoesNotContain(printer.CountersList, c => c.Type == CounterType.Total);
            }
        }

        [Fact]
        public void EpsonEcotankCounterWithZeroBytesKeepsItsValue()
        {
            // Counter block after eight FF bytes, four little-endian bytes a counter: colour
            // 65552 (10 00 01 00), mono 1000, then four zero counters, ended by 37 05 02.
            using (PrinterAgent agent = new PrinterAgent("EPSON Built-in 11b/g/n Print Server",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"EPSON L3150 Series\"",
                ".1.3.6.1.4.1.1248.1.2.2.1.1.1.4.1 octet_str 0xFFFFFFFFFFFFFFFF10000100E8030000" +
                    "0000000000000000000000000000000037050200"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The whole counter block is one octet string, and the Total counter is built from
                // it.
                Counter total = printer.CountersList.Single(c => c.Type == CounterType.Total);
                Assert.Equal(65552, total.Color);
                Assert.Equal(1000, total.Mono);
                // The total is colour plus mono: 65552 + 1000 = 66552, so the colour value must
                // survive its zero bytes intact for this to hold.
                Assert.Equal(66552, total.Total);
            }
        }
    }
}
