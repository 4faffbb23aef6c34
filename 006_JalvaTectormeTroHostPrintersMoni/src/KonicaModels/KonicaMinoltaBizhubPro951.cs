/*
 * Describes one Konica production model that takes its counters from the default engine unchanged
 * and adds one extra supply entry to the base supplies.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinoltaBizhubPro951 : KonicaStatistics
    {
        public KonicaMinoltaBizhubPro951(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            var s = new Supply(SupplyType.Other);
            s.Description = SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.6", _printerDevice).ToString();
            s.MaxCapacity = (int)Utils.Counter.NoApply;
            // The entry's description is read from the device, but both level fields are set to
            // the Undefined marker and capacity to NoApply instead of being queried.
            s.StatusRemain = s.Level = (int)Utils.Counter.Undefined;
            s.ColorantValue = "NoApply";
            Statistic.AddSupply(_printerDevice, s);
        }

        public override void LoadCountersList()
        {
            var kDef = new KonicaDefaultEngine(_printerDevice);
            kDef.LoadCountersList();
        }
    }
}
