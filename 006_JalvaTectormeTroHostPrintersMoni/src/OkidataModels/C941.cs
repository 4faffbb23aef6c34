/*
 * Builds the counter list for this model entirely from SNMP reads and refines the base supply data
 * for black drum units. The counter method does not call the base, so each counter it produces is
 * created here and passed to Statistic.AddCounter. The supply method lets the base load the list
 * first and then replaces the capacity and level of matching drums before it recomputes their
 * status.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    internal class C941 : OkidataStatistics
    {
        public C941(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Each block creates a fresh Counter, fills it and hands it to AddCounter before the
        /// variable is reassigned. The order of the blocks is the order in which the counters are
        /// added.
        /// </summary>
        public override void LoadCountersList()
        {
            var counter = new Counter(CounterType.PrintPages);
            // OIDGeneral is inherited from the base class. Only Total is set, so Mono and Color
            // keep whatever a new Counter starts with.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintedPages);
            // Mono sums the .4.1 and .5.1 reads and Color sums the .2.1 and .3.1 reads. For
            // example, 100 + 50 and 200 + 30 give a Total of 380.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice) +
                           SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1",
                                                       _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice) +
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1",
                                                        _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopyPages); /*Copy Pages*/
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice);
            // Here the copy total is the sum of the two halves. No separate total is read.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // CopyMono and CopyColor reuse the same four reads as PrintedPages, pairing .4.1 with
            // .2.1 and .5.1 with .3.1. Their two totals therefore add up to the PrintedPages total
            // when nothing changes between reads.
            counter = new Counter(CounterType.CopyMono);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1", _printerDevice);
            counter.Total = counter.Color + counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopyColor);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1", _printerDevice);
            counter.Total = counter.Color + counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            // From this point on, each counter sets only Total, from a single read.
            counter = new Counter(CounterType.PrintSpoiled);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.34.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintSpoiledPages);
            // The OID is the same as for PrintSpoiled above, so both counters carry the value of
            // .34.1, taken in two separate reads.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.34.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintSpoiledImpress);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.42.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeaflets);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.36.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeafletsPages);
            // This OID differs from PrintLeaflets only in its final index (.36.3 against .36.1).
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.36.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeafletsImpress);
            // The OID is the same as for PrintSpoiledImpress (.42.1), so the two counters report
            // the same device value.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.42.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintSpoiledLeaflets);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.33.1 ",
                                                        _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintBlackSpoiled);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.39.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintBlackSpoiledImpress);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.41.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeafletImpress);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.43.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeafletSpoiledImpress);
            // Index .43.3 rather than the .43.1 used for PrintLeafletImpress.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.43.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintAcountingPages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.45.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeafletImpresTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.37.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintLeafletSpoiledImpresTotal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.47.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintAccountingPages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.48.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintAccountingImpress);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.49.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintConsumablesPages);
            // The OID shares column 49 with PrintAccountingImpress but uses index 3. The next
            // counter follows the same pattern on column 50.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.49.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.PrintConsumablesImpress);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.50.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            // The base must fill SuppliesList first, because the loop only edits supplies that
            // already exist.
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Both conditions must hold. The colorant is matched case-insensitively as a
                // substring, so values such as "Black" or "black drum" qualify.
                if (supply.Type == SupplyType.DrumUnit && supply.ColorantValue.ToLower().Contains("black"))
                {
                    // These are the max-capacity and level columns of the standard Printer MIB
                    // supplies table at the fixed row 1.5. Every matching black drum gets these
                    // same two values, which replace what the base set. The status calculation
                    // below needs both of them.
                    supply.MaxCapacity = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.8.1.5", _printerDevice);
                    supply.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.5", _printerDevice);
                    // StatusRemain is a whole percentage, e.g. level 15000 of 20000 gives 75.
                    // Integer division truncates. A capacity of 0 or less, or a negative level
                    // code, leaves the level itself as the status.
                    supply.CalcStatusSupply();
                }
            }
        }
    }
}
