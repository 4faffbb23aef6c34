/*
 * Model profile that builds its ink and waste-ink supply list from an XML status document the
 * device returns in pieces over SNMP. Firmware and serial number are read out of one
 * semicolon-separated SNMP string. The XML pieces are concatenated and parsed once, and each ink
 * and waste-ink element becomes one Supply handed to Statistic.AddSupply.
 */
namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.CanonModels
{
    using JalvaTec.Core.Net.Protocols.SNMP;
    using JalvaTec.tormeTro.Host.Business;
    using JalvaTec.tormeTro.Host.Business.Supplies;
    using System;
    using System.Xml;

    internal class CanonPRO1000 : CanonStatistics
    {
        public CanonPRO1000(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;
        }

        public override void LoadSuppliesList()
        {
            string returnedXml = string.Empty;
            // The responses for suffixes 1 to 19 are appended in suffix order and parsed as one
            // document. A piece that leaves the joined text malformed makes LoadXml throw to the
            // caller.
            string partialOIDSupplies = ".1.3.6.1.4.1.1602.1.5.1.6.2.2.1.2.1.";
            for (int i = 1; i < 20; i++)
            {
                returnedXml += SnmpHelper.GetResponse(partialOIDSupplies + i.ToString(), _printerDevice).ToString();
            }

            XmlDocument _xmlDoc = new XmlDocument();
            _xmlDoc.XmlResolver = null;
            _xmlDoc.LoadXml(returnedXml);

            XmlNamespaceManager xmlnsManager = new XmlNamespaceManager(_xmlDoc.NameTable);
            // This lets the XPath queries below resolve the ivec prefix. GetElementsByTagName, by
            // contrast, matches the qualified name as written, so the elements must literally
            // carry the ivec prefix.
            xmlnsManager.AddNamespace("ivec", "http://www.canon.com/ns/cmd/2008/07/common/");

            foreach (XmlNode device in _xmlDoc.GetElementsByTagName("ivec:ink"))
            {
                Supply s = new Supply();
                s.Type = SupplyType.Ink;
                // MaxCapacity is fixed at -2 for every ink, while StatusRemain takes the reported
                // level as an integer.
                s.MaxCapacity = -2;
                s.StatusRemain = Convert.ToInt32(device.SelectSingleNode("ivec:level", xmlnsManager).InnerText);
                s.PartNumber = device.SelectSingleNode("ivec:model", xmlnsManager).InnerText;

                // The colour code is lowercased before matching, so "PBK" maps to PhotoBlack. An
                // unknown code matches no case and leaves ColorantValue and Description unset, but
                // the supply is still added.
                switch (device.SelectSingleNode("ivec:color", xmlnsManager).InnerText.ToLower())
                {
                    case "pm":
                        s.ColorantValue = "PhotoMagenta";
                        s.Description = "Ink Photo Magenta";
                        break;
                    case "r":
                        s.ColorantValue = "Red";
                        s.Description = "Ink Red";
                        break;
                    case "c":
                        s.ColorantValue = "Cyan";
                        s.Description = "Ink Cyan";
                        break;
                    case "pc":
                        s.ColorantValue = "PhotoCyan";
                        s.Description = "Ink Photo Cyan";
                        break;
                    case "pgy":
                        s.ColorantValue = "PhotoGray";
                        s.Description = "Ink Photo Gray";
                        break;
                    case "mbk":
                        s.ColorantValue = "MatteBlack";
                        s.Description = "Ink Matte Black";
                        break;
                    case "pbk":
                        s.ColorantValue = "PhotoBlack";
                        s.Description = "Ink Photo Black";
                        break;
                    case "b":
                        s.ColorantValue = "Blue";
                        s.Description = "Ink Blue";
                        break;
                    case "co":
                        s.ColorantValue = "ChromaOptimizer";
                        s.Description = "Ink Chroma Optmizer";
                        break;
                    case "gy":
                        s.ColorantValue = "Gray";
                        s.Description = "Ink Gray";
                        break;
                    case "y":
                        s.ColorantValue = "Yellow";
                        s.Description = "Ink Yellow";
                        break;
                    case "m":
                        s.ColorantValue = "Magenta";
                        s.Description = "Ink Magenta";
                        break;
                }

                Statistic.AddSupply(_printerDevice, s);
            }

            foreach (XmlNode device in _xmlDoc.GetElementsByTagName("ivec:wasteink"))
            {
                Supply s = new Supply();
                s.Type = SupplyType.WasteTank;
                s.MaxCapacity = -2;
                // The waste-ink level and model sit one level deeper, under an ivec:item child,
                // and ColorantValue is set to NoApply.
                s.StatusRemain = Convert.ToInt32(device.SelectSingleNode("ivec:item/ivec:level", xmlnsManager).InnerText);
                s.PartNumber = Convert.ToString(device.SelectSingleNode("ivec:item/ivec:model", xmlnsManager).InnerText);
                s.ColorantValue = "NoApply";
                s.Description = "WasteInk";

                Statistic.AddSupply(_printerDevice, s);
            }
        }

        public override string GetFirmwareVersion()
        {
            // Field 6 holds the firmware. Uppercasing first lets either "ver:" or "VER:" be
            // stripped, so "ver:1.02" becomes "1.02".
            return GetSerialFirmwareOid(6).ToUpper().Replace("VER:", "");
        }

        public override string GetSerialNumber()
        {
            // Field 8 holds the serial; its PSE: prefix is removed the same way, and the result is
            // uppercase.
            return GetSerialFirmwareOid(8).ToUpper().Replace("PSE:", "");
        }

        private string GetSerialFirmwareOid(int position)
        {
            // Both callers share this one SNMP string. Fields are zero-based after splitting on
            // ";", and a string with too few fields throws IndexOutOfRangeException.
            return SnmpHelper.GetResponse(".1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1",_printerDevice)
                    .ToString().Split(';')[position];
        }
    }
}
