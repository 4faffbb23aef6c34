/*
 * Collects page counters for one device by reading SNMP values and registering each counter with
 * Statistic.AddCounter, then adjusts its supplies list. LoadCountersList reuses one Counter
 * variable: each block creates a new instance, fills it from one or more OIDs and registers it
 * before the variable is replaced. The second group of counters comes from a table where the
 * sixth, seventh and eighth columns give Total, Mono and Color for the same row index.
 * LoadSuppliesList lets the base class fill the device's SuppliesList first and then fills part
 * numbers that are still blank.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using System;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    internal class JalrovikFS1320D : JalrovikStatistics
    {
        #region | Construtor |

        /// <summary>
        /// Stores the device in the inherited field that every SNMP query and AddCounter call below
        /// depends on, so it is set before either Load method runs.
        /// </summary>
        public JalrovikFS1320D(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        #endregion

        #region | Abstract Methods |

        /// <summary>
        /// Counters are added in a fixed order, one AddCounter call per counter type, and each
        /// value is read from the device at the moment of the call.
        /// </summary>
        public override void LoadCountersList()
        {
            // Overall reads the inherited general OID and treats the whole count as mono.
            Counter c = new Counter(CounterType.Overall);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // Copies, Printed and Faxed each read a single OID and copy the total into Mono,
            // because no separate colour figure is read for them.
            c = new Counter(CounterType.Copies);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Printed);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Faxed);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // Scanned and ScannedFlatbed set only Total; Mono and Color keep whatever value a new
            // Counter starts with.
            c = new Counter(CounterType.Scanned);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedFlatbed);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // PrintedCopied adds two OIDs, so readings of 300 and 450 give a Total of 750.
            c = new Counter(CounterType.PrintedCopied);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", this._printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // From here on the OID suffix ".1.N" selects the row, and the column before it picks
            // the figure: 6 for Total, 7 for Mono, 8 for Color. Mono ends as the column 7 value,
            // because the copy from Total is replaced by the next assignment. For row 1, readings
            // of 900, 700 and 200 give Total 900, Mono 700 and Color 200.
            c = new Counter(CounterType.Pages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedPrinted1);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ReceivedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedPrinted2);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.BlankPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PagesPrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PagesDeleted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.OtherPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // ScannedFlatbedPages combines rows 11 and 12 in every column. Row totals of 40 and 60
            // give Total 100. Mono and Color are first set from row 11 and then have the row 12
            // values added.
            c = new Counter(CounterType.ScannedFlatbedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", this._printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", this._printerDevice);
            c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", this._printerDevice);
            c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", this._printerDevice);
            Statistic.AddCounter(_printerDevice, c);
        }

        /// <summary>
        /// Runs the base loading first, because the loop below walks the SuppliesList that it
        /// fills.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                // The match ignores case because the description is lowered first, and it calls
                // ToLower, so Description must not be null. Only a blank part number is replaced:
                // a supply described as "TK-X" with no part number gets "TK-X" as its part number,
                // while an existing part number stays.
                if (s.Description.ToLower().Contains("tk") && String.IsNullOrEmpty(s.PartNumber))
                    s.PartNumber = s.Description;
            }
        }

        #endregion
    }
}
