/*
 * Reads device data from SNMP and from the ePrint configuration XML that the constructor fetches
 * once. The firmware revision comes from that document, and the counter list holds only the
 * general SNMP counter. After the base class loads supplies, each supply gets a part number cut
 * from the last word of its description. The serial number logic is repeated in the public
 * override and the explicit interface implementation, so both must change together.
 */
using System;
using System.Xml;
using System.Text.RegularExpressions;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels.HPWebParser;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.HPModels
{
    /// <summary>
    /// Classe para retornar os dados enviados pelo device HP LaserJet600 M602
    /// </summary>
    internal class HPLaserjet600M602 : HPStatistics, IHPSerialBehavior
    {
        /// <summary>
        /// Set only in the constructor and read by GetFirmwareVersion.
        /// </summary>
        private XmlDocument xmlDoc;

        public HPLaserjet600M602(PrinterDevice printerDevice)
        {
            _printerDevice = printerDevice;

            var xmlHelper = new HPXmlHelper(_printerDevice, null);
            xmlDoc = xmlHelper.GetEPrintConfigDyn(); 
        }

        /// <summary>
        /// Busca a versão do firmware no device via dados do respectivo XML.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            var nxpmManager = new XmlNamespaceManager(xmlDoc.NameTable);
            nxpmManager.AddNamespace("ep", "http://www.hp.com/schemas/imaging/con/eprint/2010/04/30");

            var nxpmManagerdd = new XmlNamespaceManager(xmlDoc.NameTable);
            nxpmManagerdd.AddNamespace("dd", "http://www.hp.com/schemas/imaging/con/dictionaries/1.0/");

            string ret = "";
            // If several DeviceConfiguration nodes match, the last one's revision is returned;
            // with none, the result is an empty string. A matching node without a Revision child
            // throws.
            foreach (XmlNode node in xmlDoc.SelectNodes("/ep:ePrintConfigDyn/ep:DeviceConfiguration", nxpmManager))
            {
                ret = node.SelectSingleNode("dd:FirmwareVersion/dd:Revision", nxpmManagerdd).InnerText;
            }
            return ret;
        }

        /// <summary>
        /// Monta o contador geral a partir das informações disponíveis na base de dados SNMP deste device.
        /// </summary>
        public override void LoadCountersList()
        {
            Counter newCounter;
            newCounter = new Counter(CounterType.General);
            newCounter.Total = SnmpHelper.GetResponseInt32(OIDGeneral, _printerDevice);
            Statistic.AddCounter(_printerDevice, newCounter);
        }

        /// <summary>
        /// Busca os suprimentos do device atual e extrai o part number da descrição de cada um.
        /// </summary>
        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();

            foreach (var supply in _printerDevice.SuppliesList)
            {
                try
                {
                    // The last word runs from the last space to the end of the description and is
                    // then trimmed. With no space, LastIndexOf returns -1 and Substring throws,
                    // and a null description also throws. The catch turns both cases into an empty
                    // part number.
                    Int32 descLength = supply.Description.LastIndexOf(" ");
                    Int32 length = supply.Description.Length - descLength;

                    string testePart = supply.Description.Substring(descLength, length).Trim();

                    // Words of seven or more characters are cut to their first six before testing,
                    // so "XY123ZW" becomes "XY123Z".
                    if (testePart.Length >= 7)
                    {
                        testePart = testePart.Substring(0, 6);
                    }

                    Regex regex = new Regex(@"\S\S\d\d\d\S"); // Alpha-Numeric Expression	

                    // With the length held at six, the pattern must span the whole word: two
                    // non-space characters, three digits, then one non-space character. "XY123Z"
                    // is kept, while "12345" or "XY12AB" give an empty part number.
                    if (regex.IsMatch(testePart) && testePart.Length == 6)
                    {
                        supply.PartNumber = testePart;
                    }
                    else
                    {
                        supply.PartNumber = "";
                    }
                }
                catch
                {
                    supply.PartNumber = "";
                }
            }
        }

        /// <summary>
        /// A reply of two or more characters loses its first two. A shorter reply becomes empty
        /// when it holds only x characters and whitespace, and is returned unchanged otherwise.
        /// </summary>
        public override string GetSerialNumber()
        {
            string ret = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice).ToString();
            if (ret.Length >= 2)
            {
                return ret.Substring(2);
            }
            else
            {
                if (ret.Trim().ToLower().Replace("x", string.Empty).Length == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return ret;
                }
            }
        }

        /// <summary>
        /// Duplicate of the public GetSerialNumber, reached through IHPSerialBehavior.
        /// </summary>
        string IHPSerialBehavior.GetSerialNumber()
        {
            string ret = SnmpHelper.GetResponse(".1.3.6.1.4.1.11.2.3.9.4.2.1.1.3.3.0", _printerDevice).ToString();
            if (ret.Length >= 2)
            {
                return ret.Substring(2);
            }
            else
            {
                if (ret.Trim().ToLower().Replace("x", string.Empty).Length == 0)
                {
                    return string.Empty;
                }
                else
                {
                    return ret;
                }
            }
        }
    }
}
