/*
 * Sets this model as duplex, re-reads supply serials and retypes supplies by description after the
 * base supply load, and adds LexmarkScan's counters after the base counters.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    public class LexmarkMX722adhe : LexmarkStatistics
    {
        #region constructors
        public LexmarkMX722adhe(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }        
        #endregion

        #region methods
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // Serials are paired by position. The nth supply in the list gets the serial of row n,
            // starting at 1, so the list order must match the row indices.
            int index = 1;
            foreach (var item in _printerDevice.SuppliesList)
            {
                item.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1." + index++, _printerDevice).ToString();

                if (item.Description.ToLower().Contains("imaging unit"))
                {
                    item.Type = SupplyType.Other;
                }

                if (item.Description.ToLower().Contains("adf"))
                {
                    item.Type = SupplyType.Roll;
                }

                // Checked last, so a description containing both "adf" and "maintenance" ends as
                // FixingAssembly.
                if (item.Description.ToLower().Contains("maintenance"))
                {
                    item.Type = SupplyType.FixingAssembly;
                }
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
            // Runs after the base counters, so the scan counters are added on top of them.
            new LexmarkScan(_printerDevice).LoadCountersList();
        }
        #endregion
    }
}
