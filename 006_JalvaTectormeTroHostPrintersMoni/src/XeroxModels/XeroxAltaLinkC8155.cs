/*
 * Refines the supply list loaded by the base XeroxStatistics implementation. It blanks 'unknown'
 * serial numbers and gives toners and drums lowercase colorant names. It also extracts part
 * numbers from 'PN' text in the descriptions of toners, belt cleaners, waste toner containers and
 * second bias transfer rolls. GetPartNumberFromDescription does the extraction and yields an empty
 * string when no usable part number is found. Belt cleaners and bias rolls are also retyped, while
 * waste containers keep their type. Capability flags are left to the base class, and counters come
 * from XeroxAltaLinkEngine unchanged.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.XeroxModels
{
    internal class XeroxAltaLinkC8155 : XeroxStatistics
    {
        public XeroxAltaLinkC8155(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            // The base call fills SuppliesList; the loop then edits each supply in place.
            base.LoadSuppliesList();
            foreach (Supply item in _printerDevice.SuppliesList)
            {
                // Case-insensitive, so 'Unknown' or 'UNKNOWN' anywhere in the serial number clears
                // it.
                if (item.SerialNumber.ToLower().Contains("unknown"))
                {
                    item.SerialNumber = string.Empty;
                }

                // Colorants here are lowercase, e.g. 'black' rather than 'Black'. Each matching
                // block recomputes the same part number and overwrites the colour, so the last
                // match in the order black, yellow, magenta, cyan wins.
                if (item.Type == SupplyType.Toner)
                {
                    if (
                        item.Description.ToLower().Contains("black") ||
                        item.Description.ToLower().Contains("preto") ||
                        item.Description.ToLower().Contains("negro") ||
                        item.Description.ToLower().Contains("sort") ||
                        item.Description.ToLower().Contains("svart") ||
                        item.Description.ToLower().Contains("negre") ||
                        item.Description.ToLower().Contains("czarny") ||
                        item.Description.ToLower().Contains("nero") ||
                        item.Description.ToLower().Contains("noir"))
                    {
                        item.PartNumber = GetPartNumberFromDescription(item.Description);
                        item.ColorantValue = "black";
                    }

                    if (item.Description.ToLower().Contains("yellow") ||
                        item.Description.ToLower().Contains("amarelo") ||
                        item.Description.ToLower().Contains("amarillo") ||
                        item.Description.ToLower().Contains("gul") ||
                        item.Description.ToLower().Contains("groc") ||
                        item.Description.ToLower().Contains("żółty") ||
                        item.Description.ToLower().Contains("giallo") ||
                        item.Description.ToLower().Contains("jaune"))
                    {
                        item.PartNumber = GetPartNumberFromDescription(item.Description);
                        item.ColorantValue = "yellow";
                    }

                    if (item.Description.ToLower().Contains("magenta"))
                    {
                        item.PartNumber = GetPartNumberFromDescription(item.Description);
                        item.ColorantValue = "magenta";
                    }

                    if (item.Description.ToLower().Contains("cyan") ||
                        item.Description.ToLower().Contains("ciano") ||
                        item.Description.ToLower().Contains("cian") ||
                        item.Description.ToLower().Contains("cyjan"))
                    {
                        item.PartNumber = GetPartNumberFromDescription(item.Description);
                        item.ColorantValue = "cyan";
                    }
                }

                // Drums get a colour from r1 to r4 but keep the PartNumber the base loaded.
                if (item.Type == SupplyType.Drum)
                {
                    if (item.Description.ToLower().Contains("r1"))
                    {
                        item.ColorantValue = "black";
                    }

                    if (item.Description.ToLower().Contains("r2"))
                    {
                        item.ColorantValue = "cyan";
                    }

                    if (item.Description.ToLower().Contains("r3"))
                    {
                        item.ColorantValue = "magenta";
                    }

                    if (item.Description.ToLower().Contains("r4"))
                    {
                        item.ColorantValue = "yellow";
                    }
                }

                // Matched for any type; besides the retype to BeltCleaner, PartNumber is replaced
                // with the value parsed from the description.
                if (item.Description.ToLower().Contains("transfer belt cleaner") ||
                    item.Description.ToLower().Contains("limpador de correia de transferência") ||
                    item.Description.ToLower().Contains("limpiador de banda de transferencia") ||
                    item.Description.ToLower().Contains("rengøringsmiddel til overførselsbælte") ||
                    item.Description.ToLower().Contains("overføringsrengjøringsmiddel") ||
                    item.Description.ToLower().Contains("netejador de corretges de transferència") ||
                    item.Description.ToLower().Contains("środek do czyszczenia pasa transferowego") ||
                    item.Description.ToLower().Contains("pulitore per nastri di trasferimento") ||
                    item.Description.ToLower().Contains("nettoyeur de courroie de transfert"))
                {
                    item.PartNumber = GetPartNumberFromDescription(item.Description);
                    item.Type = SupplyType.BeltCleaner;
                }

                // The bare 'tonerbeholder' term also covers the longer phrase before it. A match
                // changes only PartNumber, and Type stays as loaded.
                if (item.Description.ToLower().Contains("waste toner container") ||
                    item.Description.ToLower().Contains("recipiente de resíduos de toner") ||
                    item.Description.ToLower().Contains("contenedor de tóner residual") ||
                    item.Description.ToLower().Contains("tonerbeholder til affald") ||
                    item.Description.ToLower().Contains("tonerbeholder") ||
                    item.Description.ToLower().Contains("contenidor de tòner residual") ||
                    item.Description.ToLower().Contains("pojemnik na zużyty toner") ||
                    item.Description.ToLower().Contains("contenitore del toner di scarto") ||
                    item.Description.ToLower().Contains("récupérateur de toner usagé"))
                {
                    item.PartNumber = GetPartNumberFromDescription(item.Description);
                }

                // Runs last, so a description that also matched an earlier list ends with Type
                // Bias; its part number is unchanged because every call parses the same
                // description.
                if (item.Description.ToLower().Contains("second bias transfer roll") ||
                    item.Description.ToLower().Contains("segundo rolo de transferência de polarização") ||
                    item.Description.ToLower().Contains("segundo rollo de transferencia de polarización") ||
                    item.Description.ToLower().Contains("anden bias-overførselsrulle") ||
                    item.Description.ToLower().Contains("andre bias overføringsrull") ||
                    item.Description.ToLower().Contains("segon rotlle de transferència de biaix") ||
                    item.Description.ToLower().Contains("druga rolka transferu polaryzacji") ||
                    item.Description.ToLower().Contains("secondo rullo di trasferimento diagonale") ||
                    item.Description.ToLower().Contains("deuxième rouleau de transfert de polarisation"))
                {
                    item.PartNumber = GetPartNumberFromDescription(item.Description);
                    item.Type = SupplyType.Bias;
                }
            }
        }

        public override void LoadCountersList()
        {
            var engine = new XeroxAltaLinkEngine(_printerDevice);
            engine.LoadCountersList();
        }

        /// <summary>
        /// Takes everything from the first 'pn ' (any casing) to the end, drops trailing whitespace
        /// and then the three-character prefix. 'Black Toner PN 123' gives start 12, the slice 'PN
        /// 123' and the result '123'.
        /// </summary>
        private static string GetPartNumberFromDescription(string description)
        {
            try
            {
                // If 'pn ' is missing, IndexOf returns -1 and Substring throws. The catch returns
                // an empty string, as it also does for a null description.
                int start = description.ToLower().IndexOf("pn ");
                int lgth = description.Length - start;
                string partNumber = description.Substring(start, lgth).TrimEnd();

                // A slice mentioning 'genuine xerox' is discarded, and the resulting empty string
                // skips the prefix removal below.
                if (partNumber.ToLower().Contains("genuine xerox"))
                    partNumber = string.Empty;

                // The slice starts with the 'pn ' located above, so Remove(0, 3) strips exactly
                // that prefix.
                if (partNumber.ToLower().Contains("pn"))
                {
                    partNumber = partNumber.Remove(0, 3);
                }

                return partNumber;
            }
            catch
            {
                return "";
            }
        }
    }
}
