using System;
using System.Collections.Generic;
using System.IO;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider;
using JalvaTec.tormeTro.Host.PrintersMonitor.Test.MibProvider.FilesFormat;
using Xunit;

namespace PrintersMonitorTest.Tests
{
    /// <summary>
    /// Each reader of recorded walks answers a get, an integer get and a get-next from a small file.
    /// </summary>
    public class MibProviderTests
    {
        private static string Walk(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Walks", name);
        }

        [Fact]
        public void ProbeAnswersFromItsTabSeparatedColumns()
        {
            // The test bench takes Probe walks as .txt files and hands their bytes to the reader.
            ISnmpHelper probe = new Probe(File.ReadAllBytes(Walk("HPLaserJet600.txt")));

            Assert.Equal("printer-01", probe.GetResponse(".1.3.6.1.2.1.1.5.0"));
            Assert.Equal(52000, probe.GetResponseInt32(".1.3.6.1.2.1.43.10.2.1.4.1.1"));
            Assert.Equal(0, probe.GetResponseInt32(".1.3.6.1.2.1.43.10.2.1.4.1.9"));

            // An exact match answers the line after it; a prefix answers the first line under it.
            string oid = ".1.3.6.1.2.1.1.4.0";
            Assert.Equal("printer-01", probe.GetNextResponse(ref oid));
            Assert.Equal(".1.3.6.1.2.1.1.5.0", oid);
            oid = ".1.3.6.1.2.1.43.11.1.1.6.1";
            Assert.Equal("Black Cartridge HP CE390X", probe.GetNextResponse(ref oid));
            Assert.Equal(".1.3.6.1.2.1.43.11.1.1.6.1.1", oid);
        }

        [Fact]
        public void UtilgAnswersFromItsCommaSeparatedLines()
        {
            ISnmpHelper utilg = Snmp.GetSnmpHelper(Walk("Small.utilg"));

            Assert.Equal("printer-01", utilg.GetResponse(".1.3.6.1.2.1.1.5.0"));
            Assert.Equal(52000, utilg.GetResponseInt32(".1.3.6.1.2.1.43.10.2.1.4.1.1"));

            string oid = ".1.3.6.1.2.1.1.1.0";
            Assert.Equal("printer-01", utilg.GetNextResponse(ref oid));
            Assert.Equal(".1.3.6.1.2.1.1.5.0", oid.Trim());
        }

        [Fact]
        public void ReasoningAnswersFromItsXmlValues()
        {
            ISnmpHelper reasoning = new Reasoning(File.ReadAllBytes(Walk("Small.xml")));

            Assert.Equal("printer-01", reasoning.GetResponse(".1.3.6.1.2.1.1.5.0"));
            // An enumerated value answers the number in its parentheses.
            Assert.Equal(2, reasoning.GetResponseInt32(".1.3.6.1.2.1.25.3.5.1.1.1"));
            Assert.Equal(52000, reasoning.GetResponseInt32(".1.3.6.1.2.1.43.10.2.1.4.1.1"));

            string oid = ".1.3.6.1.2.1.1.1.0";
            Assert.Equal("printer-01", reasoning.GetNextResponse(ref oid));
            Assert.Equal(".1.3.6.1.2.1.1.5.0", oid);
        }

        /// <summary>
        /// A get-next from an OID the recording does not hold, or from its last OID, answers nothing
        /// and leaves the OID, so a walk stops there instead of going on from the top of the file.
        /// </summary>
        [Fact]
        public void ReasoningAnswersNothingAfterAnOidItDoesNotHold()
        {
            ISnmpHelper reasoning = new Reasoning(File.ReadAllBytes(Walk("Small.xml")));

            string oid = ".1.3.6.1.2.1.43.11.1.1.6.1.1";
            Assert.Equal("", reasoning.GetNextResponse(ref oid));
            Assert.Equal(".1.3.6.1.2.1.43.11.1.1.6.1.1", oid);

            oid = ".1.3.6.1.2.1.43.10.2.1.4.1.1";
            Assert.Equal("", reasoning.GetNextResponse(ref oid));
        }

        [Fact]
        public void ExcelFileWalksItsTableInOidOrder()
        {
            ISnmpHelper excel = new ExcelFile(
                "1.3.6.1.2.1.1.5.0\tprinter-01\r\n" +
                ".1.3.6.1.2.1.43.10.2.1.4.1.1\t52000\r\n" +
                ".1.3.6.1.2.1.43.10.2.1.4.1.10\t7\r\n" +
                ".1.3.6.1.2.1.43.10.2.1.4.1.2\t99\r\n");

            Assert.Equal("printer-01", excel.GetResponse(".1.3.6.1.2.1.1.5.0"));
            Assert.Equal(52000, excel.GetResponseInt32("1.3.6.1.2.1.43.10.2.1.4.1.1"));
            Assert.Equal("", excel.GetResponse(".1.3.6.1.2.1.1.6.0"));

            string oid = ".1.3.6.1.2.1.43.10.2.1.4.1.1";
            Assert.Equal("99", excel.GetNextResponse(ref oid));
            Assert.Equal(".1.3.6.1.2.1.43.10.2.1.4.1.2", oid);

            Dictionary<string, string> bulk = (Dictionary<string, string>)excel.GetBulkResponse(new[] { ".1.3.6.1.2.1.43.10.2.1.4.1" }, 30);
            Assert.Equal(new[] { "1.3.6.1.2.1.43.10.2.1.4.1.1", "1.3.6.1.2.1.43.10.2.1.4.1.2", "1.3.6.1.2.1.43.10.2.1.4.1.10" }, bulk.Keys);
        }
    }
}
