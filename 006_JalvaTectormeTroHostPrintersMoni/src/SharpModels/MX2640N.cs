/*
 * Reads the MX 2640N counters over SNMP and registers six categories on the device in a fixed
 * order. Prints, copies and other output take Total from a dedicated OID alongside separate Mono
 * and Color reads, so the three are stored as the device reports them. Scans instead derive Total
 * from their parts, and faxes carry only a Total.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de tratamento dos dados do Sharp MX 2640N
    /// </summary>
    internal class MX2640N : SharpStatistics
    {
        public MX2640N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }
        #region "Counters"
        public override void LoadCountersList()
        {
            // One variable is reused, but each block assigns a new Counter before filling it, so
            // no values carry over between categories.
            Counters.Counter counter;
            #region "Total Impressões"

            counter = new Counters.Counter(Counters.CounterType.TotalImpressoes);
            // The grand total uses the inherited OIDGeneral and has no mono or colour split.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.Impressoes);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.Copias);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            // Copy colour accumulates three OIDs with +=. Reads of 120, 8 and 3 leave Color at
            // 131, independent of the Total read earlier.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.Varreduras);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.5.5.63", _printerDevice);
            // The scan total is derived: Mono 500 and Color 60 give 560.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.OutrasImpressoes);
            // Other output reads Total from its own OID, so it need not equal Mono plus Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.10.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.Faxes);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
        }
        #endregion
    }
}
