/*
 * Reports an Epson model that prints in colour and duplex but is flagged as neither copier, fax
 * nor scanner. Supplies and counters start from EpsonDefaultEngineV2. Each supply is then enriched
 * by its list position: ink cartridges get a part number parsed from the vendor description row,
 * and every supply gets a reversed serial from the vendor serial row. The serial number falls back
 * through three SNMP values, and a single mono scanner counter is appended to the engine's
 * counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonWFC5290 : EpsonStatistics
    {
        public EpsonWFC5290(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }
        public override void LoadCountersList()
        {
            new EpsonDefaultEngineV2(_printerDevice).LoadCountersList();
            // Only a total is set; this counter has no color or mono split.
            Counter c = new Counter(CounterType.monoScanner)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, c);
        }

        public override void LoadSuppliesList()
        {
            new EpsonDefaultEngineV2(_printerDevice).LoadSuppliesList();
            // 1-based position; the n-th supply reads row n of the vendor tables for both its part
            // number and its serial number.
            int c = 1;
            foreach(Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type.Equals(SupplyType.InkCartridge))
                {                    
                    // Supplies that are not ink cartridges keep whatever part number the engine
                    // gave them.
                    s.PartNumber = GetPartNumberSupplies(c);
                }
                s.SerialNumber = GetSerialNumberSupplies(c);
                // Leading spaces are trimmed from every supply's part number, whichever source it
                // came from.
                s.PartNumber = s.PartNumber.TrimStart();
                c++;
            }           
        }

        public override string GetSerialNumber()
        {
            // Tries each source in turn and returns the first non-empty reply; the last source is
            // returned even if it is empty.
            String serialNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
            if (!string.IsNullOrEmpty(serialNumber))
            {
                return serialNumber;
            }
            serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
            if (!string.IsNullOrEmpty(serialNumber))
            {
                return serialNumber;
            }
            serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.2", _printerDevice).ToString();
            return serialNumber;
        }
               
        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.1.3.1.21.1.1.2.5", _printerDevice).ToString();
        }

        private string GetSerialNumberSupplies(int index)
        {
            // Reverses the reply character by character, e.g. "XY7" becomes "7XY".
            String serialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.9.1." + index.ToString(), _printerDevice).ToString();
            var characters = serialNumber.ToCharArray();
            serialNumber = "";
            for (int r = characters.Length - 1; r >= 0; r--)
            {
                serialNumber = serialNumber + characters[r].ToString();
            }
            return serialNumber;
        }

        /// <summary>
        /// Only descriptions containing "ink supply unit" in any case yield a part number;
        /// everything up to and including the first "unit" is cut and the rest trimmed. For
        /// example, in "Black Ink Supply Unit X1" the word "unit" is at 17, so Remove(0, 21) leaves
        /// " X1", which is returned as "X1". Other descriptions give an empty string.
        /// </summary>
        private string GetPartNumberSupplies(int index)
        {
            int x = 0;
            string unit = "unit";
            string inkSupplyUnit = "ink supply unit";
            string description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1." + index.ToString(), _printerDevice).ToString();
            if (description.ToLower().Contains(inkSupplyUnit))
            {
                int y = description.ToLower().IndexOf(unit);
                return description.Remove(x, y + unit.Length).TrimStart().TrimEnd();
            }
            return string.Empty;
        }
    }
}
