/*
 * Builds supply, firmware and counter data for one printer from several sources: SNMP reads, the
 * base class and HL5340D supply loaders, and an HTML page fetched with HttpInspector.
 * LoadSuppliesList keeps only drum entries from the base loader, takes everything else from
 * HL5340D, and normalises the merged list. It then adds a laser unit decoded from a maintenance
 * byte buffer and a black toner level read from the page. The byte buffer is split into
 * ID/tag/length records as in PrivateMibInfoMaintenance, but percentages here are scaled by 1000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using JalvaTec.Core.Net.Protocols;
using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business.Tracer;


namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.BrotherModels
{
    class HL5350DN : BrotherStatistics
    {
        private string _urlSupplies;
        /// <summary>
        /// Because this field is static, each new instance replaces the helper that every HL5350DN
        /// instance writes to.
        /// </summary>
        static TraceHelper _trace;

        public HL5350DN(PrinterDevice pd)
        {
            _printerDevice = pd;

            // The URL is fixed at construction from the resolved address, so a later change of
            // address is not picked up by this instance.
            _urlSupplies = "http://" + pd.IpAddressResolved + "/printer/configu.html";

            _trace = new TraceHelper("Monitoration", pd.AddressName);
        }

        /// <summary>
        /// Reads four SNMP values and cleans each through FirmwareFormat. By last OID arc, they are
        /// joined as .4 + " " + .5 + "¬" + .6 + " " + .7. An exception in any step discards every
        /// part and returns an empty string.
        /// </summary>
        public override string GetFirmwareVersion()
        {
            string response = string.Empty;
            string firmware;


            try
            {
                response = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.4", _printerDevice));
                response = FirmwareFormat(response);

                string response2 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.6", _printerDevice));
                response2 = FirmwareFormat(response2);

                string response3 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.5", _printerDevice));
                response3 = FirmwareFormat(response3);

                string response4 = hexToString(SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.4.3.99.3.1.6.1.2.7", _printerDevice));
                response4 = FirmwareFormat(response4);

                firmware = response + " " + response3 + "¬" + response2 +" "+ response4;
            }
            catch
            {
                return string.Empty;

            }

            return firmware;
        }

        /// <summary>
        /// Takes the text starting two characters after the first '=', turns double quotes into
        /// spaces and trims. Example: ver = "1.05" yields 1.05. With no '=', IndexOf returns -1, so
        /// the text from index 1 is used. Null or too-short input returns an empty string through
        /// the catch.
        /// </summary>
        private string FirmwareFormat(string firm)
        {
            try
            {
                return firm.Substring(firm.IndexOf('=') + 2).Replace('"', ' ').Trim();
            }
            catch
            {
                return string.Empty;
            }
        }

        public override void LoadSuppliesList()
        {
            base.LoadSuppliesList();
            // Keeps only entries whose description contains "drum" in any letter case.
            _printerDevice.SuppliesList.RemoveAll(supply => !supply.Description.ToLower().Contains("drum"));

            // This is a second reference to the same List object, not a copy. What it holds after
            // the next call depends on whether that call reuses or replaces
            // _printerDevice.SuppliesList.
            List<Supply> suppliesDrum = _printerDevice.SuppliesList;
            _trace.Write("Drum count " + suppliesDrum.Count.ToString());

            // HL5340D's own drum entries are removed after its loader runs, so the drum entries
            // kept above take their place.
            new HL5340D(_printerDevice).LoadSuppliesList();
            _printerDevice.SuppliesList.RemoveAll(supply => supply.Description.ToLower().Contains("drum"));
            _printerDevice.SuppliesList.AddRange(suppliesDrum);
            // Iterating over a copy lets Remove change the live list without invalidating the
            // enumerator.
            foreach (var supply in new List<Supply>(_printerDevice.SuppliesList))
            {
                if (supply.Type == SupplyType.Toner)
                {
                    _printerDevice.SuppliesList.Remove(supply);
                }

                // Rewrites MaxLevel to -3 on every entry visited, including toner entries just
                // removed.
                if (supply.StatusRemain == (int)Utils.Counter.MaxLevel)
                    supply.StatusRemain = -3;

                if (supply.Description.ToLower().Contains("drum"))
                {
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    supply.Level = (int)Utils.Counter.Undefined;
                    supply.ColorantValue = "Black";
                }

                if (supply.Description.ToLower().Contains("fuser"))
                {
                    supply.Type = SupplyType.Fuser;
                }
            }
            // Runs last, so the laser unit and toner added through Statistic.AddSupply are not
            // touched by the filtering above.
            GetLaserUnitAndToner();

    
        }

        /// <summary>
        /// The SNMP read sits outside the try, so its exceptions reach the caller. Everything after
        /// it fails silently through the empty catch, and a supply already added stays in place.
        /// </summary>
        private void GetLaserUnitAndToner()
        {
            string response = SnmpHelper.GetResponse(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.11.0", _printerDevice).ToString();
            try
            {
                string[] content = null;
                // Text that already contains an ff token separated by a space or dash is parsed as
                // it is. Any other text is treated as raw characters and rebuilt as dash-separated
                // hex.
                if (!response.ToLower().Contains(" ff") && !response.ToLower().Contains("-ff"))
                {
                    // Code page 28591 (ISO-8859-1) maps each character up to U+00FF to one byte of
                    // the same value. BitConverter.ToString then renders the bytes in a form such
                    // as "31-01-01-03".
                    response = BitConverter.ToString(Encoding.GetEncoding(28591).GetBytes(response.Trim()));                    //Corrects the broken hexa ranges issue that occurs when negative hexa codes are found, example: -1F40
                    // Runs of 0x20 bytes directly after the pairs 01-04, 01-03 or 01-02 become
                    // 0x00. The longer patterns are replaced first so that each run is replaced
                    // whole.
                    response = response.Replace("01-04-20-20-20", "01-04-00-00-00").Replace("01-04-20-20", "01-04-00-00").Replace("01-04-20", "01-04-00");
                    response = response.Replace("01-03-20-20", "01-03-00-00").Replace("01-03-20", "01-03-00");
                    response = response.Replace("01-02-20", "01-02-00");
                }

                content = response.Trim().Split('-');
                // Without dashes the whole text is a single token, so spaces are tried as
                // separators instead.
                if (content.Length == 1)
                    content = response.Trim().Split(' ');

                List<byte> list = new List<byte>();

                foreach (string response2 in content)
                {
                    // A token that is not hex, such as an empty one, throws FormatException, and
                    // the catch below swallows it.
                    list.Add(byte.Parse(response2, System.Globalization.NumberStyles.HexNumber));
                }

                var maintenanceInfoList = LoadInfoMaintenancesList(list);
                foreach (var item in maintenanceInfoList)
                {
                    _trace.Write("Adiciona Toner e Laser Unit, ID: " + item.ID.ToString() );
                    // Only the first record with ID 137 becomes a supply, because the break ends
                    // the scan there.
                    if (item.ID == 137)
                    {
                        var supplyLaserUnit = new Supply();
                        supplyLaserUnit.ColorantValue = "NoApply";
                        supplyLaserUnit.Description = "Laser Unit";
                        supplyLaserUnit.Type = SupplyType.LaserUnit;
                        supplyLaserUnit.MaxCapacity = (int)Utils.Counter.Undefined;
                        supplyLaserUnit.Level = (int)Utils.Counter.Undefined;
                        supplyLaserUnit.StatusRemain = GetPercentStatus(item.Content);
                        Statistic.AddSupply(this._printerDevice, supplyLaserUnit);
                        break;
                    }
                }

                // Get toner level
                HttpInspector inspector = new HttpInspector(_urlSupplies, _printerDevice.HttpCredential.UserName, _printerDevice.HttpCredential.Password);
                string s = inspector.RequestHTML();

                // The section runs from the first "black" to the first "copies". If either word is
                // missing or "copies" comes first, Substring throws and no toner is added.
                int n = s.ToLower().IndexOf("black");
                int k = s.ToLower().IndexOf("copies");

                string temp = s.ToLower().Substring(n, k - n);
                int subPos = temp.ToLower().IndexOf("#ffffff");
                // Toner is added only when the section contains #ffffff. The text from "left" up
                // to the next "bgcolor" is then scored by TonerLevel.
                if (subPos > -1)
                {
                    int o = temp.ToLower().IndexOf("left");
                    int p = temp.ToLower().IndexOf("bgcolor", o);
                    string u = temp.Substring(o, p - o);
                    int x = TonerLevel(u);
                    Supply supply = new Supply(SupplyType.Toner);
                    supply.StatusRemain = x;
                    supply.Level = (int)Utils.Counter.Undefined;
                    supply.Description = "Toner";
                    supply.ColorantValue = "Black";
                    supply.MaxCapacity = (int)Utils.Counter.Undefined;
                    Statistic.AddSupply(this._printerDevice, supply);
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Uses the same big-endian reading as the maintenance parser, but divides by 1000 and
        /// returns -2 for results above 100. Example: {00, 01, 86, A0} is 100000, giving 100, and
        /// any single byte gives 0.
        /// </summary>
        private int GetPercentStatus(byte[] content)
        {
            double level = 0;
            if (content.Length == 4)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 3);
                level = level + Convert.ToDouble(content[1]) * Math.Pow(256, 2);
                level = level + Convert.ToDouble(content[2]) * Math.Pow(256, 1);
                level = level + Convert.ToDouble(content[3]) * Math.Pow(256, 0);
            }
            else if (content.Length == 3)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 2);
                level = level + Convert.ToDouble(content[1]) * Math.Pow(256, 1);
                level = level + Convert.ToDouble(content[2]) * Math.Pow(256, 0);
            }
            else if (content.Length == 2)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 1);
                level = level + Convert.ToDouble(content[1]) * Math.Pow(256, 0);
            }
            else if (content.Length == 1)
            {
                level = Convert.ToDouble(content[0]) * Math.Pow(256, 0);
            }

            level = Convert.ToInt32(level / 1000);
            if (level > -1 && level < 101)
            {
                return Convert.ToInt32(level);
            }

            return -2;
        }

        /// <summary>
        /// Uses the same record layout as PrivateMibInfoMaintenance and stops at a 0xFF ID byte or
        /// at the end of the list. Truncated input throws, and the caller's catch absorbs the
        /// exception.
        /// </summary>
        private List<InfoMaintenanceItem> LoadInfoMaintenancesList(List<byte> infoMaintenanceByteList)
        {
            List<InfoMaintenanceItem> _infoMaintenanceList;
            _infoMaintenanceList = new List<InfoMaintenanceItem>();

            for (var i = 0; i < infoMaintenanceByteList.Count; i++)
            {
                if (infoMaintenanceByteList[i] == 0xff) break;

                var info = new InfoMaintenanceItem();
                info.ID = infoMaintenanceByteList[i];
                info.Tag = infoMaintenanceByteList[i + 1];
                info.Length = infoMaintenanceByteList[i + 2];
                info.Content = infoMaintenanceByteList.GetRange(i + 3, (int)info.Length).ToArray();
                _infoMaintenanceList.Add(info);
                i = i + info.Length + 2;
            }

            return _infoMaintenanceList;
        }



        /// <summary>
        /// Only the first CheckageFunction counter is zeroed, and the break leaves any later one as
        /// the base loader set it.
        /// </summary>
        public override void LoadCountersList()
        {
            base.LoadCountersList();

            foreach (var counter in _printerDevice.CountersList)
            {
                if (counter.Type == CounterType.CheckageFunction)
                {
                    counter.Mono = 0;
                    counter.Color = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// Counts '0' characters anywhere in the snippet and returns ten per zero, so five zeros
        /// give 50. No other character changes the result.
        /// </summary>
        private int TonerLevel(String v)
        {
            int white = 0;
            int yellow = 0;

            foreach (char c in v.ToCharArray())
            {
                if (c == '0')
                    white++;
                else
                    yellow++;
            }

            return white * 10;
        }
    }
}
