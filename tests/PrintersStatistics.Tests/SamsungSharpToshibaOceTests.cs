/*
 * Checks the readers for Dell, Sharp, Oce, InfoPrint, Samsung and Toshiba devices. Each test
 * builds a small walk, serves it with a PrinterAgent, reads it with agent.Read(), and asserts on
 * the model, duplex flag, supplies or counters of the PrinterDevice. The Samsung test loops over
 * two models and starts a new agent for each one. The Toshiba test shares ToshibaCounters to build
 * rows of the maker's counter table.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// Printers served by a small walk on a local snmpd and read the way the monitor does.
    /// </summary>
    public class SamsungSharpToshibaOceTests
    {
        [Fact]
        public void PrinterWithOnlyASimplexMediaPathIsNotDuplex()
        {
            // The only media path row has type 5, which is simplex in the Printer MIB, so the
            // device must not be flagged duplex.
            using (PrinterAgent agent = new PrinterAgent("Dell 2335dn MFP; Net 6.40",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Dell 2335dn MFP\"",
                ".1.3.6.1.2.1.43.13.4.1.9.1.1 integer 5"))
            {
                Assert.False(agent.Read().PrinterDevice.IsDuplex);
            }
        }

        [Fact]
        public void SharpMX5071TonerLevelIsTheCurrentLevel()
        {
            // The walk has no colorant rows, so the asserted "cyan" can only come from the
            // description. Max capacity is 100 and level is 40.
            using (PrinterAgent agent = new PrinterAgent("SHARP MX-5071",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"SHARP MX-5071\"",
                ".1.3.6.1.2.1.43.11.1.1.6.1.7 octet_str \"Cyan Toner\"",
                ".1.3.6.1.2.1.43.11.1.1.8.1.7 integer 100",
                ".1.3.6.1.2.1.43.11.1.1.9.1.7 integer 40"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The maker prefix is removed from the hrDeviceDescr text.
                Assert.Equal("MX-5071", printer.Model);
                // StatusRemain is expected to equal the served level of 40.
                Assert.Equal(40, printer.SuppliesList.Single(s => s.Description == "Cyan Toner" && s.ColorantValue == "cyan").StatusRemain);
            }
        }

        [Fact]
        public void OceWhoseModelTextHasNoCommaIsRead()
        {
            // The model text is a plain name with no comma in it.
            using (PrinterAgent agent = new PrinterAgent("Oce VarioPrint 110",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Oce VarioPrint 110\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 4200"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("Oce", printer.Manufacturer);
                Assert.Contains("VarioPrint 110", printer.Model);
            }
        }

        [Fact]
        public void InfoprintCounterInFeetIsStoredInMeters()
        {
            // The counter unit is 16, which is feet in the Printer MIB. 10000 ft × 0.3048 = 3048
            // m.
            using (PrinterAgent agent = new PrinterAgent("InfoPrint 5000 Continuous Forms Printer",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"InfoPrint 5000\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 10000",
                ".1.3.6.1.2.1.43.10.2.1.3.1.1 integer 16"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal(3048, printer.CountersList.Single(c => c.Type == CounterType.Impressions).Total);
            }
        }

        [Fact]
        public void SamsungWithoutItsWebCountersPageKeepsEachSnmpCounterOnce()
        {
            foreach (string model in new[] { "SL-M3820ND", "SL-M4072FD" })
            {
                // No hrDeviceDescr is served, so the model comes from sysDescr.
                using (PrinterAgent agent = new PrinterAgent("Samsung " + model + " Series; V4.00.01.18",
                    ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 7000"))
                {
                    PrinterDevice printer = agent.Read().PrinterDevice;

                    Assert.Equal(model, printer.Model);
                    // Without the web page, the SNMP life count of 7000 must appear as exactly one
                    // TotalPages counter.
                    Assert.Equal(7000, printer.CountersList.Single(c => c.Type == CounterType.TotalPages).Total);
                }
            }
        }

        // Toshiba e-STUDIO counter table, completed with "<counter>.1.<column> integer VALUE" (column 1
        // colour, 3 mono, 4 total).
        private const string ToshibaCounters = ".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.";

        /// <summary>
        /// Row 210 gives 5/40/45 (colour/mono/total), row 209 gives mono 12 and total 12, and row
        /// 212 gives 3/7/10.
        /// </summary>
        [Fact]
        public void ToshibaSummedPageCountersKeepTheMonoPagesOfASourceThatAlsoHasColourPages()
        {
            using (PrinterAgent agent = new PrinterAgent("TOSHIBA e-STUDIO2518A",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"TOSHIBA e-STUDIO2518A\"",
                ToshibaCounters + "210.1.1 integer 5", ToshibaCounters + "210.1.3 integer 40", ToshibaCounters + "210.1.4 integer 45",
                ToshibaCounters + "209.1.3 integer 12", ToshibaCounters + "209.1.4 integer 12",
                ToshibaCounters + "212.1.1 integer 3", ToshibaCounters + "212.1.3 integer 7", ToshibaCounters + "212.1.4 integer 10"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Counter upTo100 = printer.CountersList.Single(c => c.Type == CounterType.TotalDirectPrinted);
                // Rows 210 and 209 are added together: colour 5, mono 40 + 12 = 52, total 45 + 12
                // = 57.
                Assert.Equal(new[] { 5, 52, 57 }, new[] { upTo100.Color, upTo100.Mono, upTo100.Total });
                Counter fromPage0 = printer.CountersList.Single(c => c.Type == CounterType.TotalPagesPrintedFromPage0);
                // Row 212 is kept apart, as its own counter.
                Assert.Equal(new[] { 3, 7, 10 }, new[] { fromPage0.Color, fromPage0.Mono, fromPage0.Total });
            }
        }
    }
}
