/*
 * Reads one device's counters over SNMP, with mono and colour split where the device reports it,
 * and records each through Statistic.AddCounter, then fills in missing supply part numbers. The
 * overall total is split into mono and colour only when the device is colour, with colour taken as
 * the remainder. The page counters come from three parallel OID tables ending .6.1.n (Total),
 * .7.1.n (Mono) and .8.1.n (Color). Which CounterType each index n maps to depends on whether
 * index 11 of the Total table returns an integer. The constructor must run first, because both
 * load methods use the _printerDevice it stores.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.JalrovikModels
{
    /// <summary>
    /// Declared without an access modifier, so it is internal to its assembly, unlike the public
    /// mono-only model class.
    /// </summary>
    class JalrovikFS1128MFP : JalrovikStatistics
    {
        #region Construtor

            /// <summary>
            /// Stores the target device only; unlike the mono-only model, no trace is created, and
            /// nothing in this class writes one.
            /// </summary>
            public JalrovikFS1128MFP(PrinterDevice printerDevice)
            {
                _printerDevice = printerDevice;
            }

        #endregion

        #region Métodos

            #region Public

                /// <summary>
                /// Builds the overall total first, then six equipment counters, then one of two
                /// page-counter layouts. It issues one SNMP read per value, and each counter is
                /// added as soon as it is filled.
                /// </summary>
                public override void LoadCountersList()
                {
                    // totalCounters
                    Counter counter = new Counter(CounterType.EquipmentTotalImpression);                    
                    counter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);                    
                    // For a mono device the whole total counts as mono and Color is not set; only
                    // colour devices read the per-index mono values.
                    if (!this._printerDevice.IsColor)
                    {
                        counter.Mono = counter.Total;
                    }
                    else
                    {
                        // totalMono e Color
                        for (var i = 1; i <= 9; i++)
                        {
                            // Adds the mono readings for indexes 1 to 9 onto the starting Mono
                            // value of the new Counter; indexes 10 and above are not included in
                            // this sum.
                            counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1." + i, _printerDevice);
                        }
                        // Colour is derived, not read directly. For example, a Total of 1000 and a
                        // mono sum of 700 gives Color 300. When the mono sum exceeds
                        // Total, Color is left unset and Mono is set to 0, so a negative colour
                        // value is never recorded.
                        if (counter.Total >= counter.Mono)
                            counter.Color = counter.Total - counter.Mono;
                        else
                            counter.Mono = 0;
                    }
                    Statistic.AddCounter(_printerDevice, counter);
                    
                    // EquipmentPrintCopyImpression
                    counter = new Counter(CounterType.EquipmentPrintCopyImpression);
                    // The chained assignment gives Total and Mono the same reading, so these
                    // equipment counters are treated as mono-only.
                    counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.2", _printerDevice);           
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentPrintImpression
                    counter = new Counter(CounterType.EquipmentPrintImpression);
                    counter.Total = counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.1", _printerDevice);                    
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentOnlyFaxScanImpression
                    counter = new Counter(CounterType.EquipmentOnlyFaxScanImpression);
                    counter.Mono = counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.1.1.1.4", _printerDevice);                    
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentFaxReceiveMemoryPrintImpression
                    counter = new Counter(CounterType.EquipmentFaxReceiveMemoryPrintImpression);
                    // The three counters from here set only Total, and Mono and Color stay as the
                    // new Counter holds them.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.2", _printerDevice);                                        
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentFaxTransmitPrint
                    counter = new Counter(CounterType.EquipmentFaxTransmitPrintImpression);
                    // The transmit counter reads a single OID here, with no second reading added.
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.4.1.1.1", _printerDevice);                    
                    Statistic.AddCounter(_printerDevice, counter);

                    // EquipmentCopyPrintImpression
                    counter = new Counter(CounterType.EquipmentCopyPrintImpression);
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.3.1.3.1.1.4", _printerDevice);                    
                    Statistic.AddCounter(_printerDevice, counter);

                    // If the index-11 Total reading parses as an integer, the first layout is
                    // used, which reads indexes 1 to 12; otherwise the second layout reads indexes
                    // 1 to 9. The parsed value itself is not used afterwards.
                    int test = 0;
                    // The raw response is converted with ToString before parsing, so any response
                    // whose text is not an integer selects the else branch.
                    if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice).ToString(), out test))
                    {
                        // printedMonoPages
                        counter = new Counter(CounterType.ReprintReceivePrintPage);
                        // In this layout, index 1 is recorded as ReprintReceivePrintPage, whereas
                        // the else branch records the same index as PrintedPageAmount. Changing
                        // one branch's CounterType mapping does not change the other's.
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                        counter.Mono = counter.Total;
                        // Mono ends up as the .7.1 reading for the same index, not a copy of
                        // Total, because this assignment comes after the copy.
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // printedMonoSidePages
                        counter = new Counter(CounterType.ReprintReceivePrintMonoImage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // copyMonoPages
                        counter = new Counter(CounterType.PrintedPageAmount);
                        // The copy counter at index 3 sets only Total and Mono, with Mono equal to
                        // Total; the .7.1.3 and .8.1.3 entries are not read in this layout.
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                        counter.Mono = counter.Total;
                        Statistic.AddCounter(_printerDevice, counter);

                        // copyMonoSidePages
                        counter = new Counter(CounterType.PrintedSideMonoPagesAmount);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxTransmitMonoPages
                        counter = new Counter(CounterType.ReprintPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxTransmitMonoSidePages
                        counter = new Counter(CounterType.ReprintMonoImage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxReceiveMonoPages
                        counter = new Counter(CounterType.ReprintReceivePrintDuplex);
                        // Index 7 maps to ReprintReceivePrintDuplex here, but to ReceivePrintPage
                        // in the else branch.
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxReceiveMonoSidePages
                        counter = new Counter(CounterType.FaxPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // CopyRecMonoPages
                        counter = new Counter(CounterType.FaxMonoImage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // CopyRecMonoSidePages
                        counter = new Counter(CounterType.ReceivePrintPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.10", _printerDevice);
                        counter.Mono = counter.Total;
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.10", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.10", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // FaxRec
                        counter = new Counter(CounterType.ReceivePrintMonoImage);
                        // Indexes 11 and 12 are merged into one counter column by column. For
                        // example, Totals of 40 and 10 give 50, Monos of 30 and 10 give 40, and
                        // Colors of 10 and 0 give 10.
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.11", _printerDevice);
                        counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.12", _printerDevice);
                        counter.Mono = counter.Total;
                        // This replaces the Total copied just above, so the final Mono is the
                        // .7.1.11 reading plus the .7.1.12 reading.
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.11", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.11", _printerDevice);
                        counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.12", _printerDevice);
                        counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.12", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                    else
                    {
                        // printedMonoPages                                                
                        counter = new Counter(CounterType.PrintedPageAmount);
                        // In this layout, Total, Mono and Color are each read from their own
                        // table, with no copying between them, for indexes 1 to 7.
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.1", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.1", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.1", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        
                        // printedMonoSidePages                        
                        counter = new Counter(CounterType.PrintedSideMonoPagesAmount);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.2", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.2", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.2", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                        
                        // copyMonoPages                        
                        counter = new Counter(CounterType.ReprintPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.3", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.3", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.3", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // CopyMonoSidePages                        
                        counter = new Counter(CounterType.ReprintMonoImage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.4", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.4", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.4", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxTransmitMonoPages                        
                        counter = new Counter(CounterType.FaxPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.5", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.5", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.5", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxTransmitMonoSidePages                        
                        counter = new Counter(CounterType.FaxMonoImage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.6", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.6", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.6", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // faxReceiveMonoPages                        
                        counter = new Counter(CounterType.ReceivePrintPage);
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.7", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.7", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.7", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);

                        // FaxRec                        
                        counter = new Counter(CounterType.ReceivePrintMonoImage);
                        // The last counter merges indexes 8 and 9 in every column. For example,
                        // Totals of 25 and 5 give a Total of 30, and Mono and Color are summed the
                        // same way.
                        counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.8", _printerDevice);
                        counter.Total += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.6.1.9", _printerDevice);
                        counter.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.8", _printerDevice);
                        counter.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.7.1.9", _printerDevice);
                        counter.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.8", _printerDevice);
                        counter.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.1347.42.2.1.1.1.8.1.9", _printerDevice);
                        Statistic.AddCounter(_printerDevice, counter);
                    }
                }

                /// <summary>
                /// Runs the base supply load first so that SuppliesList is filled, then patches
                /// only the entries already in it.
                /// </summary>
                public override void LoadSuppliesList()
                {
                    base.LoadSuppliesList();
                    foreach (var supply in _printerDevice.SuppliesList)
                    {
                        // Any description containing "tk", in any letter case, is copied into an
                        // empty or null PartNumber; part numbers that are already set are left
                        // unchanged.
                        if (supply.Description.ToLower().Contains("tk") && string.IsNullOrEmpty(supply.PartNumber))
                            supply.PartNumber = supply.Description;
                    }
                }

            #endregion
        #endregion
    }
}
