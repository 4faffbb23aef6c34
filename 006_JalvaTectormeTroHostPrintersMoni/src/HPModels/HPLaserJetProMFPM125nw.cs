/*
 * Fetches three LEDM XML documents in the constructor: usage, product configuration and
 * consumables. Firmware is read from the product configuration document. Supplies are built
 * entirely from the consumables document, without the base loader. Counters come from
 * `HPDefaultModel`, and the first `Mono_Goal` counter is copied into a new `General` counter.
 */
using System;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetProMFPM125nw : HPStatistics
    {
        /// <summary>
        /// Fetched and stored, but no method in this class reads this usage document.
        /// </summary>
        private XmlDocument xmlDoc;
        private XmlDocument xmlDocProductConfigDyn;
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPLaserJetProMFPM125nw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(_printerDevice, null);

            xmlDoc = hpXmlHelper.GetProductUsageDyn();
            xmlDocProductConfigDyn = hpXmlHelper.GetProductConfigDyn();
            xmlDocConsumableConfigDyn = hpXmlHelper.GetConsumableConfigDyn();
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
            var firmVersion = string.Empty;

            // Two productconfigdyn namespace versions are registered because the root element and
            // `ProductInformation` sit in different ones in the XPath.
            var ns1 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            ns1.AddNamespace("prdcfgdyn2", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2009/03/16");
            ns1.AddNamespace("prdcfgdyn", "http://www.hp.com/schemas/imaging/con/ledm/productconfigdyn/2007/11/05");
            ns1.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            var ns2 = new XmlNamespaceManager(xmlDocProductConfigDyn.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // If several version nodes match, the last one wins. If none match, the result is an
            // empty string.
            foreach (XmlNode prodInfoNode in xmlDocProductConfigDyn.SelectNodes("/prdcfgdyn2:ProductConfigDyn/prdcfgdyn:ProductInformation/dd:Version", ns1))
            {
                firmVersion = prodInfoNode.SelectSingleNode("dd:Date", ns2).InnerText;
            }

            return firmVersion;
        }

        public override void LoadCountersList()
        {
            new HPDefaultModel(_printerDevice).LoadCountersList();

            foreach (var counter in _printerDevice.CountersList)
            {
                // Only the first `Mono_Goal` is handled. Its `Mono` is set to its `Total`, and a
                // `General` counter with the same total is added. If there is no `Mono_Goal`, no
                // `General` counter is created.
                if (counter.Type == CounterType.Mono_Goal)
                {
                    counter.Mono = counter.Total;
                    var generalCounter = new Counter(CounterType.General);
                    generalCounter.Total = counter.Total;
                    Statistic.AddCounter(_printerDevice, generalCounter);
                    // Returning at once means the enumeration never resumes after `AddCounter`.
                    // This matters if that call changes `CountersList`.
                    return;
                }
            }
        }

        public override void LoadSuppliesList()
        {
            var nsl = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsl.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");

            var nsl2 = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsl2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsl))
            {
                var supply = new Supply();

                var typeLabel = node.SelectSingleNode("dd:ConsumableTypeEnum", nsl2).InnerText;
                supply.Description = typeLabel;

                // The match is case-insensitive. If the label does not contain "toner", `Type` is
                // left at whatever `Supply` starts with.
                if (typeLabel.ToLower().Contains("toner"))
                {
                    supply.Type = SupplyType.Toner;
                }

                var colorLabel = node.SelectSingleNode("dd:ConsumableLabelCode", nsl2).InnerText.ToLower();
                // Only the codes k, c, m and y are mapped. Any other code leaves `ColorantValue`
                // unset.
                switch (colorLabel)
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

                supply.MaxCapacity = -2;
                supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsl2).InnerText;
                supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsl2).InnerText;
                // A missing element or non-numeric text throws, because nothing here catches it.
                // `Level` copies the same percentage, so "45" sets both fields to 45.
                supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsl2).InnerText);
                supply.Level = supply.StatusRemain;

                Statistic.AddSupply(_printerDevice, supply);
            }
        }
    }
}
