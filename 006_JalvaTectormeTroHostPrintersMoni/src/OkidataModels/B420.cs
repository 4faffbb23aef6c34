/*
 * Reads supply and page-counter values over SNMP for one printer model and extends the
 * OkidataStatistics base. LoadSuppliesList lets the base fill the device's supplies, then
 * overwrites the capacity of each toner entry. LoadCountersList reads an engine total, a scanning
 * pair and a copy pair. It then appends per-function counters from GetPapersByFunc, which reads a
 * 36-row table through GetCommonCounter. All reads target the PrinterDevice stored by the
 * constructor, and results land in its SuppliesList and CountersList.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class b420 : OkidataStatistics
    {
        /// <summary>
        /// Base prefix for the per-function table. It ends with a dot so GetCommonCounter can
        /// append "column.row" directly: column 4 and row 2 give this prefix followed by "4.2".
        /// </summary>
        private const string _oid = ".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.";

        public b420(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Every supply the base marked as Toner gets the same capacity from one fixed OID,
            // whatever its colour.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.Toner)
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.3.1.1.110.1", _printerDevice);                
            }
        }

        /// <summary>
        /// Reads column 4 of the given row into Mono and column 3 into Color, then sums them. It
        /// returns null when the total is zero or negative, so callers can treat an empty row as
        /// absent.
        /// </summary>
        private Counter GetCommonCounter(CounterType type, int id)
        {
            Counter counter = new Counter(type);
            string oidRet = string.Format("{0}{1}.{2}", _oid, 4, id);
            counter.Mono = SnmpHelper.GetResponseInt32(oidRet, _printerDevice);

            oidRet = string.Format("{0}{1}.{2}", _oid, 3, id);
            counter.Color = SnmpHelper.GetResponseInt32(oidRet, _printerDevice);
            counter.Total = counter.Mono + counter.Color;

            if (counter.Total > 0)
                return counter;

            return null;
        }

        public override void LoadCountersList()
        {
            // Carga total
            Counter counter = new Counter(CounterType.Engine);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);

            //Carga Scan 
            Counter counterMono = new Counter(CounterType.ScanningVolume);
            // The scanning counter reads row 100 of the same table, with column 3 as Color and
            // column 4 as Mono. Despite its variable name, it carries both parts, and it is added
            // even when both are zero.
            counterMono.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counterMono.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            counterMono.Total = counterMono.Mono + counterMono.Color;
            Statistic.AddCounter(_printerDevice, counterMono);

            //Carga Cópia 
            Counter counterColor = new Counter(CounterType.PhotoCopier);
            // The copy counter reads columns 6 and 7 of a different table and, like the scanning
            // counter, is added without a zero check.
            counterColor.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            counterColor.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            counterColor.Total = counterColor.Mono + counterColor.Color;
            Statistic.AddCounter(_printerDevice, counterColor);

            // Per-function counters are appended straight to CountersList instead of going through
            // Statistic.AddCounter.
            _printerDevice.CountersList.AddRange(GetPapersByFunc());
        }

        private IEnumerable<Counter> GetPapersByFunc()
        {
            // Carga relatorios gerenciais
            var listCounters = new List<Counter>();

            // Holds the row ids 1 through 36 in order. The switch below gives rows 2, 3, 4, 5, 9
            // and 14 their own counter types and folds the other 30 rows into counterFunc.
            int[] arrNdCounterLoadt = new int[36];
            for (int i = 0; i < arrNdCounterLoadt.Length; i++)
            {
                arrNdCounterLoadt[i] = i + 1;
            }

            Counter privateCounter = null;

            Counter counterFunc = new Counter(CounterType.OtherFunctions);             

            foreach (int i in arrNdCounterLoadt)
            {
                privateCounter = null;
                switch (i)
                {
                    case 2:
                        privateCounter = GetCommonCounter(CounterType.PapersBw, i);
                        break;
                    case 3:
                        privateCounter = GetCommonCounter(CounterType.PrintsColorA4, i);
                        break;
                    case 4:
                        privateCounter = GetCommonCounter(CounterType.PrintsBwA4, i);
                        break;
                    case 5:
                        privateCounter = GetCommonCounter(CounterType.PapersColor, i);
                        break;
                    case 9:
                        privateCounter = GetCommonCounter(CounterType.PapersColorA4, i);
                        break;
                    case 14:
                        privateCounter = GetCommonCounter(CounterType.PapersBwA3, i);
                        break;
                    default:
                        // Folded rows add their Mono and Color into counterFunc and clear
                        // privateCounter so they are not also listed on their own. For example,
                        // row 6 with 10 mono and row 7 with 5 mono and 2 colour give counterFunc
                        // Mono 15 and Color 2.
                        privateCounter = GetCommonCounter(CounterType.OtherFunctions, i);
                        if (privateCounter != null)
                        {
                            counterFunc.Mono += privateCounter.Mono;
                            counterFunc.Color += privateCounter.Color;
                            privateCounter = null;
                        }
                        break;
                }

                // Only typed rows with a positive total reach the list; rows for which
                // GetCommonCounter returned null are skipped.
                if (privateCounter != null)
                    listCounters.Add(privateCounter);
            }
            // The aggregate gets its total only after the loop and is listed only when that total
            // is positive. A device with no activity in the folded rows therefore yields no
            // OtherFunctions entry.
            counterFunc.Total = counterFunc.Mono + counterFunc.Color;
            if (counterFunc.Total > 0)
                listCounters.Add(counterFunc);

            return listCounters;
        }

        /// <summary>
        /// Inserts its own dots, so baseOid must not end with one; baseOid "x", region 3 and id 9
        /// give "x.3.9".
        /// </summary>
        private int GetSpecialCounter(string baseOid, int region, int id)
        {
            return SnmpHelper.GetResponseInt32(string.Format("{0}.{1}.{2}", baseOid, region, id), _printerDevice);
        }
    }
}
