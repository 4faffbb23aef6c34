/*
 * Records counters by first running the Konica42BW counter load on the same device. It then adds
 * two more counters, TotalPrints and TotalCopiesCounter. Each is read from one SNMP OID, with Mono
 * set equal to Total.
 */
#region

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

#endregion

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class Konica20BW : KonicaStatistics
    {
        public Konica20BW(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
			// Runs first, so whatever Konica42BW records for the device is in place before the two
			// counters below are added.
			new Konica42BW(_printerDevice).LoadCountersList();
            Counter counter = new Counter(CounterType.TotalPrints);

            // Adds the reading to the Total of a new Counter instead of assigning it, so the
            // result starts from the Counter's initial value.
            counter.Total = counter.Total +
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.2", _printerDevice);

            counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopiesCounter);
            counter.Total = counter.Total +
                            SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.2.4.1.5.1.3", _printerDevice);
            counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
