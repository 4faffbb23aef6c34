/*
 * Overrides both loaders. Supplies come from the base load, with waste-box entries re-typed as
 * imaging units. Counters do not use the base load: five counters are built from separate SNMP
 * reads, in the order total, copied, printed, copied large and scanned, and each is passed to
 * Statistic.AddCounter as it is built.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizhub4750 : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaBizhub4750(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// The base load must run first because the loop only rewrites supplies already in
        /// SuppliesList.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Every WasteBox supply becomes ImagingUnit; supplies of other types keep the type
                // the base load gave them.
                if (supply.Type == SupplyType.WasteBox)
                {
                    supply.Type = SupplyType.ImagingUnit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // TotalCount sets only Total. The four counters below set Mono from their read and
            // copy it into Total, leaving Color untouched.
            Counter counter = new Counter(CounterType.TotalCount);
            counter.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Copied);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.1", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Printed);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.2.1.5.1.2", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopiedLarge);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.1.3.0", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Scanned);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.3.1.5.1", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);
        }

        #endregion Public Methods
    }
}
