/*
 * Handles an HP colour LaserJet Pro MFP model whose ProductUsageDyn XML is fetched once in the
 * constructor. Supply part numbers are taken from descriptions that are exactly a six-character
 * code and are cleared otherwise. Counters come only from the XML: each printer subunit gives an
 * MFP total and a mono/colour click counter, and each scanner engine subunit gives a scan counter.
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
    class HPColorLaserJetProMFPM177fw : HPStatistics
    {
        private XmlDocument xmlDoc;

        public HPColorLaserJetProMFPM177fw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply suppItem in this._printerDevice.SuppliesList)
            {
                try
                {
                    string descricao = suppItem.Description;
                    // Matches two non-space characters, three digits and one more non-space
                    // character. The length check makes the code the whole description, so
                    // "CF350A" passes and "CF350A Cyan" does not. Exceptions, such as a null
                    // description reaching IsMatch, clear the part number.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");

                    if ((regex.IsMatch(descricao)) && (descricao.Length == 6))
                    {
                        suppItem.PartNumber = descricao;
                    }
                    else
                    {
                        suppItem.PartNumber = "";
                    }
                }
                catch
                {
                    suppItem.PartNumber = "";
                }
            }
        }

        public override void LoadCountersList()
        {
            XmlNamespaceManager ns = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager ns2 = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            Counter contador = null;

            foreach (XmlNode xnPrinterSubunit in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", ns))
            {
                contador = new Counter(CounterType.MfpCounter);

                contador.Total = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);

                Statistic.AddCounter(this._printerDevice, contador);

                contador = new Counter(CounterType.MonoClick_ColorClick);
                contador.Total = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                contador.Mono = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", ns2).InnerText, CultureInfo.InvariantCulture);

                // A missing or unparsable ColorImpressions value is swallowed so the rest of the
                // subunit still counts. Color then stays as it was when the Counter was created.
                try
                {
                    contador.Color = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:ColorImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                }
                catch
                {
                }

                // The click counter is recorded only when its total is positive, while the MFP
                // counter above is added regardless.
                if (contador.Total > 0)
                    Statistic.AddCounter(this._printerDevice, contador);
            }

            foreach (XmlNode xnScanner in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:ScannerEngineSubunit", ns))
            {
                Counter scanCounter = new Counter(CounterType.ScanSendCounter);

                // The scan total sums ADF and flatbed images; for example, 100 and 25 give 125.
                // Both nodes must exist and hold integer text, and the counter is added even when
                // the total is zero.
                scanCounter.Total = Convert.ToInt32(xnScanner.SelectSingleNode("dd:AdfImages", ns2).InnerText);
                scanCounter.Total += Convert.ToInt32(xnScanner.SelectSingleNode("dd:FlatbedImages", ns2).InnerText);

                Statistic.AddCounter(this._printerDevice, scanCounter);

            }
        }

    }
}
