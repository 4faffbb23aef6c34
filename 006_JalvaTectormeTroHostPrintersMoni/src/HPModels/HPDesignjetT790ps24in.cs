/*
 * Describes one plotter model by fixing its capability flags and passing firmware, supply and
 * counter collection to an HPPlotterEngine built for the same PrinterDevice. Color is set to true,
 * while copier, fax, duplex and scan are set to false without querying the device.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV2;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPDesignjetT790ps24in : HPStatistics
    {
        #region Atributos

        /// <summary>
        /// Created once in the constructor from the same device, and used by the three delegating
        /// overrides.
        /// </summary>
        private HPPlotterEngine _plotterEngine;

        #endregion

        public HPDesignjetT790ps24in(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
            _plotterEngine = new HPPlotterEngine(this._printerDevice);
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override String GetFirmwareVersion()
        {
            return _plotterEngine.GetFirmwareVersion();
        }

        /// <summary>
        /// Supplies and counters come entirely from the engine; this class adds no processing of
        /// its own.
        /// </summary>
        public override void LoadSuppliesList()
        {
            _plotterEngine.LoadSuppliesList();
        }

        public override void LoadCountersList()
        { 
             _plotterEngine.LoadCountersList(); 
        }
    }
}
