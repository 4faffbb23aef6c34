/*
 * A mono copier model with duplex, fax, scan and copy flags set. Firmware is read from a vendor
 * OID, supplies come from the base class, and counters are delegated to a CanonDefaultEngine2
 * built on each call.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanoniR1643i : CanonStatistics
    {
        public CanoniR1643i(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override string GetFirmwareVersion()
        {
            // There is no catch, so an SNMP failure, or ToString on a null response, reaches the
            // caller.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        public override void LoadCountersList()
        {
            // A fresh engine is built per call and writes its counters into the same device
            // object.
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }
    }
}
