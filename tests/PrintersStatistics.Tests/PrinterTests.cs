using System;
using System.IO;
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
        static PrinterTests()
        {
            // Traces go under the WorkFolder of the (file-kept) registry.
            string root = Path.Combine(Path.GetTempPath(), "printers-statistics-tests");
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(root, "registry"));
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\JalvaTec").SetValue("WorkFolder", root);
        }

        // Printer MIB rows of one black toner: description, colorant, capacity, unit, type, level.
        private static string[] BlackToner(string description, int maxCapacity, int unit, int level)
        {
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

        private static DataInformation Read(PrinterAgent agent)
        {
            DataInformation data = new DataInformation(agent.NewPrinterDevice(), new PrinterCustomFeatures(), false);
            data.LoadCountersAndSupplies();
            return data;
        }

        [Fact]
        public void HPLaserJetIsReadWithTheFutureSmartCounters()
        {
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
                DataInformation data = Read(agent);
                PrinterDevice printer = data.PrinterDevice;

                Assert.Equal("HP", printer.Manufacturer);
                Assert.Equal("LaserJet 600 M602", printer.Model);
                Assert.Equal("CNBCB12345", printer.SerialNumber);
                Assert.False(printer.IsColor);

                Counter engine = printer.CountersList.Single(c => c.Type == CounterType.EngineCylces);
                Assert.Equal(52000, engine.Total);
                Assert.Equal(52000, engine.Mono);
                Assert.Equal(1200, printer.CountersList.Single(c => c.Type == CounterType.DuplexCounter).Total);

                Supply toner = printer.SuppliesList.Single();
                Assert.Equal("black", toner.ColorantValue);
                Assert.Equal("CE390X", toner.PartNumber);
                Assert.Equal(24000, toner.MaxCapacity);
                Assert.Equal(12000, toner.Level);
            }
        }
    }
}
