/*
 * Walks one SNMP table once, in the constructor, and caches every value. Most counters are then
 * built from that cache by index, and only the general impression total is read live, so counters
 * reflect the table as it was when the object was created. Supplies come from the base lookup,
 * with any CartridgeBlackIsDrum entry relabelled CartridgeBlack.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class LBP252 : CanonStatistics
    {
        /// <summary>
        /// Maps OID string to raw value text; filled once by LoadOidList and read by
        /// GetCounterFromList.
        /// </summary>
        Dictionary<string, string> _counterList;

        public LBP252(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // LoadOidList reads this._printerDevice rather than its parameter, so the field must
            // be assigned before this call, as it is on the line above.
            _counterList = LoadOidList(_printerDevice);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var item in _printerDevice.SuppliesList)
            {
                // Only this one type is changed; every other supply type passes through as the
                // base set it.
                if (item.Type == SupplyType.CartridgeBlackIsDrum)
                    item.Type = SupplyType.CartridgeBlack;
            } 
        }

        private Dictionary<string, string> LoadOidList(PrinterDevice printerDevice)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            string OID = ".1.3.6.1.4.1.1602.1.11.2.1.1.3";
            // GetNextResponse moves OID forward by reference, so each call returns the next entry.
            // The loop stops once OID leaves the table prefix or a null result comes back.
            var result = SnmpHelper.GetNextResponse(ref OID, this._printerDevice);
            while (OID.Contains("1.3.6.1.4.1.1602.1.11.2.1.1.3"))
            {
                if (result == null)
                    break;
                // A repeated OID keeps its first value instead of throwing on a duplicate key.
                if (!d.ContainsKey(OID))
                {
                    d.Add(OID, result.ToString());
                    
                }
                result = SnmpHelper.GetNextResponse(ref OID, this._printerDevice);
            }

            return d;
        }

        public override void LoadCountersList()
        {

            Counter cC = new Counter(CounterType.TotalImpressions);
            cC.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);

            Statistic.AddCounter(_printerDevice,cC);

            // Each number is the last OID component within the cached table, e.g. 3 reads the
            // entry ending in .1.1.3.3. Color adds indexes 5 and 123.
            cC = new Counter(CounterType.MonoAndColor);
            cC.Total = GetCounterFromList( 1);
            cC.Mono = GetCounterFromList( 3);
            cC.Color = GetCounterFromList( 5);
            //Extra  color counter
            cC.Color += GetCounterFromList( 123);

            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.ScansMonoAndColor);
            cC.Total = GetCounterFromList( 103);
            cC.Mono = GetCounterFromList(2);
            cC.Color = GetCounterFromList( 4);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.PlainPaper);
            cC.Total = GetCounterFromList( 6);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.PostCard);
            cC.Total = GetCounterFromList( 7);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.CompressedPaper);
            cC.Total = GetCounterFromList( 8);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.ExtraHighQualityPaper);
            cC.Total = GetCounterFromList( 10);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.HighQualityPaper);
            cC.Total = GetCounterFromList( 11);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.ThickPaper);
            cC.Total = GetCounterFromList( 404);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.OHPFilm);
            cC.Total = GetCounterFromList( 12);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.LetterMono);
            cC.Total = GetCounterFromList(13);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.LetterMonoDuplex);
            cC.Total = GetCounterFromList( 14);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.A4Mono);
            cC.Total = GetCounterFromList( 15);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.A3Mono);
            cC.Total = GetCounterFromList( 16);
            Statistic.AddCounter(_printerDevice, cC);

            cC = new Counter(CounterType.A4MonoDuplex);
            cC.Total = GetCounterFromList( 17);
            Statistic.AddCounter(_printerDevice, cC);


            // Each member of CanonDeaultEngineExtraCounters must match a CounterType name,
            // ignoring case, or Enum.Parse throws. Its index is the lowercased name with every c_
            // removed, e.g. a member C_301 reads index 301. A name that leaves non-digits makes
            // Convert.ToInt32 throw.
            foreach (var c in Enum.GetValues(typeof(CanonDeaultEngineExtraCounters)))
            {
                cC = new Counter((CounterType)Enum.Parse(typeof(CounterType), c.ToString(), true));

                int count = Convert.ToInt32(c.ToString().ToLower().Replace("c_", ""));
                cC.Total = GetCounterFromList( count);
                Statistic.AddCounter(_printerDevice, cC);
            }
        }

        /// <summary>
        /// Returns 0 when the cache is empty. For a missing key, TryGetValue sets value to null and
        /// Convert.ToInt32 turns a null string into 0, so absent indexes read as 0. A cached value
        /// that is not a whole number throws.
        /// </summary>
        private int GetCounterFromList( int v)
        {
            string value = "0";
            if (_counterList.Count > 0)
            { 
                if (_counterList.ContainsKey("1.3.6.1.4.1.1602.1.11.2.1.1.3." + v))
                {
                    _counterList.TryGetValue("1.3.6.1.4.1.1602.1.11.2.1.1.3." + v, out value);
                }
                else
                {
                    _counterList.TryGetValue("1.3.6.1.4.1.1602.1.11.2.1.1.3." + v, out value);
                }
            }
            return Convert.ToInt32(value);
        }
    }
}
