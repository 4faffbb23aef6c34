/*
 * Tests Konica Minolta and Lexmark readers on SNMP walks and, for some Lexmark models, on a web
 * report the agent serves. Konica walks fill the function table, in which each slot pairs a
 * function code with its count. They also fill the counter table, indexed by colour-mode row and
 * copy or print column, along with a few single rows. The assertions check which code, column or
 * row feeds each counter. The Lexmark tests cover three cases: the SNMP counters standing when no
 * web page answers, paper-side counts parsed from a Portuguese report page, and supplies loaded
 * when one row's capacity is absent.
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
    /// Konica Minolta and Lexmark printers served by a local snmpd and read the way the monitor
    /// does.
    /// </summary>
    public class KonicaLexmarkTests
    {
        // Konica function table: column 4 of a slot gives the function code, column 5 its count.
        private const string Functions = ".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.";
        // Konica counter table: row (colour mode) and column (1 copy, 2 print).
        private const string Pages = ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.";

        [Fact]
        public void KonicaMonoKeepsTheCountsOfItsFunctionTable()
        {
            // Four slots, each pairing a code (column 4) with a count (column 5).
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA bizhub 363",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"KONICA MINOLTA 363\"",
                Functions + "4.1.1 integer 1", Functions + "5.1.1 integer 5000",
                Functions + "4.1.2 integer 261", Functions + "5.1.2 integer 300",
                Functions + "4.1.3 integer 516", Functions + "5.1.3 integer 40",
                Functions + "4.1.4 integer 517", Functions + "5.1.4 integer 25"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal(5000, printer.CountersList.Single(c => c.Type == CounterType.TOTAL_COPIED_PAGES).Total);
                Assert.Equal(300, printer.CountersList.Single(c => c.Type == CounterType.TOTAL_SCAN_TO_FILE_PAGES).Total);
                Assert.Equal(40, printer.CountersList.Single(c => c.Type == CounterType.TOTAL_RECEIVED_NOT_PRINTED_FAXS).Total);
                // Each counter takes the count from its code's own slot: 5000 with code 1, 300
                // with 261, 40 with 516, 25 with 517.
                Assert.Equal(25, printer.CountersList.Single(c => c.Type == CounterType.TOTAL_TRANSMITED_FAXS).Total);
            }
        }

        [Fact]
        public void KonicaColorKeepsTheFullSizeRowApartFromItsMonoCounter()
        {
            // A single counter-table row of 100 and one function slot, code 1540 with count 77.
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA bizhub C352",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"KONICA MINOLTA bizhub C352\"",
                ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1 integer 100",
                Functions + "4.1.1 integer 1540", Functions + "5.1.1 integer 77"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal(100, printer.CountersList.Single(c => c.Type == CounterType.Mono).Total);
                // The slot's 77 becomes FullSize and is not merged into the Mono counter's 100.
                Assert.Equal(77, printer.CountersList.Single(c => c.Type == CounterType.FullSize).Total);
            }
        }

        [Fact]
        public void BizhubC220CopiedMonochromeAndFullColourKeepTheirColumns()
        {
            // Rows in columns 9 and 10 of a third Konica table.
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA bizhub C220",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"KONICA MINOLTA bizhub C220\"",
                ".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1 integer 40",
                ".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1 integer 60"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal(40, printer.CountersList.Single(c => c.Type == CounterType.CopiedMonochrome).Total);
                // Column 9 feeds copied monochrome (40) and column 10 copied full colour (60).
                Assert.Equal(60, printer.CountersList.Single(c => c.Type == CounterType.CopiedFullColor).Total);
            }
        }

        [Fact]
        public void BizhubC253CopyAndPrintPagesReadTheirOwnFunctions()
        {
            // Two rows ending .1 and .2 under the same column 7 prefix.
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA bizhub C253",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"KONICA MINOLTA bizhub C253\"",
                ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1 integer 100",
                ".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2 integer 20"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal(100, printer.CountersList.Single(c => c.Type == CounterType.CopyPage).Total);
                // Row .1 feeds CopyPage and row .2 feeds PrintPage.
                Assert.Equal(20, printer.CountersList.Single(c => c.Type == CounterType.PrintPage).Total);
            }
        }

        [Fact]
        public void BizhubC454CopyCounterIsTheTotalOfAllCopies()
        {
            // Four colour-mode rows, all in column 1.
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA bizhub C454",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"KONICA MINOLTA bizhub C454\"",
                Pages + "1.1 integer 1000", Pages + "2.1 integer 200",
                Pages + "3.1 integer 30", Pages + "4.1 integer 4"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // Every copy row is added: 1000 + 200 + 30 + 4 = 1234.
                Assert.Equal(1234, printer.CountersList.Single(c => c.Type == CounterType.Copy).Total);
            }
        }

        [Fact]
        public void Magicolor5450KeepsItsCopyColumnApartFromItsFaxCounter()
        {
            // Column 2 rows hold 500 and 40; column 1 rows hold 300 and 20.
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA magicolor 5450",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"KONICA MINOLTA magicolor 5450\"",
                Pages + "1.2 integer 500", Pages + "2.2 integer 40",
                Pages + "1.1 integer 300", Pages + "2.1 integer 20"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // On this model, column 2's rows are summed into the fax counter: 500 + 40 = 540.
                Assert.Equal(540, printer.CountersList.Single(c => c.Type == CounterType.TotalFaxPages).Total);
                // Column 1's rows give the copy counter: 300 + 20 = 320.
                Assert.Equal(320, printer.CountersList.Single(c => c.Type == CounterType.Copy).Total);
            }
        }

        [Fact]
        public void Generic22BW3IsReadByThe28BWReader()
        {
            // hrDeviceDescr has no maker text, only "Generic 22BW-3".
            using (PrinterAgent agent = new PrinterAgent("KONICA MINOLTA Generic 22BW-3",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Generic 22BW-3\"",
                Pages + "1.2 integer 700", Pages + "2.2 integer 50"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // Column 2's rows are summed: 700 + 50 = 750.
                Assert.Equal(750, printer.CountersList.Single(c => c.Type == CounterType.CopyPages).Total);
            }
        }

        [Fact]
        public void LexmarkX422KeepsItsSnmpCountersWhenTheWebPageIsUnreachable()
        {
            // prtMarkerLifeCount of 9100 and one vendor row; no web server is started.
            using (PrinterAgent agent = new PrinterAgent("Lexmark X422 version NS.NP.N212 kernel 2.6.10",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Lexmark X422\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 9100",
                ".1.3.6.1.4.1.641.2.1.5.1.0 integer 7"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // FeedCount keeps the SNMP life count, 9100.
                Assert.Equal(9100, printer.CountersList.Single(c => c.Type == CounterType.FeedCount).Total);
            }
        }

        [Fact]
        public void LexmarkC935AddsItsA4CardsAndNotTheA3CardsToTheA4Pages()
        {
            // The agent serves the reports path with a Portuguese paper-side table listing A3
            // cards, plain A4 and A4 cards.
            using (PrinterAgent agent = new PrinterAgent("Lexmark C935 version LC.JP.P150 kernel 2.6.10",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Lexmark C935\""))
            using (agent.Serve("/cgi-bin/dynamic/config/reports/", "<html><body><TABLE><tr><td><p>Contagem lados de papel</p></td></tr>"
                + "<tr><td><p>Lados selecionados</p></td><td><p> 112</p></td></tr>"
                + "<tr><td><p><b>Lados monocromáticos impressos</b></p></td><td><p>112</p></td></tr>"
                + "<tr><td><p>A3-Cartões</p></td><td><p>7</p></td></tr><tr><td><p>A4-Papel comum</p></td><td><p>100</p></td></tr>"
                + "<tr><td><p>A4-Cartões</p></td><td><p>5</p></td></tr><tr><td><p>Total</p></td><td><p>112</p></td></tr></TABLE></body></html>"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // A4 mono adds plain A4 and A4 cards, 100 + 5 = 105. Adding the A3 cards' 7 as
                // well would give 112, the page's total.
                Assert.Equal(105, printer.CountersList.Single(c => c.Type == CounterType.A4).Mono);
            }
        }

        [Fact]
        public void LexmarkCS921deLoadsItsSuppliesWhenARowHasNoMaximumCapacity()
        {
            // The black toner's own row (6) is not served, so its maximum capacity reads 0.
            using (PrinterAgent agent = new PrinterAgent("Lexmark CS921de version CSTPP.081.225 kernel 4.11.12",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Lexmark CS921de\"",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Black Toner\"", ".1.3.6.1.2.1.43.11.1.1.5.1.1 integer 3",
                ".1.3.6.1.2.1.43.11.1.1.6.1.2 octet_str \"Fuser Kit\"",
                ".1.3.6.1.2.1.43.11.1.1.8.1.10 integer 100", ".1.3.6.1.2.1.43.11.1.1.9.1.10 integer 40"))
            {
                // The only capacity and level rows are in row 10: 100 and 40.
                PrinterDevice printer = agent.Read().PrinterDevice;

                // 40 of 100 leaves the fuser kit at 40%; the toner row with no capacity must not
                // stop the load.
                Assert.Equal(40, printer.SuppliesList.Single(s => s.Type == SupplyType.FuserKit).StatusRemain);
            }
        }
    }
}
