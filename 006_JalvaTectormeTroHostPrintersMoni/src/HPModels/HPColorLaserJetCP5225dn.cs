/*
 * Supplies capability flags, firmware text and three page counters for one HP colour laser printer
 * model. Flags are fixed, supplies come entirely from the base class, and counters are single SNMP
 * reads added to the device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetCP5225dn : HPStatistics
    {
        public HPColorLaserJetCP5225dn(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override String GetFirmwareVersion()
        {
            // The decoded firmware text loses its first two characters and throws if it is shorter
            // than two.
            var firmware = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice)).Remove(0, 2);
            var descriptionParts = SnmpHelper.GetResponse(".1.3.6.1.2.1.1.1.0", _printerDevice).ToString().Split(new char[] { ',' });
            // Appends the fourth comma-separated field of the system description after "¬". A
            // description with fewer than four fields throws IndexOutOfRangeException.
            firmware = firmware + "¬" + descriptionParts[3];
            return firmware;
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

        /// <summary>
        /// Each counter is added as it is read. General uses the inherited OIDGeneral path, and
        /// only the engine counter fills Mono and Color.
        /// </summary>
        public override void LoadCountersList()
        {
            var general = new Counter(CounterType.General);
            general.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, general);

            var engineTotal = new Counter(CounterType.TotalEngineColorMono);
            engineTotal.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0", _printerDevice);
            engineTotal.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0", _printerDevice);
            engineTotal.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, engineTotal);

            var duplex = new Counter(CounterType.DuplexPages);
            duplex.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, duplex);
        }
    }
}
