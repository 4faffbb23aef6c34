/*
 * Reports a non-color copier with fax, scan and duplex through fixed flags, reads a single
 * firmware value, and leaves counters to KonicaDefaultEngine. Its own logic is the supply pass,
 * which takes the base list and maps some generic types to more specific ones by type and
 * description.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
   public class KonicaMinoltaBizhub654e : KonicaStatistics
    {
        public KonicaMinoltaBizhub654e(PrinterDevice printerDevice)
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

        public override string GetFirmwareVersion() {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.16", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            new KonicaDefaultEngine(_printerDevice).LoadCountersList();           
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                if (supply.Type == SupplyType.CleanerUnit)
                {
                    // Every CleanerUnit is reported as an ImageDeveloper.
                    supply.Type = SupplyType.ImageDeveloper;
                }

                // The belt check runs first, so a wax entry whose description holds both "belt"
                // and "rol" becomes OPBelt and no longer matches the roller check. "rol" matches
                // inside longer words such as "roller".
                if (supply.Type == SupplyType.CartridgeWax && supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = SupplyType.OPBelt;
                }


                if (supply.Type == SupplyType.CartridgeWax && supply.Description.ToLower().Contains("rol"))
                {
                    supply.Type = SupplyType.Rollers_KitTray26;
                }

            }
        }
    }
}
