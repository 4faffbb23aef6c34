/*
 * Gathers data for another printer model: the capability flags are fixed to true, the firmware
 * string comes from one SNMP OID, and counters are delegated to HPDefaultModel. Supplies come from
 * the base loader and are then adjusted per color. Each one gets its level re-read from a fixed
 * index and, when the consumable XML fetched in the constructor has a matching entry, takes its
 * serial number, part number and remaining percentage from that entry.
 */
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPPageWideProMFP772dn : HPStatistics
    {
        /// <summary>
        /// Consumable XML fetched once in the constructor and read only by LoadSuppliesList.
        /// </summary>
        private XmlDocument xmlDocConsumableConfigDyn;

        public HPPageWideProMFP772dn(JalvaTec.tormeTro.Host.Business.PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
            HPWebParser.HPXmlHelper xmlHelper = new HPWebParser.HPXmlHelper(_printerDevice);
            xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }

        /// <summary>
        /// The capability flags are fixed for this model rather than queried from the device.
        /// </summary>
        public override void GetIsColor()
        {
            _printerDevice.IsColor = true;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = true;
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = true;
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
            // The reply's ToString is returned unchanged, so a null reply throws here.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
        }

        public override void LoadCountersList()
        {
            //Utilizado apenas 1 pois os outros modelos não foram homologados.
            new HPDefaultModel(_printerDevice).LoadCountersList();
        }

        public override void LoadSuppliesList()
        {
            // The loop below works on whatever the base loader leaves in SuppliesList, and an
            // empty list means nothing is adjusted.
            base.LoadSuppliesList();

            //Adicional de serial number e part number
            XmlNamespaceManager nsmanagerConsumables = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmanagerConsumables.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
            XmlNamespaceManager nsmanagerDictionaries = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmanagerDictionaries.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Each color reads its level from a fixed index regardless of the supply's list
            // position: yellow 1, magenta 2, cyan 3, black 4. Colors are compared
            // case-insensitively, and a supply with any other color only gets the MaxCapacity
            // change at the end.
            foreach (Supply s in _printerDevice.SuppliesList)
            {
                if (s.ColorantValue.ToLower() == "yellow")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.1", _printerDevice);
                    // CalcStatusSupply sets a first StatusRemain from the new level. A matching
                    // XML entry then overwrites it with the device's percentage, and when several
                    // entries match, the last one wins.
                    s.CalcStatusSupply();
                    foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmanagerConsumables))
                    {
                        // Entries whose type contains print are skipped, and the rest match by
                        // label letter. Nothing catches exceptions here, so a missing child node
                        // or a non-integer percentage such as 45.5 throws to the caller.
                        if (!node.SelectSingleNode("dd:ConsumableTypeEnum", nsmanagerDictionaries).InnerText.ToLower().Contains("print") && node.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmanagerDictionaries).InnerText.ToLower() == "y")
                        {
                            s.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmanagerDictionaries).InnerText;
                            s.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmanagerDictionaries).InnerText;
                            s.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmanagerDictionaries).InnerText);
                        }
                    }
                }
                if (s.ColorantValue.ToLower() == "magenta")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.2", _printerDevice);
                    s.CalcStatusSupply();
                    foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmanagerConsumables))
                    {
                        if (!node.SelectSingleNode("dd:ConsumableTypeEnum", nsmanagerDictionaries).InnerText.ToLower().Contains("print") && node.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmanagerDictionaries).InnerText.ToLower() == "m")
                        {
                            s.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmanagerDictionaries).InnerText;
                            s.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmanagerDictionaries).InnerText;
                            s.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmanagerDictionaries).InnerText);
                        }
                    }
                }
                if (s.ColorantValue.ToLower() == "cyan")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.3", _printerDevice);
                    s.CalcStatusSupply();
                    foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmanagerConsumables))
                    {
                        if (!node.SelectSingleNode("dd:ConsumableTypeEnum", nsmanagerDictionaries).InnerText.ToLower().Contains("print") && node.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmanagerDictionaries).InnerText.ToLower() == "c")
                        {
                            s.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmanagerDictionaries).InnerText;
                            s.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmanagerDictionaries).InnerText;
                            s.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmanagerDictionaries).InnerText);
                        }
                    }
                }
                if (s.ColorantValue.ToLower() == "black")
                {
                    s.Level = SnmpHelper.GetResponseInt32(".1.3.6.1.2.1.43.11.1.1.9.1.4", _printerDevice);
                    s.CalcStatusSupply();
                    foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmanagerConsumables))
                    {
                        if (!node.SelectSingleNode("dd:ConsumableTypeEnum", nsmanagerDictionaries).InnerText.ToLower().Contains("print") && node.SelectSingleNode("dd:ConsumableIcon/dd:Label", nsmanagerDictionaries).InnerText.ToLower() == "k")
                        {
                            s.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmanagerDictionaries).InnerText;
                            s.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmanagerDictionaries).InnerText;
                            s.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmanagerDictionaries).InnerText);
                        }
                    }
                }
                // -2 is set on every supply, matched or not, after its status has been computed.
                s.MaxCapacity = -2;
            }
        }
    }
}
