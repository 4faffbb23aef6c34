/*
 * Reads the MX 2614N page counters over SNMP and registers them on the device one category at a
 * time. A single Counter variable is reused: each block creates a new instance, fills it from
 * integer OID reads and hands it to Statistic.AddCounter before the next block replaces it. Totals
 * here are read from their own OIDs rather than summed from the mono and colour parts.
 */
using JalvaTec.tormeTro.Host.Business;
using Counters = JalvaTec.tormeTro.Host.Business.Counters;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.SharpModels
{
    /// <summary>
    /// Classe de tratamento dos dados do Sharp MX 2614N
    /// </summary>
    internal class MX2614N : SharpStatistics
    {
        public MX2614N(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        #region "Counters"
        public override void LoadCountersList()
        {
            Counters.Counter counter;

            counter = new Counters.Counter(Counters.CounterType.TotalImpressoes);
            // OIDGeneral comes from the inherited Sharp base, so the grand total follows whatever
            // OID that class defines.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            
            counter = new Counters.Counter(Counters.CounterType.Impressoes);
            // Total, Mono and Color are three separate reads, so Total is not forced to equal Mono
            // plus Color.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.63", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.Copias);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.60", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.61", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.63", _printerDevice);
            // The copy colour figure accumulates three OIDs. With reads of 40, 5 and 2 it ends at
            // 47, independent of the Total read above.
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.64", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.4.4.80", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.Faxes);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.1.4.75", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counters.Counter(Counters.CounterType.ArquivamentoDocumentos);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.50", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.51", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2385.1.1.19.2.1.3.8.4.53", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }
        #endregion
    }
}
