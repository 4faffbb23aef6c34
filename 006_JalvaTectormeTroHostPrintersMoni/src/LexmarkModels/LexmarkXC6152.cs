/*
 * Reads the firmware as a single SNMP value, returning an empty string on failure. Counters come
 * from the inherited loader plus a LexmarkScan pass. Supplies come from the inherited loader and
 * then get serial numbers and types adjusted.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;

    public class LexmarkXC6152 : LexmarkStatistics
    {
        public LexmarkXC6152(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.1.1.1.0", _printerDevice).ToString();
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            // Serials are assigned by list position: the first supply reads index 1, the second
            // index 2, and so on. The order the inherited loader produces therefore decides which
            // serial each supply gets.
            int i = 1;
            base.LoadSuppliesList();
            
            string OidSerialSupply = ".1.3.6.1.4.1.641.6.4.4.1.1.6.1.";
            foreach(Supply s in _printerDevice.SuppliesList)
            {
                s.SerialNumber = SnmpHelper.GetResponse(OidSerialSupply + i++.ToString(), _printerDevice).ToString();

                if (s.Description.ToLower().Contains("developer"))
                {
                    s.Type = SupplyType.PrintHeads;
                }

                if (s.Description.ToLower().Contains("adf kit"))
                {
                    s.Type = SupplyType.AdfKit;
                }

                // The checks run in order and each can overwrite the type, so a description
                // containing both developer and transfer module ends as TransferKit.
                if(s.Description.ToLower().Contains("transfer module"))
                {
                    s.Type = SupplyType.TransferKit;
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
