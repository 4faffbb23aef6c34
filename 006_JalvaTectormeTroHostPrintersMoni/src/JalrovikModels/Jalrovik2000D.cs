/*
 * Builds this device's statistics from a single SNMP value. The general page count read through
 * the inherited OIDGeneral becomes the Overall counter. That same number is reused as both the
 * Printed total and its mono count.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    public class Jalrovik2000D : JalrovikStatistics
    {
        #region | Construtor |

        /// <summary>
        /// Stores the device in the inherited field; every SNMP read and AddCounter call in the
        /// Load methods goes through it.
        /// </summary>
        public Jalrovik2000D(PrinterDevice printerDevice)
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

            // Printed makes no second query: a reading of 1200 yields Overall 1200 and Printed
            // 1200 with Mono 1200.
            Counter printed = new Counter(CounterType.Printed);
            printed.Total = c.Total;
            printed.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, printed);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        #endregion
    }
}
