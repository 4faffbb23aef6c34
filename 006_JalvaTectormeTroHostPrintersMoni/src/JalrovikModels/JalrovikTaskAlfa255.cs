/*
 * Reads page counters for one printer model over SNMP and passes each, as a Counter, to
 * Statistic.AddCounter together with the device in the inherited _printerDevice field. The print
 * counters and every media size counter copy Total into Mono. The copy counters carry only Total.
 * The line counter and the envelope counter each add two queries into Total. LoadSuppliesList
 * fills missing part numbers after the base class loads supplies.
 */
using System;
using System.Linq;

using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Has no access modifier, so the class is internal and visible only within its own assembly.
    /// </summary>
    class JalrovikTaskAlfa255 : JalrovikStatistics
    {
        /// <summary>
        /// Stores the device that every later query and AddCounter call in this class reads from
        /// the inherited field.
        /// </summary>
        public JalrovikTaskAlfa255(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;
        }

        /// <summary>
        /// Creates a new Counter per CounterType and adds them in the order written. Here the A3
        /// print counter is added before the combined print and copy counter.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.ctTotalImpressoesPaginas);
            // The overall counter gets Total only; its Mono stays at the constructed value.
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //********************************************************
            // Tipo de Impressão / Cópia
            //********************************************************
            counter = new Counter(CounterType.ctImpressoesP_BA3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
            // Each print counter mirrors Total into Mono, so Mono equals Total whatever the device
            // returns. For example, 870 gives Mono 870.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctImpressoesCopiasP_B);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctImpressoesP_BOutros);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            // The copy counters fill only Total, so their Mono is left as constructed.
            counter = new Counter(CounterType.ctCopiasP_B);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctCopiasP_BOutros);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctIightLinesP_BAPA3);
            // The line counter adds two queries into Total. For example, 12 plus 300 gives Total
            // 312, and Mono is not set.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", this._printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //********************************************************
            // Tamanho mídias
            //********************************************************
            counter = new Counter(CounterType.ctSupplyA4);
            // Every media size counter reads one query for Total and copies it into Mono. The
            // final arc, from 1 to 10, selects the size.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyB5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyPhoto);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyPapers);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyLetter);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyLegal);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyStatement);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyA5);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyA3);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyTabloid);
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", this._printerDevice);
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.ctSupplyEnvelopes);
            // Envelopes add indexes 11 and 12 into Total before the copy into Mono. For example,
            // 20 plus 4 gives Total and Mono of 24.
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", this._printerDevice);
            counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", this._printerDevice);
            // The copy into Mono must come after both additions. Otherwise Mono would miss the
            // second query.
            counter.Mono = counter.Total;
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Lets the base class load the supplies, then updates the part numbers of matching entries
        /// in _printerDevice.SuppliesList in place.
        /// </summary>
        public override void LoadSuppliesList()
        {
            // Must run first, because the loop below only sees the list the base call leaves
            // behind.
            base.LoadSuppliesList();
            
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The test ignores case because the description is lowered before matching. A
                // PartNumber that already holds text is left alone. For example, "TK-1150" with an
                // empty PartNumber gets PartNumber "TK-1150", with the description's own casing.
                if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                {
                    supply.PartNumber = supply.Description;
                }
            }
        }
    }
}
