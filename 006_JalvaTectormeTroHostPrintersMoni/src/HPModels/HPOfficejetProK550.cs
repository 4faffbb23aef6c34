/*
 * Reports a mono total from SNMP and per-paper-size counts scraped from the device's usage page,
 * while supplies are left to the base class. Each size counter is added only when the HTML helper
 * finds a value next to its label.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Common;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPOfficejetProK550 : HPStatistics
    {
        public HPOfficejetProK550(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Pairs a label searched for on the usage page with the counter type that receives the
        /// number found next to it.
        /// </summary>
        public class ReferenceCounterPage
        {
            public string Reference { get; set; }
            public CounterType Type { get; set; }

            public ReferenceCounterPage() { }

            public ReferenceCounterPage(string reference, CounterType type)
            {
                this.Reference = reference;
                this.Type = type;
            }
        }

        #region Counters
        public override void LoadCountersList()
        {
            // The SNMP total is also stored as Mono. This counter is added before the page is
            // fetched, so it remains even when the download fails.
            Counter counter = new Counter(CounterType.Total);
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, _printerDevice);
            counter.Mono = counter.Total;

            Statistic.AddCounter(_printerDevice, counter);

            HtmlHelper htmlHelper = new HtmlHelper();
            if (htmlHelper.Download("http://" + _printerDevice.IpAddressResolved + @"/usage.htm", true))
            {
                foreach (ReferenceCounterPage refCounter in new ReferenceCounterPage[] {
                    new ReferenceCounterPage("a4", CounterType.PrintedSimplexA4),
                    new ReferenceCounterPage("letter", CounterType.PrintedSimplexLetter),
                    new ReferenceCounterPage("legal", CounterType.PrintedSimplexLega),
                    new ReferenceCounterPage("othersizes", CounterType.NotPrintedSimplexCarta)
                })
                {
                    // Labels are tried in array order, and a label without a value is skipped
                    // while the rest still run. Each value found is used as both Total and Mono.
                    if (htmlHelper.GetValueAtRigthOf(refCounter.Reference))
                    {
                        counter = new Counter(refCounter.Type);
                        counter.Total = htmlHelper.ValueBuffer;
                        counter.Mono = htmlHelper.ValueBuffer;

                        Statistic.AddCounter(_printerDevice, counter);
                    }
                }
            }
        }

        #endregion

        #region Supplies
        public override void LoadSuppliesList()
        {
            // This model has no supply handling of its own; the base behavior is used as is.
            base.LoadSuppliesList();
        }

        #endregion
    }
}
