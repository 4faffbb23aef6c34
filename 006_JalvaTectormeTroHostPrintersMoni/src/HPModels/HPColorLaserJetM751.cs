/*
 * Models one HP color duplex printer with no fax, scan or copy features. LoadSuppliesList lets the
 * base class fill SuppliesList, then per supply derives part numbers from the description text and
 * retypes entries by keywords in several languages. It makes no SNMP reads of its own.
 * LoadCountersList runs the base loader and strips its duplex counters. It then runs three shared
 * HP loaders and adds fax, print and total-pages counters, each read as a single Total from
 * HP-private OIDs.
 */
using System.Linq;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetM751 : HPStatistics
    {
        public HPColorLaserJetM751(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = false;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override string GetFirmwareVersion()
        {
            // Unlike some sibling models, there is no try here, so SNMP or decoding exceptions
            // reach the caller.
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) + "¬" +
                   hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // The four toner branches differ only in their color keywords, and each only sets
                // the part number from the description, so their order does not matter.
                if ((supply.Type == SupplyType.TonerCartridge) &&
                    (supply.Description.ToLower().Contains("negro") ||
                     supply.Description.ToLower().Contains("preto") ||
                     supply.Description.ToLower().Contains("black") ||
                     supply.Description.ToLower().Contains("noir") ||
                     supply.Description.ToLower().Contains("nero")))
                {
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                if ((supply.Type == SupplyType.TonerCartridge) &&
                    (supply.Description.ToLower().Contains("cian") ||
                     supply.Description.ToLower().Contains("cyan") ||
                     supply.Description.ToLower().Contains("ciano")))
                {
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                if ((supply.Type == SupplyType.TonerCartridge) &&
                    (supply.Description.ToLower().Contains("magenta")))
                {
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                if ((supply.Type == SupplyType.TonerCartridge) &&
                    (supply.Description.ToLower().Contains("amarillo") ||
                     supply.Description.ToLower().Contains("amarelo") ||
                     supply.Description.ToLower().Contains("yellow") ||
                     supply.Description.ToLower().Contains("jaune") ||
                     supply.Description.ToLower().Contains("giallo")))
                {
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                //----------------------------//
                //--------Part Number---------//
                //----------------------------//

                if ((supply.Description.ToLower().Contains("kit de transferencia") ||
                     supply.Description.ToLower().Contains("transfer kit")))
                {
                    // Only these two spellings take a part number. The retyping to TransferKit
                    // further down also accepts "kit de transferência" and "kit de transfert",
                    // which keep the base part number.
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                if ((supply.Description.ToLower().Contains("unidad de recogida") ||
                    supply.Description.ToLower().Contains("unidade de coleta")||
                    supply.Description.ToLower().Contains("collection unit") ||
                    supply.Description.ToLower().Contains("unité de collecte")))
                {
                    // Collection units are retyped to WasteToner and also take their part number
                    // from the description.
                    supply.Type = SupplyType.WasteToner;
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                if ((supply.Description.ToLower().Contains("kit de fusor") ||
                     supply.Description.ToLower().Contains("fuser kit") ||
                     supply.Description.ToLower().Contains("kit de fusion")))
                {
                    // Fuser kits are only retyped; their part number stays as the base class set
                    // it.
                    supply.Type = SupplyType.FuserKit;
                }
                
                if ((supply.Description.ToLower().Contains("rodillos de transferencia") ||
                    supply.Description.ToLower().Contains("rolos de transferência") ||
                    supply.Description.ToLower().Contains("transfer roller") ||
                    supply.Description.ToLower().Contains("rouleaux de transfert")))
                {
                    supply.Type = SupplyType.TransferRoller;
                    // Transfer rollers and cleaning units get the fixed MaxCapacity -2 instead of
                    // a value from the device.
                    supply.MaxCapacity = -2;
                }

                if ((supply.Description.ToLower().Contains("unidad limpieza") ||
                     supply.Description.ToLower().Contains("unidade de limpeza") ||
                     supply.Description.ToLower().Contains("cleaning unit") ||
                     supply.Description.ToLower().Contains("unité de nettoyage")))
                {
                    supply.Type = SupplyType.CleanerUnit;
                    supply.MaxCapacity = -2;
                }

                if ((supply.Description.ToLower().Contains("kit de transferencia") ||
                     supply.Description.ToLower().Contains("kit de transferência") ||
                     supply.Description.ToLower().Contains("transfer kit") ||
                     supply.Description.ToLower().Contains("kit de transfert")))
                {
                    supply.Type = SupplyType.TransferKit;
                }

                if ((supply.Description.ToLower().Contains("tambor") ||
                     supply.Description.ToLower().Contains("drum") ||
                     supply.Description.ToLower().Contains("tambour")))
                {
                    // This runs last, so any description mentioning a drum ends with an empty part
                    // number, even if an earlier branch set one.
                    supply.PartNumber = "";
                }

            }
        }

        /// <summary>
        /// Tratamento de partnubmer para os tonner. O do oid vem com a descrição da cor também
        /// </summary>
        /// <param name="description"></param>
        /// <returns></returns>
        private string GetPartNumberOnSupply(string description)
        {
            // Returns empty unless "hp" appears in any case, otherwise the trimmed text after the
            // first uppercase "HP"; for example, "Black Toner HP 123A" gives "123A". If only a
            // lowercase "hp" is present, IndexOf returns -1 and Substring(1) keeps all but the
            // first character.
            return description.ToLower().Contains("hp") ? description.Substring(description.IndexOf("HP") + 2).Trim() : string.Empty;
        }

        public override void LoadCountersList()
        {
            // The base loader must run before the removal loop, since that loop only removes
            // counters the base loader added.
            base.LoadCountersList();

            //Foi retirado, pois no modelo M751 o contador não era revelante
            foreach (Counter counter in _printerDevice.CountersList.ToList())
            {
                // Iterating over a ToList copy lets Remove run on the live list. The break after
                // the first DuplexPages means any ColorDuplexPages entry that comes after it stays
                // in the list.
                if (counter.Type == CounterType.ColorDuplexPages)
                    _printerDevice.CountersList.Remove(counter);

                if (counter.Type == CounterType.DuplexPages)
                {
                    _printerDevice.CountersList.Remove(counter);
                    break;
                }
            }

            // The shared loaders run after the removal, so any counters they add are kept.
            new HPFutureSmartDefault(_printerDevice).LoadCountersList();

            new HPDuplexEngine(_printerDevice).LoadCountersList();
            //Verifica o número de acentos desse modelo
            new HPAccentCountersRule(_printerDevice).LoadCountersList();

            //-- Fax --//
            Counter fax = new Counter(CounterType.TotalFaxes)
            {
                //Fax total Pages Out
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice)
            };
            // Only Total is set on these counters; Mono and Color keep whatever the Counter
            // constructor gives them.
            Statistic.AddCounter(_printerDevice, fax);

            // Contador do modulo consulta de uso de impressora, este são as impressões que passam pelo Spool
            Counter print = new Counter(CounterType.TotalPrints)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice)
            };
            Statistic.AddCounter(_printerDevice, print);

            //-- OIDs e TotalPagesPrinted --//
            Counter totalcolor = new Counter(CounterType.TotalPagesPrinted)
            {
                Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice)
            };
            // Total pages printed comes from index 101 of the same HP job-counter group used for
            // fax (3) and print (10).
            Statistic.AddCounter(_printerDevice, totalcolor);
        }
    }
}
