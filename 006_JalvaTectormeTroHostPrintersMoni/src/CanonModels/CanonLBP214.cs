/*
 * Describes one printer model through fixed capability flags, with only duplex reported as
 * present. Firmware is read from a vendor OID. Supplies come from the base class, and input-tray
 * entries get a part number. Counters are delegated to a fresh CanonLBPEngine working on the same
 * device.
 */
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonLBP214 : CanonStatistics
    {

        public CanonLBP214(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }
        public override string GetFirmwareVersion()
        {
            // There is no catch, so an exception from the SNMP call, or from ToString on a null
            // response, reaches the caller.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.Type == SupplyType.InputTrayMediaLoaded)
                {
                    // The cut drops six characters, then twelve from position six, so the
                    // description must be at least 24 characters long. A shorter one makes Remove
                    // throw, and with no catch here the rest of the supply loop is abandoned.
                    s.PartNumber = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", _printerDevice).ToString().Remove(0, 6).Remove(6, 12);
                }
            }
        }

        public override void LoadCountersList()
        {
            // The engine adds its counters straight into the same PrinterDevice, so nothing has to
            // be returned or copied back.
            new CanonLBPEngine(_printerDevice).LoadCountersList();
        }
    }
}
