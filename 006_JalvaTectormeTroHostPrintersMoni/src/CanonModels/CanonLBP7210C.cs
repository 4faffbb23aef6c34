/*
 * Adapts the CanonStatistics base to one printer model by overriding its members, and each
 * override reads from or writes to the _printerDevice given to the constructor. The five
 * capability methods write fixed flags and do not query the device. Firmware comes from two SNMP
 * reads joined into one string. Serial number and supplies start from the base results and then
 * correct them.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    internal class CanonLBP7210C : CanonStatistics
    {
        public CanonLBP7210C(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }
        
        public override string GetFirmwareVersion()
        {
            try
            {
                var model = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.3.1.1.1.1.1", _printerDevice).ToString();
                var rawFirm = SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.3.1.1.1.5.1", _printerDevice).ToString();

                // Model and firmware are joined with "¬", so "A" and "B" give "A¬B". If either
                // read throws, the catch returns "" and also drops any part already read.
                return model + "¬" + rawFirm;
            }
            catch
            {
                return "";
            }
        }

        public override string GetSerialNumber()
        {
            try
            {               
                string serialNumber = base.GetSerialNumber();
                // A base result of "0" is reported as an empty string, and any other value passes
                // through unchanged.
                if (serialNumber == "0")
                {
                    return "";
                }
                return serialNumber;
            }
            catch
            {
                return "";
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // A list of six or more entries is cut to its first four. A list of five or fewer is
            // kept whole.
            if (_printerDevice.SuppliesList.Count() > 5)
            {
                _printerDevice.SuppliesList.RemoveRange(4, _printerDevice.SuppliesList.Count - 4);
            }
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // A MaxCapacity of 0 becomes -2, and other capacities are kept as loaded.
                if (supply.MaxCapacity == 0)
                {
                    supply.MaxCapacity = -2;
                }
            }
        }
    }
}
