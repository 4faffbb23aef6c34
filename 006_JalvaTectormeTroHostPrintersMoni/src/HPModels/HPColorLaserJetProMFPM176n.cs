/*
 * Handles an HP colour LaserJet Pro MFP model whose ProductUsageDyn XML is fetched once in the
 * constructor. Supplies come from the base class, and each part number is set to the supply's
 * description only when that description is itself a six-character code; otherwise it is cleared.
 * Counters do not use the base class: each printer subunit in the XML yields an MFP counter and a
 * mono/colour click counter.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using System.Globalization;
using JalvaTec.tormeTro.Host.Business.Logging;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    class HPColorLaserJetProMFPM176n : HPStatistics
    {
        private XmlDocument xmlDoc;
        
        public HPColorLaserJetProMFPM176n(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }
        
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (Supply item in this._printerDevice.SuppliesList)
            {
                try
                {
                    string descricao = item.Description;
                    // The pattern is two non-space characters, three digits and one non-space
                    // character. With the length check the match must cover the whole description,
                    // so "CE310A" is kept while "CE310A Black" is cleared. A null description
                    // makes IsMatch throw, and the catch turns that into an empty part number.
                    System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"\S\S\d\d\d\S");
                    
                    if ((regex.IsMatch(descricao)) && (descricao.Length == 6))
                    {
                        item.PartNumber = descricao; 
                    }
                    else
                    {
                        item.PartNumber = "";
                    }
                }
                catch
                {
                    item.PartNumber = "";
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

                // Totals are parsed as invariant-culture doubles and truncated, and the MFP
                // counter is added even when its total is zero.
                contador.Total = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);

                Statistic.AddCounter(this._printerDevice, contador);

                contador = new Counter(CounterType.MonoClick_ColorClick);
                contador.Total = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:TotalImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                contador.Mono = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", ns2).InnerText, CultureInfo.InvariantCulture);

                // Any failure reading ColorImpressions, including a missing node, is ignored and
                // leaves Color as the new Counter holds it. The click counter is still added when
                // Total is above zero.
                try
                {
                    contador.Color = (int)Convert.ToDouble(xnPrinterSubunit.SelectSingleNode("dd:ColorImpressions", ns2).InnerText, CultureInfo.InvariantCulture);
                }
                catch
                {
                }

                if (contador.Total > 0)
                    Statistic.AddCounter(this._printerDevice, contador);
            }
        }
    }
}
