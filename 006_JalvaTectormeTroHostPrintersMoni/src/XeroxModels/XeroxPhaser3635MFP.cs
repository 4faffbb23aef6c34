/*
 * Reads a fixed set of page counters for one device over SNMP and tidies the supply descriptions
 * that the base class loads. Each counter is created, filled from one OID (or, for Scanner, from
 * the sum of three) and handed to Statistic.AddCounter before the next one is built, so the single
 * counter variable can be reused. The supply pass runs only after base.LoadSuppliesList has filled
 * _printerDevice.SuppliesList.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxPhaser3635MFP : XeroxStatistics
    {
        /// <summary>
        /// Both Load methods read every value through _printerDevice, and this constructor is what
        /// sets it.
        /// </summary>
        public XeroxPhaser3635MFP(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadCountersList()
        {
            #region EngineCycles
            Counter counter = new Counter(CounterType.EngineCycles);
            // The chained assignment stores the one reading in both Mono and Total, so Color keeps
            // whatever value a new Counter starts with.
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Print
            counter = new Counter(CounterType.Print);
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.7", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Copier
            counter = new Counter(CounterType.Copier);
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.4.20.3", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region FreeCopy
            counter = new Counter(CounterType.FreeCopy);
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.8.20.23", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Fax
            counter = new Counter(CounterType.Fax);
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Total
            counter = new Counter(CounterType.Total);
            counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.1.20.39", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);
            #endregion

            #region Scanner
            counter = new Counter(CounterType.Scanner);
            // The three readings are added onto a fresh counter, so 40 + 15 + 5 gives Mono 60.
            // Total is then copied from that sum rather than read on its own.
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.14", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.16", _printerDevice);
            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.19", _printerDevice);
            counter.Total = counter.Mono;
            Statistic.AddCounter(_printerDevice, counter);
            #endregion
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // An empty PartNumber is contained in every string, and replacing an empty string
                // throws, so supplies without a part number are skipped.
                if (!string.IsNullOrEmpty(supply.PartNumber) && supply.Description.Contains(supply.PartNumber))
                {
                    // Removing the part number leaves its brackets behind. For example, "Toner
                    // (ABC)" with part number "ABC" becomes "Toner ()", which the next step turns
                    // into "Toner " and then trims to "Toner".
                    supply.Description = supply.Description.Replace(supply.PartNumber, string.Empty);

                    if (supply.Description.Contains("()"))
                    {
                        supply.Description = supply.Description.Replace("()", string.Empty).Trim();
                    }
                }
            }
        }
    }
}
