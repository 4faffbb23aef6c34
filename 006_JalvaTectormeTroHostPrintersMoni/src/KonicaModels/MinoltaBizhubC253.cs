/*
 * Reads one device's usage counters over SNMP and stores them as the device's counter list. The
 * inherited _printerDevice must be set by the constructor first, because every SNMP query in
 * LoadCountersList reads from it. The method builds a local list region by region: page totals,
 * copy and print pages, duplex, scan, print and copy totals with their colour split, fax, and
 * per-tray paper counts. The list is assigned to _printerDevice.CountersList only at the end. Most
 * regions keep a counter only when its total is above zero, and write a trace line when they keep
 * it.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    class MinoltabizhubC253 : KonicaStatistics
    {
        /// <summary>
        /// Trace writer created per instance, so every trace line from LoadCountersList carries
        /// this device's AddressName.
        /// </summary>
        private TraceHelper _trace;
        /// <summary>
        /// Sets up tracing and stores the device in the inherited _printerDevice field, which every
        /// SNMP call in LoadCountersList reads.
        /// </summary>
        public MinoltabizhubC253(PrinterDevice printerDevice)
        {
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            this._printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {

            // The list is local and is handed to the device only after the paper loop, so if any
            // SNMP call throws, the device keeps its previous CountersList untouched.
            List<Counter> counters = new List<Counter>();
            int value;
            Counter counter;

            #region page
            counter = new Counter(CounterType.Page);
            // A failed parse or a zero or negative reply leaves Total at whatever the new Counter
            // holds. Unlike most later regions, the Page counter is still added and traced in that
            // case.
            if (int.TryParse(SnmpHelper.GetResponse(OIDGeneral, _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total = value;
            counters.Add(counter);
            _trace.Write("Contador geral: " + counter.Total.ToString());
            #endregion

            #region Copy Page
            counter = new Counter(CounterType.CopyPage);
            // GetResponseInt32 returns an int directly, and Total is simply the sum, e.g. mono 300
            // and colour 120 give 420. Copy Page and Print Page are added without any
            // positive-total check and without a trace line.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.1", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            counters.Add(counter);
            #endregion

            #region Print Page
            counter = new Counter(CounterType.PrintPage);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.1.2", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.7.2.2", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            counters.Add(counter);
            #endregion

            #region Duplex
            counter = new Counter(CounterType.Print_Duplex);
            // Total, Mono and Color come from three separate replies, each kept only if positive.
            // Only Total decides below whether the counter is added, so a device reporting just
            // Mono or Color still yields no Duplex entry.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total = value;
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.1.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Mono = value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.6.2.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Color = value;

            if (counter.Total > 0)
            {
                counters.Add(counter);
                _trace.Write("Contador Duplex: " + counter.Total.ToString());
            }

            #endregion

            #region scan
            // Records whether any of the three specific scan counters was added. The general Scan
            // reading is fetched only when none of them was.
            bool isScan = false;

            counter = new Counter(CounterType.Scan_ScanToCopy);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.7.0", _printerDevice).ToString(), out value)
                && value > 0)
            {
                isScan = true;
                counter.Total = value;
                counters.Add(counter);
                _trace.Write("Contador Scan ScanToCopy: " + counter.Total.ToString());
            }

            counter = new Counter(CounterType.Scan_ScanToFax);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.0", _printerDevice).ToString(), out value)
                && value > 0)
            {
                isScan = true;
                counter.Total = value;
                counters.Add(counter);
                _trace.Write("Contador Scan ScanToFax: " + counter.Total.ToString());
            }

            counter = new Counter(CounterType.Scan_ScanToStorage);
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.0", _printerDevice).ToString(), out value)
                && value > 0)
            {
                isScan = true;
                counter.Total = value;
                counters.Add(counter);
                _trace.Write("Contador Scan ScanToStorage: " + counter.Total.ToString());
            }
            // Fallback path: the general scan counter is queried only when all three specific scan
            // replies were missing, unparsable or not positive.
            if (!isScan)
            {
                counter = new Counter(CounterType.Scan);
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.5.0", _printerDevice).ToString(), out value)
                    && value > 0)
                {
                    counter.Total = value;
                    counters.Add(counter);
                    _trace.Write("Contador Scan geral: " + counter.Total.ToString());
                }
            }

            #endregion;

            #region print - total color mono 
            counter = new Counter(CounterType.Print);

            // Total accumulates four replies whose OIDs differ only in the second-to-last index (1
            // to 4). For example, replies of 1000, 200, 50 and 0 give a Total of 1250, since the 0
            // is skipped by the > 0 test.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total = value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total += value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total += value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total += value;

            // Color sums the last three of those same OIDs, queried again as separate requests. In
            // the example, Color = 200 + 50 = 250.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Color = value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Color += value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.2", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Color += value;

            // Mono is whatever remains of Total after Color: 1250 − 250 = 1000 in the example.
            counter.Mono = (counter.Total - counter.Color);

            //verificar se exibe
            if (counter.Total > 0)
            {
                counters.Add(counter);
                _trace.Write("Contador Print: " + counter.Total.ToString());
            }

            #endregion

            #region CounterFaxSent  
            counter = new Counter(CounterType.Fax_Sent);

            // Fax sent and received each come from a single reply and are added and traced only
            // when positive.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.9.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total = value;
            if (counter.Total > 0)
            {
                counters.Add(counter);
                _trace.Write("Contador FaxSent: " + counter.Total.ToString());
            }
            #endregion

            #region CounterFaxReceived 
            counter = new Counter(CounterType.Fax_Recived);

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.10.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total = value;
            if (counter.Total > 0)
            {
                counters.Add(counter);
                _trace.Write("Contador FaxReceived: " + counter.Total.ToString());
            }
            #endregion

            #region copy color and copy mono

            // Extra counters filled from two of the copy OIDs below. Each is added after the Copy
            // counter, and only if its own total is positive.
            Counter counter2 = new Counter(CounterType.Copy_Iso_A3);
            Counter counter1 = new Counter(CounterType.Copy_Iso_A4);

            counter = new Counter(CounterType.Copy);

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total = value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total += value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total += value;
            // This assignment runs whether or not the parse succeeded. value holds the parsed
            // number, or 0 after a failed TryParse, so a negative reply reaches counter2.Total but
            // is then dropped by the > 0 check further down.
            counter2.Total = value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Total += value;
            counter1.Total = value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.2.1", _printerDevice).ToString(), out value)
                && value > 0)
                counter.Color = value;

            // Unlike the Total reads, these two Color reads add any value that parses, with no > 0
            // filter. Color is therefore the .2.1 reply (if positive) plus the raw .3.1 and .4.1
            // replies, and Mono is Total minus that.
            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.3.1", _printerDevice).ToString(), out value))
                counter.Color += value;

            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.4.1", _printerDevice).ToString(), out value))
                counter.Color += value;

            counter.Mono = (counter.Total - counter.Color);

            //verificar se exibe
            if (counter.Total > 0)
            {
                counters.Add(counter);
                _trace.Write("Contador Copy: " + counter.Total.ToString());
            }

            if (counter2.Total > 0)
                counters.Add(counter2);

            if (counter1.Total > 0)
                counters.Add(counter1);

            #endregion

            #region paper counters

            _trace.Write("Iniciando contadores de papel..");
            // Walks slot indexes 1 to 10. For each slot it reads a type code, then reads that
            // slot's count from the parallel .5.1.i OID.
            for (int i = 1; i <= 10; i++)
            {

                var paperFeedUnitType = SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.4.1." + i.ToString(), 
                    _printerDevice);

                // A slot whose type reply does not parse as an integer is skipped entirely.
                if (int.TryParse(paperFeedUnitType.ToString(), out value))
                {
                    // The switch compares the decimal string of the parsed code. Codes 1, 260 and
                    // 259, and any code not listed, add nothing.
                    switch (value.ToString())
                    {
                        case "1":
                            break;
                        case "260":
                            break;
                        case "259":
                            break;

                        case "261":
                            counter = new Counter(CounterType.Paper_Iso_A5);
                            // Reusing value for the count is harmless here because the case has
                            // already been chosen. Two slots reporting the same code each add
                            // their own counter of the same type.
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out value))
                            {
                                counter.Total = value;
                                if (counter.Total > 0)
                                    counters.Add(counter);
                            }
                            break;

                        case "516":
                            counter = new Counter(CounterType.Paper_Jis_B4);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out value))
                            {
                                counter.Total = value;
                                if (counter.Total > 0)
                                    counters.Add(counter);
                            }
                            break;

                        case "517":
                            counter = new Counter(CounterType.Paper_Jis_B5);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out value))
                            {
                                counter.Total = value;
                                if (counter.Total > 0)
                                    counters.Add(counter);
                            }
                            break;

                        case "1559":
                            counter = new Counter(CounterType.PAPER_LETTER);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out value))
                            {
                                counter.Total = value;
                                if (counter.Total > 0)
                                    counters.Add(counter);
                            }
                            break;

                        case "1553":
                            counter = new Counter(CounterType.PAPER_LEGAL);
                            if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1." + i.ToString(), _printerDevice).ToString(), out value))
                            {
                                counter.Total = value;
                                if (counter.Total > 0)
                                    counters.Add(counter);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            _trace.Write("terminou contadores de papel, retornndo lista..");

            // Replaces the device's whole counter list rather than merging into it.
            _printerDevice.CountersList = counters;
            #endregion

        }

    }
}
