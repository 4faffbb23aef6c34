/*
 * Reports this model as not color, with copier, duplex, fax and scan set. Firmware SNMP pairs are
 * joined into one string. Supplies come from LexmarkGetPrivateSupplies and are then retyped.
 * LoadCountersList is not overridden, so counters use the inherited loader.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    public class LexmarkXM3150 : LexmarkStatistics
    {
        public LexmarkXM3150(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }



        public override string GetFirmwareVersion()
        {
            string oBase = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string oExt = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";

            string s = string.Empty;
            // Reads thirteen pairs at indexes 1 to 13, each as major, space, minor, with ¬ only
            // between pairs. Without a try/catch, a failing read propagates to the caller.
            int n = 13;

            for (int i = 1; i <= n; i++)
            {
                s = s + SnmpHelper.GetResponse(oBase + i.ToString(), _printerDevice).ToString() +
                    " " + SnmpHelper.GetResponse(oExt + i.ToString(), _printerDevice).ToString();

                if (i != n)
                    s += @"¬";
            }

            return s;
        }

        public override void LoadSuppliesList()
        {
            new LexmarkGetPrivateSupplies(_printerDevice).LoadSuppliesList();

            foreach (Supply s in _printerDevice.SuppliesList)
            {
                // Imaging units become Opc with Black as colorant. Maintenance is checked
                // afterwards, so a description with both words ends as MaintanceKit while keeping
                // the Black colorant.
                if (s.Description.ToLower().Contains("imaging unit"))
                {
                    s.Type = SupplyType.Opc;
                    s.ColorantValue = "Black";
                }

                if (s.Description.ToLower().Contains("maintenance"))
                {
                    s.Type = SupplyType.MaintanceKit;
                }
            }
        }
    }
}
