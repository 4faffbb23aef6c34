/*
 * Specialises Canon statistics for a model whose serial and firmware come from vendor SNMP OIDs
 * with no exception handling, so a failed read propagates to the caller. Supplies loaded by the
 * base class are given colorant names by exact lowercased description match. Counters gain a total
 * scraped from the device's equipment web page after the base counters load.
 */
using System;
using System.Linq;


using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    class CanoniPF6400s : CanonStatistics
    {
        /// <summary>
        /// Built once in the constructor from the resolved IP address.
        /// </summary>
        private string _urlDeviceStatistics;

        public CanoniPF6400s(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/pages/_equpadm.htm";
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.3.1.1.1.5.1", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Here matched cartridges are typed TONER_CARTRIDGE and MaxCapacity is not changed;
            // supplies matching nothing keep what the base assigned.
            foreach (var sp in _printerDevice.SuppliesList)
            {
                // Each test is an exact match against the whole lowercased description, so
                // "LightCyanInkCartridge" sets LightCyan and is not caught by the cyan test.
                if (sp.Description.ToLower().Equals("grayinkcartridge"))
                {
                    sp.ColorantValue = "Gray";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("mattblackinkcartridge"))
                {
                    sp.ColorantValue = "MatteBlack";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("lightcyaninkcartridge"))
                {
                    sp.ColorantValue = "LightCyan";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("yellowinkcartridge"))
                {
                    sp.ColorantValue = "Yellow";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("cyaninkcartridge"))
                {
                    sp.ColorantValue = "Cyan";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("magentainkcartridge"))
                {
                    sp.ColorantValue = "Magenta";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("lightmagentainkcartridge"))
                {
                    sp.ColorantValue = "LightMagenta";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("blackinkcartridge"))
                {
                    sp.ColorantValue = "Black";
                    sp.Type = SupplyType.TONER_CARTRIDGE;
                }

                // A substring test, so any waste entry becomes WASTE_INK, overriding a type set
                // above; its colorant is left as the base set it.
                if (sp.Description.ToLower().Contains("waste"))
                {
                    sp.Type = SupplyType.WASTE_INK;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            HtmlHelper htmlHelper = new HtmlHelper();

            // The extra total counter is added only when the page downloads; when no value follows
            // the last "total" on it, the counter is added with Total as constructed.
            if (htmlHelper.Download(_urlDeviceStatistics, true))
            {
                Counter counter = new Counter(CounterType.INV_PRINTER_TOTAL);

                if (htmlHelper.GetValueAtRigthOfLastIndex("total"))
                {
                    counter.Total = htmlHelper.ValueBuffer;
                }

                Statistic.AddCounter(_printerDevice, counter);
            }
        }
    }
}
