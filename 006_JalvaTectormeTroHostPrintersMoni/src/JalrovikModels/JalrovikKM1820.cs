/*
 * Reads the page counters of one device model over SNMP and registers each one as a Counter
 * through Statistic.AddCounter, while supplies come from the base class. The constructor stores
 * the device and builds a tracer, and LoadCountersList then runs one SNMP read per value against
 * that stored device. It works through a fixed sequence and hands each finished counter on before
 * building the next. Most counters take their total from a single OID, and TotalScan adds two
 * readings. The segment counters fill Total, Mono and Color from three parallel OID columns (.6,
 * .7 and .8) that share the same final index.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Differs from JalrovikStatistics in the OIDs its counter list queries. It relies on the
    /// inherited _printerDevice, OIDGeneral and base supply loading.
    /// </summary>
    public class JalrovikKM1820 : JalrovikStatistics
    {
        /// <summary>
        /// Static, so every instance of this class shares one tracer. Each constructor call
        /// replaces it with a tracer labelled for its own device address.
        /// </summary>
        static TraceHelper _trace;
        /// <summary>
        /// The device must be set here before either Load method runs, because every SNMP read and
        /// AddCounter call uses _printerDevice.
        /// </summary>
        public JalrovikKM1820(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
        }

        /// <summary>
        /// Each block creates a fresh Counter, so no values carry over between counter types. A
        /// block that sets only Total leaves Mono and Color at whatever Counter starts them with.
        /// </summary>
        public override void LoadCountersList()
        {
            // The overall count comes from the inherited OIDGeneral, and Mono is copied from it.
            // For example, a reading of 5000 gives Total 5000 and Mono 5000.
            Counter c = new Counter(CounterType.Total);
            c.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalPrint);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2",_printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.TotalCopy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1",_printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Fax);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4",_printerDevice);
            c.Mono = c.Total;
            Statistic.AddCounter(_printerDevice, c);

            // FaxPrint and FaxSent set only Total; unlike the blocks above, they make no Mono
            // copy.
            c = new Counter(CounterType.FaxPrint);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxSent);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, c);

            // TotalScan: Scan to HD and Other
            c = new Counter(CounterType.TotalScan);
            // This counter handles all Scans to HD
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4",_printerDevice);
            // Add Scan to Other
            c.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
            // TotalScan is registered as the sum of both readings with no Mono or Color split. For
            // example, 800 scans to HD plus 150 to other gives Total 950.
            Statistic.AddCounter(_printerDevice, c);

            // The label is joined to the combined TotalScan value with no separator, so the sum
            // 950 from above is written as "ScanToOther950".
            _trace.Write("ScanToOther" + c.Total.ToString());

            #region Counters Per Segment Together

            // PageCount
            c = new Counter(CounterType.PrintColor);
            // In this segment table the last OID component picks the segment (1 to 9 here), and
            // the component before it picks the value: .6 for Total, .7 for Mono, .8 for Color.
            // Mono finishes as the .7 reading, so Total is read directly and not computed as Mono
            // plus Color.
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Copy);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Print);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.FaxBW);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);       
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Report);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);           
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.Download);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanToEmail);       // Scan To E-Mail;SendMail
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            c = new Counter(CounterType.ScanToFTPSMB);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);

            // Index 9 is the last slot this model reads. The three OIDs in a block must share
            // their final index, or Total, Mono and Color would describe different segments.
            c = new Counter(CounterType.ScanBoxBW);
            c.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);            
            c.Mono = c.Total;
            c.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);            
            c.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);            
            Statistic.AddCounter(_printerDevice, c);
            #endregion
        }

        /// <summary>
        /// Adds no supply handling of its own, so the supply list is whatever the base class loads
        /// for _printerDevice.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
       }
    }
}
