/*
 * Reads a colour duplex model whose counters are largely rebuilt from per-function SNMP branches.
 * LoadCountersList runs the base load, drops the first Equipament counter, clears the colour split
 * of cancelled items and calls GetSpecificColorLevel. It then adds ID card, Print, Equipament and
 * PrintDuplex counters. The Print values come from GetPrintValues, which sums nine indexed OIDs
 * under each of three branches.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Jalrovik ECOSYS P6235cdn colour reader. It rebuilds the Equipament and Print counters from
    /// per-function OIDs.
    /// </summary>
    public class JalrovikEcosysP6235cdn : JalrovikStatistics
    {
        public JalrovikEcosysP6235cdn(PrinterDevice printerDevice)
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

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Each toner is matched by its lowercased ColorantValue: black, yellow, cyan and
                // magenta map to OIDs ending .4, .3, .1 and .2. Toners with other colorants keep
                // the base PartNumber.
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("yellow"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("cyan"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString();
                }
                if (supply.Type == SupplyType.Toner && supply.ColorantValue.ToLower().Equals("magenta"))
                {
                    supply.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", _printerDevice).ToString();
                }
            }
        }

        public override string GetFirmwareVersion()
        {
            // Any exception in either loop discards the partial string and returns string.Empty.
            try
            {
                string system = ".1.3.6.1.4.1.1347.42.5.4.1.5.";
                string completeStr = "";
                // Four system values, each followed by "¬", come first. Twelve detail values
                // separated by "¬" follow, giving 16 fields and 15 separators. A null response
                // becomes an empty field through ?. and string concatenation.
                for (int i = 1; i <= 4; ++i)
                {
                    completeStr += SnmpHelper.GetResponse(system + i.ToString(), _printerDevice)?.ToString() + "¬";
                }

                system = ".1.3.6.1.4.1.1347.42.5.11.1.3.";
                for (int i = 1; i <= 12; ++i)
                {
                    completeStr += SnmpHelper.GetResponse(system + i.ToString(), _printerDevice)?.ToString();
                    if (i != 12)
                    {
                        completeStr += "¬";
                    }
                }
                return completeStr;
            }
            catch { return string.Empty; }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // The break right after Remove ends the enumeration, so the loop never continues over
            // the changed collection. Only the first Equipament entry is removed.
            foreach (Counter count in _printerDevice.CountersList)
            {
                if (count.Type == CounterType.Equipament)
                {
                    _printerDevice.CountersList.Remove(count);
                    break;
                }
            }

            foreach (Counter count in _printerDevice.CountersList)
            {
                // Cancelled items keep their Total; only the mono and colour split is cleared.
                if (count.Type.Equals(CounterType.CancelledItems))
                {
                    count.Mono = count.Color = 0;
                }
            }
            GetSpecificColorLevel();

            Counter idCount = new Counter(CounterType.IdCards);
            idCount.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.5.1.1.2.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, idCount);

            // Each value is the sum of suffixes 1 to 9 under its branch: .6 gives totals, .7 mono
            // and .8 colour. The three sums are stored as they are, so Total is not recomputed
            // from Mono plus Color.
            int prints = GetPrintValues(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1."), printsMono = GetPrintValues(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1."), printsColor = GetPrintValues(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.");

            Counter countPrint = new Counter(CounterType.Print);
            countPrint.Total = prints;
            countPrint.Mono = printsMono;
            countPrint.Color = printsColor;
            Statistic.AddCounter(_printerDevice, countPrint);


            // The Equipament counter removed above is replaced by one read from suffix .1 of the
            // same three branches: total, mono and colour.
            Counter countSimplex = new Counter(CounterType.Equipament);
            countSimplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            countSimplex.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            countSimplex.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, countSimplex);


            // Duplex figures come from suffix .5 of those branches.
            Counter countDuplex = new Counter(CounterType.PrintDuplex);
            countDuplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
            countDuplex.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
            countDuplex.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
            Statistic.AddCounter(_printerDevice, countDuplex);
        }

        /// <summary>
        /// Appends the index to the prefix, so a prefix ending "6.1." yields OIDs ending "6.1.1"
        /// through "6.1.9". The nine Int32 reads are added into one int; e.g. reads of 10, 0, 5 and
        /// six zeros give 15.
        /// </summary>
        private int GetPrintValues(string oid)
        {

            int sum = 0;
            for(int i=1; i<=9; i++){
                sum += SnmpHelper.GetResponseInt32(oid+i, _printerDevice);
            }
            return sum;
        }
    }
}
