/*
 * A printer model that reports duplex support and prefixes its firmware version with a "Main
 * Controller¬" label. It takes its supplies unchanged from the base class and delegates counters
 * to CanonDefaultEngine2.
 */
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBP215 : CanonStatistics
    {

        public CanonLBP215(JalvaTec.tormeTro.Host.Business.PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        public override string GetFirmwareVersion()
        {
            // The label and the SNMP value are joined by ¬ with no spaces between them.
            return "Main Controller¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }


        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }


        public override void LoadCountersList()
        {
            // A new engine is built on each call and writes its counters directly into the same
            // device.
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();                        
        }


    }

}
