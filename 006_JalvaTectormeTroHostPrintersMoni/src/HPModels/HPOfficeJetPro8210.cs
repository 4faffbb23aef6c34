/*
 * Adjusts the base class's counters and supplies for one printer model, using two XML documents
 * fetched once in the constructor: a product usage document and a consumable configuration
 * document. LoadCountersList lets the base class fill the device's counters first. It then clears
 * the mono and colour split on total-impression counters and adds per-subunit counters parsed from
 * the usage document. LoadSuppliesList also starts from the base supply list, then overwrites
 * serial number, part number and remaining level on entries that match a consumable by type and
 * colour.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Globalization;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPOfficeJetPro8210 : HPStatistics
    {
        XmlDocument xmlDoc;
        XmlDocument xmlDocConsumableConfigDyn;

        public HPOfficeJetPro8210(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            // Both documents are requested here, once per instance, and every later load call
            // reads these cached copies.
            HPXmlHelper hpWebService = new HPXmlHelper(_printerDevice, null);

            xmlDoc = hpWebService.GetProductUsageDyn();
            xmlDocConsumableConfigDyn = hpWebService.GetConsumableConfigDyn();
        }

        public override void LoadCountersList()
        {
            // The base class fills _printerDevice.CountersList first, and the loop keeps only the
            // Total of each total-impressions counter by zeroing Mono and Color.
            base.LoadCountersList();
            foreach (Counter c in _printerDevice.CountersList)
            {
                if (c.Type == CounterType.CounterTotalImpressions)
                {
                    c.Mono = c.Color = 0;
                }
            }

            // Two managers share the document's name table: one resolves the container prefix in
            // the absolute path, the other the dictionary prefix used by the relative child
            // queries.
            XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDoc.NameTable);
            nsManager.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager nsManager2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");
            foreach (XmlNode nodeRootInfo in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsManager))
            {

                // Total is derived as Mono + Color, so 300 mono and 120 colour give 420. A missing
                // child element makes SelectSingleNode return null, InnerText then throws, and no
                // further counters are added.
                Counter counterBlackSheetFed = new Counter(CounterType.PagesPrinted);
                counterBlackSheetFed.Mono = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:MonochromeImpressions", nsManager2).InnerText);
                counterBlackSheetFed.Color = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:ColorImpressions", nsManager2).InnerText);
                counterBlackSheetFed.Total = counterBlackSheetFed.Mono + counterBlackSheetFed.Color;
                Statistic.AddCounter(_printerDevice, counterBlackSheetFed);


                //Counter Total Page Printed A4
                Counter counter1 = new Counter(CounterType.EquivalentImpressions);
                // A4 equivalent values are parsed as doubles with the invariant culture, so a dot
                // is the decimal separator on any host, then truncated: "1234.9" becomes 1234.
                // Here Total is read, not summed.
                counter1.Total = (int)Convert.ToDouble(nodeRootInfo.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsManager2).InnerText, CultureInfo.InvariantCulture);
                counter1.Mono = (int)Convert.ToDouble(nodeRootInfo.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsManager2).InnerText, CultureInfo.InvariantCulture);
                counter1.Color = (int)Convert.ToDouble(nodeRootInfo.SelectSingleNode("dd:A4EquivalentImpressions/dd:ColorImpressions", nsManager2).InnerText, CultureInfo.InvariantCulture);
                Statistic.AddCounter(_printerDevice, counter1);


                Counter counter2 = new Counter(CounterType.CounterTotalDuplexImpressions);
                counter2.Total = Convert.ToInt32(nodeRootInfo.SelectSingleNode("dd:DuplexSheets", nsManager2).InnerText);
                Statistic.AddCounter(_printerDevice, counter2);
            }

        }
        public override void LoadSuppliesList()
        {
            // Ink and toner entries get MaxCapacity -2 before any parsing, so they keep that value
            // even when the try block fails early.
            base.LoadSuppliesList();

            //Parte 1 - obter os Serias Number - Reincializando os Max Capacity por Tipighinho - exeituando exceção caso tenha problema na leitura
            foreach (Supply it in _printerDevice.SuppliesList)
            {
                if (it.Type == SupplyType.Ink || it.Type == SupplyType.Toner)
                {
                    it.MaxCapacity = -2;
                }
            }



            // Any exception ends the whole pass: consumables handled before it keep their updates
            // and later ones keep the base values.
            try
            {
                XmlNamespaceManager nsManager = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsManager.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

                XmlNamespaceManager nsManager2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
                nsManager2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

                foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsManager))
                {
                    Supply supply = new Supply();
                    string description = node.SelectSingleNode("dd:ConsumableTypeEnum", nsManager2).InnerText;
                    supply.Description = description;
                    if (description.ToLower().Contains("ink"))
                    {
                        supply.Type = SupplyType.Ink;
                    }

                    // Entries whose type text contains "print" get no serial, part number, level
                    // or colour. A label other than k, c, m or y leaves ColorantValue unset.
                    if (!description.ToLower().Contains("print"))
                    {
                        supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsManager2).InnerText;
                        supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsManager2).InnerText;
                        supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsManager2).InnerText);
                        switch (node.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsManager2).InnerText.ToLower())
                        {
                            case "k":
                                supply.ColorantValue = "Black";
                                break;
                            case "c":
                                supply.ColorantValue = "Cyan";
                                break;
                            case "m":
                                supply.ColorantValue = "Magenta";
                                break;
                            case "y":
                                supply.ColorantValue = "Yellow";
                                break;

                        }
                    }

                    // Matching uses Type plus case-insensitive colour, and every base supply with
                    // that pair is updated, not just the first.
                    foreach (Supply _it in _printerDevice.SuppliesList)
                    {
                        if (_it.Type == supply.Type && _it.ColorantValue.ToLower() == supply.ColorantValue.ToLower())
                        {
                            _it.SerialNumber = supply.SerialNumber;
                            _it.PartNumber = supply.PartNumber;
                            _it.StatusRemain = supply.StatusRemain;
                            _it.MaxCapacity = -2;
                        }
                    }

                }
            }
            catch (Exception)
            {

            }
        }

    }
}
