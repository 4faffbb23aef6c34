/*
 * Reuses two other model classes on the same device and then adjusts what they produce. Counters
 * come from Z013 with the paper-feeding Mono value cleared, and supplies come from Es6150 with
 * every drum relabelled as a fuser. Both delegates get the same PrinterDevice, so their results
 * land in the lists this class then walks.
 */
using System;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Utils;
using System.Net.NetworkInformation;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class b730n : OkidataStatistics
    {
        #region Constructors

        public b730n(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Methods

        public override void LoadCountersList()
        {
            Z013 z013 = new Z013(_printerDevice);
            z013.LoadCountersList();

            // Only Mono is reset to 0 on PaperFeeding counters; all other fields stay as Z013 set
            // them.
            foreach (Counter item in PrinterDevice.CountersList)
            {
                if (item.Type == CounterType.PaperFeeding)
                {
                    item.Mono = 0;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            Es6150 es6150 = new Es6150(_printerDevice);
            es6150.LoadSuppliesList();

            foreach (Supply item in _printerDevice.SuppliesList)
            {
                if (item.Type == SupplyType.Drum)
                {
                    item.Type = SupplyType.Fuser;
                }
            }
        }

        #endregion
    }
}
