/*
 * Adapts the shared HP statistics for this multifunction model, using fixed capability flags.
 * Firmware is two decoded SNMP strings joined by "¬". Supplies get their part numbers from
 * per-slot SNMP descriptions matched by Spanish description text, and several kits are
 * reclassified as Other. Counters start from HPFutureSmartDefault with the copy counter removed,
 * then the duplex, scan and accent rules add theirs, followed by paper-format and staple counts
 * read over SNMP.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPPageWideColorMFPP77950 : HPStatistics
    {
        public HPPageWideColorMFPP77950(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice; 
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // The response for the OID ending in .5.0 comes first in the result and the one
                // ending in .6.0 second. Each is decoded by hexToString before its first two
                // characters are dropped, and any exception returns an empty string.
                string fd = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2);
                string fr = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
                return fd + "¬" + fr;
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The description checks are independent ifs, so one supply can match several of them.
            // In that case the last matching block's part number and type are the ones kept.
            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // Waste toner entries lose their serial number before the part-number checks
                // below.
                if (s.Type == SupplyType.WasteToner)
                {
                    s.SerialNumber = "";
                }


                if (s.Description.ToLower().Contains("cartucho negro"))
                {
                    // The SNMP value for this slot replaces the part number and is then trimmed up
                    // to "HP". The last OID index rises by slot from 1 to 10 and skips 7.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                    
                }
                if (s.Description.ToLower().Contains("cartucho cian"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                }
                if (s.Description.ToLower().Contains("cartucho magenta"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                }
                if (s.Description.ToLower().Contains("cartucho amarillo"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                }
                // Requires both the waste-toner type and "contenedor" in the description.
                if (s.Type == SupplyType.WasteToner && s.Description.ToLower().Contains("contenedor"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.5", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                }
                if (s.Description.ToLower().Contains("kit alimentador"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                    s.Type = SupplyType.Other;
                }
                if (s.Description.ToLower().Contains("limpiador cabezal"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.8", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                }
                if(s.Description.ToLower().Contains("kit de rodillos"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.9", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                    s.Type = SupplyType.Other;
                }
                if (s.Description.ToLower().Contains("kit rodillo bandeja 2"))
                {
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.10", _printerDevice).ToString();
                    s.PartNumber = GetPartNumberOnSupply(s);
                    s.Type = SupplyType.Other;
                }
                if(s.Description.ToLower().Contains("limpiar rodillos"))
                {
                    s.Type = SupplyType.Other;
                }

            }
        }

        public override void LoadCountersList()
        {
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();
            // The loop iterates over a ToList snapshot, so removing an item from CountersList
            // during the loop is allowed. Only the first CopiedTotalPages counter is removed.
            foreach(Counter counter in _printerDevice.CountersList.ToList())
            {
                if(counter.Type.Equals(CounterType.CopiedTotalPages))
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            // These rules run after the removal, so a CopiedTotalPages counter that any of them
            // adds is kept.
            new HPDuplexEngine(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();
            new HPAccentCountersRule(_printerDevice).LoadCountersList();
            

            // Each paper-format and staple counter gets only a Total, read from its own SNMP OID.
            Counter c = new Counter(CounterType.FormatCarta);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FormatOficio);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.StaplerStaples);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FormatA5);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FormatA4);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FormatA3);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.27.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FormatOther);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
            
        }

        /// <summary>
        /// Keeps the text after the first "HP", trimmed. For "X HP ABC12", IndexOf returns 2, so
        /// Substring(4) trimmed gives "ABC12". With no "HP", IndexOf is -1, so Substring(1) drops
        /// only the first character.
        /// </summary>
        private string GetPartNumberOnSupply(Supply supply)
        {
            return  supply.PartNumber.Substring(supply.PartNumber.IndexOf("HP") + 2).Trim();
        }
    }
}
