/*
 * Collects statistics for a model whose capabilities are fixed in code rather than queried: every
 * capability method sets its flag to true without contacting the device. Firmware comes from a
 * single SNMP read. Counters are first loaded through the CanonLBPNewEngine logic on the same
 * device, and then an extra total counter built from four SNMP reads is added.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Controllers.Snmp.Services;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    public class CanonG6000: CanonStatistics
    {
        public CanonG6000(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Any exception during the read or the string conversion is swallowed and yields an empty
        /// string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override void LoadCountersList()
        {
            new CanonLBPNewEngine(_printerDevice).LoadCountersList();
            Counter counter = new Counter(CounterType.INV_PRINTER_TOTAL);
            // Mono and Color each sum two SNMP integer reads, and Total is their sum; for reads of
            // 100 and 20 mono and 30 and 5 color, the counter holds Mono 120, Color 35, Total 155.
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.8", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.9", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.12", _printerDevice) + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.13", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }
    }
}
