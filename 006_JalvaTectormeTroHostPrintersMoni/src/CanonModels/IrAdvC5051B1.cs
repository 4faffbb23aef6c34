/*
 * Cleans the serial read from a model-specific SNMP OID and sets MaxCapacity to -2 on every supply
 * from the base lookup. Counters come through CanonDefaultEngine2. The copier, fax, color, duplex
 * and scan flags are fixed to true instead of being queried from the device.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class IrAdvC5051B1 : CanonStatistics
    {
        public IrAdvC5051B1(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            string serial = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.2.1.8.1.3.1.1", _printerDevice).ToString();
            return ClearSerialNumber(serial);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.MaxCapacity = -2;
            }
        }

        public override void LoadCountersList()
        {
            new CanonDefaultEngine2(_printerDevice).LoadCountersList();
        }

        /// <summary>
        /// These capability overrides write fixed values, so nothing the device reports changes
        /// them. A flag is set only when its own override is called.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

    }
}
