/*
 * Checks the Xerox WorkCentre and AltaLink readers. Each test serves hrDeviceDescr plus Printer
 * MIB or Xerox private values on a PrinterAgent, then reads the device with agent.Read().
 * SupplyRow builds the six supply columns of one row, so a test only states the description, type,
 * capacity and level. The toner test loops over two models and gives each one its own agent.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// Xerox WorkCentre models served on a local snmpd and read the way the monitor does.
    /// </summary>
    public class XeroxWorkCentreTests
    {
        // Printer MIB rows of one supply at the given row: description, colorant, capacity, unit,
        // type, level.
        private static string[] SupplyRow(int row, string description, int type, int maxCapacity, int level)
        {
            // Colorant index is fixed at 1 and the unit at 7 (impressions in the Printer MIB).
            return new[]
            {
                ".1.3.6.1.2.1.43.11.1.1.6.1." + row + " octet_str \"" + description + "\"",
                ".1.3.6.1.2.1.43.11.1.1.3.1." + row + " integer 1",
                ".1.3.6.1.2.1.43.11.1.1.8.1." + row + " integer " + maxCapacity,
                ".1.3.6.1.2.1.43.11.1.1.7.1." + row + " integer 7",
                ".1.3.6.1.2.1.43.11.1.1.5.1." + row + " integer " + type,
                ".1.3.6.1.2.1.43.11.1.1.9.1." + row + " integer " + level,
            };
        }

        [Fact]
        public void WorkCentre7556And7835WorkOutTheStatusOfEveryToner()
        {
            // Each model gets its own agent, served with the same two toners at 80 of 8000.
            foreach (string model in new[] { "WorkCentre 7556", "WorkCentre 7835" })
            {
                using (PrinterAgent agent = new PrinterAgent("Xerox " + model + " v1 Multifunction System", new[]
                {
                    ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox " + model + "\"",
                }.Concat(SupplyRow(1, "Black Toner", 3, 8000, 80))
                 .Concat(SupplyRow(2, "Cyan Toner", 3, 8000, 80)).ToArray()))
                {
                    PrinterDevice printer = agent.Read().PrinterDevice;

                    Assert.Equal(model, printer.Model);
                    // Every supply is expected to have StatusRemain 1.
                    Assert.All(printer.SuppliesList, s => Assert.Equal(1, s.StatusRemain));
                }
            }
        }

        [Fact]
        public void AltaLinkC8055ReadsTheScanCounterOfTheScannerItFinds()
        {
            // hrDeviceDescr row 13 is the scanner. The Xerox table holds 7 under index 12 and 450
            // under index 13.
            using (PrinterAgent agent = new PrinterAgent("Xerox AltaLink C8055; SS 100.002.008.05702",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox AltaLink C8055\"",
                ".1.3.6.1.2.1.25.3.2.1.3.13 octet_str \"Xerox Scanner\"",
                ".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14 integer 7",
                ".1.3.6.1.4.1.253.8.53.13.2.1.6.13.20.14 integer 450"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The scan counter is expected from index 13, the scanner's device row, so it is
                // 450 and not 7.
                Assert.Equal(450, printer.CountersList.Single(c => c.Type == CounterType.Scan2Email_Storage).Total);
            }
        }

        [Fact]
        public void WorkCentre3550ParsesTheSuppliesAfterA110VoltFuser()
        {
            // Row 1 is a fuser (type 15) whose description ends in "(110 V)". Row 2 is a toner
            // that follows it.
            using (PrinterAgent agent = new PrinterAgent("Xerox WorkCentre 3550; Net 11.0", new[]
            {
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox WorkCentre 3550\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 9000",
                ".1.3.6.1.2.1.43.12.1.1.4.1.1 octet_str \"black\"",
            }.Concat(SupplyRow(1, "Fuser, P/N 126K24993 (110 V)", 15, 100000, 50000))
             .Concat(SupplyRow(2, "Black Toner, P/N 106R01218", 3, 8000, 4000)).ToArray()))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("WorkCentre 3550", printer.Model);
                // The fuser part number stops before the bracketed voltage.
                Assert.Equal("126K24993", printer.SuppliesList[0].PartNumber);
                Supply toner = printer.SuppliesList[1];
                Assert.Equal("106R01218", toner.PartNumber);
                Assert.Equal(12000, toner.MaxCapacity);
            }
        }
    }
}
