/*
 * Describes a colour MFP with all five capability flags set and reads its firmware from two SNMP
 * values. It also post-processes the supply list built by the HP base class. Supplies are
 * reclassified by description phrases in several languages, and a part number is taken from the
 * last word of each description. Counters are assembled from HPDefaultModel and HPDuplexEngine.
 * Any document feeder retry counters they produce are then dropped in favour of one read directly
 * over SNMP.
 */
using System;
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficejetColorMFPx585 : HPStatistics
    {
        public HPOfficejetColorMFPx585(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each value has its first two characters removed and the two are joined with '¬'.
                // Any exception, including a value shorter than two characters, yields an empty
                // string.
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).ToString().Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice)).ToString().Remove(0, 2);
            }
            catch { return ""; }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Matching is done on the lowercased description, so case in the device text does
                // not matter.
                if (supply.Description.ToLower().Contains("kit aliment") ||
                    supply.Description.ToLower().Contains("document feeder") ||
                    supply.Description.ToLower().Contains("kit alimentador") ||
                    supply.Description.ToLower().Contains("limpiar rodillos") ||
                    supply.Description.ToLower().Contains("rouleaux propres") ||
                    supply.Description.ToLower().Contains("schone rollen") ||
                    supply.Description.ToLower().Contains("czyste rolki") ||
                    supply.Description.ToLower().Contains("netejar rodets") ||
                    supply.Description.ToLower().Contains("rulli puliti") ||
                    supply.Description.ToLower().Contains("rollóirí glan"))
                {
                    supply.Type = SupplyType.ScanningCompositeTrainingUnit;
                }

                // This check runs independently after the first one. A description matching both
                // lists, such as one containing "limpiar rodillos", ends up as DocumentRemover.
                if (supply.Description.ToLower().Contains("clean rollers") ||
                    supply.Description.ToLower().Contains("clean document") ||
                    supply.Description.ToLower().Contains("limpiar rodillos") ||
                    supply.Description.ToLower().Contains("document propre") ||
                    supply.Description.ToLower().Contains("schoon document") ||
                    supply.Description.ToLower().Contains("czysty dokument") ||
                    supply.Description.ToLower().Contains("document net") ||
                    supply.Description.ToLower().Contains("documento pulito") ||
                    supply.Description.ToLower().Contains("doiciméad glan"))
                {
                    supply.Type = SupplyType.DocumentRemover;
                    // The "[[c" and "]]" markers are stripped before the part number is extracted
                    // below, so they cannot end up in it.
                    supply.Description = supply.Description.Replace("[[c", "").Replace("]]", "");
                }

                try
                {
                    // The part number is the last space-separated word. For example "Kit (B5L52A)"
                    // has its last space at 3, Substring(3, 9) gives " (B5L52A)", and the
                    // parentheses become spaces that are trimmed, leaving "B5L52A". With no space,
                    // LastIndexOf returns -1 and Substring throws, which the catch turns into an
                    // empty part number.
                    var startofdescription = supply.Description.LastIndexOf(" ");
                    var countofremovals = supply.Description.Length - startofdescription;
                    var potentialpartnumber = supply.Description.Substring(startofdescription, countofremovals).Replace('(', ' ').Replace(')', ' ').Trim();
                    // Words shorter than six characters are not treated as part numbers.
                    if (potentialpartnumber.Length >= 6)
                    {
                        supply.PartNumber = potentialpartnumber;
                    }
                    else
                    {
                        supply.PartNumber = "";
                    }
                }
                catch
                {
                    supply.PartNumber = "";
                }
            }
        }

        public override void LoadCountersList()
        {
            // Both helpers add their counters to the same device counter list.
            new HPDefaultModel(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            // ToList iterates over a copy so entries can be removed from CountersList mid-loop.
            // Every DocumentFeederRetrys counter the helpers loaded is dropped before the SNMP
            // value below is added.
            foreach (Counter cAs in _printerDevice.CountersList.ToList())
            {
                if (cAs.Type == CounterType.DocumentFeederRetrys)
                {
                    _printerDevice.CountersList.Remove(cAs);
                }
            }

            Counter c = new Counter(CounterType.DocumentFeederRetrys);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.2.2.1.89.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }
    }
}
