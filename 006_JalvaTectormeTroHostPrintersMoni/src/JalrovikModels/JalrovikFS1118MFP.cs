/*
 * Reads one device's usage counters over SNMP and records each one in Statistic through
 * AddCounter, then fills in missing supply part numbers. The constructor must run first, because
 * both load methods work on the _printerDevice it stores and LoadCountersList writes to the _trace
 * it creates. Each counter follows the same steps: create a Counter of a fixed CounterType, set
 * Total from SnmpHelper.GetResponseInt32, usually copy Total into Mono, then add it.
 * LoadSuppliesList runs the base supply load before adjusting part numbers.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Tracer;
using System;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Statistics for a mono-only model: Mono is never read from a separate source here, so every
    /// Mono value set in this class is a copy of Total.
    /// </summary>
    public class JalrovikFS1118MFP: JalrovikStatistics
    {
        /// <summary>
        /// Static, so every instance of this class shares one TraceHelper, and each constructor
        /// call replaces it; LoadCountersList writes to whichever device's trace was created last.
        /// </summary>
        private static TraceHelper _trace;

        #region Construtor

            /// <summary>
            /// Stores the device that every later SNMP read and AddCounter call targets, and opens
            /// a trace in the "Monitoration" category under the device's AddressName.
            /// </summary>
            public JalrovikFS1118MFP(PrinterDevice printerDevice)
            {
                _printerDevice = printerDevice;
                _trace = new TraceHelper("Monitoration", printerDevice.AddressName);
            }

        #endregion

        #region Métodos

            #region Public

                /// <summary>
                /// Builds thirteen counters in a fixed order, each from one SNMP read, except the
                /// fax-transmit counter, which sums two reads. Each counter is added as soon as it
                /// is filled, so counters added before a failing read are already recorded.
                /// </summary>
                public override void LoadCountersList()
                {
                    // Total
                    _trace.Write("counter FS1118" + PrinterDevice.Model);
                    Counter counter = new Counter(CounterType.EquipmentTotalImpression);
                    // OIDGeneral is inherited, not declared here, so the source of the overall
                    // total is set by the base class.
                    counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Impressao copia e fax
                    counter = new Counter(CounterType.EquipmentPrintCopyImpression);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Impressao
                    counter = new Counter(CounterType.EquipmentPrintImpression);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Fax
                    counter = new Counter(CounterType.EquipmentOnlyFaxPrintImpression);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentFaxReceiveMemoryPrint
                    counter = new Counter(CounterType.EquipmentFaxReceiveMemoryPrintImpression);
                    // Unlike the counters above, the memory-print and calibration fax counters set
                    // only Total, and Mono is left as the new Counter holds it.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentFaxCalibrationPrint
                    counter = new Counter(CounterType.EquipmentFaxCalibrationPrintImpression);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.3", _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentFaxTransmitPrint
                    counter = new Counter(CounterType.EquipmentFaxTransmitPrintImpression);
                    // Two OIDs in the same table are summed; for example, readings of 120 and 30
                    // give a Total of 150.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.4", _printerDevice);
                    counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);
                    Statistic.AddCounter(_printerDevice, counter);
                    
                    // Folhas impressas impressora
                    counter = new Counter(CounterType.PrintedPageAmount);
                    // The sheet counters that follow read indexes 1 to 7 of one table, then index
                    // 9; index 8 is not read.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // FolhasDuplex
                    counter = new Counter(CounterType.PrintedSideMonoPagesAmount);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Folhas Copia
                    counter = new Counter(CounterType.ReprintPage);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Folhas DuplexCopia
                    counter = new Counter(CounterType.ReprintMonoImage);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Folhas Fax
                    counter = new Counter(CounterType.FaxPage);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Folhas DuplexFax
                    counter = new Counter(CounterType.FaxMonoImage);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Folhas Receive Print
                    counter = new Counter(CounterType.ReceivePrintPage);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);

                    // Folhas Rec Print
                    counter = new Counter(CounterType.ReceivePrintMonoImage);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                    counter.Mono = counter.Total;
                    Statistic.AddCounter(_printerDevice, counter);
                }

                /// <summary>
                /// Relies on base.LoadSuppliesList to fill _printerDevice.SuppliesList first, and
                /// then only patches entries in that list.
                /// </summary>
                public override void LoadSuppliesList()
                {
                    base.LoadSuppliesList();
                    foreach (var supply in _printerDevice.SuppliesList)
                    {
                        // The match is case-insensitive because of ToLower, and part numbers that
                        // are already set are kept. For example, a description "Toner TK-X" with
                        // an empty PartNumber gets PartNumber "Toner TK-X".
                        if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                            supply.PartNumber = supply.Description;
                    }
                }

            #endregion
        #endregion
    }
}
