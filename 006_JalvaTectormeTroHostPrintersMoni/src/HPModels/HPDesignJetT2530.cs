/*
 * Describes one plotter model to the monitoring code. The capability setters hard-code a colour
 * device with no copy, fax, duplex or scan support. Firmware is read over SNMP. Counter and supply
 * loading are handed to an HPPlotterXmlEngine that the constructor builds for the same
 * PrinterDevice.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.AlertsManager;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.PageDescription;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPDesignJetT2530 : HPStatistics
    {
        /// <summary>
        /// The engine is given the same PrinterDevice instance stored in _printerDevice, so both
        /// Load methods below work on this device and only delegate to it.
        /// </summary>
        public HPDesignJetT2530(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _engine = new HPPlotterXmlEngine(_printerDevice);
        }
        HPPlotterXmlEngine _engine;
        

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

        public override string GetFirmwareVersion()
        {
            var fw = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0";
            var sn = ".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0";
            try
            {
                // Each SNMP answer is hex-decoded and has its first two characters removed. The fw
                // value and the sn value are then joined with "¬". A failure in either read,
                // decode or Remove (for example, a decoded value shorter than two characters)
                // returns an empty string.
                return this.hexToString(SnmpHelper.GetResponse(fw, _printerDevice).ToString()).Remove(0, 2) + "¬" +
                        this.hexToString(SnmpHelper.GetResponse(sn, _printerDevice).ToString()).Remove(0, 2);
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            _engine.LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            _engine.LoadSuppliesList();
        }
    }
}
