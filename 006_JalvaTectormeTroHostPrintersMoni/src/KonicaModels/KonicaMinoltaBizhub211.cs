/*
 * Builds the counter list from individual SNMP reads, then re-types and recolours some supplies
 * after the base supply load. Each counter is created, filled from its read and passed to
 * Statistic.AddCounter in turn. The Printed counter is read back from the device's CountersList
 * rather than from the network, so it must come after the TotalCount step.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    public class KonicaMinoltaBizhub211 : KonicaStatistics
    {
        #region Public Constructors

        public KonicaMinoltaBizhub211(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion Public Constructors

        #region Public Methods

        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.TotalCount);
            counter.Total = SnmpHelper.GetResponseInt32(base.OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.Printed);
            // Printed takes the TotalCount value found in CountersList for both Total and Mono, so
            // the two counters report the same figure.
            counter.Total = counter.Mono = _printerDevice.CountersList.Find(x => x.Type == CounterType.TotalCount)
                .Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopiedTotal);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.2.1.1", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.CopiedLarge);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2590.1.1.1.5.7.2.1.3.1.1", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ScannedTotal);
            // Only Total is set here; Mono is left as the Counter constructor leaves it.
            counter.Total = SnmpHelper.GetResponseInt32("1.3.6.1.4.1.2590.1.1.1.5.7.2.1.5.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Supplies whose description contains "imaging unit", in any case, are re-typed
                // first. The colour check below then also catches them and sets them to black.
                if (supply.Description.ToLower().Contains("imaging unit"))
                {
                    supply.Type = SupplyType.ImagingUnit;
                }

                if (supply.Type == SupplyType.ImagingUnit || supply.Type == SupplyType.DrumCartridge)
                {
                    supply.ColorantValue = "black";
                }
            }
        }

        #endregion Public Methods
    }
}
