/*
 * Describes one HP LaserJet Pro MFP model by combining shared HP loaders with model-specific
 * reads. Counters are built in a fixed order: the default HP loader runs, then scan-type counters
 * are purged from the device's list. Next the HPScan loader adds its own, and finally
 * per-media-size counters are parsed from a product usage document cached at construction.
 * Supplies come from the base implementation, with one toner serial number replaced by an SNMP
 * value. Capability flags are constants, and the firmware string joins two SNMP responses.
 */
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System;
using System.Linq;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetProMFPM428fdw : HPStatistics
    {
        /// <summary>
        /// Fetched once in the constructor; only the media-size step of LoadCountersList reads it.
        /// </summary>
        XmlDocument xmlDoc;

        public HPLaserJetProMFPM428fdw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            HPXmlHelper xmlHelper = new HPXmlHelper(this._printerDevice, null);

            this.xmlDoc = xmlHelper.GetProductUsageDyn();
        }

        /// <summary>
        /// Fixed answers for this model: copier, fax, duplex and scan true, color false.
        /// </summary>
        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }
        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }
        public override void GetIsColor()
        {
            this._printerDevice.IsColor = false;
        }
        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }
        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }
        public override string GetFirmwareVersion()
        {

            // Both SNMP requests run on every call, and their answers are joined into one string
            // with a ¬ character between them.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", this._printerDevice).ToString() + "¬" + SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice).ToString();


        }
        public override void LoadCountersList()
        {
            // Order matters. CheckExistingScanCounters runs after the default loader and before
            // HPScan, so any scan-type entries present at that point are removed before HPScan
            // adds its counters.
            new HPDefaultModel(_printerDevice).LoadCountersList();
            CheckExistingScanCounters();
            new HPScan(_printerDevice).LoadCountersList();

            //NameSpaces
            XmlNamespaceManager nsmgrP = new XmlNamespaceManager(xmlDoc.NameTable);
            // pudyn resolves only through nsmgrP and dd only through nsmgrDD, so each lookup below
            // must use the matching manager.
            nsmgrP.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");
            XmlNamespaceManager nsmgrDD = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgrDD.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // One Counter per recognised media size; a size absent from the document is never
            // added.
            Counter letter = new Counter(CounterType.Letter);
            Counter legal = new Counter(CounterType.Legal);
            Counter A4 = new Counter(CounterType.A4);
            Counter A5 = new Counter(CounterType.A5);
            Counter ledger = new Counter(CounterType.Ledger); ;

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgrP))
            {
                // The media name is taken from the last child of each UsageByMedia element and
                // compared exactly and case-sensitively. If two elements carry the same name, the
                // same Counter instance is overwritten and passed to AddCounter again.
                if (node.LastChild.InnerText.Equals("na_letter_8.5x11in"))
                {
                    letter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                    letter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                    Statistic.AddCounter(this._printerDevice, letter);
                }
                if (node.LastChild.InnerText.Equals("na_legal_8.5x14in"))
                {
                    legal.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                    legal.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                    Statistic.AddCounter(this._printerDevice, legal);
                }
                if (node.LastChild.InnerText.Equals("iso_a4_210x297mm"))
                {
                    A4.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                    A4.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                    Statistic.AddCounter(this._printerDevice, A4);
                }
                if (node.LastChild.InnerText.Equals("iso_a5_148x210mm"))
                {
                    A5.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                    A5.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                    Statistic.AddCounter(this._printerDevice, A5);
                }
                // The custom media entry is recorded under the Ledger counter type.
                if (node.LastChild.InnerText.Equals("custom"))
                {
                    ledger.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgrDD).InnerText);
                    ledger.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgrDD).InnerText);
                    Statistic.AddCounter(this._printerDevice, ledger);
                }
            }
        }

        public override void LoadSuppliesList()
        {
            // The base loader fills SuppliesList first; the loop below then edits those Supply
            // objects in place.
            base.LoadSuppliesList();

            foreach (Supply supply in this._printerDevice.SuppliesList)
            {
                // Only the first supply typed Toner gets the SNMP serial number, because break
                // stops after it. With no toner supply, no SNMP request is made.
                if (supply.Type.Equals(SupplyType.Toner))
                {
                    supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.1.0", this._printerDevice).ToString();
                    break;
                }
            }
        }

        /// <summary>
        /// Removes counters of the listed scan-related types from the device's list; a null list is
        /// left untouched.
        /// </summary>
        private void CheckExistingScanCounters()
        {
            if (this._printerDevice.CountersList != null)
            {
                // Iterating a ToList copy lets Remove change the real list without invalidating
                // the enumerator.
                foreach (Counter counter in this._printerDevice.CountersList.ToList())
                {
                    if (counter.Type == CounterType.Tot
                        || counter.Type == CounterType.FlatBedImagesColor
                        || counter.Type == CounterType.FlatBedImagesMono
                        || counter.Type == CounterType.FlatBedImagesBlack
                        || counter.Type == CounterType.Flatbed
                        || counter.Type == CounterType.ADFImagesColor
                        || counter.Type == CounterType.ADFImagesMono
                        || counter.Type == CounterType.Scan
                        || counter.Type == CounterType.ADFImagesOldFirmware
                        || counter.Type == CounterType.ADFImagesOldFirmwareMono
                        || counter.Type == CounterType.ADFImagesOldFirmwareBlack
                        || counter.Type == CounterType.FlatBedImagesOldFirmware)

                    {
                        this._printerDevice.CountersList.Remove(counter);
                    }

                }
            }

        }
    }
}
