/*
 * Runs one fact per printer family against a throwaway snmpd started by PrinterAgent, loaded with
 * override lines for the OIDs that family's reader asks for, then checks the maker, model, serial,
 * counters and supplies DataInformation produces. Two facts expect the DataInformation constructor
 * itself to throw for makers it does not accept. One writes sysLocation through Statistic and
 * reads it back, and one adds an HTTP listener on the agent's address for a maker whose counters
 * come from a web page. The partial SetUpSite at the end runs from PrinterAgent's static
 * constructor, pointing the file-kept registry and its WorkFolder value at a temp folder.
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
    /// Each test serves a small walk of one printer on a local snmpd and reads it the way the
    /// monitor does: DataInformation identifies it (maker, model class, flags) and loads its
    /// counters and supplies.
    /// </summary>
    public class PrinterTests
    {
        // Printer MIB rows of one black toner: description, colorant, capacity, unit, type, level.
        private static string[] BlackToner(string description, int maxCapacity, int unit, int level)
        {
            // In supplies row 1.1 of the Printer MIB, colorant index 1 points at colorant row 1
            // ("black") and type 3 marks toner; the unit codes the tests pass are 7 (impressions)
            // and 19 (percent).
            return new[]
            {
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"" + description + "\"",
                ".1.3.6.1.2.1.43.11.1.1.3.1.1 integer 1",
                ".1.3.6.1.2.1.43.12.1.1.4.1.1 octet_str \"black\"",
                ".1.3.6.1.2.1.43.11.1.1.8.1.1 integer " + maxCapacity,
                ".1.3.6.1.2.1.43.11.1.1.7.1.1 integer " + unit,
                ".1.3.6.1.2.1.43.11.1.1.5.1.1 integer 3",
                ".1.3.6.1.2.1.43.11.1.1.9.1.1 integer " + level,
            };
        }

        [Fact]
        public void HPLaserJetIsReadWithTheFutureSmartCounters()
        {
            // Besides hrDeviceDescr and prtGeneralSerialNumber, the walk carries the HP device-ID
            // string with MFG and MDL fields and three HP private counter rows, two at 52000 and
            // one at 1200, matching the engine and duplex totals asserted below.
            using (PrinterAgent agent = new PrinterAgent("HP ETHERNET MULTI-ENVIRONMENT", new[]
            {
                ".1.3.6.1.4.1.11.2.3.9.1.1.7.0 octet_str \"MFG:Hewlett-Packard;CMD:PJL,PCL;MDL:HP LaserJet 600 M602;\"",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"HP LaserJet 600 M602\"",
                ".1.3.6.1.2.1.43.5.1.1.17.1 octet_str \"CNBCB12345\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 52000",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0 counter 52000",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0 counter 52000",
                ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0 counter 1200",
            }.Concat(BlackToner("Black Cartridge HP CE390X", 24000, 7, 12000)).ToArray()))
            {
                DataInformation data = agent.Read();
                PrinterDevice printer = data.PrinterDevice;

                Assert.Equal("HP", printer.Manufacturer);
                // The expected model is the device text without its leading "HP ".
                Assert.Equal("LaserJet 600 M602", printer.Model);
                Assert.Equal("CNBCB12345", printer.SerialNumber);
                Assert.False(printer.IsColor);

                Counter engine = printer.CountersList.Single(c => c.Type == CounterType.EngineCylces);
                Assert.Equal(52000, engine.Total);
                // On this black-only printer Mono equals Total.
                Assert.Equal(52000, engine.Mono);
                Assert.Equal(1200, printer.CountersList.Single(c => c.Type == CounterType.DuplexCounter).Total);

                Supply toner = printer.SuppliesList.Single();
                Assert.Equal("black", toner.ColorantValue);
                // The part number is the last word of the supply description "Black Cartridge HP
                // CE390X".
                Assert.Equal("CE390X", toner.PartNumber);
                Assert.Equal(24000, toner.MaxCapacity);
                Assert.Equal(12000, toner.Level);
            }
        }

        [Fact]
        public void LexmarkModelWithNoReaderOfItsOwnIsReadByTheLexmarkBase()
        {
            // prtMarkerProcessColorants 1 declares a single colorant, matching IsColor false; the
            // two Lexmark private rows hold a firmware name and a version.
            using (PrinterAgent agent = new PrinterAgent("Lexmark MS321dn version MSNGM.074.025 kernel 4.11.12", new[]
            {
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Lexmark MS321dn 7MC8W\"",
                ".1.3.6.1.2.1.43.10.2.1.6.1.1 integer 1",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 8300",
                ".1.3.6.1.4.1.641.6.3.3.1.6.1.1 octet_str \"Base\"",
                ".1.3.6.1.4.1.641.6.3.3.1.7.1.1 octet_str \"MSNGM.074.025\"",
            }.Concat(BlackToner("Black Cartridge", 3000, 7, 750)).ToArray()))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("Lexmark", printer.Manufacturer);
                Assert.Equal("MS321dn", printer.Model);
                Assert.False(printer.IsColor);
                // Name and version are joined by a space and followed by ¬; StartsWith allows more
                // text after it.
                Assert.StartsWith("Base MSNGM.074.025¬", printer.FirmwareVersion);
                Assert.Equal(8300, printer.CountersList.Single(c => c.Type == (CounterType)20).Total);
                Supply toner = printer.SuppliesList.Single();
                Assert.Equal(750, toner.Level);
                // StatusRemain is the level as a percentage of capacity: 750 of 3000 gives 25.
                Assert.Equal(25, toner.StatusRemain);
            }
        }

        [Fact]
        public void RicohIsReadFromItsCounterAndTonerTables()
        {
            const string counters = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.";
            using (PrinterAgent agent = new PrinterAgent("RICOH MP C3004 1.02 / RICOH Network Printer C model", new[]
            {
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"RICOH MP C3004 1.02\"",
                ".1.3.6.1.4.1.367.3.2.1.1.1.5.0 object_id .1.3.6.1.4.1.367.1.2.1.1.6.999",
                ".1.3.6.1.2.1.43.10.2.1.6.1.1 integer 4",
                // Counter table rows: type 10 is the total, 609 and 608 its mono and colour parts.
                counters + "2.1 integer 10", counters + "9.1 integer 40000",
                counters + "2.2 integer 609", counters + "9.2 integer 30000",
                counters + "2.3 integer 608", counters + "9.3 integer 10000",
                ".1.3.6.1.2.1.43.11.1.1.6.1.1 octet_str \"Toner (Black)\"",
                ".1.3.6.1.2.1.43.11.1.1.9.1.1 integer -3",
                ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3.1 octet_str \"Toner (Black)\"",
                ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5.1 integer 70",
            }))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("RICOH", printer.Manufacturer);
                // The model drops the maker and the trailing "1.02" of "RICOH MP C3004 1.02".
                Assert.Equal("MP C3004", printer.Model);
                Counter total = printer.CountersList.Single(c => c.Type == CounterType.Total);
                Assert.Equal(40000, total.Total);
                Assert.Equal(30000, total.Mono);
                // The parts add up to the total: 30000 + 10000 = 40000.
                Assert.Equal(10000, total.Color);
                // The standard level only says "some left"; the Ricoh toner table gives 70%.
                Assert.Equal(70, printer.SuppliesList.Single().Level);
            }
        }

        [Fact]
        public void EpsonIsReadWithTheEpsonImpressionAndScanCounters()
        {
            // Beyond hrDeviceDescr and the marker life count, three rows under Epson's private
            // 1248 branch feed the split and scan counters.
            using (PrinterAgent agent = new PrinterAgent("EPSON Built-in 11b/g/n Print Server", new[]
            {
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"EPSON WF-C5890 Series\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 2100",
                ".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1 integer 1500",
                ".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1 integer 600",
                ".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8 integer 340",
            }))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The expected maker is "Epson" though sysDescr says "EPSON", so the name is not
                // copied as sent.
                Assert.Equal("Epson", printer.Manufacturer);
                Assert.Equal("WF-C5890", printer.Model);
                Counter impressions = printer.CountersList.Single(c => c.Type == CounterType.ImpCounter);
                // Total is the marker life count 2100, which the private rows split as 1500 mono
                // plus 600 colour.
                Assert.Equal(2100, impressions.Total);
                Assert.Equal(1500, impressions.Mono);
                Assert.Equal(600, impressions.Color);
                Assert.Equal(340, printer.CountersList.Single(c => c.Type == CounterType.ScanQtde).Total);
            }
        }

        [Fact]
        public void SharpModelWithNoReaderOfItsOwnIsReadByTheSharpEngine()
        {
            const string jobs = ".1.3.6.1.4.1.2385.1.1.19.2.1.3.";
            using (PrinterAgent agent = new PrinterAgent("SHARP MX-3561N", new[]
            {
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"SHARP MX-3561N\"",
                ".1.3.6.1.2.1.43.10.2.1.6.1.1 integer 4",
                jobs + "5.4.61 counter 9000", jobs + "5.4.63 counter 2500",
                jobs + "1.4.61 counter 4000", jobs + "1.4.63 counter 1000",
            }))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("MX-3561N", printer.Model);
                Counter pages = printer.CountersList.Single(c => c.Type == CounterType.CounterPages);
                // Pages sum the two 5.4 rows, 9000 + 2500 = 11500, with the .63 row as colour;
                // copies sum the 1.4 rows, 4000 + 1000 = 5000.
                Assert.Equal(11500, pages.Total);
                Assert.Equal(2500, pages.Color);
                Assert.Equal(5000, printer.CountersList.Single(c => c.Type == CounterType.CounterCopyIn).Total);
            }
        }

        [Fact]
        public void DellIsReadThroughThePrinterMib()
        {
            using (PrinterAgent agent = new PrinterAgent("Dell 2335dn MFP; Net 6.40", new[]
            {
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Dell 2335dn MFP\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 15000",
            }.Concat(BlackToner("Black Toner", 100, 19, 60)).ToArray()))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("Dell", printer.Manufacturer);
                Assert.Equal("2335dn", printer.Model);
                // Single with no filter proves the marker life count is the only counter built.
                Assert.Equal(15000, printer.CountersList.Single().Total);
                // With capacity 100 in percent units, level 60 gives StatusRemain 60.
                Assert.Equal(60, printer.SuppliesList.Single().StatusRemain);
            }
        }

        [Fact]
        public void UnknownMakerIsRejectedAsNotHomologated()
        {
            using (PrinterAgent agent = new PrinterAgent("Acme PrintServer 3000"))
            {
                // Assert.Throws<Exception> passes only when exactly System.Exception is thrown,
                // not a subclass; this agent serves only sysDescr and its system rows.
                Exception error = Assert.Throws<Exception>(() => new DataInformation(agent.NewPrinterDevice(), null, false));
                Assert.Contains(agent.Address, error.Message);
            }
        }

        [Fact]
        public void TreckStackThatIsNotHPIsRejectedLikeAnUnknownMaker()
        {
            using (PrinterAgent agent = new PrinterAgent("Treck Embedded TCP/IP"))
            {
                // Unlike the HP agent, this one serves no HP device-ID row, and construction fails
                // the same way as for the unknown maker.
                Exception error = Assert.Throws<Exception>(() => new DataInformation(agent.NewPrinterDevice(), null, false));
                Assert.Contains(agent.Address, error.Message);
            }
        }

        [Fact]
        public void SetLocationWritesSysLocationOnThePrinter()
        {
            using (PrinterAgent agent = new PrinterAgent("Dell 2335dn MFP; Net 6.40",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Dell 2335dn MFP\""))
            {
                PrinterDevice printer = agent.NewPrinterDevice();
                var statistic = JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Statistic.GetInstance(printer, null, false);

                statistic.SetLocation("Floor 2");

                Assert.Equal("Floor 2", statistic.GetLocation());
            }
        }

        [Fact]
        public void SamsungReadsItsCountersFromTheJsonPage()
        {
            // No hrDeviceDescr row is served, so the expected model "SCX-5835_5935" can only come
            // from the sysDescr text.
            using (PrinterAgent agent = new PrinterAgent("Samsung SCX-5835_5935 Series; V2.00.02.31",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 7000"))
            using (System.Net.HttpListener web = new System.Net.HttpListener())
            {
                // The page the printer's web server gives (its keys are not quoted).
                web.Prefixes.Add("http://" + agent.Address + ":80/sws/app/information/counters/");
                // Port 80 is privileged like 161, so this listener also needs root.
                web.Start();
                // BeginGetContext is called once and never rearmed, so the listener answers a
                // single request, unlike PrinterAgent.Serve.
                web.BeginGetContext(result =>
                {
                    var context = web.EndGetContext(result);
                    byte[] page = System.Text.Encoding.ASCII.GetBytes(
                        "{ GXI_BILLING_SIMPLEX_BW_PRINT_CNT: 5200, GXI_BILLING_SIMPLEX_COLOR_PRINT_CNT: 0, " +
                        "GXI_BILLING_SIMPLEX_BW_COPY_CNT: 1800, GXI_BILLING_SEND_TO_EMAIL_CNT: 40, GXI_BILLING_SEND_TO_USB_CNT: 2 }");
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                }, null);

                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("SCX-5835_5935", printer.Model);
                Assert.Equal(5200, printer.CountersList.Single(c => c.Type == CounterType.TotalImpressons).Mono);
                Assert.Equal(1800, printer.CountersList.Single(c => c.Type == CounterType.TotalCopies).Total);
                // Scanned pages sum the email and USB sends: 40 + 2 = 42.
                Assert.Equal(42, printer.CountersList.Single(c => c.Type == CounterType.TotalPagesScanned).Total);
            }
        }

        [Fact]
        public void ToshibaModelWithNoReaderOfItsOwnIsReadByTheToshibaEngine()
        {
            // The two rows under Toshiba's private 1129 branch both hold 12000.
            using (PrinterAgent agent = new PrinterAgent("TOSHIBA e-STUDIO2518A",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"TOSHIBA e-STUDIO2518A\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 31000",
                ".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.207.1.3 integer 12000",
                ".1.3.6.1.4.1.1129.2.3.50.1.3.21.6.1.207.1.4 integer 12000"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("e-STUDIO2518A", printer.Model);
                // The marker life count 31000 becomes the black-and-white page total.
                Assert.Equal(31000, printer.CountersList.Single(c => c.Type == CounterType.TotalBWPages).Total);
                Assert.Equal(12000, printer.CountersList.Single(c => c.Type == CounterType.TotalCopyAndPrint).Mono);
            }
        }

        [Fact]
        public void InfotecModelIsReadThroughTheRicohEngine()
        {
            const string counters = ".1.3.6.1.4.1.367.3.2.1.2.19.5.1.";
            // The agent serves Ricoh's private 367 branch: a serial row and the same type-10
            // counter row the Ricoh fact uses.
            using (PrinterAgent agent = new PrinterAgent("Infotec IS 2215 1.00 / Infotec Network Printer",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Infotec IS 2215\"",
                ".1.3.6.1.4.1.367.3.2.1.2.1.4.0 octet_str \"K8251234567\"",
                counters + "2.1 integer 10", counters + "9.1 integer 6400"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                Assert.Equal("IS 2215", printer.Model);
                // prtGeneralSerialNumber is not served, so the serial comes from the Ricoh private
                // row.
                Assert.Equal("K8251234567", printer.SerialNumber);
                Assert.True(printer.IsCopier);
                Assert.Equal(6400, printer.CountersList.Single(c => c.Type == CounterType.Total).Total);
            }
        }
    }

    public sealed partial class PrinterAgent
    {
        // Traces go under the WorkFolder of the (file-kept) registry.
        static partial void SetUpSite()
        {
            // Every run of these tests shares this one fixed temp folder.
            string root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "printers-statistics-tests");
            // Mono keeps its registry in files under MONO_REGISTRY_PATH, so the variable must be
            // set before the first registry access; the static constructor sets it before any
            // agent is created.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", System.IO.Path.Combine(root, "registry"));
            // CreateSubKey opens the key when it already exists, so a rerun simply writes the same
            // WorkFolder again.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec").SetValue("WorkFolder", root);
        }
    }
}
