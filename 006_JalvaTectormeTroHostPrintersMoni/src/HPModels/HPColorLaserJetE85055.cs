/*
 * Refines, for one colour HP model, what the shared HP statistics code reads over SNMP. The
 * firmware text is built from two SNMP values joined by "¬". Supply fixes run after the base class
 * fills the device's supply list. They match lower-cased descriptions against phrases in several
 * languages to set a supply type, a part number or a drum colour. Counter loading first runs the
 * base class, HPDefaultModel and HPDuplexEngine against the same device. It then adds counters
 * whose Mono and Color each come from one or two SNMP values, with Total set to Mono plus Color.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.SupplyListFactory;
using System.Linq;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    internal class HPColorLaserJetE85055 : HPStatistics
    {
        /// <summary>
        /// Keeps the device; every SNMP query and every supply or counter change below uses it.
        /// </summary>
        public HPColorLaserJetE85055(Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Each SNMP response is converted with hexToString and loses its first two
                // characters before the two pieces are joined with "¬".
                return hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString()).Remove(0, 2) + "¬" + hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString()).Remove(0, 2);
            }
            catch
            {
                // Any failure, including a converted string too short for Remove(0, 2), yields an
                // empty firmware version instead of an exception.
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            // The base call fills SuppliesList first, so the loop below only adjusts supplies that
            // are already present.
            base.LoadSuppliesList();

            // ToList makes the loop run over a copy of the list, while the supply objects it
            // changes are the same ones the device holds.
            foreach (Host.Business.Supplies.Supply supplyTemp in _printerDevice.SuppliesList.ToList())
            {
                if (supplyTemp.Type == SupplyType.FusionUnit)
                {
                    // Fusion units keep their type but get a part number taken from their
                    // description.
                    supplyTemp.PartNumber = GetPartNumberOnSupply(supplyTemp.Description);
                }

                // The blocks below run in order on every supply and may overwrite Type. A
                // description that matches several phrase groups ends with the type set by the
                // last matching block.
                if (supplyTemp.Description.ToLower().Contains("kit de fusion") || supplyTemp.Description.ToLower().Contains("fusion kit") || supplyTemp.Description.ToLower().Contains("kit do fusor")
                    || supplyTemp.Description.ToLower().Contains("fusiekit") || supplyTemp.Description.ToLower().Contains("kit de fusio")
                    || supplyTemp.Description.ToLower().Contains("kit di fusione") || supplyTemp.Description.ToLower().Contains("trealamh comhleá"))
                {
                    // A fusion unit whose description also names a fusion kit keeps the part
                    // number from the step above but is retyped here.
                    supplyTemp.Type = SupplyType.FusionKit;
                }

                if (supplyTemp.Description.ToLower().Contains("ration de toner") || supplyTemp.Description.ToLower().Contains("toner collection unit")
                    || supplyTemp.Description.ToLower().Contains("unidade de coleta de toner") || supplyTemp.Description.ToLower().Contains("unidad de recogida de tóner")
                    || supplyTemp.Description.ToLower().Contains("tonerafvaleenheid") || supplyTemp.Description.ToLower().Contains("unitat de recollida de tòner")
                    || supplyTemp.Description.ToLower().Contains("unità di raccolta del toner") || supplyTemp.Description.ToLower().Contains("aonad bailiúcháin tonóra"))
                {
                    supplyTemp.Type = SupplyType.WasteReceptacleK;
                    // The part number is always reassigned here, so a description without "hp"
                    // leaves PartNumber empty.
                    supplyTemp.PartNumber = GetPartNumberOnSupply(supplyTemp.Description);
                }

                if (supplyTemp.Description.ToLower().Contains("rouleaux de transfert") || supplyTemp.Description.ToLower().Contains("transfer roll")
                    || supplyTemp.Description.ToLower().Contains("transferir roletes") || supplyTemp.Description.ToLower().Contains("cinta de transferencia")
                    || supplyTemp.Description.ToLower().Contains("overdrachtbroodje") || supplyTemp.Description.ToLower().Contains("rotllo de transferència")
                    || supplyTemp.Description.ToLower().Contains("rullo di trasferimento") || supplyTemp.Description.ToLower().Contains("rolla aistrithe"))
                {
                    supplyTemp.Type = SupplyType.TonerTransferRoller;
                    supplyTemp.PartNumber = GetPartNumberOnSupply(supplyTemp.Description);
                }

                // This check runs after the transfer roll check, so a description matching both
                // phrase groups ends as TransferKit.
                if (supplyTemp.Description.ToLower().Contains("kit de transf") || supplyTemp.Description.ToLower().Contains("kit de transferencia")
                    || supplyTemp.Description.ToLower().Contains("kit de transfert") || supplyTemp.Description.ToLower().Contains("transfer kit")
                    || supplyTemp.Description.ToLower().Contains("zestaw transferowy") || supplyTemp.Description.ToLower().Contains("overdrachtskit")
                    || supplyTemp.Description.ToLower().Contains("kit de transferència") || supplyTemp.Description.ToLower().Contains("kit di trasferimento"))
                {
                    supplyTemp.Type = SupplyType.TransferKit;
                    supplyTemp.PartNumber = GetPartNumberOnSupply(supplyTemp.Description);
                }

                if (supplyTemp.Description.ToLower().Contains("unité de nettoyage") || supplyTemp.Description.ToLower().Contains("cleaning unit")
                    || supplyTemp.Description.ToLower().Contains("reinigingseenheid") || supplyTemp.Description.ToLower().Contains("unidade de limpeza")
                     || supplyTemp.Description.ToLower().Contains("jednostka czyszcząca") || supplyTemp.Description.ToLower().Contains("unitat de neteja")
                       || supplyTemp.Description.ToLower().Contains("unità di pulizia") || supplyTemp.Description.ToLower().Contains("unidad de limpieza"))
                {
                    // Cleaning units keep whatever type the base class gave them; only the part
                    // number is refreshed.
                    supplyTemp.PartNumber = GetPartNumberOnSupply(supplyTemp.Description);
                }
                // None of the blocks above sets Drum, so the colour mapping only reaches supplies
                // the base class already typed as drums. Drum 4 maps to Black, 3 to Cyan, 2 to
                // Magenta and 1 to Yellow.
                if (supplyTemp.Type == SupplyType.Drum && supplyTemp.Description.ToLower().Contains("tambor 4"))
                {
                    supplyTemp.ColorantValue = "Black";
                }
                if (supplyTemp.Type == SupplyType.Drum && supplyTemp.Description.ToLower().Contains("tambor 3"))
                {
                    supplyTemp.ColorantValue = "Cyan";
                }
                if (supplyTemp.Type == SupplyType.Drum && supplyTemp.Description.ToLower().Contains("tambor 2"))
                {
                    supplyTemp.ColorantValue = "Magenta";
                }
                if (supplyTemp.Type == SupplyType.Drum && supplyTemp.Description.ToLower().Contains("tambor 1"))
                {
                    supplyTemp.ColorantValue = "Yellow";
                }
            }
        }

        /// <summary>
        /// Takes the trimmed text after "HP" as the part number. For example, "Cleaning Unit HP X1"
        /// gives "X1".
        /// </summary>
        private string GetPartNumberOnSupply(string description)
        {
            if (description.ToLower().Contains("hp"))
                return description.Substring(description.IndexOf("HP") + 2).Trim();

            // Descriptions without "hp" in any case give an empty part number.
            return string.Empty;
        }

        public override void LoadCountersList()
        {
            // The base class and the two helper models load their counters first, all into this
            // device's counter list. The model-specific counters are added after them through
            // Statistic.AddCounter.
            base.LoadCountersList();
            new HPDefaultModel(_printerDevice).LoadCountersList();
            new HPDuplexEngine(_printerDevice).LoadCountersList();
            Counter countTotalColor = new Counter(CounterType._2Side);
            countTotalColor.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.2.0", _printerDevice);
            countTotalColor.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.258.0", _printerDevice);

            countTotalColor.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.2.0", _printerDevice);
            countTotalColor.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.258.0", _printerDevice);

            countTotalColor.Total = countTotalColor.Mono + countTotalColor.Color;
            Statistic.AddCounter(_printerDevice, countTotalColor);


            // This counter and the next two read a single SNMP value each for Mono and Color.
            Counter countTotalScan = new Counter(CounterType._BasicImages);
            countTotalScan.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.3.0", _printerDevice);
            countTotalScan.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.3.0", _printerDevice);
            countTotalScan.Total = countTotalScan.Mono + countTotalScan.Color;
            Statistic.AddCounter(_printerDevice, countTotalScan);


            Counter countTotalFax = new Counter(CounterType._TotalImagesOutput);
            countTotalFax.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.10.0", _printerDevice);
            countTotalFax.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.10.0", _printerDevice);
            countTotalFax.Total = countTotalFax.Mono + countTotalFax.Color;
            Statistic.AddCounter(_printerDevice, countTotalFax);

            // The A5 counter reads one value per colour, unlike the A4 and A3 counters, which add
            // a second value to each.
            Counter countTotalPrintCopyA5 = new Counter(CounterType._5Page);
            countTotalPrintCopyA5.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.27.0", _printerDevice);
            countTotalPrintCopyA5.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.27.0", _printerDevice);
            countTotalPrintCopyA5.Total = countTotalPrintCopyA5.Mono + countTotalPrintCopyA5.Color;

            Statistic.AddCounter(_printerDevice, countTotalPrintCopyA5);

            Counter countTotalPrintCopyA4 = new Counter(CounterType._6Page);
            countTotalPrintCopyA4.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.26.0", _printerDevice);
            // The second value is added on top of the first, so Mono here is a two-part sum, just
            // as it is for A3 below.
            countTotalPrintCopyA4.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.282.0", _printerDevice);
            countTotalPrintCopyA4.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.26.0", _printerDevice);
            countTotalPrintCopyA4.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.282.0", _printerDevice);
            countTotalPrintCopyA4.Total = countTotalPrintCopyA4.Mono + countTotalPrintCopyA4.Color;

            Statistic.AddCounter(_printerDevice, countTotalPrintCopyA4);


            Counter countTotalPrintCopyA3 = new Counter(CounterType._7Page);
            countTotalPrintCopyA3.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.25.0", _printerDevice);
            countTotalPrintCopyA3.Mono += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.281.0", _printerDevice);
            countTotalPrintCopyA3.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.25.0", _printerDevice);
            countTotalPrintCopyA3.Color += SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.281.0", _printerDevice);
            countTotalPrintCopyA3.Total = countTotalPrintCopyA3.Mono + countTotalPrintCopyA3.Color;
            Statistic.AddCounter(_printerDevice, countTotalPrintCopyA3);

            // The last counter again uses a single value each for Mono and Color.
            Counter countTotalCopyA5 = new Counter(CounterType._FeedingPageMask);
            countTotalCopyA5.Mono = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.1.101.0", _printerDevice);
            countTotalCopyA5.Color = SnmpHelper.GetResponseInt32(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.16.1.38.2.101.0", _printerDevice);
            countTotalCopyA5.Total = countTotalCopyA5.Mono + countTotalCopyA5.Color;

            Statistic.AddCounter(_printerDevice, countTotalCopyA5);
        }
    }
}
