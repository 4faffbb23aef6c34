/*
 * Reports this model as not color, with copier, duplex, fax and scan set. The firmware string is
 * built from SNMP pairs. Supplies come from LexmarkGetPrivateSupplies and are then retyped.
 * Counters use the inherited loader plus a LexmarkScan pass.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    public class LexmarkXM1145 : LexmarkStatistics
    {
        public override void GetIsColor()
        {
            _printerDevice.IsColor = false;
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

        public LexmarkXM1145(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            string oBase = ".1.3.6.1.4.1.641.6.3.3.1.6.1.";
            string oExt = ".1.3.6.1.4.1.641.6.3.3.1.7.1.";

            string s = string.Empty;
            // Thirteen major/minor pairs are read at indexes 1 to 13. The ¬ separator goes only
            // between pairs, so 13 pairs give 12 separators.
            int n = 13;

            for (int i = 1; i <= n; i++)
            {
                // There is no try/catch here, so a failing read throws to the caller.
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
                // Imaging units become Opc with a fixed Black colorant. A description that also
                // contains maintenance is overwritten to MaintanceKit by the next check but keeps
                // Black.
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

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            new LexmarkScan(_printerDevice).LoadCountersList();
        }
    }
}
