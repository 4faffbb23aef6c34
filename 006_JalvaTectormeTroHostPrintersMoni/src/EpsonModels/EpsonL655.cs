/*
 * Reports an Epson model with base supplies set to MaxCapacity -2, counters from
 * EpsonDefaultEngine minus the first TotalScanner counter, and a serial number from a vendor OID.
 * Capability flags are left to the base class.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    internal class EpsonL655 : EpsonStatistics
    {
        public EpsonL655(PrinterDevice printer)
        {
            _printerDevice = printer;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
                supply.MaxCapacity = -2;
        }

        public override void LoadCountersList()
        {
            EpsonDefaultEngine engine = new EpsonDefaultEngine(_printerDevice);
            engine.LoadCountersList();

            // Only the first TotalScanner counter is removed, and the break stops the foreach
            // before the changed list is enumerated again, which would throw.
            foreach (var contador in _printerDevice.CountersList)
            {
                if (contador.Type == CounterType.TotalScanner)
                {
                    _printerDevice.CountersList.Remove(contador);
                    break;
                }
            }
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1248.1.2.2.1.1.1.5.1", _printerDevice).ToString();
        }
    }
}
