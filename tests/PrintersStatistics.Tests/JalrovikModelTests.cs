/*
 * Tests Jalrovik readers through one helper, Read. It serves a walk under a fixed Jalrovik
 * sysDescr, runs Read(""), and returns the PrinterDevice. The constants are OID prefixes. Model
 * already includes its value type, so a quoted model string completes the walk line. The three
 * paper-size prefixes take a row number. Most tests then check how one counter's Total, Mono and
 * Color are split.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// Jalrovik printers served on a local snmpd and read the way the monitor does: the maker
    /// comes from sysDescr, the model class from the Jalrovik model entry.
    /// </summary>
    public class JalrovikModelTests
    {
        /// <summary>
        /// The trailing type and space let a test append just the quoted model name.
        /// </summary>
        private const string Model = ".1.3.6.1.4.1.1347.42.5.1.1.1.1 octet_str ";
        /// <summary>
        /// Name, total and mono columns share a row number, so row n of SizeName names the paper
        /// size counted in row n of SizeTotal and SizeMono.
        /// </summary>
        private const string SizeName = ".1.3.6.1.4.1.1347.42.2.1.1.1.2.1.";
        private const string SizeTotal = ".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.";
        private const string SizeMono = ".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.";

        /// <summary>
        /// The agent is disposed before the device is returned, so everything the tests check must
        /// already be held in the PrinterDevice.
        /// </summary>
        private static PrinterDevice Read(params string[] walk)
        {
            using (PrinterAgent agent = new PrinterAgent("JALROVIK Document Solutions Printing System", walk))
            {
                // The Jalrovik reader starts from the model a stored device already has.
                return agent.Read("").PrinterDevice;
            }
        }

        [Fact]
        public void ColourDeviceThatPrintedOnlyMonoKeepsItsMonoPages()
        {
            // The walk serves 4 colorants and a life count of 500, with mono size rows of 300 and
            // 200.
            PrinterDevice printer = Read(
                Model + "\"ECOSYS P2135dn\"",
                ".1.3.6.1.2.1.43.10.2.1.6.1.1 integer 4",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 500",
                SizeMono + "1 integer 300", SizeMono + "6 integer 200");

            // Four colorants make the device colour even though it printed only mono.
            Assert.True(printer.IsColor);
            Counter copies = printer.CountersList.Single(c => c.Type == CounterType.TotalBlackAndWhiteCopies);
            Assert.Equal(500, copies.Total);
            Assert.Equal(500, copies.Mono);
            // All 500 pages stay mono and Color is 0, not the life count split against the size
            // rows.
            Assert.Equal(0, copies.Color);
        }

        [Fact]
        public void ColourTonersTakeThePartNumberOfTheirOwnRow()
        {
            // Each toner's description sits in its own row, 1 to 4.
            const string description = ".1.3.6.1.2.1.43.11.1.1.6.1.";
            PrinterDevice printer = Read(
                Model + "\"ECOSYS M6035cidn\"",
                description + "1 octet_str \"TK-5270C Cyan Toner\"",
                description + "2 octet_str \"TK-5270M Magenta Toner\"",
                description + "3 octet_str \"TK-5270Y Yellow Toner\"",
                description + "4 octet_str \"TK-5270K Black Toner\"");

            // Each PartNumber must equal its own row's description, in row order, and not be taken
            // from a neighbouring row.
            Assert.Equal(new[] { "TK-5270C Cyan Toner", "TK-5270M Magenta Toner", "TK-5270Y Yellow Toner", "TK-5270K Black Toner" },
                printer.SuppliesList.Select(s => s.PartNumber));
        }

        [Fact]
        public void SimplexSessionsAreReadFromTheSessionTable()
        {
            // Two rows end in .4: one in column 3 with 40, one in column 4 with 7.
            PrinterDevice printer = Read(Model + "\"FS-3540MFP\"",
                ".1.3.6.1.4.1.1347.42.3.1.3.1.1.4 integer 40", ".1.3.6.1.4.1.1347.42.3.1.4.1.1.4 integer 7");

            // Simplex sessions take the column-3 value, 40.
            Assert.Equal(40, printer.CountersList.Single(c => c.Type == CounterType.SimplexSessions).Total);
        }

        [Fact]
        public void A3CopiesAreReadFromTheA3CopyRow()
        {
            const string copies = ".1.3.6.1.4.1.1347.42.3.1.3.1.1.";
            // Rows 3 and 4 of the copy table hold 25 and 9.
            PrinterDevice printer = Read(Model + "\"TASKalfa 250ci\"", copies + "3 integer 25", copies + "4 integer 9");

            // The A3 copy counter takes row 3's 25.
            Assert.Equal(25, printer.CountersList.Single(c => c.Type == CounterType.ctCopiasA3P_B).Total);
        }

        [Fact]
        public void MonoDeviceCountsItsTotalAsMonoOnce()
        {
            const string reverse = ".1.3.6.1.4.1.1347.42.3.1.2.1.1.3.";
            // One colorant marks a mono device; the reverse table holds rows 1, 2 and 3.
            PrinterDevice printer = Read(
                Model + "\"TASKalfa 3501i\"",
                ".1.3.6.1.2.1.43.10.2.1.6.1.1 integer 1",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 800",
                SizeMono + "1 integer 500", SizeMono + "3 integer 300",
                reverse + "1 integer 10", reverse + "2 integer 2", reverse + "3 integer 4");

            Assert.False(printer.IsColor);
            Counter total = printer.CountersList.Single(c => c.Type == CounterType.Total);
            Assert.Equal(800, total.Total);
            // Mono equals the 800 total once, not 800 plus the 500 and 300 of the mono size rows.
            Assert.Equal(800, total.Mono);
            // Mono stays the mono reading; the colour readings are not counted into it.
            Counter reversed = printer.CountersList.Single(c => c.Type == CounterType.Reverse);
            Assert.Equal(16, reversed.Total);
            Assert.Equal(10, reversed.Mono);
            // Row 1 is the mono reverse count; rows 2 and 3 are colour: 2 + 4 = 6, for a total of
            // 10 + 6 = 16.
            Assert.Equal(6, reversed.Color);
        }

        [Fact]
        public void PaperSizeWalkSkipsUnknownSizesAndAddsBothOtherRows()
        {
            // Four sizes are served: A4, B6, Other1 and Other2.
            PrinterDevice printer = Read(
                Model + "\"FS-3040MFP\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 160",
                SizeName + "1 octet_str \"A4\"", SizeTotal + "1 integer 100",
                SizeName + "2 octet_str \"B6\"", SizeTotal + "2 integer 50",
                SizeName + "3 octet_str \"Other1\"", SizeTotal + "3 integer 7",
                SizeName + "4 octet_str \"Other2\"", SizeTotal + "4 integer 3");

            // The A4 row keeps its own 100.
            Assert.Equal(100, printer.CountersList.Single(c => c.Type == CounterType.CountPagesPrintedA4).Total);
            // B6's 50 is left out and the two Other rows are added: 7 + 3 = 10.
            Assert.Equal(10, printer.CountersList.Single(c => c.Type == CounterType.CountPagesPrintedOther).Total);
        }

        [Fact]
        public void PageColourIsWhatTheTotalLeavesAfterTheMonoSizes()
        {
            // A life count of 1000 and two mono size rows.
            PrinterDevice printer = Read(
                Model + "\"KM-1650\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 1000",
                SizeMono + "1 integer 450", SizeMono + "2 integer 150");

            Counter page = printer.CountersList.Single(c => c.Type == CounterType.Page);
            Assert.Equal(1000, page.Total);
            Assert.Equal(600, page.Mono);
            // Mono is the size rows summed, 450 + 150 = 600, and Color is what the total leaves:
            // 1000 - 600 = 400.
            Assert.Equal(400, page.Color);
        }
    }
}
