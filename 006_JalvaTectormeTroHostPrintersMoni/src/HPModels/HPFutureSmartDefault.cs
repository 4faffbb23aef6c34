using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Default reader for HP FutureSmart (enterprise) devices. The HP counters are followed by the
    /// engine cycles (mono and colour engine pages) and the duplex count of the HP private MIB.
    /// Supplies come from the HP base.
    /// </summary>
    public class HPFutureSmartDefault : HPStatistics
    {
        private const string OIDEnginePages = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.5.0";
        private const string OIDEngineMonoPages = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.6.0";
        private const string OIDEngineColorPages = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.7.0";
        private const string OIDDuplexPages = ".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.2.22.0";

        public HPFutureSmartDefault(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Engine cycles: when the device gives no engine total, mono plus colour is used.
            Counter engine = new Counter(CounterType.EngineCylces);
            engine.Mono = SnmpHelper.GetResponseInt32(OIDEngineMonoPages, _printerDevice);
            engine.Color = SnmpHelper.GetResponseInt32(OIDEngineColorPages, _printerDevice);
            engine.Total = SnmpHelper.GetResponseInt32(OIDEnginePages, _printerDevice);
            if (engine.Total <= 0)
                engine.Total = engine.Mono + engine.Color;
            AddCounter(_printerDevice, engine);

            Counter duplex = new Counter(CounterType.DuplexCounter);
            duplex.Total = SnmpHelper.GetResponseInt32(OIDDuplexPages, _printerDevice);
            AddCounter(_printerDevice, duplex);
        }
    }
}
