/*
 * Builds the counter list for this model from SNMP reads without calling the base counter loader.
 * Print, copy, fax and scan counters come from fixed OIDs, and the duplex counter is derived from
 * other reads. Per-tray counters come from a second step: LoadOidList walks a device table of
 * input names to map each name to its row index. The loop then reads that row's value for each
 * known tray name.
 */
using System.Collections.Generic;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class c911 : OkidataStatistics
    {
        public c911(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            var counter = new Counter(CounterType.PrintPages);
            // OIDGeneral is inherited from the base class. Every fixed read in this method passes
            // 0 as a third argument, but the tray reads in the loop below do not.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);

            var counter1005 = new Counter(CounterType.PrintedPages);
            // Both halves come from the .150 table at index 100: Color from column 3 and Mono from
            // column 4. The duplex calculation below uses them.
            counter1005.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counter1005.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            counter1005.Total = counter1005.Mono + counter1005.Color;
            Statistic.AddCounter(_printerDevice, counter1005);

            var counter1006 = new Counter(CounterType.DuplexPages);
            // For each colour, two reads are summed and subtracted from the printed count, and the
            // difference is doubled. For example, printed Color 1000 less (300 + 500) gives (1000
            // - 800) * 2 = 400. Mono is derived the same way from columns 9 and 10.
            counter1006.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.100", _printerDevice, 0);
            counter1006.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.100", _printerDevice, 0);
            // This relies on counter1005 having been filled above. If the two reads exceed the
            // printed count, the result is negative.
            counter1006.Color = (counter1005.Color - counter1006.Color)*2;
            counter1006.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.100", _printerDevice, 0);
            counter1006.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.100", _printerDevice, 0);
            counter1006.Mono = (counter1005.Mono - counter1006.Mono)*2;
            counter1006.Total = counter1006.Mono + counter1006.Color;
            Statistic.AddCounter(_printerDevice, counter1006);

            // The variable is reused only after the duplex counter has already been handed to
            // AddCounter.
            counter1006 = new Counter(CounterType.CopyPages);
            counter1006.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1",
                _printerDevice, 0);
            counter1006.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            counter1006.Total = counter1006.Mono + counter1006.Color;
            Statistic.AddCounter(_printerDevice, counter1006);

            counter = new Counter(CounterType.FaxMono);
            // Color comes from column 2 and Mono from column 4 of the .170 table at index 1.
            // FaxColor below uses columns 3 and 5.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.2.1",
                _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.4.1", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            var counter1008 = new Counter(CounterType.FaxColor);
            counter1008.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.3.1",
                _printerDevice, 0);
            counter1008.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.5.1", _printerDevice, 0);
            counter1008.Total = counter1008.Mono + counter1008.Color;
            Statistic.AddCounter(_printerDevice, counter1008);

            var counter1009 = new Counter(CounterType.Fax);
            // Fax, FaxPrint and ScanPages each set only Total, from a single read.
            counter1009.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1",
                _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter1009);

            var counter1011 = new Counter(CounterType.FaxPrint);
            counter1011.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1",
                _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter1011);

            counter = new Counter(CounterType.ScanPages);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1",
                _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);
            // The map goes from each input name reported by the device to its table row. Each name
            // is then turned into a read of column 7 on that same row.
            var _oidList = LoadOidList(_printerDevice);
            foreach (var item in _oidList)
            {
                // Names are compared in upper case, so "Tray1" and "TRAY1" both match. A name not
                // listed here falls through and adds no counter. Each continue moves on to the
                // next entry.
                switch (item.Key.ToUpper())
                {
                    case "TRAY1":
                        counter = new Counter(CounterType.SkillSuppliesTray1);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                    case "TRAY2":
                        counter = new Counter(CounterType.SkillSuppliesTray2);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                    case "TRAY3":
                        counter = new Counter(CounterType.SkillSuppliesTray3);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                    case "TRAY4":
                        counter = new Counter(CounterType.SkillSuppliesTray4);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                    case "TRAY5":
                        counter = new Counter(CounterType.SkillSuppliesTray5);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                    case "ENVELOPEFEEDER":
                        counter = new Counter(CounterType.SkillSuppliesEnvelopeFeeder);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                    case "MPTRAY":
                        counter = new Counter(CounterType.SkillSuppliesMPTray);
                        counter.Total =
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.7." + item.Value,
                                _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        continue;
                }
            }
        }

        /// <summary>
        /// Walks column 2 of the device's input table with successive get-next calls. It returns a
        /// map from each reported name to its row index, and an empty map when the first step
        /// leaves the column or returns null.
        /// </summary>
        private Dictionary<string, int> LoadOidList(PrinterDevice printerDevice)
        {
            var oidList = new Dictionary<string, int>();
            var oid = ".1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.2";
            // The OID is passed by ref and is moved on to the OID that answered. The loop
            // therefore stops once the walk leaves this column or a value comes back null.
            var data = SnmpHelper.GetNextResponse(ref oid, _printerDevice);
            while (oid.Contains("1.3.6.1.4.1.2001.1.1.1.1.100.2.1.1.2"))
            {
                if (data == null)
                    break;
                // The row index is the number after the last dot. For example, "...100.2.1.1.2.3"
                // gives 3.
                var index = System.Convert.ToInt32(oid.Substring(oid.LastIndexOf(".") + 1));
                // If a name appears twice, the first row index is kept and later rows with that
                // name are ignored.
                if (!oidList.ContainsKey(data.ToString()))
                    oidList.Add(data.ToString(), index);
                data = SnmpHelper.GetNextResponse(ref oid, _printerDevice);
            }
            return oidList;
        }
    }
}
