/*
 * Adjusts base-class supplies and builds counters for one colour multifunction device model,
 * working on the _printerDevice set by the constructor. The capability getters set fixed true
 * flags. Supplies come from the base load; the pass over them then sets colorant names, re-reads
 * capacity and part number for toner rows 1 to 4 and fixed rows 10 to 12 by description keyword,
 * retypes two Other supplies and blanks serial numbers equal to 'unknown'. Counters are loaded by
 * another engine sharing the same device, after which one extra sheets counter is added.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxWorkCentreEC7856 : XeroxStatistics
    {
        public XeroxWorkCentreEC7856(PrinterDevice device)
        {
            _printerDevice = device;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Ink)
                {
                    
                    // The colour checks are independent ifs. A description naming two colours
                    // triggers SNMP reads for each and keeps the values of the last match. Black,
                    // cyan, magenta and yellow map to rows 1 to 4.
                    if (supply.Description.ToLower().Contains("black"))
                    {
                        supply.ColorantValue = "black";
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.1", _printerDevice);
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                        // The raw description of that row is read into PartNumber first, then
                        // GetPartNumberOnSupply keeps the text after 'pn'.
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    if (supply.Description.ToLower().Contains("cyan"))
                    {
                        supply.ColorantValue = "cyan";
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.2", _printerDevice);
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    if (supply.Description.ToLower().Contains("magenta"))
                    {
                        supply.ColorantValue = "magenta";
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.3", _printerDevice);
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    if (supply.Description.ToLower().Contains("yellow"))
                    {
                        supply.ColorantValue = "yellow";
                        supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.4", _printerDevice);
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);

                    }
                }

                if (supply.Type == SupplyType.CartridgePrinthead)
                {
                    // 'r1' to 'r4' match anywhere in the lowercased description, not only as a
                    // bracketed tag, and later matches override earlier ones.
                    if (supply.Description.ToLower().Contains("r1"))
                        supply.ColorantValue = "black";
                    if (supply.Description.ToLower().Contains("r2"))
                        supply.ColorantValue = "cyan";
                    if (supply.Description.ToLower().Contains("r3"))
                        supply.ColorantValue = "magenta";
                    if (supply.Description.ToLower().Contains("r4"))
                        supply.ColorantValue = "yellow";
                }

                if (supply.Type == SupplyType.Other)
                {
                    // Retyping and the part-number read happen together here, from fixed rows 11
                    // and 12, whatever this supply's own row is.
                    if (supply.Description.ToLower().Contains("belt cleaner"))
                    {
                        supply.Type = SupplyType.BeltCleanerAssembly;
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.11", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                    if (supply.Description.ToLower().Contains("bias transfer roll"))
                    {
                        supply.Type = SupplyType.ImagingUnit;
                        supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.12", _printerDevice).ToString();
                        supply.PartNumber = GetPartNumberOnSupply(supply);
                    }
                }

                if (supply.Type == SupplyType.InkWaste && supply.Description.ToLower().Contains("waste toner"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
                    supply.PartNumber = GetPartNumberOnSupply(supply);
                }

                // Only an exact 'unknown' (ignoring case) is cleared; PartNumber is not checked.
                if (supply.SerialNumber.ToLower().Equals("unknown"))
                {
                    supply.SerialNumber = string.Empty;
                }

            }
        }

        /// <summary>
        /// The AltaLink engine shares this _printerDevice, so its LoadCountersList fills the same
        /// CountersList. base.LoadCountersList is never called here.
        /// </summary>
        public override void LoadCountersList()
        {
            XeroxAltaLinkEngine altaLink = new XeroxAltaLinkEngine(_printerDevice);
            altaLink.LoadCountersList();

            // Total, Color and Mono are read from three separate entries ending 200, 202 and 201.
            // They are not checked against each other.
            Counter counterSimplexDuplex = new Counter(CounterType.Sheets);
            counterSimplexDuplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.200", _printerDevice);
            counterSimplexDuplex.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.202", _printerDevice);
            counterSimplexDuplex.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.201", _printerDevice);

            Statistic.AddCounter(_printerDevice, counterSimplexDuplex);

        }

        private string GetPartNumberOnSupply(Supply supply)
        {
            // Unlike the 7970 version, the "pn" search here ignores case; when no ";" follows, the
            // rest of the string is kept whole.
            string pn = supply.PartNumber.Substring(supply.PartNumber.ToLower().IndexOf("pn") + 2).Trim();
            int end = pn.IndexOf(";");
            return end > -1 ? pn.Remove(end) : pn;
        }

        
    }
}
