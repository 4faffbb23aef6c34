/*
 * Models one HP monochrome multifunction device with copy, fax, duplex and scan features.
 * LoadSuppliesList lets the base class fill SuppliesList, then retypes document-feeder and roller
 * supplies as Maintenance and derives part numbers from description text. LoadCountersList skips
 * the base loader and runs the default, duplex and scan HP loaders. It then adds six counters,
 * each a single Total read from an index of the HP-private group ending .4.1.8.5.1.N.0.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserjetFlowMFPE52645 : HPStatistics
    {
        public HPColorLaserjetFlowMFPE52645(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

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
            _printerDevice.IsColor = false;
        }

        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = true;
        }

        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // No try wraps these reads, so SNMP or decoding failures propagate to the caller.
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) + "¬" +
                   hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply supply in _printerDevice.SuppliesList)
            {
                // Document-feeder kits, matched in several languages, take their part number from
                // the description and become Maintenance. Because this runs before the toner test,
                // a retyped feeder kit never reaches it.
                if (supply.Description.ToLower().Contains("kit alimentador documentos") ||
                    supply.Description.ToLower().Contains("kit alimentador de documentos") ||
                    supply.Description.ToLower().Contains("kit chargeur de documents") ||
                    supply.Description.ToLower().Contains("document feeder kit") ||
                    supply.Description.ToLower().Contains("documentinvoerkit") ||
                    supply.Description.ToLower().Contains("zestaw podajnika dokumentów") ||
                    supply.Description.ToLower().Contains("kit d'alimentador de documents") ||
                    supply.Description.ToLower().Contains("kit alimentatore documenti") ||
                    supply.Description.ToLower().Contains("trealamh friothálacha doiciméad"))
                {
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                    supply.Type = SupplyType.Maintenance;
                }

                if (supply.Type == SupplyType.TonerCartridge)
                {
                    // Every toner cartridge takes its part number from its description, with no
                    // color matching.
                    supply.PartNumber = GetPartNumberOnSupply(supply.Description);
                }

                // Roller entries are only retyped, with no part-number change. "kit alimentatore
                // documenti" also appears in the feeder list above, so such a supply is set to
                // Maintenance twice with the same result.
                if (supply.Description.ToLower().Contains("limpiar rodillos") ||
                    supply.Description.ToLower().Contains("rolos limpos")      ||
                    supply.Description.ToLower().Contains("clean rollers")     ||
                    supply.Description.ToLower().Contains("schone rollen")     ||
                    supply.Description.ToLower().Contains("czyste rolki")      ||
                    supply.Description.ToLower().Contains("netejar rodets")    ||
                    supply.Description.ToLower().Contains("rulli puliti")      ||
                    supply.Description.ToLower().Contains("kit alimentatore documenti") ||
                    supply.Description.ToLower().Contains("rouleaux propres"))
                {
                    supply.Type = SupplyType.Maintenance;
                }
            }
        }

        public override void LoadCountersList()
        {
            // The base LoadCountersList is not called; these three shared loaders supply the
            // general, duplex and scan counters.
            new HPDefaultModel(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();
            new HPScan(_printerDevice).LoadCountersList();

            Counter counter = new Counter(CounterType.TotalMonochromeFunctions);
            //Contador de cópias --> Modulo de Media --> TmplCopy Pages
            counter.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, counter);

            //-- Fax --//
            Counter fax = new Counter(CounterType.TotalFaxes);
            //Fax total Pages Out
            fax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, fax);


            //-- Print --//
            // Contador do modulo consulta de uso de impressora, este são as impressões que passam pelo Spool
            Counter print = new Counter(CounterType.TotalPrints);
            print.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, print);

            //--TmpleScanPagesStoredToUSB - 1.4.1.8.5.26--//
            Counter CountToUSB = new Counter(CounterType.TotalOfScanPagesToUSB);
            // Scan pages stored to USB come from index 26, and other scan pages from index 25, as
            // separate counter types.
            CountToUSB.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, CountToUSB);

            //--TmpleScanPages - 1.4.1.8.5.25--//
            Counter CountToOtherLocals = new Counter(CounterType.TotalScanPages);
            //Scan to other lacals - 1.4.1.8.5.25.0
            CountToOtherLocals.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, CountToOtherLocals);

            //--TmpleScanPageReceived - 1.4.1.8.5.101--//
            Counter CountReceivedFromScan = new Counter(CounterType.TotalPagesPrinted);
            //Scan - received form scan - 1.4.1.8.5.101
            CountReceivedFromScan.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, CountReceivedFromScan);
        }


        /// <summary>
        /// Tratamento de partnubmer para os toners e kit do alimentador de documentos. O do oid vem com a descrição da cor também
        /// </summary>
        /// <param name="description"></param>
        /// <returns></returns>
        private string GetPartNumberOnSupply(string description)
        {
            // Returns the trimmed text after the first uppercase "HP", or empty when no "hp"
            // appears in any case; for example, "Document Feeder Kit HP 123" gives "123". A
            // lowercase-only "hp" makes IndexOf return -1, so Substring(1) drops just the first
            // character.
            return description.ToLower().Contains("hp") ? description.Substring(description.IndexOf("HP") + 2).Trim() : string.Empty;
        }
    }
}
