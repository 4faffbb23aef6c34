/*
 * Adjusts the generic Xerox statistics for this model by post-processing what the base class loads
 * into the shared _printerDevice. Each Load method calls its base first and then rewrites the
 * entries in place, without adding or removing any. Counters have their documents split zeroed and
 * misfeeds relabelled. Supplies are reclassified, given colorants, and have their part numbers
 * split out of their descriptions. The capability getters set fixed flags without querying the
 * device.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    class XeroxAltaLinkC8035 : XeroxStatistics
    {
        public XeroxAltaLinkC8035(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }        

        /// <summary>
        /// The base runs first, so the loop only sees counters the base put into the device's list.
        /// It edits them in place.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (Counter counter in _printerDevice.CountersList)
            {
                // A documents counter keeps only its total; its mono and colour split is forced to
                // zero.
                if (counter.Type == CounterType.DocumentsCount)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                }

                // Misfeeds loaded by the base are relabelled as simplex misfeeds, and the total
                // the base read is kept.
                if (counter.Type == CounterType.MisfeedsCount)
                {
                    counter.Type = CounterType.SimplexMisFeedsCount;
                }
            }
        }

        /// <summary>
        /// The checks below run in sequence on each supply, so a later match can overwrite what an
        /// earlier one set.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // This check and the next both require type Other. A description containing both
                // "belt" and "roll" therefore ends as TransferUnit, because the first change takes
                // it out of Other.
                if (supply.Type == SupplyType.Other && supply.Description.ToLower().Contains("belt"))
                {
                    supply.Type = SupplyType.TransferUnit;
                }

                if (supply.Type == SupplyType.Other && supply.Description.ToLower().Contains("roll"))
                {
                    supply.Type = SupplyType.FuserCleanerUsed;
                }

                // Colour words are matched as substrings of the lowercased description and applied
                // only to toner cartridges. If several appear, the last match in black, cyan,
                // magenta, yellow order wins.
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
                    }
                }

                // Image units are mapped by the codes r1 to r4 rather than by colour words. These
                // are plain substring tests, so "r1" also matches inside a longer token such as
                // "r10".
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

                // A serial number containing "unknown" in any case is blanked rather than kept as
                // text.
                if (supply.SerialNumber.ToLower().Contains("unknown"))
                {
                    supply.SerialNumber = string.Empty;
                }

                // Trimming first makes the last space found below the one before the final token,
                // not trailing whitespace.
                supply.Description = supply.Description.Trim();
                // A description of the form "name, PN value" is rewritten to "name (value)", with
                // the value copied to PartNumber. The rewrite keeps only the text before the first
                // comma, so it no longer contains ", pn" and a repeat run leaves it unchanged.
                if (supply.Description.ToLower().IndexOf(", pn") > -1)
                {
                    var pnIndex = supply.Description.LastIndexOf(" ");
                    var length = supply.Description.Length;
                    if (supply.Description.IndexOf("(") == -1)
                    {
                        // Example: in "Drum Cartridge, PN ABC123" the last space is at 18, so pn
                        // is "ABC123" and the description becomes "Drum Cartridge (ABC123)".
                        length = (supply.Description.Length - pnIndex);
                        var pn = supply.Description.Substring(pnIndex, length).Trim();
                        // A part number containing "unknown" is stored as empty, which leaves the
                        // description ending in " ()".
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
                    else
                        if (supply.Description.ToLower().IndexOf("110 v") > -1)
                    {
                        // When the description contains a "(" and "110 v", the part number runs
                        // from 14 characters before the last space up to the last "(". Substring
                        // throws if that start is negative or lies past the parenthesis.
                        pnIndex -= 14;
                        length = (supply.Description.LastIndexOf("("));
                        supply.PartNumber = supply.Description.Substring(pnIndex, length - pnIndex).Trim();
                        supply.Description = supply.Description.Substring(0, supply.Description.IndexOf(",")) + " (" + supply.PartNumber + ")";
                    }
                    else
                    {
                        // A "(" without "110 v" does not change the extraction: the last token is
                        // used, as in the first branch.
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
