/*
 * Builds the supply and counter lists for an Epson colour model. It starts from the base class's
 * supplies and the default engine's counters, then rewrites them. Supplies whose description
 * contains a word for black in one of several languages are dropped. They are replaced by two
 * black entries and a waste ink entry read directly over SNMP. Cyan, magenta and yellow entries
 * get a part number taken from the last word of their description. Scanner counters are likewise
 * replaced by one built from vendor rows.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Supplies.Measures;
using System;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonWFC20600 : EpsonStatistics
    {
        public EpsonWFC20600(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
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
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.1", _printerDevice).ToString() + " " +
                SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.2.1.1.2.1.3", _printerDevice).ToString();
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            // Unlike the other models here, the starting supplies come from the base class
            // implementation rather than from an engine.
            base.LoadSuppliesList();

            // Iterates over a ToList copy, so entries can be removed from SuppliesList inside the
            // loop without invalidating the enumerator.
            foreach (Supply s in _printerDevice.SuppliesList.ToList())
            {
                // Matching is a substring test on the lowered description, so any description
                // containing one of these words, in any case, is removed.
                if (s.Description.ToLower().Contains("black") || s.Description.ToLower().Contains("preto") || s.Description.ToLower().Contains("negro") || s.Description.ToLower().Contains("negre") || s.Description.ToLower().Contains("noir") || s.Description.ToLower().Contains("czarny") || s.Description.ToLower().Contains("svart") || s.Description.ToLower().Contains("sort"))
                {
                    _printerDevice.SuppliesList.Remove(s);                    
                }
                // The colour checks are independent ifs, so a description containing two colour
                // words is updated by each matching block.
                if (s.Description.ToLower().Contains("cyan") || s.Description.ToLower().Contains("cian") || s.Description.ToLower().Contains("ciano") || s.Description.ToLower().Contains("cyjan"))
                {
                    s.PartNumber = GetPartnumberFromDescription(s.Description);
                    s.MaxCapacity = -2;
                }
                if (s.Description.ToLower().Contains("magenta"))
                {
                    s.PartNumber = GetPartnumberFromDescription(s.Description);
                    s.MaxCapacity = -2;
                }
                if (s.Description.ToLower().Contains("yellow") || s.Description.ToLower().Contains("amarillo") || s.Description.ToLower().Contains("amarelo") || s.Description.ToLower().Contains("groc") || s.Description.ToLower().Contains("jaune") || s.Description.ToLower().Contains("żółty") || s.Description.ToLower().Contains("gul"))
                {
                    s.PartNumber = GetPartnumberFromDescription(s.Description);
                    s.MaxCapacity = -2;
                }
            }

            // The two black entries are rebuilt from rows 1 and 2 of the standard table and tagged
            // [K1] and [K2] so they can be told apart.
            Supply s1 = new Supply(SupplyType.generic);
            s1.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
            s1.Description = s1.Description + " [K1]";            
            s1.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice));
            s1.MaxCapacity = -2;
            s1.ColorantValue = "Black";
            // Level is copied from StatusRemain, so both hold the same reading.
            s1.Level = s1.StatusRemain;
            _printerDevice.SuppliesList.Add(s1);

            Supply s2 = new Supply(SupplyType.generic);
            s2.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
            s2.Description = s2.Description + " [K2]";
            s2.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice));
            s2.MaxCapacity = -2;
            s2.ColorantValue = "Black";
            s2.Level = s2.StatusRemain;
            _printerDevice.SuppliesList.Add(s2);

            // The waste ink entry's part number is the last word of its description; for example,
            // "Box ABC123" gives "ABC123".
            Supply s3 = new Supply(SupplyType.WasteInk);
            s3.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.5.1.6", _printerDevice).ToString();
            s3.StatusRemain = Convert.ToInt32(SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.28.1.1.2.1.6", _printerDevice));
            s3.MaxCapacity = -2;
            s3.ColorantValue = "NoApply";
            s3.PartNumber = GetPartnumberFromDescription(s3.Description);
            s3.Level = s3.StatusRemain;
            _printerDevice.SuppliesList.Add(s3);
        }

        public override void LoadCountersList()
        {
            new EpsonDefaultEngine(_printerDevice).LoadCountersList();
            // Every scanner counter from the default engine is removed, enumerating a copy so
            // removal inside the loop is allowed, before one combined counter is added.
            foreach (Counter s in _printerDevice.CountersList.ToList())
            {
                if (s.Type == CounterType.Scanner)
                {
                    _printerDevice.CountersList.Remove(s);
                }
            }

            Counter c = new Counter(CounterType.Scanner)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.1", _printerDevice)
                        + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.4.3.2", _printerDevice),
                Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.1", _printerDevice)
                        + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.4.2.6.1.1.7.3.2", _printerDevice)
            };
            // Mono is the remainder; for example, a total of 80 and color of 30 give 50.
            c.Mono = c.Total - c.Color;
            Statistic.AddCounter(_printerDevice, c);            
        }

        /// <summary>
        /// Takes everything after the last space and trims it, so "Ink Cyan XY9" gives "XY9". With
        /// no space, LastIndexOf returns -1, Remove throws, and the catch returns an empty string;
        /// a null description ends the same way.
        /// </summary>
        private string GetPartnumberFromDescription(string description)
        {
            try
            {
                int x = description.LastIndexOf(" ");
                return description.Remove(0, x).TrimStart().TrimEnd();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
