/*
 * Reports an Epson model using the base supply list with every MaxCapacity set to -2, counters
 * from a fresh EpsonDefaultEngine, fixed capability flags and the Printer MIB general serial
 * number.
 */
using JalvaTec.tormeTro.Host.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels
{
    public class EpsonL6191 : EpsonStatistics
    {
        public EpsonL6191(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
                supply.MaxCapacity = -2;
        }

        public override void LoadCountersList()
        {
            // A new engine is created on each call and fills the device's counter list; nothing is
            // removed or retyped afterwards.
            EpsonDefaultEngine engine = new EpsonDefaultEngine(_printerDevice);
            engine.LoadCountersList();
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            // Scan is the only capability reported as unsupported for this model.
            _printerDevice.IsScan = false;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.2.1.43.5.1.1.17.1", _printerDevice).ToString();
        }
    }
}
