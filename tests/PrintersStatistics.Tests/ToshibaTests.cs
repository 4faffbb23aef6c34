using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// Toshiba e-STUDIO readers served by a local snmpd and read the way the monitor does.
    /// </summary>
    public class ToshibaTests
    {
        // Toshiba counter table, completed with "<counter>.1.<column> integer VALUE" (column 1
        // colour, 3 mono, 4 total).
        private const string Counters = ".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.";

        [Fact]
        public void SummedPageCountersKeepTheMonoPagesOfASourceThatAlsoHasColourPages()
        {
            using (PrinterAgent agent = new PrinterAgent("TOSHIBA e-STUDIO2518A",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"TOSHIBA e-STUDIO2518A\"",
                Counters + "210.1.1 integer 5", Counters + "210.1.3 integer 40", Counters + "210.1.4 integer 45",
                Counters + "209.1.3 integer 12", Counters + "209.1.4 integer 12",
                Counters + "212.1.1 integer 3", Counters + "212.1.3 integer 7", Counters + "212.1.4 integer 10"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Counter upTo100 = printer.CountersList.Single(c => c.Type == CounterType.TotalDirectPrinted);
                Assert.Equal(new[] { 5, 52, 57 }, new[] { upTo100.Color, upTo100.Mono, upTo100.Total });
                Counter fromPage0 = printer.CountersList.Single(c => c.Type == CounterType.TotalPagesPrintedFromPage0);
                Assert.Equal(new[] { 3, 7, 10 }, new[] { fromPage0.Color, fromPage0.Mono, fromPage0.Total });
            }
        }
    }
}
