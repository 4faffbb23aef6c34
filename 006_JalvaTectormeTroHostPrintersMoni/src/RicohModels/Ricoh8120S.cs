/*
 * Builds the device's supply list over SNMP in stages and stores per-supply data on the device,
 * while counters come from the base class. The first loop reads supply descriptions by increasing
 * index and adds one Supply per non-empty description through Statistic.AddSupply. The later loops
 * walk _printerDevice.SuppliesList by position x and pair it with OID suffix x+1. In order, they
 * fill the colorant index, then the colorant name, then the type and unit, then the levels.
 */
using System;
using System.Linq;

using JalvaTec.Core.Classes;

using JalvaTec.Core.Net.Protocols.SNMP;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec.SnmpV3;
using JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

using JalvaTec.tormeTro.Host.Business.Counters;
using JalvaTec.tormeTro.Host.Business;
using JalvaTec.tormeTro.Host.Business.Supplies;
using SnmpJalvaTec = JalvaTec.Core.Net.Protocols.SNMP.SnmpJalvaTec;

namespace JalvaTec.tormeTro.Host.PrintersMonitor.Business.DeviceStatistics.Manufacturers.RicohModels
{
    class Ricoh8120S : RicohStatistics
    {
        public Ricoh8120S(PrinterDevice pd)
        {
            _printerDevice = pd;
        }

        public override void LoadSuppliesList()
        {
            // The index, starting at 1, is appended to this prefix, so descriptions are read at
            // prefix1, prefix2 and so on.
            string OIDDescription = this.oIDDescriptionInitial;

            int i = 1;

            string OIDColorantIndex;
            string OIDColorant;
            string OIDMaxCapacity;
            string OIDSupplyType;

            // The loop stops at the first index whose read throws or whose description is empty.
            // For example, if indices 1 to 4 answer and index 5 returns an empty string, four
            // supplies are added.
            while (true)
            {
                Supply s = new Supply();

                OctetString os;
                try
                {
                    object response = SnmpHelper.GetResponse(OIDDescription + i.ToString(), _printerDevice);
                    // A plain string is used as it is, and an OctetString is converted with
                    // hexToString. Both paths then make the same character replacements.
                    if (response is String)
                    {

                        s.Description = response.ToString();
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }
                    else if (response is SnmpJalvaTec.SnmpV3.OctetString)
                    {
                        os = response as OctetString;
                        if (os != null)
                        {
                            s.Description = hexToString(os);
                        }

                       
                       
                        s.Description = s.Description.Replace("?", "ç").Replace("‡", "ç").Replace("Æ", "ã");
                    }

                }
                catch (Exception er)
                {
                    break;
                }

                if (s.Description.Length == 0)
                {
                    break;
                }

                Statistic.AddSupply(_printerDevice, s);

                i++;
            }

            OIDColorantIndex = ".1.3.6.1.2.1.43.11.1.1.3.1.";
            // A failed colorant-index read sets ColorantIndex to 0 and leaves ClientControlID
            // unset. A successful read also records the supply's description OID as
            // ClientControlID.
            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply s = _printerDevice.SuppliesList[x];

                try
                {
                    s.ColorantIndex = SnmpHelper.GetResponseInt32(OIDColorantIndex + Convert.ToString(x + 1), _printerDevice);
                    s.ClientControlID = OIDDescription + Convert.ToString(x + 1);
                }
                catch (Exception er)
                {
                    s.ColorantIndex = 0;
                }
            }

            OIDColorant = ".1.3.6.1.2.1.43.12.1.1.4.1.";
            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply s = _printerDevice.SuppliesList[x];
                try
                {
                    // When ColorantIndex is 0, whether the read failed or the device returned 0,
                    // the code falls back to keyword matching on the lower-cased description.
                    // Keywords are checked in the order black, cyan, magenta, yellow. So 'Toner
                    // Preto' becomes black, and a description with no keyword becomes NoApply.
                    if (s.ColorantIndex == 0)
                    {
                        if (s.Description.ToLower().IndexOf("black") > -1 || s.Description.ToLower().Contains("negro") || s.Description.ToLower().Contains("preto"))
                        {
                            s.ColorantValue = "black";
                        }
                        else if (s.Description.ToLower().IndexOf("cyan") > -1 || s.Description.ToLower().Contains("ciano"))
                        {
                            s.ColorantValue = "cyan";
                        }
                        else if (s.Description.ToLower().IndexOf("magenta") > -1)
                        {
                            s.ColorantValue = "magenta";
                        }
                        else if (s.Description.ToLower().IndexOf("yellow") > -1 || s.Description.ToLower().Contains("amarillo") || s.Description.ToLower().Contains("amarelo"))
                        {
                            s.ColorantValue = "yellow";
                        }
                        else
                        {
                            s.ColorantValue = "NoApply";
                        }
                    }
                    else
                    {
                        // A failed colorant-name read is swallowed, and ColorantValue keeps its
                        // previous value.
                        try
                        {
                            s.ColorantValue = SnmpHelper.GetResponse(OIDColorant + s.ColorantIndex.ToString(), _printerDevice).ToString();
                        }
                        catch { }

                    }
                }
                catch
                {
                    // Any exception in the keyword branch, such as one from a null Description,
                    // sets ColorantValue to NoApply.
                    s.ColorantValue = "NoApply";
                }
            }

            OIDSupplyType = ".1.3.6.1.2.1.43.11.1.1.5.1.";
            OIDMaxCapacity = ".1.3.6.1.2.1.43.11.1.1.7.1.";
            // These reads sit outside any try, so an exception here ends the method and skips the
            // level loop. MaxCapacity is fixed at -2, while Unit takes the value read from the
            // maximum-capacity OID.
            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                Supply s = _printerDevice.SuppliesList[x];
                s.MaxCapacity = -2;
                s.Unit = SnmpHelper.GetResponseInt32(OIDMaxCapacity + Convert.ToString(x + 1), _printerDevice);
                s.Type = (SupplyType)SnmpHelper.GetResponseInt32(OIDSupplyType + Convert.ToString(x + 1), _printerDevice);
            }

            for (int x = 0; x < _printerDevice.SuppliesList.Count; x++)
            {
                RicohToner tonel = new RicohToner();
                tonel.ClientControlID = ".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (x + 1).ToString();
                tonel.Description = SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.3." + (x + 1).ToString(), _printerDevice).ToString();

                int nivel = 0;

                // The level is read from two OIDs in turn, and any value that parses overwrites
                // Level and StatusRemain, so the second read wins when both parse. For example, 80
                // then 60 gives 60, and 80 then an unparseable value leaves 80. If neither parses,
                // the earlier values stay.
                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.2.1.43.11.1.1.9.1." + (x + 1).ToString(), _printerDevice).ToString(), out nivel))
                {
                    tonel.Level = nivel;
                    _printerDevice.SuppliesList[x].Level = nivel;
                    _printerDevice.SuppliesList[x].StatusRemain = nivel;

                }

                if (int.TryParse(SnmpHelper.GetResponse(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5." + (x + 1).ToString(), _printerDevice).ToString(), out nivel))
                {
                    _printerDevice.SuppliesList[x].Level = nivel;
                    _printerDevice.SuppliesList[x].StatusRemain = nivel;
                }
            }
        }
    }
}
