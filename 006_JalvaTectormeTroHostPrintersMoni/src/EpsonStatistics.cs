/*
 * Chooses the reader class for an Epson device and defines the counters the Epson models share.
 * GetEpsonInstance first loads the model name, then normalizes it and matches it against a fixed
 * list of names, each mapped to one model class. Any unmatched name falls back to
 * EpsonDefaultModel. LoadCountersList reads impressions and scans over SNMP from the device held
 * in _printerDevice, so that field must be set before it runs.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.EpsonModels;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers
{
    /// <summary>
    /// Base for Epson devices; the factory picks the model class from the model name. Counters,
    /// supplies and capabilities use the standard Printer MIB reading unless a model overrides
    /// them.
    /// </summary>
    public abstract class EpsonStatistics : Statistic
    {
        internal static EpsonStatistics GetEpsonInstance(PrinterDevice printerDevice)
        {
            // This must come before the switch, which reads printerDevice.Model. The device is
            // passed by ref, so the lines below use whatever device object this call leaves in
            // place.
            LoadModelName(ref printerDevice);

            // Epson writes the same model as "WF-C5790" or "WF C5790", so hyphens and spaces are
            // dropped before matching.
            string model = printerDevice.Model.ToLower().Replace("-", string.Empty).Replace(" ", string.Empty);

            // Matching is on the whole normalized string. For example, "WF-C5790" becomes
            // "wfc5790" and picks EpsonWFC5790, but "WF-C5790 Series" becomes "wfc5790series" and
            // falls to the default case.
            switch (model)
            {
                // Both spellings of this model lead to the same class.
                case "aculaserc3900":
                case "alc3900": return new EpsonAcuLaserC3900(printerDevice);
                case "l565": return new EpsonL565Series(printerDevice);
                case "wfc579r": return new EpsonWF579R(printerDevice);
                case "alc4200": return new EpsonALC4200(printerDevice);
                case "alm200dn": return new EpsonALM200DN(printerDevice);
                case "alm300": return new EpsonALM300(printerDevice);
                case "alm400": return new EpsonALM400(printerDevice);
                case "alm4000": return new EpsonALM4000(printerDevice);
                case "alm500": return new EpsonALM500(printerDevice);
                case "et4750": return new EpsonET4750(printerDevice);
                case "etm3180": return new EpsonETM3180(printerDevice);
                case "epln3000": return new EpsonEplN3000(printerDevice);
                case "l14150": return new EpsonL14150(printerDevice);
                case "l1455": return new EpsonL1455(printerDevice);
                case "l15150": return new EpsonL15150(printerDevice);
                case "l15160": return new EpsonL15160(printerDevice);
                case "l3150": return new EpsonL3150(printerDevice);
                case "l365": return new EpsonL365(printerDevice);
                case "l375": return new EpsonL375(printerDevice);
                case "l395": return new EpsonL395(printerDevice);
                case "l4160": return new EpsonL4160(printerDevice);
                case "l555": return new EpsonL555(printerDevice);
                case "l575": return new EpsonL575(printerDevice);
                case "l605": return new EpsonL605(printerDevice);
                case "l6160": return new EpsonL6160(printerDevice);
                case "l6170": return new EpsonL6170(printerDevice);
                case "l6191": return new EpsonL6191(printerDevice);
                case "l655": return new EpsonL655(printerDevice);
                case "m100": return new EpsonM100(printerDevice);
                case "m1180": return new EpsonM1180(printerDevice);
                case "m3180": return new EpsonM3180(printerDevice);
                case "scs40600": return new EpsonSCS40600(printerDevice);
                case "sct5100": return new EpsonSCT5100(printerDevice);
                case "tmt20x": return new EpsonTMT20X(printerDevice);
                case "wf5190": return new EpsonWF5190(printerDevice);
                case "wf6090": return new EpsonWF6090(printerDevice);
                case "wf6590": return new EpsonWF6590(printerDevice);
                case "wfc17590": return new EpsonWFC17590(printerDevice);
                case "wfc20590": return new EpsonWFC20590(printerDevice);
                case "wfc20600": return new EpsonWFC20600(printerDevice);
                case "wfc21000": return new EpsonWFC21000(printerDevice);
                case "wfc5290": return new EpsonWFC5290(printerDevice);
                case "wfc5790": return new EpsonWFC5790(printerDevice);
                case "wfc869r": return new EpsonWFC869R(printerDevice);
                case "wfc878r": return new EpsonWFC878R(printerDevice);
                case "wfc879r": return new EpsonWFC879R(printerDevice);
                case "wfm5298": return new EpsonWFM5298(printerDevice);
                case "wfm5799": return new EpsonWFM5799(printerDevice);
                case "wfr5190": return new EpsonWFR5190(printerDevice);
                case "wfr5690": return new EpsonWFR5690(printerDevice);
                case "wfr8590": return new EpsonWFR8590(printerDevice);
                case "wp4092": return new EpsonWP4092(printerDevice);
                // Every name not listed here is read by the default model, not rejected.
                default: return new EpsonDefaultModel(printerDevice);
            }
        }

        /// <summary>
        /// Epson counters the models build on: the impressions (Printer MIB total, split with the
        /// Epson mono and colour page counts) and the scanned pages. The models rename, split or
        /// drop them as they need.
        /// </summary>
        public override void LoadCountersList()
        {
            // Total, Mono and Color come from three separate SNMP reads. Total is not computed
            // from the other two, so the three values need not add up.
            Counter impressions = new Counter(CounterType.ImpCounter);
            impressions.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            impressions.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.3.1.1", _printerDevice);
            impressions.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.27.1.1.4.1.1", _printerDevice);
            // AddCounter is given both the device and the counter, and the counter is stored in
            // the device's counter list.
            AddCounter(_printerDevice, impressions);

            // Scans are kept in their own counter with only Total set, so scanned pages are not
            // mixed into the impression split.
            Counter scans = new Counter(CounterType.ScanQtde);
            scans.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1248.1.2.2.6.1.1.4.1.8", _printerDevice);
            AddCounter(_printerDevice, scans);
        }

        /// <summary>
        /// This constructor takes no device and leaves _printerDevice unassigned. A derived model
        /// must set that field itself before LoadCountersList runs, because every read there uses
        /// it.
        /// </summary>
        protected EpsonStatistics()
        {
        }
    }
}
