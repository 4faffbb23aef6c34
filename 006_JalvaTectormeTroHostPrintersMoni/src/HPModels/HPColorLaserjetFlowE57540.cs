/*
 * Describes one HP colour multifunction model to the shared HP statistics code. The copier, fax,
 * colour, duplex and scan flags are set to true without asking the device. Firmware and supply
 * handling follow the same pattern as the E85055 model. Counters are loaded through HPDefaultModel
 * and HPDuplexEngine. The first _FeedingScanADF counter is then removed, and counters are added
 * that carry only a Total, each read from a single SNMP value.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SupplyListFactory;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPColorLaserjetFlowE57540 : HPStatistics
    {
        public HPColorLaserjetFlowE57540(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        /// <summary>
        /// The capability flags are set as fixed values; the device is not queried.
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

        public override string GetFirmwareVersion()
        {
            // The two values are converted, stripped of two leading characters and joined with
            // "¬". There is no try here, so SNMP or conversion errors reach the caller.
            return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
        }

        public override void LoadSuppliesList()
        {
            // Supplies come from the base class; the loop only changes properties of existing
            // entries, so it can run over the live list.
            base.LoadSuppliesList();

            foreach (Host.Business.Supplies.Supply supplyTemp in _printerDevice.SuppliesList)
            {
                if (supplyTemp.Type == SupplyType.FusionUnit)
                {
                    // Fusion units get the text inside the parentheses as their part number, not
                    // the text after "HP".
                    supplyTemp.PartNumber = GetPartNumberOnSupply(supplyTemp.Description);
                }

                if (supplyTemp.Description.ToLower().Contains("unidad de recogida") || supplyTemp.Description.ToLower().Contains("unidade de coleta")
                     || supplyTemp.Description.ToLower().Contains("unité de collecte") || supplyTemp.Description.ToLower().Contains("collection unit") || supplyTemp.Description.ToLower().Contains("verzameleenheid")
                     || supplyTemp.Description.ToLower().Contains("jednostka zbiorcza") || supplyTemp.Description.ToLower().Contains("unitat de recollida") || supplyTemp.Description.ToLower().Contains("unità di raccolta") || supplyTemp.Description.ToLower().Contains("aonad bailiúcháin"))
                {
                    // Collection units are retyped to WasteInk, with the part number taken from
                    // after "HP".
                    supplyTemp.PartNumber = GetPartNumberOnSupply2(supplyTemp.Description);
                    supplyTemp.Type = SupplyType.WasteInk;
                }

                if (supplyTemp.Description.ToLower().Contains("kit alimentador documentos") || supplyTemp.Description.ToLower().Contains("kit alimentador de documentos")
                    || supplyTemp.Description.ToLower().Contains("kit chargeur de documents") || supplyTemp.Description.ToLower().Contains("document feeder kit")
                    || supplyTemp.Description.ToLower().Contains("documentinvoerkit") || supplyTemp.Description.ToLower().Contains("zestaw podajnika dokumentów")
                     || supplyTemp.Description.ToLower().Contains("kit d'alimentador de documents") || supplyTemp.Description.ToLower().Contains("kit alimentatore documenti")
                     || supplyTemp.Description.ToLower().Contains("trealamh friothálacha doiciméad"))
                {
                    supplyTemp.PartNumber = GetPartNumberOnSupply2(supplyTemp.Description);
                    supplyTemp.Type = SupplyType.DocumentFeederKit;
                }

                if (supplyTemp.Description.ToLower().Contains("limpiar rodillos") || supplyTemp.Description.ToLower().Contains("rolos limpos")
                            || supplyTemp.Description.ToLower().Contains("clean rollers") || supplyTemp.Description.ToLower().Contains("schone rollen")
                            || supplyTemp.Description.ToLower().Contains("czyste rolki") || supplyTemp.Description.ToLower().Contains("netejar rodets")
                            || supplyTemp.Description.ToLower().Contains("rulli puliti") || supplyTemp.Description.ToLower().Contains("kit alimentatore documenti")
                            || supplyTemp.Description.ToLower().Contains("rouleaux propres"))
                {
                    // Roller-cleaning descriptions share the DocumentFeederKit type, but their
                    // part number is left as it was.
                    supplyTemp.Type = SupplyType.DocumentFeederKit;
                }

                if (supplyTemp.Description.ToLower().Contains("kit de fusor") || supplyTemp.Description.ToLower().Contains("kit de fusion") ||
                    supplyTemp.Description.ToLower().Contains("fuser kit") || supplyTemp.Description.ToLower().Contains("fuserkit") ||
                    supplyTemp.Description.ToLower().Contains("zestaw utrwalacza") || supplyTemp.Description.ToLower().Contains("kit fusore") ||
                                                               supplyTemp.Description.ToLower().Contains("trealamh fuser"))
                {
                    // A fusion unit that also matches these phrases keeps its part number from
                    // above and becomes a FusionKit.
                    supplyTemp.Type = SupplyType.FusionKit;
                }
            }
        }

        public override void LoadCountersList()
        {
            // Unlike the E85055 model, base.LoadCountersList is not called; only the two helper
            // models fill the list before the removal below.
            new HPDefaultModel(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();

            // Only the first _FeedingScanADF counter is removed. The break right after Remove
            // keeps the foreach from advancing over the changed collection.
            foreach (Counter c1 in _printerDevice.CountersList)
            {
                if (c1.Type == CounterType._FeedingScanADF)
                {
                    _printerDevice.CountersList.Remove(c1);
                    break;
                }
            }

            // Each counter here sets only Total, from one SNMP value; Mono and Color keep whatever
            // Counter sets them to.
            Counter countTotalColor = new Counter(CounterType._2Side);
            countTotalColor.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.2.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countTotalColor);

            Counter countTotalScan = new Counter(CounterType._BasicImages);
            countTotalScan.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.3.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countTotalScan);

            Counter countTotalFax = new Counter(CounterType._TotalImagesOutput);
            countTotalFax.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.10.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countTotalFax);

            Counter countTotalPrintCopyA4 = new Counter(CounterType._6Page);
            countTotalPrintCopyA4.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.26.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countTotalPrintCopyA4);

            Counter countTotalPrintCopyA3 = new Counter(CounterType._7Page);
            countTotalPrintCopyA3.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.25.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countTotalPrintCopyA3);

            Counter countTotalCopyA5 = new Counter(CounterType._FeedingPageMask);
            countTotalCopyA5.Total = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.8.5.1.101.0", _printerDevice);
            Statistic.AddCounter(_printerDevice, countTotalCopyA5);
        }

        /// <summary>
        /// Returns the trimmed text after "HP". For example, "Collection Unit HP X1" gives "X1".
        /// </summary>
        private string GetPartNumberOnSupply2(string description)
        {
            if (description.ToLower().Contains("hp"))
                return description.Substring(description.IndexOf("HP") + 2).Trim();

            return string.Empty;
        }

        /// <summary>
        /// Returns the text after the first "(" with every ")" removed and then trimmed. For
        /// example, "Fuser Unit (HP X1)" gives "HP X1".
        /// </summary>
        private string GetPartNumberOnSupply(string description)
        {
            if (description.ToLower().Contains("hp"))
                return description.Substring(description.IndexOf("(") + 1).Replace(")", "").Trim();

            // Without "hp" in any case, the part number becomes empty.
            return string.Empty;
        }
    }
}
