/*
 * Lexmark T464 model that hands counter loading to LexmarkT644 on the same device. After the
 * generic supply list is loaded, it overwrites each supply's remaining status with values read
 * through NpapHelper, matched by list position.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    /// <summary>
    /// Lexmark T464
    /// </summary>
    class LexmarkT464 : LexmarkStatistics
    {
        public LexmarkT464(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            LexmarkT644 impressora = new LexmarkT644(_printerDevice);
            impressora.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            NpapHelper npReader = new NpapHelper(_printerDevice.IpAddressResolved);
            List<int> statusRemain = npReader.GetAllSuppliesStatus();

            // Pairs by index, so the status list must hold at least as many entries as
            // SuppliesList, in the same order.
            for (int i = 0; i < _printerDevice.SuppliesList.Count; i++)
                _printerDevice.SuppliesList[i].StatusRemain = statusRemain[i];
        }
    }
}
