/*
 * Handles an HP colour LaserJet Pro MFP model whose capability flags are all fixed to true and
 * whose firmware version is the raw SNMP response text. Supplies start from the base list, and
 * toner entries get a part number and a serial number over SNMP, chosen by colour words in their
 * description. Counters start from HPDefaultModel, and the first mono/colour click counter it
 * produced is then overwritten with values from the ProductUsageDyn XML fetched in the
 * constructor.
 */
using System;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Logging;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;
using System.Xml;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    public class HPColorLaserJetProMFPM479fdw : HPStatistics
    {
        private XmlDocument xmlDoc;
        
        public HPColorLaserJetProMFPM479fdw(PrinterDevice printerDevice)
        {
            this._printerDevice = printerDevice;

            var hpXmlHelper = new HPXmlHelper(this._printerDevice, null);
            this.xmlDoc = hpXmlHelper.GetProductUsageDyn();
        }

        public override void GetIsColor()
        {
            this._printerDevice.IsColor = true;
        }

        public override void GetIsCopier()
        {
            this._printerDevice.IsCopier = true;
        }

        public override void GetIsDuplex()
        {
            this._printerDevice.IsDuplex = true;
        }

        public override void GetIsFax()
        {
            this._printerDevice.IsFax = true;
        }

        public override void GetIsScan()
        {
            this._printerDevice.IsScan = true;
        }

        public override string GetFirmwareVersion()
        {
            // The reply is returned as its ToString text, with no parsing or reformatting.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.6.0", this._printerDevice).ToString();
        }

        public override void LoadSuppliesList()
        {
            /* Description = SNMP GET .1.3.6.1.2.1.43.11.1.1.6.1.1
             * SerialNumber = .1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.<n>
             */
            base.LoadSuppliesList();

            foreach (Supply suppItem in this._printerDevice.SuppliesList)
            {
                // Only supplies typed Toner are enriched. The colour word is looked up in
                // Description, and the trailing OID index 1 to 4 selects black, cyan, magenta or
                // yellow for both the description read and the serial read.
                if (suppItem.Type.Equals(SupplyType.Toner))
                {
                    if (suppItem.Description.ToLower().Contains("black"))
                    {
                        suppItem.PartNumber = GetPartNumberFromDescription(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.1", this._printerDevice).ToString());
                        suppItem.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.1.0", this._printerDevice).ToString();
                    }

                    if (suppItem.Description.ToLower().Contains("cyan"))
                    {
                        suppItem.PartNumber = GetPartNumberFromDescription(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.2", this._printerDevice).ToString());
                        suppItem.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.2.0", this._printerDevice).ToString();
                    }
                    
                    // The "mag" test already covers "magenta", so any description containing "mag"
                    // takes this branch. ColorantValue is then normalised to "Magenta".
                    if ((suppItem.Description.ToLower().Contains("magenta")) || (suppItem.Description.ToLower().Contains("mag")))
                    {
                        suppItem.PartNumber = GetPartNumberFromDescription(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.3", this._printerDevice).ToString());
                        suppItem.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.3.0", this._printerDevice).ToString();
                        suppItem.ColorantValue = "Magenta";
                    }

                    if (suppItem.Description.ToLower().Contains("yellow"))
                    {
                        suppItem.PartNumber = GetPartNumberFromDescription(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.6.1.4", this._printerDevice).ToString());
                        suppItem.SerialNumber = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.4.1.10.1.1.3.4.0", this._printerDevice).ToString();
                    }
                }
            }
        }

        public override void LoadCountersList()
        {
            // HPDefaultModel fills CountersList first, and the loop below depends on it having
            // produced a MonoClick_ColorClick counter.
            new HPDefaultModel(this._printerDevice).LoadCountersList();

            XmlNamespaceManager ns = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns.AddNamespace("pudyn", "http://www.hp.com/schemas/imaging/con/ledm/productusagedyn/2007/12/11");

            XmlNamespaceManager ns2 = new XmlNamespaceManager(this.xmlDoc.NameTable);
            ns2.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            // Only the first MonoClick_ColorClick counter is updated, because the method returns
            // right after it. If there is no such counter, the XML is never read and the
            // HPDefaultModel counters stand.
            foreach (Counter countersList in this._printerDevice.CountersList)
            {
                if (countersList.Type.Equals(CounterType.MonoClick_ColorClick))
                {
                    // With several printer subunits, each one overwrites the same counter, so the
                    // last one wins. Total is recomputed as colour plus mono; for example, 300 and
                    // 1200 give 1500.
                    foreach (XmlNode xnPrinterSubunit in this.xmlDoc.SelectNodes("/pudyn:ProductUsageDyn/pudyn:PrinterSubunit", ns))
                    {
                        countersList.Color = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:ColorImpressions", ns2).InnerText);
                        countersList.Mono = Convert.ToInt32(xnPrinterSubunit.SelectSingleNode("dd:MonochromeImpressions", ns2).InnerText);
                        countersList.Total = countersList.Color + countersList.Mono;
                    }
                    return;
                }
            }
        }
    }
}
