/*
 * Collects page counters for one device over SNMP and registers each counter with
 * Statistic.AddCounter. Overall comes from the inherited general OID. Printed sums rows 1 to 9 of
 * a table whose sixth, seventh and eighth columns hold Total, Mono and Color figures. Each later
 * counter reads one row of the Total column and copies it into Mono. LoadSuppliesList lets the
 * base class fill SuppliesList and then fills blank part numbers.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using System;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;

    public class JalrovikFS1370DN : JalrovikStatistics
    {
        #region | Construtor |

        /// <summary>
        /// Keeps the device in the inherited field used by every SNMP query and AddCounter call in
        /// this class.
        /// </summary>
        public JalrovikFS1370DN(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        #endregion

        #region | Abstract Methods |

        public override void LoadCountersList()
        {
            Counter c = new Counter(CounterType.Overall);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // The new Counter starts from its initial values, and the three loops below add nine
            // readings into Total, Mono and Color.
            c = new Counter(CounterType.Printed);

            for (int i = 1; i <= 9; i++)
            {
                c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1." + i.ToString(), this._printerDevice);
            }

            for (int i = 1; i <= 9; i++)
            {
                c.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i.ToString(), this._printerDevice);
            }

            // If the nine mono readings add up to zero or less, Mono falls back to the summed
            // Total. For example, a Total of 500 with all mono readings at 0 gives Mono 500. Color
            // is summed only after this check and does not affect it.
            if (c.Mono <= 0)
            {
                c.Mono = c.Total;
            }

            for (int i = 1; i <= 9; i++)
            {
                c.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1." + i.ToString(), this._printerDevice);
            }
            Statistic.AddCounter(_printerDevice, c);

            // These counters reuse single rows of the same Total column that Printed summed, so
            // each of their figures is also part of the Printed total.
            c = new Counter(CounterType.ScannedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedPrinted1);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ReceivedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScannedPrinted2);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PagesPrinted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.PagesDeleted);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.OtherPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // ScannedFlatbedPages takes row 9, and none of these per-row counters reads row 8.
            c = new Counter(CounterType.ScannedFlatbedPages);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);
        }
        
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Runs after base.LoadSuppliesList has filled the list. Description must not be null,
            // since ToLower is called on it. A supply whose lowered description contains "tk" and
            // has an empty part number gets its description as the part number.
            foreach (Supply s in this._printerDevice.SuppliesList)
            {
                if (s.Description.ToLower().Contains("tk") && String.IsNullOrEmpty(s.PartNumber))
                    s.PartNumber = s.Description;
            }
        }

        #endregion
    }
}
