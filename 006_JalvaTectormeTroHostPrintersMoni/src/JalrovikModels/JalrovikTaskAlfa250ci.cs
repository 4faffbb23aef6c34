/*
 * Reads page counters for one printer model over SNMP and passes each to Statistic.AddCounter with
 * the device stored in the inherited _printerDevice field. The print counters split into Mono and
 * Color, where each Color value is the sum of two queries and Total is set to Mono plus Color. The
 * copy and line counters carry only Total. Each media size counter reads Total, Mono and Color
 * from three separate queries that share a final index. LoadSuppliesList lets the base class fill
 * the supply list, then copies matching descriptions into empty part numbers.
 */
using System;
using System.Linq;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    public class JalrovikTaskAlfa250ci : JalrovikStatistics
    {

        /// <summary>
        /// Keeps the device in the inherited field that every query and AddCounter call in this
        /// class reads.
        /// </summary>
        public JalrovikTaskAlfa250ci(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Builds and adds one Counter per CounterType, in the order written here. A fresh Counter
        /// is created each time, so each counter's Mono, Color and Total are set only by the lines
        /// that follow its creation.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.ctTotalImpressoesPaginas);
            // The overall counter fills only Total; Mono and Color stay as the Counter constructor
            // set them.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //********************************************************
            // Tipo de Impressão / Cópia
            // Estes valores estão com problemas na StandardMIB KMDEVICE-KM-MIB, 
            // então estão sendo obtidos através da Private MIB JALROVIK-KM-NETWORK-MIB mesmo.
            //********************************************************
            counter = new Counter(CounterType.ctImpressoesCopiasP_B);
            // Color is built from two queries and Mono from a third. Total is then derived rather
            // than read from the device. For example, Color 200 plus 50 and Mono 1000 give Total
            // 1250.
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.3", _printerDevice);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.1.1", _printerDevice);
            // Total must be computed after both Mono and Color are final. Moving this line earlier
            // would drop part of the sum.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // Same derivation as the counter above: Mono from one query, Color as the sum of two,
            // and Total as Mono plus Color. Only the read order differs.
            counter = new Counter(CounterType.ctImpressoesP_BA3);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.2.3", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // The third print counter repeats the Mono, Color and Total pattern on its own query
            // paths.
            counter = new Counter(CounterType.ctImpressoesP_BOutros);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.4.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.4.2", _printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.2.1.1.4.3", _printerDevice);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // The copy counters fill only Total, so Mono and Color keep their constructed values.
            counter = new Counter(CounterType.ctCopiasP_B);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctCopiasA3P_B);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // The line counter also carries only Total, from a single query.
            counter = new Counter(CounterType.ctIightLinesP_BAPA3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //********************************************************
            // Tamanho mídias
            //********************************************************
            counter = new Counter(CounterType.ctSupplyA4);
            // For each media size, Total, Mono and Color each come from their own query, and the
            // final arc selects the size. Total is not computed from Mono and Color here, unlike
            // the print counters above. So the three values reach AddCounter exactly as the device
            // reports them.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // This size and the ones after it repeat the same three reads, with the final index
            // running from 2 to 10.
            counter = new Counter(CounterType.ctSupplyB5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyPhoto);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyPapers);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyLetter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyLegal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyStatement);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyA5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyA3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyTabloid);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            // Envelopes add index 11 and index 12 for each of the three values. For example, a
            // Total of 30 plus 6 gives 36, and Mono and Color are summed from their own pair of
            // queries the same way.
            counter = new Counter(CounterType.ctSupplyEnvelopes);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
            counter.Mono = counter.Total;
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", this._printerDevice);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", this._printerDevice);
            // These additions must follow the plain assignments just above. If the order were
            // reversed, the assignment would replace the partial sum.
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", this._printerDevice);
            counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Runs the base supply loading, then edits the resulting SuppliesList entries in place.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Must run before the loop, which works on the list the base call leaves in
            // _printerDevice.
            base.LoadSuppliesList();
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Matches "tk" in any case because the description is lowered first. An existing
                // non-empty PartNumber is kept. For example, "Tk-8305" with a null PartNumber gets
                // PartNumber "Tk-8305".
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }
    }
}
