/*
 * Applies the same supply post-processing as the smaller AltaLink model and adds extra SNMP reads
 * for counters. LoadCountersList lets the base fill the device's counter list, zeroes the
 * documents split, and relabels misfeeds, re-reading their total. It then appends six new
 * counters, each read from one fixed OID under the private enterprise subtree and registered
 * through Statistic.AddCounter. LoadSuppliesList reclassifies supplies, sets colorants and splits
 * "name, PN value" descriptions into name and part number. The capability getters set fixed flags.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    public class XeroxAltaLinkC8070 : XeroxStatistics
    {
        public XeroxAltaLinkC8070(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadCountersList()
        {
            // The base runs first, so the loop edits only counters the base loaded. The new
            // counters are added after the loop, so nothing is added to the list while it is being
            // enumerated.
            base.LoadCountersList();            

            foreach (Counter counter in _printerDevice.CountersList)
            {
                // A documents counter keeps only its total; mono and colour are zeroed.
                if (counter.Type == CounterType.DocumentsCount)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

                // Misfeeds are relabelled as simplex misfeeds, and their total is replaced by a
                // direct read, discarding the value the base loaded.
                if (counter.Type == CounterType.MisfeedsCount)
                {
                    counter.Type = CounterType.SimplexMisFeedsCount;
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.11", _printerDevice);
                }
            }

            // Each extra counter sets only Total; Mono and Color keep whatever the Counter
            // constructor gives them. These OIDs differ only in two arcs, for example 12.20.13
            // here against 12.20.14 for copy colour large impressions.
            Counter counterScanLargeImpressions = new Counter(CounterType.ScanLargeImpressions);
            counterScanLargeImpressions.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterScanLargeImpressions);

            Counter counterScanMonoLargeImpressions = new Counter(CounterType.ScanMonoLargeImpressions);
            counterScanMonoLargeImpressions.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.14.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterScanMonoLargeImpressions);

            // Duplex impressions are read from the same row as the misfeed total above (10.20.x),
            // with last arc 12 instead of 11.
            Counter counterDuplexImpressions = new Counter(CounterType.DuplexImpressionsCount);
            counterDuplexImpressions.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.10.20.12", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterDuplexImpressions);

            Counter counterScanColorLargeImpressions = new Counter(CounterType.ScanColorLargeImpressions);
            counterScanColorLargeImpressions.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.13.20.13", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterScanColorLargeImpressions);

            Counter counterCopyColorLargeImpressions = new Counter(CounterType.CopierColorLargeImpressions);
            counterCopyColorLargeImpressions.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.12.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterCopyColorLargeImpressions);

            Counter counterCopyMonoLargeImpressions = new Counter(CounterType.CopierMonoLargeImpressions);
            counterCopyMonoLargeImpressions.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.253.8.53.13.2.1.6.14.20.14", _printerDevice);
            Statistic.AddCounter(_printerDevice, counterCopyMonoLargeImpressions);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The checks run in sequence on each supply, so later matches overwrite what earlier
            // ones set.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Both retyping checks require type Other, so "belt" wins over "roll" when a
                // description contains both.
                if (supply.Type == SupplyType.Other && supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = SupplyType.TransferUnit;
                }

                if (supply.Type == SupplyType.Other && supply.Description.ToLower().Contains("roll"))
                {
                    supply.Type = SupplyType.FuserCleanerUsed;
                }

                // Colour words are plain substring tests on the lowercased description, and only
                // toner cartridges get a colorant. With several matches, the last of black, cyan,
                // magenta, yellow wins.
                if (supply.Description.ToLower().Contains("black"))
                {
                    if (supply.Type.Equals(SupplyType.TonerCartridge))
                    {
                        supply.ColorantValue = "Black";
                    }
                }

                if (supply.Description.ToLower().Contains("cyan"))
                {
                    if (supply.Type.Equals(SupplyType.TonerCartridge))
                    {
                        supply.ColorantValue = "Cyan";
                    }
                }

                if (supply.Description.ToLower().Contains("magenta"))
                {
                    if (supply.Type.Equals(SupplyType.TonerCartridge))
                    {
                        supply.ColorantValue = "Magenta";
                    }
                }

                if (supply.Description.ToLower().Contains("yellow"))
                {
                    if (supply.Type.Equals(SupplyType.TonerCartridge))
                    {
                        supply.ColorantValue = "Yellow";
                        // Only yellow toner is given MaxCapacity -2, the Printer MIB value for an
                        // unknown capacity, replacing whatever value the supply already had.
                        supply.MaxCapacity = -2;
                    }
                }

                // Image units take their colorant from the codes r1 to r4. As substring tests,
                // "r1" also matches inside a token such as "r10".
                if (supply.Description.ToLower().Contains("r1"))
                {
                    if (supply.Type.Equals(SupplyType.ImageUnit))
                    {
                        supply.ColorantValue = "Black";
                    }
                }

                if (supply.Description.ToLower().Contains("r2"))
                {
                    if (supply.Type.Equals(SupplyType.ImageUnit))
                    {
                        supply.ColorantValue = "Cyan";
                    }
                }

                if (supply.Description.ToLower().Contains("r3"))
                {
                    if (supply.Type.Equals(SupplyType.ImageUnit))
                    {
                        supply.ColorantValue = "Magenta";
                    }
                }

                if (supply.Description.ToLower().Contains("r4"))
                {
                    if (supply.Type.Equals(SupplyType.ImageUnit))
                    {
                        supply.ColorantValue = "Yellow";
                    }
                }

                // A serial number containing "unknown" in any case is blanked.
                if (supply.SerialNumber.ToLower().Contains("unknown"))
                {
                    supply.SerialNumber = string.Empty;
                }

                // Trimming makes the last space found below sit before the final token rather than
                // at the end.
                supply.Description = supply.Description.Trim();
                // "name, PN value" becomes "name (value)", with value stored in PartNumber. Only
                // text before the first comma is kept, so the result has no ", pn" and a repeat
                // run leaves it alone.
                if (supply.Description.ToLower().IndexOf(", pn") > -1)
                {
                    var pnIndex = supply.Description.LastIndexOf(" ");
                    var length = supply.Description.Length;
                    if (supply.Description.IndexOf("(") == -1)
                    {
                        // Example: "Drum Cartridge, PN ABC123" has its last space at 18, so pn is
                        // "ABC123" and the description becomes "Drum Cartridge (ABC123)".
                        length = (supply.Description.Length - pnIndex);
                        var pn = supply.Description.Substring(pnIndex, length).Trim();
                        // An "unknown" part number is stored as empty, giving a description that
                        // ends in " ()".
                        if (pn.ToLower().Contains("unknown"))
                        {
                            supply.PartNumber = string.Empty;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            supply.PartNumber = pn;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                    }
                    else if (supply.Description.ToLower().IndexOf("110 v") > -1)
                    {
                        // For a description with a "(" and "110 v", the part number runs from 14
                        // characters before the last space up to the last "(". Substring throws if
                        // that start is negative or beyond the parenthesis.
                        pnIndex -= 14;
                        length = (supply.Description.LastIndexOf("("));
                        supply.PartNumber = supply.Description.Substring(pnIndex, length - pnIndex).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                    }
                    else
                    {
                        // A "(" without "110 v" falls back to the last-token extraction used when
                        // there is no parenthesis.
                        length = (supply.Description.Length - pnIndex);
                        var pn = supply.Description.Substring(pnIndex, length).Trim();
                        if (pn.ToLower().Contains("unknown"))
                        {
                            supply.PartNumber = string.Empty;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                        else
                        {
                            supply.PartNumber = pn;
                            supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These getters report fixed capabilities for this model; none of them queries the device.
        /// </summary>
        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsColor()
        {
             _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
    }
}
