/*
 * Combines SNMP with the printer's ProductUsageDyn XML, which is fetched once in the constructor
 * and kept in `xmlDoc`. Firmware joins two SNMP strings with "¬". Supplies come from the base
 * loader, and the black toner's serial is then read from a fixed OID. `LoadCountersList` first
 * runs `HPDefaultModel`, then adds one counter for each known media size it finds in the XML's
 * usage-by-media entries.
 */
using System;
using System.Xml;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPLaserJetProM404dw : HPStatistics
    {
        /// <summary>
        /// Fetched over the network at construction, so creating this object already performs the
        /// web request. If the helper returns null, `LoadCountersList` throws when it reads
        /// `NameTable`.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPLaserJetProM404dw(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void GetIsCopier()
        {
            _printerDevice.IsCopier = false;
        }

        public override void GetIsFax()
        {
            _printerDevice.IsFax = false;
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
            _printerDevice.IsScan = false;
        }

        public override string GetFirmwareVersion()
        {
            try
            {
                // Unlike other models, the raw response strings are used as they are, with no hex
                // decoding or trimming. Any failure yields an empty string.
                var ff1 = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.5.0", _printerDevice).ToString();
                var ff2 = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", _printerDevice).ToString();
                return ff1 + "¬" + ff2;
            }
            catch
            {
                return "";
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            foreach (var supply in _printerDevice.SuppliesList)
            {
                // Matches black toner case-insensitively. A null `ColorantValue` on a toner entry
                // would throw here, because the call is not inside a try/catch.
                if (supply.Type.Equals(SupplyType.Toner) && supply.ColorantValue.ToLower().Equals("black"))
                {
                    supply.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.1.0", _printerDevice).ToString();
                }
            }
        }

        public override void LoadCountersList()
        {
            //pegar dados do DEFAULT
            new HPDefaultModel(_printerDevice).LoadCountersList();

            // Two managers share one name table. `nsmgr1` resolves the `pudyn` path to each media
            // entry, and `nsmgr2` resolves the `dd` impression fields under it.
            var nsmgr1 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr1.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            var nsmgr2 = new XmlNamespaceManager(xmlDoc.NameTable);
            nsmgr2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Each media counter is created once, outside the loop. If two entries name the same
            // media, the same object is overwritten and passed to `AddCounter` a second time.
            var letter = new Counter(CounterType.NormalLetter);
            var legal = new Counter(CounterType.NormalLegal);
            var a4 = new Counter(CounterType.NormalA4);
            var a5 = new Counter(CounterType.NormalA5);
            var custom = new Counter(CounterType.NormalCustom);

            foreach (XmlNode node in xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit/pudyn:UsageByMedia", nsmgr1))
            {
                // The media name is taken from the entry's last child element. Entries whose name
                // matches none of the five strings are skipped. A missing impressions element or
                // non-numeric text throws, and the exception is not caught.
                if (node.LastChild.InnerText.Equals("na_letter_8.5x11in"))
                {
                    letter.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                    letter.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                    Statistic.AddCounter(_printerDevice, letter);
                }

                if (node.LastChild.InnerText.Equals("na_legal_8.5x14in"))
                {
                    legal.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                    legal.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                    Statistic.AddCounter(_printerDevice, legal);
                }

                if (node.LastChild.InnerText.Equals("iso_a4_210x297mm"))
                {
                    a4.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                    a4.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                    Statistic.AddCounter(_printerDevice, a4);
                }

                if (node.LastChild.InnerText.Equals("iso_a5_148x210mm"))
                {
                    a5.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                    a5.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                    Statistic.AddCounter(_printerDevice, a5);
                }

                if (node.LastChild.InnerText.Equals("custom"))
                {
                    custom.Total = Convert.ToInt32(node.SelectSingleNode("dd:TotalImpressions", nsmgr2).InnerText);
                    custom.Mono = Convert.ToInt32(node.SelectSingleNode("dd:MonochromeImpressions", nsmgr2).InnerText);
                    Statistic.AddCounter(_printerDevice, custom);
                }
            }
        }
    }
}
