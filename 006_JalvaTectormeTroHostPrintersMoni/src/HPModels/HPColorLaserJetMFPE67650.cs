/*
 * Describes one printer model on top of HPStatistics and fills in the shared _printerDevice record
 * set by the constructor. The capability flags are set to true without querying the device. The
 * firmware version and the counters are read over SNMP through SnmpHelper. LoadSuppliesList must
 * let the base class build SuppliesList first, then tags each entry by matching keywords in its
 * description in several languages. Counters come from two other model helpers first and then from
 * six readings specific to this model.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Its overrides either fix values for this model or adjust what the base and helper classes
    /// produce for the same device.
    /// </summary>
    internal class HPColorLaserJetMFPE67650 : HPStatistics
    {
        /// <summary>
        /// Every override reads or writes _printerDevice, so the device passed here must not be
        /// null for any of them to work.
        /// </summary>
        public HPColorLaserJetMFPE67650(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability getters make no device query, so every device handled by this class
        /// reports copier, fax, colour, duplex and scan support.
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

        /// <summary>
        /// Reads two values, decodes each with hexToString and drops the first two characters of
        /// each. It joins them with "¬", so decoded "12345" and "6789" give "345¬89". Any
        /// exception, including a decoded string shorter than two characters, makes Remove throw
        /// and the method returns an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            try
            {
                string vers = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString());
                vers = vers.Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
                return vers;
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            // The loop below only edits entries already in SuppliesList, so the base load has to
            // run first.
            base.LoadSuppliesList();

            // The groups are separate if blocks rather than else-if, so a description can match
            // more than one group and later blocks overwrite earlier assignments. A description
            // containing both "black" and "transfer kit" ends with Type TransferKit and the part
            // number from GetPartNumberOnSupply. Matching lowercases the description, and all
            // keywords are lowercase.
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // The four colour groups only set PartNumber from the parenthesised text and leave
                // Type as the base load set it.
                if (supply.Description.ToLower().Contains("noir") ||
                        supply.Description.ToLower().Contains("black") ||
                        supply.Description.ToLower().Contains("negro") ||
                        supply.Description.ToLower().Contains("zwarte") ||
                        supply.Description.ToLower().Contains("czarny") ||
                        supply.Description.ToLower().Contains("negre") ||
                        supply.Description.ToLower().Contains("nero") ||
                        supply.Description.ToLower().Contains("dubh") ||
                        supply.Description.ToLower().Contains("preto"))
                {
                    supply.PartNumber = GetPartNumberOnSupplyToner(supply.Description);
                }
                if (supply.Description.ToLower().Contains("cyan") ||
                        supply.Description.ToLower().Contains("cyaan") ||
                        supply.Description.ToLower().Contains("cian") ||
                        supply.Description.ToLower().Contains("cyjan") ||
                        supply.Description.ToLower().Contains("ciano"))
                {
                    supply.PartNumber = GetPartNumberOnSupplyToner(supply.Description);
                }
                if (supply.Description.ToLower().Contains("magenta"))
                {
                    supply.PartNumber = GetPartNumberOnSupplyToner(supply.Description);
                }
                if (supply.Description.ToLower().Contains("jaune") ||
                        supply.Description.ToLower().Contains("amarillo") ||
                        supply.Description.ToLower().Contains("gele") ||
                        supply.Description.ToLower().Contains("groc") ||
                        supply.Description.ToLower().Contains("giallo") ||
                        supply.Description.ToLower().Contains("buí") ||
                        supply.Description.ToLower().Contains("amarelo"))
                {
                    supply.PartNumber = GetPartNumberOnSupplyToner(supply.Description);
                }
                // Transfer, collection and feeder groups set both Type and a part number taken
                // from the text after the marker string.
                if (supply.Description.ToLower().Contains("kit de transfert") ||
                        supply.Description.ToLower().Contains("transfer kit") ||
                        supply.Description.ToLower().Contains("kit de transferencia") ||
                        supply.Description.ToLower().Contains("overdrachtskit") ||
                        supply.Description.ToLower().Contains("zestaw transferowy") ||
                        supply.Description.ToLower().Contains("kit de transferència") ||
                        supply.Description.ToLower().Contains("kit di trasferimento") ||
                        supply.Description.ToLower().Contains("trealamh aistrithe"))
                {
                    supply.Type = SupplyType.TransferKit;
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }
                if (supply.Description.ToLower().Contains("unité de collecte") ||
                        supply.Description.ToLower().Contains("collection unit") ||
                        supply.Description.ToLower().Contains("unidad de recogida") ||
                        supply.Description.ToLower().Contains("verzameleenheid") ||
                        supply.Description.ToLower().Contains("jednostka zbiorcza") ||
                        supply.Description.ToLower().Contains("unitat de recollida") ||
                        supply.Description.ToLower().Contains("unità di raccolta") ||
                        supply.Description.ToLower().Contains("aonad bailiúcháin") ||
                        supply.Description.ToLower().Contains("unidade de coleta"))
                {
                    supply.Type = SupplyType.WasteCartridge;
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }
                if (supply.Description.ToLower().Contains("kit d'alimentation") ||
                        supply.Description.ToLower().Contains("feeder kit") ||
                        supply.Description.ToLower().Contains("kit alimentador") ||
                        supply.Description.ToLower().Contains("zestaw podajnika") ||
                        supply.Description.ToLower().Contains("kit alimentatore") ||
                        supply.Description.ToLower().Contains("trealamh friothálacha"))
                {
                    supply.Type = SupplyType.KitPickupRubber;
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }
                // Fusion-kit descriptions get a Type only, so PartNumber keeps whatever the base
                // or an earlier block gave it.
                if (supply.Description.ToLower().Contains("kit de fusion") ||
                        supply.Description.ToLower().Contains("fusion kit") ||
                        supply.Description.ToLower().Contains("kit de fusor") ||
                        supply.Description.ToLower().Contains("fusiekit") ||
                        supply.Description.ToLower().Contains("kit de fusio") ||
                        supply.Description.ToLower().Contains("kit de fusio") ||
                        supply.Description.ToLower().Contains("kit di fusione") ||
                        supply.Description.ToLower().Contains("trealamh comhleá"))
                {
                    supply.Type = SupplyType.KitFixing;
                }
                // Clean-roller descriptions map to the same KitPickupRubber type as feeder kits,
                // and like the fusion kit they get no part number here.
                if (supply.Description.ToLower().Contains("rouleaux propres") ||
                        supply.Description.ToLower().Contains("clean rollers") ||
                        supply.Description.ToLower().Contains("limpiar rodillos") ||
                        supply.Description.ToLower().Contains("schone rollen") ||
                        supply.Description.ToLower().Contains("czyste rolki") ||
                        supply.Description.ToLower().Contains("netejar rodets") ||
                        supply.Description.ToLower().Contains("rulli puliti") ||
                        supply.Description.ToLower().Contains("rollóirí glan") ||
                        supply.Description.ToLower().Contains("rolos limpos"))
                {
                    supply.Type = SupplyType.KitPickupRubber;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Both helpers are built on this same device and add their counters to it before the
            // counters specific to this model are appended.
            new HPDefaultModel(_printerDevice).LoadCountersList();

            new HPDuplexEngine(_printerDevice).LoadCountersList();

            // Each counter holds the value of a single integer SNMP read in Total. The six
            // readings follow the same create-then-AddCounter pattern on the shared device.
            Counter counter = new Counter(CounterType.TotalCopyPages)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalDuplexCopySheets)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalScanSingleSided)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalScanDoubleSided)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalDuplexPrintSheets)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);

            counter = new Counter(CounterType.TotalCopiesCaptured)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, counter);
        }

        /// <summary>
        /// Takes everything after the first "(", turns every ")" into a space and trims the result.
        /// "Black Cartridge (AB123A)" becomes "AB123A". A description without "(" yields an empty
        /// string.
        /// </summary>
        private string GetPartNumberOnSupplyToner(string description)
        {
            if (description.ToLower().Contains("("))
                return description.Substring(description.IndexOf("(") + 1).Replace(')', ' ').Trim().Trim();
            else
                return string.Empty;
        }

        /// <summary>
        /// Returns the trimmed text after the first occurrence of the two-letter marker, so "Feeder
        /// Kit HP AB123A" gives "AB123A". A description without the marker gives an empty string.
        /// </summary>
        private string GetPartNumberOnSupply(string description)
        {
            if (description.ToLower().Contains("hp"))
                return description.Substring(description.IndexOf("HP") + 2).Trim();
            else
                return string.Empty;
        }
    }
}
