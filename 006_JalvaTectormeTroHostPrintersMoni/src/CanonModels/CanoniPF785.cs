/*
 * An ink printer model that reads serial number and firmware from vendor OIDs. It reclassifies the
 * base-class supplies by exact description names. After the base counters, it adds a general total
 * scraped from the device's HTML status page.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanoniPF785 : CanonStatistics
    {

        private string _urlDeviceStatistics;


        public CanoniPF785(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {

            _printerDevice = printerDevice;

            // The URL is fixed at construction from IpAddressResolved.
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

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Every supply gets MaxCapacity -2, whether or not a rule below matches.
                supply.MaxCapacity = -2;

                // The comparison is exact after lower-casing: "CyanInkCartridge" matches but "Cyan
                // Ink Cartridge" does not. Only these five names set a colorant and Type Ink.
                if (supply.Description.ToLower().Equals("cyaninkcartridge"))
                {
                    supply.ColorantValue = "Cyan";
                    supply.Type = SupplyType.Ink;
                }

                if (supply.Description.ToLower().Equals("magentainkcartridge"))
                {
                    supply.ColorantValue = "Magenta";
                    supply.Type = SupplyType.Ink;
                }

                if (supply.Description.ToLower().Equals("yellowinkcartridge"))
                {
                    supply.ColorantValue = "Yellow";
                    supply.Type = SupplyType.Ink;
                }

                if (supply.Description.ToLower().Equals("mattblackinkcartridge"))
                {
                    supply.ColorantValue = "MatteBlack";
                    supply.Type = SupplyType.Ink;
                }

                if (supply.Description.ToLower().Equals("blackinkcartridge"))
                {
                    supply.ColorantValue = "Black";
                    supply.Type = SupplyType.Ink;
                }

                // The waste test uses Contains rather than equality, so any description containing
                // "waste" in any case becomes the waste ink receptacle.
                if (supply.Description.ToLower().Contains("waste"))
                {
                    supply.ColorantValue = "NoApply";
                    supply.Type = SupplyType.ReceptacleWasteInk;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            //PAGES
            HtmlHelper hh = new HtmlHelper();

            // If the download fails, no scraped counter is added, and the base counters are
            // already in place.
            if (hh.Download(_urlDeviceStatistics, true))
            {
                Counter c = new Counter(CounterType.GeneralTotal);

                if (hh.GetValueAtRigthOfLastIndex("total"))
                {
                    // When "total" is found, its number fills both Total and Mono. Otherwise the
                    // counter is added with neither set.
                    c.Total = hh.ValueBuffer;
                    c.Mono = c.Total;
                }

                Statistic.AddCounter(_printerDevice, c);
            }
        }
    }
}
