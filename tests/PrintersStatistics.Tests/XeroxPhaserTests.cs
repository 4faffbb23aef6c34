/*
 * Checks the Xerox Phaser, ColorQube and Color C75 readers. Each test serves hrDeviceDescr, so
 * that the model picks the reader class, and then some Printer MIB supply or counter values. The
 * tests read the device with agent.Read() and assert on the model, counters, or the supply fields
 * the reader fills in. Several tests check how a part number is taken out of a supply description
 * with "P/N", and what happens when there is none.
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
    /// Xerox Phaser and ColorQube readers served by a local snmpd and read the way the monitor
    /// does; the reader class is picked from the model in hrDeviceDescr.
    /// </summary>
    public class XeroxPhaserTests
    {
        // Printer MIB supply columns, completed with ".<row> TYPE VALUE".
        private const string Description = ".1.3.6.1.2.1.43.11.1.1.6.1.";
        /// <summary>
        /// Type is supply type, Unit is supply unit and Level is supply level. They sit in the same
        /// Printer MIB supply table as Description.
        /// </summary>
        private const string Type = ".1.3.6.1.2.1.43.11.1.1.5.1.";
        private const string Unit = ".1.3.6.1.2.1.43.11.1.1.7.1.";
        private const string Level = ".1.3.6.1.2.1.43.11.1.1.9.1.";

        [Fact]
        public void ColorQube8570dnReportsItsLifetimeCountAsTheGeneralMeter()
        {
            using (PrinterAgent agent = new PrinterAgent("Xerox ColorQube 8570DN; Net 37.54",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox ColorQube 8570DN\"",
                ".1.3.6.1.2.1.43.10.2.1.4.1.1 counter 45000"))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The model is the hrDeviceDescr text without the "Xerox " prefix.
                Assert.Equal("ColorQube 8570DN", printer.Model);
                Assert.Equal(45000, printer.CountersList.Single(c => c.Type == CounterType.General).Total);
                // The life count must come back as the General counter only, with no
                // TransportPaths counter.
                Assert.DoesNotContain(printer.CountersList, c => c.Type == CounterType.TransportPaths);
            }
        }

        [Fact]
        public void Phaser3635MfpLoadsASupplyThatHasNoPartNumber()
        {
            // Type 3 is toner and unit 19 is percent in the Printer MIB. The description has no
            // "P/N".
            using (PrinterAgent agent = new PrinterAgent("Xerox Phaser 3635MFP; OS 1.50",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox Phaser 3635MFP\"",
                Description + "1 octet_str \"Black Toner Cartridge\"",
                Type + "1 integer 3", Unit + "1 integer 19", Level + "1 integer 40"))
            {
                Supply toner = agent.Read().PrinterDevice.SuppliesList.Single();

                Assert.Equal("Black Toner Cartridge", toner.Description);
                // The level is the served value of 40, even though no part number was found.
                Assert.Equal(40, toner.Level);
            }
        }

        [Fact]
        public void Phaser3250ReadsTheUnitOfADrumFromTheUnitColumn()
        {
            // Type 9 is opc and unit 7 is impressions in the Printer MIB.
            using (PrinterAgent agent = new PrinterAgent("Xerox Phaser 3250; OS 1.20",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox Phaser 3250\"",
                Description + "1 octet_str \"Imaging Drum\"",
                Type + "1 integer 9", Unit + "1 integer 7", Level + "1 integer 20000"))
            {
                Supply drum = agent.Read().PrinterDevice.SuppliesList.Single();

                Assert.Equal(SupplyType.Opc, drum.Type);
                // The unit is taken from the unit column as served.
                Assert.Equal(7, drum.Unit);
            }
        }

        [Fact]
        public void Phaser4620ReadsTheDrumAfterATonerWithoutAPartNumber()
        {
            // No type rows are served, so the drum type must come from the description.
            using (PrinterAgent agent = new PrinterAgent("Xerox Phaser 4620DN; Net 11.74",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox Phaser 4620\"",
                Description + "1 octet_str \"Black Toner Cartridge\"",
                Description + "2 octet_str \"Imaging Drum; P/N 108R00645; SN 1234\""))
            {
                PrinterDevice printer = agent.Read().PrinterDevice;

                // The first toner has no "P/N", so its part number is the empty string.
                Assert.Equal("", printer.SuppliesList.Single(s => s.ClientControlID == "1").PartNumber);
                Supply drum = printer.SuppliesList.Single(s => s.ClientControlID == "2");
                Assert.Equal(SupplyType.BlackDrumUnit, drum.Type);
                // The part number is the text after "P/N ", up to the "; SN" that follows it.
                Assert.Equal("108R00645", drum.PartNumber);
            }
        }

        [Fact]
        public void ColorC75ParsesTheSuppliesAfterA110VoltFuser()
        {
            // The fuser description holds a comma, a voltage and a bracketed note. The test checks
            // that none of these stop the parsing of row 2.
            using (PrinterAgent agent = new PrinterAgent("Xerox Color C75 Press; Net 1.0",
                ".1.3.6.1.2.1.25.3.2.1.3.1 octet_str \"Xerox Color C75 Press\"",
                Description + "1 octet_str \"Fuser Assembly 110 V, P/N 008R13063 (fuser)\"",
                Description + "2 octet_str \"Black Toner Cartridge, P/N 006R01509\""))
            {
                Supply toner = agent.Read().PrinterDevice.SuppliesList.Single(s => s.ClientControlID == "2");

                Assert.Equal("006R01509", toner.PartNumber);
                // The description is rebuilt with the part number in brackets after it.
                Assert.Equal("Black Toner Cartridge (006R01509)", toner.Description);
            }
        }
    }
}
