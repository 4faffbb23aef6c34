/*
 * Supplies a model handler that reads the serial number with a single SNMP get on a fixed OID
 * against the stored device. The same query backs both the GetSerialNumber override and the
 * explicit IHPSerialBehavior method. Counter and supply loading are passed to HPStatistics
 * unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Enums;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class BusinessInkjet2300 : HPStatistics, IHPSerialBehavior
    {
        public BusinessInkjet2300(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        public override string GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.4.3.1.25.0", _printerDevice).ToString();         
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();           
        }

        #region IHPSerialBehavior

        /// <summary>
        /// The interface path repeats the override's query; any change to the OID has to be made in
        /// both places.
        /// </summary>
        string IHPSerialBehavior.GetSerialNumber()
        {
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.4.3.1.25.0", _printerDevice).ToString();
        }

        #endregion
    }
}
