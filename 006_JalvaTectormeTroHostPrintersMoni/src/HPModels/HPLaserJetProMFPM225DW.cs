/*
 * Collects usage counters and consumable levels for an HP LaserJet Pro MFP model. It reads two XML
 * documents fetched once in the constructor, plus one page total read over SNMP. LoadCountersList
 * combines the SNMP total with per-subunit figures from the usage document and adds some counters
 * only when their total is positive. LoadSuppliesList turns each ConsumableInfo element into a
 * Supply. Every result goes to Statistic along with the shared PrinterDevice, while capability
 * flags and firmware version are inherited unchanged from HPStatistics.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetProMFPM225DW : HPStatistics

    {
        /// <summary>
        /// Cached usage document; LoadCountersList reads this snapshot and never refetches.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Cached consumable document read by LoadSuppliesList.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;
        public HPLaserJetProMFPM225DW(PrinterDevice printerDevice)
        {

            this._printerDevice = printerDevice;


            // The helper is built from the device already stored in the field above.
            HPXmlHelper xmlHelper = new HPXmlHelper(this._printerDevice, null);

            this.xmlDoc = xmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }
        public override void LoadCountersList()
        {
            #region ProductUsageDyn
            //NameSpaces
            XmlNamespaceManager nsmgrP = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrP.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgrDD = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            //Counter / dynamic
            Counter counter = new Counter(CounterType.Total);
            // OIDGeneral is inherited from HPStatistics. The reading is recorded only when above
            // zero, so a zero or negative value adds no Total counter.
            counter.Total = SnmpHelper.GetResponseInt32(this.OIDGeneral, this._printerDevice);
            if (counter.Total > 0)
            {
                Statistic.AddCounter(this._printerDevice, counter);
            }

            //PrinterSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrP))
            {
                //Totals
                counter = new Counter(CounterType.Mono);
                // This Mono-typed counter carries both TotalImpressions and MonochromeImpressions
                // and is skipped when the total is zero.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                counter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(this._printerDevice, counter);
                }
                //Comulative
                counter = new Counter(CounterType.A4_PlusTotals);
                // A4-equivalent figures can be fractional, so they are parsed as double with the
                // invariant culture, where a decimal point is expected whatever the host locale.
                // They are then truncated: 1234.7 becomes 1234.
                counter.Total = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:TotalImpressions", nsmgrDD).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                counter.Mono = (int)Convert.ToDouble(node.SelectSingleNode("dd:A4EquivalentImpressions/dd:MonochromeImpressions", nsmgrDD).InnerText, System.Globalization.CultureInfo.InvariantCulture);
                if (counter.Total > 0)
                {
                    Statistic.AddCounter(this._printerDevice, counter);
                }
                //DuplexSheets
                counter = new Counter(CounterType.DuplexSheets);
                // DuplexSheets is added even when it is zero, unlike the two counters above.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:DuplexSheets", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            //ScannerEngineSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", nsmgrP))
            {
                //Scan
                counter = new Counter(CounterType.Scan);

                // Three scanner figures are summed into one Total: 100 ADF, 40 flatbed and 2
                // scan-to-card images give 142. A missing element among them throws out of the
                // method.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:AdfImages", nsmgrDD).InnerText);
                counter.Total += Convert.ToInt32(node.SelectSingleNode("dd:FlatbedImages", nsmgrDD).InnerText);
                counter.Total += Convert.ToInt32(node.SelectSingleNode("dd:ScanToCardCount", nsmgrDD).InnerText);

                Statistic.AddCounter(this._printerDevice, counter);
            }

            #endregion
        }

        /// <summary>
        /// Entries are parsed with no try block. One ConsumableInfo missing a field or carrying
        /// non-numeric text throws and stops every remaining entry. SuppliesList is not reset here
        /// before the AddSupply calls.
        /// </summary>
        public override void LoadSuppliesList()
        {
            #region ConsumableConfigDyn

            //NameSpaces
            XmlNamespaceManager nsmgrP = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgrP.AddNamespace("ccdyn", "http://www.hp.com/schemas/imaging/con/ledm/consumableconfigdyn/2007/11/19");
            XmlNamespaceManager nsmgrDD = new XmlNamespaceManager(xmlDocConsumableConfigDyn.NameTable);
            nsmgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            //ConsumableInfo
            Supply supply;
            foreach (XmlNode node in xmlDocConsumableConfigDyn.SelectNodes("/ccdyn:ConsumableConfigDyn/ccdyn:ConsumableInfo", nsmgrP))
            {
                supply = new Supply();

                //Type And Color
                string consumableType = node.SelectSingleNode("dd:ConsumableTypeEnum", nsmgrDD).InnerText;
                // The raw type text is the description. Type is set to Toner only when that text
                // contains "toner" in any case; otherwise it keeps Supply's default.
                supply.Description = consumableType;
                //Type
                if (consumableType.ToLower().Contains("toner"))
                    supply.Type = SupplyType.Toner;
                //Color
                switch (node.SelectSingleNode("dd:ConsumableLabelCode", nsmgrDD).InnerText.ToLower())
                {
                    // Codes are compared after lowercasing; only k, c, m and y map to a colour
                    // name, and any other leaves ColorantValue unset.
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
                //MaxCapacity
                supply.MaxCapacity = Convert.ToInt32(node.SelectSingleNode("dd:ConsumableEstimatedPages/dd:ValueInt", nsmgrDD).InnerText);
                //SerialNumber
                supply.SerialNumber = node.SelectSingleNode("dd:SerialNumber", nsmgrDD).InnerText;
                //PartNumber
                supply.PartNumber = node.SelectSingleNode("dd:ProductNumber", nsmgrDD).InnerText;
                //StatusRemain
                supply.StatusRemain = Convert.ToInt32(node.SelectSingleNode("dd:ConsumablePercentageLevelRemaining", nsmgrDD).InnerText);
                //Level
                supply.Level = supply.StatusRemain;

                //Add supply
                Statistic.AddSupply(this._printerDevice, supply);
            }
            #endregion
        }
    }
}
