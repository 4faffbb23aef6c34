/*
 * Fills in device details for a Lexmark color multifunction model, declared without an access
 * modifier so it is internal to its assembly. All five capability flags are set true.
 * GetFirmwareVersion concatenates eleven paired SNMP rows. LoadSuppliesList recognizes supplies by
 * description phrases in several languages to set types and fill missing serial numbers.
 * LoadCountersList trims and corrects the base counters before the LexmarkScan load, and each
 * override calls its base method first so the lists exist before they are changed.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.LexmarkModels
{
    class LexmarkCX725 : LexmarkStatistics
    {
        public LexmarkCX725(Host.Business.PrinterDevice printerDevice)
        {
            // Stores the device that every override reads and writes.
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// Capability flags are fixed for this model rather than queried from the device.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // Rows 1 to 11 each give "<column 6> <column 7>", joined with ¬ and written out in
            // full. Adding a row means adding another pair of reads and a separator.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.1", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.1", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.2", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.2", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.3", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.3", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.4", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.4", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.5", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.5", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.6", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.6", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.7", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.7", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.8", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.8", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.9", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.9", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.10", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.10", _printerDevice).ToString() + "¬" +
            SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.6.1.11", _printerDevice).ToString() + " " + SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.3.3.1.7.1.11", _printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            // The steps below run in order on each supply and can overwrite each other: type
            // first, then serials, then transfer module, then the final Other catch.
            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Descriptions are lowercased before the phrase tests, so matching ignores case
                // but needs the exact wording and accents. An imaging unit becomes OpcUnit and
                // gets its serial from row 1 only if it has none.
                if (supply.Description.ToLower().Contains("imaging unit") || supply.Description.ToLower().Contains("unidad de imagen") || supply.Description.ToLower().Contains("unidade de imagem") || supply.Description.ToLower().Contains("jednostka obrazowania") || supply.Description.ToLower().Contains("bildebehandlingsenhet") || supply.Description.ToLower().Contains("billedbehandlingsenhed") || supply.Description.ToLower().Contains("unitat d'imatge") || supply.Description.ToLower().Contains("unità di imaging") || supply.Description.ToLower().Contains("unité d'imagerie"))
                {
                    supply.Type = SupplyType.OpcUnit;
                    // Only an exact empty string counts as missing, so a null SerialNumber is left
                    // unchanged.
                    if (supply.SerialNumber == string.Empty)
                        supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.1", _printerDevice).ToString();
                }

                // As a plain substring test, "kit" catches every description containing it. Such a
                // supply becomes OpcUnit with ColorantValue "NoApply" and reads serial row 3 if
                // its serial is still empty.
                if (supply.Description.ToLower().Contains("kit"))
                {
                    supply.Type = SupplyType.OpcUnit;
                    supply.ColorantValue = "NoApply";
                    if (supply.SerialNumber == string.Empty)
                        supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.3", _printerDevice).ToString();
                }

                // Each cartridge check requires the serial to still be empty, so a supply gets at
                // most one serial from this chain and the earliest match wins: black reads row 2,
                // cyan 4, magenta 7 and yellow 9.
                if (supply.SerialNumber == string.Empty)
                {
                    if (supply.Description.ToLower().Contains("black cartridge") || supply.Description.ToLower().Contains("cartucho negro") || supply.Description.ToLower().Contains("cartucho preto") || supply.Description.ToLower().Contains("czarny nabój") || supply.Description.ToLower().Contains("sort patron") || supply.Description.ToLower().Contains("svart patron") || supply.Description.ToLower().Contains("cartutx negre") || supply.Description.ToLower().Contains("cartuccia nera") || supply.Description.ToLower().Contains("cartouche noire"))
                        supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.2", _printerDevice).ToString();
                }

                if (supply.SerialNumber == string.Empty)
                {
                    if (supply.Description.ToLower().Contains("cyan cartridge") || supply.Description.ToLower().Contains("cartucho cian") || supply.Description.ToLower().Contains("cartucho de ciano") || supply.Description.ToLower().Contains("cyjan wkład") || supply.Description.ToLower().Contains("cyan patron") || supply.Description.ToLower().Contains("cartutx cian") || supply.Description.ToLower().Contains("cartuccia ciano") || supply.Description.ToLower().Contains("cartouche cyan"))
                        supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.4", _printerDevice).ToString();
                }

                if (supply.SerialNumber == string.Empty)
                {
                    if (supply.Description.ToLower().Contains("magenta cartridge") || supply.Description.ToLower().Contains("cartucho magenta") || supply.Description.ToLower().Contains("wkład w kolorze magenta") || supply.Description.ToLower().Contains("magenta patron") || supply.Description.ToLower().Contains("cartutx magenta") || supply.Description.ToLower().Contains("cartuccia magenta") || supply.Description.ToLower().Contains("cartouche magenta"))
                        supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.7", _printerDevice).ToString();
                }

                if (supply.SerialNumber == string.Empty)
                {
                    if (supply.Description.ToLower().Contains("yellow cartridge") || supply.Description.ToLower().Contains("cartucho amarillo") || supply.Description.ToLower().Contains("cartucho amarelo") || supply.Description.ToLower().Contains("żółty wkład") || supply.Description.ToLower().Contains("gul patron") || supply.Description.ToLower().Contains("cartutx groc") || supply.Description.ToLower().Contains("cartuccia gialla") || supply.Description.ToLower().Contains("cartouche jaune"))
                        supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.641.6.4.4.1.1.6.1.9", _printerDevice).ToString();
                }


                // Nine phrasings of transfer module all map to TransferModule. Because they run
                // after the "kit" step, a supply matched by both ends as TransferModule but keeps
                // the "NoApply" colorant and any serial read above.
                if (supply.Description.ToLower().Contains("transfer module"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("módulo de transferencia"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("módulo de transferência"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("moduł transferowy"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("overføringsmodul"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("overførselsmodul"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("mòdul de transferència"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("modulo di trasferimento"))
                    supply.Type = SupplyType.TransferModule;
                if (supply.Description.ToLower().Contains("module de transfert"))
                    supply.Type = SupplyType.TransferModule;

                // This step runs last, so it catches only a supply that the base left as Other and
                // no rule above retyped. For example, an Other supply with colorant "Black" ends
                // as OpcUnit.
                if (supply.Type == SupplyType.Other && supply.ColorantValue.ToLower() == "black")
                    supply.Type = SupplyType.OpcUnit;
            }
        }

        public override void LoadCountersList()
        {
            base.LoadCountersList();

            // Iterating over a ToList copy lets the loop remove items from CountersList without
            // disturbing the enumeration.
            foreach (JalvaTec.tormeTro.Host.Business.Counters.Counter counter in _printerDevice.CountersList.ToList())
            {
                // OpcUnit and EngineAndPaperNumberOfPages counters are dropped from the device
                // list entirely.
                if (counter.Type == CounterType.OpcUnit)
                    _printerDevice.CountersList.Remove(counter);

                if (counter.Type == CounterType.EngineAndPaperNumberOfPages)
                    _printerDevice.CountersList.Remove(counter);

                // The Total counter's value is replaced by a fresh SNMP read, whatever the base
                // load put there.
                if (counter.Type == CounterType.Total)
                    counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.641.6.4.2.1.1.4.1.4", _printerDevice);
            }

            // LexmarkScan runs after the filtering, so nothing it does to the list passes through
            // the removals above.
            LexmarkScan lexmarkScan = new LexmarkScan(_printerDevice);
            lexmarkScan.LoadCountersList();
        }

    }
}
