/*
 * Reports a non-color model with copier, fax, scan and duplex through fixed flags on
 * _printerDevice. Firmware combines one body value with three cleaned values, separated by '¬'.
 * Supplies start from the base list and take marker and black ink levels from device-specific SNMP
 * entries. Counters are left entirely to KonicaDefaultEngine.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
  public  class KonicaMinoltaBizhub5020i : KonicaStatistics
    {
        public KonicaMinoltaBizhub5020i(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            string versionBody = SnmpHelper.GetResponse(".1.3.6.1.4.1.1240.2.3.4.6.5.0", _printerDevice).ToString();
            // Quotes become spaces, every space is then removed, and '=' becomes a space, so `ver
            // = "A1"` turns into "ver A1". None of the four queries is guarded, so a throw reaches
            // the caller.
            string versionFW1 = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.8", _printerDevice).ToString().Replace('"', ' ').Replace(" ", string.Empty).Replace("=", " ");
            string versionFW2 = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.9", _printerDevice).ToString().Replace('"', ' ').Replace(" ", string.Empty).Replace("=", " ");
            string versionFW3 = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.10", _printerDevice).ToString().Replace('"', ' ').Replace(" ", string.Empty).Replace("=", " ");
            return versionBody + "¬" + versionFW1 + "¬" + versionFW2 + "¬" + versionFW3;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supplyData in _printerDevice.SuppliesList)
            {
                var supplyTowner = supplyData.Type;
                if (supplyTowner.Equals(SupplyType.MarkerStdSupplyUnit))
                {
                    // One SNMP value is written to both StatusRemain and Level, queried per
                    // matching supply, so every marker supply gets the same number.
                    supplyData.StatusRemain = supplyData.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.4.4.1.3.1", _printerDevice);
                }
                // Type is read again before the second check; the first branch leaves Type
                // unchanged, so a supply matches at most one branch.
                supplyTowner = supplyData.Type;
                if (supplyTowner.Equals(SupplyType.BlackInkCartridge))
                {
                    supplyData.StatusRemain = supplyData.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.18334.1.1.1.5.7.4.4.1.3.2", _printerDevice);
                    supplyData.ColorantValue = "Black";
                }
            }
            
        }

        public override void LoadCountersList()
        {
            // No counters are added beyond those the default engine produces.
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();
        }
    }
}
