/*
 * Gathers usage counters, toner supplies and fixed capability flags for one HP LaserJet Pro MFP
 * model. The constructor fetches two XML documents through HPXmlHelper a single time: one of
 * product usage and one of consumable configuration. It keeps both in fields. LoadCountersList and
 * LoadSuppliesList then only parse those cached documents and hand each result to Statistic
 * together with the device. The Get* capability methods write constants onto the shared
 * PrinterDevice, and GetFirmwareVersion is the one member here that queries the device over SNMP
 * after construction.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPLaserJetProMFPM127fn : HPStatistics

    {
        /// <summary>
        /// Product usage snapshot taken at construction; every call to LoadCountersList parses this
        /// same document rather than fetching again.
        /// </summary>
        XmlDocument xmlDoc;
        /// <summary>
        /// Consumable configuration snapshot, likewise fetched once and read only by
        /// LoadSuppliesList.
        /// </summary>
        XmlDocument xmlDocConsumableConfigDyn;
        public HPLaserJetProMFPM127fn(PrinterDevice printerDevice)
        {

            // Set before HPXmlHelper is built, because the helper is handed this device to fetch
            // the documents from.
            this._printerDevice = printerDevice;


            HPXmlHelper xmlHelper = new HPXmlHelper(this._printerDevice, null);

            this.xmlDoc = xmlHelper.GetProductUsageDyn();
            this.xmlDocConsumableConfigDyn = xmlHelper.GetConsumableConfigDyn();
        }
        public override void LoadCountersList()
        {
            #region Product Usage Dyn
            //NameSpaces
            XmlNamespaceManager nsmgrP = new XmlNamespaceManager(xmlDoc.NameTable);
            // The two managers share the document's name table, but pudyn resolves only through
            // nsmgrP and dd only through nsmgrDD. Subunit paths must use the first and child
            // lookups the second.
            nsmgrP.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgrDD = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            //PrinterSubunit
            Counter counter;
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", nsmgrP))
            {
                //Totals
                counter = new Counter(CounterType.Total);
                // A missing TotalImpressions element makes SelectSingleNode return null, and the
                // InnerText access then throws out of this method; counters already added stay
                // added.
                counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
                //Mono
                counter = new Counter(CounterType.Mono);
                // Both Mono and Total come from TotalImpressions, so a reading of 5000 gives a
                // Mono counter of 5000/5000.
                counter.Mono = counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            //ScanApplicationSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScanApplicationSubunit", nsmgrP))
            {
                //Scan
                counter = new Counter(CounterType.FlatBedImages);
                // Flatbed and ADF scans become two separate counters, each with Mono equal to
                // Total.
                counter.Mono = counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:FlatbedImages", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
                //Scan ADF
                counter = new Counter(CounterType.ADFImages);
                counter.Mono = counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:AdfImages", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            //CopyApplicationSubunit
            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:CopyApplicationSubunit", nsmgrP))
            {
                //Copy
                counter = new Counter(CounterType.FlatBedCopy);
                // Same element names as the scan block, but read under CopyApplicationSubunit and
                // stored as the copy counter types.
                counter.Mono = counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:FlatbedImages", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
                //Copy ADF
                counter = new Counter(CounterType.ADFCopy);
                counter.Mono = counter.Total = Convert.ToInt32(node.SelectSingleNode("dd:AdfImages", nsmgrDD).InnerText);
                Statistic.AddCounter(this._printerDevice, counter);
            }

            #endregion


        }

        public override void LoadSuppliesList()
        {
            #region ConsumableConfigDyn
            //Zero old list
            this._printerDevice.SuppliesList = new System.Collections.Generic.List<Supply>();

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
                // The raw ConsumableTypeEnum text becomes the description. Type becomes Toner only
                // when that text contains "toner" in any letter case; otherwise it keeps Supply's
                // default. This read and the label code read sit outside the try block, so a
                // missing element here ends the whole method rather than skipping one supply.
                supply.Description = consumableType;
                //Type
                if (consumableType.ToLower().Contains("toner"))
                    supply.Type = SupplyType.Toner;
                //Color
                switch (node.SelectSingleNode("dd:ConsumableLabelCode", nsmgrDD).InnerText.ToLower())
                {
                    // The code is lowercased first, so "K" and "k" both give Black; any code other
                    // than k, c, m or y leaves ColorantValue unset.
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

                // Any exception while reading the remaining four fields lands in the empty catch,
                // so that supply is never passed to AddSupply and the loop moves on to the next
                // ConsumableInfo. This covers a missing node (null InnerText access) and
                // non-numeric text in Convert.ToInt32.
                try
                {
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
                catch { /*DO NOT ADD*/}
            }
            #endregion
        }

        /// <summary>
        /// Capability answers are constants for this model: copier, fax and scan true, color and
        /// duplex false.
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
            _printerDevice.IsColor = false;
        }
        public override void GetIsDuplex()
        {
            _printerDevice.IsDuplex = false;
        }
        public override void GetIsScan()
        {
            _printerDevice.IsScan = true;
        }
        public override string GetFirmwareVersion()
        {
            // The SNMP text is cut at fixed offsets. The first 123 characters are dropped, then 39
            // characters are removed starting at index 14 of the remainder, so the result is those
            // 14 characters plus any tail. A response shorter than 176 characters makes
            // String.Remove throw ArgumentOutOfRangeException.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.1.1.7.0", this._printerDevice).ToString().Remove(0, 123).Remove(14, 39);
        }
    }
}
