/*
 * Collects supply and page-counter readings for one printer model over SNMP, building on the
 * shared Okidata statistics logic. The supplies pass lets the base class build the supply list
 * first, then rewrites status and capacity fields in place on the device's list. The counters pass
 * reads vendor-specific OIDs and hands each filled Counter to Statistic.AddCounter. Several
 * counters are derived from values read for an earlier one, so the blocks must keep their current
 * order. The constructor only stores the device, which every later SNMP read targets.
 */
using System;
using System.Net.NetworkInformation;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System.Net.Security;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.Utils;
using JalvaTec.Core.Net.Protocols.SNMP;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.OkidataModels
{
    /// <summary>
    /// Model-specific subclass of OkidataStatistics; both overrides work on the _printerDevice
    /// field set by the constructor.
    /// </summary>
    public class C610 : OkidataStatistics
    {

        #region "Constructors"

        public C610(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Relies on base.LoadSuppliesList to fill _printerDevice.SuppliesList; this override only
        /// adjusts entries that are already present.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The colorant comparison ignores case through ToLower, so both "NoApply" and
                // "noapply" match; ColorantValue must be non-null here or ToLower throws.
                if (supply.Type == SupplyType.TransferUnit && supply.ColorantValue.ToLower() == "noapply")
                {
                    // Status for transfer units and fusers without a colorant is recomputed before
                    // the capacity rule below runs, so it still uses the MaxCapacity the device
                    // reported.
                    supply.StatusRemain = supply.CalcStatusSupply(supply.MaxCapacity, supply.Level, false);
                }

                if (supply.Type == SupplyType.Fuser && supply.ColorantValue.ToLower() == "noapply")
                {
                    supply.StatusRemain = supply.CalcStatusSupply(supply.MaxCapacity, supply.Level, false);
                }

                // Any supply that is not toner and whose Unit is not 7 has its capacity replaced
                // by -2; toner keeps its capacity whatever its unit.
                if (supply.Unit != 7 && supply.Type != SupplyType.Toner)
                {
                    supply.MaxCapacity = -2;
                }
            }
        }

        /// <summary>
        /// Each block builds one Counter, fills Color, Mono and Total from SNMP reads and registers
        /// it. The variables are reused, so which counter a later formula refers to depends on the
        /// order of the blocks.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter counter = new Counter(CounterType.PaperFeeding);
            counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice, 0);
            // Both tray readings are fetched here, but only the TotalSerialFeedImpressions counter
            // further down uses them.
            int magTray = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.6.1", _printerDevice, 0);
            int cassette = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.7.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalPrintedMediaFromPrintableSurfaceToPaperMediaInDBFormat);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.100", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.100", _printerDevice, 0);
            // Total is the sum of the two reads; for example, Mono 1200 and Color 800 give 2000.
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            // The duplex figures use the printed-media counter still held in counter as their
            // base.
            Counter impressaoLocalJob = new Counter(CounterType.DuplexModeImpressionsWithThisSizeOfPaperMediaInDBFormat);
            impressaoLocalJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.100", _printerDevice, 0);
            impressaoLocalJob.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.100", _printerDevice, 0);
            // Example: counter.Color 1000 with the two reads 300 and 200 gives (1000 - 500) * 2 =
            // 1000. The result goes negative when the two reads exceed the base.
            impressaoLocalJob.Color = (counter.Color - impressaoLocalJob.Color) * 2;

            impressaoLocalJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.100", _printerDevice, 0);
            impressaoLocalJob.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.100", _printerDevice, 0);
            impressaoLocalJob.Mono = (counter.Mono - impressaoLocalJob.Mono) * 2;

            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            // Overwriting counter here makes the next block subtract from total impressions rather
            // than from printed media.
            counter = new Counter(CounterType.TotalImpressions);
            counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.3.3", _printerDevice, 0);
            counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.4.3", _printerDevice, 0);
            counter.Total = counter.Mono + counter.Color;
            Statistic.AddCounter(_printerDevice, counter);

            impressaoLocalJob = new Counter(CounterType.TotalLocalImpressions);
            impressaoLocalJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.7.3", _printerDevice, 0);
            impressaoLocalJob.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.8.3", _printerDevice, 0);
            // Same formula as the duplex block, now applied to TotalImpressions: Color 500 with
            // reads 100 and 150 yields (500 - 250) * 2 = 500.
            impressaoLocalJob.Color = (counter.Color - impressaoLocalJob.Color) * 2;

            impressaoLocalJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.9.3", _printerDevice, 0);
            impressaoLocalJob.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.150.1.10.3", _printerDevice, 0);
            impressaoLocalJob.Mono = (counter.Mono - impressaoLocalJob.Mono) * 2;

            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.TotalSerialFeedImpressions);
            // Color carries the MagTray reading and Mono the cassette reading fetched at the
            // start, so Total is their sum.
            impressaoLocalJob.Color = magTray;
            impressaoLocalJob.Mono = cassette;
            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            // From here on, each counter takes two vendor OIDs as Color and Mono, except the last
            // three, which set only Total from a single read.
            impressaoLocalJob = new Counter(CounterType.PaperFeedMagTray);
            impressaoLocalJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.14.1", _printerDevice, 0);
            impressaoLocalJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.16.1", _printerDevice, 0);
            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.PaperFeedCassette);
            impressaoLocalJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.15.1", _printerDevice, 0);
            impressaoLocalJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.17.1", _printerDevice, 0);
            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.PaperFeedStaple);
            impressaoLocalJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.18.1", _printerDevice, 0);
            impressaoLocalJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.20.1", _printerDevice, 0);
            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.PaperFeedPunch);
            impressaoLocalJob.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.19.1", _printerDevice, 0);
            impressaoLocalJob.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.21.1", _printerDevice, 0);
            impressaoLocalJob.Total = impressaoLocalJob.Mono + impressaoLocalJob.Color;
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.PaperFeedTrayT);
            impressaoLocalJob.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.22.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.StackingCapacityProductionImpressions);
            impressaoLocalJob.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.23.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);

            impressaoLocalJob = new Counter(CounterType.TotalMailbox);
            impressaoLocalJob.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.2001.1.1.1.1.11.1.10.170.1.24.1", _printerDevice, 0);
            Statistic.AddCounter(_printerDevice, impressaoLocalJob);
        }
        #endregion

    }
}
