/*
 * Specialises Canon statistics for a model whose capabilities are fixed in code (color only) and
 * whose serial and firmware come from vendor SNMP OIDs. Supplies are classified by exact
 * description match, and the total page count is scraped from the device's equipment web page.
 * Both list loaders run the base implementation first and then adjust or extend its results, so
 * they rely on the base having filled SuppliesList and the counters.
 */
using System;
using System.Linq;


using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services;

using HtmlAgilityPack;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanoniPF605 : CanonStatistics
    {
        /// <summary>
        /// The equipment page URL is built once from the resolved IP at construction, so a later
        /// change to the address is not reflected.
        /// </summary>
        string _urlDeviceStatistics;

        public CanoniPF605(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/pages/_equpadm.htm";
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = false;
        }

        public override string GetSerialNumber()
        {
            // Exceptions during the read yield an empty string, so a missing serial does not abort
            // collection.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override string GetFirmwareVersion()
        {
            // Same fallback as the serial: any failure returns an empty string.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.3.1.1.1.5.1", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            int i = 1;

            foreach (var sp in _printerDevice.SuppliesList)
            {
                // Every supply, matched or not, gets MaxCapacity -2.
                sp.MaxCapacity = -2;

                // Matches compare the whole lowercased description, so extra text or spacing
                // prevents a match and the supply keeps the base values.
                if (sp.Description.ToLower().Equals("cyaninkcartridge"))
                {
                    sp.ColorantValue = "Cyan";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("magentainkcartridge"))
                {
                    sp.ColorantValue = "Magenta";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("yellowinkcartridge"))
                {
                    sp.ColorantValue = "Yellow";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                }

                if (sp.Description.ToLower().Equals("mattblackinkcartridge"))
                {
                    sp.ColorantValue = "MatteBlack";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                    // The post-increment tags the first matte black cartridge "[K1]" and the next
                    // "[K2]"; the changed description no longer equals any later test string.
                    sp.Description = sp.Description + " [K" + i++.ToString() + "]";
                }

                if (sp.Description.ToLower().Equals("blackinkcartridge"))
                {
                    sp.ColorantValue = "Black";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                }

                // Unlike the others this is a substring test, so any description mentioning waste
                // becomes WASTE_INK with colorant NoApply.
                if (sp.Description.ToLower().Contains("waste"))
                {
                    sp.ColorantValue = "NoApply";
                    sp.Type = SupplyType.WASTE_INK;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            HtmlHelper htmlHelper = new HtmlHelper();

            // If the page cannot be downloaded, no extra counter is added. If it downloads but no
            // value follows the last "total", the counter is still added with Total left as
            // constructed.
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
