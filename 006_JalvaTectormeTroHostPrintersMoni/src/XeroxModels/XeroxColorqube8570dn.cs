/*
 * Collects counters for a printer model by reading fixed OIDs directly instead of using the base
 * counter loading, and leaves supply loading to the base class. LoadCountersList registers a
 * general, a mono/colour and a scan counter through Statistic.AddCounter, then calls
 * GetColorLevelListCounters for the per-colour level counters.
 */
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.StatusMessages;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxColorqube8570dn : XeroxStatistics, IColorLevelBehavior
    {

        public XeroxColorqube8570dn(PrinterDevice pd)
        {
            this._printerDevice = pd;
        }

        /// <summary>
        /// Does not call base.LoadCountersList; every counter here comes from its own OID, and the
        /// general total uses the inherited OIDGeneral.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter lexCounter = new Counter(CounterType.General);
            lexCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);

            lexCounter = new Counter(CounterType.MonoColor);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.1", this._printerDevice);
            lexCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.34", this._printerDevice);
            lexCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.33", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);

            lexCounter = new Counter(CounterType.Scan);
            lexCounter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.9", this._printerDevice);
            lexCounter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.31", this._printerDevice);

            // The scan Total is derived, not read: Mono 120 and Color 30 give 150.
            lexCounter.Total = lexCounter.Mono + lexCounter.Color;
            Statistic.AddCounter(this._printerDevice, lexCounter);

            this.PrinterDevice.CountersList.AddRange(this.GetColorLevelListCounters());
        }

        /// <summary>
        /// Reads five colour-level totals from fixed OIDs and registers each one with
        /// Statistic.AddCounter as soon as it is read.
        /// </summary>
        public List<Counter> GetColorLevelListCounters()
        {
            List<Counter> lexListCounter = new List<Counter>();
            Counter lexCounter = new Counter();

            lexCounter = new Counter(CounterType.ColorLevel_Black);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.90", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);
            lexCounter = new Counter(CounterType.ColorLevel_Yellow);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.91", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);
            lexCounter = new Counter(CounterType.ColorLevel_Magenta);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.92", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);
            lexCounter = new Counter(CounterType.ColorLevel_Cyan);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.80", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);
            lexCounter = new Counter(CounterType.ColorLevel_OtherColor);
            lexCounter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.81", this._printerDevice);
            Statistic.AddCounter(this._printerDevice, lexCounter);

            return lexListCounter;
        }

        /// <summary>
        /// Supply loading is the inherited one, unchanged.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
        }

    }
}
