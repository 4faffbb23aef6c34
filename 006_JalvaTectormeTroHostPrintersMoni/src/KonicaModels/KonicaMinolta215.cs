/*
 * Handles one Konica model. Counter loading is delegated to a KonicaDefaultEngine on the same
 * device, every supply is marked Black, and the firmware string is built from three SNMP readings.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.OID.Helpers;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.KonicaModels
{
    internal class KonicaMinolta215 : KonicaStatistics
    {
        public KonicaMinolta215(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            KonicaDefaultEngine engineKonica = new KonicaDefaultEngine(_printerDevice);
            engineKonica.LoadCountersList();

        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Runs after the base load, so every supply in the list is relabelled Black, whatever
            // colorant it reported.
            foreach (Supply devicesSupply in _printerDevice.SuppliesList)
            {
                devicesSupply.ColorantValue = "Black";
            }
        }

        public override string GetFirmwareVersion()
        {
            // The three replies are joined with '¬' in fixed order, such as A¬B¬C.
            return SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.1", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.2", _printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(@".1.3.6.1.4.1.18334.1.1.1.5.5.1.1.3.3", _printerDevice).ToString();
        }
    }
}
