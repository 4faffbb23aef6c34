/*
 * Stores the device and forwards both counter and supply loading unchanged to the
 * OkidataStatistics implementations.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
#region SNMP3INCLUDE
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
#endregion


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    public class OkidataDefaultModel : OkidataStatistics
    {

        #region Constructor
        /// <summary>
        /// The constructor only records the device that both inherited load methods work on.
        /// </summary>
        public OkidataDefaultModel(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region Overrides

        #region LoadCountersList
        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }
        #endregion

        #region LoadSuppliesList

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
        #endregion
        #endregion

    }
}
