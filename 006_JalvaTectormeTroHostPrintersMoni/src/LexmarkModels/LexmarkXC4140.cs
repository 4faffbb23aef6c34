/*
 * Sets this model's color, copier, duplex, fax and scan flags to true and reads its firmware,
 * counters and supplies with model-specific steps. Counters come from the inherited loader
 * followed by a LexmarkScan pass on the same device. Supplies come from LexmarkGetPrivateSupplies
 * and are then retyped by description text.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    public class LexmarkXC4140 : LexmarkStatistics
    {
        public LexmarkXC4140(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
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

        public override string GetFirmwareVersion()
        {
            var firmwareVer = "";
            const string OidMajor = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            const string OidMinor = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";
            try
            {
                // Reads eleven major/minor pairs at indexes 1 to 11. Each pair is joined by a
                // space and followed by ¬, the last pair included.
                for (var i = 1; i <= 11; i++)
                    firmwareVer += SnmpHelper.GetResponse(OidMajor + i.ToString(), _printerDevice) + " " + SnmpHelper.GetResponse(OidMinor + i, _printerDevice) + "¬";
                return firmwareVer;
            }
            catch
            {
                // A failed read discards the partly built string and returns an empty one.
                return "";
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            new LexmarkScan(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            new LexmarkGetPrivateSupplies(_printerDevice).LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Descriptions are lowercased before matching. A description that matches both
                // tests ends as TransferKit, because that check runs second.
                if (s.Description.ToLower().Contains("imaging unit") || s.Description.ToLower().Contains("imaging kit"))
                {
                    s.Type = SupplyType.ImagingUnit;
                }
                if (s.Description.ToLower().Contains("transfer module"))
                {
                    s.Type = SupplyType.TransferKit;
                }
            }
        }
    }
}
