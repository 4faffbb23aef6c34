/*
 * Specialises Canon statistics for a model whose serial and firmware come from vendor SNMP OIDs
 * without exception handling. Supplies loaded by the base class are reclassified by exact
 * description match, and counters gain a total scraped from the device's equipment web page.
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
    public class CanoniPF755 : CanonStatistics
    {
        /// <summary>
        /// Built once at construction from the resolved IP address.
        /// </summary>
        string _urlDeviceStatistics;

        public CanoniPF755(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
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
            // Counter for matte black cartridges, giving "[MBK1]", "[MBK2]" and so on in list
            // order.
            int i = 1;

            base.LoadSuppliesList();

            foreach (var sp in _printerDevice.SuppliesList)
            {
                // MaxCapacity becomes -2 for every supply, whether or not a rule below matches.
                sp.MaxCapacity = -2;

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
                    // The description is replaced outright rather than appended to, so the
                    // original casing is lost and the later exact-match tests cannot match it.
                    sp.Description = "MattBlackInkCartridge [MBK" + i.ToString() + "]";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                    i++;
                }

                if (sp.Description.ToLower().Equals("blackinkcartridge"))
                {
                    sp.ColorantValue = "Black";
                    sp.Type = SupplyType.INK_CARTRIDGE;
                }

                // A substring test, so any description containing waste ends as WASTE_INK with
                // colorant NoApply, overriding an earlier match.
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

            // The extra total counter exists only if the page downloads; without a value after the
            // last "total", it is added with Total as constructed.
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
