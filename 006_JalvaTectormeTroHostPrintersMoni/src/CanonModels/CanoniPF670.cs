/*
 * Builds the supply list for this model directly from SNMP instead of from the base loader, then
 * overlays fixed colorant and type rules taken from description text. Supplies are discovered by
 * reading consecutive description rows until one fails or is empty. Later passes read colorant,
 * capacity, unit, type and level for each list position. Counters come from the base loader plus a
 * total scraped from the device's equipment web page, and the color flag is set to true without
 * querying.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services;
using SnmpJalvaTec = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    class CanoniPF670: CanonStatistics
    {
        /// <summary>
        /// Equipment page URL, fixed at construction from the resolved IP.
        /// </summary>
        string _urlDeviceStatistics;

        public CanoniPF670(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            _urlDeviceStatistics = "http://" + _printerDevice.IpAddressResolved + "/pages/_equpadm.htm";
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            HtmlHelper htmlHelper = new HtmlHelper();

            // No counter is added when the download fails; a missing "total" value still adds the
            // counter with Total as constructed.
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

        public override void LoadSuppliesList()
        {
            if (_printerDevice.SuppliesList == null)
            {
                _printerDevice.SuppliesList = new List<Supply>();
            }

            //Add supplies
            int index = 1;
            // Probes rows 1, 2, 3 and so on; the loop ends only when a read throws or a
            // description comes back empty.
            while (true)
            {
                Supply sp = new Supply();

                string oidSupply = this.oIDDescriptionInitial + index.ToString();

                try
                {
                    object value = SnmpHelper.GetResponse(oidSupply, _printerDevice);

                    if (value is string)
                    {
                        sp.Description = value.ToString();
                        // The same character substitutions are applied whichever of the two forms
                        // the value arrives in.
                        sp.Description = sp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (value is SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        if (value as SnmpJalvaTec.SnmpV3.OctetString != null)
                        {
                            sp.Description = hexToString(value);
                        }

                        sp.Description = sp.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                }
                catch
                {
                    break;
                }

                if (sp.Description.Length == 0)
                {
                    break;
                }

                // When the probed OID is exactly one of these two rows, " 1" or " 2" is appended,
                // so those rows get distinct suffixes.
                if (oidSupply.Equals(".1.3.6.1.2.1.43.11.1.1.6.1.4"))
                {
                    sp.Description = sp.Description + " 1";
                }

                if (oidSupply.Equals(".1.3.6.1.2.1.43.11.1.1.6.1.5"))
                {
                    sp.Description = sp.Description + " 2";
                }

                Statistic.AddSupply(_printerDevice, sp);

                index++;
            }

            string oidColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";

            // From here on, list position i is paired with SNMP row i + 1, so these passes line up
            // only when SuppliesList holds exactly the supplies discovered above, in discovery
            // order.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.ColorantIndex = SnmpHelper.GetResponseInt32(oidColorantIndex + Convert.ToString(i + 1), _printerDevice);
                // ClientControlID is written without the leading dot used by the other OIDs.
                supply.ClientControlID = "1.3.6.1.2.1.43.11.1.1.6.1." + Convert.ToString(i + 1);
            }

            string oidColorantValue = ".1.3.6.1.2.1.43.12.1.1.4.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];

                // When the colorant index is 0, no colorant row is read. Instead the colour is
                // guessed from English, Spanish or Portuguese words in the description, checked as
                // black, cyan, magenta, then yellow, with NoApply when none match.
                if (supply.ColorantIndex == 0)
                {
                    if (supply.Description.ToLower().IndexOf("black") > -1
                        || supply.Description.ToLower().Contains("negro")
                        || supply.Description.ToLower().Contains("preto"))
                    {
                        supply.ColorantValue = "black";
                    }
                    else if (supply.Description.ToLower().IndexOf("cyan") > -1
                        || supply.Description.ToLower().Contains("ciano"))
                    {
                        supply.ColorantValue = "cyan";
                    }
                    else if (supply.Description.ToLower().IndexOf("magenta") > -1)
                    {
                        supply.ColorantValue = "magenta";
                    }
                    else if (supply.Description.ToLower().IndexOf("yellow") > -1
                        || supply.Description.ToLower().Contains("amarillo")
                        || supply.Description.ToLower().Contains("amarelo"))
                    {
                        supply.ColorantValue = "yellow";
                    }
                    else
                    {
                        supply.ColorantValue = "NoApply";
                    }
                }
                else
                {
                    // A failed lookup leaves ColorantValue unchanged.
                    try
                    {
                        supply.ColorantValue = SnmpHelper.GetResponse(oidColorantValue + supply.ColorantIndex.ToString(), _printerDevice).ToString();
                    }
                    catch
                    {
                        //Not found
                    }
                }
            }

            string oidMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.8.1.";
            string oidLevel = ".1.3.6.1.2.1.43.11.1.1.9.1.";
            string oidSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            string oidSupplyUnit = ".1.3.6.1.2.1.43.11.1.1.7.1.";

            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
            {
                Supply supply = _printerDevice.SuppliesList[i];
                supply.MaxCapacity = SnmpHelper.GetResponseInt32(oidMaxCapacity + Convert.ToString(i + 1), _printerDevice);
                supply.Unit = SnmpHelper.GetResponseInt32(oidSupplyUnit + Convert.ToString(i + 1), _printerDevice);

                // Unit 19 marks MaxCapacity -2 and later copies Level straight into StatusRemain
                // instead of calling CalcStatusSupply.
                if (supply.Unit == 19)
                {
                    supply.MaxCapacity = -2;
                }

                supply.Type = (SupplyType)SnmpHelper.GetResponseInt32(oidSupplyType + Convert.ToString(i + 1), _printerDevice);
                supply.Level = SnmpHelper.GetResponseInt32(oidLevel + Convert.ToString(i + 1), _printerDevice);

                // CalcStatusSupply runs after Level and Type are read and before the final pass
                // forces MaxCapacity to -2, so it works from the capacity read here.
                if (supply.Unit != 19)
                {
                    supply.CalcStatusSupply();
                }
                else
                {
                    supply.StatusRemain = supply.Level;
                }

                // For any model name containing "series printer", the raw level overrides whatever
                // status was computed above.
                if (_printerDevice.Model.ToLower().IndexOf("series printer") > -1)
                {
                    supply.StatusRemain = supply.Level;
                }
            }

            // The final pass overrides earlier results: every MaxCapacity becomes -2, and
            // cartridges are retyped TONER_CARTRIDGE.
            foreach (var sp in _printerDevice.SuppliesList)
            {
                sp.MaxCapacity = -2;

                if (sp.Description.ToLower().Contains("cartridge"))
                {
                    sp.Type = SupplyType.TONER_CARTRIDGE;

                    // Matte black is tested before plain black because "mattblack" also contains
                    // "black".
                    if (sp.Description.ToLower().Contains("mattblack"))
                    {
                        sp.ColorantValue = "MatteBlack";
                    }
                    else if (sp.Description.ToLower().Contains("black"))
                    {
                        sp.ColorantValue = "Black";
                    }

                    // The cyan, magenta and yellow tests are independent, so a later match
                    // overwrites an earlier one. "LightCyanInkCartridge" ends up Cyan, and a
                    // cartridge naming no colour keeps the value from the earlier pass.
                    if (sp.Description.ToLower().Contains("cyan"))
                    {
                        sp.ColorantValue = "Cyan";
                    }

                    if (sp.Description.ToLower().Contains("magenta"))
                    {
                        sp.ColorantValue = "Magenta";
                    }

                    if (sp.Description.ToLower().Contains("yellow"))
                    {
                        sp.ColorantValue = "Yellow";
                    }
                }
                else if (sp.Description.ToLower().Contains("waste"))
                {
                    // Reached only for descriptions without "cartridge"; these become WASTE_INK
                    // with colorant NoApply.
                    sp.Type = SupplyType.WASTE_INK;
                    sp.ColorantValue = "NoApply";
                }
            }
        }
    }
}
