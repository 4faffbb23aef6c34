/*
 * Tests the HP readers on walks that pair the PJL device ID string (MFG, CMD, MDL) with
 * hrDeviceDescr. Some tests read the whole device with Read(). Others build DataInformation
 * directly and call only LoadCounters or LoadSupplies, so just that part runs. Several tests also
 * answer HTTP from the agent's address. ServeUsage wraps a fragment of subunit XML in a
 * ProductUsageDyn document served under /DevMgmt/, and one test runs its own HttpListener for the
 * internal pages. Each listener sits in a using block and is disposed when its test ends.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using Xunit;

namespace PrintersStatistics.Tests
{
    /// <summary>
    /// HP model readers, each fed a small walk on a local snmpd and read the way the monitor does.
    /// </summary>
    public class HPModelTests
    {
        [Fact]
        public void HPPageSizeCountersKeepTheA4Pages()
        {
            // The A4 table row and prtMarkerLifeCount both hold 30000; the other two HP page rows
            // are served as 0.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 600 M602;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 30000",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.1.3.0 integer 30000",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.3.3.0 integer 0",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.10.3.0 integer 0",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0 integer 30000"))
            {
                // A full Read(), so model detection and counter loading both run.
                PrinterDevice printer = agent.Read().PrinterDevice;

                Counter a4 = printer.CountersList.Single(c => c.Type == CounterType.A4Pages);
                Assert.Equal(30000, a4.Total);
                // All 30000 A4 pages are mono, matching the A4 row.
                Assert.Equal(30000, a4.Mono);
                // The zero-valued rows must not create an A3Pages counter.
                Assert.DoesNotContain(printer.CountersList, c => c.Type == CounterType.A3Pages);
            }
        }

        [Fact]
        public void HPLaserJet400WhoseFullNameLacksTheMakerIsStillIdentified()
        {
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 400 M401dne;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"LaserJet 400 M401dne\""))
            {
                // Only the constructor runs, with no Load call, so this checks identification by
                // itself: hrDeviceDescr lacks "HP " while MDL has it.
                DataInformation data = new DataInformation(agent.NewPrinterDevice(), new PrinterCustomFeatures(), false);

                // Model keeps hrDeviceDescr's text as given, without the maker the MDL field
                // carries.
                Assert.Equal("LaserJet 400 M401dne", data.PrinterDevice.Model);
            }
        }

        [Fact]
        public void HPLaserJet9040StopsEachWalkAtTheEndOfItsTable()
        {
            // The simplex table is followed by the duplex one, and that by a third table.
            const string table = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.1.";
            // Three rows sit back to back under the same prefix, in columns 1, 3 and 10.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 9040;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 9040\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 7000",
                table + "1.3.0 integer 5000", table + "3.3.0 integer 1000", table + "10.3.0 integer 200"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // 5000 rather than 6200 or 6000 shows the A4 walk did not run on into the duplex
                // or third-table rows.
                Assert.Equal(5000, printer.CountersList.Single(c => c.Type == CounterType.A4Pages).Total);
                // 1000 rather than 1200 shows the duplex walk stopped before the third table's
                // 200.
                Assert.Equal(1000, printer.CountersList.Single(c => c.Type == CounterType.Duplex).Total);
                // Trabalho takes prtMarkerLifeCount's 7000, not a sum of the table rows.
                Assert.Equal(7000, printer.CountersList.Single(c => c.Type == CounterType.Trabalho).Total);
            }
        }

        [Fact]
        public void HPLaserJetMfpE62655KeepsItsSnmpCountersWhenTheUsagePageCannotBeRead()
        {
            // Both agents below serve this same walk, so only the web server differs between the
            // two reads.
            string[] walk =
            {
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet MFP E62655;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet MFP E62655\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 9000",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0 integer 2500",
            };

            // No web server answers on the printer.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT", walk))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // With nothing on port 80, the 2500 can only come from the SNMP row ending
                // 16.1.38.1.3.0.
                Assert.Equal(2500, printer.CountersList.Single(c => c.Type == CounterType.CopyBlackAndWhiteMediaSizeA4).Total);
            }

            // The usage page is in English, so the Spanish copy section is not found.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT", walk))
            using (System.Net.HttpListener web = new System.Net.HttpListener())
            {
                // Registers the listener at the agent's address, port 80, under the internal-pages
                // path, where the usage page is expected to be requested.
                web.Prefixes.Add("http://" + agent.Address + ":80/hp/device/InternalPages/");
                web.Start();
                // A single BeginGetContext, so only the first request to this prefix gets an
                // answer.
                web.BeginGetContext(result =>
                {
                    var context = web.EndGetContext(result);
                    // The page has an English Copy heading and a 2,500 cell. A reader looking for
                    // the Spanish section finds nothing in it.
                    byte[] page = System.Text.Encoding.ASCII.GetBytes("<html><body><h2>Copy</h2><td id=\"Copy.A4.Total\">2,500</td></body></html>");
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }, null);

                PrinterDevice printer = agent.Read().PrinterDevice;

                // The same 2500 as with no web server: a page the reader cannot use leaves the
                // SNMP counter in place.
                Assert.Equal(2500, printer.CountersList.Single(c => c.Type == CounterType.CopyBlackAndWhiteMediaSizeA4).Total);
            }
        }

        [Fact]
        public void HPOfficeJet6500RecordsItsDuplexSheets()
        {
            // The walk has no counters; every figure must come from the served usage page.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP Officejet 6500;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP Officejet 6500\""))
            using (ServeUsage(agent, "<pudyn:PrinterSubunit><dd:TotalImpressions>1200</dd:TotalImpressions><dd:MonochromeImpressions>900</dd:MonochromeImpressions><dd:DuplexSheets>150</dd:DuplexSheets></pudyn:PrinterSubunit>"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The DuplexSheets value of 150 becomes the Duplex counter.
                Assert.Equal(150, printer.CountersList.Single(c => c.Type == CounterType.Duplex).Total);
            }
        }

        /// <summary>
        /// Each model must file JIS B5 pages under its own counter type, named by the second
        /// InlineData argument.
        /// </summary>
        [Theory]
        [InlineData("Officejet Pro 8100 N811a", CounterType.b5jis_counter)]
        [InlineData("Officejet 7500 E910", CounterType.B5)]
        [InlineData("Officejet Pro X451dw Printer", CounterType.B5_Pages)]
        public void HPOfficeJetKeepsHagakiPagesApartFromB5(string model, CounterType b5)
        {
            // The usage page lists a JIS B5 media entry with 30 impressions and a hagaki entry
            // with 20.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:" + model + ";\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"" + model + "\""))
            using (ServeUsage(agent, "<pudyn:PrinterSubunit><dd:A4EquivalentImpressions><dd:TotalImpressions>100</dd:TotalImpressions><dd:MonochromeImpressions>60</dd:MonochromeImpressions><dd:ColorImpressions>40</dd:ColorImpressions></dd:A4EquivalentImpressions>"
                + "<dd:TotalImpressions>100</dd:TotalImpressions><dd:MonochromeImpressions>60</dd:MonochromeImpressions><dd:ColorImpressions>40</dd:ColorImpressions><dd:DuplexSheets>0</dd:DuplexSheets>"
                + "<pudyn:UsageByMedia><dd:MediaSizeName>jis_b5_182x257mm</dd:MediaSizeName><dd:TotalImpressions>30</dd:TotalImpressions><dd:MonochromeImpressions>30</dd:MonochromeImpressions></pudyn:UsageByMedia>"
                + "<pudyn:UsageByMedia><dd:MediaSizeName>jpn_hagaki_100x148mm</dd:MediaSizeName><dd:TotalImpressions>20</dd:TotalImpressions><dd:MonochromeImpressions>5</dd:MonochromeImpressions></pudyn:UsageByMedia></pudyn:PrinterSubunit>"))
            {
                DataInformation data = new DataInformation(agent.NewPrinterDevice(), new PrinterCustomFeatures(), false);
                // Only counters are loaded; supplies are not read in this test.
                data.LoadCounters();

                // 30, not 50, shows the hagaki impressions were not added to B5.
                Assert.Equal(30, data.PrinterDevice.CountersList.Single(c => c.Type == b5).Total);
                // The hagaki entry's 20 goes to its own postcard counter.
                Assert.Equal(20, data.PrinterDevice.CountersList.Single(c => c.Type == CounterType.Postcard100hagakiPages).Total);
            }
        }

        [Theory]
        [InlineData("HP Officejet Pro 7740")]
        [InlineData("HP Officejet Pro 7720")]
        public void HPOfficeJetProLoadsItsSuppliesWhenAMaximumCapacityIsZero(string model)
        {
            // Supply row 1 has a description, with maximum capacity (column 8) and level (column
            // 9) both served as 0.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:" + model + ";\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"" + model + "\"",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Cyan Ink Cartridge HP 953XL\"",
                ".1.3.6.1.2.1.43.11.1.1.8.1.1 integer 0",
                ".1.3.6.1.2.1.43.11.1.1.9.1.1 integer 0"))
            using (ServeUsage(agent, ""))
            {
                DataInformation data = new DataInformation(agent.NewPrinterDevice(), new PrinterCustomFeatures(), false);
                // Only supplies are loaded; the zero capacity must not prevent the supply from
                // being added.
                data.LoadSupplies();

                // The part number expected is the last word of the row's description.
                Assert.Equal("953XL", data.PrinterDevice.SuppliesList.Single().PartNumber);
            }
        }

        [Fact]
        public void HPPageWide352dwRecordsDuplexSheetsAsDuplexNotAsCopies()
        {
            // The walk carries no counters, so duplex and copy figures can only come from the
            // usage page.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP PageWide 352dw;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP PageWide 352dw\""))
            using (ServeUsage(agent, "<pudyn:PrinterSubunit><dd:TotalImpressions>1200</dd:TotalImpressions><dd:MonochromeImpressions>900</dd:MonochromeImpressions><dd:ColorImpressions>300</dd:ColorImpressions>"
                + "<dd:A4EquivalentImpressions><dd:TotalImpressions>1200</dd:TotalImpressions><dd:MonochromeImpressions>900</dd:MonochromeImpressions><dd:ColorImpressions>300</dd:ColorImpressions></dd:A4EquivalentImpressions>"
                + "<dd:DuplexSheets>150</dd:DuplexSheets></pudyn:PrinterSubunit>"))
            {
                DataInformation data = new DataInformation(agent.NewPrinterDevice(), new PrinterCustomFeatures(), false);
                data.LoadCounters();

                // DuplexSheets must not be taken as copied pages.
                Assert.DoesNotContain(data.PrinterDevice.CountersList, c => c.Type == CounterType.CopiedTotalPages);
                // The same 150 sheets must appear as printed duplex instead.
                Assert.Equal(150, data.PrinterDevice.CountersList.Single(c => c.Type == CounterType.TotalPrintedDuplex).Total);
            }
        }

        [Fact]
        public void HPLaserJetFlowMfpE52645KeepsScansToOtherDestinationsOutOfTheCopies()
        {
            // Two octet-string rows sit in the 1.1.3 branch, with a scan row of 400 in the
            // 4.1.8.5.1 branch.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet Flow MFP E52645;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet Flow MFP E52645\"",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0 octet_str \"32 34 2E 31\"",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0 octet_str \"32 34 2E 32\"",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0 integer 400"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // Scans sent to other destinations must not produce a TotalCopies counter.
                Assert.DoesNotContain(printer.CountersList, c => c.Type == CounterType.TotalCopies);
                // The 400 from the scan row is kept as scanned pages.
                Assert.Equal(400, printer.CountersList.Single(c => c.Type == CounterType.TotalScanPages).Total);
            }
        }

        [Fact]
        public void HPLaserJet400ColorMfpM475dwCountsFlatbedImagesOnce()
        {
            // Flatbed images are reported twice, once by each subunit, at 7 each time.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 400 colorMFP M475dw;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 400 colorMFP M475dw\""))
            using (ServeUsage(agent, "<pudyn:ScanApplicationSubunit><dd:ImagesSentToEmail>10</dd:ImagesSentToEmail><dd:ImagesSentToFolder>5</dd:ImagesSentToFolder><dd:ScanToHostImages>3</dd:ScanToHostImages><dd:FlatbedImages>7</dd:FlatbedImages></pudyn:ScanApplicationSubunit>"
                + "<pudyn:ScannerEngineSubunit><dd:AdfImages>20</dd:AdfImages><dd:FlatbedImages>7</dd:FlatbedImages></pudyn:ScannerEngineSubunit>"))
            {
                DataInformation data = new DataInformation(agent.NewPrinterDevice(), new PrinterCustomFeatures(), false);
                data.LoadCounters();

                // 45 = 10 email + 5 folder + 3 host + 20 ADF + 7 flatbed; counting the flatbed in
                // both subunits would give 52.
                Assert.Equal(45, data.PrinterDevice.CountersList.Single(c => c.Type == CounterType.Scanning).Total);
            }
        }

        [Fact]
        public void HPColorLaserJetMfpE87640CountsItsA4DuplexPagesOnce()
        {
            // Row suffixes are column then entry, as in 1.1.0, 2.1.0, 1.2.0 and 2.2.0.
            const string a4 = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.44.";
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP Color LaserJet MFP E87640;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP Color LaserJet MFP E87640\"",
                a4 + "1.1.0 integer 50", a4 + "2.1.0 integer 20", a4 + "1.2.0 integer 30", a4 + "2.2.0 integer 10",
                // The A4 print pages come as float bytes; "ABCD" reads as 12.
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.47.1.0 octet_str \"ABCD\"", ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.47.2.0 octet_str \"ABCD\""))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The four integer rows sum to 110. The expected 40 is the figure to expect when
                // the duplex A4 pages are counted only once.
                Assert.Equal(40, printer.CountersList.Single(c => c.Type == CounterType.a4PrintDuplex).Total);
            }
        }

        [Fact]
        public void HPLaserJetFlowMfpE72525TypesItsFuserKitAndTonerCollectionUnit()
        {
            // Both rows have supply type 1, the Printer-MIB value for other, so only the
            // Portuguese descriptions can tell the kinds apart.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT",
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet Flow MFP E72525;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet Flow MFP E72525\"",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Kit do fusor HP 110V\"", ".1.3.6.1.2.1.43.11.1.1.5.1.1 integer 1",
                ".1.3.6.1.2.1.43.11.1.1.6.1.2 octet_str \"Unid col toner HP\"", ".1.3.6.1.2.1.43.11.1.1.5.1.2 integer 1"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The list follows row order: row 1's fuser kit is first.
                Assert.Equal(SupplyType.FuserKit, printer.SuppliesList[0].Type);
                // Row 2's toner collection unit is typed as a waste toner bottle.
                Assert.Equal(SupplyType.WASTE_TONER_BOTTLE, printer.SuppliesList[1].Type);
            }
        }

        /// <summary>
        /// Answers every request for the printer's /DevMgmt/ pages with a ProductUsageDyn page
        /// holding the given subunits.
        /// </summary>
        private static System.Net.HttpListener ServeUsage(PrinterAgent agent, string subunits)
        {
            // Declares the pudyn and dd prefixes on the root element so the caller's fragments are
            // well-formed XML. The caller owns the returned listener and must dispose it.
            return agent.Serve("/DevMgmt/", "<pudyn:ProductUsageDyn xmlns:pudyn=\"http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11\" xmlns:dd=\"http://www.hp.com/schemas/imaging/con/dictionaries/1.0/\">" + subunits + "</pudyn:ProductUsageDyn>");
        }
    }
}
