/*
 * Describes one printer model: fixed capability flags, a firmware string read over SNMP, and a
 * counter list built from a shared engine plus one extra summed counter. Each method works on the
 * PrinterDevice stored by the constructor.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Counters;

    internal class CanonG7000 : CanonStatistics
    {
        public CanonG7000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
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
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Any exception from the SNMP query or its ToString is swallowed, and the firmware is
            // reported as an empty string.
            try
            {
                return SnmpHelper.GetResponse(".1.3.6.1.4.1.1602.1.1.1.4.0", _printerDevice).ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadCountersList()
        {
            new CanonLBPNewEngine(_printerDevice).LoadCountersList();

            // This counter is added after the engine's counters. Example: OIDs ending 3.8 and 3.9
            // returning 100 and 20 give Mono 120, and 3.12 and 3.13 returning 30 and 5 give Color
            // 35, so Total is 155.
            Counter counter = new Counter(CounterType.MonoAndColorPrintsConforme2012);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.8", _printerDevice)
                            + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.9", _printerDevice);

            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.12", _printerDevice)
                            + SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1602.1.11.2.1.1.3.13", _printerDevice);

            counter.Total = counter.Mono + counter.Color;

            Statistic.AddCounter(_printerDevice, counter);
        }
    }
}
